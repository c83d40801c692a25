/*
 * Runs this hero's laser attack. Start creates a laser and casting-circle effect for the current
 * mode, parents them to the hero and hides them. Shoot and ShootEnd show or hide the barrel,
 * circle and laser together and start or stop the sound. JinengShoot points the static line and
 * _Fazhen at the skill objects for six seconds, then points them back.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 女武神射击脚本
/// </summary>
public class Shoot_Monv : HeroData
{
	//枪管
	public static GameObject wuqi;
	//射线
	public static GameObject line;
	//普通射击时的法阵
	public static GameObject fazhen;
	public static GameObject _Fazhen;
	public GameObject fazhen_da;

	//大招法杖 射线释放
	public GameObject skillLaser;
	//三种模式的射线
	private GameObject modeLaser;

	public static float cdTime;
	public static Shoot_Monv instance;
	
	public override void Awake ()
	{
		base.Awake ();
		instance = this;
	}
	
	public override void Start ()
	{
		base.Start ();
		anim.timeScale = 1;
		wuqi = transform.FindChild ("Firearms").gameObject;

		switch (mode) {
		case AttackMode.DefaultMode:
			modeLaser =  Instantiate(Resources.Load ("Prefabs/Bullet/Monv_Laser_Mode1")) as GameObject;
			fazhen = Instantiate (Resources.Load ("Prefabs/Effect/Monv_jiguangfashe")) as GameObject;
			break;
		case AttackMode.ExtendMode1:
			modeLaser =  Instantiate(Resources.Load ("Prefabs/Bullet/Monv_Laser_Mode2")) as GameObject;
			fazhen = Instantiate (Resources.Load ("Prefabs/Effect/Monv_jiguangfashe")) as GameObject;
			break;
		case AttackMode.ExtendMode2:
			modeLaser =  Instantiate(Resources.Load ("Prefabs/Bullet/Monv_Laser_Mode3")) as GameObject;
			fazhen = Instantiate (Resources.Load ("Prefabs/Effect/Monv_jiguangfashe_juhuang")) as GameObject;
			break;
		}
		modeLaser.transform.parent = transform;
		modeLaser.transform.localPosition =new Vector3(0.58f, 0, -2f);

		fazhen.transform.parent = transform;
		fazhen.transform.localPosition = new Vector3(0.58f, 0f ,2.5f);

		line = modeLaser;
		_Fazhen = fazhen;
		// Hides everything at startup, so nothing shows until Shoot is called.
		ShootEnd ();
	}
	
	void FixedUpdate ()
	{
		// The activeSelf check stops ShootEnd, and its sound stop, from running on every physics
		// step.
		if (!ParameterManager.autoShoot && !Input.GetMouseButton (0) && line.activeSelf)
			ShootEnd ();
	}

	public void Shoot ()
	{
		wuqi.SetActive (true);
		_Fazhen.SetActive (true);
		line.SetActive (true);
		SoundManager.instance.StartSePlayer (gameObject,20);
	}
		
	public void ShootEnd ()
	{
		wuqi.SetActive (false);
		_Fazhen.SetActive (false);
		line.SetActive (false);
		SoundManager.instance.StopSePlayer (gameObject);
	}
	
	public override IEnumerator JinengShoot ()
	{
		// Hides the normal objects before the references are swapped; otherwise they would stay
		// visible with nothing left to turn them off.
		ShootEnd ();
		MonvArrowMove.skill = true;
		line = skillLaser;
		_Fazhen = fazhen_da;

		ParameterManager.modeFactor [heroID] = ParameterManager.heroAttribute [heroID].skillForce;
		yield return new WaitForSeconds (6.0f);
		ShootEnd ();
		MonvArrowMove.skill = false;
		// Restores the normal laser, circle and powerForce factor before shooting resumes.
		line = modeLaser;
		_Fazhen = fazhen;
		ParameterManager.modeFactor [heroID] = powerForce;
		StartShoot();
		isPlaying=false;
	}

	public override void StopJinengShoot ()
	{
		base.StopJinengShoot ();
		// Hides whichever objects line and _Fazhen point to at that moment, normal or skill.
		ShootEnd ();
	}
}
