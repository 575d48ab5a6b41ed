/*
 * Drives opponent abilities in quick-match mode. Awake rolls up to three random unlocked ability
 * ids. Each unpaused frame in a running match counts down a shared 50-slot timer array, and each
 * chosen ability fires when its timers reach zero. Firing spawns prefabs on the pitch or changes a
 * player found by the find_ helpers, which store a position and object in fields read right after
 * the call. Timer slots are fixed per ability, not per id, and some abilities use several slots to
 * stagger spawn waves.
 */
using UnityEngine;

public class A_QuickMatchAI : MonoBehaviour
{
    Quaternion empty90;
    Quaternion empty;

    /// <summary>
    /// Last found positions and objects; each is written by its find_ helper and read within the
    /// same ability branch. If nothing with the tag exists, the previous values stay.
    /// </summary>
    Vector3 ball = new Vector3();
    Vector3 team1 = new Vector3();
    Vector3 team2 = new Vector3();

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
    /// Selected map point, read from A_MapPoints at Awake; the first two fan waves are skipped when
    /// it is 54 or more.
    /// </summary>
    int lev = -1;


    /// <summary>
    /// Ability ids chosen for up to five slots; −1 means the slot is empty and is skipped in
    /// Update.
    /// </summary>
    int[] RandomAbils = { -1, -1, -1, -1, -1 };
    /// <summary>
    /// Countdown per timer slot in seconds; a slot fires once it is at or below 0, and decrementing
    /// stops there.
    /// </summary>
    float[] timers = new float[50];
    float wasballX = 0;

    void find_ball()
    {
        // Takes the first Ball returned and stops.
        foreach (GameObject a in GameObject.FindGameObjectsWithTag("Ball"))
        {
            ball = a.transform.position;
            _ball = a;
            break;
        }
    }

    void find_team1()
    {
        int id = 0;
        foreach (GameObject a in GameObject.FindGameObjectsWithTag("team1"))
        {
            // The first team1 object is always taken, and each later one replaces it with a 1 in
            // 10 chance (only a roll of 9 passes), so targets vary between calls.
            if (id == 0 || Random.Range(0, 10) > 8)
            {
                team1 = a.transform.position;
                _team1 = a;

            }
            id++;
        }
    }
    void find_team2()
    {
        int id = 0;
        foreach (GameObject a in GameObject.FindGameObjectsWithTag("team2"))
        {
            if (id == 0 || Random.Range(0, 10) > 8)
            {
                team2 = a.transform.position;
                _team2 = a;
            }
            id++;
        }
    }


