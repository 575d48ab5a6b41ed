/*
 * A defensive gun that drops in from a height of 1.1 and lands on the ground. Once landed, it
 * repeatedly picks the nearest unclaimed flying target, falling back to an airborne ball, turns
 * toward it and fires a homing rocket every half second. While falling or idle it spins slowly. A
 * target is marked as claimed before firing so that other guns skip it. The gun destroys itself
 * after 30 seconds, and its OnDisable spawns debris and a sound.
 */
using UnityEngine;

public class A_RocketGun : MonoBehaviour
{
    public GameObject GuardHighlight;
    /// <summary>
    /// Facing angle in radians. It is wrapped into [0, AWE.PI2) while spinning and converted to
    /// degrees for the Y rotation.
    /// </summary>
    private float RotToTarg;
    public float grav = 5f;
    public GameObject Rocket;
    public GameObject RocketPFX;
    /// <summary>
    /// Cooldown before the next shot. It is set to 0.5 after firing and faded back toward 0, and a
    /// shot is only allowed when it is exactly 0.
    /// </summary>
    private float Reloading;
    private GameObject Target;
    private float TimeToDestr;
    public GameObject DestroyPFX;
    public GameObject DestroyParts;
    public AudioClip[] DestrSnd = new AudioClip[2];
    public AudioClip Launcher;

    public bool Landed;
    public GameObject CageFallPFX_prefab;
    public AudioClip FallSound;

    /// <summary>
    /// Every gun starts at y = 1.1 no matter where it was spawned, and falls from there in Update.
    /// </summary>
    private void Awake()
    {
        Landed = false;
        grav = 5f;
        Vector3 posNew = transform.position;
        posNew.y = 1.1f;
        transform.position = posNew;

        TimeToDestr = 30f;
        bool noNeed = false;
        // noNeed ends up reflecting only the last Gate2 object returned. With no Gate2 at all it
        // stays false and a highlight is spawned.
        foreach (GameObject cageGate in GameObject.FindGameObjectsWithTag("Gate2"))
        {
            noNeed = cageGate.transform.position.x < 0.0f;
        }
        if (!noNeed)
        {
            // The highlight goes on the same x side as the gun, at a fixed position of ±1.06, and
            // is turned 180 degrees for the negative side.
            if (this.transform.position.x < 0)
                Instantiate(GuardHighlight, new Vector3(-1.06f, 0.011f, 0f), Quaternion.Euler(-90f, 0f, 180f));
            else
                Instantiate(GuardHighlight, new Vector3(1.06f, 0.011f, 0f), Quaternion.Euler(-90f, 0f, 0f));
        }       
    }

    private void OnDisable()
    {
        // OnDisable also runs when the 30-second timer destroys the gun. The effects are skipped
        // while the application is quitting or when RenderMode is not 3.
        if (!AWE.isQuitting && AWE.RenderMode == 3)
        {
            Instantiate(DestroyPFX, transform.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(0f, 0f, 0f));
            Instantiate(DestroyParts, transform.position + new Vector3(0f, 0.1f, 0f), transform.rotation);
            Instantiate(DestroyParts, transform.position + new Vector3(0f, 0.05f, 0f), transform.rotation);
            AudioSource.PlayClipAtPoint(DestrSnd[Random.Range(0, 2)], transform.position, 2.5f);
        }
    }

