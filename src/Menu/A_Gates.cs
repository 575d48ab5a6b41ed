/*
 * Places a gate at one of two fixed start poses, chosen by game mode and tag. Each frame it slides
 * the gate along z toward Target and plays a grinding clip for every 0.04 units of travel. Other
 * code can request a reset by raising a global per-gate flag; Update then clears the flag and
 * reruns Awake, which snaps the gate back and sets Target to its own z.
 */
using UnityEngine;

public class A_Gates : MonoBehaviour {

    public float Target;
    /// <summary>
    /// The z where the clip last played; travel since then is measured from this value.
    /// </summary>
    private float CrdZ;
    private float delta;
    public AudioClip drrr;

    Transform My;

    void Awake()
    {
        My = transform;
        // Mode 3 puts both gates on the negative x side, one unit apart in z, while other modes
        // put them on opposite x sides. Any tag other than Gate2 gets the Gate1 pose.
        if (AWE_trueGlobal.GameModeType == 3)
        {
            if (tag == "Gate2")
            {
                transform.position = new Vector3(-1.674581f, 0, -0.5f);
                transform.rotation = Quaternion.Euler(270,0,0);
            }
            else
            {
                transform.position = new Vector3(-1.674581f, 0, 0.5f);
            }
        }
        else
        {
            if (tag == "Gate2")
            {
                transform.position = new Vector3(1.674581f, 0, -0.0005658269f);
                transform.rotation = Quaternion.Euler(270, 180, 0);
            }
            else
            {
                transform.position = new Vector3(-1.674581f, 0, 0);
            }
        }
        CrdZ = transform.position.z;
        delta = 0;
        Target = transform.position.z;
    }
	
	// Update is called once per frame
	void Update () {
        if (AWE_trueGlobal.AwakeGates1 == true && tag == "Gate1")
        {
            AWE_trueGlobal.AwakeGates1 = false;
            Awake();
        }
        else if (AWE_trueGlobal.AwakeGates2 == true && tag == "Gate2")
        {
            AWE_trueGlobal.AwakeGates2 = false;
            Awake();
        }

        Vector3 Crd = My.position;
        AWE.Flow(ref Crd.z, Target, 1, 2);
        My.position = Crd;

        // A single frame plays at most one clip: a jump of 0.1 in one frame plays once and moves
        // the reference to the new z.
        delta = Mathf.Abs(CrdZ - transform.position.z);
        if (delta > 0.04f)
        {
            AudioSource.PlayClipAtPoint(drrr, transform.position, 1);
            CrdZ = transform.position.z;
            delta = 0;
        }
	}
}
