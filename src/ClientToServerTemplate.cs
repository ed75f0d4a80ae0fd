
/// <summary>
/// command_params arrives as a separate array, so handlers must cope with it being empty.
/// </summary>
public delegate void OnProcessCommand(string command, string[] command_params);

/// <summary>
/// 接收到消息后调用的函数
/// </summary>
/// <param name="msg">接收到的消息</param>
public delegate void OnHandleOneMessage(CNetRecvMsg msg);