    // Use this for initialization
    void Awake()
    {
        // Any map mode other than 1 removes this object; in mode 1 every timer starts at 0.1, so
        // each ability first fires about 0.1 seconds into the match.
        if (AWE_trueGlobal.MapMenuMode != 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            for (int i = 0; i < 50; i++)
                timers[i] = 0.1f;

            empty90 = Quaternion.Euler(-90, 0, 0);
            empty = Quaternion.Euler(0, 0, 0);
            lev = A_MapPoints.PointSelected;
        }


        int picks = 0;
        // picks is raised before its check, so the loop stops at the fourth pass and fills at most
        // slots 0–2, and fewer if SlotsOpened is smaller. A rolled id from 0 to 23 is kept only if
        // the profile has that ability unlocked; otherwise the slot stays −1.
        for (int id = 0; id < AWE_trueGlobal.SlotsOpened - 1; id++)
        {
            picks++;
            if (picks == 4)
                break;

            int abil = Random.Range(0, 24);
            if (AWE_trueGlobal.ProfileOpenedAbilities[abil])
            {
                RandomAbils[id] = abil;
            }
            else
            {
                RandomAbils[id] = -1;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing counts down or fires while paused, before the match begins, or once WinLose is
        // non-zero.
        if ((AWE_trueGlobal.Pause == false) && (AWE_trueGlobal.BeginMatch == true) && (AWE_trueGlobal.WinLose == 0))
        {
            for (int i = 0; i < 50; i++)
                if (timers[i] > 0)
                {
                    timers[i] -= Time.deltaTime;
                }

            for (int slot = 0; slot < 5; slot++)
            {
                if (RandomAbils[slot] != -1)
                {
                    int id = RandomAbils[slot];

                    // Every 3 seconds, drops a mine at a random team1 player with a small random
                    // offset.
                    if (id == 0)
                    {
                        if (timers[0] <= 0)
                        {
                            find_team1();
                            Instantiate(MinePref, team1 + new Vector3(Random.Range(-0.1f, 0.1f), 0.011f, Random.Range(-0.05f, 0.05f)), empty90);
                            timers[0] = 3;
                        }
                    }
                    else if (id == 1)
                    {
                        // Every 3.5 seconds, tries to shield a random team2 player who is not
                        // already shielded. A player whose Gates differ from GatesAllay is always
                        // shielded; otherwise the chance is 1 in 12 (only a roll of 11 passes).
                        if (timers[1] <= 0)
                        {
                            find_team2();

                            if (_team2.GetComponent<A_PlayerAI>().InShield == false)
                            {
                                if (_team2.GetComponent<A_PlayerAI>().Gates != _team2.GetComponent<A_PlayerAI>().GatesAllay)
                                {
                                    GameObject shield = Instantiate(ShldPref, team2, empty90) as GameObject;
                                    shield.GetComponent<A_Shield>().MeAttachedTo = _team2;
                                    _team2.GetComponent<A_PlayerAI>().InShield = true;
                                }
                                else if (Random.Range(0, 12) > 10)
                                {
                                    GameObject shield = Instantiate(ShldPref, team2, empty90) as GameObject;
                                    shield.GetComponent<A_Shield>().MeAttachedTo = _team2;
                                    _team2.GetComponent<A_PlayerAI>().InShield = true;
                                }
                            }

                            timers[1] = 3.5f;
                        }
                    }
                    else if (id == 2)
                    {
                        // Every 9 seconds, attaches a speed-up to a random team2 player and marks
                        // it InSpeed.
                        if (timers[2] <= 0)
                        {
                            find_team2();
                            Instantiate(SpeedPrefFX, team2, empty);
                            GameObject speedUp = Instantiate(SpeedPref, team2, empty90) as GameObject;
                            speedUp.GetComponent<A_SpeedUp>().MeAttachedTo = _team2;
                            _team2.GetComponent<A_PlayerAI>().InSpeed = true;


                            timers[2] = 9;
                        }
                    }
                    else if (id == 18)
                    {
                        // Drops a cow from height 1.1 at a random spot, then waits a random
                        // 1.5–3.3 seconds.
                        if (timers[3] <= 0)
                        {

                            Instantiate(CowPref, new Vector3(Random.Range(-0.1f, -1.4f), 1.1f, Random.Range(-0.2f, 0.2f)), empty90);

                            timers[3] = Random.Range(1.5f, 3.3f);
                        }
                    }
                    else if (id == 3) //Glue
                    {
                        // Checked every 0.1–0.6 seconds, but glue is placed only after the ball
                        // has moved more than 0.1 on x from the last glued spot, so a still ball
                        // gets no repeated glue.
                        if (timers[6] <= 0)
                        {
                            find_ball();
                            if (Mathf.Abs(ball.x - wasballX) > 0.1f)
                            {
                                wasballX = ball.x;
                                Instantiate(GluePref, ball, Quaternion.Euler(-90, Random.Range(0, 360), 0));

                            }

                            timers[6] = Random.Range(0.1f, 0.6f);
                        }
                    }
                    else if (id == 8) //Burning ball
                    {
                        // Sets the ball's Burning to 5 every 2.5 seconds, which keeps it topped up
                        // continuously.
                        if (timers[7] <= 0)
                        {
                            find_ball();
                            _ball.GetComponent<A_Ball>().Burning = 5;
                            timers[7] = 2.5f;
                        }
                    }
                    else if (id == 7) //Meteor
                    {
                        if (timers[9] <= 0)
                        {
                            // The offset gives x from 0 to 2.6, y 1.511 and z from −0.5 to 1.5.
                            // The next meteor normally comes after 4 seconds, but 1 time in 10
                            // after only 0.4–1 second.
                            Vector3 pos = new Vector3(Random.Range(-1f, 1.6f), 0.011f, Random.Range(-1f, 1f)) + new Vector3(1, 1.5f, 0.5f);
                            Instantiate(MeteorPref, pos, Quaternion.Euler(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)));
                            Instantiate(MeteorSmokePref, pos, empty);
                            timers[9] = 4f;

                            if (Random.Range(0, 10) > 8)
                            {
                                timers[9] = Random.Range(0.4f, 1f);
                            }
                        }
                    }
                    else if (id == 5) //Blocks
                    {
                        // Slot 10 restarts the wave every 15 seconds. Slots 11 and 12 add the
                        // second and third rows 0.4 and 0.8 seconds later, and their 20 second
                        // values never run out because slot 10 resets them first.
                        if (timers[10] <= 0)
                        {
                            Instantiate(BlockPref, new Vector3(-1.18f, 0.011f, 0), Quaternion.Euler(-90, Random.Range(0, 360), 0));
                            timers[10] = 15;
                            timers[11] = 0.4f;
                            timers[12] = 0.8f;
                        }
                        if (timers[11] <= 0)
                        {
                            Instantiate(BlockPref, new Vector3(-1.25f, 0.011f, 0.25f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
                            Instantiate(BlockPref, new Vector3(-1.25f, 0.011f, -0.25f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
                            timers[11] = 20;
                        }
                        if (timers[12] <= 0)
                        {
                            Instantiate(BlockPref, new Vector3(-1.37f, 0.011f, 0.4f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
                            Instantiate(BlockPref, new Vector3(-1.37f, 0.011f, -0.4f), Quaternion.Euler(-90, Random.Range(0, 360), 0));
                            timers[12] = 20;
                        }
                    }
                    else if (id == 11) //Rain
                    {
                        // Every 7 seconds, places rain at a random spot with x from −1.3 to −0.4
                        // and z within ±0.4.
                        if (timers[13] <= 0)
                        {
                            Instantiate(RainPref, new Vector3(Random.Range(-1.3f, -0.4f), 0.011f, Random.Range(-0.4f, 0.4f)), empty90);
                            timers[13] = 7;
                        }
                    }
                    else if (id == 10) //Firewall
                    {
                        // Every 8 seconds, places a pair of firewalls at x 1.2, one each side of z
                        // 0.
                        if (timers[21] <= 0)
                        {
                            Instantiate(FirewallPref, new Vector3(1.2f, 0.011f, -0.2f), empty90);
                            Instantiate(FirewallPref, new Vector3(1.2f, 0.011f, 0.2f), empty90);
                            timers[21] = 8;
                        }
                    }
                    else if (id == 15) //Cage
                    {
                        if (timers[23] <= 0)
                        {
                            // Drops a cage from height 1.1 over a random team1 player every 9.9
                            // seconds.
                            find_team1();
                            team1.y = 1.1f;

                            Instantiate(CagePref, team1, empty90);

                            timers[23] = 9.9f;
                        }
                    }
                    else if (id == 13) //Fans
                    {
                        // Same staggered pattern as the blocks: slot 24 restarts every 20 seconds,
                        // and slots 25–28 release 3, 2, 3 and 2 fans at 0.4-second steps. The two
                        // waves at (−0.1, 0.1) only appear below map point 54. Each fan then
                        // chooses its side by gate distance in its own Awake.
                        if (timers[24] <= 0)
                        {
                            timers[24] = 20;
                            timers[25] = 0.4f;
                            timers[26] = 0.8f;
                            timers[27] = 1.2f;
                            timers[28] = 1.6f;
                        }

                        if (timers[25] <= 0)
                        {

                            if (lev < 54)
                            {
                                Instantiate(FansPrefab, new Vector3(-0.1f, 0.05348875f, 0.1f), empty);
                                Instantiate(FansPrefab, new Vector3(-0.1f, 0.05348875f, 0.1f), empty);
                                Instantiate(FansPrefab, new Vector3(-0.1f, 0.05348875f, 0.1f), empty);
                            }
                            timers[25] = 30;
                        }
                        if (timers[26] <= 0)
                        {
                            if (lev < 54)
                            {
                                Instantiate(FansPrefab, new Vector3(-0.1f, 0.05348875f, 0.1f), empty);
                                Instantiate(FansPrefab, new Vector3(-0.1f, 0.05348875f, 0.1f), empty);
                            }

                            timers[26] = 30;
                        }
                        if (timers[27] <= 0)
                        {

                            Instantiate(FansPrefab, new Vector3(0.1f, 0.05348875f, -0.1f), empty);
                            Instantiate(FansPrefab, new Vector3(0.1f, 0.05348875f, -0.1f), empty);
                            Instantiate(FansPrefab, new Vector3(0.1f, 0.05348875f, -0.1f), empty);
                            timers[27] = 30;
                        }
                        if (timers[28] <= 0)
                        {
                            Instantiate(FansPrefab, new Vector3(0.1f, 0.05348875f, -0.1f), empty);
                            Instantiate(FansPrefab, new Vector3(0.1f, 0.05348875f, -0.1f), empty);
                            timers[28] = 30;
                        }
                    }
                    else if (id == 16) //Cannon
                    {
                        if (timers[29] <= 0)
                        {
                            // Every 22 seconds, places a cannon at x −0.9 with a random z within
                            // ±0.5.
                            Instantiate(CanonPref, new Vector3(-0.9f, 1.1f, Random.Range(-0.5f, 0.5f)), empty);
                            timers[29] = 22;
                        }
                    }
                    else if (id == 9) //portal
                    {
                        if (timers[31] <= 0)
                        {
                            // Opens a portal under the ball, on the ground and with x clamped to
                            // ±1.42; A_Portal then moves it off the centre line and creates the
                            // mirrored exit.
                            find_ball();
                            ball.y = 0.011f;
                            if (ball.x > 1.42f)
                            {
                                ball.x = 1.42f;
                            }
                            if (ball.x < -1.42f)
                            {
                                ball.x = -1.42f;
                            }

                            Instantiate(PortalPref, ball, empty90);
                            timers[31] = 10;
                        }
                    }
                    else if (id == 19)//ufo
                    {
                        if (timers[32] <= 0)
                        {
                            find_team1();

                            // Sends a UFO 3.5 to the left of a team1 player only when that
                            // player's z is within ±0.9. Otherwise it retries after 1 second
                            // instead of the 10–17 second wait.
                            if (team1.z < 0.9f && team1.z > -0.9f)
                            {
                                team1.x -= 3.5f;
                                team1.y = 0.709f;

                                Instantiate(UfoPref, team1, empty90);
                                timers[32] = Random.Range(10f, 17f);
                            }
                            else
                            {
                                timers[32] = 1;
                            }
                        }

                    }
                    else if (id == 20) //plane
                    {
                        if (timers[33] <= 0)
                        {
                            // Spawns a plane off the pitch corner every 6–9 seconds, yawed 32
                            // degrees, with a little random spread in x and z.
                            Instantiate(PlanePref, new Vector3(Random.Range(-0.5f, -0.7f) -2.968f,0.8603432f, Random.Range(-0.4f, 0.4f) + 1.85465f), Quaternion.Euler(0,32,0));
                            timers[33] = Random.Range(6f, 9f);
                        }
                    }
                    else if (id == 14) // sparta
                    {
                        if (timers[34] <= 0)
                        {
                            find_team2();


                            // Only a team2 player with Sparta at 0 gets it: the counter is set to
                            // 15, children 6–8 are shown, and the effect is attached. The check
                            // repeats every 2.5 seconds.
                            if (_team2.GetComponent<A_PlayerAI>().Sparta == 0)
                            {
                                _team2.GetComponent<A_PlayerAI>().Sparta = 15;

                                _team2.transform.GetChild(6).gameObject.SetActive(true);
                                _team2.transform.GetChild(7).gameObject.SetActive(true);
                                _team2.transform.GetChild(8).gameObject.SetActive(true);

                                GameObject sparta = Instantiate(SpartaPref, team2, empty) as GameObject;
                                sparta.GetComponent<_A_sparta>().MeAttachedTo = _team2;
                            }
                            timers[34] = 2.5f;
                        }
                    }
                    else if (id == 21) // rocket
                    {
                        if (timers[37] <= 0)
                        {
                            // Places a rocket every 32 seconds, at height 1.1 with a random x and
                            // z within ±0.6.
                            Instantiate(RocketPref, new Vector3(Random.Range(-0.2f, -0.6f), 1.1f, Random.Range(-0.6f, 0.6f)), empty);
                            timers[37] = 32;
                        }
                    }

                    else if (id == 23) // turret
                    {
                        if (timers[40] <= 0)
                        {
                            // Places a turret every 18 seconds, at height 1.1 with a random x and
                            // z within ±0.8.
                            Instantiate(TurretPref, new Vector3(Random.Range(-0.2f, -0.6f), 1.1f, Random.Range(-0.8f, 0.8f)), empty);
                            timers[40] = 18;
                        }
                    }

                }
            }



        }
    }
}
