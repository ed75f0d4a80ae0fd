//----------------------------------------------
//文字信息显示框控制
//----------------------------------------------

public class AutoMessageBox
{		
	public AutoMessageBox()
	{
	}
		
	/// <summary>
	/// Local z position given to the box by the two shorter Show overloads.
	/// </summary>
	public static readonly int DefaultMessageBoxUIDepth = -20;
	public void Show( string message,  string title,  UnityEngine.GameObject parentGO)
	{
		this.Show(message,title,parentGO,null,DefaultMessageBoxUIDepth);
	}

	public void Show( string message,  string title,  UnityEngine.GameObject parentGO,  UnityEngine.GameObject cbgo)
	{
		this.Show(message,title,parentGO,cbgo,DefaultMessageBoxUIDepth);		
	}
	
	/// <summary>
	/// Removes any box already in the scene, loads the prefab from Resources, adds it under
	/// parentGO, sets its local z, fills the title and message along with the fade's keep-visible
	/// interval, and then starts the fade.
	/// </summary>
	public void Show( string message,  string title,  UnityEngine.GameObject parentGO,  UnityEngine.GameObject cbgo, int MBUIDepth)
	{
		UniqueBox();//找出场景中的AutoMessageBox，如果有，则先销毁。
		UnityEngine.GameObject clone = (UnityEngine.GameObject) UnityEngine.Resources.Load( "Prefab/UI/AutoMessageBox", typeof(UnityEngine.GameObject));
		UnityEngine.GameObject cfg_go = NGUITools.AddChild( parentGO, clone );
		UnityEngine .Vector3 vec = cfg_go.transform .localPosition;
		// Only z is replaced, so x and y keep what the prefab gives under the parent; with the
		// default, local z becomes -20.
		vec.z =  MBUIDepth;
		cfg_go.transform .localPosition = vec;
		UIFade duration = cfg_go.GetComponent<UIFade>();
		// The prefab must carry both UIFade and UIAwardBox, since both are used without null
		// checks.
		UIAwardBox ComFirmWindow = cfg_go.GetComponent<UIAwardBox>();		
		ComFirmWindow.PutData2UI(title ,message, duration.m_KeepVisableInterval);
		duration.ShowUI();
	}
	
	private void UniqueBox()
	{
		// FindWithTag returns a single object, so each call destroys at most one tagged box.
		UnityEngine.GameObject box = UnityEngine.GameObject.FindWithTag("AutoMessageBox");
		if(box != null)
		{
			UnityEngine.Object.Destroy (box);
		}
	}
}
