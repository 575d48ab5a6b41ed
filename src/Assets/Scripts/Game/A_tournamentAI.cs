/*
 * Runs a tournament level's scripted abilities by spawning prefabs and changing player state on
 * cooldowns. Awake reads the level index from A_MapPoints.PointSelected and removes the object
 * unless AWE_trueGlobal.MapMenuMode is 0. Each unpaused Update counts down fifty shared timer
 * slots, then walks AWE_trueGlobal.AITournamentAbils[lev]. For each recognised ability code whose
 * slot has reached zero, it fires that effect and re-arms the slot. The find_ helpers fill shared
 * position and object fields that a branch reads right after calling them. Codes 10 and 110 share
 * slot 21, and codes 212 and 312 share slot 35, so they also share a cooldown.
 */
using UnityEngine;

public class A_tournamentAI : MonoBehaviour
{

	/// <summary>
	/// Rotation of -90 degrees about X, set in Awake and used for most prefabs placed flat on the
	/// field.
	/// </summary>
	Quaternion empty90;
	/// <summary>
	/// Identity rotation, used for effects, fans, cannons, rockets and turrets.
	/// </summary>
	Quaternion empty;
	/// <summary>
	/// Positions filled by the find_ helpers. Some branches change a copy's y or x before spawning,
	/// and the next find_ call overwrites it.
	/// </summary>
	Vector3 ball;
	Vector3 team1;
	Vector3 team2;
	/// <summary>
	/// Objects picked by the find_ helpers. When no object carries the searched tag, these keep
	/// their previous value, which is null before any successful search.
	/// </summary>
	GameObject _ball;
	GameObject _team1;
	GameObject _team2;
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
	/// Ball x where glue was last placed. It starts at 0, so the first glue needs the ball more
	/// than 0.1 from x = 0.
	/// </summary>
	float wasballX;
	/// <summary>
	/// Index into AWE_trueGlobal.AITournamentAbils, set in Awake.
	/// </summary>
	int lev = -1;
	/// <summary>
	/// Cooldown slots, each owned by one ability or a stage of one. Awake sets them all to 0.1, so
	/// each ability first fires after about 0.1 s of running play.
	/// </summary>
	float[] timers = new float[50];

	/// <summary>
	/// Takes the first Ball-tagged object from the search and stores its position and object. It
	/// leaves both fields unchanged when none is found.
	/// </summary>
	void find_ball ()
	{
		GameObject[] balls = GameObject.FindGameObjectsWithTag ("Ball");
		for (int i = 0; i < balls.Length; i++) {
			GameObject ballObj = balls [i];
			ball = ballObj.transform.position;
			_ball = ballObj;
			return;
		}
	}

	/// <summary>
	/// Picks one team1 player. The first is always taken, and each later one replaces it when
	/// Random.Range(0, 10) gives 9, a 1 in 10 chance. With three players, the first stays unless
	/// the second or third passes; if both pass, the third wins.
	/// </summary>
	void find_team1 ()
	{
		int seen = 0;
		GameObject[] players = GameObject.FindGameObjectsWithTag ("team1");
		foreach (GameObject player in players) {
			if (seen == 0 || Random.Range (0, 10) > 8) {
				team1 = player.transform.position;
				_team1 = player;
			}
			seen++;
		}
	}

	/// <summary>
	/// Same pick as find_team1, applied to team2-tagged players.
	/// </summary>
	void find_team2 ()
	{
		int seen = 0;
		GameObject[] players = GameObject.FindGameObjectsWithTag ("team2");
		foreach (GameObject player in players) {
			if (seen == 0 || Random.Range (0, 10) > 8) {
				team2 = player.transform.position;
				_team2 = player;
			}
			seen++;
		}
	}

	void Awake ()
	{
		// Gives every slot a 0.1 s initial delay.
		for (int i = 0; i < 50; i++)
			timers [i] = 0.1f;
		empty90 = Quaternion.Euler (-90, 0, 0);
		empty = Quaternion.Euler (0, 0, 0);
		// Level index used to select this level's ability list in Update.
		lev = A_MapPoints.PointSelected;
		if (AWE_trueGlobal.MapMenuMode != 0)
			Destroy (gameObject);
	}
	

