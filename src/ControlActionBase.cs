/// <summary>
/// Holds a scene controller that can be injected, falling back to the shared `SceneControl.mSelf`
/// during Start.
/// </summary>
public class ControlActionBase : ControlBase {
	protected SceneControl m_sSceneControl;
	public ControlActionBase() {}
	public SceneControl SceneControl {
		set {
			m_sSceneControl = value;
		}
	}
	public void Start() {
		base.Start();
		// An instance assigned through the setter before Start is kept; otherwise the global one
		// is used.
		if (m_sSceneControl == null) {
			m_sSceneControl = global::SceneControl.mSelf;
		}
	}
}
