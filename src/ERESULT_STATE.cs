/*
 * Protobuf enum with one result state, E_Result_Win, wire value 1.
 */
using ProtoBuf;

[ProtoContract(Name=@"ERESULT_STATE")]
public enum ERESULT_STATE
{
    [ProtoEnum(Name=@"E_Result_Win", Value=1)]
    E_Result_Win = 1
}
