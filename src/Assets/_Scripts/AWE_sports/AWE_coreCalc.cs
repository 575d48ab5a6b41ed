/*
 * Sets up a match scene and runs its ambient effects. On start it picks an arena, field texture
 * and sky dome from the planet stored in AWE_trueGlobal, then removes PC-only objects. Other
 * scripts request a punch sound through the static Punch_Sound, which leaves a flag and position
 * for Update to consume. FixedUpdate refreshes the score text by game mode and plays a random
 * crowd clip on a timer.
 */
using UnityEngine;
public class AWE_coreCalc : MonoBehaviour {

public GameObject[] StadionChange = new GameObject[4];
public GameObject SkyDom, SkyDomSpace;
public Material SkyDomMat;

public GUIText pointsOut;

//chane planes textures
public Material GrassChange;
public Texture[] PoleTex = new Texture[5];

//sound punches
static bool SoundP = false;
public AudioClip[] PunchSound = new AudioClip[4];
public AudioClip[] Publica = new AudioClip[4];
static Vector3 Where;

//TRON style
public Material TRONstyle;
Vector2 ofsAnimTron;

//play punch sound
public static void Punch_Sound(Vector3 poos)
{
	// If several punches arrive before the next Update, only the latest position is kept and they
	// play as one sound.
	SoundP = true;
	Where = poos;
}

void GenRandomLevel()
{

	//generate stadion arena
	int genLoc = Random.Range(0,3);

	// Integer Random.Range excludes its max, so Earth gets arena 0, 1 or 2, while planet values 1
	// to 3 force arenas 3 to 5.
	if(AWE_trueGlobal.PlanetSelectedInSpace == 1)
		genLoc = 3;
	else if(AWE_trueGlobal.PlanetSelectedInSpace == 2)
		genLoc = 4;
	else if(AWE_trueGlobal.PlanetSelectedInSpace == 3)
		genLoc = 5;

	// All arenas but the chosen one are destroyed, leaving only genLoc's object to activate at the
	// end.
	if(genLoc != 0)
		Destroy(StadionChange[0]);

	if(genLoc != 1)
		Destroy(StadionChange[1]);

	if(genLoc != 2)
		Destroy(StadionChange[2]);

	if(genLoc != 3)
		Destroy(StadionChange[3]);

	if(genLoc != 4)
		Destroy(StadionChange[4]);

	if(genLoc != 5)
		Destroy(StadionChange[5]);

	if(AWE_trueGlobal.PlanetSelectedInSpace == 0)	//earth
	{
		//choose grass/snow textue
		if(Random.Range(0,20) > 17)
			GrassChange.mainTexture = PoleTex[1];	//snow
		else
			GrassChange.mainTexture = PoleTex[0];	//grass

		//sky dem.. change and remove one, bag..
		Destroy(SkyDomSpace);
		
		//assign skydome camera ogject to alignCam script
		Camera.mainCamera.GetComponent<CameraAlign>().SkyDome = SkyDom;

		//generate random skybox
		int skySkin = Random.Range(0,4);
		// Shifts the sky material vertically in quarter steps, for example skySkin 2 gives offset
		// 0.5.
		SkyDomMat.mainTextureOffset = new Vector2(0,skySkin*0.25f);
	}
		else
		if(AWE_trueGlobal.PlanetSelectedInSpace == 1)	//mars
		{
			GrassChange.mainTexture = PoleTex[2];	
			Destroy(SkyDom);
			// Space dome children are pruned per planet: Mars keeps child 0, neon keeps child 1,
			// and the moon keeps neither.
			Destroy(SkyDomSpace.transform.GetChild(1).gameObject);
	
			Camera.mainCamera.GetComponent<CameraAlign>().SkyDome = SkyDomSpace;
			SkyDomMat.mainTextureOffset = new Vector2(0,0);
		}
		else
		if(AWE_trueGlobal.PlanetSelectedInSpace == 2)	//moon
		{
			GrassChange.mainTexture = PoleTex[3];	
			Destroy(SkyDom);
			Destroy(SkyDomSpace.transform.GetChild(0).gameObject);
			Destroy(SkyDomSpace.transform.GetChild(1).gameObject);
	
			Camera.mainCamera.GetComponent<CameraAlign>().SkyDome = SkyDomSpace;
			SkyDomMat.mainTextureOffset = new Vector2(0,0);
		}
		else
		if(AWE_trueGlobal.PlanetSelectedInSpace == 3)	//neon
		{
			GrassChange.mainTexture = PoleTex[4];	
			Destroy(SkyDom);
			Destroy(SkyDomSpace.transform.GetChild(0).gameObject);
	
			Camera.mainCamera.GetComponent<CameraAlign>().SkyDome = SkyDomSpace;
			SkyDomMat.mainTextureOffset = new Vector2(0,0);
		}

	//finally, activate needed arena
	StadionChange[genLoc].SetActive(true);
}


//deactivateObjects on client 
	void Start () 
	{
	GenRandomLevel();


	//destroy objects meant only for PC
		GameObject[] pcOnly = GameObject.FindGameObjectsWithTag("PConly");

		foreach(GameObject pcObject in pcOnly)
			Destroy(pcObject);
  }


	void Update () 
	{
		//play punch sound
		if(SoundP)
		{
			SoundP = false;
			AudioSource.PlayClipAtPoint(PunchSound[Random.Range(0,4)], Where);
		}

		//TRON character fxEffets 
		if(AWE_trueGlobal.PlanetSelectedInSpace == 3)
		{
			ofsAnimTron.x += 0.5f*Time.deltaTime;;
			// Wrapping keeps the offset within 0..1, and at 0.5 per second the scroll repeats
			// every two seconds.
			if(ofsAnimTron.x > 1) ofsAnimTron.x--;
			TRONstyle.mainTextureOffset = ofsAnimTron;
		}

	}

/// <summary>
/// Static, so the countdown is not reset when the scene reloads, and the first clip plays about a
/// second after the first load.
/// </summary>
static float publicActivationTimer = 1;

void FixedUpdate()
{
	//point counters status bar gfx
	if(AWE_trueGlobal.GameModeType == 7)
		pointsOut.text = AWE_trueGlobal.team1_points.ToString();
		else
		if(AWE_trueGlobal.GameModeType == 8)
			pointsOut.text = AWE_trueGlobal.speedPl_count.ToString();
		else pointsOut.text = AWE_trueGlobal.team1_points.ToString() + ":" + AWE_trueGlobal.team2_points.ToString();

		// Time.deltaTime inside FixedUpdate returns the fixed timestep, so this still counts
		// seconds.
		publicActivationTimer -= Time.deltaTime;
		if(publicActivationTimer < 0) {
			publicActivationTimer = 20; //generate every n seconds, random message
			AudioSource.PlayClipAtPoint(Publica[UnityEngine.Random.Range(0,4)],Vector3.zero, .46f);
		}
}
}
