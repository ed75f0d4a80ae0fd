/*
 * Sets up the attached Camera2D on Awake for a 960-unit-wide virtual screen whose height follows
 * the device aspect ratio. It also records the global UI scale, positions the camera, and then
 * calls Apply once every field is set.
 */
using UnityEngine;
using EasyMotion2D;

public class CameraSetting : MonoBehaviour
{
	/// <summary>
	/// 全局UI与960X640屏幕的缩小比例
	/// </summary>
	public static float m_UIScale;

    public bool setCameraCentrePosition = true;

	void Awake()
	{
		// The scale is the real width over 960, so a 1920-pixel-wide screen gives 2.
		m_UIScale = Screen.width / 960.0f;

		Camera2D cam = gameObject.GetComponent<Camera2D>();
        
		float width = Screen.width;
		float height = Screen.height;
		cam.screenWidth = 960;
		// The height is always 960 times the short side over the long side, so a 1136x640
		// landscape screen gives about 540.8.
		if (width > height)
			cam.screenHeight = 960.0f * Screen.height / Screen.width;
		else
			cam.screenHeight = 960.0f * Screen.width / Screen.height;

		// Clipping is only switched on in player builds, never inside the editor.
		if (!Application.isEditor)
			cam.clipping = true;

		InitPosition(cam);

		cam.Apply();
	}


    private void InitPosition(Camera2D camera2D)
    {
        if (setCameraCentrePosition)
        {
            // 相机位置移到屏幕中央
            Vector3 setCamera = camera2D.transform.position;
            // Centres the camera on the virtual screen, for example at (480, 270) when the height
            // is 540.
            setCamera.x = camera2D.screenWidth / 2f;
            setCamera.y = camera2D.screenHeight / 2f;
            camera2D.transform.position = setCamera;
        }
        else
        {
            Vector3 setCamera = camera2D.transform.position;
            // Only y moves, by half the difference from a 640 height, so a 540.8 height gives
            // -49.6 and x keeps its scene value.
            setCamera.y = (camera2D.screenHeight - 640) * 0.5f;
            camera2D.transform.position = setCamera;
        }
    }
}
