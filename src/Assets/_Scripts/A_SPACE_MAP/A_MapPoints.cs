/*
 * Drives the level-select map. In map mode 0, Awake sets up 60 level points named A_Levelpoint0 to
 * A_Levelpoint59: it picks the selected point and its planet and sets each point's texture and
 * enabled state from AWE_trueGlobal.LevelsGRID. In any other mode it hides all MapPoint buttons
 * and removes itself. On each Update it hides every point while any listed window is open.
 * Otherwise it shows the points above y = 0.1, tints the target point, and turns the selected
 * planet toward it.
 */
using UnityEngine;

public class A_MapPoints : MonoBehaviour
{
    public AWE_window STORE_WIN;
    public AWE_window GARDER_WIN;
    public AWE_window ACHIVE_WIN;
    public AWE_window ABIL_WIN;
    public AWE_window CONFIRM_WIN;
    public AWE_window MONTEZ_WIN;
    public AWE_window MONTEZ_WIN_FREEMIUM;
    public AWE_window NotAllAbilsUsedWin;
    public AWE_window showmission;

    public GameObject[] Planets = new GameObject[4];
 
    public Texture[] states = new Texture[10];
    /// <summary>
    /// This shared half-transparent gray is the default tint for every visible point.
    /// </summary>
    static Color DesCol = new Color(0.5f,0.5f,0.5f,0.5f);
 

    private float RotPlanet = 0; private float RotPlanetRAD = 0;

    /// <summary>
    /// PointSelected and targObj are static, so they keep their values across instances and scene
    /// loads.
    /// </summary>
    public static int PointSelected = 0;

    public static GameObject targObj = null;

    /// <summary>
    /// A value of -1 means nothing is pending. Any other value is a level index that Update handles
    /// once, by giving that point states[1] and making it the target, and then clears.
    /// </summary>
    public static int UpdatePoints = -1;

    public AWE_window giftwindows0;
    public AWE_window giftwindows1;
    public AWE_window giftwindows2;
    public AWE_window giftwindows3;
    public AWE_window giftwindows4;

    public AWE_window activity_windows_show;

    void Awake()
    {
       if(AWE_trueGlobal.MapMenuMode ==0)
       {	
           for (int i = 0; i < 60; i++)
           {
            
               GameObject sc = GameObject.Find("A_Levelpoint" + i);

               // LevelsGRID values 0 and 5 leave a point disabled. Because the loop keeps going,
               // PointSelected ends up as the highest index with any other value. If no such index
               // exists, neither it nor PlanetSelectedInSpace is changed here.
               if (AWE_trueGlobal.LevelsGRID[i] != 0 && AWE_trueGlobal.LevelsGRID[i]!=5)
               {
                    PointSelected = i;
                  
                   AWE_trueGlobal.PlanetSelectedInSpace=0;
                   // Planet index by level: 0 to 29 gives 0, 30 to 39 gives 1, 40 to 49 gives 2,
                   // and 50 to 59 gives 3. For example, i = 42 gives 2.
                   if(i>=30)
                   {
                       AWE_trueGlobal.PlanetSelectedInSpace=1;
                   }
                   
                   if (i >= 40)
                   {
                       AWE_trueGlobal.PlanetSelectedInSpace=2;
                   }
                   
                   if (i >= 50)
                   {
                       AWE_trueGlobal.PlanetSelectedInSpace=3;
                   }


               }
               sc.transform.GetChild(1).gameObject.SetActive(false);

               // Each LevelsGRID value must be a valid index into states, which is ten entries
               // long as declared.
               sc.transform.GetChild(0).guiTexture.texture = states[AWE_trueGlobal.LevelsGRID[i] ];
               sc.transform.GetChild(0).GetComponent<AWE_guiProc_button>().Enabled = (AWE_trueGlobal.LevelsGRID[i] != 0 && AWE_trueGlobal.LevelsGRID[i] != 5);

              
               

               #region buttonActivate

                   // Points start hidden; Update decides each frame which of them become visible.
                   sc.transform.GetChild(0).GetComponent<AWE_guiProc_button>().SelfUpdateEveryFrame = true;
                   sc.transform.GetChild(0).GetComponent<AWE_guiProc_button>().AttachedToObject = sc;
                   
                   
                   sc.transform.GetChild(0).GetComponent<AWE_gui>().SetVisible(false);
                  
               #endregion
           }
       
           targObj = GameObject.Find("A_Levelpoint" + PointSelected);
    
       }
       else
       {
    
           // The counter i below is incremented but never read.
           GameObject[] mapPoints = GameObject.FindGameObjectsWithTag("MapPoint");
           int i=0;
           foreach(GameObject sc in mapPoints)
           {
               sc.transform.GetChild(0).GetComponent<AWE_gui>().SetVisible(false);
               sc.transform.GetChild(0).GetComponent<AWE_guiProc_button>().SelfUpdateEveryFrame = false;
               sc.transform.GetChild(0).GetComponent<AWE_guiProc_button>().AttachedToObject = sc;
               
               sc.transform.GetChild(1).gameObject.SetActive(false);    
               i++;
           }

           // This removes this object, so in this mode this component's Update never drives the
           // map.
           Destroy(gameObject);
       }
    }

