/*
 * A rain cloud that lasts ten seconds of unpaused time. It plays an opening sound, then at random
 * intervals plays a thunder clip and spawns a short-lived lightning flash with a randomly shifted
 * texture. Every unpaused frame it scans the tagged players, fans, balls, cows, firewalls and
 * gluers. For each one whose x and z fall inside a small box around the cloud, it overwrites a
 * field on that object's script. Height is ignored. When the timer runs out, the cloud destroys
 * its own GameObject.
 */
using UnityEngine;

public class A_Raining : MonoBehaviour
{
    public GameObject FlashPrefab;
    public Material FlashTex;
    /// <summary>
    /// Remaining lifetime in seconds. Start resets it to 10, and it counts down only while the game
    /// is not paused.
    /// </summary>
    float timer = 10f;
    /// <summary>
    /// Seconds until the next lightning flash. Start sets the first delay in [2, 8); later delays
    /// come from the range in Update.
    /// </summary>
    float FlashTime = 2f;
    public AudioClip[] FlashRain = new AudioClip[5];
    private void Start()
    {
        
        timer = 10f;
        // The first flash can come as early as 2 seconds; every later one waits at least 3.
        FlashTime = Random.Range(2f, 8f);
        // Slot 4 of FlashRain is the opening sound, so the array needs at least five clips. The
        // random thunder below draws only from slots 0 to 2.
        AudioSource.PlayClipAtPoint(FlashRain[4], transform.position);
    }

