/*
 * Pairs a level with its list of effects.
 */
using System.Collections.Generic;

public class LevelAndEffects
{
	public int Level = 0;
	public List<EffectAndNum> Effects = null;

	public LevelAndEffects(int lvl, List<EffectAndNum> effects)
	{
		this.Level = lvl;
		this.Effects = effects;
	}
}
