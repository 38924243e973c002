/*
 * Drives menu buttons. MenuButton reads the button's click type and does one of three things: it
 * switches which AJar_PanelController is shown, loads a scene by name, or quits the application.
 * Switching panels hides the panels of the related buttons and an optional extra panel first, and
 * then shows this button's own Panel.
 */
using UnityEngine;
using System;


[System.Serializable]
public enum ClickTypes {
    SwitchPanel,
    LoadLevel,
    QuitGame,
    CustomFunction,
}

[System.Serializable]
public enum ViewType {
    TwoDimensional,
    ThreeDimensional,
}

/// <summary>
/// All the information on what happens on Button Controler.
/// </summary>


[System.Serializable]
public enum PanelType {
    PanelEvent,
    UseExternControl,
}

public class AJar_ButtonController : MonoBehaviour {

    public ClickTypes buttonClickType;
    public ViewType viewType;

    public AJar_ButtonController[] RelatedButtons;
    public PanelType panelType;
    public AJar_PanelController Panel;
    public AJar_PanelController panelToDisable;
    public GameObject Data;

    public String SceneName;
    
    /// <summary>
    /// Meant to be called on a click. The SwitchPanel branch hides panels before it shows one, so a
    /// panel that is both a related button's Panel and this button's Panel still ends up enabled.
    /// </summary>
    public void MenuButton() {
        switch (buttonClickType) {
            // CustomFunction has no action in this method.
            case ClickTypes.CustomFunction:
                break;
            case ClickTypes.SwitchPanel:
                // Only under UseExternControl is the target panel told whether its parent menu is
                // three-dimensional (true) or two-dimensional (false).
                if (panelType == PanelType.UseExternControl) {

                    switch (viewType) {
                        case ViewType.TwoDimensional:
                            if (Panel != null) {
                                Panel.SetParentMenuDimensionals(false);
                            }
                            break;
                        case ViewType.ThreeDimensional:
                            if (Panel != null) {
                                Panel.SetParentMenuDimensionals(true);
                            }
                            break;
                    }
                }

                if (SceneryUI.DialogBox != null) {
                    StopAllCoroutines();
                }
                if (RelatedButtons != null) {
                    // Each entry must be non-null, because its Panel is read without a check.
                    foreach (AJar_ButtonController button in RelatedButtons) {
                        if (button.Panel != null) {
                            button.Panel.Enabled = false;
                        }
                    }
                }

                if (panelToDisable != null) {
                    panelToDisable.Enabled = false;
                }

                if (Panel != null) {
                    Panel.Enabled = true;
                }
                
                break;
            case ClickTypes.LoadLevel:
                Application.LoadLevel(SceneName);
                break;
            case ClickTypes.QuitGame:
                Application.Quit();
                break;
        }
    }

    /// <summary>
    /// Does the same hide-then-show step as the SwitchPanel branch, but over a list the caller
    /// gives. The Panel parameter shadows the field, so this button's own Panel is only touched if
    /// it is passed in.
    /// </summary>
    public void SwitchControlButtons(AJar_ButtonController[] ButtonsList, AJar_PanelController Panel) {
        if (ButtonsList != null) {
            foreach (AJar_ButtonController button in ButtonsList) {
                if (button.Panel != null) {
                    button.Panel.Enabled = false;
                }
            }
        }

        if (Panel != null) {
            Panel.Enabled = true;
        }
    }
}
