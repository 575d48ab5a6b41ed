/*
 * Controls one gift offer, chosen by whatgift. Each frame it shows the days left in a seven-day
 * window counted from a first-start time in PlayerPrefs, or a clock to midnight on day seven. It
 * hides the offer button once the window ends or the gift's flag is set, and routes the buttons to
 * open, close or buy.
 */
using System;

using UnityEngine;

public class gift : MonoBehaviour {
	public AWE_guiProc_button actionnow,closemyself,buynow;
	public AWE_guiProcText currenttimes;
	public AWE_window mysely;
	public gift.gitfouer whatgift;
	public enum gitfouer{
		gift1,
		gift2,
		gift3,
		gift4,
		gift0
	}
	private int hours;
	private int minets;
	private int seconds;

	private bool closeall;
	void Start () {


	
	}



	void Update () {
		// Before tutorial step 4 the offer button is disabled and nothing else runs.
		if(PlayerPrefs.GetInt("currenttutorial")<4){
			Debug.Log ("_____________ gift 21312312");
			actionnow.Enabled=false;
			return ;
		}
		// The stored start time must parse with Convert.ToDateTime.
		string time1=PlayerPrefs.GetString("userstartgamefirstuser");
		string time2=System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		System.DateTime dt1=System.Convert.ToDateTime(time1);
		System.DateTime dt2=System.Convert.ToDateTime(time2);
		TimeSpan tsstart=new TimeSpan(dt1.Ticks);
		TimeSpan tsend=new TimeSpan(dt2.Ticks);
		double nmin=tsend.Subtract(tsstart).TotalMinutes;

		TimeSpan tssss=dt2-dt1;
		if(tssss.Days<7){
			currenttimes.TextLANG[AWE.LANG]=(7-tssss.Days).ToString()+"天";
			currenttimes.Refreh_Text_Lang();
		}else if(tssss.Days==7){
			// tsend is built from the current time's ticks, so its Hours, Minutes and Seconds are
			// the time of day; for example, at 21:15:30 it shows 02:44:29 left until midnight.
			hours=23-tsend.Hours;
			minets=59-tsend.Minutes;
			seconds=59-tsend.Seconds;
			string minetsd=string.Empty;
			string secondsd=string.Empty;
			string hoursd=string.Empty;
			if(minets<10){
				minetsd="0"+minets.ToString();
			}else{
				minetsd=minets.ToString();
			}
			if(seconds<10){
				secondsd="0"+seconds.ToString();
			}else{
				secondsd=seconds.ToString();
			}
			if(hours<10){
				hoursd="0"+hours.ToString();
			}else{
				hoursd=hours.ToString();
			}
			currenttimes.TextLANG[AWE.LANG]=hoursd+":"+minetsd+":"+secondsd;
			currenttimes.Refreh_Text_Lang();
		}else{
			actionnow.SetVisible(false);
		}

		if(PlayerPrefs.GetInt("gift0")==1 && whatgift==gitfouer.gift0){
			actionnow.SetVisible(false);
		}
		if(PlayerPrefs.GetInt("gift1")==1 && whatgift==gitfouer.gift1){
			actionnow.SetVisible(false);
		}
		if(PlayerPrefs.GetInt("gift2")==1 && whatgift==gitfouer.gift2){
			actionnow.SetVisible(false);
		}
		if(PlayerPrefs.GetInt("gift3")==1 && whatgift==gitfouer.gift3){
			actionnow.SetVisible(false);
		}
		if(PlayerPrefs.GetInt("gift4")==1 && whatgift==gitfouer.gift4){
			actionnow.SetVisible(false);
		}
		if(closemyself.Action){
			mysely.SetVisible(false);
		}
		if(actionnow.Action){
			mysely.SetVisible(true);
		}
		// Buying closes the window and maps gift1 to gift4 onto purchase codes 0 to 3, and gift0
		// onto 4.
		if(buynow.Action){
			mysely.SetVisible(false);
			if(whatgift==gitfouer.gift0){
				RecvAndroidMessage.FuFeiIonf(4);
			}
			if(whatgift==gitfouer.gift1){
				RecvAndroidMessage.FuFeiIonf(0);
			}
			if(whatgift==gitfouer.gift2){
				RecvAndroidMessage.FuFeiIonf(1);
			}
			if(whatgift==gitfouer.gift3){
				RecvAndroidMessage.FuFeiIonf(2);
			}
			if(whatgift==gitfouer.gift4){
				RecvAndroidMessage.FuFeiIonf(3);
			}
		}
	}
}
