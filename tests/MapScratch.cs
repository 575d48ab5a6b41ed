using UnityEngine;
using Xunit;
public class MapScratch
{
    [Fact]
    public void Dbg()
    {
        Play.Level(2, () => { AWE_trueGlobal.MapMenuMode = 1; AWE_trueGlobal.Money = 3000; });
        var book = Play.Find<AbilsWindow>();
        Play.Click(Play.Find<AbilsPanel>().AbilBtn[0]);
        var b = book.AbilsListButtons[5];
        System.Console.WriteLine("pos " + b.transform.position + " vis " + b.GetComponent<AWE_gui>().Visible + " en " + b.Enabled + " act " + b.gameObject.activeInHierarchy + " rect " + b.guiTexture.GetScreenRect());
        var p = b.transform.position;
        Input.SetPointer(p.x * Screen.width, p.y * Screen.height, true);
        Engine.Frame();
        System.Console.WriteLine("downed " + b.Downed + " ongui " + AWE.Input_OnGui[0]);
        Input.SetPointer(p.x * Screen.width, p.y * Screen.height, false);
        Engine.Frame();
        System.Console.WriteLine("action " + b.Action + " unlock " + book.UI_window_unlockabils.isVisible + " sel " + AbilsWindow.SelectToUnlock + " locked " + AbilsWindow.LockedSelected+ " tips " + book.showtips.isVisible);
        Engine.Frame();
        System.Console.WriteLine("unlock " + book.UI_window_unlockabils.isVisible + " nomoney " + book.UI_window_nomoney.isVisible + " " + AWE_trueGlobal.Money);
        foreach (var l in Engine.LogLines) System.Console.WriteLine("LOG " + l);
        foreach (var e in Engine.Errors) System.Console.WriteLine(e);
    }
}
