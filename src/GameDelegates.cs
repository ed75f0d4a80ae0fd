/// <summary>
/// Declares void callback signatures; FunDelegate, RoleChooseCallback and ToolTipButtonCallback
/// take one argument, and the other four take none.
/// </summary>
public delegate void FunDelegate(int i);

public delegate void InitAvatarFinish();

public delegate void PlatformFriendRefreshed();

public delegate void RoleChooseCallback(RoleListNode node);

public delegate void ScreenEffectTrigger();

public delegate void TextTipsCallback();

public delegate void ToolTipButtonCallback(CItemProto item);
