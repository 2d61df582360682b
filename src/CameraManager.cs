/*
 * Every frame, picks the largest whole pixel scale at which the reference resolution fits the
 * window. It then letterboxes the main camera to that scaled area and sets the orthographic size
 * from the camera's pixel height.
 */
using UnityEngine;

public class CameraManager : BehaviourSingleton<CameraManager> {
    public int Scale;
    public Vector2 ReferenceResolution;

    private Vector2 _previousAspectRatioVariance;

    private void Update() {
        SetPixelScale();
        SetCameraRect();
        AdjustCameraSize();
    }

    private void SetPixelScale() { 
		// For example, a 1920x1080 window with a 320x180 reference gives min(6, 6) = 6, and the
		// result is always held between 1 and 7.
		Scale = Mathf.Clamp(Mathf.Min(Mathf.FloorToInt(Screen.width / ReferenceResolution.x), Mathf.FloorToInt(Screen.height / ReferenceResolution.y)), 1, 7);
    }

    private void SetCameraRect() {
        Vector2 aspectRatioVariance = new Vector2((ReferenceResolution.x * Scale) / Screen.width, (ReferenceResolution.y * Scale) / Screen.height);
        if(aspectRatioVariance != _previousAspectRatioVariance) {
            if(aspectRatioVariance.x < 1 || aspectRatioVariance.y < 1) {
                Camera.main.rect = new Rect((1 - aspectRatioVariance.x) / 2, (1 - aspectRatioVariance.y) / 2, aspectRatioVariance.x, aspectRatioVariance.y);
            }else {
                Camera.main.rect = new Rect(0, 0, 1, 1);
            }
            Screen.SetResolution(Screen.width, Screen.height, Screen.fullScreen);
            _previousAspectRatioVariance = aspectRatioVariance;
        }
    }

    private void AdjustCameraSize() {
        Camera.main.orthographicSize = (float)Camera.main.pixelHeight / (Scale * 32) * 0.5f;
    }
}
