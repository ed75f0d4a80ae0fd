using UnityEngine;

/// <summary>
/// UIRoot.mViewController: the active UIViewController under the root, or null.
/// </summary>
public static class UIRootViewController
{
    extension(UIRoot root)
    {
        public UIViewController mViewController
        {
            get { return root.GetComponentInChildren<UIViewController>(); }
        }
    }
}