    void Update()
    {
        if (!AWE_trueGlobal.Pause)
        {
            
            if (TimeToDestr > 0)
            {
                // The lifetime counts down only while unpaused, in both the falling and landed
                // phases.
                TimeToDestr -= Time.deltaTime;
                if (TimeToDestr <= 0f)
                    Destroy(this.gameObject);
            }
            //gravitacija
            if (!Landed)
            {
                Vector3 posPlus = transform.position;
                posPlus.y -= grav * Time.deltaTime;
                // When the next step would reach or pass the ground, the y is clamped to 0 and the
                // gun switches to the landed branch on the next frame. The landing effect and
                // sound play once.
                if (posPlus.y <= 0)
                {
                    posPlus.y = 0f;
                    Landed = true;
                    grav = 0f;
                    Instantiate(CageFallPFX_prefab, transform.position, Quaternion.Euler(-90f, 0f, 0f));
                    AudioSource.PlayClipAtPoint(FallSound, transform.position);
                }
                else
                    AWE.Fade(ref grav, 5f, 1f);

                transform.position = posPlus;

                // Idle spin runs at 0.75 radians per second and wraps at AWE.PI2 so the angle
                // stays bounded.
                RotToTarg += 0.75f * Time.deltaTime;
                if (RotToTarg > AWE.PI2)
                    RotToTarg -= AWE.PI2;
                // The angle plus AWE.PI05 is converted from radians to degrees. For example, an
                // angle of 0 becomes (AWE.PI05 / AWE.PI) × 180 degrees.
                transform.rotation = (Quaternion.Euler(0, ((RotToTarg + AWE.PI05) / AWE.PI) * 180f, 0));                
            }
            else//akt
            {
                if (Target == null)
                {
                    // Only flying targets scoring below 4 on FindDistance3D_opt are considered.
                    // The closest one wins.
                    float minDist = 4f;
                    
                    foreach (GameObject twioTarg in GameObject.FindGameObjectsWithTag("FlyingTarg"))
                    {
                        // Height decides which script a flying target carries: below 0.8 it is
                        // read as A_UFO, above as A_Plane. A target at exactly 0.8 passes neither
                        // test and is skipped. RocketCatch == 0 means no rocket has claimed it
                        // yet.
                        if ((twioTarg.transform.position.y < 0.8f && twioTarg.GetComponent<A_UFO>().RocketCatch == 0) || (twioTarg.transform.position.y > 0.8 && twioTarg.GetComponent<A_Plane>().RocketCatch == 0))
                        {
                            float dist = AWE.FindDistance3D_opt(this.transform.position, twioTarg.transform.position);

                            if (dist < minDist)
                            {
                                minDist = dist;
                                Target = twioTarg;
                            }
                        }
                    }
                    

                    if (Target == null)
                    {
                        // Target is still null here only if no flying target was accepted, so
                        // minDist is still 4 and this cap always lowers it to 1. Balls must
                        // therefore be closer than flying targets to be chosen.
                        if (minDist > 1f)
                            minDist = 1f;
                        foreach (GameObject twioTarg in GameObject.FindGameObjectsWithTag("Ball"))
                        {
                            // Only balls above 0.07 in height, which are treated as airborne, and
                            // not already claimed are candidates.
                            if (twioTarg.transform.position.y > 0.07f && twioTarg.GetComponent<A_Ball>().RocketCatch == 0)
                            {
                                float dist = AWE.FindDistance3D_opt(this.transform.position, twioTarg.transform.position);

                                if (dist < minDist)
                                {
                                    minDist = dist;
                                    Target = twioTarg;
                                }
                            }
                        }
                    }
                }
                // The cooldown is faded every landed frame, even with no target, so the gun is
                // ready as soon as one appears.
                AWE.Fade(ref Reloading, 0f, 1f);
                if (Target != null)
                {
                    // The angle comes from the x and z of the gun and target only, so the gun
                    // turns to face the target immediately, with no easing.
                    RotToTarg = AWE.GetAngle2D(this.transform.position.x, this.transform.position.z, Target.transform.position.x, Target.transform.position.z);
                    transform.rotation = (Quaternion.Euler(0, ((RotToTarg + AWE.PI05) / AWE.PI) * 180f, 0));
                
                    if (Reloading == 0)
                    {
                        if (Target.tag == "Ball")
                        {
                            // Setting RocketCatch before launching stops this gun and any other
                            // gun from picking the same target again.
                            Target.GetComponent<A_Ball>().RocketCatch = 1f;
                        }
                        else
                        {
                            if (Target.transform.position.y < 0.8)
                                Target.GetComponent<A_UFO>().RocketCatch = 1;
                            else
                                Target.GetComponent<A_Plane>().RocketCatch = 1;
                        }

                        GameObject roket = Instantiate(Rocket, transform.position + new Vector3(0f, 0.1f, 0f), Quaternion.Euler(0, 0, 0)) as GameObject;
                        // The rocket and its particle follower are both spawned 0.1 above the gun.
                        // The follower is bound to the rocket so it tracks the rocket's position.
                        roket.GetComponent<A_RoketFly>().target = Target;
                        GameObject RocketStuff = Instantiate(RocketPFX, transform.position + new Vector3(0f, 0.1f, 0f), Quaternion.Euler(0f, 0f, 0f)) as GameObject;
                        RocketStuff.GetComponent<A_RocketPFX>().attachedTo = roket;
                        // Target is cleared after each shot, so the next shot runs a fresh search
                        // for a new unclaimed target.
                        Target = null;
                        Reloading = 0.5f;
                        AudioSource.PlayClipAtPoint(Launcher, transform.position, 2f);
                    }
                }
                else
                {
                    // With nothing in range, the landed gun keeps spinning at the same rate as
                    // while falling.
                    RotToTarg += 0.75f * Time.deltaTime;
                    if (RotToTarg > AWE.PI2)
                        RotToTarg -= AWE.PI2;
                    transform.rotation = (Quaternion.Euler(0, ((RotToTarg + AWE.PI05) / AWE.PI) * 180f, 0));
                }
            }
        }
    }

}   
