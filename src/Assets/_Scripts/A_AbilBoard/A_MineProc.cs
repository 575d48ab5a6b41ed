/*
 * Acts as a ground mine. When spawned it plays a beep and snaps to a fixed height. While the game
 * is unpaused it blinks its first child as a light, and on each frame it scans several tagged
 * groups of objects for anything inside a small box around it. On the first frame that finds one,
 * it calls A_AbilProc.Explosion at its own position and destroys itself.
 */
using UnityEngine;

public class A_MineProc : MonoBehaviour
{
    /// <summary>
    /// Freqlight counts down to the next flash and FreqStoplight counts down to the end of the
    /// current flash; both are reset in Start with the same values.
    /// </summary>
    float Freqlight = 0;
    float FreqStoplight = 0.2f;
    public AudioClip Beep;

	void Start ()
	{
		Freqlight=0;
		FreqStoplight=0.2f;
	    Vector3 pos = transform.position;
	    // The height is fixed no matter where the mine was spawned, so the box checks below are
	    // measured against a known y.
	    pos.y = 0.01192564f;
	    transform.position = pos;
        

        AudioSource.PlayClipAtPoint(Beep , transform.position);
	}
	
	// Update is called once per frame
	void Update () {

        if (!AWE_trueGlobal.Pause)
        {


            Freqlight -= Time.deltaTime;
            FreqStoplight -= Time.deltaTime;

            // Starting from 0, this fires on the first frame and shows the light for 0.07 s.
            // Example: at t≈0.07 the light goes off and FreqStoplight becomes 1.2; at t≈1.07 this
            // branch fires again and cuts FreqStoplight back to 0.07 before it can run out. The
            // result is a 0.07 s flash about once per second.
            if (Freqlight < 0)
            {
                Freqlight = 1;
                FreqStoplight = 0.07f;
                transform.GetChild(0).gameObject.SetActive(true);

            }

            if (FreqStoplight < 0)
            {
                FreqStoplight = 1.2f;
                transform.GetChild(0).gameObject.SetActive(false);
                gameObject.SetActive(true);
            }



            // col only ever changes from false to true, so each group below can only add a hit.
            bool col = false;

            foreach (GameObject sc in GameObject.FindGameObjectsWithTag("team1"))
            {
                // Each bound is strict: an object exactly 0.12 away on x or z, or at y = 0.1, does
                // not set off the mine.
                if (sc.transform.position.x > transform.position.x - 0.12f)
                    if (sc.transform.position.x < transform.position.x + 0.12f)
                        if (sc.transform.position.z > transform.position.z - 0.12f)
                            if (sc.transform.position.z < transform.position.z + 0.12f)
                                if (sc.transform.position.y < 0.1f)
                                    col = true;
            }

            // team2 is only scanned if team1 found nothing, because one hit is enough.
            if (!col)
            {

                foreach (GameObject sc in GameObject.FindGameObjectsWithTag("team2"))
                {
                    if (sc.transform.position.x > transform.position.x - 0.12f)
                        if (sc.transform.position.x < transform.position.x + 0.12f)
                            if (sc.transform.position.z > transform.position.z - 0.12f)
                                if (sc.transform.position.z < transform.position.z + 0.12f)
                                    if (sc.transform.position.y < 0.1f)
                                        col = true;
                }
            }

            // FAN1 is scanned whether or not col is already set; since col only becomes true, the
            // outcome is the same.
            foreach (GameObject sc in GameObject.FindGameObjectsWithTag("FAN1"))
            {
                if (sc.transform.position.x > transform.position.x - 0.12f)
                    if (sc.transform.position.x < transform.position.x + 0.12f)
                        if (sc.transform.position.z > transform.position.z - 0.12f)
                            if (sc.transform.position.z < transform.position.z + 0.12f)
                                if (sc.transform.position.y < 0.1f)
                                    col = true;
            }

            if (!col)
            {

                foreach (GameObject sc in GameObject.FindGameObjectsWithTag("FAN2"))
                {
                    if (sc.transform.position.x > transform.position.x - 0.12f)
                        if (sc.transform.position.x < transform.position.x + 0.12f)
                            if (sc.transform.position.z > transform.position.z - 0.12f)
                                if (sc.transform.position.z < transform.position.z + 0.12f)
                                    if (sc.transform.position.y < 0.1f)
                                        col = true;
                }
            }

            if (!col)
            {
                foreach (GameObject sc in GameObject.FindGameObjectsWithTag("Ball"))
                {
                    // Balls use a smaller box than the other groups: ±0.07 on x and z and y below
                    // 0.04.
                    if (sc.transform.position.x > transform.position.x - 0.07f)
                        if (sc.transform.position.x < transform.position.x + 0.07f)
                            if (sc.transform.position.z > transform.position.z - 0.07f)
                                if (sc.transform.position.z < transform.position.z + 0.07f)
                                    if (sc.transform.position.y < 0.04f)
                                        col = true;
                }
            }

            if (!col)
            {
                foreach (GameObject sc in GameObject.FindGameObjectsWithTag("Cow"))
                {
                    // Cows use a box that is wider on x (±0.14) than on z (±0.1), with a higher y
                    // limit of 0.15.
                    if (sc.transform.position.x > transform.position.x - 0.14f)
                        if (sc.transform.position.x < transform.position.x + 0.14f)
                            if (sc.transform.position.z > transform.position.z - 0.1f)
                                if (sc.transform.position.z < transform.position.z + 0.1f)
                                    if (sc.transform.position.y < 0.15f)
                                        col = true;
                }
            }



            // Destroy takes effect at the end of the frame, so the explosion is requested first,
            // at the mine's current position.
            if (col)
            {
                A_AbilProc.Explosion(transform.position, 0.2f, 180, false, 0);
                Destroy(gameObject);
            }
        }
	}
}
