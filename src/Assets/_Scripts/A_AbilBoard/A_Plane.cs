/*
 * Flies a bomber at a constant velocity, drops five bombs at fixed x positions measured from where
 * it appeared, and removes itself once it is far enough along x. BombsDroped also serves as the
 * drop state: each value from 0 to 4 waits for its own x threshold, spawns one bomb and moves to
 * the next value, and 5 means the run is over.
 */
using UnityEngine;

public class A_Plane : MonoBehaviour
{




    /// <summary>
    /// (0.848, 0, -0.5299) is very close to unit length, so the plane moves at about 3 units per
    /// second, gaining about 2.544 per second on x while z falls.
    /// </summary>
    Vector3 movement = new Vector3(0.848f, 0f, -0.5299f) * 3;

    float targetXpass = 0;

  
    public int BombsDroped;

    public GameObject BombPrefab;

    void Awake()
    {
        // Example: if the plane spawns at x = -1, then targetXpass = 1.4168, and the five drops
        // happen at x = 0.8668, 1.1468, 1.4168, 1.6368 and 1.9268.
        targetXpass = transform.position.x + 2.4167998f;
        BombsDroped = 0;
    }


    public int RocketCatch;

    void Update()
    {
        if (!AWE_trueGlobal.Pause)
        {


            transform.position += movement * Time.deltaTime;

            // Only one bomb can drop per frame. If a long frame carries the plane past two
            // thresholds, the second bomb drops on the next frame, still at its fixed x but at the
            // plane's z at that time.
            if (BombsDroped != 5)
            {
                if (BombsDroped == 0)
                {
                    if (transform.position.x > targetXpass - 0.55f)
                    {
                        BombsDroped = BombsDroped + 1;
                        Instantiate(BombPrefab, new Vector3(targetXpass - 0.55f, 0.8603432f, transform.position.z - 0.05f), Quaternion.Euler(0, -32, 0));

                    }
                }

                else if (BombsDroped == 1)
                {
                    if (transform.position.x > targetXpass - 0.27f)
                    {
                        BombsDroped = BombsDroped + 1;
                        Instantiate(BombPrefab, new Vector3(targetXpass - 0.27f, 0.8603432f, transform.position.z + 0.03f), Quaternion.Euler(0, -32, 0));

                    }
                }

                else if (BombsDroped == 2)
                {
                    if (transform.position.x > targetXpass)
                    {
                        BombsDroped = BombsDroped + 1;
                        Instantiate(BombPrefab, new Vector3(targetXpass, 0.8603432f, transform.position.z), Quaternion.Euler(0, -32, 0));

                    }
                }

                else if (BombsDroped == 3)
                {
                    if (transform.position.x > targetXpass + 0.22f)
                    {
                        BombsDroped = BombsDroped + 1;
                        Instantiate(BombPrefab, new Vector3(targetXpass + 0.22f, 0.8603432f, transform.position.z - 0.02f), Quaternion.Euler(0, -32, 0));

                    }
                }

                else if (BombsDroped == 4)
                {
                    if (transform.position.x > targetXpass + 0.51f)
                    {
                        BombsDroped = BombsDroped + 1;
                        Instantiate(BombPrefab, new Vector3(targetXpass + 0.51f, 0.8603432f, transform.position.z + 0.04f), Quaternion.Euler(0, -32, 0));

                    }
                }

            }
            else
            {
                // Past the last bomb, the plane is only removed once x exceeds 3.5.
                if (transform.position.x > 3.5f)
                    Destroy(gameObject);
            }
        }
    }
}
