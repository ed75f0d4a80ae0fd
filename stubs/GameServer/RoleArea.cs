// A plain stand-in for the game's servers: the role's own screens (rename).
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// A rename takes one rename card (item function 1003, as the client's ItemOperator opens the
    /// rename screen for it); the role's online friends hear the new name.
    /// </summary>
    public class RoleArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoRenameCard = -104001;

        public const int RenameCard = 1003;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_RENAME_ROLE] = (s, b) => Rename(s, Serializer.Deserialize<C2SRenameRole>(b));
        }

        void Rename(GameSession session, C2SRenameRole req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CInventoryAddItem card = BagArea.FindItem(role, req.item_id);
            if (card == null || Tables.Item.Int(card.item_data.item_index, "Function") != RenameCard)
            {
                Error(session, ErrorNoRenameCard);
                return;
            }
            if (!State.RenameRole(role, req.new_name))
            {
                Error(session, LoginHandler.ErrorRoleNameTaken);
                return;
            }
            BagArea.TakeItem(session, card, 1, true);
            S2CRenameRoleNotify notify = new S2CRenameRoleNotify();
            notify.role_id = role.RoleId;
            notify.new_name = role.Name;
            foreach (long friendId in role.FriendIds)
            {
                GameSession friend = State.SessionOf(State.FindRoleById(friendId));
                if (friend != null)
                {
                    friend.Send(NetOpcodes_S2CEnum.S2C_RENAME_FIREND_LIST, notify);
                }
            }
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_RENAME_SUCCESS);
        }
    }
}
