/*
 * While toggled on, sets the skybox rotation to elapsed game time times RotationPerSecond, an
 * absolute angle rather than a running total.
 */
using UnityEngine;

public class SkyboxRotator : MonoBehaviour {

    private bool _rotate;
    public float RotationPerSecond = 1;

    protected void Update() {
        if (_rotate) {
            RenderSettings.skybox.SetFloat("_Rotation", Time.time * RotationPerSecond);
        }
    }

    public void ToggleSkyboxRotation() {
        _rotate = !_rotate;
    }
}
