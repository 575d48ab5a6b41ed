/*
 * Runs one spectator fan on the pitch. On spawn it joins the side whose gate is nearer, picks a
 * look, speed and flag from its spawn order, and moves to z 1.2. In play it chases the nearest
 * ball with a wobble, sometimes kicks it toward its gate and pushes nearby opponents. It panics
 * while Burning is above 0, and runs a landing-and-recovery sequence whenever fly is set. After 20
 * unpaused seconds it heads back to (0, 1.4) and destroys itself once past z 1.3.
 */
using UnityEngine;

public class A_PlayerFAN : MonoBehaviour
{
    public GameObject targetBall;
    /// <summary>
    /// Seconds of unpaused time since spawn; past 20 the fan stops chasing and leaves the pitch.
    /// </summary>
    float fanActivity;


	public GameObject Highlight_left;
    public GameObject Highlight_right;


	public GameObject Gates;
	public float Accuracy;
	public float Power;
	float Speed;
	public float SpeedInCalc;
	/// <summary>
	/// Explosion state: 0 walking, 1 airborne, 2 lying down, 3 hopping up, 4 settling upright; see
	/// the sequence in Update.
	/// </summary>
	public int fly = 0;
	public float BlockedTime;
	public Vector3 ExplosionDir;
	float FlyRotation = 0;
	public Material Team1mtrl;
	public Material Team2mtrl;
	/// <summary>
	/// Opponent tags pushed every frame by fans with an even FansNumber; Awake sets them to the
	/// side opposite the fan's own.
	/// </summary>
	string tagToPush1 = "team2";
	string tagToPush2 = "FAN2";
	public GameObject FlagTeam1Pref;
	public GameObject FlagTeam2Pref;
	public GameObject Flaggy;
	public float Burning;
	Vector2 targRand;
	float BurnPanic = 0;
	public ParticleSystem MyFire;
	Transform LeftHand;
	Transform RightHand;
	/// <summary>
	/// Count of FAN1 and FAN2 objects found at Awake, used as a spawn index that varies speed,
	/// flag, wobble, spin and hand phase between fans.
	/// </summary>
	int FansNumber = 0;
	
	/// <summary>
	/// Kicks the ball toward a point on the ground plane. It aims along the angle to the point plus
	/// a random error of up to ±Accuraci degrees-or-units as AWE defines. The strength is 0.7 plus
	/// 0.3 times the planar distance, scaled by mulPower. Example: a gate 1.0 away and mulPower 1.1
	/// give dist 1.1 and a vertical speed of (0.55 − 0.2) × 0.7 = 0.245.
	/// </summary>
	public static void Punch(GameObject ball,Vector3 to,float mulPower,float Accuraci,float HeightMUL)
	{
		float angl = AWE.GetAngle2D(to.x,to.z,ball.transform.position.x,ball.transform.position.z) + Random.Range(-Accuraci,Accuraci);		
		float dist = 0.7f + AWE.FindDistance2D(new Vector2(to.x,to.z),new Vector2(ball.transform.position.x,ball.transform.position.z)) * 0.3f;
		dist *= mulPower;
		
		A_Ball ball_scr = ball.GetComponent<A_Ball>();
		ball_scr.Dir = new Vector3(AWE.RADsin(angl) * dist,(dist * 0.5f - 0.2f) * HeightMUL,AWE.RADcos(angl) * dist);
		// A non-zero HitMeTimer also stops further fan kicks, because the kick test in Update
		// requires it to be exactly 0.
		ball_scr.HitMeTimer = 0.85f;
		
		AWE_coreCalc.Punch_Sound(ball.transform.position);
	}
	
