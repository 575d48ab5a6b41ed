/*
 * Drives one field player of a ball game as a per-object Unity component. Awake sets stats, eye
 * material and start position from global match settings. Update then either runs a knock-back
 * flight state machine or, when grounded, picks a target point, moves toward it, animates the arms
 * and decides whether to punch a ball. The static OrderIndex counter is shared by every instance:
 * it advances once per Awake and once per Update and wraps at 14, so its value at call time acts
 * as the player's slot, and slots where OrderIndex % 7 is 0 act as keepers. The shared Timer and
 * Spartan counters advance or reset on that same cycle, and every kick goes through the static
 * Punch, which writes a new velocity into the ball's A_Ball component.
 */
using UnityEngine;

public class A_PlayerAI : MonoBehaviour {
	/// <summary>
	/// Ball picked by the search loops in Update; it is not cleared between frames, so branches
	/// that skip the search keep using the last pick.
	/// </summary>
	public GameObject targetBall;
	/// <summary>
	/// Point the player runs toward, with x in x and field z stored in y; rebuilt every grounded
	/// frame starting from (0,0).
	/// </summary>
	public Vector2	targRun = new Vector2(0,0);
	/// <summary>
	/// Update sets this true at the end of each frame only for keeper slots and false for the rest,
	/// and keepers clear it again before their search, so the chase branches see true only if
	/// something outside Update sets it between frames.
	/// </summary>
	public bool 	ImChosenByBall = false;
	/// <summary>
	/// Arm swing phase in radians, kept in [0, 2π) and advanced in proportion to the movement step.
	/// </summary>
	private float	MovementhandsWalk = 0;	
	private Transform 	MyTransform;
	private static int	OrderIndex = 0;
	
	public float dstToChoosed = 500;
	
	/// <summary>
	/// Fires the ball at the point to in the x-z plane: the heading is the 2D angle between the two
	/// points plus a uniform random error of up to ±Accuraci, and the speed grows with distance as
	/// BallPow = 0.7 + 0.3 × distance, scaled by mulPower. For a target 1.0 away with mulPower 1
	/// this gives BallPow 1.0 and an upward speed of (0.5 − 0.2) × HeightMUL, so 0.21 with
	/// HeightMUL 0.7. Does nothing when A_AbilProc.IsMultiplayer is true.
	/// </summary>
	static public void Punch(GameObject ball, Vector3 to, float mulPower, float Accuraci, float HeightMUL) {
		if(A_AbilProc.IsMultiplayer == false) {
			float BallAng = AWE.GetAngle2D(to.x, to.z, ball.transform.position.x, ball.transform.position.z) + Random.Range(-Accuraci, Accuraci);
			float BallPow = 0.7f + AWE.FindDistance2D(new Vector2(to.x, to.z), new Vector2(ball.transform.position.x,ball.transform.position.z))*0.3f;
			BallPow *= mulPower;
			A_Ball ballscrpt = ball.GetComponent<A_Ball>();
			ballscrpt.Dir = new Vector3(AWE.RADsin(BallAng)*BallPow, (BallPow*0.5f - 0.2f)*HeightMUL, AWE.RADcos(BallAng)*BallPow);
			// 0.85 is above both the 0.75 the keeper check needs and the 0 the outfield check
			// needs, so none of these players punches the same ball again until its timer falls.
			ballscrpt.HitMeTimer = 0.85f;
			ballscrpt.ByCow = false;
			AWE_coreCalc.Punch_Sound(ball.transform.position);
		}
	}
	/// <summary>
	/// Runs once per instance and consumes one OrderIndex slot, so the slot used for the keeper
	/// placement below is this object's position in the Awake order.
	/// </summary>
	void Awake() {
		MyTransform = transform;
		
		// The last child is taken as the ground marker, so it has to stay last in the hierarchy.
		Greenlight = MyTransform.GetChild(MyTransform.GetChildCount() - 1).gameObject;
		
		GreenLTrans = Greenlight.transform;
		
		
		// Children 6–8 are posed by Update while Sparta is nonzero and hidden again when it runs
		// out, so they start hidden.
		MyTransform.GetChild(6).gameObject.SetActive(false);
		MyTransform.GetChild(7).gameObject.SetActive(false);
		MyTransform.GetChild(8).gameObject.SetActive(false);
		
		// team1 stats scale with upgrade grades: GradesCur[4] = 5 gives Speed 0.35, and
		// GradesCur[5] = 5 gives Accuracy 0.06 and Power 0.95. A smaller Accuracy means a narrower
		// random angle in Punch.
		if(tag=="team1") {
			Speed 		= 0.25f + AWE_trueGlobal.GradesCur[4]*0.02f;
			Accuracy	= 0.1f - AWE_trueGlobal.GradesCur[5]*0.008f;
			Power		= 0.9f + AWE_trueGlobal.GradesCur[5]*0.01f;
			
			// Custom eyes pick a row of the eye texture by moving the vertical offset 0.0625 per
			// index below a base of −0.5; index 2 gives −0.625.
			if(AWE_trueGlobal.eyeSelectedTeam1 != -1) {
				MyTransform.GetChild(0).renderer.material = CastomEyes;
				CastomEyes.mainTextureOffset = new Vector2(0, -AWE_trueGlobal.eyeSelectedTeam1*0.0625f - 0.5f);
			}
		}
		else 
		{
			// team2 keeps the ground marker only in MapMenuMode 2; once it is destroyed, the
			// Greenlight null check in Update skips it.
			if(AWE_trueGlobal.MapMenuMode!=2) {
				Destroy(Greenlight);
			}
			// team2 speed comes from the tournament table entry of the selected map point, with a
			// higher base in GameModeType 6; other menu modes use a flat 0.3.
			if(AWE_trueGlobal.MapMenuMode==0) {
				if(AWE_trueGlobal.GameModeType == 6) {
					Speed 	= 0.36f + AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1]*0.01f;
				}
				else {
					Speed 	= 0.12f + AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1]*0.01f;
				}
			}
			else {
				Speed 		= 0.3f;
			}
			if(AWE_trueGlobal.PlanetSelectedInSpace == 3) {
				Speed += 0.07f;
			}
			
