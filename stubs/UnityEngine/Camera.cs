// Stand-in for the Unity engine's Camera, Screen and Ray: an orthographic camera's settings on a fixed landscape phone screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;

        /// <summary>The first enabled camera tagged MainCamera in the loaded scenes.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.isActiveAndEnabled && go.CompareTag("MainCamera")) return cam;
                }
                return null;
            }
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public struct Ray
    {
    }
}
