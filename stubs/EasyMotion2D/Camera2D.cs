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

        public void Apply()
        {
        }

        // The view is orthographic: orthographicSize scene units from its centre to its top.
        void LateUpdate()
        {
            foreach (Camera cam in GetComponents<Camera>())
            {
                cam.orthographic = true;
                cam.orthographicSize = orthographicSize;
            }
        }
    }
}
