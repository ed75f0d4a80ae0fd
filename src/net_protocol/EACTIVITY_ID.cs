using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"EACTIVITY_ID")]
    public enum EACTIVITY_ID
    {
        [ProtoEnum(Name=@"E_ACI_WOLRD", Value=1)]
        E_ACI_WOLRD = 1,

        [ProtoEnum(Name=@"E_ACI_PVAI", Value=2)]
        E_ACI_PVAI = 2,

        [ProtoEnum(Name=@"E_ACI_QUESTION", Value=3)]
        E_ACI_QUESTION = 3,

        // the city invasion, the Activity row the city's monsters and their requests name (302)
        [ProtoEnum(Name=@"E_ACI_MONSTER_CPPE", Value=302)]
        E_ACI_MONSTER_CPPE = 302
    }
}
