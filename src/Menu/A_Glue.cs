/*
 * Acts as a short-lived glue patch. It rises from just below ground level, slows players and fans
 * standing on it and damps a low ball crossing it. After six unpaused seconds it sinks back and
 * destroys itself. Each frame it gathers team1, team2, FAN1, FAN2 and Ball objects by tag and
 * tests each one against a 0.26-unit square centred on its own x and z. All of this work,
 * including the timer, is skipped while the global pause flag is set.
 */
using UnityEngine;

public class A_Glue : MonoBehaviour
{
    /// <summary>
    /// Seconds of unpaused life. Below 6 the patch is active; from 6 on it only sinks.
    /// </summary>
    public float hidingTimer = 0;
    public AudioClip Put;

    /// <summary>
    /// Height is kept apart from the transform so that Fade can step it by ref. The value -0.01 is
    /// the hidden level just below ground.
    /// </summary>
    float Ycoord = -0.01f;

    void Start()
    {
        AudioSource.PlayClipAtPoint(Put, transform.position, 1.2f);
        // Only y is overwritten, so x and z keep the spawn point while the patch always starts
        // hidden.
        Ycoord = -0.01f;
        transform.position = new Vector3(transform.position.x, Ycoord, transform.position.z);
    }

	// Update is called once per frame
	void Update () {
        if (AWE_trueGlobal.Pause != true)
        {
            hidingTimer += Time.deltaTime;
            if (hidingTimer < 6f)
            {
                AWE.Fade(ref Ycoord, 0, 0.02f);
                foreach (var _pl in GameObject.FindGameObjectsWithTag("team1"))
                {
                    // The bounds are strict, so an object exactly 0.13 from the centre on x or z
                    // is not caught. The y limit leaves out anyone above 0.1.
                    if (_pl.transform.position.x > transform.position.x - 0.13f)
                    {
                        if (_pl.transform.position.x < transform.position.x + 0.13f)
                        {
                            if (_pl.transform.position.z > transform.position.z - 0.13f)
                            {
                                if (_pl.transform.position.z < transform.position.z + 0.13f)
                                {
                                    if (_pl.transform.position.y < 0.1f)
                                    {
                                        A_PlayerAI plA = _pl.GetComponent<A_PlayerAI>();
                                        // The cut is 0.3 per frame and is not scaled by deltaTime,
                                        // so a player who stays on the patch drops quickly: 1.0
                                        // becomes 0.7, 0.4, 0.1, then -0.2, which is raised to the
                                        // 0.05 floor.
                                        plA.SpeedInCalc -= 0.3f;
                                        if (plA.SpeedInCalc < 0.05f)
                                        {
                                            plA.SpeedInCalc = 0.05f;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The second team gets the same test and slowdown.
                foreach (var _pl in GameObject.FindGameObjectsWithTag("team2"))
                {
                    if (_pl.transform.position.x > transform.position.x - 0.13f)
                    {
                        if (_pl.transform.position.x < transform.position.x + 0.13f)
                        {
                            if (_pl.transform.position.z > transform.position.z - 0.13f)
                            {
                                if (_pl.transform.position.z < transform.position.z + 0.13f)
                                {
                                    if (_pl.transform.position.y < 0.1f)
                                    {
                                        A_PlayerAI plA = _pl.GetComponent<A_PlayerAI>();
                                        plA.SpeedInCalc -= 0.3f;
                                        if (plA.SpeedInCalc < 0.05f)
                                        {
                                            plA.SpeedInCalc = 0.05f;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Fan objects carry A_PlayerFAN instead of A_PlayerAI, but they get the same 0.3
                // cut and 0.05 floor.
                foreach (var _pl in GameObject.FindGameObjectsWithTag("FAN1"))
                {
                    if (_pl.transform.position.x > transform.position.x - 0.13f)
                    {
                        if (_pl.transform.position.x < transform.position.x + 0.13f)
                        {
                            if (_pl.transform.position.z > transform.position.z - 0.13f)
                            {
                                if (_pl.transform.position.z < transform.position.z + 0.13f)
                                {
                                    if (_pl.transform.position.y < 0.1f)
                                    {
                                        A_PlayerFAN plA = _pl.GetComponent<A_PlayerFAN>();
                                        plA.SpeedInCalc -= 0.3f;
                                        if (plA.SpeedInCalc < 0.05f)
                                        {
                                            plA.SpeedInCalc = 0.05f;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                foreach (var _pl in GameObject.FindGameObjectsWithTag("FAN2"))
                {
                    if (_pl.transform.position.x > transform.position.x - 0.13f)
                    {
                        if (_pl.transform.position.x < transform.position.x + 0.13f)
                        {
                            if (_pl.transform.position.z > transform.position.z - 0.13f)
                            {
                                if (_pl.transform.position.z < transform.position.z + 0.13f)
                                {
                                    if (_pl.transform.position.y < 0.1f)
                                    {
                                        A_PlayerFAN plA = _pl.GetComponent<A_PlayerFAN>();
                                        plA.SpeedInCalc -= 0.3f;
                                        if (plA.SpeedInCalc < 0.05f)
                                        {
                                            plA.SpeedInCalc = 0.05f;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The ball uses a lower height limit of 0.03, so only a ball on or very near the
                // surface is caught, not one passing over it in the air.
                foreach (var _pl in GameObject.FindGameObjectsWithTag("Ball"))
                {
                    if (_pl.transform.position.x > transform.position.x - 0.13f)
                    {
                        if (_pl.transform.position.x < transform.position.x + 0.13f)
                        {
                            if (_pl.transform.position.z > transform.position.z - 0.13f)
                            {
                                if (_pl.transform.position.z < transform.position.z + 0.13f)
                                {
                                    if (_pl.transform.position.y < 0.03f)
                                    {
                                        // Each component of the ball's Dir is pulled toward 0 with
                                        // the same Flow settings, once per frame while the ball
                                        // stays inside the square.
                                        AWE.Flow(ref _pl.GetComponent<A_Ball>().Dir.x, 0, 4, 5);
                                        AWE.Flow(ref _pl.GetComponent<A_Ball>().Dir.z, 0, 4, 5);
                                        AWE.Flow(ref _pl.GetComponent<A_Ball>().Dir.y, 0, 4, 5);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // In the expiry phase Ycoord is moved back toward -0.01 with a step of 0.005,
                // against 0.02 for the rise. Players and the ball are no longer tested.
                AWE.Fade(ref Ycoord, -0.01f, 0.005f);
                // The object is destroyed only on a frame where Ycoord equals -0.01 exactly after
                // the Fade call.
                if (Ycoord == -0.01f)
                {
                    Destroy(this.gameObject);
                }
            }
            // This runs after either branch so the height set this frame is applied. It is skipped
            // during pause, which leaves the patch where it was.
            transform.position = new Vector3(transform.position.x, Ycoord, transform.position.z);
        }
	}
}
