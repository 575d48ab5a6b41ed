/*
 * Moves one ball over the pitch each frame, scores goals and assigns chasing players. While the
 * match runs and is not paused, Update updates fire, applies gravity and a ground bounce, and
 * moves the ball along x and z separately, checking each move against the pitch rectangle and the
 * two gate zones. On a non-master client it also pulls the ball toward the networked position. A
 * ground-level gate touch scores, and the ball then respawns or is destroyed. Each frame the ball
 * then picks the nearest free player of each team as its chaser and adds its position to static
 * sums shared by all balls.
 */
using UnityEngine;

public class A_Ball : MonoBehaviour
{
    public Vector3 Dir = Vector3.zero;
    /// <summary>
    /// Counted down to 0 in Update and clamped there; A_Cow only kicks a ball whose timer is
    /// exactly 0.
    /// </summary>
    public float HitMeTimer = .5f;
    /// <summary>
    /// Shared by every ball: each Update adds x to AccCoordX, z to AccCoordY and 1 to AccBCount, so
    /// a sum divided by the count gives a mean over all ball-frames summed.
    /// </summary>
    public static float AccCoordX = 0, AccCoordY = 0;  public static int AccBCount;
    private float rotedOn;

    /// <summary>
    /// On a non-master client in a two-player room, Update eases or snaps the ball toward this
    /// position.
    /// </summary>
    public Vector3 recivePosMultiplayer;

    /// <summary>
    /// Set by A_Cow when a cow kicks this ball; a goal while it is true increments the cows-goals
    /// counter.
    /// </summary>
    public bool ByCow = false;
    public float RocketCatch = 0;
    /// <summary>
    /// 0 for no gate, 1 or 2 for the gate zone touched; reset to 0 at the start of each running
    /// frame, so a touch only counts in the frame it happens.
    /// </summary>
    public int InGatesTouch = 0;

    /// <summary>
    /// 500 is the sentinel meaning no chaser was found this frame.
    /// </summary>
    public float team1_AttackMe1_dst = 500, team2_AttackMe1_dst = 500;
    public GameObject team1_AttackMe1, team2_AttackMe1;

    public AudioClip NewBallInGame; public AudioClip GOAL_Sound;

    public bool mainBall = false;
    public GameObject FakeBallPrefab;
    /// <summary>
    /// Limits the fake ball spawned per goal to one; the main ball clears it when it respawns.
    /// </summary>
    private int FakeBallCreatedFromThis = 0;

    /// <summary>
    /// Seconds of fire left; a negative value turns the fire off and resets it to 0 on the next
    /// running frame.
    /// </summary>
    public float Burning;
    public ParticleSystem MyFire;
    public ParticleSystem MyFirePrefab;

    //static
    static GameObject gates1, gates2;
    /// <summary>
    /// Shared by all balls and refilled by each ball's Awake.
    /// </summary>
    static GameObject[] team1, team2;
   

    void Awake()
    {
        // Starting at the spawn point means the first networked correction is a small step rather
        // than a jump.
        recivePosMultiplayer = transform.position;

        //static
        gates1 = GameObject.FindGameObjectWithTag("Gate1");
        gates2 = GameObject.FindGameObjectWithTag("Gate2");
       
        team1 = GameObject.FindGameObjectsWithTag("team1");
        team2 = GameObject.FindGameObjectsWithTag("team2");
    }

    void Start()
    {
        Burning = 0;
    }

    /// <summary>
    /// MyFire is instantiated as its own object that follows the ball, not as a child, so it has to
    /// be destroyed together with the ball.
    /// </summary>
    void OnDestroy()
    {
        Burning = -0.1f;
		if (MyFire != null)
		{
			Destroy (MyFire.gameObject);
		}
    }

