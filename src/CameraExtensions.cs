/*
 * Computes the world area an orthographic camera shows, centred on the camera, with zero depth.
 */
using UnityEngine;

public static class CameraExtensions {

    public static Bounds OrthographicBounds(this Camera camera) {
        // Uses the full screen's aspect: orthographicSize 5 on a 1920x1080 screen gives a box 17.8
        // wide and 10 high.
        float screenAspect = (float)Screen.width / (float)Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        Bounds bounds = new Bounds(
            camera.transform.position,
            new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
        return bounds;
    }

}
