using System;

using UnityEngine;

public class RecvAndroidMessage : MonoBehaviour {
	public static int[] CurrentSkills = new int[24];
	public static TimeSpan bb;

	public static void saveskills () {
		for (int i = 0; i < CurrentSkills.Length; i++) {
			PlayerPrefs.SetInt("currentskills_" + i, CurrentSkills[i]);
		}
	}

	public static void FuFeiIonf (int id) {
	}

	void Awake () {
		for (int i = 0; i < CurrentSkills.Length; i++) {
			CurrentSkills[i] = PlayerPrefs.GetInt("currentskills_" + i);
		}
	}

	void Update () {
		bb = TimeSpan.FromSeconds(Time.realtimeSinceStartup);
		PlayerPrefs.SetInt("currenthours", bb.Hours);
		PlayerPrefs.SetInt("currentmints", bb.Minutes);
	}
}