	void Awake()
	{
		LeftHand = transform.GetChild(2).transform;
		RightHand = transform.GetChild(3).transform;
		
		MyFire = gameObject.transform.GetChild(4).particleSystem;
		// Counted before this fan's own tag is set below, so the value depends on how many fans
		// already exist.
		FansNumber = GameObject.FindGameObjectsWithTag("FAN1").Length;
		FansNumber += GameObject.FindGameObjectsWithTag("FAN2").Length;
		
		fanActivity = 0;
		
		Vector3 pos = transform.position;
			//..Определение ворот	
		float best = 20;
		bool isInvers = false;
		foreach(GameObject GateMe in GameObject.FindGameObjectsWithTag("Gate1"))
		{
			best = AWE.FindDistance3D_opt(pos,GateMe.transform.position);
			Gates = GateMe;
			tagToPush1 = "team2";
			tagToPush2 = "FAN2";
			gameObject.tag = "FAN1";
			gameObject.renderer.material = Team1mtrl;
			isInvers = false;
		}
		foreach(GameObject GateMe in GameObject.FindGameObjectsWithTag("Gate2"))
		{
			if (AWE.FindDistance3D_opt(pos,GateMe.transform.position) < best)
			{
				Gates = GateMe;
				tagToPush1 = "team1";
				tagToPush2 = "FAN1";
				gameObject.tag = "FAN2";
				gameObject.renderer.material = Team2mtrl;
				isInvers = true;				
			}
		}
		
		// Lane highlight goes on the left or right by the sign of the chosen gate's x.
		if (Gates.transform.position.x < 0)
		{
			Instantiate(Highlight_left,new Vector3(-0.7f,0.1f,Gates.transform.position.z),Quaternion.Euler(-90,0,0));
		}
		else
		{
			Instantiate(Highlight_right,new Vector3(0.7f,0.1f,Gates.transform.position.z),Quaternion.Euler(-90,0,0));
		}
		
		
		
		//..Определение скорости
		pos.z = 1.2f;
		transform.position = pos;
		// Base speed varies from 0.40 to 0.56 in steps of 0.04; for example FansNumber 7 gives 0.4
		// + 2 × 0.04 = 0.48.
		Speed = 0.4f + (FansNumber % 5) * 0.04f;
		SpeedInCalc = Speed;
		//..
		Burning = 0;
		
		Flaggy = null;
		// Every fourth fan by count carries a flag, at 70% scale, that Update keeps positioned
		// above it.
		if (FansNumber % 4 == 0)
		{
			if (!isInvers)
			{				
				Flaggy = Instantiate(FlagTeam1Pref,transform.position,Quaternion.Euler(-90,0,0)) as GameObject;
			}
			else
			{
				Flaggy = Instantiate(FlagTeam2Pref,transform.position,Quaternion.Euler(-90,0,0)) as GameObject;
			}
			if (Flaggy != null)
				Flaggy.transform.localScale = Flaggy.transform.localScale * 0.7f;
		}
		
		// Child 5 survives only when FansNumber % 3 == 1, so about one fan in three keeps it.
		if (FansNumber % 3 != 1)
		{
			Destroy(transform.GetChild(5).gameObject);
		}
		
		
		if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}
		
		
	}

    void Update()
	{


		Vector3 pos = transform.position;

		if ((AWE_trueGlobal.BeginMatch) && (!AWE_trueGlobal.Pause))
		{	
			
			//Горение
			if (Burning > 0)
			{
				if (!MyFire.isPlaying)
				{
					MyFire.Play();
				}
				MyFire.enableEmission = true;
				Burning -= Time.deltaTime;
				Speed = 0.47f;
				
				if (Burning <= 0)
				{
					MyFire.enableEmission = false;
				}
			}
			
			if (Burning < 0)
			{
				Burning = 0;
				MyFire.enableEmission = false;
				Speed = 0.4f + (FansNumber % 5) * 0.04f;
			}
			
			
			//Проверка на процесс взрыва
			if (fly != 0)
			{
				Vector3 oldpos = transform.position;
				
				// Airborne: moves by ExplosionDir and pulls its y down at 2.7 units per second
				// squared. The landing test reads the position from before this frame's move, so
				// the fan can end one frame below ground before being clamped to y 0.
				if (fly == 1)
				{
					transform.position += ExplosionDir * Time.deltaTime;
					ExplosionDir.y -= 10f * 0.27f * Time.deltaTime;
					
					//Если приземляется
					if (oldpos.y < 0)
					{
						oldpos.y = 0;
						transform.position = oldpos;
						ExplosionDir = new Vector3(0,0,0);
						fly = 2;
					}
					
					//Вращение
					FlyRotation += (FansNumber % 3 - 1.8f) * 150 * Time.deltaTime;
					if (FlyRotation > 360)
						FlyRotation -= 360;
					if (FlyRotation < 0)
						FlyRotation += 360;		
					transform.rotation = Quaternion.Euler(0,0,FlyRotation);
				}
				else if (fly == 2)
				{
					// Lies on the ground for 2 seconds, then starts a hop with an upward speed of
					// 1.
					BlockedTime += Time.deltaTime;
					if (BlockedTime > 2f)
					{
						BlockedTime = 0;
						ExplosionDir.y = 1;
						fly = 3;
					}
				}
				else if (fly == 3)
				{
					transform.position += ExplosionDir * Time.deltaTime;
					ExplosionDir.y -= 10f * 0.27f * Time.deltaTime;
					
					AWE.Flow(ref FlyRotation,0,2,3);
					transform.rotation = Quaternion.Euler(0,0,FlyRotation);
					
					oldpos = transform.position;
					// Lands only while falling, at the standing height 0.05348875, which matches
					// the spawn height used for fans in quick match.
					if (oldpos.y < 0.05348875f)
					if (ExplosionDir.y < 0)
					{
						oldpos.y = 0.05348875f;
						transform.position = oldpos;
						fly = 4;
					}
				}
				else if (fly == 4)
				{
					AWE.Flow(ref FlyRotation,0,1,2);
					AWE.Fade(ref FlyRotation,0,40);
					transform.rotation = Quaternion.Euler(0,0,FlyRotation);
					// Walking resumes only once the rotation has been eased to exactly 0.
					if (FlyRotation == 0)
					{
						fly = 0;					
					}
				}				
			}
			else
			{
				
				//Поиск мяча
				float best = 500;			
				// Picks the nearest Ball on the x/z plane as both the walk target and the ball to
				// kick.
				Vector2 pointas = new Vector2(0,0);
				foreach(GameObject BallMe in GameObject.FindGameObjectsWithTag("Ball"))
				{
					float dist = AWE.FindDistance2D_opt(new Vector2(pos.x,pos.z),new Vector2(BallMe.transform.position.x,BallMe.transform.position.z));
					
					if (dist < best)
					{
						best = dist;
						pointas.x = BallMe.transform.position.x;
						pointas.y = BallMe.transform.position.z;
						targetBall = BallMe;
					}
				}
				
				if (fanActivity > 20)
				{
					pointas = new Vector2(0,1.4f);
				}
				else
				{					
					// Wobbles the target around the ball with per-fan phase and radius. The x
					// radius is ((FansNumber−1) % 12) × 0.05, up to 0.55; the z radius is
					// ((FansNumber−1) % 8) × 0.05, up to 0.35.
					pointas.x += Mathf.Cos( (FansNumber % 6) * 3.154f + A_PlayerAI.Timer*47f) * ((FansNumber-1) % 12) * 0.05f;
					pointas.y += Mathf.Sin( (FansNumber % 4) * 3.451f + A_PlayerAI.Timer*40f) * ((FansNumber-1) % 8) * 0.05f;
				}
				
				
				
				// Burning fans ignore the ball and run toward a new random point in the ±2 square
				// every 0.15 seconds.
				if (Burning > 0)
				{
					BurnPanic += Time.deltaTime;
					if (BurnPanic > 0.15f)
					{
						BurnPanic = 0;
						targRand.x = Random.Range(-2f,2f);
						targRand.y = Random.Range(-2f,2f);
					}
					pointas = targRand;
				}
				
				// Steps are the absolute components of the normalized direction times SpeedInCalc,
				// so each axis gets its own share of the speed toward the target.
				Vector2 v = pointas;
				v.x -= pos.x;
				v.y -= pos.z;
				v.Normalize();
				v *= SpeedInCalc;
				
				AWE.Fade(ref pos.x,pointas.x,Mathf.Abs(v.x));
				AWE.Fade(ref pos.z,pointas.y,Mathf.Abs(v.y));
				transform.position = pos;
				
				//..Удар по обьекту				
				if (targetBall != null)
				if (targetBall.GetComponent<A_Ball>().HitMeTimer == 0)
				if (Random.Range(0,10) > 7)
				if (targetBall.transform.position.y < 0.048f)
				if (Mathf.Abs(pos.x - targetBall.transform.position.x) < 0.035f)
				if (Mathf.Abs(pos.z - targetBall.transform.position.z) < 0.035f)
				{
						Punch(targetBall,Gates.transform.position,Power + 0.6f,Accuracy,0.7f);
				}
				
								
				//..Качание
				Quaternion quat = transform.rotation;
				// Writes the quaternion's z component directly to rock the body by x position.
				quat.z = AWE.RADcos(transform.position.x * 100) * 0.03f;
				transform.rotation = quat;
			}
			
		}
		
		
		
		
		// Fans with an even count push opposing players and fans every frame, including while
		// paused or before the match starts.
		if (FansNumber % 2 == 0)
		{
			A_AbilProc.Sumo(transform.position,0.1f,1750,tagToPush1);
			A_AbilProc.SumoFAN(transform.position,0.1f,1750,tagToPush2);
		}

		// SpeedInCalc is reset from Speed each frame, so a change made to it affects only the next
		// movement step.
		SpeedInCalc = Speed;
		// Hands swing ±60 degrees around ±90, at different rates per hand, and are phase-shifted
		// by FansNumber so the fans do not wave in sync.
		LeftHand.localRotation = Quaternion.Euler(0,0,-AWE.RADsin((A_PlayerAI.Timer * 70f) * AWE.PI2 + FansNumber * 0.3f)*60 + 90);
		RightHand.localRotation = Quaternion.Euler(0,0,AWE.RADsin((A_PlayerAI.Timer * 56f) * AWE.PI2 + FansNumber * 0.3f)*60 - 90);
		
		if (Flaggy != null)
		{
			Flaggy.transform.position = transform.position + new Vector3(-0.025f,0.25f,-0.02f);
			Flaggy.transform.rotation = Quaternion.Euler(0,0,AWE.RADcos(transform.position.x*70) * 20);
			Flaggy.transform.localRotation = Quaternion.Euler(-90,0,0);
		}
		
		
		if (!AWE_trueGlobal.Pause)
		{
			fanActivity += Time.deltaTime;
			// Leaves only after 20 unpaused seconds and once it has walked back past z 1.3 toward
			// its exit target of (0, 1.4); any flag is destroyed first.
			if (fanActivity > 20f)
			if (transform.position.z > 1.3f)
			{			
				if (Flaggy != null)
				{
					DestroyImmediate(Flaggy);
				}
				DestroyImmediate(gameObject);
			}
		}		
	}

}
