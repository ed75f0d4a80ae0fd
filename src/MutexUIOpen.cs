/*
 * Serializable holder for one GameObject, plus an internal struct pairing a GameObject with a
 * MutexWeight.
 */
using UnityEngine;

[System.Serializable]
public class MutexUIOpen
{
    public GameObject originality;

}
internal struct MutexWidget
{
    public GameObject mMutexObj;
    public MutexWeight mWeight;
    public MutexWidget(GameObject go, MutexWeight weight)
    {
        mMutexObj = go;
        mWeight = weight;
    }
}
