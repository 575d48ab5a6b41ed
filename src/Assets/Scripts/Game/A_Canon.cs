/*
 * Drops a cannon onto the pitch, fires balls on a timer and removes itself after 30 seconds of
 * play. A layout flag taken in Start from a Gate2 object's x sets facing and fire direction. In
 * the non-vertical layout, a cannon at negative x fires toward +x and one at positive x toward -x;
 * in the vertical layout every cannon fires toward -x. Each shot pushes the cannon 0.07 along x,
 * and Update eases it back to the remembered x while turning its first child.
 */
using UnityEngine;

public class A_Canon : MonoBehaviour
{
    public GameObject GuardHighlight;

    public AudioClip[] shut = new AudioClip[4];
    /// <summary>
    /// The first shot comes 2.5 s after landing; later shots come every 5 s.
    /// </summary>
    private float reload = 2.5f;
    public GameObject ballPrefab;
	private static Quaternion Qleft;
	private static Quaternion Qright;
    public GameObject CageFallPFX_prefab;

    public GameObject DestroyPFX;
    public GameObject DestroyParts;
    public AudioClip FallSound;
    public AudioClip[] DestrSnd = new AudioClip[3];
    private float TimeToDestr;
    /// <summary>
    /// The x the cannon returns to after a shot's recoil.
    /// </summary>
    private float remX;

	/// <summary>
	/// Static, so one value is shared by all cannons and each Start overwrites it.
	/// </summary>
	private static bool VerticalDivide = true;

    void Awake()
    {
        Vector3 posi = transform.position;
        posi.y = 1.1f;
        transform.position = posi;

        // The lifetime only runs down in unpaused frames before a result is set.
        TimeToDestr = 30f;
    }

    void OnDisable()
    {
        // Break effects only spawn when the game is not quitting and render mode is 3.
        // Random.Range with int bounds excludes the upper bound, so indices 0..2 match the three
        // sounds.
        if (!AWE.isQuitting && AWE.RenderMode == 3)
        {
            //dest
            Instantiate(DestroyPFX, transform.position + new Vector3(0, -0.03f, 0), Quaternion.Euler(0, 0, 0));

            Instantiate(DestroyParts, transform.position, transform.rotation);
            Instantiate(DestroyParts, transform.position, transform.rotation);

            //sound
            AudioSource.PlayClipAtPoint(DestrSnd[UnityEngine.Random.Range(0, 3)], transform.position, 2.5f);
        }
    }


    void Start()
    {
        Qleft = Quaternion.Euler(270, 0, 0);
        Qright = Quaternion.Euler(270, 180, 0);
        remX = transform.position.x;

        //check mode
        foreach (var gate in GameObject.FindGameObjectsWithTag("Gate2"))
        {
            // With several Gate2 objects the last one found decides; with none, the earlier value
            // stays.
            VerticalDivide = gate.transform.position.x < 0;

        }


        if (!VerticalDivide)
        {
            if (transform.position.x < 0)
            {
                transform.rotation = Qleft;
            }
            else
            {
                transform.rotation = Qright;
            }



            //Guard
            if (transform.position.x < 0)
            {
                // Each cannon spawns one guard highlight on its own half.
                Instantiate(GuardHighlight, new Vector3(-1.06f, 0.011f, 0), Quaternion.Euler(-90, 0, 180));
            }
            else
            {
                Instantiate(GuardHighlight, new Vector3(1.06f, 0.011f, 0), Quaternion.Euler(-90, 0, 0));
            }
        }
        else
        {
            transform.rotation = Qright;
        }
    }



    void Update()
    {
        if (!AWE_trueGlobal.Pause && AWE_trueGlobal.WinLose == 0)
        {
            if (TimeToDestr > 0)
            {
                TimeToDestr -= Time.deltaTime;
                if (TimeToDestr <= 0) Destroy(gameObject);
            }

            Vector3 posi = transform.position;

             if(!VerticalDivide)
             {
                 if (transform.position.x < 0)
                 {
                     transform.rotation = Qleft;
                 }
                 else
                 {
                     transform.rotation = Qright;
                 }
             }

            // Falls at 6 units/s from 1.1 to 0.065, which takes about 0.17 s. Landing clamps the
            // height, shakes the camera, spawns dust and plays the fall sound.
            if (posi.y > .065f)
            {
                posi.y -= 6f * Time.deltaTime;
                if (posi.y <= .065f)
                {
                    AWE.CamShakeOnce(10);
                    posi.y = .065f;
                    Instantiate(CageFallPFX_prefab, transform.position, Quaternion.Euler(-90, 0, 0));
                    AudioSource.PlayClipAtPoint(FallSound, transform.position);

                }
                transform.position = posi;
            }
            else
            {
                reload -= Time.deltaTime;
     
                // reload is reset even when the ball cap blocks the shot, so the check repeats
                // every 5 s.
                if (reload < 0)
                {
                    int ballsCount = GameObject.FindGameObjectsWithTag("Ball").Length;
                    reload = 5;
                    remX = posi.x;

                    // No shot is fired while 10 or more Ball objects exist.
                    if (ballsCount < 10)
                    {
                        transform.GetChild(1).particleSystem.Play();

                        AudioSource.PlayClipAtPoint(shut[UnityEngine.Random.Range(0, 4)], transform.position, 1.5f);
                        if(!VerticalDivide)
						{
                            // The recoil pushes the cannon opposite to the direction it fires.
                            if (transform.position.x < 0)
                            {
                                posi.x -= 0.07f;
                            }
                            else
                            {
                                posi.x += 0.07f;
                            }
                        }else{
                            posi.x += 0.07f;
                        }

                        GameObject BALL;
                        if (!A_AbilProc.IsMultiplayer)
                        {
                            BALL = Instantiate(ballPrefab, transform.GetChild(1).position, transform.rotation) as GameObject;
                        }
                        else
                        {
                            // In multiplayer the ball spawns 3 units higher, so it falls in from
                            // above.
                            BALL = Instantiate(ballPrefab, transform.GetChild(1).position + new Vector3(0, 3, 0), transform.rotation) as GameObject;
                        }

                        if(!VerticalDivide)
 						 {
                         if (transform.position.x < 0)
						  {
                            BALL.GetComponent<A_Ball>().Dir = new Vector3(2.4f, 0.4f, UnityEngine.Random.Range(-0.3f, 0.3f));
							 }else{
							        BALL.GetComponent<A_Ball>().Dir = new Vector3(-2.4f, 0.4f,UnityEngine.Random.Range(-0.3f,0.3f));
							 }
                        }else{
                            BALL.GetComponent<A_Ball>().Dir = new Vector3(-2.4f, 0.4f, UnityEngine.Random.Range(-0.3f, 0.3f));
                        }
                    }
                }
                // remX only changes on a shot, so this runs while the recoil returns. The child's
                // angle is x times 760 degrees, for example 912 at x 1.2, and the sign is flipped
                // for a cannon at negative x in the non-vertical layout.
                if (remX != posi.x)
                {
                    AWE.Fade(ref posi.x, remX, 25f * 0.001f);
                    transform.position = posi;

                    if(!VerticalDivide)
                    {
                        if (transform.position.x < 0)
                        {
                            transform.GetChild(0).localRotation = Quaternion.Euler(0, posi.x * 760, 0);

                        }
                        else
                        {
                            transform.GetChild(0).localRotation = Quaternion.Euler(0, -posi.x * 760, 0);

                        }
                    }else{
                        transform.GetChild(0).localRotation = Quaternion.Euler(0, -posi.x * 760, 0);
                    }
                }
            }
        }
    }
}
