/*
 * The component destroys itself in Awake, so this class never reads the button, label and image
 * references it declares.
 */
using System;
using UnityEngine;

public class InterfaceScale : MonoBehaviour
{
    public AWE_guiProc_button[] buttons;
    public AWE_guiProc_button[] abilityAddButtons;
    public AWE_guiProcText[] labelsAbilAdd;
    public AWE_guiProc_image Selector;
    public AWE_guiProc_button GuardMode;
    public AWE_guiProcText[] labels;

    private void Awake()
    {
        UnityEngine.Object.Destroy(this);
    }
}