    void Update()
    {
        // Once a result is set the ball is removed, unless extra time is running.
        if(AWE_trueGlobal.WinLose != 0 && !A_AbilProc.ExtraTime) Destroy(gameObject);

        // Clamping to exactly 0 below lets the equality test in A_Cow pass.
        if (HitMeTimer > 0) HitMeTimer -= Time.deltaTime;
        if (HitMeTimer < 0) HitMeTimer = 0;

        Vector3 posi = transform.position;
        bool inBounds = false;

        if (AWE_trueGlobal.BeginMatch && !AWE_trueGlobal.Pause)
        {
            InGatesTouch = 0;
            AWE.Fade(ref RocketCatch, 0, 1);
            #region fire
            // The fire object is created on first need, re-enabled when reused, and moved onto the
            // ball; emission stops in the frame the countdown reaches 0.
            if (Burning > 0)
            {
                if (MyFire == null)
                {
					MyFire = Instantiate(MyFirePrefab, transform.position, transform.localRotation) as ParticleSystem;
                }
                else
                {
                    if (!MyFire.enableEmission)
                    {
                        MyFire.enableEmission = true;
                    }
                }
                Burning -= Time.deltaTime;
                MyFire.transform.position = transform.position;

                if (Burning <= 0)
                {
                    MyFire.enableEmission = false;
                }
            }

            if (Burning < 0)
            {
                Burning = 0;
                if (MyFire != null)
                {
                    MyFire.enableEmission = false;
                }
            }
            #endregion

            bool GoalCollisionExcept;
            GoalCollisionExcept = true;

            // Gravity adds 1 unit/s² to the fall speed.
            Dir.y -= Time.deltaTime;
            posi.y += Dir.y * Time.deltaTime;
            // Bounce example: landing with Dir.y -2 gives Dir.y 0.8 upward, and y is clamped to
            // exactly 0.0235, the value the goal test later compares against.
            if (posi.y < .0235f)
            {
                AWE.Flow(ref Dir.x, 0, 3, 4);
                AWE.Flow(ref Dir.z, 0, 3, 4);
                Dir.y = -Dir.y * 0.4f;
                posi.y = .0235f;
            }
            // x is moved and tested first, while z still has its old value.
            posi.x += Dir.x * Time.deltaTime;

            // The legal area is inside ±1.63 by ±1.05, or within 0.05 in x and 0.12 in z of a gate
            // object, which lets the ball cross the end line into a goal.
            if (posi.x > -1.63f && posi.x < 1.63f
             && posi.z > -1.05f && posi.z < 1.05f) { inBounds = true; }

            if (Mathf.Abs(gates1.transform.position.x - posi.x) < 0.05f)
                if (Mathf.Abs(gates1.transform.position.z - posi.z) < 0.12f)
                { inBounds = true; InGatesTouch = 1; }

            if (Mathf.Abs(gates2.transform.position.x - posi.x) < 0.05f)
                if (Mathf.Abs(gates2.transform.position.z - posi.z) < 0.12f)
                { inBounds = true; InGatesTouch = 2; }

            // Example: x 1.62 with Dir.x 2 and deltaTime 0.02 gives 1.66, which is outside and not
            // near a gate, so the x move is undone and both speeds are passed to Flow.
            if (!inBounds)
            {
                posi.x -= Dir.x * Time.deltaTime;
                AWE.Flow(ref Dir.z, 0, 4, 5);
                AWE.Flow(ref Dir.x, 0, 2, 3);
            }
            else { GoalCollisionExcept = false; }

            // The same test is repeated for z, now using the settled x.
            posi.z += Dir.z * Time.deltaTime;

            inBounds = false;
            if (posi.x > -1.63f && posi.x < 1.63f
             && posi.z > -1.05f && posi.z < 1.05f) { inBounds = true; }

            if (Mathf.Abs(gates1.transform.position.x - posi.x) < 0.05f)
                if (Mathf.Abs(gates1.transform.position.z - posi.z) < 0.12f)
                { inBounds = true; InGatesTouch = 1; }

            if (Mathf.Abs(gates2.transform.position.x - posi.x) < 0.05f)
                if (Mathf.Abs(gates2.transform.position.z - posi.z) < 0.12f)
                { inBounds = true; InGatesTouch = 2; }

            if (!inBounds)
            {
                posi.z -= Dir.z * Time.deltaTime;
                AWE.Flow(ref Dir.z, 0, 2, 3);
                AWE.Flow(ref Dir.x, 0, 4, 5);
            }
            else { GoalCollisionExcept = false; }


            // Only when both axis moves were rejected is the position itself passed to Flow with
            // target 0, the pitch centre.
            if (GoalCollisionExcept) { AWE.Flow(ref posi.x, 0, 99, 100); AWE.Flow(ref posi.z, 0, 99, 100); }



            // Within 0.24 of the received position on every axis, each coordinate is passed to
            // Flow toward it; otherwise the ball jumps straight there.
            if (!PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined && AWE_multiplayer.PlayersCount == 2)
            {
                if (Mathf.Abs(recivePosMultiplayer.x - transform.position.x) < 0.24f)
                    if (Mathf.Abs(recivePosMultiplayer.z - transform.position.z) < 0.24f)
                        if (Mathf.Abs(recivePosMultiplayer.y - transform.position.y) < 0.24f)
                        {
                            AWE.Flow(ref posi.x, recivePosMultiplayer.x, 1, 2);
                            AWE.Flow(ref posi.y, recivePosMultiplayer.y, 1, 2);
                            AWE.Flow(ref posi.z, recivePosMultiplayer.z, 1, 2);
                        }
                        else posi = recivePosMultiplayer;
                    else posi = recivePosMultiplayer;
                else posi = recivePosMultiplayer;
            }
            // Written only inside the running block, so a paused ball stays where it is.
            transform.position = posi;
        }

        // The roll axis is the horizontal speed turned 90 degrees. The angle grows by 500 degrees
        // per unit of |x|+|z| speed per second: Dir (1,0,0) at deltaTime 0.02 adds 10 degrees,
        // wrapped below 360.
        Vector3 rollAxis = new Vector3(-Dir.z, 0, Dir.x);
        rotedOn += (Mathf.Abs(Dir.x) + Mathf.Abs(Dir.z)) * 500f * Time.deltaTime;
        if (rotedOn > 360) rotedOn -= 360;
        transform.rotation = Quaternion.AngleAxis(-rotedOn, rollAxis);



        if (InGatesTouch != 0)
        {

            // Exact equality holds only when the bounce clamp set y this frame, so a goal needs
            // the ball on the ground inside a gate zone.
            if (transform.position.y == .0235f)
            {

                if(ByCow) AWE_trueGlobal.Ach_CowsGoals++;

                AudioSource.PlayClipAtPoint(NewBallInGame, Camera.mainCamera.transform.position);

                // The goal sound plays only while BlockWhee is 0; adding 5 blocks it until
                // BlockWhee is 0 again.
                if (A_AbilProc.BlockWhee == 0)
                {
                    AudioSource.PlayClipAtPoint(GOAL_Sound, Camera.mainCamera.transform.position, 0.4f);
                    A_AbilProc.BlockWhee += 5;
                }

   

                if (FakeBallCreatedFromThis == 0)
                {
                    FakeBallCreatedFromThis++;
                    Instantiate(FakeBallPrefab, transform.position, transform.rotation);
                }

                // Counts a streak of goals in one gate. The first goal records the gate and starts
                // at 0, so the increment below makes it 1. A goal in the other gate resets the
                // count to 0 but keeps the recorded gate.
                if(AWE_trueGlobal.Ach_ReshetoGatesIndex == 0){
                    AWE_trueGlobal.Ach_ReshetoGatesIndex = InGatesTouch;
                    AWE_trueGlobal.Ach_Resheto = 0;
                }

                if(AWE_trueGlobal.Ach_ReshetoGatesIndex == InGatesTouch){
                    AWE_trueGlobal.Ach_Resheto++;
                }else{
                    AWE_trueGlobal.Ach_Resheto = 0;
                }

                if (InGatesTouch == 1)
                {
                    // A gate 1 goal gives team1 a point, except in game mode 7, where the ball
                    // must be burning; a gate 2 goal always counts for team2.
                    if (AWE_trueGlobal.GameModeType != 7 || (AWE_trueGlobal.GameModeType == 7 && Burning > 0))
                        AWE_trueGlobal.team1_points++;

                    AWE_trueGlobal.happyTeam1 = 4;
                }
                else
                {
                    if (InGatesTouch == 2)
                    {
                        AWE_trueGlobal.team2_points++;
                        AWE_trueGlobal.happyTeam2 = 4;
                    }
                }

                // The main ball is put back above the centre at height 0.818 with no speed and
                // falls back in; any other ball is destroyed.
                if (mainBall)
                {
                    transform.position = new Vector3(0, 0.818f, 0);
                    inBounds = false;
                    Dir = Vector3.zero;
                    Burning = -0.1f;
                    FakeBallCreatedFromThis = 0;
                }
                else { Burning = -0.1f; Destroy(gameObject); }

                // Cleared so that the chaser search below runs this frame.
                InGatesTouch = 0;
            }
        }

         #region attack
        // For each team, the chaser is chosen among players that are not already chosen and have
        // fly, RedCard and Sparta all 0. It is the one nearest in x-z that is also closer than its
        // own dstToChoosed.
        if (InGatesTouch == 0)
        {
            team1_AttackMe1_dst = 500;
            team2_AttackMe1_dst = 500;
            foreach (GameObject PP in team1)
            {
                if (!PP.GetComponent<A_PlayerAI>().ImChosenByBall &&
                    PP.GetComponent<A_PlayerAI>().fly == 0 &&
                    PP.GetComponent<A_PlayerAI>().RedCard == 0 &&
                    PP.GetComponent<A_PlayerAI>().Sparta == 0)
                {
                    float NewFindDistance2D = AWE.FindDistance2D_opt(new Vector2(transform.position.x, transform.position.z), new Vector2(PP.transform.position.x, PP.transform.position.z));
                    if (NewFindDistance2D < PP.GetComponent<A_PlayerAI>().dstToChoosed && NewFindDistance2D < team1_AttackMe1_dst)
                    {
                        // Every player that becomes the running best has dstToChoosed written,
                        // even if a nearer player follows later in the loop.
                        team1_AttackMe1_dst = PP.GetComponent<A_PlayerAI>().dstToChoosed = NewFindDistance2D;
                        team1_AttackMe1 = PP;
                    }
                }

            }
            // If the distance is still 500, no candidate qualified and the previous chaser keeps
            // its link.
            if (team1_AttackMe1_dst != 500 && team1_AttackMe1 != null)
            {
                team1_AttackMe1.GetComponent<A_PlayerAI>().targetBall = gameObject;
                // Marking the player as chosen excludes it from the searches of other balls.
                team1_AttackMe1.GetComponent<A_PlayerAI>().ImChosenByBall = true;
            }

            foreach (GameObject PP in team2)
            {
                if (!PP.GetComponent<A_PlayerAI>().ImChosenByBall &&
                    PP.GetComponent<A_PlayerAI>().fly == 0 &&
                    PP.GetComponent<A_PlayerAI>().RedCard == 0 &&
                    PP.GetComponent<A_PlayerAI>().Sparta == 0)
                {
                    float NewFindDistance2D = AWE.FindDistance2D_opt(new Vector2(transform.position.x, transform.position.z), new Vector2(PP.transform.position.x, PP.transform.position.z));

                    if (NewFindDistance2D < PP.GetComponent<A_PlayerAI>().dstToChoosed && NewFindDistance2D < team2_AttackMe1_dst)
                    {
                        team2_AttackMe1_dst = PP.GetComponent<A_PlayerAI>().dstToChoosed = NewFindDistance2D;
                        team2_AttackMe1 = PP;
                    }
                }

            }
            if (team2_AttackMe1_dst != 500 && team2_AttackMe1 != null)
            {
                team2_AttackMe1.GetComponent<A_PlayerAI>().targetBall = gameObject;
                team2_AttackMe1.GetComponent<A_PlayerAI>().ImChosenByBall = true;
            }
        }
        else
        {
            // While the ball touches a gate zone above the ground, both chasers are released.
            if (team1_AttackMe1 != null)
            {
                team1_AttackMe1.GetComponent<A_PlayerAI>().ImChosenByBall = false;
                team1_AttackMe1.GetComponent<A_PlayerAI>().targetBall = null;
                        team1_AttackMe1 = null;
            }
            if (team2_AttackMe1 != null)
            {
                team2_AttackMe1.GetComponent<A_PlayerAI>().ImChosenByBall = false;
                team2_AttackMe1.GetComponent<A_PlayerAI>().targetBall = null;
                        team2_AttackMe1 = null;
            }
        }
        #endregion attack

        // Summed every frame, paused or not.
        AccCoordX += transform.position.x;
        AccCoordY += transform.position.z;
        AccBCount++;
    }

}
