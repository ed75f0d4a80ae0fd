/*
 * Loads a named color gradient asset from the Resources "ColorGradient/" folder.
 */
using UnityEngine;

public class ColorGradientAsset : ScriptableObject
{
    public Gradient m_ColorGradient;

    private static readonly string ColorGradientPath = "ColorGradient/";

    public static Gradient GetColorGradient(string gradientName)
    {
        var asset = Resources.Load(ColorGradientPath + gradientName) as ColorGradientAsset;
        // A missing asset logs a warning and returns a new default Gradient instead of null.
        if (asset == null)
        {
            Debug.LogWarning("Not Find " + gradientName + " Color Gradient");
            return new Gradient();
        }
        return asset.m_ColorGradient;
    }
}
