/*
 * Grows a block at its spot and, for 7 seconds, displaces any player, FAN or ball closer than a
 * range tied to its scale, then shrinks it away. hidingTimer counts unpaused time. size drives
 * both localScale and the push range, and it must reach 0 before the object is destroyed.
 */
using UnityEngine;

public class A_block : MonoBehaviour {
    public float hidingTimer;
	void Update () {
        if (!AWE_trueGlobal.Pause) {
            hidingTimer += Time.deltaTime;
            if (hidingTimer < 7) {
                // The comparison stops calling AWE.Fade once size is exactly 14.
                if (size != 14) {
                    AWE.Fade(ref size, 14, 100);
                    transform.localScale = new Vector3(size, size, size);
                }
                // The push range scales with size; at the full 14 it is 0.196.
                float range = 0.014f * size;
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("team1")) {
                    // The distance is measured in 3D, but the push below changes only x and z.
                    float dist = AWE.FindDistance3D(transform.position, g.transform.position);

                    if (dist < range) {
                        // The object is moved by the overlap. For example, range 0.196 and dist
                        // 0.1 give a shift of 0.096 in XZ, along the direction from
                        // AWE.GetAngle2D.
                        float mag = (range - dist);
                        float Ang = AWE.GetAngle2D(transform.position.x, transform.position.z, g.transform.position.x, g.transform.position.z);
                        g.transform.position += new Vector3(-AWE.RADsin(Ang) * mag, 0, -AWE.RADcos(Ang) * mag);
                    }
                }
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("team2")) {
                    float dist = AWE.FindDistance3D(transform.position, g.transform.position);
                    if (dist < range) {
                        float mag = (range - dist);
                        float Ang = AWE.GetAngle2D(transform.position.x, transform.position.z, g.transform.position.x, g.transform.position.z);
                        g.transform.position += new Vector3(-AWE.RADsin(Ang) * mag, 0, -AWE.RADcos(Ang) * mag);
                    }
                }
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("FAN1")) {
                    float dist = AWE.FindDistance3D(transform.position, g.transform.position);
                    if (dist < range) {
                        float mag = (range - dist);
                        float Ang = AWE.GetAngle2D(transform.position.x, transform.position.z, g.transform.position.x, g.transform.position.z);
                        g.transform.position += new Vector3(-AWE.RADsin(Ang) * mag, 0, -AWE.RADcos(Ang) * mag);
                    }
                }
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("FAN2")) {
                    float dist = AWE.FindDistance3D(transform.position, g.transform.position);
                    if (dist < range) {
                        float mag = (range - dist);
                        float Ang = AWE.GetAngle2D(transform.position.x, transform.position.z, g.transform.position.x, g.transform.position.z);
                        g.transform.position += new Vector3(-AWE.RADsin(Ang) * mag, 0, -AWE.RADcos(Ang) * mag);
                    }
                }
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("Ball")) {
                    float dist = AWE.FindDistance3D(transform.position, g.transform.position);
                    if (dist < range) {
                        float mag = (range - dist);
                        float Ang = AWE.GetAngle2D(transform.position.x, transform.position.z, g.transform.position.x, g.transform.position.z);
                        g.transform.position += new Vector3(-AWE.RADsin(Ang) * mag, 0, -AWE.RADcos(Ang) * mag);
                        // Balls inside the range also have every Dir component passed to AWE.Flow
                        // with a goal of 0.
                        AWE.Flow(ref g.GetComponent<A_Ball>().Dir.x, 0, 2, 3);
                        AWE.Flow(ref g.GetComponent<A_Ball>().Dir.z, 0, 2, 3);
                        AWE.Flow(ref g.GetComponent<A_Ball>().Dir.y, 0, 2, 3);
                    }
                }
                } else {
                // After 7 seconds, size goes toward 0, and the object is destroyed only when size
                // reads exactly 0.
                AWE.Fade(ref size, 0, 100);
                transform.localScale = new Vector3(size, size, size);
                if (size == 0) {
                    Destroy(gameObject);
                }
            }
        }
    }
    private float size =1;
    void Start() {
        size = 1;
    }
}
