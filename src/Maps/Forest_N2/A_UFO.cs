/*
 * Moves a UFO 3.5 units along +x to a hover point, lifts what stands under that point, then flies
 * toward x = 4 and removes itself. Start fixes the hover point targX. Update flows the position
 * toward targX until TimeToGoAway reaches 6; that timer grows only while the UFO is within 0.2 of
 * targX. After that, targX itself flows toward 4.0 and the UFO is destroyed past x = 3.7. While
 * hovering, players are lifted and put back at a fixed spot, FANs and cows are removed once high
 * enough, and child 0 emits the beam.
 */
using UnityEngine;

public class A_UFO : MonoBehaviour {
    /// <summary>
    /// Spin angle in degrees, growing by 40 per second.
    /// </summary>
    float rot;
    float targX;
    /// <summary>
    /// Accumulated hover time. Departure starts at 6, and the beam emission stops at 6.3.
    /// </summary>
    public float TimeToGoAway;
    public int RocketCatch;
    void Start() {
        // The hover point is fixed relative to the spawn position; for example, a spawn at x = -3
        // gives targX = 0.5.
        targX = transform.position.x + 3.5f;
        transform.GetChild(0).particleSystem.enableEmission = false;
    }
    void Update() {
        if (!AWE_trueGlobal.Pause) {
            Vector3 step = transform.position;
            if (TimeToGoAway < 6) {
                // AWE.Flow is applied twice per frame on the approach, both times toward targX.
                AWE.Flow(ref step.x, targX, 1, 2);
                AWE.Flow(ref step.x, targX, 1, 2);
                transform.position = step;
                } else {
                // On departure, targX itself moves toward 4.0 and the UFO follows it, so removal
                // happens once x passes 3.7.
                AWE.Flow(ref targX, 4.0f, 4, 5);
                AWE.Flow(ref step.x, targX, 4, 5);
                transform.position = step;
                if (step.x > 3.7f) {
                    Destroy(gameObject);
                }
            }
            // The hover test uses the UFO's distance to targX. It can still hold during departure
            // while the UFO trails targX by under 0.2.
            if (Mathf.Abs(step.x - targX) < 0.2f) {
                TimeToGoAway += Time.deltaTime;
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("team1")) {
                    // Capture box: x within 0.1 of targX (not of the UFO's own x) and z within 0.1
                    // of the UFO. For targX = 0.5, that means 0.4 < x < 0.6.
                    if (g.transform.position.x > targX - 0.1f) {
                        if (g.transform.position.x < targX + 0.1f) {
                            if (g.transform.position.z > transform.position.z - 0.1f) {
                                if (g.transform.position.z < transform.position.z + 0.1f) {
                                    A_PlayerAI pai = g.GetComponent<A_PlayerAI>();
                                    // Launches the player upward with an x component of 0.1 times
                                    // its offset from targX, pulling it toward the middle of the
                                    // box.
                                    pai.fly = 1;
                                    pai.ExplosionDir = new Vector3(0, 0.3f, 0);
                                    pai.ExplosionDir.x = (targX - g.transform.position.x) * 0.1f;
                                    // Above 0.6, the player is put back on the pitch at z = 2 when
                                    // MapMenuMode is 0 and PointSelected is at least 50, otherwise
                                    // at z = -2, and fly is cleared.
                                    if (g.transform.position.y > 0.6f) {
                                        if (AWE_trueGlobal.MapMenuMode == 0 && A_MapPoints.PointSelected >= 50) {
                                            g.transform.position = new Vector3(0, 0.05334425f, 2f);
                                        } else {
                                            g.transform.position = new Vector3(0, 0.05334425f, -2f);
                                        }
                                        pai.fly = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("team2")) {
                    if (g.transform.position.x > targX - 0.1f) {
                        if (g.transform.position.x < targX + 0.1f) {
                            if (g.transform.position.z > transform.position.z - 0.1f) {
                                if (g.transform.position.z < transform.position.z + 0.1f) {
                                    A_PlayerAI pai = g.GetComponent<A_PlayerAI>();
                                    pai.fly = 1;
                                    pai.ExplosionDir = new Vector3(0, 0.3f, 0);
                                    pai.ExplosionDir.x = (targX - g.transform.position.x) * 0.1f;
                                    if (g.transform.position.y > 0.6f) {
                                        if (AWE_trueGlobal.MapMenuMode == 0 && A_MapPoints.PointSelected >= 50) {
                                            g.transform.position = new Vector3(0, 0.05334425f, 2f);
                                        } else {
                                            g.transform.position = new Vector3(0, 0.05334425f, -2f);
                                        }
                                        pai.fly = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("FAN1")) {
                    if (g.transform.position.x > targX - 0.1f) {
                        if (g.transform.position.x < targX + 0.1f) {
                            if (g.transform.position.z > transform.position.z - 0.1f) {
                                if (g.transform.position.z < transform.position.z + 0.1f) {
                                    A_PlayerFAN fan = g.GetComponent<A_PlayerFAN>();
                                    fan.fly = 1;
                                    fan.ExplosionDir = new Vector3(0, 0.3f, 0);
                                    fan.ExplosionDir.x = (targX - g.transform.position.x) * 0.1f;
                                    if (g.transform.position.y > 0.6f) {
                                        // A lifted FAN above 0.6 is removed at once, together with
                                        // its Flaggy object if it has one.
                                        if (g.GetComponent<A_PlayerFAN>().Flaggy != null)
                                        {
                                            DestroyImmediate(g.GetComponent<A_PlayerFAN>().Flaggy);
                                        }
                                        DestroyImmediate(g);
                                    }
                                }
                            }
                        }
                    }
                }
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("FAN2")) {
                    if (g.transform.position.x > targX - 0.1f) {
                        if (g.transform.position.x < targX + 0.1f) {
                            if (g.transform.position.z > transform.position.z - 0.1f) {
                                if (g.transform.position.z < transform.position.z + 0.1f) {
                                    A_PlayerFAN fan = g.GetComponent<A_PlayerFAN>();
                                    fan.fly = 1;
                                    fan.ExplosionDir = new Vector3(0, 0.3f, 0);
                                    fan.ExplosionDir.x = (targX - g.transform.position.x) * 0.1f;
                                    if (g.transform.position.y > 0.6f) {
                                        if (g.GetComponent<A_PlayerFAN>().Flaggy != null)
                                        {
                                            DestroyImmediate(g.GetComponent<A_PlayerFAN>().Flaggy);
                                        }
                                        DestroyImmediate(g);
                                    }
                                }
                            }
                        }
                    }
                }
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("Cow")) {
                    if (g.transform.position.x > targX - 0.1f) {
                        if (g.transform.position.x < targX + 0.1f) {
                            if (g.transform.position.z > transform.position.z - 0.1f) {
                                if (g.transform.position.z < transform.position.z + 0.1f) {
                                    A_Cow cow = g.GetComponent<A_Cow>();
                                    // The cow gets a negative grav. Once it climbs above 0.6, it
                                    // counts toward Ach_CowsInUfoCnt and is destroyed.
                                    cow.Landed = false;
                                    cow.grav = -0.27f;
                                    if (g.transform.position.y > 0.6f) {
                                        AWE_trueGlobal.Ach_CowsInUfoCnt++;
                                        Destroy(g);
                                    }
                                }
                            }
                        }
                    }
                }
                // The beam is on only within 0.2 of targX and before TimeToGoAway reaches 6.3.
                transform.GetChild(0).particleSystem.enableEmission = TimeToGoAway < 6.3f;
                } else {
                transform.GetChild(0).particleSystem.enableEmission = false;
            }
            rot += 40 * Time.deltaTime;
            transform.rotation = Quaternion.Euler(-90, rot, 0);
        }
    }
}
