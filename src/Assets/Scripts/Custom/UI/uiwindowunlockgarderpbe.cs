/*
 * Shows an unlock dialog for one wardrobe item. Other code picks the item through
 * Garderobe_Window's CntryOpen, HatsOpen and EyesOpen and sets isshow. The next Update fills in
 * the title, money and star prices, image and name for the first of those indexes that is not -1,
 * checked in that order. The two buy buttons set uiwindownomoney.currentint to 4, close the window
 * and raise a static flag for other code to read.
 */
using System;

using UnityEngine;

public class uiwindowunlockgarderpbe : MonoBehaviour {
	public AWE_window myself;
	public Garderobe_Window garder;
	public AWE_guiProcText titledes;
	public AWE_guiProcText moneydes;
	public AWE_guiProcText starsdes;

	public AWE_guiProc_image productimage_flags;
	public AWE_guiProcText productname;

	public AWE_guiProc_image product_hiet_syes;

	public AWE_guiProc_button buymoney;
	public AWE_guiProc_button buystars;

	public AWE_guiProc_button close;

	public Texture[] flags; 
	public Texture[] heats; 
	public Texture[] eyes; 

	/// <summary>
	/// Hat names, indexed by HatsOpen like the heats textures.
	/// </summary>
	public  static string[] hietsname=new string[8]{"王冠","大兵","爵士","牛仔","酋长","和平使者","金色阳光","杰西卡"};

	/// <summary>
	/// Eye names, indexed by EyesOpen like the eyes textures.
	/// </summary>
	public static string[] eyesname=new string[13]{"无辜","犀利","绿豆","潜水者","坐标","星战一","星战二","大眼萌","点点","晕眼","蓝影","绿影","红影"};

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Static flags shared with other scripts: isshow asks for a refresh, and the buy flags report
	/// the chosen currency.
	/// </summary>
	public static bool isshow=false;
	public static bool isbuymoney=false;
	public static bool isbuystars=false;


	// Update is called once per frame
	void Update () {
		if(close.Action){
			myself.SetVisible(false);
		}
		if(buymoney.Action){
			uiwindownomoney.currentint=4;
			myself.SetVisible(false);
			isbuymoney=true;
		}
		if(buystars.Action){
			uiwindownomoney.currentint=4;
			myself.SetVisible(false);
			isbuystars=true;
		}

		// isshow is cleared first, so the dialog is filled once per request rather than every
		// frame.
		if(isshow){
			isshow=false;
			if(Garderobe_Window.CntryOpen!=-1){
				Debug.Log("_______________ 1111111111111");
				titledes.TextLANG[AWE.LANG]="解锁队服";
				titledes.Refreh_Text_Lang();
				// Mathf.Abs shows the price as a positive amount whatever sign is stored in the
				// cost tables.
				moneydes.TextLANG[AWE.LANG]=Mathf.Abs(AWE_trueGlobal.FlagsCostPremium_money[Garderobe_Window.CntryOpen]).ToString();
				moneydes.Refreh_Text_Lang();
				starsdes.TextLANG[AWE.LANG]=Mathf.Abs(AWE_trueGlobal.FlagsCostPremium_stars[Garderobe_Window.CntryOpen]).ToString();
				starsdes.Refreh_Text_Lang();
				product_hiet_syes.SetVisible(false);
				productimage_flags.guiTexture.texture=flags[Garderobe_Window.CntryOpen];
				productimage_flags.SetVisible(true);
				productname.TextLANG[AWE.LANG]=AWE_trueGlobal.Countries[Garderobe_Window.CntryOpen];
				productname.Refreh_Text_Lang();
			}else if(Garderobe_Window.HatsOpen!=-1){
				Debug.Log("_______________ 222222222222");
				titledes.TextLANG[AWE.LANG]="解锁头饰";
				titledes.Refreh_Text_Lang();
				moneydes.TextLANG[AWE.LANG]=Mathf.Abs(AWE_trueGlobal.HatsCost[Garderobe_Window.HatsOpen]).ToString();
				moneydes.Refreh_Text_Lang();
				starsdes.TextLANG[AWE.LANG]=Mathf.Abs(AWE_trueGlobal.HatsCost_stars[Garderobe_Window.HatsOpen]).ToString();
				starsdes.Refreh_Text_Lang();
				productimage_flags.SetVisible(false);
				product_hiet_syes.guiTexture.texture=heats[Garderobe_Window.HatsOpen];
				product_hiet_syes.SetVisible(true);
				productname.TextLANG[AWE.LANG]=hietsname[Garderobe_Window.HatsOpen];
				productname.Refreh_Text_Lang();
			}else if(Garderobe_Window.EyesOpen!=-1){
				Debug.Log("_______________ 3333333333333333");
				titledes.TextLANG[AWE.LANG]="解锁眼饰";
				titledes.Refreh_Text_Lang();
				// The eye price tables are read at EyesOpen-1 while the texture and name use
				// EyesOpen; for example, EyesOpen 3 reads cost index 2 and name index 3.
				moneydes.TextLANG[AWE.LANG]=Mathf.Abs(AWE_trueGlobal.EyesCost[Garderobe_Window.EyesOpen-1]).ToString();
				moneydes.Refreh_Text_Lang();
				starsdes.TextLANG[AWE.LANG]=Mathf.Abs(AWE_trueGlobal.EyesCost_stars[Garderobe_Window.EyesOpen-1]).ToString();
				starsdes.Refreh_Text_Lang();
				productimage_flags.SetVisible(false);
				product_hiet_syes.guiTexture.texture=eyes[Garderobe_Window.EyesOpen];
				product_hiet_syes.SetVisible(true);
				productname.TextLANG[AWE.LANG]=eyesname[Garderobe_Window.EyesOpen];
				productname.Refreh_Text_Lang();
			}
		}


	}
}
