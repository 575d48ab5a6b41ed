/*
 * Flies a bomb along a fixed x/z heading while its fall speeds up by 3 units per second each
 * second. Below ground, it calls A_AbilProc's explosion and area destruction there, then removes
 * itself.
 */
using UnityEngine;

public class A_bomb : MonoBehaviour {
    Vector3 movement = new Vector3(0.848f, -0.1f, -0.5299f) * 1.0f;
    void Start() {
        movement.y = -0.5f;
    }
	void Update () {
        if (!AWE_trueGlobal.Pause) {
            Vector3 step = transform.position;
            step += movement * Time.deltaTime;
            transform.position = step;
            movement.y -= Time.deltaTime * 3;
            if (step.y < 0) {
                Vector3 ekpl = new Vector3(step.x, 0.002f, step.z);
                A_AbilProc.Explosion(ekpl, 0.35f, 40, false, 1);
                A_AbilProc.DestructArea(ekpl, 0.12f, false);
                DestroyImmediate(gameObject);
            }
        }
	}
}
