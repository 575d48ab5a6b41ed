/*
 * Runs a prize wheel drawn with immediate-mode GUI. Start loads slot weights from XmlMgr and lays
 * out the rects. Each OnGUI call refreshes the online-time and spins-left labels and draws the
 * pointer rotated by angless; on a start click it picks a slot, sets a target angle inside that
 * slot's range and winds angless up to it. Once the pointer passes the target, the band the angle
 * falls in decides the prize, and a result banner stays up while showtimes counts down.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotatableGuiItem : MonoBehaviour {	
	public	enum AlignmentScreenpoint{
		TopLeft,
		TopMiddle,
		TopRight,
		LeftMiddle,
		RightMiddle,
		BottomLeft,
		BottomMiddle,
		BottomRight,
		Middle	
	}
	
	public Vector2 size = new Vector2( 256, 256 );
	public Vector2 relativePosition = new Vector2( 0, 0 );
	
	public AlignmentScreenpoint ScreenpointToAlign = AlignmentScreenpoint.Middle;

	private float[] mArea;
	public Texture2D texturepoint;
	public Texture2D texturestart;
	public float angless;
	public Rect rect,startrect,pointrect,lablerect,lablerects;
	private Vector2 pivot;
	private float mInitSpeed;
	private Vector2 pos = new Vector2( 0, 0 );
	
	void Start( ) {
		mArea = XmlMgr.GetInstance().GetProbabilityAll();
		UpdateSettings( );
	}
	
	private void UpdateSettings( ) {
		Vector2 offset = new Vector2( 0f, 0f );
		switch( ScreenpointToAlign ) {
		case AlignmentScreenpoint.Middle:
			offset = new Vector2( Screen.width/ 2, Screen.height / 2 );
			break;
		case AlignmentScreenpoint.TopLeft:
			offset = new Vector2( 0f, 0f );
			break;
		case AlignmentScreenpoint.TopMiddle:
			offset = new Vector2( Screen.width / 2, 0f );
			break;
		case AlignmentScreenpoint.TopRight:
			offset = new Vector2( Screen.width, 0f );
			break;
		case AlignmentScreenpoint.LeftMiddle:
			offset = new Vector2( 0f, Screen.height / 2 );
			break;
		case AlignmentScreenpoint.RightMiddle:
			offset = new Vector2( Screen.width, Screen.height / 2 );
			break;
		case AlignmentScreenpoint.BottomLeft:
			offset = new Vector2( 0f, Screen.height );
			break;
		case AlignmentScreenpoint.BottomMiddle:
			offset = new Vector2( Screen.width / 2, Screen.height );
			break;
		case AlignmentScreenpoint.BottomRight:
			offset = new Vector2( Screen.width, Screen.height );
			break;
		default:
			break;
		}
		pos = offset + relativePosition;
		// All sizes scale with Screen.height, so the layout keeps its proportions across
		// resolutions; rect is the wheel area and its centre is the rotation pivot.
		rect = new Rect( pos.x - Screen.height*0.32f, pos.y - Screen.height*0.35f, Screen.height*0.7f, Screen.height * 0.7f );
		startrect=new Rect( pos.x - Screen.height*0.06f, pos.y - Screen.height*0.09f, Screen.height*0.2f, Screen.height * 0.2f );
		pointrect = new Rect( pos.x - Screen.height*0.015f, pos.y - Screen.height*0.02f, Screen.height * 0.1f,Screen.height * 0.3f);
		pivot = new Vector2( rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f );

		lablerect=new Rect(pos.x - Screen.width*0.08f, pos.y,Screen.width,Screen.height);
		lablerects=new Rect(pos.x - Screen.width*0.08f, pos.y,Screen.width,Screen.height);
	}
	/// <summary>
	/// Static, so every instance shares one spinning flag.
	/// </summary>
	public static bool turnstart=false;
	public AwardsData data;
	public string huodeshangpin;
	float angle;
	public int showtimes;

	public AWE_guiProc_image turnbg;
	public AWE_guiProcText turndes;
	public AWE_guiProc_image[] turntime;
	public AWE_guiProcText showtime;
	public AWE_guiProcText showtimesxx;
	public AWE_guiProc_button []callbutton;
	private string hoursdes=string.Empty;
	private string minesdes=string.Empty;
	private string secondsdes=string.Empty;
	void OnGUI () {
		turntime[0].SetVisible(true);
		// Each marker beyond the first appears only once its PlayerPrefs flag equals 1.
		turntime[1].SetVisible(PlayerPrefs.GetInt("time1ok")==1);
		turntime[2].SetVisible(PlayerPrefs.GetInt("time2ok")==1);
		turntime[3].SetVisible(PlayerPrefs.GetInt("time3ok")==1);
		turntime[4].SetVisible(PlayerPrefs.GetInt("time4ok")==1);

		// Pads to two digits, so 7 becomes "07".
		if(PlayerPrefs.GetInt("currenthours")<10){
			hoursdes="0"+PlayerPrefs.GetInt("currenthours").ToString();
		}else{
			hoursdes=PlayerPrefs.GetInt("currenthours").ToString();
		}

		if(PlayerPrefs.GetInt("currentmints")<10){
			minesdes="0"+PlayerPrefs.GetInt("currentmints").ToString();
		}else{
			minesdes=PlayerPrefs.GetInt("currentmints").ToString();
		}

		if(RecvAndroidMessage.bb.Seconds<10){
			secondsdes="0"+RecvAndroidMessage.bb.Seconds.ToString();
		}else{
			secondsdes=RecvAndroidMessage.bb.Seconds.ToString();
		}
		showtime.TextLANG[AWE.LANG]="在线"+hoursdes+":"+minesdes+":"+secondsdes;
		showtime.Refreh_Text_Lang();

		showtimesxx.TextLANG[AWE.LANG]="可抽奖次数"+PlayerPrefs.GetInt("turntimes")+"次";
		showtimesxx.Refreh_Text_Lang();
		// In the editor the layout is rebuilt on every call so that screen resizes show at once.
		if(Application.isEditor){
			UpdateSettings( );
		}
		// The matrix is restored right after the pointer is drawn so the rotation affects nothing
		// drawn later.
		Matrix4x4	SaveMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot( angless, pivot );
		GUI.DrawTexture(pointrect,texturepoint );
		GUI.matrix = SaveMatrix;
		GUI.backgroundColor=Color.clear;
		// Clicks during a spin are ignored because turnstart is still true.
		if(GUI.Button(startrect,texturestart)&&turnstart==false)
		{
			if(PlayerPrefs.GetInt("turntimes")<1){
				showtimes=80;
				turndes.TextLANG[AWE.LANG]="没有抽奖机会";
				turndes.Refreh_Text_Lang();
				return;
			}
			// The 1-based slot from RandomController is also the key into XmlMgr's table.
			int top=RandomController.GetInstance().GetRanking(mArea);
			Debug.Log ("____________top="+top);
			data=XmlMgr.GetInstance().GetTopInfo(top);
			angle=UnityEngine.Random.Range(data.min,data.max);
			// Starting 1080 degrees behind the target makes the pointer spin three full turns
			// before it stops; for example, angle -20 starts angless at -1100.
			angless=-1080+angle;
			turnstart=true;

			PlayerPrefs.SetInt("turntimes",PlayerPrefs.GetInt("turntimes")-1);
			Debug.Log("获得："+data.name+"________ angle="+angle);
		}
		if(turnstart)
		{
			// The step is applied per OnGUI call and drops from 4 to 3 once angless passes -360,
			// so the spin slows near its end.
			if(angless<=angle)
			{
				if(angless<-1380){
					angless+=6;
				}else if(angless<-360){
					angless+=4;
				}else if(angless<angle+50){
					angless+=3;
				}else if(angless<angle+5){
					angless+=0.5f;
				}
			}
			else
			{
				// The spin chance was already taken at click time. The bands below leave 2-degree
				// gaps, so the prize depends only on the drawn angle; for example, -20 falls in
				// the 0 to -44 band and gives one spin back.
				turnstart = false;
				showtimes=100;
				turndes.TextLANG[AWE.LANG]=data.name;
				turndes.Refreh_Text_Lang();
				if(angle<0 && angle>-44){
					PlayerPrefs.SetInt("turntimes",PlayerPrefs.GetInt("turntimes")+1);
				}else if(angle<-46 && angle>-89){
					AWE_trueGlobal.ChangeMoney(10000);
				}else if(angle<-91 && angle>-134){
					AWE_trueGlobal.ProfileOpenedAbilities[16]=true;
					A_menu_map.SAVE();
					PlayerPrefs.SetInt("currentskills_16",PlayerPrefs.GetInt("currentskills_16")+10);
					RecvAndroidMessage.CurrentSkills[16]+=10;
				}else if(angle<-136 && angle>-179){
					AWE_trueGlobal.ChangeMoneyStars(100);
				}else if(angle<44 && angle>0){
					AWE_trueGlobal.ChangeMoney(100000);
				}else if(angle<89 && angle>46){
					AWE_trueGlobal.ChangeMoneyStars(5);
				}else if(angle<134 && angle>91){
				}else if(angle<179 && angle>136){
					AWE_trueGlobal.FlagStoreFreemium[25]=true;
					AWE_trueGlobal.CountrySelectedTeam1=25;
					A_menu_map.SAVE();
				}
			}
		}
		// showtimes counts OnGUI calls, not seconds: it is set to 100 after a prize and 80 after
		// the no-spins message.
		if(showtimes>0){
			showtimes--;
			turnbg.SetVisible(true);
			turndes.SetVisible(true);
		}else{
			turnbg.SetVisible(false);
			turndes.SetVisible(false);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	
}
