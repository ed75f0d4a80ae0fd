/*
 * Draws an on-screen joystick and six skill buttons in the 2D camera's space, using immediate-mode
 * GL after the camera renders. Start clones one base material per graphic and loads each texture
 * through the bundle manager by its index in ResStringArray. It also bakes each graphic's
 * placement into a TRS matrix built from CalcLayoutPos. Joystick components later set
 * mTouchPosition and mUpdateJoyStick, which Update turns into a rotation of the piece matrix;
 * other callers toggle buttons, cooldowns and the press effect through the public setters.
 * OnPostRender reads this state every frame, and OnDestroy releases every bundle listed in
 * ResStringArray.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class DrawStick : MonoBehaviour {
	private Matrix4x4 mainMatrix;
	private Matrix4x4 mainPiece;
	private Camera2D mCamera;
	private Material mMainJoy;
	private Material mMainTick;
	private Material mMainPiece;
	private Vector3 mMainPos;
	private Material mAttack;
	private Material mAttackLight;
    private Material mAttackBorder;
	private Material mMatPressEffect;
    private bool mShowPressEffect = false;
    private float mStoCX,mStoCY;
	
	private Material mCoolDown;
	
	public Color ButtonColor = new Color(1f,1f,1f,0.75f);
	public Color JoystickColor = new Color(1f,1f,1f,1f);
	public List<AlignMode> AlignModeList = new List<AlignMode>();

    /// <summary>
    /// SkillCount is a static readonly field, so it is already 6 when these instance arrays are
    /// sized, even though it is declared further down.
    /// </summary>
    private Material[] mMatButtons = new Material[SkillCount];
	private Matrix4x4[] mBtnMatrixArray = new Matrix4x4[SkillCount];


    private Material[] mBackButtons = new Material[SkillCount];
	/// <summary>
	/// Each entry is an index into ResStringArray (valid range 0 to 9) that Start reads for that
	/// slot's back-button texture, so values must be set before Start runs; the default zeros give
	/// every slot entry 0.
	/// </summary>
	public int[] mBackBtnTexIndexs = new int[SkillCount];
    private Vector3 mAttackPos = Vector3.zero;
    private Matrix4x4 mAttackMatrix = Matrix4x4.identity;
    private Matrix4x4 mAttackBorderMatrix = Matrix4x4.identity;
	/// <summary>
	/// SetPressEffect rebuilds this matrix centered on the attack button with a uniform scale.
	/// </summary>
	private Matrix4x4 mPressEfectPos = Matrix4x4.identity;
    public Color mEffectColor = Color.white;
    public Vector3 SkillStickScale = Vector3.one;
    public Vector3 CommonStickScale = Vector3.one;
	public static readonly string ResDirectory = "Assets/Resources/Textures/UI/Joystick/";
	public static readonly string[] ResStringArray = new string[]{
			ResDirectory + "left.png",
		 	ResDirectory + "leftbutton.png",
			ResDirectory + "piece.png",
			ResDirectory + "rightsmallbutton_bk.png",
			ResDirectory + "fight.png",
			ResDirectory + "bigbutton_light.png",
			ResDirectory + "bigbutton_outside.png",
			ResDirectory + "cooldown.tga",
			ResDirectory + "quanzi.png",
            ResDirectory + "smallbutton_outside_new.png"
		};
	private static readonly int SkillCount = 6;
	
	/// <summary>
	/// A negative value means no cooldown overlay is drawn for that slot; Start fills the array
	/// with -1.
	/// </summary>
	private float[] mCoolDownPercentArray = new float[SkillCount];
	
	/// <summary>
	/// Defaults to false, so no skill button is drawn until SetEnable turns it on.
	/// </summary>
	private bool[] mEnable = new bool[SkillCount];
	private Quaternion mQuatDefault = Quaternion.identity;

	void Start () {
		mCamera = gameObject.GetComponent<Camera2D>();
        // These ratios convert pixel offsets into camera units for ScreenToView; mCamera must be
        // fetched first because it supplies the camera size.
        mStoCX = mCamera.screenWidth / Screen.width;
        mStoCY = mCamera.screenHeight / Screen.height;
		Material matTemp = Resources.Load ("Material/BattleMap") as Material;
		mMainJoy = new Material(matTemp);
		mMainJoy.mainTexture = GetTexture(ResStringArray[0]);
	
		mMainTick = new Material(matTemp);
		mMainTick.mainTexture = GetTexture(ResStringArray[1]);

        mMainPiece = new Material(matTemp);
        mMainPiece.mainTexture = GetTexture(ResStringArray[2]);

		// Places the joystick center 91 + 20 = 111 units in from the left and bottom edges.
		mMainPos = CalcLayoutPos(LayoutType.Layout_bottom_left, 91, 91, 20, 20);
        // Forward +Z with up -Y is a half turn about Z, and every quad below is drawn with this
        // rotation.
        mQuatDefault.SetLookRotation(new Vector3(0, 0, 1), new Vector3(0, -1, 0));
        mainMatrix.SetTRS(mMainPos, mQuatDefault, CommonStickScale);
        mainPiece.SetTRS(mMainPos, mQuatDefault, CommonStickScale);
		for(int i = 0; i < SkillCount; i++)
		{
			mMatButtons[i] = new Material(matTemp);
		}
		SetAttackButton(0, GetTexture(ResStringArray[8]));
		SetAttackButton(1, GetTexture(ResStringArray[8]));
		SetAttackButton(2, GetTexture(ResStringArray[8]));
		SetAttackButton(3, GetTexture(ResStringArray[8]));
		SetAttackButton(4, GetTexture(ResStringArray[8]));
		SetAttackButton(5, GetTexture(ResStringArray[8]));
		
		// AlignModeList needs at least six entries. Each button's center lies CustomWidth/2 +
		// LayoutOffsetX in from the right edge; for example, a width of 90 and an offset of 20 put
		// it at screenWidth/2 - 65.
		Vector3 pos = CalcLayoutPos(LayoutType.Layout_bottom_right, (AlignModeList[0].CustomWidth / 2), (AlignModeList[0].CustomHeight / 2), 
			AlignModeList[0].LayoutOffsetX, AlignModeList[0].LayoutOffsetY);
		mBtnMatrixArray[0].SetTRS(pos, mQuatDefault, SkillStickScale);
		pos = CalcLayoutPos(LayoutType.Layout_bottom_right, (AlignModeList[1].CustomWidth / 2), (AlignModeList[1].CustomHeight / 2), 
			AlignModeList[1].LayoutOffsetX, AlignModeList[1].LayoutOffsetY);
		mBtnMatrixArray[1].SetTRS(pos, mQuatDefault, SkillStickScale);
		pos = CalcLayoutPos(LayoutType.Layout_bottom_right, (AlignModeList[2].CustomWidth / 2), (AlignModeList[2].CustomHeight / 2), 
			AlignModeList[2].LayoutOffsetX, AlignModeList[2].LayoutOffsetY);
		mBtnMatrixArray[2].SetTRS(pos, mQuatDefault, SkillStickScale);
		pos = CalcLayoutPos(LayoutType.Layout_bottom_right, (AlignModeList[3].CustomWidth / 2), (AlignModeList[3].CustomHeight / 2), 
			AlignModeList[3].LayoutOffsetX, AlignModeList[3].LayoutOffsetY);
		mBtnMatrixArray[3].SetTRS(pos, mQuatDefault, SkillStickScale);
		pos = CalcLayoutPos(LayoutType.Layout_bottom_right, (AlignModeList[4].CustomWidth / 2), (AlignModeList[4].CustomHeight / 2), 
			AlignModeList[4].LayoutOffsetX, AlignModeList[4].LayoutOffsetY);
		mBtnMatrixArray[4].SetTRS(pos, mQuatDefault, SkillStickScale);
		pos = CalcLayoutPos(LayoutType.Layout_bottom_right, (AlignModeList[5].CustomWidth / 2), (AlignModeList[5].CustomHeight / 2), 
			AlignModeList[5].LayoutOffsetX, AlignModeList[5].LayoutOffsetY);
		mBtnMatrixArray[5].SetTRS(pos, mQuatDefault, SkillStickScale);
		for(int i = 0; i < SkillCount; i++)
		{
			mBackButtons[i] = new Material(matTemp);
			mBackButtons[i].mainTexture = GetTexture(ResStringArray[mBackBtnTexIndexs[i]]);
		}
		
		mAttack = new Material(matTemp);
		mAttack.mainTexture = GetTexture(ResStringArray[4]);
        // The attack button sits 68 units in from the right edge and 72 units up, while its border
        // at 68 and 68 sits 4 units lower.
        mAttackPos = CalcLayoutPos(LayoutType.Layout_bottom_right, 64,64, 4, 8);
        mAttackMatrix.SetTRS(mAttackPos, mQuatDefault, CommonStickScale);
		
		mAttackLight = new Material(matTemp);
		mAttackLight.mainTexture = GetTexture(ResStringArray[5]);

        mAttackBorder = new Material(matTemp);
        mAttackBorder.mainTexture = GetTexture(ResStringArray[6]);
        pos = CalcLayoutPos(LayoutType.Layout_bottom_right, 64, 64, 4, 4);
        mAttackBorderMatrix.SetTRS(pos, mQuatDefault, CommonStickScale);
		
		Material tempMat = Resources.Load("Material/CoolDown") as Material;
		mCoolDown = new Material(tempMat);
        mCoolDown.mainTexture = GetTexture(ResStringArray[7]);
		// The instance was cloned from the loaded asset, which keeps its own copy of the
		// properties, so the source material can be unloaded here.
		Resources.UnloadAsset(tempMat);
		
		mMatPressEffect = new Material(matTemp);
		mMatPressEffect.mainTexture = GetTexture(ResStringArray[8]);
		Resources.UnloadAsset(matTemp);
		
		for(int i = 0; i < mCoolDownPercentArray.Length; i++)
		{
			mCoolDownPercentArray[i] = -1f;
		}
	}
	
	/// <summary>
	/// Every path in ResStringArray is destroyed through the bundle manager, including bundles
	/// whose textures are still assigned to these materials.
	/// </summary>
	void OnDestroy()
	{
		foreach(string res in ResStringArray)
		{
			Client.Instance.BundleManager.DestroyBundle(res, true);
		}
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// idx must be 0 to 5; a null texture makes DrawTexture skip that slot.
	/// </summary>
	public void SetAttackButton(int idx, Texture2D texture)
	{
		mMatButtons[idx].mainTexture = texture;
	}
	/// <summary>
	/// Calls are ignored while this component is disabled. The value goes straight to the cooldown
	/// shader's _CullOff, and a negative value hides the overlay.
	/// </summary>
	public void SetCoolDown(int idx, float percent)
	{
		if(this.enabled)
			mCoolDownPercentArray[idx] = percent;
	}
	public void SetEnable(int idx, bool enable)
	{
		mEnable[idx] = enable;
	}

	/// <summary>
	/// This flag gates the whole joystick group, including the attack button; JoystickBase sets it
	/// from OnEnable and OnDisable.
	/// </summary>
	public void SetJoystickEnable(bool enable)
	{
		mMainJoyEnable = enable;
	}
	
	/// <summary>
	/// Scale and alpha are applied only when show is true; hiding leaves the last values in place.
	/// </summary>
	public void SetPressEffect( bool show, float scale, float alpha )
	{
        mShowPressEffect = show;
        if (show)
        {
            mEffectColor.a = alpha;
            mPressEfectPos.SetTRS(mAttackPos, mQuatDefault, new Vector3(scale, scale, 1.0f));

        }
	}

    /// <summary>
    /// x and y are offsets from the bottom-right corner, with a fixed half-size of 45 in place of
    /// the AlignMode size; for example, x = 20 gives a center at screenWidth/2 - 65.
    /// </summary>
    public void UpdateSkillButtonPos(int index, int x, int y)
    {
        Vector3 pos = CalcLayoutPos(LayoutType.Layout_bottom_right, 45, 45, x, y);
        mBtnMatrixArray[index].SetTRS(pos, mQuatDefault, SkillStickScale);
    }
	
	/// <summary>
	/// Returns null when the loaded object is not a Texture2D, and any material given that null is
	/// never drawn.
	/// </summary>
	private Texture2D GetTexture(string resName)
	{
		object o = Client.Instance.BundleManager.LoadBundleResource(resName, string.Empty, true, typeof(Object));
		return o as Texture2D;
	}
	
	/// <summary>
	/// point is half the graphic's size and off is the margin, so their sum is the distance from
	/// the anchored corner to the center, in camera space with its origin at the screen center.
	/// Example: on a 960x640 camera, bottom_left with 91 + 20 gives (-369, -209). Any other layout
	/// type returns the origin.
	/// </summary>
	private Vector3 CalcLayoutPos(LayoutType type, int pointx, int pointy, int offx, int offy)
	{
		Vector3 ret = Vector2.zero;
		int posX = pointx + offx;
		int posY = pointy + offy;
		switch(type)
		{
		case LayoutType.Layout_bottom_left:
			ret.x = -mCamera.screenWidth / 2f + posX;
			ret.y = -mCamera.screenHeight / 2f + posY;
			break;
		case LayoutType.Layout_bottom_right:
			ret.x = mCamera.screenWidth / 2f - posX;
			ret.y = -mCamera.screenHeight / 2f + posY;
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// Reads the translation column of the button's TRS matrix, which is its center in camera
	/// space.
	/// </summary>
	public Vector3 GetSkillPosRelativeToCamera2D(int skillIdx)
	{
		return new Vector3(mBtnMatrixArray[skillIdx].m03, mBtnMatrixArray[skillIdx].m13, mBtnMatrixArray[skillIdx].m23);
	}


	/// <summary>
	/// Draw order sets what is painted on top: base, piece, then tick over the piece. The press
	/// effect is drawn under the attack button, and the light and border go over it. In the skill
	/// loop each button is followed by its cooldown overlay, and the second loop lays every back
	/// button over all of them.
	/// </summary>
	void OnPostRender()
	{
        GL.PushMatrix();
        if (mMainJoyEnable)
        {
            DrawTexture(mMainJoy, mainMatrix,JoystickColor);
            DrawTexture(mMainPiece, mainPiece,JoystickColor);
            DrawTexture(mMainTick, mainMatrix,JoystickColor);
            if (mShowPressEffect)
            {
                DrawTexture(mMatPressEffect, mPressEfectPos, mEffectColor);
            }
            DrawTexture(mAttack, mAttackMatrix,ButtonColor);
            if (mShowPressEffect)
            {
                DrawTexture(mAttackLight, mAttackMatrix, ButtonColor);
            }
            DrawTexture(mAttackBorder, mAttackBorderMatrix, ButtonColor);
        }
        
		for(int i = 0; i < SkillCount; i++)
		{
			if(mEnable[i])
			{
				DrawTexture(mMatButtons[i], mBtnMatrixArray[i],ButtonColor);
				if(mCoolDownPercentArray[i] >= 0f)
				{
					// One material is shared by all slots, so its value is set just before each
					// draw; the SetPass inside DrawTexture then picks up the new value.
					mCoolDown.SetFloat("_CullOff", mCoolDownPercentArray[i]);
					DrawTexture(mCoolDown, mBtnMatrixArray[i],ButtonColor);
				}
			}
		}
		
		for(int i = 0; i < SkillCount; i++)
		{
			if(mEnable[i])
				DrawTexture(mBackButtons[i], mBtnMatrixArray[i],ButtonColor);
		}
		GL.PopMatrix();
	}
	
	/// <summary>
	/// Converts pixel coordinates into camera units measured from the screen center. Screen.width/2
	/// is integer division, so a width of 1921 gives 960.
	/// </summary>
	private Vector3 ScreenToView(Vector3 pos)
	{
		Vector3 tempPos = Vector3.zero;
		tempPos.x = pos.x - Screen.width/2;
		tempPos.y = (pos.y - Screen.height/2);
		tempPos.x *= mStoCX;
		tempPos.y *= mStoCY;
		return tempPos;
	}
	private Vector3 ScreenToView(Vector2 pos)
	{
		Vector3 tempPos = Vector3.zero;
		tempPos.x = pos.x - Screen.width/2;
		tempPos.y = (pos.y - Screen.height/2);
		tempPos.x *= mStoCX;
		tempPos.y *= mStoCY;
		return tempPos;
	}
	
    public bool mUpdateJoyStick = false;
	private bool mMainJoyEnable = false;
    public Vector2 mTouchPosition;
	/// <summary>
	/// The vector runs from the touch toward the joystick center and becomes the piece's up axis.
	/// Position and scale stay fixed, and while the flag is false the piece keeps its last
	/// rotation.
	/// </summary>
	void Update () 
	{
        if (mUpdateJoyStick)
        {
            Quaternion quat = Quaternion.identity;
            Vector3 pos = ScreenToView(mTouchPosition);
            pos.x = mMainPos.x - pos.x;
            pos.y = mMainPos.y - pos.y;
            quat.SetLookRotation(new Vector3(0, 0, 1), pos);
            mainPiece.SetTRS(mMainPos, quat, CommonStickScale);
        }
	}
	
	/// <summary>
	/// Draws a quad matching the texture's pixel size, centered on the matrix origin; for example,
	/// a 128-pixel texture spans -64 to 64. LoadIdentity resets each quad, and the caller's
	/// Push/PopMatrix brackets the whole pass.
	/// </summary>
	private void DrawTexture(Material m, Matrix4x4 mat, Color c)
	{
		if(m.mainTexture == null)
			return;
		
		m.SetPass(0);
		float width = m.mainTexture.width / 2;
		float height = m.mainTexture.height / 2;
		GL.LoadIdentity();
		GL.MultMatrix(mat);
		GL.Begin(GL.QUADS);
		GL.Color(c);
		GL.Vertex3(-width, -height, 0);
		GL.TexCoord2(0,1);
		GL.Vertex3(width,-height, 0);
		GL.TexCoord2(0,0);
		GL.Vertex3(width, height, 0);
		GL.TexCoord2(1,0);
		GL.Vertex3(-width, height, 0);
		GL.TexCoord2(1,1);
		GL.End();
	}

}
