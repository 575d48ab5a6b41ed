/*
 * Each frame, while the match is running, unpaused and undecided, the opponent counts down a bank
 * of fifty cooldown timers and fires every ability code listed for the selected map point in
 * AWE_trueGlobal.AITournamentAbils. Each code's branch spawns prefabs, attaches shield, speed or
 * sparta effects to players, or hands out red cards, then resets its own timer slot or slots. The
 * find helpers write a chosen object and its position into shared fields, and a branch reads those
 * fields right after the call. Awake must run first, because it fills the timers and reads lev,
 * and it destroys this object when the map menu mode is nonzero.
 */
using UnityEngine;

public class A_quickMatch_AI : MonoBehaviour {
	
	
	/// <summary>
	/// Rotation of -90 degrees about X, used for most spawned prefabs, shields and speed-ups; empty
	/// below is the identity rotation used for effects, fans, cannon, rocket, turret and sparta.
	/// </summary>
	private Quaternion empty90;
	private Quaternion empty;
	
	
	
	
	/// <summary>
	/// Positions filled in by the find helpers and read by the branches. Some branches overwrite
	/// the y of team1 or ball, and that change stays in the field until the next find call replaces
	/// it.
	/// </summary>
	private Vector3 ball;
	private Vector3 team1;
	private Vector3 team2;
	
	/// <summary>
	/// Objects matching the cached positions, used to reach their A_PlayerAI, A_Ball or child
	/// transforms.
	/// </summary>
	private GameObject _ball;
	private GameObject _team1;
	private GameObject _team2;
	
	
	
	
	public GameObject MinePref;
	public GameObject ShldPref;
	public GameObject GluePref;
	public GameObject SpeedPref;
	public GameObject SpeedPrefFX;
	public GameObject MeteorPref;
	public GameObject MeteorSmokePref;
	public GameObject BlockPref;
	public GameObject RainPref;
	public GameObject CowPref;
	public GameObject FirewallPref;
	public GameObject CagePref;
	public GameObject FansPrefab;
	public GameObject CanonPref;
	public GameObject PortalPref;
	public GameObject UfoPref;
	public GameObject PlanePref;
	public GameObject SpartaPref;
	public GameObject RocketPref;
	public GameObject BallPref;
	public GameObject TurretPref;
	
	
	/// <summary>
	/// Ball x at which glue was last dropped; the glue branch places new glue only after the ball
	/// has moved more than 0.1 in x from this value.
	/// </summary>
	private float wasballX;
	
