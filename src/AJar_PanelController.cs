using UnityEngine;

public class AJar_PanelController : MonoBehaviour {

    public bool Enabled {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    /// <summary>
    /// The panel's parent is its menu, whose camera is perspective for 3D and orthographic for 2D.
    /// </summary>
    public void SetParentMenuDimensionals(bool threeDimensional) {
        transform.parent.GetComponent<Camera>().orthographic = !threeDimensional;
    }
}
