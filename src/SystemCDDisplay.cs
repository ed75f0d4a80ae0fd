/*
 * Drives a cooldown wipe by setting _CullOff on the texture material each frame, in the editor as
 * well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SystemCDDisplay : MonoBehaviour {
    public UITexture texture;
    public int cd_group_type;

    void OnEnable()
    {
        // Falls back to a UITexture on this object.
        if (texture == null) texture = GetComponent<UITexture>();
        SetProgress(1.0f);
    }

    void SetProgress(float a)
    {
        texture.material.SetFloat("_CullOff", a);
    }

    void Update()
    {
        if (Client.SysCDGroup != null)
        {
            TimeWaterCup cup = Client.SysCDGroup.GetWaterCup(cd_group_type);
            if (cup != null)
            {
                if (cup.NowML > 0)
                {
                    // Fraction of the cooldown elapsed. For example, 30 left of 120 gives 0.75; an
                    // empty cup gives 1.
                    SetProgress(1.0f - (float)(cup.NowML / cup.GetFullML()));
                }
                else
                {
                    SetProgress(1.0f);
                }
            }
        }
    }
}
