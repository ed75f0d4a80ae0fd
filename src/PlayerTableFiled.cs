/*
 * Resolves the columns of the CDataMgr.Players table by name into static readonly ints. The lookup
 * happens in the static constructor, which the runtime runs once before the first use of any
 * member, so other code can use these ints in place of column names. If CDataMgr.Players is null
 * at that moment, all fields keep 0 and are never looked up again.
 */
using UnityEngine;

public class PlayerTableFiled
{
    public static readonly int ID;
    public static readonly int Actor;
    public static readonly int Attack_Ids;
    public static readonly int Skill_Ids;
    public static readonly int Weapon;
    public static readonly int Body;
    public static readonly int UnderAttackSound;
    public static readonly int BSSkillID;
    public static readonly int UIStand;
    public static readonly int Name;
    public static readonly int HeadImg;
    public static readonly int LoginImg;
    public static readonly int DropDownEffectId;
    public static readonly int SummaryImg;
    public static readonly int Body_transfer;
    public static readonly int Weapon_transfer;
    public static readonly int Zoom;
    public static readonly int Xsitz;
    public static readonly int Ysitz;
    public static readonly int HalfImage;
    public static readonly int Statue;
    public static readonly int IsNew;
    public static readonly int Order;
    public static readonly int SoundStr;
    public static readonly int Hit_Height;


    /// <summary>
    /// The quoted strings must match the table's column headers exactly, and several differ from
    /// the field names, so renaming a field leaves its lookup unchanged.
    /// </summary>
    static PlayerTableFiled()
    {
        WDBData Tab = CDataMgr.Players;
        if (Tab != null)
        {
            // The column is spelled "Id" here, while the equip luck table and the tavern table
            // look up "ID".
            Tab.GetFieldByName("Id", out ID);
            Tab.GetFieldByName("Actor", out Actor);
            Tab.GetFieldByName("Attack_Ids", out Attack_Ids);
            Tab.GetFieldByName("Skill_Ids", out Skill_Ids);
            Tab.GetFieldByName("Weapon", out Weapon);
            Tab.GetFieldByName("Body", out Body);
            Tab.GetFieldByName("UnderAttackSound", out UnderAttackSound);
            Tab.GetFieldByName("BSSkillID", out BSSkillID);
            Tab.GetFieldByName("UIStand", out UIStand);
            Tab.GetFieldByName("Name", out Name);
            Tab.GetFieldByName("Head_img", out HeadImg);
            Tab.GetFieldByName("login", out LoginImg);
			Tab.GetFieldByName("DropDownEffectId", out DropDownEffectId);
            Tab.GetFieldByName("SummaryImg", out SummaryImg);
            Tab.GetFieldByName("Body_transfer", out Body_transfer);
            Tab.GetFieldByName("Weapon_transfer", out Weapon_transfer);
            Tab.GetFieldByName("Zoom", out Zoom);
            Tab.GetFieldByName("Xsitz", out Xsitz);
            Tab.GetFieldByName("Ysitz", out Ysitz);
            Tab.GetFieldByName("HalfImage", out HalfImage);
            Tab.GetFieldByName("Statue", out Statue);
            // IsNew reads the column "NewCharacter"; in the same way, HeadImg, LoginImg and
            // SoundStr read "Head_img", "login" and "Sound".
            Tab.GetFieldByName("NewCharacter", out IsNew);
            Tab.GetFieldByName("Order", out Order);
            Tab.GetFieldByName("Sound", out SoundStr);
            Tab.GetFieldByName("Hit_Height", out Hit_Height);
        }
    }
}
