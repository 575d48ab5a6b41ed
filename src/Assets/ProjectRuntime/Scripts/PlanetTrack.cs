/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class PlanetTrack : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
