/*
 * Each frame while its window is visible, four buttons each add a fixed sum through
 * AWE_trueGlobal.ChangeMoney, and a close button hides the window through link. While the window
 * is hidden, only BaksButton is polled, and it opens the window.
 */
using UnityEngine;

public class Monetiz_Window : MonoBehaviour
{
    public A_menu_map link;
    public AWE_window SelfWindow;
    public AWE_guiProc_button BaksButton;
    public AWE_guiProc_button CloseMonetiz;
    public AWE_guiProc_button[] MonBut;

    private void Awake()
    {
    }

    private void Update()
    {
        if (this.SelfWindow.isVisible)
        {
            if (this.MonBut[0].Action)
                AWE_trueGlobal.ChangeMoney(20000);
            if (this.MonBut[1].Action)
                AWE_trueGlobal.ChangeMoney(80000);
            if (this.MonBut[2].Action)
                AWE_trueGlobal.ChangeMoney(150000);
            if (this.MonBut[3].Action)
                AWE_trueGlobal.ChangeMoney(500000);
            // The money buttons are checked before close, so if both are pressed in the same frame
            // the sum is still credited.
            if (!this.CloseMonetiz.Action)
                return;
            this.link.Show_Monetization(false);
        }
        else
        {
            if (!this.BaksButton.Action)
                return;
            this.link.Show_Monetization(true);
        }
    }
}
