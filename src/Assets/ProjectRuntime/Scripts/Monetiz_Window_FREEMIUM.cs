/*
 * Runs the shop window for in-game currency, star and unlock purchases. Button presses in Update
 * ask ProfileManager for a product number. When a purchase succeeds, the static Purchase callback
 * passes it to PurchaseProduct, which grants the goods and sets finishBuy. The next Update sees
 * finishBuy, hides the window and clears the flag.
 */
using HeroCraft.SDK;
using System.Collections.Generic;
using UnityEngine;

public class Monetiz_Window_FREEMIUM : MonoBehaviour
{
    
	public A_menu_map	link;
	public AWE_window	SelfWindow;
	public AWE_guiProc_button	BaksButton;
	
	public AWE_guiProc_button	CloseMonetiz;
	public AWE_guiProc_button[]	MonBut;
	
	public GUIText label_AdsRem;
	public GUIText label_InlAbi;
	
	public Material Normal;
	public Material Buyed;
	
	public AWE_guiProcText[] Sales;
	/// <summary>
	/// Index 0–4 of each table matches products 1–5 (coins) and 6–10 (stars).
	/// </summary>
	public static int[] purchaseMoneyCount = new int[] { 13000, 50000, 88000, 150000, 320000 };
    public static int[] purchaseStarsCount = new int[] { 300, 1100, 2800, 5800, 12000 };

    /// <summary>
    /// Shared by all instances; it is only read and cleared in Update.
    /// </summary>
    public static bool finishBuy = false;
	public static void Purchase(int priduct, ProfileManager.PurchaseStates state, Dictionary<string, string> dataPare)
	{				
		Debug.Log("*****PurchaseDelegate*****");		
		switch (state)
		{
		case ProfileManager.PurchaseStates.Succeeded:
			PurchaseProduct(priduct);
			break;
		}		
	}	
	/// <summary>
	/// The product number is first shifted to a zero-based index: for example, product 7 becomes 6,
	/// so the player gets purchaseStarsCount[1] = 1100 stars.
	/// </summary>
	public static void PurchaseProduct(int product)
	{		
		int i;
		product--;
		Debug.Log("PurchaseProduct: " + product);
        for (i = 0; i < 5; i++)
        {
            if (i == product)
            {
                AWE_trueGlobal.ChangeMoney(purchaseMoneyCount[i]);
            }
        }
        // Subtracting the table length (5) maps indices 5–9 onto star entries 0–4.
        for (i = 5; i < 10; i++)
        {
            if (i == product)
            {
                AWE_trueGlobal.ChangeMoneyStars(purchaseStarsCount[i - purchaseStarsCount.Length]);
            }
        }
		// Index 11 is product 12: it opens all 24 abilities and saves each one as a flag under
		// "Abil" plus its index.
		if (product == 11)
		{
			for (i = 0; i < 24; i++)
			{
				AWE_trueGlobal.ProfileOpenedAbilities[i] = true;
			}
			for (i = 0; i < 24; i++)
			{
				if (AWE_trueGlobal.ProfileOpenedAbilities[i])
				{
					AWE.SAVE_int("Abil" + i.ToString(),1);
				}
				else
				{
					AWE.SAVE_int("Abil" + i.ToString(),0);
				}
			}
		}		
		// Every product from 1 to 12 falls in this range, so any of them turns off ads and saves
		// "RemAds".
		if (product < 12)
		{
			AWE_trueGlobal.AdsRemoved = true;
			if (AWE_trueGlobal.AdsRemoved)
			{
				AWE.SAVE_int("RemAds", 1);
			}
			else
			{
				AWE.SAVE_int("RemAds", 0);
			}
		}
        finishBuy = true;
	}
	private void Awake()
	{
		
		// On screens taller than 640 pixels, each sale text is moved by 0.01 of its percent
		// offset.
		if (Screen.height > 640)
		{
			for (int i = 0; i < Sales.Length; i++)
			{
				Sales[i].YPercentOffset += 0.010f;
			}
		}
	}
	private void Start()
	{
		// Without freemium options, the ad-removal button and its label are hidden, and the
		// ability-unlock button and its label are aligned to 0.
		if (MonBut[10] != null && !AWE_trueGlobal.FreemiumOptions)
		{
			MonBut[10].SetVisible(false);
			label_AdsRem.GetComponent<AWE_guiProcText>().SetVisible(false);
			
			MonBut[11].alignHorizontal = 0.00f;
			label_InlAbi.GetComponent<AWE_guiProcText>().alignHorizontal = 0.00f;
		}
	}
	private void Update()
	{
		if (finishBuy)
		{
			SelfWindow.SetVisible(false);
			finishBuy = false;
		}
		if (SelfWindow.isVisible)
		{
			// The unlock offer counts as bought only when all 24 abilities are open.
			bool boughtAll = true;
			for (int i = 0; i < 24; ++i)
			{
				if (!AWE_trueGlobal.ProfileOpenedAbilities[i])
				{
					boughtAll = false;
				}
			}
			if (AWE_trueGlobal.AdsRemoved == false)
			{
				label_AdsRem.material =	Normal;
			}
			else
			{
				label_AdsRem.material =	Buyed;
			}
			if (!boughtAll)
			{
				label_InlAbi.material =	Normal;
			}
			else
			{
				label_InlAbi.material =	Buyed;
			}
			// Coin buttons 4, 5, 6, 7 and 9 ask for products 5 down to 1; star buttons 0–3 and 8
			// ask for products 10 down to 6.
			if(MonBut[4].Action)
			{
				ProfileManager.purchaseProduct(5, null);
			}
			if(MonBut[5].Action)
			{				
				ProfileManager.purchaseProduct(4, null);
			}
			if(MonBut[6].Action)
			{					
				ProfileManager.purchaseProduct(3, null);
			}
			if(MonBut[7].Action)
			{				
				ProfileManager.purchaseProduct(2, null);
			}
			if(MonBut[9].Action)
			{				
				ProfileManager.purchaseProduct(1, null);
			}
            if (MonBut[0].Action)
            {
                ProfileManager.purchaseProduct(10, null);
            }
            if (MonBut[1].Action)
            {
                ProfileManager.purchaseProduct(9, null);
            }
            if (MonBut[2].Action)
            {
                ProfileManager.purchaseProduct(8, null);
            }
            if (MonBut[3].Action)
            {
                ProfileManager.purchaseProduct(7, null);
            }
            if (MonBut[8].Action)
            {
                ProfileManager.purchaseProduct(6, null);
            }
			// The ad-removal and unlock buttons request nothing once their goods are already
			// owned.
			if(MonBut[10].Action && !AWE_trueGlobal.AdsRemoved)
			{
				ProfileManager.purchaseProduct(11, null);
			}
			if(MonBut[11].Action && !boughtAll)
			{				
				ProfileManager.purchaseProduct(12, null);
			}
			if(CloseMonetiz.Action)
			{
				if(link != null)
				{
					link.Show_Monetization(false);
				}
				else
				{
					SelfWindow.SetVisible(false);
				}
			}
		}
		else
		{
			// While the window is hidden, the coin button opens it through link, but only when
			// AWE.CanBuyForReal is set.
			if (BaksButton != null)
			{											
				if (AWE.CanBuyForReal && BaksButton.Action)
				{
					link.Show_Monetization(true);
				}
			}
		}
	}
}
