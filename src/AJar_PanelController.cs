using UnityEngine;

/// <summary>
/// One menu panel. Its parent in the transform hierarchy is its menu.
/// </summary>
public class AJar_PanelController : MonoBehaviour {

    /// <summary>
    /// Shows or hides the panel's GameObject.
    /// </summary>
    public bool Enabled {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    /// <summary>
    /// The menu's camera is perspective for 3D and orthographic for 2D.
    /// </summary>
    public void SetParentMenuDimensionals(bool threeDimensional) {
        transform.parent.GetComponent<Camera>().orthographic = !threeDimensional;
    }
}
