/*
 * Drops a turret from above the pitch and, once it lands, picks the nearest opponent on the ground
 * within 1.5 units each frame and fires at it until a 20-second lifetime runs out. Awake places
 * it, sets its facing from the Gate2 layout and may spawn a highlight. Update handles the fall
 * first, then targeting, aiming, reload timing and knockback. OnDisable plays the destruction
 * effects. The static Count staggers reload delays across turrets, and the static VerticalDivide
 * decides whether sides are split by z or by x. Each shot spawns an A_TurretBlt tracer with its
 * per-frame step.
 */
using UnityEngine;
public class A_Turret : MonoBehaviour
{

    public GameObject GuardHighlight;
    /// <summary>
    /// A shot fires only on a frame where this equals exactly 0. Awake starts it at 0.5, and each
    /// shot sets it again.
    /// </summary>
    private float reloading = 0;
    void Awake() {
        // Lifetime in seconds, counted down in Update only while not paused, including while the
        // turret is still falling.
        TimeToDestr = 20;
        // Count is static, so it totals the live turrets. OnDisable undoes this, and Update uses
        // Count % 3 to vary the reload delay.
        Count++;
        // Child 2 is the muzzle flash. It stays hidden until a shot turns it on for 0.05 seconds.
        transform.GetChild(2).gameObject.SetActive(false);
        Landed = false;
        grav = 5;
        Vector3 pos = transform.position;
        // Every turret starts 1.1 units up and must fall to y = 0 in Update before it can target
        // anything.
        pos.y = 1.1f;
        transform.position = pos;
        reloading = 0.5f;
        Qleft = Quaternion.Euler(0, 0, 0);
        Qright = Quaternion.Euler(0, 180, 0);
        // Each Gate2 overwrites VerticalDivide, so with several of them the last one returned
        // decides. With none, the static keeps its previous value, which starts as true.
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Gate2")) {
            VerticalDivide = (g.transform.position.x < 0);
        }
        // With the x split, the turret faces its own half (0° when x < 0, otherwise 180°) and
        // marks that half with a GuardHighlight at x = ±1.06. With the z split it always faces
        // 180° and no highlight is made.
        if (!VerticalDivide) {
            if (transform.position.x < 0) {
                transform.rotation = Qleft;
            } else {
                transform.rotation = Qright;
            }
            if (transform.position.x < 0) {
                Instantiate(GuardHighlight, new Vector3(-1.06f, 0.011f, 0f), Quaternion.Euler(-90, 0, 180));
            } else {
                Instantiate(GuardHighlight, new Vector3(1.06f, 0.011f, 0f), Quaternion.Euler(-90, 0, 0));
            }
        } else {
            transform.rotation = Qright;
        }
    }
    void OnDisable() {
        Count--;
        // Effects are skipped while the app quits and for any RenderMode other than 3. Count has
        // already been decremented either way.
        if (!AWE.isQuitting) {
                if (AWE.RenderMode == 3) {
                    Instantiate(DestroyPFX, transform.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(0, 0, 0));
                    Instantiate(DestroyParts, transform.position + new Vector3(0, 0.1f, 0), transform.rotation);
                    Instantiate(DestroyParts, transform.position + new Vector3(0, 0.05f, 0), transform.rotation);
                    // Random.Range with int bounds excludes the upper bound, so this picks
                    // DestrSnd[0] or DestrSnd[1].
                    AudioSource.PlayClipAtPoint(DestrSnd[Random.Range(0, 2)], transform.position, 2.5f);
                }
        }
    }
    public GameObject DestroyPFX;
    public GameObject DestroyParts;
    public bool Landed;
    public GameObject CageFallPFX_prefab;
    public AudioClip FallSound;
    static int Count = 0;
    public AudioClip ShootSnd;
    public AudioClip[] DestrSnd = new AudioClip[2];
    /// <summary>
    /// Shots since the last long pause. Update resets it after the fourth shot.
    /// </summary>
    int bltRel = 0;
    float TimeToDestr;
    /// <summary>
    /// Angle to the target in radians from AWE.GetAngle2D. While falling, it instead accumulates a
    /// spin.
    /// </summary>
    float RotToTarg;
    /// <summary>
    /// Passed to AWE.AngularInterpol_RAD with RotToTarg + AWE.PI05 as the goal, then converted to
    /// degrees for the rotation.
    /// </summary>
    float RotCrnt;
    public float grav = 5;
    GameObject Target; //enemy target
    public AudioClip[] popadSnd = new AudioClip[3];
    /// <summary>
    /// Muzzle flash timer. A value of 0 means idle, so the countdown runs only after a shot sets
    /// it.
    /// </summary>
    float TimeDeactChild;
    /// <summary>
    /// Shot counter that wraps at 2, so every second shot also launches the target.
    /// </summary>
    int KozhenThirdIsPopad = 0;
    public GameObject bullet;
    public GameObject bulletPopad;
    static Quaternion Qleft;
    static Quaternion Qright;
    static bool VerticalDivide = true;

    void Update() {
        if (!AWE_trueGlobal.Pause) {
            // The countdown runs in both the falling and landed states. Destroy takes effect after
            // this frame, so the rest of Update still runs.
            if (TimeToDestr > 0) {
                TimeToDestr -= Time.deltaTime;
                if (TimeToDestr <= 0) {
                    Destroy(gameObject);
                }
            }
            // True when the chosen target is an A_PlayerFAN rather than an A_PlayerAI. This
            // selects which component receives the knockback.
            bool FlyingPlayer = false;
            if (Landed) {
                // Search radius. Each closer candidate shrinks it, so the scan ends with the
                // nearest one under 1.5 units, or with none.
                float GlobalDist = 1.5f;



                // With the z split, a turret at z < 0 attacks team2 and FAN2, otherwise team1 and
                // FAN1. Only objects with fly == 0 qualify. A FAN replaces a player only if it is
                // strictly closer, because both loops share GlobalDist.
                if (VerticalDivide) {
                    if (transform.position.z < 0) {
                        foreach (GameObject g in GameObject.FindGameObjectsWithTag("team2")) {
                            if (g.GetComponent<A_PlayerAI>().fly == 0) {
                                float dist = AWE.FindDistance3D_opt(transform.position, g.transform.position);
                                if (dist < GlobalDist) {
                                    GlobalDist = dist;
                                    Target = g;
                                    FlyingPlayer = false;
                                }
                            }
                        }
                        foreach (GameObject g in GameObject.FindGameObjectsWithTag("FAN2")) {
                            if (g.GetComponent<A_PlayerFAN>().fly == 0) {
                                float dist = AWE.FindDistance3D_opt(transform.position, g.transform.position);
                                if (dist < GlobalDist) {
                                    GlobalDist = dist;
                                    Target = g;
                                    FlyingPlayer = true;
                                }
                            }
                        }
                    } else {
                        foreach (GameObject g in GameObject.FindGameObjectsWithTag("team1")) {
                            if (g.GetComponent<A_PlayerAI>().fly == 0) {
                                float dist = AWE.FindDistance3D_opt(transform.position, g.transform.position);
                                if (dist < GlobalDist) {
                                    GlobalDist = dist;
                                    Target = g;
                                    FlyingPlayer = false;
                                }
                            }
                        }
                        foreach (GameObject g in GameObject.FindGameObjectsWithTag("FAN1")) {
                            if (g.GetComponent<A_PlayerFAN>().fly == 0) {
                                float dist = AWE.FindDistance3D_opt(transform.position, g.transform.position);
                                if (dist < GlobalDist) {
                                    GlobalDist = dist;
                                    Target = g;
                                    FlyingPlayer = true;
                                }
                            }
                        }
                    }
                } else {
                    // With the x split, a turret at x > 0 attacks team2 and FAN2, otherwise team1
                    // and FAN1.
                    if (transform.position.x > 0) {
                        foreach (GameObject g in GameObject.FindGameObjectsWithTag("team2")) {
                            if (g.GetComponent<A_PlayerAI>().fly == 0) {
                                float dist = AWE.FindDistance3D_opt(transform.position, g.transform.position);
                                if (dist < GlobalDist) {
                                    GlobalDist = dist;
                                    Target = g;
                                    FlyingPlayer = false;
                                }
                            }
                        }
                        foreach (GameObject g in GameObject.FindGameObjectsWithTag("FAN2")) {
                            if (g.GetComponent<A_PlayerFAN>().fly == 0) {
                                float dist = AWE.FindDistance3D_opt(transform.position, g.transform.position);
                                if (dist < GlobalDist) {
                                    GlobalDist = dist;
                                    Target = g;
                                    FlyingPlayer = true;
                                }
                            }
                        }
                    } else {
                        foreach (GameObject g in GameObject.FindGameObjectsWithTag("team1")) {
                            if (g.GetComponent<A_PlayerAI>().fly == 0) {
                                float dist = AWE.FindDistance3D_opt(transform.position, g.transform.position);
                                if (dist < GlobalDist) {
                                    GlobalDist = dist;
                                    Target = g;
                                    FlyingPlayer = false;
                                }
                            }
                        }
                        foreach (GameObject g in GameObject.FindGameObjectsWithTag("FAN1")) {
                            if (g.GetComponent<A_PlayerFAN>().fly == 0) {
                                float dist = AWE.FindDistance3D_opt(transform.position, g.transform.position);
                                if (dist < GlobalDist) {
                                    GlobalDist = dist;
                                    Target = g;
                                    FlyingPlayer = true;
                                }
                            }
                        }
                    }
                }
                // AWE.Fade is given reloading with a goal of 0. The shot check below needs it to
                // read exactly 0.
                AWE.Fade(ref reloading, 0, 1);
                // After the 0.05-second flash, child 2 is hidden again and one of the three
                // popadSnd clips plays (Random.Range(0, 3) gives 0 to 2).
                if (TimeDeactChild != 0) {
                    TimeDeactChild -= Time.deltaTime;
                    if (TimeDeactChild <= 0) {
                        TimeDeactChild = 0;
                        transform.GetChild(2).gameObject.SetActive(false);
                        AudioSource.PlayClipAtPoint(popadSnd[Random.Range(0, 3)], transform.position, 0.5f);
                    }
                }
                if (Target != null) {
                    RotToTarg = AWE.GetAngle2D(transform.position.x, transform.position.z, Target.transform.position.x, Target.transform.position.z);
                    // AWE.PI05 is added to the raw angle before interpolation, and the result is
                    // converted from radians to degrees for the Y rotation.
                    AWE.AngularInterpol_RAD(ref RotCrnt, RotToTarg + AWE.PI05, 30);
                    transform.rotation = Quaternion.Euler(0, RotCrnt / AWE.PI * 180f, 0);
                    if (reloading == 0)
                    {
                        KozhenThirdIsPopad++;
                        // Counts 1, then 2 and resets, so every second shot launches the target:
                        // fly = 1, blocked for 0.25, and thrown along a random, mostly upward
                        // ExplosionDir.
                        if (KozhenThirdIsPopad == 2) {
                            KozhenThirdIsPopad = 0;
                            if (FlyingPlayer) {
                                A_PlayerFAN fan = Target.GetComponent<A_PlayerFAN>();
                                fan.fly = 1;
                                fan.BlockedTime =0.25f;
                                fan.ExplosionDir = new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(0.5f, 0.7f), Random.Range(-0.4f, 0.4f));
                                // Random.Range(0, 10) yields 0 to 9 and only 9 passes, giving a
                                // 1-in-10 chance to flag A_AbilProc.RequreWhee at the target's
                                // position.
                                if (Random.Range(0, 10) > 8) {
                                    A_AbilProc.RequreWhee = true;
                                    A_AbilProc.ExplosionWhere = Target.transform.position;
                                }
                            } else {
                                A_PlayerAI player = Target.GetComponent<A_PlayerAI>();
                                // A shielded player is not launched, but the shot, sounds and
                                // counters below still proceed.
                                if (!player.InShield) {
                                    player.fly = 1;
                                    player.BlockedTime = 0.25f;
                                    player.ExplosionDir = new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(0.5f, 0.7f), Random.Range(-0.4f, 0.4f));
                                    if (Random.Range(0, 10) > 8) {
                                        A_AbilProc.RequreWhee = true;
                                        A_AbilProc.ExplosionWhere = Target.transform.position;
                                    }
                                }
                            }
                        }
                        Instantiate(bulletPopad, Target.transform.position + new Vector3(0f, 0f, 0.025f), transform.rotation);
                        // Base delay of 0.125 plus 0.025 for each step of Count % 3. For example,
                        // Count = 4 gives 4 % 3 = 1 and a delay of 0.15.
                        reloading = 0.125f + (Count % 3) * 0.025f;
                        bltRel++;
                        // bltRel goes 1, 2, 3, then 4 > 3 resets it, so every fourth shot is
                        // followed by a reload of 1 instead.
                        if (bltRel > 3) {
                            bltRel = 0;
                            reloading = 1;
                        }
                        transform.GetChild(2).gameObject.SetActive(true);
                        AudioSource.PlayClipAtPoint(ShootSnd, transform.position, 2);
                        TimeDeactChild = 0.05f;
                        // The direction is normalized before y is zeroed, so a target above or
                        // below gives a horizontal step shorter than 1. A_TurretBlt adds this
                        // times 0.2 every frame.
                        Vector3 dir = Target.transform.position - transform.position;
                        dir.Normalize();
                        dir.y = 0;
                        // The tracer spawns 0.13 up with up to ±0.025 random jitter in x and z,
                        // rotated to RotToTarg + AWE.PI05 in degrees.
                        GameObject shot = (GameObject)Instantiate(bullet, transform.position + new Vector3(Random.Range(-0.025f, 0.025f), 0.13f, Random.Range(-0.025f, 0.025f)), Quaternion.Euler(0, (RotToTarg + AWE.PI05) / AWE.PI * 180f, 0));
                        shot.GetComponent<A_TurretBlt>().DirMove = dir * 0.2f;
                    }
                }
            } else {
                // While falling, y drops by grav × deltaTime each frame, and AWE.Fade is called on
                // grav with a goal of 5 while airborne.
                Vector3 step = transform.position;
                step.y -= grav * Time.deltaTime;
                // Reaching y = 0 clamps the turret to the ground, switches it to the landed state
                // for good, zeroes grav, and plays the landing effect and sound once.
                if (step.y <= 0) {
                    step.y = 0;
                    Landed = true;
                    grav = 0;
                    Instantiate(CageFallPFX_prefab, transform.position, Quaternion.Euler(-90, 0, 0));
                    AudioSource.PlayClipAtPoint(FallSound, transform.position);
                } else {
                    AWE.Fade(ref grav, 5, 1);
                }
                transform.position = step;
                // While falling, the turret spins at 0.75 radians per second, wrapped to stay
                // below AWE.PI2.
                RotToTarg += 0.75f * Time.deltaTime;
                if (RotToTarg > AWE.PI2) {
                    RotToTarg -= AWE.PI2;
                }
                transform.rotation = Quaternion.Euler(0, (RotToTarg + AWE.PI05) / AWE.PI * 180f, 0);
            }

            // Cleared every frame, so a target that leaves range or starts flying is dropped and
            // the search picks afresh.
            Target = null;

        }
    }
}
