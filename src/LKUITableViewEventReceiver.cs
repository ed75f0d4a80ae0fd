/*
 * Forwards press and drag events from this object to an LKUITableView, looked up in the parents
 * when not assigned; Start disables the receiver if no table view or collider exists.
 */
using UnityEngine;

/// <summary>
/// cell的接受事件
/// </summary>
public class LKUITableViewEventReceiver : MonoBehaviour
{
	public LKUITableView tableView;

	// Use this for initialization
	void Start ()
	{
		if (tableView == null)
			tableView = NGUITools.FindInParents<LKUITableView>(gameObject);
		if (tableView == null || collider == null)
			enabled = false;
	}

	void OnPress (bool isPress)
	{
		if (enabled && gameObject.active)
			tableView.Press (isPress, gameObject);
	}

	void OnDrag (Vector2 delta)
	{
		if (enabled && gameObject.active)
			tableView.Drag (delta, gameObject);
	}
}
