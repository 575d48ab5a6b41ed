/*
 * Destroys its GameObject once at least half a second has passed and its particle system has no
 * live particles left.
 */
using UnityEngine;

public class AutoDestroyPFX : MonoBehaviour {
	
	float waitSecond = 0.5f;
	
	void Start () {
		waitSecond = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		if (waitSecond >= 0) {
			waitSecond -= Time.deltaTime;
		}
		
		if (particleSystem != null && particleSystem.particleCount == 0 && waitSecond < 0) {
			Destroy(gameObject);	
		}
	}
}
