/*
 * Sets the scene skybox to the material at the dropdown's selected index and resets its rotation
 * to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkyboxChanger : MonoBehaviour {

    private Dropdown _dropdown;
    public Material[] Skyboxes;

    public void Awake() {
        _dropdown = GetComponent<Dropdown>();
    }

    public void ChangeSkybox() {
        RenderSettings.skybox = Skyboxes[_dropdown.value];
        RenderSettings.skybox.SetFloat("_Rotation", 0);
    }
}