	void Update ()
	{
		// While paused, before kickoff or after a result, no timer runs and no ability fires.
		if (AWE_trueGlobal.Pause || !AWE_trueGlobal.BeginMatch || AWE_trueGlobal.WinLose != 0) {
			// On level 59, while the gate above holds, every player of both teams is moved to (-5,
			// 0, 0) and given RedCard = 20.
			if (A_MapPoints.PointSelected == 59) {
				GameObject[] team1Players = GameObject.FindGameObjectsWithTag ("team1");
				foreach (GameObject player in team1Players) {
					player.transform.position = new Vector3 (-5, 0, 0);
					player.GetComponent<A_PlayerAI> ().RedCard = 20;
				}
				GameObject[] team2Players = GameObject.FindGameObjectsWithTag ("team2");
				foreach (GameObject player in team2Players) {
					player.transform.position = new Vector3 (-5, 0, 0);
					player.GetComponent<A_PlayerAI> ().RedCard = 20;
				}
			}
			return;
		}
		// Slots only count down while positive and may end slightly below zero, which is why each
		// branch tests for <= 0.
		for (int i = 0; i < 50; i++)
			if (timers [i] > 0)
				timers [i] -= Time.deltaTime;
		// Entries of -1 are skipped, and codes with no branch below do nothing.
		for (int i = 0; i < AWE_trueGlobal.AITournamentAbils [lev].Length; i++)
			if (AWE_trueGlobal.AITournamentAbils [lev] [i] != -1) {
				int Num = AWE_trueGlobal.AITournamentAbils [lev] [i];

				if (Num == 0) { //minre
					if (timers [0] <= 0) {
						find_team1 ();
						// Mine dropped near a chosen team1 player, with a small random offset and
						// y just above the ground.
						Instantiate (MinePref, team1 + new Vector3 (Random.Range (-0.1f, 0.1f), 0.011f, Random.Range (-0.05f, 0.05f)), empty90);
						timers [0] = 3;
					}
				} else if (Num == 1) { //shld
					if (timers [1] <= 0) {
						find_team2 ();

						// A chosen team2 player not yet shielded gets a shield when Gates differs
						// from GatesAllay. Otherwise the chance is 1 in 12, since only 11 from
						// Random.Range(0, 12) passes. The slot re-arms even when no shield is
						// placed.
						if (!_team2.GetComponent<A_PlayerAI> ().InShield) {
							if (_team2.GetComponent<A_PlayerAI> ().Gates != _team2.GetComponent<A_PlayerAI> ().GatesAllay) {
								GameObject shield = Instantiate (ShldPref, team2, empty90) as GameObject;
								shield.GetComponent<A_Shield> ().MeAttachedTo = _team2;
								_team2.GetComponent<A_PlayerAI> ().InShield = true;
							} else if (Random.Range (0, 12) > 10) {
								GameObject shield = Instantiate (ShldPref, team2, empty90) as GameObject;
								shield.GetComponent<A_Shield> ().MeAttachedTo = _team2;
								_team2.GetComponent<A_PlayerAI> ().InShield = true;
							}
						}

						timers [1] = 3.5f;
					}
				} else if (Num == 2) { //eye
					if (timers [2] <= 0) {
						find_team2 ();

						// Speed is attached without checking InSpeed. The cooldown is 2 s in
						// hockey and 9 s in other modes.
						Instantiate (SpeedPrefFX, team2, empty);
						GameObject speedUp = Instantiate (SpeedPref, team2, empty90) as GameObject;
						speedUp.GetComponent<A_SpeedUp> ().MeAttachedTo = _team2;
						_team2.GetComponent<A_PlayerAI> ().InSpeed = true;
						if (AWE_trueGlobal.GameModeType == (int)gameMode.hockey)
							timers [2] = 2f;
						else
							timers [2] = 9f;
					}
				} else if (Num == 18) { //cow
					if (timers [3] <= 0) {
						Instantiate (CowPref, new Vector3 (Random.Range (-0.1f, -1.4f), 1.1f, Random.Range (-0.2f, 0.2f)), empty90);
						timers [3] = Random.Range (2.5f, 4.3f);
					}
				} else if (Num == 100) { //mine
					if (timers [4] <= 0) {
						// Code 100 runs two independent slots: a mine at a random field spot every
						// 3 s and another at x -1.3, y 1.3 every 12.5 s.
						Instantiate (MinePref, new Vector3 (Random.Range (-1f, 1f), 0.011f, Random.Range (-0.7f, 0.7f)), empty90);
						timers [4] = 3f;
					}
					if (timers [5] <= 0) {
						Instantiate (MinePref, new Vector3 (-1.3f, 1.3f, Random.Range (-0.3f, 0.3f)), empty90);
						timers [5] = 12.5f;
					}
				} else if (Num == 3) { //glue
					if (timers [6] <= 0) {
						find_ball ();
						// The ball is sampled every 0.1 to 0.6 s. Glue is placed only if the ball
						// moved more than 0.1 along x. For example, with wasballX 0, ball.x 0.05
						// places nothing, while 0.2 places glue and stores 0.2.
						if (Mathf.Abs (ball.x - wasballX) > 0.1f) {
							wasballX = ball.x;
							Instantiate (GluePref, ball, Quaternion.Euler (-90, Random.Range (0, 360), 0));
						}
						timers [6] = Random.Range (0.1f, 0.6f);
					}
				} else if (Num == 8) { //+burningball
					if (timers [7] <= 0) {
						find_ball ();
						// Sets the ball's Burning to 5 every 2.5 s.
						_ball.GetComponent<A_Ball> ().Burning = 5f;
						timers [7] = 2.5f;
					}
				} else if (Num == 103) { //acid
					if (timers [8] <= 0) {
						Instantiate (GluePref, new Vector3 (0, 0.011f, Random.Range (-1.1f, 1.1f)), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						timers [8] = Random.Range (0.5f, 3f);
					}
				} else if (Num == 7) { //meteor 
					if (timers [9] <= 0) {
						// A fixed offset of (1, 1.5, 0.5) is added, so x spans 0 to 2.6, y is
						// 1.511 and z spans -0.5 to 1.5.
						Vector3 meteorPos = new Vector3 (Random.Range (-1f, 1.6f), 0.011f, Random.Range (-1f, 1f)) + new Vector3 (1f, 1.5f, 0.5f);

						Instantiate (MeteorPref, meteorPos, Quaternion.Euler (Random.Range (0, 360), Random.Range (0, 360), Random.Range (0, 360)));
						Instantiate (MeteorSmokePref, meteorPos, empty);

						timers [9] = 4;
						// Usually the next meteor comes after 4 s. With a 1 in 10 chance, it comes
						// after 0.4 to 1 s.
						if (Random.Range (0, 10) > 8)
							timers [9] = Random.Range (0.4f, 1f);
					}
				} else if (Num == 5) { //boomerangBlocks
					if (timers [10] <= 0) {
						Instantiate (BlockPref, new Vector3 (-1.18f, 0.011f, 0), Quaternion.Euler (-90, Random.Range (0, 360), 0));

						// Slot 10 fires every 15 s and schedules slots 11 and 12 at 0.4 s and 0.8
						// s. Those set themselves to 20, so they fire once each before slot 10
						// re-arms them. This gives one block, then two, then two, in staggered
						// rows.
						timers [10] = 15;
						timers [11] = 0.4f;
						timers [12] = 0.8f;
					}
					if (timers [11] <= 0) {
						Instantiate (BlockPref, new Vector3 (-1.25f, 0.011f, 0.25f), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						Instantiate (BlockPref, new Vector3 (-1.25f, 0.011f, -0.25f), Quaternion.Euler (-90, Random.Range (0, 360), 0));						
						timers [11] = 20;
					}
					if (timers [12] <= 0) {
						Instantiate (BlockPref, new Vector3 (-1.37f, 0.011f, 0.4f), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						Instantiate (BlockPref, new Vector3 (-1.37f, 0.011f, -0.4f), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						timers [12] = 20;
					}
				} else if (Num == 11) { //rain
					if (timers [13] <= 0) {
						Instantiate (RainPref, new Vector3 (Random.Range (-1.3f, -0.4f), 0.011f, Random.Range (-0.4f, 0.4f)), empty90);
						timers [13] = 7;
					}
				} else if (Num == 107) { //blockdrop
					if (timers [14] <= 0) {
						GameObject[] blocks = GameObject.FindGameObjectsWithTag ("Block");
						foreach (GameObject block in blocks) {
							// Each Block-tagged object gets a meteor with a 2 in 5 chance, from 3
							// or 4 out of 0 to 4. The loop stops at the first hit, so at most one
							// meteor falls per firing.
							if (Random.Range (0, 5) > 2) {
								Vector3 meteorPos = block.transform.position + new Vector3 (1f, 1.5f, 0.5f);

								Instantiate (MeteorPref, meteorPos, Quaternion.Euler (Random.Range (0, 360), Random.Range (0, 360), Random.Range (0, 360)));
								Instantiate (MeteorSmokePref, meteorPos, empty);
								break;
							}
						}
						// The int and float arguments select the float overload, giving 5 to 8 s.
						timers [14] = Random.Range (5, 8f);
					}
				} else if (Num == 105) { //blockrow
					if (timers [15] <= 0) {
						Instantiate (BlockPref, new Vector3 (-0.26f, 0.011f, 0), Quaternion.Euler (-90, Random.Range (0, 360), 0));

						// Same staggered pattern as code 5, every 9 s. One centre block is
						// followed by four mirrored pairs 0.4 s apart, each pair wider in z.
						timers [15] = 9;
						timers [16] = 0.4f;
						timers [17] = 0.8f;
						timers [18] = 1.2f;
						timers [19] = 1.6f;
					}
					if (timers [16] <= 0) {
						Instantiate (BlockPref, new Vector3 (-0.25f, 0.011f, -0.2f), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						Instantiate (BlockPref, new Vector3 (-0.25f, 0.011f, 0.2f), Quaternion.Euler (-90, Random.Range (0, 360), 0));						
						timers [16] = 20;
					}
					if (timers [17] <= 0) {
						Instantiate (BlockPref, new Vector3 (-0.17f, 0.011f, -0.4f), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						Instantiate (BlockPref, new Vector3 (-0.17f, 0.011f, 0.4f), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						timers [17] = 20;
					}
					if (timers [18] <= 0) {
						Instantiate (BlockPref, new Vector3 (-0.05f, 0.011f, -0.6f), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						Instantiate (BlockPref, new Vector3 (-0.05f, 0.011f, 0.6f), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						timers [18] = 20;
					}
					if (timers [19] <= 0) {
						Instantiate (BlockPref, new Vector3 (0.05f, 0.011f, -0.8f), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						Instantiate (BlockPref, new Vector3 (0.05f, 0.011f, 0.8f), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						timers [19] = 20;
					}
				} else if (Num == 203) { //acid balls
					if (timers [20] <= 0) {
						Instantiate (GluePref, new Vector3 (Random.Range (-0.3f, 0.3f), 0.011f, Random.Range (-1.1f, 1.1f)), Quaternion.Euler (-90, Random.Range (0, 360), 0));
						timers [20] = Random.Range (0.5f, 3f);
					}
				} else if (Num == 10) { //firewall
					if (timers [21] <= 0) {
						// Codes 10 and 110 share slot 21. Code 110 adds two more walls on the
						// opposite side.
						Instantiate (FirewallPref, new Vector3 (1.2f, 0.011f, -0.2f), empty90);
						Instantiate (FirewallPref, new Vector3 (1.2f, 0.011f, 0.2f), empty90);
						timers [21] = 8f;
					}
				} else if (Num == 110) { //firewall2
					if (timers [21] <= 0) {
						Instantiate (FirewallPref, new Vector3 (1.2f, 0.011f, -0.2f), empty90);
						Instantiate (FirewallPref, new Vector3 (1.2f, 0.011f, 0.2f), empty90);
						Instantiate (FirewallPref, new Vector3 (-1.2f, 0.011f, -0.2f), empty90);
						Instantiate (FirewallPref, new Vector3 (-1.2f, 0.011f, 0.2f), empty90);
						timers [21] = 8f;
					}
				} else if (Num == 12) { //card
					if (timers [22] <= 0) {
						GameObject[] players = GameObject.FindGameObjectsWithTag ("team1");
						foreach (GameObject player in players) {
							// Every team1 player gets RedCard = 20 and child 5 enabled, every 10
							// s.
							player.GetComponent<A_PlayerAI> ().RedCard = 20;
							player.transform.GetChild (5).gameObject.SetActive (true);
						}
						timers [22] = 10;
					}
				} else if (Num == 15) { //cage
					if (timers [23] <= 0) {
						find_team1 ();
						// The cage is raised to y 1.1 above the chosen team1 player.
						team1.y = 1.1f;
						Instantiate (CagePref, team1, empty90);
						timers [23] = 9.9f;
					}
				} else if (Num == 13) { //now
					if (timers [24] <= 0) {
						// Slot 24 fires every 20 s and schedules slots 25 to 28 at 0.4 s steps.
						// Those set themselves to 30, so each fires once per cycle.
						timers [24] = 20;
						timers [25] = 0.4f;
						timers [26] = 0.8f;
						timers [27] = 1.2f;
						timers [28] = 1.6f;
					}

					if (timers [25] <= 0) {
						// Slots 25 and 26 spawn only when lev is below 54 but re-arm anyway. Below
						// level 54 a cycle makes ten fans; otherwise it makes five.
						if (lev < 54) {
							Instantiate (FansPrefab, new Vector3 (-0.1f, 0.05348875f, 0.1f), empty);
							Instantiate (FansPrefab, new Vector3 (-0.1f, 0.05348875f, 0.1f), empty);
							Instantiate (FansPrefab, new Vector3 (-0.1f, 0.05348875f, 0.1f), empty);
						}
						timers [25] = 30f;
					}
					if (timers [26] <= 0) {
						if (lev < 54) {
							Instantiate (FansPrefab, new Vector3 (-0.1f, 0.05348875f, 0.1f), empty);
							Instantiate (FansPrefab, new Vector3 (-0.1f, 0.05348875f, 0.1f), empty);
						}
						timers [26] = 30f;
					}
					if (timers [27] <= 0) {
						Instantiate (FansPrefab, new Vector3 (0.1f, 0.05348875f, -0.1f), empty);
						Instantiate (FansPrefab, new Vector3 (0.1f, 0.05348875f, -0.1f), empty);
						Instantiate (FansPrefab, new Vector3 (0.1f, 0.05348875f, -0.1f), empty);
						timers [27] = 30f;
					}
					if (timers [28] <= 0) {
						Instantiate (FansPrefab, new Vector3 (0.1f, 0.05348875f, -0.1f), empty);
						Instantiate (FansPrefab, new Vector3 (0.1f, 0.05348875f, -0.1f), empty);
						timers [28] = 30f;
					}
				} else if (Num == 16) { //cannon
					if (timers [29] <= 0) {
						Instantiate (CanonPref, new Vector3 (-0.9f, 1.1f, Random.Range (-0.5f, 0.5f)), empty);
						timers [29] = 22;
					}
				} else if (Num == 112) { //axe
					if (timers [30] <= 0) {
						int seen = 0;
						GameObject[] players = GameObject.FindGameObjectsWithTag ("team1");
						// The counter rises before the check, so only the first six team1 players
						// get the red card.
						foreach (GameObject player in players) {
							seen++;
							if (seen == 7)
								break;
							player.GetComponent<A_PlayerAI> ().RedCard = 20;
							player.transform.GetChild (5).gameObject.SetActive (true);
						}

						seen = 0;
						players = GameObject.FindGameObjectsWithTag ("team2");
						foreach (GameObject player in players) {
							seen++;
							// In team2, the first six get the red card. The seventh may get a
							// shield (6 in 10) and speed (5 in 10) instead. A team with fewer than
							// seven players gets neither.
							if (seen == 7) {
								if (Random.Range (0, 10) > 3 && !player.GetComponent<A_PlayerAI> ().InShield) {
									GameObject shield = Instantiate (ShldPref, player.transform.position, empty90) as GameObject;
									shield.GetComponent<A_Shield> ().MeAttachedTo = player;
									player.GetComponent<A_PlayerAI> ().InShield = true;
								}
								if (Random.Range (0, 10) > 4 && !player.GetComponent<A_PlayerAI> ().InSpeed) {
									GameObject speedUp = Instantiate (SpeedPref, player.transform.position, empty90) as GameObject;
									speedUp.GetComponent<A_SpeedUp> ().MeAttachedTo = player;
									player.GetComponent<A_PlayerAI> ().InSpeed = true;
								}
								break;
							}
							player.GetComponent<A_PlayerAI> ().RedCard = 20;
							player.transform.GetChild (5).gameObject.SetActive (true);
						}
						timers [30] = 10;
					}
				} else if (Num == 9) { //portal
					if (timers [31] <= 0) {

						find_ball ();
						// The portal goes on the ground under the ball, with x clamped to the
						// range -1.42 to 1.42.
						ball.y = 0.011f;
						if (ball.x > 1.42f)
							ball.x = 1.42f;
						if (ball.x < -1.42f)
							ball.x = -1.42f;
						Instantiate (PortalPref, ball, empty90);

						timers [31] = 10;
					}
				} else if (Num == 19) { //ufo
					if (timers [32] <= 0) {

						find_team1 ();
						// The UFO spawns only when the chosen team1 player has z between -0.9 and
						// 0.9. It is placed 3.5 lower in x at y 0.709. Otherwise the check retries
						// after 1 s.
						if (team1.z < 0.9f && team1.z > -0.9f) {
							team1.x -= 3.5f;
							team1.y = 0.709f;
							Instantiate (UfoPref, team1, empty90);

							timers [32] = Random.Range (10f, 17f);
						} else
							timers [32] = 1f;
					}
				} else if (Num == 20) { //plane
					if (timers [33] <= 0) {
						Instantiate (PlanePref, new Vector3 (Random.Range (-0.5f, -0.7f) - 2.968f, 0.8603432f, Random.Range (-0.4f, 0.4f) + 1.85465f), Quaternion.Euler (0, 32, 0));
						timers [33] = Random.Range (6f, 9f);
					}
				} else if (Num == 14) { //sparta
					if (timers [34] <= 0) {

						find_team2 ();
						// Applied only when Sparta is 0. It sets Sparta to 15 and enables children
						// 6 to 8, and the slot checks every 2.5 s.
						if (_team2.GetComponent<A_PlayerAI> ().Sparta == 0) {
							_team2.GetComponent<A_PlayerAI> ().Sparta = 15;
							_team2.transform.GetChild (6).gameObject.SetActive (true);
							_team2.transform.GetChild (7).gameObject.SetActive (true);
							_team2.transform.GetChild (8).gameObject.SetActive (true);
							GameObject sparta = Instantiate (SpartaPref, team2, empty) as GameObject;
							sparta.GetComponent<_A_sparta> ().MeAttachedTo = _team2;
						}

						timers [34] = 2.5f;
					}
				} else if (Num == 212) { //cardboth
					if (timers [35] <= 0) {
						GameObject[] players = GameObject.FindGameObjectsWithTag ("team1");
						foreach (GameObject player in players) {
							// Only players whose Gates equals GatesAllay, on both teams, get the
							// red card. The slot is shared with code 312.
							if (player.GetComponent<A_PlayerAI> ().Gates == player.GetComponent<A_PlayerAI> ().GatesAllay) {
								player.GetComponent<A_PlayerAI> ().RedCard = 20;
								player.transform.GetChild (5).gameObject.SetActive (true);
							}
						}
						players = GameObject.FindGameObjectsWithTag ("team2");
						foreach (GameObject player in players) {
							if (player.GetComponent<A_PlayerAI> ().Gates == player.GetComponent<A_PlayerAI> ().GatesAllay) {
								player.GetComponent<A_PlayerAI> ().RedCard = 20;
								player.transform.GetChild (5).gameObject.SetActive (true);
							}
						}

						timers [35] = 10;
					}
				} else if (Num == 101) { //shldboth
					if (timers [36] <= 0) {
						find_team2 ();
						// Shield checks run once for a chosen team2 player and once for a chosen
						// team1 player. Each needs the player to have no shield and Gates
						// different from GatesAllay.
						if (!_team2.GetComponent<A_PlayerAI> ().InShield)
						if (_team2.GetComponent<A_PlayerAI> ().Gates != _team2.GetComponent<A_PlayerAI> ().GatesAllay) {
							GameObject shield = Instantiate (ShldPref, team2, empty90) as GameObject;
							shield.GetComponent<A_Shield> ().MeAttachedTo = _team2;
							_team2.GetComponent<A_PlayerAI> ().InShield = true;
						}
						find_team1 ();
						if (!_team1.GetComponent<A_PlayerAI> ().InShield)
						if (_team1.GetComponent<A_PlayerAI> ().Gates != _team1.GetComponent<A_PlayerAI> ().GatesAllay) {
							GameObject shield = Instantiate (ShldPref, team1, empty90) as GameObject;
							shield.GetComponent<A_Shield> ().MeAttachedTo = _team1;
							_team1.GetComponent<A_PlayerAI> ().InShield = true;
						}
						timers [36] = 2f;
					}
				} else if (Num == 21) { //rockets
					if (timers [37] <= 0) {
						Instantiate (RocketPref, new Vector3 (Random.Range (-0.2f, -0.6f), 1.1f, Random.Range (-0.6f, 0.6f)), empty);
						timers [37] = 32;
					}
				} else if (Num == 115) { //cage1
					if (timers [38] <= 0) {
						// With a 4 in 10 chance (6 to 9), the cage drops at a random spot.
						// Otherwise it drops over a chosen team1 player.
						if (Random.Range (0, 10) > 5) {
							Instantiate (CagePref, new Vector3 (Random.Range (-0.7f, 0.7f), 1.1f, Random.Range (-1.1f, 1.1f)), empty90);
						} else {
							find_team1 ();
							team1.y = 1.1f;
							Instantiate (CagePref, team1, empty90);
						}
						timers [38] = Random.Range (2.7f, 5.2f);
					}
				} else if (Num == 118) { //cowwall
					if (timers [39] <= 0) {
						// Nine cows form a V. Each pair sits 0.06 further toward negative x, 0.25
						// higher and 0.2 wider in z than the previous one.
						Instantiate (CowPref, new Vector3 (-1.3f, 1f, 0), empty90);
						Instantiate (CowPref, new Vector3 (-1.36f, 1.25f, 0.2f), empty90);
						Instantiate (CowPref, new Vector3 (-1.36f, 1.25f, -0.2f), empty90);
						Instantiate (CowPref, new Vector3 (-1.42f, 1.5f, 0.4f), empty90);
						Instantiate (CowPref, new Vector3 (-1.42f, 1.5f, -0.4f), empty90);
						Instantiate (CowPref, new Vector3 (-1.48f, 1.75f, 0.6f), empty90);
						Instantiate (CowPref, new Vector3 (-1.48f, 1.75f, -0.6f), empty90);
						Instantiate (CowPref, new Vector3 (-1.54f, 2f, 0.8f), empty90);
						Instantiate (CowPref, new Vector3 (-1.54f, 2f, -0.8f), empty90);
						timers [39] = 12f;
					}
				} else if (Num == 23) { //turret
					if (timers [40] <= 0) {
						Instantiate (TurretPref, new Vector3 (Random.Range (-0.2f, -0.6f), 1.1f, Random.Range (-0.8f, 0.8f)), empty);
						timers [40] = 18;
					}
				} else if (Num == 312) { //giant
					// Shares slot 35 with code 212. Every second, it moves team1 players to (-5,
					// 0, -1) and team2 players to (-5, 0, 1), and gives each of them RedCard = 20.
					if (timers [35] <= 0) {
						GameObject[] players = GameObject.FindGameObjectsWithTag ("team1");
						foreach (GameObject player in players) {
							player.transform.position = new Vector3 (-5, 0, -1);
							player.GetComponent<A_PlayerAI> ().RedCard = 20;
						}
						players = GameObject.FindGameObjectsWithTag ("team2");
						foreach (GameObject player in players) {
							player.transform.position = new Vector3 (-5, 0, 1);
							player.GetComponent<A_PlayerAI> ().RedCard = 20;
						}
						timers [35] = 1;
					}
				}
			}
	}
}
