// Stand-in for the EasyMotion2D plug-in's Camera2D: the 2D view's size in scene units; renders nothing.
using UnityEngine;

namespace EasyMotion2D
{
    public class Camera2D : MonoBehaviour
    {
        public float screenWidth = 960f;
        public float screenHeight = 640f;
        public float orthographicSize = 320f;
        public bool clipping;

        // Makes the view orthographic: orthographicSize scene units from its centre to its top.
        public void Apply()
        {
            foreach (Camera cam in GetComponents<Camera>())
            {
                cam.orthographic = true;
                cam.orthographicSize = orthographicSize;
            }
        }

        void Start()
        {
            Apply();
        }
    }
}
