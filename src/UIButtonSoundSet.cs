/*
 * At start, loads the clip under Music/ui named by the text for ID and gives it to the sibling
 * UIButtonSound. A missing clip or component changes nothing.
 */
using UnityEngine;

public class UIButtonSoundSet : MonoBehaviour
{
    public int ID = 0;
    void Start()
    {
        string name = string.Format("Music/ui/{0}", CDataMgr.GetText(ID));
        AudioClip clip = Resources.Load(name) as AudioClip;
        if (clip != null)
        {
            UIButtonSound sound = GetComponent<UIButtonSound>();
            if (sound != null)
            {
                sound.audioClip = clip;
            }
        }
    }
}