	/// <summary>
	/// Stays -1 until Awake copies the selected map point. It indexes AITournamentAbils and gates
	/// part of the fan spawns.
	/// </summary>
	private int lev = -1;
	/// <summary>
	/// One cooldown slot per ability, with extra slots for staggered spawns; indices 0 to 39 are
	/// used. Slot 37 is shared by rocket and turret, and slot 35 by the two codes that act on whole
	/// teams.
	/// </summary>
	private float[] timers = new float[50];
	
	
	/// <summary>
	/// Takes the first object tagged Ball. If there is none, ball and _ball keep their previous
	/// values.
	/// </summary>
	private void find_ball()
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Ball"))
		{
			ball = g.transform.position;
			_ball = g;
			break;
		}
	}
	/// <summary>
	/// The first team1 object is always taken, and each later one replaces it when Random.Range(0,
	/// 10) returns 9, a 1 in 10 chance. With three players the last replacement wins: the third is
	/// picked with 0.1, the second with 0.1 × 0.9 = 0.09, and the first with 0.81.
	/// </summary>
	private void find_team1()
	{
		int i = 0;
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("team1"))
		{
			if(i == 0 || Random.Range(0, 10) > 8)
			{
				team1 = g.transform.position;
				_team1 = g;
			}
			i++;
		}
	}
	/// <summary>
	/// Same selection as find_team1, over objects tagged team2.
	/// </summary>
	private void find_team2()
	{
		int i = 0;
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("team2"))
		{
			if(i == 0 || Random.Range(0, 10) > 8)
			{
				team2 = g.transform.position;
				_team2 = g;
			}
			i++;
		}
	}
	
	
	
	
	
	
	
	// Use this for initialization
	
	void Awake () {
		
		
		
		// Starting every slot at 0.1 makes each listed ability fire about 0.1 s after the match
		// starts counting.
		for(int i = 0; i < 50; i++)
		{
			timers[i] = 0.1f;
		}
		
		
		empty90 = Quaternion.Euler(-90,0,0);
		empty = Quaternion.Euler(0,0,0);
		
		lev = A_MapPoints.PointSelected;
		
		
		
		// The fields above are already set before the object is destroyed in this mode.
		if(AWE_trueGlobal.MapMenuMode !=0)
		{Destroy(gameObject); }
	
	}
	
	// Update is called once per frame
	void Update () {
				
		// Timers count down only inside this check, so cooldowns freeze during pause, before
		// kickoff and once a result is set.
		if(!AWE_trueGlobal.Pause && AWE_trueGlobal.BeginMatch && AWE_trueGlobal.WinLose == 0)
		{
		// Slots can go slightly below zero; the branches test for <= 0, so that is harmless.
		for(int i = 0; i < 50; i++)
		{
			if(timers[i] > 0)
			{
				timers[i] -= Time.deltaTime;
			}
		}
		// A -1 entry is skipped, and a code with no branch does nothing. If the same code is
		// listed twice, only the first entry fires in a frame, because the second finds its timer
		// already reset.
		for(int j = 0; j < AWE_trueGlobal.AITournamentAbils[lev].Length; j++)
		{
		if(AWE_trueGlobal.AITournamentAbils[lev][j] != -1)
		{
			int abil = AWE_trueGlobal.AITournamentAbils[lev][j];
			
			if(abil == 0)//mine 
			{
				if(timers[0] <=0)
				{
					find_team1();
					
					// Drops a mine at the chosen team1 player's feet, jittered up to 0.1 in x and
					// 0.05 in z.
					Instantiate(MinePref, team1 + new Vector3(Random.Range(-0.1f, 0.1f), 0.011f, Random.Range(-0.05f, 0.05f)), empty90);
					
					timers[0] = 2.0f;
				}
			}
			else if(abil == 1)//shield
			{
				if(timers[1] <=0)
				{
					find_team2();
					
					// Gives a shield only if the player has none. A player whose Gates differ from
					// GatesAllay always gets one; otherwise it gets one only when Random.Range(0,
					// 12) returns 11, a 1 in 12 chance.
					if(_team2.GetComponent<A_PlayerAI>().InShield == false)
					{
						if(_team2.GetComponent<A_PlayerAI>().Gates !=_team2.GetComponent<A_PlayerAI>().GatesAllay)
						{
							GameObject shield = (GameObject)Instantiate(ShldPref, team2, empty90);
			   				shield.GetComponent<A_Shield>().MeAttachedTo = _team2;
							_team2.GetComponent<A_PlayerAI>().InShield = true;						
						}
						else
						{if(Random.Range(0, 12) > 10)
							{
							GameObject shield = (GameObject)Instantiate(ShldPref, team2, empty90);
			   				shield.GetComponent<A_Shield>().MeAttachedTo = _team2;
							_team2.GetComponent<A_PlayerAI>().InShield = true;						
							}
						}
					}
					// The cooldown resets whether or not a shield was placed.
					timers[1] = 3.5f;
				}
			}
			else if(abil == 2)//speedup 
			{
				if(timers[2] <=0)
				{
					find_team2();
					
					// Unlike the combo branch, this does not check InSpeed before attaching
					// another speed-up.
					Instantiate(SpeedPrefFX, team2, empty);
					
					GameObject speedUp = (GameObject)Instantiate(SpeedPref, team2, empty90);
			   		speedUp.GetComponent<A_SpeedUp>().MeAttachedTo = _team2;
					_team2.GetComponent<A_PlayerAI>().InSpeed = true;
					
					timers[2] = 9.0f;
				}
			}
			
			else if(abil == 18)//cow
			{
				if(timers[3] <=0)
				{
					Instantiate(CowPref, new Vector3(Random.Range(-0.1f, -1.4f), 1.1f, Random.Range(-0.2f, 0.2f)), empty90);
					
					// Random cooldown between 1.5 and 3.3 s between cows.
					timers[3] = Random.Range(1.5f, 3.3f);
				}
			}
			
			
			
			else if(abil == 100)//autominer  
			{
				// Two independent slots: a ground mine at a random field spot every 3 s, and a
				// mine dropped from height 1.3 at x -1.3 every 12.5 s.
				if(timers[4] <=0)
				{
					Instantiate(MinePref, new Vector3(Random.Range(-1.0f, 1.0f), 0.011f, Random.Range(-0.7f, 0.7f)), empty90);
					timers[4] = 3.0f;
				}
				
				if(timers[5] <=0)
				{
					Instantiate(MinePref, new Vector3(-1.3f, 1.3f, Random.Range(-0.3f, 0.3f)), empty90);
					timers[5] = 12.5f;
				}
			}
			
			
			
			else if(abil == 3)//glue 
			{
				if(timers[6] <=0)
				{
					find_ball();
					// Example: if wasballX is 0 and the ball is at x 0.05, no glue is placed; at x
					// 0.3, glue is placed and wasballX becomes 0.3. The timer resets either way.
					if(Mathf.Abs(ball.x - wasballX) > 0.1f)
					{
						wasballX = ball.x;
						Instantiate(GluePref, ball, Quaternion.Euler(-90,Random.Range(0, 360),0));
					}
					
					timers[6] = Random.Range(0.1f, 0.6f);
				}
			}
			
			
			
			
			else if(abil == 8)//fire
			{
				if(timers[7] <=0)
				{
					find_ball();
					// Sets the ball's Burning value to 5 every 2.5 s, so it is refreshed before a
					// 5-unit value would run out.
					_ball.GetComponent<A_Ball>().Burning = 5.0f;
					
					
					timers[7] = 2.5f;
				}
			}
			else if(abil == 103)//autoglue 
			{
				if(timers[8] <=0)
				{
					Instantiate(GluePref, new Vector3(0, 0.011f, Random.Range(-1.1f, 1.1f)), Quaternion.Euler(-90,Random.Range(0, 360),0));
					timers[8] = Random.Range(0.5f, 3);
				}
			}
			
			
			else if(abil == 7)//metor
			{
				if(timers[9] <=0)
				{
					// The random point is shifted by (1, 1.5, 0.5), so meteors start at x 0 to
					// 2.6, y 1.511 and z -0.5 to 1.5.
					Vector3 where = new Vector3(Random.Range(-1.0f, 1.6f), 0.011f, Random.Range(-1.0f, 1.0f)) + new Vector3(1,1.5f,0.5f);
					
					Instantiate(MeteorPref, where, Quaternion.Euler(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)));
					Instantiate(MeteorSmokePref, where, empty);
					
					timers[9] = 4.0f;
					
					// Random.Range(0, 10) > 8 is true only for 9, so about one meteor in ten is
					// followed quickly, after 0.4 to 1.0 s.
					if(Random.Range(0, 10) > 8)
					{
						timers[9] = Random.Range(0.4f, 1.0f);
					}
				}
			}
			else if(abil == 5)//autoset
			{
				if(timers[10]  <=0)
				{
					// Staggered wall: the main slot places one block and arms slots 11 and 12 for
					// 0.4 and 0.8 s, and those place pairs further out. They park at 20 s, longer
					// than the 15 s cycle, so they fire only when the main slot re-arms them: five
					// blocks every 15 s.
					Instantiate(BlockPref, new Vector3(-1.18f, 0.011f, 0), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					
					timers[10]  = 15.0f;
					
					timers[11] = 0.4f;
					timers[12] =  0.8f;
				}
				if(timers[11] <=0)
				{
					Instantiate(BlockPref, new Vector3(-1.25f, 0.011f, 0.25f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					Instantiate(BlockPref, new Vector3(-1.25f, 0.011f, -0.25f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					timers[11] =  20.0f;
				}
				if(timers[12] <=0)
				{
					Instantiate(BlockPref, new Vector3(-1.37f, 0.011f, 0.4f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					Instantiate(BlockPref, new Vector3(-1.37f, 0.011f, -0.4f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					timers[12] = 20.0f;
				}
			}
			
			else if(abil == 11)//rain
			{
				if(timers[13] <=0)
				{
					Instantiate(RainPref, new Vector3(Random.Range(-1.3f, -0.4f), 0.011f, Random.Range(-0.4f, 0.4f)), empty90);
					
					timers[13] = 7.0f;
				}
			}
			
			else if(abil == 107)//meteorshower 
			{
				if(timers[14] <=0)
				{
					// Walks the Block-tagged objects and gives each a 2 in 5 chance (roll 3 or 4).
					// It stops at the first hit, so at most one meteor falls, and none when no
					// block exists or every roll fails.
					foreach (GameObject g in GameObject.FindGameObjectsWithTag("Block"))
					{
						if(Random.Range(0, 5) > 2)
						{
							Vector3 where = g.transform.position + new Vector3(1, 1.5f, 0.5f);
							Instantiate(MeteorPref, where, Quaternion.Euler(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)));
							Instantiate(MeteorSmokePref, where, empty);
							
							break;
						}
					}
					
					timers[14] = Random.Range(5.0f, 8.0f);
				}
			}
			
			else if(abil == 105)//sett
			{
				// Same stagger pattern as the autoset branch, on a 9 s cycle: a centre block, then
				// pairs at 0.4, 0.8, 1.2 and 1.6 s, spreading wider in z. Nine blocks per cycle;
				// the 20 s parking keeps the sub-slots from firing on their own.
				if(timers[15] <=0)
				{
					Instantiate(BlockPref, new Vector3(-0.26f, 0.011f, 0), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					
					timers[15] = 9.0f;
					
					timers[16] = 0.4f;
					timers[17] =  0.8f;
					timers[18] = 1.2f;
					timers[19] =  1.6f;
				}
				if(timers[16] <=0)
				{
					Instantiate(BlockPref, new Vector3(-0.25f, 0.011f, -0.2f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					Instantiate(BlockPref, new Vector3(-0.25f, 0.011f, 0.2f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					timers[16] =  20.0f;
				}
				if(timers[17] <=0)
				{
					Instantiate(BlockPref, new Vector3(-0.17f, 0.011f, -0.4f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					Instantiate(BlockPref, new Vector3(-0.17f, 0.011f, 0.4f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					timers[17] = 20.0f;
				}
				if(timers[18] <=0)
				{
					Instantiate(BlockPref, new Vector3(-0.05f, 0.011f, -0.6f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					Instantiate(BlockPref, new Vector3(-0.05f, 0.011f, 0.6f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					timers[18] = 20.0f;
				}
				if(timers[19] <=0)
				{
					Instantiate(BlockPref, new Vector3(0.05f, 0.011f, -0.8f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					Instantiate(BlockPref, new Vector3(0.05f, 0.011f, 0.8f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
					timers[19] = 20.0f;
				}
			}
			
			else if(abil == 203)//autoglue 
			{
				if(timers[20]  <=0)
				{
					Instantiate(GluePref, new Vector3(Random.Range(-0.3f, 0.3f), 0.011f, Random.Range(-1.1f, 1.1f)), Quaternion.Euler(-90,Random.Range(0, 360),0));
					timers[20] = Random.Range(0.5f, 3);
				}
			}			
				
			
			
			
			else if(abil == 10)//firewall
			{
				if(timers[21] <=0)
				{
					Instantiate(FirewallPref, new Vector3(1.2f, 0.011f, -0.2f), empty90);
					Instantiate(FirewallPref, new Vector3(1.2f, 0.011f, 0.2f), empty90);
					
					timers[21] = 8;
				}
			}
			else if(abil == 12)//red card
			{
				if(timers[22] <=0)
				{
					// Every team1 player gets RedCard 20, and child 5, which the code expects to
					// exist, is shown.
					foreach (GameObject g in GameObject.FindGameObjectsWithTag("team1"))
					{
						g.GetComponent<A_PlayerAI>().RedCard = 20;
						g.transform.GetChild(5).gameObject.SetActive(true);
					}
					
					timers[22] = 10;
				}
			}
			
			else if(abil == 15)//cage
			{
				if(timers[23] <=0)
				{
					find_team1();
					// Moves the cached position up to 1.1 so the cage drops onto the chosen
					// player.
					team1.y = 1.1f;
					Instantiate(CagePref, team1, empty90);
					
					timers[23] = 9.9f;
				}
			}
			
			else if(abil == 13)//fan
			{
				if(timers[24]  <=0)
				{
					// 20 s cycle arming four sub-slots at 0.4 to 1.6 s; they park at 30 s, so only
					// the main slot re-arms them. The first two bursts are skipped when lev is 54
					// or more, and the last two always spawn.
					timers[24] = 20.0f;
					
					
					timers[25] = 0.4f;
					timers[26] =  0.8f;
					timers[27] =  1.2f;
					timers[28] =  1.6f;
				}
				if(timers[25] <=0)
				{
					if(lev < 54)
					{
						Instantiate(FansPrefab, new Vector3(-0.1f, 0.05348875f, 0.1f), empty);
						Instantiate(FansPrefab, new Vector3(-0.1f, 0.05348875f, 0.1f), empty);
						Instantiate(FansPrefab, new Vector3(-0.1f, 0.05348875f, 0.1f), empty);
					}
					timers[25] =  30.0f;
				}
				if(timers[26] <=0)
				{
					if(lev < 54)
					{
						Instantiate(FansPrefab, new Vector3(-0.1f, 0.05348875f, 0.1f), empty);
						Instantiate(FansPrefab, new Vector3(-0.1f, 0.05348875f, 0.1f), empty);
					}
					timers[26] =  30.0f;
				}
				if(timers[27] <=0)
				{
					Instantiate(FansPrefab, new Vector3(0.1f, 0.05348875f, -0.1f), empty);
					Instantiate(FansPrefab, new Vector3(0.1f, 0.05348875f, -0.1f), empty);
					Instantiate(FansPrefab, new Vector3(0.1f, 0.05348875f, -0.1f), empty);
					timers[27] =  30.0f;
				}
				if(timers[28] <=0)
				{
					Instantiate(FansPrefab, new Vector3(0.1f, 0.05348875f, -0.1f), empty);
					Instantiate(FansPrefab, new Vector3(0.1f, 0.05348875f, -0.1f), empty);
					timers[28] =  30.0f;
				}
			}
			
			else if(abil == 16)//cannonball
			{
				if(timers[29] <=0)
				{
					Instantiate(CanonPref, new Vector3(-0.9f, 1.1f, Random.Range(-0.5f, 0.5f)), empty);
					
					timers[29] = 22.0f;
				}
			}
			else if(abil == 112)//combo 
			{
				if(timers[30] <=0)
				{
					// Red-cards the first six team1 players; the seventh ends the loop without
					// being touched.
					int seen = 0;
					foreach (GameObject g in GameObject.FindGameObjectsWithTag("team1"))
					{
						seen++;
						if(seen == 7)break;
						
						g.GetComponent<A_PlayerAI>().RedCard = 20;
						g.transform.GetChild(5).gameObject.SetActive(true);
					}
					seen = 0;
					// The first six team2 players are red-carded. The seventh instead gets a
					// shield on a roll of 4 to 9 (6 in 10) if it has none, and a speed-up on a
					// roll of 5 to 9 (5 in 10) if it has none.
					foreach (GameObject g in GameObject.FindGameObjectsWithTag("team2"))
					{
						seen++;
						if(seen == 7)
						{
							if(Random.Range(0, 10) > 3 && g.GetComponent<A_PlayerAI>().InShield == false)
							{
								GameObject shield = (GameObject)Instantiate(ShldPref, g.transform.position, empty90);
				   				shield.GetComponent<A_Shield>().MeAttachedTo = g;
								g.GetComponent<A_PlayerAI>().InShield = true;
							}
							if(Random.Range(0, 10) > 4 && g.GetComponent<A_PlayerAI>().InSpeed == false)
							{
								GameObject speedUp = (GameObject)Instantiate(SpeedPref, g.transform.position, empty90);
				   				speedUp.GetComponent<A_SpeedUp>().MeAttachedTo = g;
								g.GetComponent<A_PlayerAI>().InSpeed = true;
							}
							break;
						}
						
						g.GetComponent<A_PlayerAI>().RedCard = 20;
						g.transform.GetChild(5).gameObject.SetActive(true);
					}
						
						
					timers[30] = 10;
				}
			}
			
			
			
			else if(abil == 9)//portal 
			{
				if(timers[31] <=0)
				{
					find_ball();
					
					// Puts the portal on the ground under the ball, with x clamped to [-1.42,
					// 1.42]; a ball at x 1.6 gives a portal at 1.42.
					ball.y = 0.011f;
					
					if(ball.x > 1.42f)ball.x = 1.42f;
					if(ball.x < -1.42f)ball.x = -1.42f;
					
					Instantiate(PortalPref, ball, empty90);
					timers[31] = 10;
				}
			}
			
			else if(abil == 19)//ufo
			{
				if(timers[32] <=0)
				{
					find_team1();
					
					// The UFO spawns only when the chosen player's z is inside (-0.9, 0.9). It
					// appears 3.5 to the left at height 0.709; otherwise the branch retries after
					// 1 s.
					if(team1.z < 0.9f && team1.z > -0.9f)
					{
					team1.x -= 3.5f;
					team1.y = 0.709f;
					
					Instantiate(UfoPref, team1, empty90);
					
					
					
					timers[32] = Random.Range(10.0f, 17.0f);
					}
					else
					{
						timers[32] = 1;
					}
				}
			}
			
			else if(abil == 20)//plane
			{
				if(timers[33] <=0)
				{
					// x falls between about -3.668 and -3.468 and z between 1.45465 and 2.25465,
					// with a 32 degree yaw.
					Instantiate(PlanePref, new Vector3(Random.Range(-0.5f, -0.7f) + -2.968f, 0.8603432f, Random.Range(-0.4f, 0.4f) + 1.85465f), Quaternion.Euler(0,32,0));
					
					
					timers[33] = Random.Range(6.0f, 9.0f);
				}
			}
			
			else if(abil == 14)//sparta
			{
				if(timers[34] <=0)
				{
					find_team2();
					
					// Applies only when Sparta is exactly 0. It sets 15, shows children 6 to 8 and
					// attaches the sparta prefab to the player.
					if(_team2.GetComponent<A_PlayerAI>().Sparta == 0)
					{
						_team2.GetComponent<A_PlayerAI>().Sparta = 15.0f;
						
						_team2.transform.GetChild(6).gameObject.SetActive(true);
						_team2.transform.GetChild(7).gameObject.SetActive(true);
						_team2.transform.GetChild(8).gameObject.SetActive(true);
						
						
						GameObject sparta = (GameObject)Instantiate(SpartaPref, team2, empty);
						sparta.GetComponent<_A_sparta>().MeAttachedTo = _team2;
					}
					
					timers[34] = 2.5f;
				}
			}
			
			else if(abil == 212)//gates
			{
				if(timers[35] <=0)
				{
					foreach (GameObject g in GameObject.FindGameObjectsWithTag("team1"))
					{
						// Red-cards any player on either team whose Gates equals its GatesAllay.
						if(g.GetComponent<A_PlayerAI>().Gates == g.GetComponent<A_PlayerAI>().GatesAllay)
						{
							g.GetComponent<A_PlayerAI>().RedCard = 20;
							g.transform.GetChild(5).gameObject.SetActive(true);
						}
					}
					foreach (GameObject g in GameObject.FindGameObjectsWithTag("team2"))
					{
						if(g.GetComponent<A_PlayerAI>().Gates == g.GetComponent<A_PlayerAI>().GatesAllay)
						{
							g.GetComponent<A_PlayerAI>().RedCard = 20;
							g.transform.GetChild(5).gameObject.SetActive(true);
						}
					}
					timers[35] =  10.0f;
				}
			}
			
			else if(abil == 101)//shield AUTO
			{
				// Tries both teams every 2 s, with no random fallback: a chosen player without a
				// shield whose Gates differ from GatesAllay gets one.
				if(timers[36] <=0)
				{
					find_team2();
					
					if(_team2.GetComponent<A_PlayerAI>().InShield == false)
					{
						if(_team2.GetComponent<A_PlayerAI>().Gates !=_team2.GetComponent<A_PlayerAI>().GatesAllay)
						{
							GameObject shield = (GameObject)Instantiate(ShldPref, team2, empty90);
			   				shield.GetComponent<A_Shield>().MeAttachedTo = _team2;
							_team2.GetComponent<A_PlayerAI>().InShield = true;						
						}
					}
					find_team1();
					if(_team1.GetComponent<A_PlayerAI>().InShield == false)
					{
						if(_team1.GetComponent<A_PlayerAI>().Gates !=_team1.GetComponent<A_PlayerAI>().GatesAllay)
						{
							GameObject shield = (GameObject)Instantiate(ShldPref, team1, empty90);
			   				shield.GetComponent<A_Shield>().MeAttachedTo = _team1;
							_team1.GetComponent<A_PlayerAI>().InShield = true;						
						}
					}
					timers[36] = 2.0f;
				}
			}
			
			else if(abil == 21)//rocket
			{
				// Shares slot 37 with the turret branch, so if both codes are listed, whichever
				// fires first delays the other.
				if(timers[37]  <=0)
				{
					Instantiate(RocketPref, new Vector3(Random.Range(-0.2f, -0.6f), 1.1f, Random.Range(-0.6f, 0.6f)), empty);
					
					timers[37] = 32f;
				}
			}
			else if(abil == 115)//CAGE AUTOMATIC
			{
				if(timers[38] <=0)
				{
					// A roll of 6 to 9 (4 in 10) drops the cage at a random spot; otherwise it
					// lands over the chosen team1 player.
					if(Random.Range(0, 10) > 5)
					{
						Instantiate(CagePref, new Vector3(Random.Range(-0.7f, 0.7f), 1.1f, Random.Range(-1.1f, 1.1f)), empty90);
					}
					else
					{
					find_team1();
					team1.y = 1.1f;
					Instantiate(CagePref, team1, empty90);
					}
					
					timers[38] = Random.Range(2.7f, 5.2f);
				}
			}
			
			
			else if(abil == 118)//cows A LOT
			{
				if(timers[39] <=0)
				{
					// Nine cows in a V that climbs from height 1.0 to 2.0 and widens in z, every
					// 12 s.
					Instantiate(CowPref, new Vector3(-1.3f, 1.0f, 0), empty90);
					Instantiate(CowPref, new Vector3(-1.36f, 1.25f, 0.2f), empty90);
					Instantiate(CowPref, new Vector3(-1.36f, 1.25f, -0.2f), empty90);
					Instantiate(CowPref, new Vector3(-1.42f, 1.5f, 0.4f), empty90);
					Instantiate(CowPref, new Vector3(-1.42f, 1.5f, -0.4f), empty90);
					Instantiate(CowPref, new Vector3(-1.48f, 1.75f, 0.6f), empty90);
					Instantiate(CowPref, new Vector3(-1.48f, 1.75f, -0.6f), empty90);
					Instantiate(CowPref, new Vector3(-1.54f, 2.0f, 0.8f), empty90);
					Instantiate(CowPref, new Vector3(-1.54f, 2.0f, -0.8f), empty90);
					
					timers[39] = 12.0f;
				}
			}
			
			else if(abil == 23)//turret
			{
				if(timers[37]  <=0)
				{
					Instantiate(TurretPref, new Vector3(Random.Range(-0.2f, -0.6f), 1.1f, Random.Range(-0.8f, 0.8f)), empty);
					
					timers[37] = 18f;
				}
			}
			else if(abil == 312 && timers[35] <=0)//match zx: teleb !
			{
				
				// Runs only when slot 35 is due. Because that test sits in the else-if condition,
				// the chain falls through with no effect while slot 35 counts down. Every 1 s,
				// each player is moved to x -5, at z -1 for team1 and z 1 for team2, and given
				// RedCard 20.
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("team1"))
				{
					g.transform.position = new Vector3(-5.0f, 0, -1);
					g.GetComponent<A_PlayerAI>().RedCard = 20;
				}
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("team2"))
				{
					g.transform.position = new Vector3(-5.0f, 0, 1);
					g.GetComponent<A_PlayerAI>().RedCard = 20;
				}
				timers[35] =  1.0f;
				
			}
		}
		}
		}
	}
}
