/*
 * Registers this object as a mutex widget with the root view controller while enabled and
 * unregisters it on disable. It does nothing when the root or its controller is missing.
 */
using UnityEngine;

public class SimpleSingleMutexController : MonoBehaviour
{
    public MutexWeight mMutextWeight;
 
    void OnEnable()
    {
        if (UIRoot.mSelf == null || UIRoot.mSelf.mViewController == null)
            return;
        UIRoot.mSelf.mViewController.RegisterMutexWidget(this.gameObject, mMutextWeight);
    }

	void OnDisable()
	{
        if (UIRoot.mSelf == null || UIRoot.mSelf.mViewController == null)
            return;
		UIRoot.mSelf.mViewController.UnRegisterMutexWidget(this.gameObject);
	}
}
