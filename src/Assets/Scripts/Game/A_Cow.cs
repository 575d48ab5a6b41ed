/*
 * Drops a cow from y 1.1 and then walks it across the pitch in one direction, pushing players and
 * fans, clearing an area and kicking low balls it meets. Awake fixes the direction from the spawn
 * side: a cow spawned at x at or below 0 walks toward +x. Past |x| 1.67 it turns along +z and is
 * destroyed beyond z 1.4. Burning makes the legs and the walk faster and sets kicked balls alight.
 */
using UnityEngine;

public class A_Cow : MonoBehaviour
{
    private float legsMoving;
    public AudioClip[] Moo = new AudioClip[4];
    public GameObject CageFallPFX_prefab;
    public AudioClip FallSound;
    private bool Right;
    public bool Landed;
    public float grav = 4;
    /// <summary>
    /// Random tilt factor from -200 up to 199, applied to the body's z tilt.
    /// </summary>
    private int rando;

    public float Burning;
    public ParticleSystem MyFire;
    public ParticleSystem MyFirePrefab;

    void Awake()
    {
        rando = UnityEngine.Random.Range(-200, 200);
        Burning = 0;

        Vector3 posi = transform.position;
        posi.y = 1.1f;
        grav = 4;
        transform.position = posi;
        if (posi.x > 0)
        {
        }
        else
        {
            Right = true;
        }
    }
    void OnDestroy()
    {
        if (MyFire != null)
        {
            Destroy(MyFire.gameObject);
        }
    }
    /// <summary>
    /// Disabling turns the fire off; OnDestroy removes the fire object, which is not parented to
    /// the cow.
    /// </summary>
    void OnDisable()
    {
        Burning = -0.1f;
        if (MyFire != null)
        {
            MyFire.enableEmission = false;
        }
    }
    void Update()
    {
        if (AWE_trueGlobal.BeginMatch && !AWE_trueGlobal.Pause)
        {

            #region fire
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
                // The flame is jittered up to 0.05 around the cow each frame.
                MyFire.transform.position = transform.position + new Vector3(UnityEngine.Random.Range(-0.05f,0.05f),UnityEngine.Random.Range(-0.05f,0.05f), 0.01f);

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


            Vector3 posi = transform.position;
            // The leg phase advances 6/s, or 10.5/s while burning. balanceUnit is an absolute
            // value from 0 to 90, and the two legs swing opposite ways.
            legsMoving += 6 * Time.deltaTime;
            if (Burning > 0) legsMoving += 4.5f * Time.deltaTime;
            float balanceUnit = Mathf.Abs(AWE.RADcos(legsMoving) * 90);

            if (Right)
            {
                // Tilt is (y - 0.0684) times rando: at y 0.5 with rando 100 it is about 43
                // degrees, and it falls to 0 at standing height, so the tilt fades as the cow
                // lands.
                transform.rotation = Quaternion.Euler(15, 180, (posi.y - 0.0684f) * rando);
            }
            else
            {
                transform.rotation = Quaternion.Euler(-15, 0, (posi.y - 0.0684f) * rando);
            }


            
            transform.GetChild(1).localRotation = Quaternion.Euler(0, 0, balanceUnit);
            transform.GetChild(2).localRotation = Quaternion.Euler(0, 0, -balanceUnit);

            if (!Landed)
            {
                // Each falling frame passes grav to Fade with target 4, then lowers y by grav per
                // second.
                AWE.Fade(ref grav, 4, 7f * 0.5f);
                posi.y -= grav * Time.deltaTime;
                if (posi.y <= 0.0684f)
                {
                    AWE.CamShakeOnce(10);
                    Landed = true;
                    grav = 0;
                    // Dust spawns at ground level y 0, then the cow is placed at standing height.
                    posi.y = 0;
                    Instantiate(CageFallPFX_prefab, posi, Quaternion.Euler(-90, 0, 0));
                    posi.y = 0.0684f;
                    AudioSource.PlayClipAtPoint(FallSound, transform.position,0.4f);
                    AudioSource.PlayClipAtPoint(Moo[UnityEngine.Random.Range(0, 4)], transform.position);


                }
                transform.position = posi;
            }
            else
            {
                // Off the pitch the cow moves along +z at 0.4/s (0.7 while burning) with a 0.05/s
                // side drift. Destroy is deferred, so the rest of the frame still runs.
                if (Mathf.Abs(posi.x) >= 1.67)
                {
                    posi.z += .4f * Time.deltaTime;
                    if (posi.z > 1.4) Destroy(gameObject);

					if(Burning > 0)
					{
						posi.z += .3f * Time.deltaTime;
					}

                    if (Right) posi.x += .05f * Time.deltaTime;
                    else posi.x -= .05f * Time.deltaTime;
                }
                else
                {
                    if (Right)
                    {
                        // On the pitch it walks 0.5/s, or 0.9/s while burning.
                        posi.x += 0.5f * Time.deltaTime;
                        if (Burning > 0)
                        {
                            posi.x += 0.4f * Time.deltaTime;
                        }
                    }
                    else 
                    {
                        posi.x -= 0.5f * Time.deltaTime;
                        if (Burning > 0)
                        {
                            posi.x -= 0.4f * Time.deltaTime;
                        }
                    }  
                }

                // Pushes both teams and both fan groups within radius 0.14 with force 550.
                A_AbilProc.Sumo(posi, 0.14f, 550f, "team1");
                A_AbilProc.Sumo(posi, 0.14f, 550f, "team2");
                A_AbilProc.SumoFAN(posi, 0.14f, 550f, "FAN1");
                A_AbilProc.SumoFAN(posi, 0.14f, 550f, "FAN2");
                A_AbilProc.DestructArea(posi, 0.04f, true);

               // Range(0,10) with int bounds gives 0..9, and only 8 or 9 pass, so balls are
               // checked in about 20% of frames. Only the foreach depends on this test; the
               // bobbing lines below run every frame.
               if (UnityEngine.Random.Range(0, 10) > 7) 
                foreach (GameObject BALL in GameObject.FindGameObjectsWithTag("Ball"))
                {
                    // A ball is kicked only when its HitMeTimer is exactly 0, it is below 0.1, and
                    // it lies within 0.06 in x and 0.08 in z of the cow.
                    if (BALL.GetComponent<A_Ball>().HitMeTimer == 0)
                        if (BALL.transform.position.y < .1f) 
                    {
                        if (Mathf.Abs(transform.position.x - BALL.transform.position.x) < 0.06f) 
                        {
                            if (Mathf.Abs(transform.position.z - BALL.transform.position.z) < 0.08f)
                            {
                                if (Right)
                                {
                                    // The ball is punched toward a point 0.5 ahead in the walking
                                    // direction and marked as kicked by a cow.
                                    A_PlayerAI.Punch(BALL, new Vector3(BALL.transform.position.x + 0.5f, 0, BALL.transform.position.z),1.1f,0f,1.2f);
                                    BALL.GetComponent<A_Ball>().ByCow = true;
                                }
                                else
                                {
                                    A_PlayerAI.Punch(BALL, new Vector3(BALL.transform.position.x - 0.5f, 0, BALL.transform.position.z),1.1f,0f,1.2f);
                                    BALL.GetComponent<A_Ball>().ByCow = true;
                                }

                                if (Burning > 0)
                                {
                                    // A burning cow sets the ball alight for 0.15 s.
                                    BALL.GetComponent<A_Ball>().Burning = 0.15f;
                                }
                            }
                        }
                    }
                }

                // Bobs up to 90 × 0.0003 = 0.027 above standing height.
                posi.y = 0.0684f + Mathf.Abs(balanceUnit)*0.0003f;
                transform.position = posi;
            }
        }
    }
}
