/*
 * Gives freemium builds two ability points before loading map data, then flickers the TV tint
 * alpha randomly each frame.
 */
using UnityEngine;

public class A_menu_TV : MonoBehaviour {

    public Material TVcolor;
	
	void Start () {
        if (AWE.Freemium)
        {
            AWE_trueGlobal.OpenedAbilPoints = 2;
            AWE_trueGlobal.CurrentAbilPoints = 2;
        }
        A_menu_map.LOAD();
	}
	void Update () {
        Color goal = new Color(0.207f, 0.335f, 0.445f, Random.Range(0.27f, 0.37f));
        TVcolor.SetColor("_TintColor", goal);
    }
}
