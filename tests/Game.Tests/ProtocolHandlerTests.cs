/*
 * Checks that a role summary, serialized with protobuf-net and handed to the client's message
 * handler under the role-summary opcode, replaces the client's static role list in order and
 * raises the role-list event marked as the initial list.
 */
using System.IO;
using net_protocol;
using ProtoBuf;
using Xunit;

public class ProtocolHandlerTests
{
    [Fact]
    public void RoleSummaryFromTheServerBecomesTheClientsRoleList()
    {
        S2CRoleSummary summary = new S2CRoleSummary();
        summary.roles.Add(new PBRoleSummary { role_id = 11, role_name = "Ann", occupation = 1, level = 30 });
        summary.roles.Add(new PBRoleSummary { role_id = 12, role_name = "Bo", occupation = 2, level = 7 });
        MemoryStream body = new MemoryStream();
        Serializer.Serialize(body, summary);
        bool initialList = false;
        Client.OnRoleListUpdate update = delegate(bool init) { initialList = init; };
        Client.Instance.RoleListUpdate += update;

        ILogicHandleMessage handler = new CClientHandleMessage();
        handler.ClientHandleMessage(new CNetRecvMsg { m_nMsgID = NetOpcodes_S2CEnum.S2C_ROLE_SUMMARY, m_DataMsg = body });
        // The event lives on the shared Client.Instance, so the handler is removed before the
        // asserts and cannot fire in later tests.
        Client.Instance.RoleListUpdate -= update;

        Assert.Equal(new long[] { 11, 12 }, Client.RoleList.ConvertAll(r => r.role_id));
        Assert.Equal("Bo", Client.RoleList[1].role_name);
        Assert.True(initialList);
    }
}
