using System;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// One stage of a stage map. The server sends its id and status (wing hells); a god weapon stage
/// also holds its Barier table row and its GameScene kind, and State is where the role stands
/// with it (eBarrierState).
/// </summary>
[Serializable, ProtoContract(Name = @"Barrier")]
public class Barrier : IExtensible
{
    private int _id;
    [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    private int _status;
    [ProtoMember(2, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int status
    {
        get { return _status; }
        set { _status = value; }
    }

    public int ID;
    public int SceneID;
    public string SceneName;
    public string Dec;
    public List<int> ParentNum = new List<int>();
    public int Godsweapon;
    public int Xsitz;
    public int Ysitz;
    public string Head_img;
    public int BattleType;
    public int GateType;
    public int _SceneLevel;
    public int State;

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
