/*
 * Part of a message-handling class that holds an array of single-message handler delegates.
 */
using UnityEngine;

public partial class CClientHandleMessage : ILogicHandleMessage
{
    private ILogicHandleMessage.OnHandleOneMessage[] m_HandleMap;
}