    private void Update()
    {
        if (!AWE_trueGlobal.Pause)
        {
            
            // The whole per-frame effect runs only while the timer is positive. The frame that
            // drives it to zero or below also destroys the object.
            if (timer > 0f)
            {
                FlashTime -= Time.deltaTime;
                if (FlashTime <= 0f)
                {
                    FlashTime = Random.Range(3f, 8f);
                    // The integer overload of Random.Range excludes its upper bound, so this picks
                    // clip 0, 1 or 2.
                    AudioSource.PlayClipAtPoint(FlashRain[Random.Range(0, 3)], this.transform.position);
                    // Each axis gets 0 or 0.5, which gives one of four offsets, e.g. (0.5, 0).
                    // This writes to the assigned material itself, so anything else rendered with
                    // FlashTex shifts too.
                    FlashTex.mainTextureOffset = new Vector2(Random.Range(0, 2) * 0.5f, Random.Range(0, 2) * 0.5f);
                    GameObject blesk = Instantiate(FlashPrefab, transform.position, Quaternion.Euler(-90f, 0f, 0f)) as GameObject;
                    // The flash exists for 0.15 seconds.
                    Destroy(blesk, 0.15f);
                }
                

                foreach (GameObject twio in GameObject.FindGameObjectsWithTag("team1"))
                {
                    // Objects qualify when they lie strictly within ±0.3 of the cloud on both x
                    // and z, a 0.6 × 0.6 square. The values are rewritten every frame the object
                    // stays inside.
                    if (twio.transform.position.x > this.transform.position.x - 0.3f)
                        if (twio.transform.position.x < this.transform.position.x + 0.3f)
                            if (twio.transform.position.z > this.transform.position.z - 0.3f)
                                if (twio.transform.position.z < this.transform.position.z + 0.3f)
                                {
                                    // Tagged players get Burning set to -0.1 and AccuracyInCalc
                                    // set to 2. Both are read from the A_PlayerAI component, which
                                    // must be present.
                                    twio.GetComponent<A_PlayerAI>().Burning = -0.1f;
                                    twio.GetComponent<A_PlayerAI>().AccuracyInCalc = 2f;
                                }
                }
                foreach (GameObject twio in GameObject.FindGameObjectsWithTag("team2"))
                {
                    if (twio.transform.position.x > this.transform.position.x - 0.3f)
                        if (twio.transform.position.x < this.transform.position.x + 0.3f)
                            if (twio.transform.position.z > this.transform.position.z - 0.3f)
                                if (twio.transform.position.z < this.transform.position.z + 0.3f)
                                {
                                    twio.GetComponent<A_PlayerAI>().Burning = -0.1f;
                                    twio.GetComponent<A_PlayerAI>().AccuracyInCalc = 2f;
                                }
                }
                foreach (GameObject twio in GameObject.FindGameObjectsWithTag("FAN1"))
                {
                    // Fans, balls and cows only have Burning set, through their own script types.
                    if (twio.transform.position.x > this.transform.position.x - 0.3f)
                        if (twio.transform.position.x < this.transform.position.x + 0.3f)
                            if (twio.transform.position.z > this.transform.position.z - 0.3f)
                                if (twio.transform.position.z < this.transform.position.z + 0.3f)
                                {
                                    twio.GetComponent<A_PlayerFAN>().Burning = -0.1f;
                                }
                }
                foreach (GameObject twio in GameObject.FindGameObjectsWithTag("FAN2"))
                {
                    if (twio.transform.position.x > this.transform.position.x - 0.3f)
                        if (twio.transform.position.x < this.transform.position.x + 0.3f)
                            if (twio.transform.position.z > this.transform.position.z - 0.3f)
                                if (twio.transform.position.z < this.transform.position.z + 0.3f)
                                {
                                    twio.GetComponent<A_PlayerFAN>().Burning = -0.1f;
                                }
                }


                foreach (GameObject twio in GameObject.FindGameObjectsWithTag("Ball"))
                {
                    if (twio.transform.position.x > this.transform.position.x - 0.3f)
                        if (twio.transform.position.x < this.transform.position.x + 0.3f)
                            if (twio.transform.position.z > this.transform.position.z - 0.3f)
                                if (twio.transform.position.z < this.transform.position.z + 0.3f)
                                {
                                    twio.GetComponent<A_Ball>().Burning = -0.1f;
                                }
                }
                foreach (GameObject twio in GameObject.FindGameObjectsWithTag("Cow"))
                {
                    if (twio.transform.position.x > this.transform.position.x - 0.3f)
                        if (twio.transform.position.x < this.transform.position.x + 0.3f)
                            if (twio.transform.position.z > this.transform.position.z - 0.3f)
                                if (twio.transform.position.z < this.transform.position.z + 0.3f)
                                {
                                    twio.GetComponent<A_Cow>().Burning = -0.1f;
                                }
                }


                foreach (GameObject twio in GameObject.FindGameObjectsWithTag("Firewall"))
                {
                    // Firewalls use a wider z range (±0.4) than every other tag here, which all
                    // use ±0.3.
                    if (twio.transform.position.x > this.transform.position.x - 0.3f)
                        if (twio.transform.position.x < this.transform.position.x + 0.3f)
                            if (twio.transform.position.z > this.transform.position.z - 0.4f)
                                if (twio.transform.position.z < this.transform.position.z + 0.4f)
                                {
                                    // Firewall and gluer objects have hidingTimer set to 20 on
                                    // every frame they are in range.
                                    twio.GetComponent<A_Firewall>().hidingTimer = 20f;
                                }
                }
                foreach (GameObject twio in GameObject.FindGameObjectsWithTag("Gluer"))
                {
                    if (twio.transform.position.x > this.transform.position.x - 0.3f)
                        if (twio.transform.position.x < this.transform.position.x + 0.3f)
                            if (twio.transform.position.z > this.transform.position.z - 0.3f)
                                if (twio.transform.position.z < this.transform.position.z + 0.3f)
                                {
                                    twio.GetComponent<A_Glue>().hidingTimer = 20f;
                                }
                }


                // Because deltaTime is subtracted only inside the pause check, pausing freezes
                // both the flashes and the lifetime.
                timer -= Time.deltaTime;
                if (timer <= 0)
                    Destroy(this.gameObject);
            }
        }
    }


}
