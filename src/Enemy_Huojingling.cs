/*
 * A pooled enemy that starts at a random height, drifts left, and spawns one bullet while
 * switching to the "huoqiu" animation and four times the speed once it passes x = 5. At x = -6 it
 * stops, plays "baozha", turns its collider back on and starts costing the player power about
 * every 1.5 seconds. The "baozha" event either loops "ranshao" or despawns, depending on the
 * health left after clicks. Its health falls by 500 for each click within 0.5 units of it.
 */
using UnityEngine;
using PathologicalGames;
using LitJson;

public class Enemy_Huojingling : EnemyData {

	private string bulletName="Boom_yanwu";
	private float _Speed;
		 
	private float fireTime;
	private float lifeTime;
	private bool isFire;

	public override void OnEnable ()
	{
		base.OnEnable ();

		_Speed = 1f;

		_Pos = this.transform.position;
		// Float Random.Range includes both ends, so the start height is anywhere in [-1.65, 1.65];
		// x is kept.
		_Pos.y = UnityEngine.Random.Range (-1.65f, 1.65f);
		this.transform.position = _Pos;
		
		isFire = false;
		fireTime = 0f;
		
		// The first enable only clears isFirst; every later enable starts the move animation
		// through ToMove.
		if (isFirst) {
				isFirst = false;
		} else {
			ToMove ();
		}
	}

	void LateUpdate ()
	{
				// A click within 0.5 units of this enemy costs it 500 health, once per click, while
				// its collider is enabled and the game is not paused.
				if (Input.GetMouseButtonDown (0) && this.collider2D.enabled && Time.timeScale != 0) {
						_Pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
						if (Vector2.Distance (me.position, _Pos) < 0.5f) {
							    healthPoint -= 500;
						}
				}
		}

	public override void EnemyMove ()
	{
		if(isFire){
			lifeTime -= Time.deltaTime;
			
			fireTime += Time.deltaTime;
			// For example, at 60 frames per second fireTime passes 1.5 after about 91 frames,
			// costs the player power once and starts counting again from zero.
			if(fireTime>1.5f){
				fireTime = 0f;
				ParameterManager.SetPlayerHealth(-power);
			}
		}
		if (this.transform.position.x > -6f) {
			this.transform.Translate(Vector3.left*moveSpeed*_Speed*Time.deltaTime);
			
			// The animation check limits this to one bullet and one speed change, because after
			// SetAnimation the state is "huoqiu" and the test fails.
			if(this.transform.position.x<5f && !skeletAnim.state.ToString().Equals("huoqiu")){
				_Pos = transform.position;
				_Pos.x-=0.5f;
				bulletPool.Spawn(bulletName, _Pos, Quaternion.identity);

				skeletAnim.state.SetAnimation(0, "huoqiu", true);
				
				_Speed = 4f;
			}
			// The collider stays off during the whole flight, so the click check in LateUpdate
			// cannot hit the enemy until it has landed.
			if(this.collider2D.enabled){
				this.collider2D.enabled = false;
			}
		} else {
			// isFire makes the landing run once: it starts the 5-second lifeTime and the damage
			// ticks above.
			if(!isFire){
				isFire = true;
				skeletAnim.state.SetAnimation(0, "baozha", false);
				lifeTime = 5f;
				this.collider2D.enabled = true;
			}
				
		}
	}

	public override void Despawn ()
	{
		spawnPool.Despawn(me);
	}

	public override void ToDeath ()
	{
		base.ToDeath ();
		
		// The extra count is only made while lifeTime is still above zero.
		if(lifeTime>0){
			AchievementController.GetInistance().SetEnemyOther(1);
		}
		skeletAnim.state.SetAnimation(0,"baozha",false);
	}

	public override void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		// Once the blast animation is playing, health decides what happens next: with health left
		// it keeps burning, and at zero or below it returns to the pool.
		if (state.ToString ().Equals ("baozha")) {
			if(healthPoint>0){
				skeletAnim.state.SetAnimation(0, "ranshao", true);
			}else{
				Despawn();
			}
		}
	}

	public override void PlayerTrigger ()
	{
		if(ParameterManager.isJisiDun)
			ToDeath ();
	}
	
	public override void QieziTrigger ()
	{
		
	}
}
