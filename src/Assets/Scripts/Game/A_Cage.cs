/*
 * Drops the cage at 6 units per second until it reaches height 0, then on landing shakes the
 * camera, spawns the fall effect and plays the sound. It then freezes every team1 and team2 player
 * under it for 6 seconds and removes itself. Nothing advances while paused or once WinLose is
 * nonzero.
 */
using UnityEngine;

// Ability 15: the cage falls onto the pitch and holds the cows under it where they are until it goes.
public class A_Cage : MonoBehaviour
{
    public GameObject CageFallPFX_prefab;
    public AudioClip FallSound;
    private float TimeToDestr;

    void Awake()
    {
        TimeToDestr = 6f;
    }

    void Update()
    {
        if (!AWE_trueGlobal.Pause && AWE_trueGlobal.WinLose == 0)
        {
            Vector3 posi = transform.position;
            if (posi.y > 0)
            {
                posi.y -= 6f * Time.deltaTime;
                // Clamping to 0 keeps the landing on the ground: from y 0.05 with a step of 0.096,
                // y would go to -0.046.
                if (posi.y <= 0)
                {
                    AWE.CamShakeOnce(10);
                    posi.y = 0;
                    Instantiate(CageFallPFX_prefab, posi, Quaternion.Euler(-90, 0, 0));
                    AudioSource.PlayClipAtPoint(FallSound, posi);
                }
                transform.position = posi;
            }
            else
            {
                TimeToDestr -= Time.deltaTime;
                if (TimeToDestr <= 0) Destroy(gameObject);

                foreach (string team in new string[] { "team1", "team2" })
                {
                    foreach (var _pl in GameObject.FindGameObjectsWithTag(team))
                    {
                        Vector3 p = _pl.transform.position;
                        // A square footprint 0.24 wide, checked on x and z separately; players
                        // above 0.1 are not held.
                        if (Mathf.Abs(p.x - posi.x) < 0.12f && Mathf.Abs(p.z - posi.z) < 0.12f && p.y < 0.1f)
                        {
                            _pl.GetComponent<A_PlayerAI>().SpeedInCalc = 0;
                        }
                    }
                }
            }
        }
    }
}
