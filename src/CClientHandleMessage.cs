using Renvoro.Logic;
using Renvoro.Logic.Proto.Login;
using Renvoro.Logic.Proto.Client;
using Renvoro.Logic.Proto.Home;
using Renvoro.Logic.Proto.Battle;
using Renvoro.Logic.Proto.Dungeon;
using Renvoro.Logic.Proto.Community;
using Renvoro.Logic.Proto.Messager;
using Renvoro.Logic.Proto.Matching;
using Renvoro.Logic.Proto.DragonRoad;
using Renvoro.Logic.Tactics;
using NetClientProto;
using ClientHomeProto;
using HomeCruiseHomeTask;
using NetCore;
using LogicCommon;
using Renvoro.Logic.Proto.Parkour;
using MELNOTIX.FWW.Tasks;
using TableDataAll;
using UnityEngine;
using MELNOTIX.FWW.Fashion;
using MELNOTIX.FWW.FX;

public partial class CClientHandleMessage : ILogicHandleMessage
{
    /// <summary>
    /// Table of handler callbacks, one slot per message kind; until the array is allocated, and in
    /// any slot never assigned, the value is null.
    /// </summary>
    private ILogicHandleMessage.OnHandleOneMessage[] m_HandleMap;
}
