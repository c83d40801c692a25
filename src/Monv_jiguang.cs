/*
 * Casts a beam each frame: a 15-unit raycast along its right axis on the Enemy layer sets the
 * length of two child LineRenderers and moves the line_jizhong marker to the hit point. Damage
 * ticks on a timer, only while the ray stays on the same-named object. Enemies are hurt through
 * EnemyData, Boss and Huopao through WeaknessData, and Boss2_paodan shells get Fantan. With no hit
 * the line is set to 18 units, the marker and its sound stop, and tracking resets.
 */
using UnityEngine;
using PathologicalGames;

public class Monv_jiguang : MonoBehaviour {
	public GameObject line_jizhong;
	public bool isChongneng;
	Transform me,line_jizhong_tran;
	RaycastHit2D hit;
	float distance;
	GameObject lastHit;
	EnemyData data;
	WeaknessData weakness;
	Boss_Yaosai_Paodan paodan;
	LineRenderer[] line;
	float monvTime;
	float _MonvTime;
	int powerMessage;
	Vector3 pos;
	
	void Start () {
		distance = 0;
		me = transform;
		line = GetComponentsInChildren<LineRenderer> ();
		line_jizhong_tran = line_jizhong.transform;
		// monvTime is seconds per tick from hero 2's speed percentage: speed 200 gives 0.5
		// seconds, and speed 0 gives an infinite float so no tick fires.
		monvTime = 1 / (ParameterManager.heroAttribute [2].speed / 100f);pos = Vector3.zero;
	}
	
	void Update () {
		hit = Physics2D.Raycast (me.position, me.right, 15,1<<LayerMask.NameToLayer("Enemy"));
		if (hit.collider != null) {
			distance = Vector2.Distance(me.position,hit.point);
			// Marker and looping sound start only on the change from no hit to hit, not every
			// frame.
			if (!line_jizhong.activeSelf) {
				line_jizhong.SetActive(true);
				SoundManager.instance.StartSePlayer(gameObject,21);
				}
			line_jizhong_tran.position = new Vector3(hit.point.x,hit.point.y,-5);
			SetLinePostion(distance);
			if (hit.collider.transform.tag.Equals ("Enemy")) //hit object is Enemy
			{
				if (lastHit != null) //last hit object not null
				{
					if (lastHit.tag.Equals ("Enemy")) //last hit object tag Enemey
					{
						// Targets are matched by name, so two objects with the same name count as
						// one target.
						if (lastHit.name.Equals (hit.collider.name)) //hit object equalsLast hit object
						{
							// The first matching frame only caches EnemyData, and damage builds
							// from later frames. _MonvTime is not reset on a change of target, so
							// time built on one carries to the next.
							if (data == null || data.name != lastHit.name) {
								data = lastHit.GetComponent<EnemyData> ();
							} else {
								_MonvTime += 1 * Time.deltaTime;
								if (_MonvTime > monvTime) {
									if(data.name.Contains("Dunbing")) data.heroKillID=2;//屯兵的异常补丁
									if (isChongneng) {
										data.Chongneng ();
									}
									data.SetHealth (ParameterManager.HeroAttack (2, 0));
									AchievementController.GetInistance().SetMonvAttack(ParameterManager.HeroAttack (2, 0));
									_MonvTime = 0;
								}
							} 
						} else {
							lastHit = hit.collider.gameObject;
							weakness=null;
						}
					} else {
						// A tracked lastHit that is not an Enemy, such as a Boss the beam just
						// left, clears tracking, and the next frame starts again.
						lastHit = null; weakness=null;
					}
				} else {
					lastHit = hit.collider.gameObject;weakness=null;
				}
			} else if (hit.collider.transform.tag.Equals ("Boss")|| hit.collider.transform.name.Equals("Huopao")) 	//hit object is Boss
			{
				if (lastHit != null) //last hit object not null
				{
					if (lastHit.tag.Equals ("Boss")|| lastHit.name.Equals("Huopao")) //last hit object tag Boss
					{
						if (lastHit.name.Equals (hit.collider.name)) //hit object equalsLast hit object
						{
							if (weakness == null || weakness.name != lastHit.name) {
								weakness = lastHit.GetComponent<WeaknessData> ();
							} else {
								_MonvTime += 1 * Time.deltaTime;
								if (_MonvTime > monvTime) {
									powerMessage = ParameterManager.HeroAttack(2,0);
									AchievementController.GetInistance().SetMonvAttack(ParameterManager.HeroAttack (2, 0));
									weakness.SetHealth (powerMessage);
									_MonvTime = 0;
								}
							} 
						} else {
							lastHit = hit.collider.gameObject;
							weakness = null;
						}
					} else {
						// Leaving an Enemy for a Boss or Huopao clears tracking the same way
						// before the boss can be tracked.
						lastHit = null;
						weakness = null;
					}
				} else {
					lastHit = hit.collider.gameObject;
					weakness = null;
				}
		}else if (hit.collider.transform.name.Contains ("Boss2_paodan")) {
				// The cached paodan is looked up again whenever the beam meets another shell.
				if (paodan == null || paodan.gameObject != hit.collider.gameObject) {
					paodan = hit.collider.gameObject.GetComponent<Boss_Yaosai_Paodan>();
				}
				paodan.Fantan();
				}
													}
		else
		{
			SetLinePostion(18);
			line_jizhong.SetActive(false);
			SoundManager.instance.StopSePlayer(gameObject);
			lastHit=null;
			weakness = null;
		}
	}
	
	/// <summary>
	/// Moves only point 1 of the first two child LineRenderers, to (width, 0, 0); pos keeps y and z
	/// at zero from Start.
	/// </summary>
	private void SetLinePostion(float width)
	{
		pos.x = width;
		line [0].SetPosition (1,pos);
		line [1].SetPosition (1,pos);
	}
}
