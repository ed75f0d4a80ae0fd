/// <summary>
/// Callback signatures: one without parameters, one taking an int.
/// </summary>
public delegate void VoidDelegate();

public delegate void ZodiacOnClick(int sceneId);