    void Update()
    {
        if (UpdatePoints!=-1)
        {
            GameObject sc = GameObject.Find("A_Levelpoint" +UpdatePoints);

            sc.transform.GetChild(0).guiTexture.texture = states[1];
            targObj = sc;



            UpdatePoints=-1;
        }

        // While any of these windows is open, every map point is hidden so that no point button
        // shows alongside the window.
        if (activity_windows_show.isVisible || giftwindows4.isVisible || giftwindows3.isVisible || giftwindows2.isVisible || giftwindows0.isVisible || giftwindows1.isVisible || showmission.isVisible || MONTEZ_WIN_FREEMIUM.isVisible || MONTEZ_WIN.isVisible || STORE_WIN.isVisible || ACHIVE_WIN.isVisible || ABIL_WIN.isVisible || CONFIRM_WIN.isVisible || GARDER_WIN.isVisible || NotAllAbilsUsedWin.isVisible)
        {
            GameObject[] mapPoints = GameObject.FindGameObjectsWithTag("MapPoint");

            foreach (GameObject sc in mapPoints)
            {
                sc.transform.GetChild(0).GetComponent<AWE_gui>().SetVisible(false);
            }
        }
        else
        {



            GameObject sc = GameObject.Find("A_Levelpoint" + PointSelected);
            sc.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor.r = 0.5f;

            sc.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor.b = 0.5f;

            bool visible = false;

            // A point is shown only while its world y is at least 0.1. Each visible point gets the
            // gray DesCol, which also replaces the red and blue values just set on the selected
            // point.
            for (int i = 0; i < 60; i++)
            {

                GameObject scs = GameObject.Find("A_Levelpoint" + i);
                visible = (scs.transform.position.y >= 0.1f);

                scs.transform.GetChild(0).GetComponent<AWE_guiProc_button>().SetVisible(visible);
                if (visible)
                    scs.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor = DesCol;
            }


            // ang is the angle from the origin to the target's local (x, y). RotPlanetRAD is
            // passed by ref to AWE.AngularFlow_RAD together with ang, and keeps its value between
            // frames.
            float ang = AWE.GetAngle2D(0, 0, targObj.transform.localPosition.x, targObj.transform.localPosition.y);

            // This tint is applied after the loop, so the target keeps the blue color instead of
            // DesCol.
            targObj.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor.r = 0.3f;
            targObj.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor.g = 0.5f;
            targObj.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor.b = 0.8f;
            AWE.AngularFlow_RAD(ref RotPlanetRAD, ang, 1, 2);

            // d is the target's distance from the local z axis, so ang2 is the target's angle
            // measured in the plane that contains that axis and the point.
            float d = AWE.FindDistance2D(new Vector2(targObj.transform.localPosition.x, targObj.transform.localPosition.y), new Vector2(0, 0));
            float ang2 = AWE.GetAngle2D(0, 0, d, targObj.transform.localPosition.z);
            AWE.AngularFlow_RAD(ref XRotPlanetRAD, ang2, 1, 2);

            // Converts radians to degrees; for example, π/2 gives 90.
            RotPlanet = (RotPlanetRAD / AWE.PI * 180);

            XRotPlanet = (XRotPlanetRAD / AWE.PI * 180);


            // PlanetSelectedInSpace must be between 0 and 3 to index Planets. At the starting
            // XRotPlanet of -90, the x term is 0. A RotPlanet of 90 gives a z angle of 270.
            Planets[AWE_trueGlobal.PlanetSelectedInSpace].transform.rotation = Quaternion.Euler(XRotPlanet + 90, 0, RotPlanet + 180);


        }

    }


    /// <summary>
    /// -1.570796 is -π/2 radians, so it matches the -90 degrees stored in XRotPlanet.
    /// </summary>
    private float XRotPlanet = -90; private float XRotPlanetRAD = -1.570796f;
}
