/*
 * While its window is visible, each frame the mute button swaps the global volume between zero and
 * the level kept in AWE.WasSound, and a row of buttons sets the volume in steps of 0.144.
 */
using UnityEngine;

public class INGAME_OPTIONS : MonoBehaviour
{
    public AWE_window MySelf;
    public AWE_guiProc_button _Opt_AA;
    public AWE_guiProc_button _Opt_Mute;
    public AWE_guiProc_button[] Vol;

    private void Start()
    {
    }

    private void Update()
    {
        
        if (!this.MySelf.isVisible)
            return;
        this._Opt_Mute.SetCheced(AWE.Volume != 0f);
        if (this._Opt_Mute.Action)
        {
            if (AWE.Volume == 0f)
            {
                AWE.SetGlobalVolume(AWE.WasSound);
            }
            else
            {
                AWE.WasSound = AWE.Volume;
                AWE.SetGlobalVolume(0.0f);
            }
        }
        for (int index = 0; index < this.Vol.Length; ++index)
        {
            if (this.Vol[index].Downed)
            {
                // The button index picks the level: index 3 gives 0.432, and the loop below then
                // checks buttons 0 to 3. Index 0 gives zero.
                AWE.SetGlobalVolume(0.144f * index);
                this.Vol[index].RemoteAction = false;
                this.Vol[index].SetCheced(false);
            }
        }
        for (int index = 0; index < this.Vol.Length; ++index)
            this.Vol[index].SetCheced(AWE.Volume >= index * 0.144f);
    }
}
