/*
 * One selectable line in the red rune pick list. It shows the two attributes of a PBRedRuneAttr at
 * that attribute's level and, on click, sends SendRedRuneSelectAttr with the stored con id and
 * group.
 */
using UnityEngine;
using net_protocol;

public class RedRuneAttrLine : MonoBehaviour
{
    public UILabel mFirstAttr;
    public UILabel mSecondAttr;
    private int mConId;
    private int mGroup;
    public void SetAttr(PBRedRuneAttr redAttr , int conId)
    {
        // Exactly two rune_attrs are required. Otherwise the texts and the stored ids stay as they
        // were, so a click would send the previous values.
        if (redAttr.rune_attrs.Count != 2) return;
        SetAttr(redAttr.rune_attrs[0], redAttr.rune_attrs[1], redAttr.level, conId , redAttr.group);
    }

    private void SetAttr(PBRuneAttr artt1 , PBRuneAttr attr2 , int level ,int condId , int groupId)
    {
        mFirstAttr.text = Client.RuneMgr.GetEffectStringByLevel(level, artt1);
        // MarkAsChanged flags each NGUI label for a rebuild after its text is set.
        mFirstAttr.MarkAsChanged();
        mSecondAttr.text = Client.RuneMgr.GetEffectStringByLevel(level, attr2);
        mSecondAttr.MarkAsChanged();
        mConId = condId;
        mGroup = groupId;
    }

    void OnClick()
    {
        CClientSendMessage.SendRedRuneSelectAttr(mConId,mGroup);
    }
}
