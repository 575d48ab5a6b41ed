/*
 * Plays an impact sound and one camera shake on spawn, then sinks 0.02 units per second until y
 * reaches -0.0763.
 */
using UnityEngine;

public class A_carter : MonoBehaviour {
    public AudioClip meteorBeng;
	void Start () {
        AudioSource.PlayClipAtPoint(meteorBeng, transform.position);
        AWE.CamShakeOnce(20);
    }
	void Update () {
        if (AWE_trueGlobal.Pause) return;
        Vector3 pos = transform.position;
        pos.y -= Time.deltaTime * 0.02f;
        transform.position = pos;
        if (pos.y <= -0.0763f)
            DestroyImmediate(gameObject);
	}
}
