/*
 * Chooses the two resonance tiers that bracket the current resonance level and shows the lower one
 * in Cell0 and the higher one in Cell1. The tier list is read as if sorted by ascending Level and
 * must hold at least two entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipResonateEffectsController : MonoBehaviour {
    public EquipResonateEffectCell Cell0;
    public EquipResonateEffectCell Cell1;

    public void SetResonateEffects(List<LevelAndEffects> effectsMap) {
        int curResonateLevel = EquipResonateController.EquipResonateLevel;
        // Below the first tier, the first two tiers are shown.
        if (curResonateLevel < effectsMap[0].Level) {
            SetEffectCell(new LevelBetween(effectsMap[0], effectsMap[1]));
            return;
        }
        // At or past the last tier, the last two tiers are shown.
        if (curResonateLevel >= effectsMap[effectsMap.Count - 1].Level) {
            SetEffectCell(new LevelBetween(effectsMap[effectsMap.Count - 2], effectsMap[effectsMap.Count - 1]));
            return;
        }
        // Otherwise the adjacent pair around the level is found. With tiers 0, 5 and 10 and level
        // 7, this gives 5 and 10.
        for (int i = 0; i < effectsMap.Count - 1; i++) {
            if (effectsMap[i].Level <= curResonateLevel && effectsMap[i + 1].Level > curResonateLevel) {
                SetEffectCell(new LevelBetween(effectsMap[i], effectsMap[i + 1]));
                return;
            }
        }
    }

    public void SetEffectCell(LevelBetween levelBetween) {
        Cell0.SetResonateInfo(levelBetween.MinEffects.Level, levelBetween.MinEffects.Effects);
        Cell1.SetResonateInfo(levelBetween.MaxEffects.Level, levelBetween.MaxEffects.Effects);
    }

    /// <summary>
    /// Holds the lower and upper tiers passed to SetEffectCell.
    /// </summary>
    public struct LevelBetween {
        public LevelAndEffects MinEffects;
        public LevelAndEffects MaxEffects;
        public LevelBetween(LevelAndEffects min, LevelAndEffects max) {
            MinEffects = min;
            MaxEffects = max;
        }
    }
}
