/*
 * Renders the avatar's child 2D camera into a new render texture and shows it on a UI texture,
 * through a material built from the shader named in shaderName.
 */
using UnityEngine;

public class ChangeAvatar : RoleAvatar
{
	public string shaderName = "Unlit/Transparent Colored";

	private EasyMotion2D.Camera2D m_Cam2D;

	private Camera m_Cam;

	private RenderTexture mRt;

	private Material mt;

	public void PlayerAnimation(ref UITexture tex, int posX, int posY, float zoom = 1f)
	{
		m_Cam2D = base.transform.GetComponentInChildren<EasyMotion2D.Camera2D>();
		m_Cam = base.transform.GetComponentInChildren<Camera>();
		EasyMotion2D.SpriteRenderer componentInChildren = base.transform.GetComponentInChildren<EasyMotion2D.SpriteRenderer>();
		if (componentInChildren != null)
		{
			componentInChildren.scaleFactor = zoom;
			// The camera sits at this avatar's local position shifted by posX and posY. For
			// example, an avatar at (10, 0) with posX 5 puts the camera at x 15.
			Vector3 localPosition = base.transform.localPosition;
			localPosition.x += posX;
			localPosition.y += posY;
			m_Cam2D.transform.localPosition = localPosition;
		}
		// The texture is sized to the Camera2D screen, with no depth buffer.
		mRt = new RenderTexture((int)m_Cam2D.screenWidth, (int)m_Cam2D.screenHeight, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
		if (mRt != null)
		{
			mRt.hideFlags = HideFlags.DontSave;
			m_Cam.targetTexture = mRt;
			m_Cam.enabled = true;
			Shader shader = Shader.Find(shaderName);
			mt = new Material(shader);
			mt.mainTexture = mRt;
			tex.material = mt;
			tex.material.mainTexture = mRt;
			tex.MakePixelPerfect();
		}
		ClearParticleFloor();
	}
}