			// In MapMenuMode 2, team2 wears team1's eye choice.
			if(AWE_trueGlobal.MapMenuMode==2) {
				if(AWE_trueGlobal.eyeSelectedTeam1 != -1) {
					MyTransform.GetChild(0).renderer.material = CastomEyes;
					CastomEyes.mainTextureOffset = new Vector2(0, -AWE_trueGlobal.eyeSelectedTeam1*0.0625f - 0.5f);
				}
			}			
			else 
			{
				if(AWE_trueGlobal.eyeSelectedTeam2 != -1) {
					MyTransform.GetChild(0).renderer.material = CastomEyes;
					CastomEyes.mainTextureOffset = new Vector2(0, -AWE_trueGlobal.eyeSelectedTeam2*0.0625f - 0.5f);
				}
			}
		}
		
		// Every player's Awake resets both team happy timers; while they are nonzero, Update holds
		// the celebrating arm pose.
		AWE_trueGlobal.happyTeam1 = A_AbilProc.BeginWaitTimer;
		AWE_trueGlobal.happyTeam2 = A_AbilProc.BeginWaitTimer;
		
		// GameModeType 3 turns the layout a quarter turn, (x, z) becoming (z − 0.1, −x), so a
		// player at (1.0, 0.3) moves to (0.2, −1.0).
		if(AWE_trueGlobal.GameModeType==3) {
			var pos = MyTransform.position;
			var oldX = pos.x;
			pos.x = pos.z - 0.1f;
			pos.z = -oldX;
			MyTransform.position = pos;
			
			// Keeper slots are then pinned to x = −1.4, with z held within ±0.5.
			if(OrderIndex % 7 == 0) {
				var keeperPos = MyTransform.position;
				

				keeperPos.x = -1.4f;
				if(keeperPos.z>0.5f) { keeperPos.z = 0.5f; } else if(keeperPos.z<-0.5f) { keeperPos.z = -0.5f; }
				
				MyTransform.position = keeperPos;
			}
		}
		else if(AWE_trueGlobal.GameModeType==1) {
			Speed 		= 0.25f + AWE_trueGlobal.GradesCur[4]*0.01f;
			Accuracy	= 0.1f - AWE_trueGlobal.GradesCur[5]*0.004f;
			Power		= 0.9f + AWE_trueGlobal.GradesCur[5]*0.005f;
		}
		
		


		// Wrapping here keeps the Awake slots in step with the 0–13 cycle that Update uses, and
		// restarts the Spartan statics.
		OrderIndex++;
		if(OrderIndex==14) { OrderIndex = 0; SpartanIndexTeam1 = 0; SpartanIndexTeam2 = 0; SpartansCount = 0; }
		
		// CurrEmotionState starts at 0, which differs from this, so the first 0.5 s emotion tick
		// applies the happy eyes.
		TargEmotionState = 1;
		
		Burning = 0;
		// Working copies that Update boosts for a single frame and restores from Speed and
		// Accuracy at the end of each Update.
		SpeedInCalc 	= Speed;
		AccuracyInCalc 	= Accuracy;
	}
	private static int SpartanIndexTeam1 = 0;
	private static int SpartanIndexTeam2 = 0;
	private static int SpartansCount = 0;
	private int TargEmotionState = 0;
	private int CurrEmotionState = 0;
	private float EmotionChanger = 0;
	public static float Timer = 0;
	public GameObject Gates;
	public GameObject GatesAllay;
	public float	Speed;
	public float	SpeedInCalc;
	public float	Accuracy;
	public float	AccuracyInCalc;
	public float	Power;
	public Material	EyesFall;
	public Material	EyesHappy;
	public Material	EyesNormal;
	public Material	EyesPlaying;
	public Material	CastomEyes;
	/// <summary>
	/// Knock-back state: 0 grounded, 1 thrown along ExplosionDir, 2 waiting on the ground, 3
	/// hopping up, 4 straightening. Update advances it in that order.
	/// </summary>
	public int	fly;
	/// <summary>
	/// Seconds spent in state 2; reset when the hop starts.
	/// </summary>
	public float	BlockedTime;
	public Vector3 	ExplosionDir;
	private float 	FlyRotation;
	public bool		InShield;
	public bool		InSpeed;
	
	/// <summary>
	/// RedCard and Sparta are countdowns in seconds that stay active while nonzero; Burning is also
	/// a countdown and is clamped at 0.
	/// </summary>
	public float	RedCard;
	public float	Sparta;
	public float	Burning;
	
	public ParticleSystem MyFire;
	public ParticleSystem MyFirePrefab;
	
	public bool InGame = true;
	
	public GameObject 	Greenlight;
	private Vector3 	GreenLpos;
	private Transform	GreenLTrans;
	/// <summary>
	/// Only the grounded and flight logic is gated on BeginMatch and not Pause. The chosen-flag
	/// reset, celebration pose, emotion ticks, slot counter and marker run every frame.
	/// </summary>
	void Update() {
		// Feeds the Sparta facing at the end; it stays 0 unless a keeper or Sparta branch sets it
		// this frame.
		var TargetX = 0f;
		// Only slot 0 advances the shared Timer, so it moves once per 14 updates and is wrapped
		// into [0, 2π).
		if(OrderIndex == 0) {
			Timer += 0.028f*Time.deltaTime;
			
			if(Timer > AWE.PI2) { Timer -= AWE.PI2; }
		}
		
		var myPos = MyTransform.position;
		
		if(AWE_trueGlobal.BeginMatch==true && AWE_trueGlobal.Pause==false) {
			
			if(Burning > 0) {
				// The fire effect is created on first use and afterwards only has its emission
				// toggled, so one instance is reused per player.
				if(MyFire == null) {
					MyFire = (ParticleSystem)Instantiate(MyFirePrefab, MyTransform.position, MyTransform.localRotation);
				}
				else if(MyFire.enableEmission == false) { MyFire.enableEmission = true; }
				
				Burning -= Time.deltaTime;
				
				var firePos = MyTransform.position;
				firePos.y = firePos.y + Random.Range(-0.05f, 0.07f);
				MyFire.transform.position = firePos;
				
				if(Burning <= 0) {
					MyFire.enableEmission = false;
				}
			}
			// Sets the overshoot from the last decrement to exactly 0, so the Burning > 0 checks
			// and the panic branch stop.
			if(Burning < 0) { Burning = 0; if(MyFire != null) { MyFire.enableEmission = false; } }
			
			if(fly!=0) {
				// InGame is still true only on the first flying frame, so each counter rises once
				// per knock-back; the second rises only for players under the speed buff.
				if(InGame) { AWE_trueGlobal.speedPl_countxxx++; } if(InGame && InSpeed) { AWE_trueGlobal.speedPl_count++; }
				InGame = false;
				TargEmotionState = 3;
				
				// Position before this frame's move; the state 1 landing test and snap use it.
				var Mpos = MyTransform.position;
				
				MyTransform.GetChild(1).localRotation = Quaternion.Euler(0, 0, -AWE.RADsin(Timer*70*AWE.PI2 + OrderIndex%5)*60 + 90);
				MyTransform.GetChild(2).localRotation = Quaternion.Euler(0, 0, AWE.RADsin(Timer*56*AWE.PI2 + OrderIndex%5)*60 - 90);	
				
				// Ballistic flight: gravity is 0.7 per second squared when PlanetSelectedInSpace
				// is nonzero and 2.7 otherwise. Once y drops below 0, the player is snapped to the
				// ground and the velocity zeroed, which also makes the later hop purely vertical.
				if(fly==1) {
					MyTransform.position += ExplosionDir*Time.deltaTime;
					
					if(AWE_trueGlobal.PlanetSelectedInSpace != 0) {
						ExplosionDir.y -= 0.7f*Time.deltaTime;
					}
					else {
						ExplosionDir.y -= 2.7f*Time.deltaTime;
					}
					
					if(Mpos.y < 0) {
						Mpos.y = 0;
						MyTransform.position = Mpos;
																	
						ExplosionDir = new Vector3(0,0,0);
						fly = 2;
					}
					
					// Spin rate depends on slot as (slot % 3 − 1.8) × 150, so slot 0 turns at
					// −270°/s and slot 2 at +30°/s; the angle is then wrapped into [0, 360].
					FlyRotation += (OrderIndex%3-1.8f)*150*Time.deltaTime;
					
					if(FlyRotation > 360) { FlyRotation -= 360; }
					if(FlyRotation < 0) { FlyRotation += 360; }
					
					MyTransform.rotation = Quaternion.Euler(0, 0, FlyRotation);
				}
				else if(fly==2) {
					// On nonzero planets this clock runs four times as fast; team1 rises after 1.5
					// s and team2 after 2.3 s of it.
					BlockedTime += Time.deltaTime;
					
					if(AWE_trueGlobal.PlanetSelectedInSpace != 0) {
						BlockedTime += Time.deltaTime*3;
					}
					
					if((BlockedTime > 1.5 && tag=="team1") || (BlockedTime > 2.3f && tag=="team2")) {
						BlockedTime = 0;
						// Only y is set, and x and z were zeroed on landing, so the hop goes
						// straight up at speed 1.
						ExplosionDir.y = 1f;
						fly = 3;
					}
				}
				else if(fly==3) {
					// The rotation eases toward 0 while rising and falling. The state ends when
					// the player comes down through y 0.0531, and only while moving down, so the
					// take-off frame does not end it.
					MyTransform.position += ExplosionDir*Time.deltaTime;
					
					ExplosionDir.y -= 2.7f*Time.deltaTime;

					AWE.Flow(ref FlyRotation, 0, 2, 3);
					
					MyTransform.rotation = Quaternion.Euler(0, 0, FlyRotation);
					
					Mpos = MyTransform.position;
					if(Mpos.y < 0.0531f && ExplosionDir.y < 0) {
						Mpos.y = 0.0531f;
						MyTransform.position = Mpos;
						
						fly = 4;
					}
				}
				else if(fly==4) {
					// Flow and then Fade drive the angle down, and state 0 resumes once it reads
					// exactly 0.
					AWE.Flow(ref FlyRotation, 0, 1, 2);
					AWE.Fade(ref FlyRotation, 0, 400*Time.deltaTime);
					
					MyTransform.rotation = Quaternion.Euler(0, 0, FlyRotation);
					
					if(FlyRotation == 0) { fly = 0; }
				}
			}
			else {
				InGame = true;
				
				dstToChoosed = 500;
				
				// Best distance so far, shared by both search loops. A ball found by the Gates
				// search is replaced by the player-distance search only if the new ball is nearer
				// the player than the first ball is to Gates.
				var Dst2Ball = 500f;
								
				// Kept for the network smoothing below.
				var prevTargRun = targRun;
				
				targRun = new Vector2(0,0);
				
				// Step multiplier for this frame; each branch below picks its own.
				var runMul = 0.5f;
				
				// Sent off: the player runs to a row at z −1.12 spaced by slot, x = (slot − 7) ×
				// 0.14, so slot 0 goes to −0.98 and slot 13 to 0.84, with a 0.5 speed boost for
				// this frame only.
				if(RedCard!=0) {
					RedCard -= Time.deltaTime;
					if(RedCard <= 0) {
						RedCard = 0;
						MyTransform.GetChild(5).gameObject.SetActive(false);
					}
					
					targRun.x = (OrderIndex - 7)*0.14f;
					targRun.y = -1.12f;
					
					SpeedInCalc += 0.5f;
				}
				else {
					// Keepers and Sparta players track the ball nearest Gates in the x-z plane,
					// however far it is from themselves.
					if(OrderIndex % 7 == 0  || Sparta!=0) {
						ImChosenByBall = false;
						foreach (GameObject ball in GameObject.FindGameObjectsWithTag("Ball")) 
						{
							
							var dist = AWE.FindDistance2D_opt(new Vector2(Gates.transform.position.x, Gates.transform.position.z), new Vector2(ball.transform.position.x,ball.transform.position.z));
							
							if(dist < Dst2Ball) {
								Dst2Ball = dist;
								
								targRun.x = ball.transform.position.x;
								TargetX = targRun.x;
			                	targRun.y = ball.transform.position.z;
								targetBall = ball;
							}
		                }                  
					}
					// Chase search over balls with InGatesTouch 0, measured from the player. It
					// also runs for keepers and Sparta players, because they have just cleared the
					// flag.
					if(ImChosenByBall==false) { 
						foreach (GameObject ball in GameObject.FindGameObjectsWithTag("Ball")) 
						{
							if(ball.GetComponent<A_Ball>().InGatesTouch == 0) {
								var dist = AWE.FindDistance2D_opt(new Vector2(myPos.x, myPos.z), new Vector2(ball.transform.position.x,ball.transform.position.z));
								
								if(dist < Dst2Ball) {
									Dst2Ball = dist;
									
									targRun.x = ball.transform.position.x;
				                	targRun.y = ball.transform.position.z;
									targetBall = ball;
								}
							}
	                }                  
					}
					// Keeper: goes to the ball but stays inside a box of ±0.32 in x and ±0.37 in z
					// around Gates, then inside the field at ±1.61 by ±1.05. With Gates at x −1.5
					// and the ball at x 0, the target x is −1.18.
					if(OrderIndex % 7 == 0) {
	                    ImChosenByBall = false;
						TargEmotionState = 2;
						
						if(targetBall!=null) {
							targRun.x = targetBall.transform.position.x;
		                	targRun.y = targetBall.transform.position.z;
							TargetX = targRun.x;
							// Guard mode lets the keeper run at 4.2 times speed instead of 2.
							if((AWE_trueGlobal.Guard_team1==true && tag=="team1") || (AWE_trueGlobal.Guard_team2==true && tag=="team2")) {
								runMul = 4.2f;
							}
							else {
								runMul = 2;
							}
							if(Sparta!=0) { runMul += 0.5f; }
							
							if(targRun.y > Gates.transform.position.z + 0.37f) {
								targRun.y = Gates.transform.position.z + 0.37f;
							}
							if(targRun.y < Gates.transform.position.z - 0.37f) {
								targRun.y = Gates.transform.position.z - 0.37f;
							}
							
							if(targRun.x > Gates.transform.position.x + 0.32f) {
								targRun.x = Gates.transform.position.x + 0.32f;
							}
							if(targRun.x < Gates.transform.position.x - 0.32f) {
								targRun.x = Gates.transform.position.x - 0.32f;
							}
							
							if(targRun.x<-1.61f) { targRun.x = -1.61f; } if(targRun.x>1.61f) { targRun.x = 1.61f; }
							if(targRun.y<-1.05f) { targRun.y = -1.05f; } if(targRun.y>1.05f) { targRun.y = 1.05f; }
						}
						else {
							targRun.x = myPos.x;
		                	targRun.y = myPos.z;
							TargetX = targRun.x;
						}
						// While Sparta lasts, the keeper calls Sumo and SumoFAN every frame at its
						// own position with the other team's tags.
						if(Sparta!=0) {
							Sparta -= Time.deltaTime;
							if(Sparta <= 0) {
								Sparta = 0;
								MyTransform.GetChild(6).gameObject.SetActive(false);
								MyTransform.GetChild(7).gameObject.SetActive(false);
								MyTransform.GetChild(8).gameObject.SetActive(false);
							}
							
							runMul += 0.3f;
							
							if(tag=="team1") {
								A_AbilProc.Sumo(MyTransform.position, 0.1f, 1750, "team2");
								A_AbilProc.SumoFAN(MyTransform.position, 0.1f, 1750, "FAN2");
							}
							else {
								A_AbilProc.Sumo(MyTransform.position, 0.1f, 1750, "team1");
								A_AbilProc.SumoFAN(MyTransform.position, 0.1f, 1750, "FAN1");
							}
						}
						
					}
					else if(Sparta!=0) {
						
						// Sparta outfielders spread around the ball along z using the static index
						// and integer division (index + 1) / 2, giving offsets 0, −0.1, +0.1,
						// −0.2, +0.2 and so on. The index grows with each Sparta player updated
						// and resets when OrderIndex wraps. Without a target ball, nothing here
						// runs and Sparta does not count down.
						if(targetBall!=null) {
							Sparta -= Time.deltaTime;
							if(Sparta <= 0) {
								Sparta = 0;
								MyTransform.GetChild(6).gameObject.SetActive(false);
								MyTransform.GetChild(7).gameObject.SetActive(false);
								MyTransform.GetChild(8).gameObject.SetActive(false);
							}
							
							runMul = 1.4f;
							
							targRun.x = targetBall.transform.position.x;
							TargetX = targRun.x;
							
							if(tag=="team1") {
								if(SpartanIndexTeam1 % 2 == 0) {
									targRun.y = targetBall.transform.position.z + ((SpartanIndexTeam1+1)/2)*0.1f;
								}
								else {
									targRun.y = targetBall.transform.position.z - ((SpartanIndexTeam1+1)/2)*0.1f;
								}
								
								SpartanIndexTeam1++;
								
								A_AbilProc.Sumo(this.transform.position, 0.1f, 1750, "team2");
								A_AbilProc.SumoFAN(this.transform.position, 0.1f, 1750, "FAN2");
							}
							else {
								if(SpartanIndexTeam2 % 2 == 0) {
									targRun.y = targetBall.transform.position.z + ((SpartanIndexTeam2+1)/2)*0.1f;
								}
								else {
									targRun.y = targetBall.transform.position.z - ((SpartanIndexTeam2+1)/2)*0.1f;
								}
								
								SpartanIndexTeam2++;
								
								A_AbilProc.Sumo(MyTransform.position, 0.1f, 1750, "team1");
								A_AbilProc.SumoFAN(MyTransform.position, 0.1f, 1750, "FAN1");
							}
						}
						
					}
					else {
						// Guard mode: a chosen player chases the ball, faster (1.8) while it is
						// within 1.72 in x of GatesAllay.
						if((AWE_trueGlobal.Guard_team1==true && tag=="team1") || (AWE_trueGlobal.Guard_team2==true && tag=="team2")) {
							if(ImChosenByBall==true && targetBall!=null) {
								if(Mathf.Abs(targetBall.transform.position.x - GatesAllay.transform.position.x)<1.72f) {
									runMul = 1.8f;
								}
								else {
									runMul = 1;
								}
								targRun.x = targetBall.transform.position.x;
								targRun.y = targetBall.transform.position.z;
								TargEmotionState = 4;
							}
							else {
								// Unchosen guards wander around the point the search left in
								// targRun, or (0,0) if it found nothing. Each slot circles with x
								// radius 0.4 + (slot % 5) × 0.44 (1.72 for slot 3), plus a small
								// fast jitter, all driven by the shared Timer.
								TargEmotionState = 2;
								
								runMul = 1;
								
								targRun.x = targRun.x
											+ Mathf.Sin(OrderIndex*1.5f + Timer)*(0.4f + OrderIndex%5 * 0.44f)
											+ Mathf.Cos(Timer*20 + OrderIndex*4)*0.03f;
								targRun.y = targRun.y 
											+ Mathf.Cos(OrderIndex*1.5f + Timer)*(0.4f + OrderIndex%5 * 0.48f)
											+ Mathf.Sin(Timer*20 + OrderIndex*4)*0.03f;		
								
								// Out-of-range values are shifted back by one half-width rather
								// than clamped, so x −1.8 becomes −0.2. Running the pass twice
								// brings back values up to three half-widths out.
								if(targRun.x < -1.6f) { targRun.x += 1.6f; }
								if(targRun.x > 1.6f) { targRun.x -= 1.6f; }
								if(targRun.y < -1.05f) { targRun.y += 1.05f; }
								if(targRun.y > 1.05f) { targRun.y -= 1.05f; }
								
								if(targRun.x < -1.6f) { targRun.x += 1.6f; }
								if(targRun.x > 1.6f) { targRun.x -= 1.6f; }
								if(targRun.y < -1.05f) { targRun.y += 1.05f; }
								if(targRun.y > 1.05f) { targRun.y -= 1.05f; }
								
								// The point is then pulled toward GatesAllay: x becomes the mean
								// of 0.8·x and the gate x, and z is weighted two parts wander to
								// one part gate, all scaled by 0.333.
								targRun.x = (targRun.x*0.8f + GatesAllay.transform.position.x) * 0.5f;
								targRun.y = (targRun.y*2 + GatesAllay.transform.position.z) * 0.333f;
								
							}
						}
						else if(ImChosenByBall==true && targetBall!=null) {
							// A chosen non-guard player chases the ball at normal speed, held
							// within ±1.6 in x.
							runMul = 1;
							targRun.x = targetBall.transform.position.x;
							targRun.y = targetBall.transform.position.z;
							TargEmotionState = 4;
							
							if(targRun.x<-1.6f) { targRun.x = -1.6f; } if(targRun.x>1.6f) { targRun.x = 1.6f; }
						}
						else {
							// Unchosen non-guard players wander like guards but slower (0.6), with
							// larger jitter and no pull toward a gate.
							TargEmotionState = 2;
							
							runMul = 0.6f;
							
							targRun.x = targRun.x
										+ Mathf.Sin(OrderIndex*1.5f + Timer)*(0.4f + OrderIndex%5 * 0.44f)
										+ Mathf.Cos(Timer*20 + OrderIndex*4)*0.08f;
							targRun.y = targRun.y 
										+ Mathf.Cos(OrderIndex*1.5f + Timer)*(0.4f + OrderIndex%5 * 0.48f)
										+ Mathf.Sin(Timer*20 + OrderIndex*4)*0.08f;		
							
							if(targRun.x < -1.6f) { targRun.x += 1.6f; }
							if(targRun.x > 1.6f) { targRun.x -= 1.6f; }
							if(targRun.y < -1.05f) { targRun.y += 1.05f; }
							if(targRun.y > 1.05f) { targRun.y -= 1.05f; }
							
							if(targRun.x < -1.6f) { targRun.x += 1.6f; }
							if(targRun.x > 1.6f) { targRun.x -= 1.6f; }
							if(targRun.y < -1.05f) { targRun.y += 1.05f; }
							if(targRun.y > 1.05f) { targRun.y -= 1.05f; }
						}
					}
				}
				
				// Burning overrides every target with a random point in ±2 on each axis, picked
				// anew every 0.15 s and kept in targRand between frames, plus a 0.1 speed boost.
				if(Burning > 0) {
					TargEmotionState = 4;
					BurnPanic += Time.deltaTime;
					if(BurnPanic > 0.15f) {
						BurnPanic = 0;
						targRand.x = Random.Range(-2f, 2f);
						targRand.y = Random.Range(-2f, 2f);
					}
					targRun = targRand;
					
					SpeedInCalc += 0.1f;
				}
				
				// On a joined non-master client with two players, the target eases from last
				// frame's value with Flow instead of jumping.
				if(PhotonNetwork.isMasterClient==false) {
					if(PhotonNetwork.connectionStateDetailed == PeerState.Joined && AWE_multiplayer.PlayersCount == 2) {
						AWE.Flow(ref prevTargRun.x, targRun.x, 1, 2);
						AWE.Flow(ref prevTargRun.y, targRun.y, 1, 2);
						
						targRun = prevTargRun;
					}
				}
				
				// The direction to the target is normalized and scaled by speed × runMul, and each
				// axis Fades by the size of its own component, so a diagonal step is split between
				// x and z. A zero vector stays zero after Normalize, so a player already at its
				// target gets a zero step.
				var Running = targRun;
				
				Running.x -= myPos.x;
				Running.y -= myPos.z;
				
				Running.Normalize();
				Running *= SpeedInCalc*runMul;
				AWE.Fade(ref myPos.x, targRun.x, Mathf.Abs(Running.x));
				AWE.Fade(ref myPos.z, targRun.y, Mathf.Abs(Running.y));
				
				var closeness = 0f;
			
				// Keepers near their ball raise their arms: closeness = 0.5 − (|dx| + |dz|),
				// floored at 0. At a distance of 0.2 it is 0.3, turning the arms to ±126°.
				// Everyone else swings their arms with the walk phase.
				if(targetBall != null && OrderIndex%7 == 0) {
					MovementhandsWalk += (Mathf.Abs(Running.x) + Mathf.Abs(Running.y))*50*Time.deltaTime;
					if(MovementhandsWalk >= AWE.PI2) { MovementhandsWalk -= AWE.PI2; }
					
					closeness = Mathf.Abs(targetBall.transform.position.x - transform.position.x) + Mathf.Abs(targetBall.transform.position.z - transform.position.z);
					closeness = 0.5f - closeness;
					if(closeness < 0) {
						closeness = 0;
					}
					MyTransform.GetChild(1).localRotation = Quaternion.Euler(0, 0, closeness*320 + 30);
					MyTransform.GetChild(2).localRotation = Quaternion.Euler(0, 0, -closeness*320 - 30);	
				} 
				else {
					MovementhandsWalk += (Mathf.Abs(Running.x) + Mathf.Abs(Running.y))*50*Time.deltaTime;
					if(MovementhandsWalk >= AWE.PI2) { MovementhandsWalk -= AWE.PI2; }
					
					MyTransform.GetChild(1).localRotation = Quaternion.Euler(0, 0, (AWE.RADcos(MovementhandsWalk-1.35f))*17 + 28);
					MyTransform.GetChild(2).localRotation = Quaternion.Euler(0, 0, -(AWE.RADcos(MovementhandsWalk))*17 - 28);	
				}
				
				// Below z −1.2, only the z movement is kept and x stays where it is.
				if(myPos.z < -1.2f) {
					myPos.x = MyTransform.position.x;
				}
				MyTransform.position = myPos;
				
				// Punching happens only when not sent off. Keepers pass 6 of 10 integer rolls
				// (4–9); the ball must be ready (HitMeTimer ≤ 0.75), low, within 0.047 on each
				// axis and not burning. It must also be moving up no faster than maxDirY (1 in
				// guard mode) unless nearly grounded. The keeper then clears it toward the origin
				// only when more than 0.6 from the centre in x.
				if(RedCard == 0) {
					if(OrderIndex % 7 == 0) {
						if(Random.Range(0,10) > 3) {
							if(targetBall!=null && targetBall.GetComponent<A_Ball>().HitMeTimer <= 0.75f) {
								if(targetBall.transform.position.y < 0.145f) {
									if(Mathf.Abs(myPos.x - targetBall.transform.position.x) < 0.047f) {
										if(Mathf.Abs(myPos.z - targetBall.transform.position.z) < 0.047f) {
											var maxDirY = 0f;
											if((AWE_trueGlobal.Guard_team1==true && tag=="team1") || (AWE_trueGlobal.Guard_team2==true && tag=="team2")) {
												maxDirY = 1;
											}
											if(targetBall.GetComponent<A_Ball>().Burning <= 0) {
												if(targetBall.GetComponent<A_Ball>().Dir.y <= maxDirY || targetBall.transform.position.y < 0.025f) {
													if(Mathf.Abs(myPos.x) > 0.6f) {
														Punch(targetBall, new Vector3(0,0,0), Power*0.8f, AccuracyInCalc + 0.3f, 2);
													}
												}
											}
										}
									}
								}
							}
						}
					}
					else {
						// Outfielders need HitMeTimer exactly 0, a 2-in-10 roll (8 or 9), and the
						// ball under 0.048 and within 0.035 on each axis.
						if(targetBall!=null && targetBall.GetComponent<A_Ball>().HitMeTimer == 0 && Random.Range(0,10) > 7) {
							if(targetBall.transform.position.y < 0.048f) {
								if(Mathf.Abs(myPos.x - targetBall.transform.position.x) < 0.035f) {
									if(Mathf.Abs(myPos.z - targetBall.transform.position.z) < 0.035f) {
										// Sparta players always shoot at Gates with extra power.
										if(Sparta != 0) {
											Punch(targetBall, Gates.transform.position, Power + 0.6f, AccuracyInCalc, 0.7f);
										}
										else {
											// Within 1.06 of Gates in x and inside |z| ≤ 0.85 the
											// player shoots; guard mode trades 0.1 power for 0.17
											// more random error.
											if(Mathf.Abs(MyTransform.position.x - Gates.transform.position.x) < 1.06f && Mathf.Abs(MyTransform.position.z) <= 0.85f) {
												if((AWE_trueGlobal.Guard_team1==true && tag=="team1") || (AWE_trueGlobal.Guard_team2 && tag=="team2")) { 
													Punch(targetBall, Gates.transform.position, Power + 0.5f, AccuracyInCalc + 0.22f, 0.7f);
												}
												else {
													Punch(targetBall, Gates.transform.position, Power + 0.6f, AccuracyInCalc + 0.05f, 0.7f);
												}
											}
											else {
												// Middle zone: pass to the first teammate in
												// FindGameObjectsWithTag order who is grounded, not
												// sent off and more than 0.3 from Gates in x, and
												// whose x distance to Gates times 1.2 is still below
												// this player's. The player itself can never pass
												// that test.
												if(Mathf.Abs(MyTransform.position.z) <= 0.85f && Mathf.Abs(MyTransform.position.x) < 1.39f) {
													var ToFree1 = false;
													foreach (GameObject mate in GameObject.FindGameObjectsWithTag(tag)) 
													{
														if(mate.GetComponent<A_PlayerAI>().fly==0 && mate.GetComponent<A_PlayerAI>().RedCard==0) {
															if(Mathf.Abs(Gates.transform.position.x - mate.transform.position.x) > 0.3f) {
																if(Mathf.Abs(Gates.transform.position.x - mate.transform.position.x) * 1.2f 
																   < Mathf.Abs(Gates.transform.position.x - MyTransform.position.x)) {
																	Punch(targetBall, mate.transform.position, Power, AccuracyInCalc, 1);
																	ToFree1 = true;
																	break;
																}
															}
														}
													}                  
													
													// No pass: a ball within 0.05 of the centre on both
													// axes gets a weaker, wider shot; any other ball
													// gets the same shot as near Gates.
													if(!ToFree1) {
														if(Mathf.Abs(targetBall.transform.position.x) < 0.05) {
															if(Mathf.Abs(targetBall.transform.position.z) < 0.05) {
																Punch(targetBall, Gates.transform.position, Power * 0.8f, AccuracyInCalc + 0.6f, 0.7f);
																
															}
															else {
																// not middle
																
																if((AWE_trueGlobal.Guard_team1==true && tag=="team1") || (AWE_trueGlobal.Guard_team2 && tag=="team2")) { 
																	Punch(targetBall, Gates.transform.position, Power + 0.5f, AccuracyInCalc + 0.22f, 0.7f);
																}
																else {
																	Punch(targetBall, Gates.transform.position, Power + 0.6f, AccuracyInCalc + 0.05f, 0.7f);
																}
															}
														}
														else {
															// not middle boll
															
															if((AWE_trueGlobal.Guard_team1==true && tag=="team1") || (AWE_trueGlobal.Guard_team2 && tag=="team2")) { 
																Punch(targetBall, Gates.transform.position, Power + 0.5f, AccuracyInCalc + 0.22f, 0.7f);
															}
															else {
																Punch(targetBall, Gates.transform.position, Power + 0.6f, AccuracyInCalc + 0.05f, 0.7f);
															}
														}
													}
												}
												
												else {
													// Outside the zones, the ball is lobbed high toward
													// the origin.
													Punch(targetBall, new Vector3(0,0,0), Power*0.7f, AccuracyInCalc + 0.3f, 3.5f);
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else {
					// Sent-off players show the happy eyes.
					TargEmotionState = 1;
				}
				
				
				
				var rotNow = MyTransform.rotation;
				rotNow.z = AWE.RADcos(MovementhandsWalk)*0.03f;
				
				MyTransform.rotation = rotNow;
			}

		}
		
		{
				// Runs even while paused: keeper slots end each frame chosen and everyone else not
				// chosen.
				ImChosenByBall = false;
			if(OrderIndex % 7 == 0) {
				ImChosenByBall = true;
			}
		}
		
		// While a team's happy timer is nonzero, its players hold their arms near ±172°, waving
		// with Timer, which overrides the arm poses set above.
		if(AWE_trueGlobal.happyTeam1!=0 && tag=="team1" || AWE_trueGlobal.happyTeam2!=0 && tag=="team2") {
			TargEmotionState = 1;
			MyTransform.GetChild(1).localRotation = Quaternion.Euler(0, 0, AWE.RADcos(OrderIndex+Timer*60*AWE.PI2)*15 + 172);
			MyTransform.GetChild(2).localRotation = Quaternion.Euler(0, 0, -AWE.RADcos(OrderIndex+Timer*60*AWE.PI2)*15 - 172);	
		}
		
		if(RedCard!=0) {
			// The red card prop copies the second arm's rotation.
			MyTransform.GetChild(5).localRotation = MyTransform.GetChild(2).localRotation;
		}
		
		// Sparta props face the target: scale x flips to −1 when TargetX is not less than the
		// player's x, and children 7 and 8 swap which arm they follow.
		if(Sparta!=0) {
			if(TargetX < MyTransform.position.x) {
				MyTransform.GetChild(8).localScale = MyTransform.GetChild(7).localScale = MyTransform.GetChild(6).localScale = new Vector3(1,1,1);
				
				MyTransform.GetChild(7).position = MyTransform.GetChild(2).position;
				MyTransform.GetChild(7).localRotation = MyTransform.GetChild(2).localRotation;
				
				
				MyTransform.GetChild(8).position = MyTransform.GetChild(1).position;
				MyTransform.GetChild(8).localRotation = MyTransform.GetChild(1).localRotation;
			}
			else {
				MyTransform.GetChild(8).localScale = MyTransform.GetChild(7).localScale = MyTransform.GetChild(6).localScale = new Vector3(-1,1,1);
				
				MyTransform.GetChild(7).position = MyTransform.GetChild(1).position;
				MyTransform.GetChild(7).localRotation = MyTransform.GetChild(1).localRotation;
				
				
				MyTransform.GetChild(8).position = MyTransform.GetChild(2).position;
				MyTransform.GetChild(8).localRotation = MyTransform.GetChild(2).localRotation;
			}
		}
		
		// Eyes change at most every 0.5 s, and only for teams without custom eyes on planet 0.
		// States 1, 2 and 3 map to happy, normal and fall, and any other state to playing.
		EmotionChanger += Time.deltaTime;
		if(EmotionChanger > 0.5f) {
			EmotionChanger -= 0.5f;
			if((tag=="team1" && AWE_trueGlobal.eyeSelectedTeam1 == -1) || (tag=="team2" && AWE_trueGlobal.eyeSelectedTeam2 == -1)) {
				if(CurrEmotionState != TargEmotionState && AWE_trueGlobal.PlanetSelectedInSpace == 0) {
					
					CurrEmotionState = TargEmotionState;
					if(CurrEmotionState == 1) {
						MyTransform.GetChild(0).renderer.material = EyesHappy;
					}
					else if(CurrEmotionState == 2) {
						MyTransform.GetChild(0).renderer.material = EyesNormal;
					}
					else if(CurrEmotionState == 3) {
						MyTransform.GetChild(0).renderer.material = EyesFall;
					}
					else {
						MyTransform.GetChild(0).renderer.material = EyesPlaying;
					}
				}
			}
		}
		
		// Counts player updates spent in Sparta over the 14-update cycle. Reaching 14 means every
		// update in the cycle was a Sparta player, which grants achievement 10 once, as stars in
		// Freemium or as an ability point otherwise.
		if(Sparta!=0) { SpartansCount++; }	
		
		OrderIndex++;
		if(OrderIndex==14) { 
			OrderIndex = 0; 
			if(SpartansCount==14 && AWE.AchivesGained[10] == false) {
				if(AWE.Freemium) {
					AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[5]));
				}
				else {
					AWE_trueGlobal.OpenedAbilPoints++;
				}
				AWE.GainAhive(10);
			}
			SpartansCount = 0;
			SpartanIndexTeam1 = 0; SpartanIndexTeam2 = 0; 
		}
		
		// Drops this frame's speed and accuracy boosts.
		SpeedInCalc 	= Speed;
		AccuracyInCalc 	= Accuracy;
		
		
		// The marker follows the player on the ground at y 0.025 and is hidden while the player is
		// flying.
		if(Greenlight != null) {
			GreenLTrans.position = new Vector3(MyTransform.position.x, 0.025f, MyTransform.position.z);
			
			Greenlight.SetActive(fly==0);
		}
					
		
	}
	
	private Vector2 	targRand;
	
	/// <summary>
	/// Seconds since targRand was last picked.
	/// </summary>
	private float 	BurnPanic		= 0;
	
}
