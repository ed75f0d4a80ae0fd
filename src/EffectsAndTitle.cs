using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Lists groups of effects, each under its title: one line a title, then one line an effect.
/// </summary>
public class EffectsAndTitle : MonoBehaviour
{
    public UILabel EffectsLabel;

    public void SetEffects(List<EffectNumsAndTitle> effects)
    {
        StringBuilder text = new StringBuilder();
        foreach (EffectNumsAndTitle group in effects)
        {
            text.AppendLine(group.title);
            foreach (EffectAndNum effect in group.effects)
            {
                text.AppendLine(effect.PackEffectString());
            }
        }
        EffectsLabel.text = text.ToString();
    }
}
