/*
 * Wire enum with four named values, 1 to 4 with no gaps. default(EBoxResource) is 0, which has no
 * name here.
 */
using ProtoBuf;

namespace net_protocol
{
    [ProtoContract(Name=@"EBoxResource")]
    public enum EBoxResource
    {
        [ProtoEnum(Name=@"E_BOX_RESOURCE_VIP_AWARD", Value=1)]
        E_BOX_RESOURCE_VIP_AWARD = 1,

        [ProtoEnum(Name=@"E_BOX_RESOURCE_FRANCHISE", Value=2)]
        E_BOX_RESOURCE_FRANCHISE = 2,

        [ProtoEnum(Name=@"E_BOX_COMPENSATION", Value=3)]
        E_BOX_COMPENSATION = 3,

        [ProtoEnum(Name=@"E_BOX_RESOURCE_CHARGE_AWARD", Value=4)]
        E_BOX_RESOURCE_CHARGE_AWARD = 4
    }
}
