/*
 * Raises a fire wall that, for its first 6 s, sets alight everything near it, then sinks and
 * removes itself. While the timer is under 6 s, each unpaused frame passes height to Fade toward 0
 * and sets Burning to 2 on players, fans, balls and cows inside its box. After that, height fades
 * toward -0.12 and the wall is destroyed once height equals -0.12. The height is written to y in
 * every unpaused frame.
 */
using UnityEngine;

public class A_Firewall : MonoBehaviour
{
    /// <summary>
    /// Counts only unpaused frames.
    /// </summary>
    public float hidingTimer;
    private float height = -0.01f;

    void Start()
    {
        height = -0.01f;
        transform.position = new Vector3(transform.position.x, height, transform.position.z);
    }

    void Update()
    {
        if (!AWE_trueGlobal.Pause)
        {
            hidingTimer += Time.deltaTime;
            if (hidingTimer < 6)
            {
                AWE.Fade(ref height, 0, 0.25f * 0.08f);

                // The box is ±0.06 in x and ±0.235 in z around the wall, below y 0.2. Anything
                // inside has Burning reset to 2 every frame, so its countdown only starts once it
                // leaves.
                foreach (GameObject pr in GameObject.FindGameObjectsWithTag("team1"))
                {
                    if (pr.transform.position.x > transform.position.x - 0.06f)
                        if (pr.transform.position.x < transform.position.x + 0.06f)
                            if (pr.transform.position.z > transform.position.z - 0.235f)
                                if (pr.transform.position.z < transform.position.z + 0.235f)
                                    if (pr.transform.position.y < .2f) { pr.GetComponent<A_PlayerAI>().Burning = 2f; }
                }
                foreach (GameObject pr in GameObject.FindGameObjectsWithTag("team2"))
                {
                    if (pr.transform.position.x > transform.position.x - 0.06f)
                        if (pr.transform.position.x < transform.position.x + 0.06f)
                            if (pr.transform.position.z > transform.position.z - 0.235f)
                                if (pr.transform.position.z < transform.position.z + 0.235f)
                                    if (pr.transform.position.y < .2f) { pr.GetComponent<A_PlayerAI>().Burning = 2f; }
                }


                foreach (GameObject pr in GameObject.FindGameObjectsWithTag("FAN1"))
                {
                    if (pr.transform.position.x > transform.position.x - 0.06f)
                        if (pr.transform.position.x < transform.position.x + 0.06f)
                            if (pr.transform.position.z > transform.position.z - 0.235f)
                                if (pr.transform.position.z < transform.position.z + 0.235f)
                                    if (pr.transform.position.y < .2f) { pr.GetComponent<A_PlayerFAN>().Burning = 2f; }
                }
                foreach (GameObject pr in GameObject.FindGameObjectsWithTag("FAN2"))
                {
                    if (pr.transform.position.x > transform.position.x - 0.06f)
                        if (pr.transform.position.x < transform.position.x + 0.06f)
                            if (pr.transform.position.z > transform.position.z - 0.235f)
                                if (pr.transform.position.z < transform.position.z + 0.235f)
                                    if (pr.transform.position.y < .2f) { pr.GetComponent<A_PlayerFAN>().Burning = 2f; }
                }

                foreach (GameObject pr in GameObject.FindGameObjectsWithTag("Ball"))
                {
                    if (pr.transform.position.x > transform.position.x - 0.06f)
                        if (pr.transform.position.x < transform.position.x + 0.06f)
                            if (pr.transform.position.z > transform.position.z - 0.235f)
                                if (pr.transform.position.z < transform.position.z + 0.235f)
                                    if (pr.transform.position.y < .2f) { pr.GetComponent<A_Ball>().Burning = 2f; }
                }

                // Cows are tested against y below 0.3 instead of 0.2.
                foreach (GameObject pr in GameObject.FindGameObjectsWithTag("Cow"))
                {
                    if (pr.transform.position.x > transform.position.x - 0.06f)
                        if (pr.transform.position.x < transform.position.x + 0.06f)
                            if (pr.transform.position.z > transform.position.z - 0.235f)
                                if (pr.transform.position.z < transform.position.z + 0.235f)
                                    if (pr.transform.position.y < .3f) { pr.GetComponent<A_Cow>().Burning = 2f; }
                }

            }
            else
            {
                AWE.Fade(ref height, -0.12f, 0.15f);
                // Exact equality means the wall is destroyed only once Fade lands height exactly
                // on -0.12.
                if (height == -0.12f) Destroy(gameObject);
            }

            transform.position = new Vector3(transform.position.x, height, transform.position.z);
        }
    }
}
