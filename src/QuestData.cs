/*
 * Holds one quest row from the quest table, loaded by Init: ids, NPCs, description, target, awards
 * and fixed-size accept and finish condition arrays. The small classes beside it carry awards,
 * conditions and dialog lines. Dialog text is fetched and split into paragraphs lazily, on the
 * first read of any dialog property. Award text is built lazily from the current role's level and
 * occupation and cached in m_strAwardText. The daily award properties overwrite that same field.
 * Target text is filled by RefreshTarget, which subclasses override.
 */
using System;
using System.Collections.Generic;
public class QuestDrect 
{
    public const int QD_Streghen = -1;
    public const int QD_Develop = -2;
    public const int QD_Divine = -3;
    public const int QD_Scene = 1000;

}

/// <summary>
/// One award slot; for item awards, m_Param1 is a comma-separated list of item ids and m_Param2 the
/// count shown for each.
/// </summary>
public class QuestAward
{
    public AwardType m_AwardType;
    public string m_Param1;
    public int m_Param2;
}

/// <summary>
/// One condition slot from the table; how each param is read depends on the type, as in
/// QuestConditionManager.CheckCondition.
/// </summary>
public class QuestCondition
{
    public QuestConditionType m_ConditionType;
    public int m_Param1;
    public int m_Param2;
    public int m_Param3;
}

/// <summary>
/// m_Flag is the number in the braces before a dialog line; m_strDialog is the text that follows
/// it.
/// </summary>
public class QuestDialogItem
{
    public int m_Flag;
    public String m_strDialog;
}

public class QuestData
{
    protected int m_ID;
    protected int m_Level;
    protected String m_strName;
    protected QuestType m_eQuestType;
    protected int m_PreQuestID;
    protected int m_AcceptNPC;
    protected string m_strAcceptNPCName;
    protected int m_FinishNPC;
    protected string m_strFinishNPCName;
    protected int m_DialogId;
    /// <summary>
    /// The dialog content split on "#Paragraph": index 0 is accept, 1 is not finished, 2 is
    /// finished.
    /// </summary>
    private String[] m_Dialogs;
    private List<QuestDialogItem> m_AcceptDialog;
    private List<QuestDialogItem> m_NotFinishDialog;
    private List<QuestDialogItem> m_FinishDialog;
    protected String m_strDesc;
    protected int m_Direct;
    protected String m_strTarget;
    /// <summary>
    /// The target text with progress substituted; an empty value makes Target rebuild it on the
    /// next read.
    /// </summary>
    protected String m_strShowTarget;
    protected string m_killMonster;
    /// <summary>
    /// Holds the cached AwardText, but the daily award properties also write here. After one of
    /// them is read, AwardText returns the daily text instead of rebuilding.
    /// </summary>
    protected String m_strAwardText;

    /// <summary>
    /// Every slot is filled by Init, including unused ones of type None. If Init finds no table
    /// row, the slots stay null.
    /// </summary>
    protected QuestAward[] m_Awards = new QuestAward[CQuestTableField.MaxWinTypeCount];
    protected QuestCondition[] m_AcceptConditions = new QuestCondition[CQuestTableField.MaxAcceptConditionCount];
    protected QuestCondition[] m_FinishConditions = new QuestCondition[CQuestTableField.MaxCompleteConditionCount];

    private static String[] m_Separator = new string[] { "#Paragraph" };
    /// <summary>
    /// Dialog lines are written as "{flag}text", so splitting on both braces yields alternating
    /// flag and text pieces.
    /// </summary>
    private static char[] m_cSeparator = new char[] { '{', '}' };

    public int ID
    {
        get
        {
            return m_ID;
        }
    }

    public int Level
    {
        get
        {
            return m_Level;
        }
        set
        {
            m_Level = value;
        }
    }

    public String Name
    {
        get
        {
            return m_strName;
        }
    }

    public QuestType Type
    {
        get
        {
            return m_eQuestType;
        }
    }

    public int PreQuestID
    {
        get
        {
            return m_PreQuestID;
        }
    }

    public int AccecptNPC
    {
        get
        {
            return m_AcceptNPC;
        }
    }

    public string AcceptNPCName
    {
        get
        {
            return m_strAcceptNPCName;
        }
    }

    public int FinishNPC
    {
        get
        {
            return m_FinishNPC;
        }
    }

    public string FinishNPCName
    {
        get
        {
            return m_strFinishNPCName;
        }
    }

    public int DialogId
    {
        get
        {
            return m_DialogId;
        }
    }

    /// <summary>
    /// Built once, on first read; the award line is added only when the dialog has at least two
    /// items.
    /// </summary>
    public List<QuestDialogItem> AcceptDialog
    {
        get
        {
            if (m_AcceptDialog == null)
            {
                if (m_Dialogs == null)
                {
                    ParseDialog();
                }
                // Needs at least one part after splitting, or the index is out of range; empty
                // parts are kept, so each part stays in its position.
                m_AcceptDialog = ParseDialogList(m_Dialogs[0]);
                // 加上奖励
                if (m_AcceptDialog.Count >= 2)
                {
                    // The award text goes on the second-to-last line when that line's flag is
                    // non-zero, otherwise on the last line when its flag is non-zero. If neither
                    // flag is set, no award text is added.
                    if (m_AcceptDialog[m_AcceptDialog.Count - 2].m_Flag != 0)
                    {
                        // 倒数第二个打断不能拼
                        m_AcceptDialog[m_AcceptDialog.Count - 2].m_strDialog += "\n" + CDataMgr.GetText(EClientText.E_CT_3016) + AwardText;
                    }
                    else if(m_AcceptDialog[m_AcceptDialog.Count - 1].m_Flag != 0)
                    {
                        m_AcceptDialog[m_AcceptDialog.Count - 1].m_strDialog += "\n" + CDataMgr.GetText(EClientText.E_CT_3016) + AwardText;
                    }
                }
            }
            return m_AcceptDialog;
        }
    }

    public List<QuestDialogItem> NotFinishDialog
    {
        get
        {
            if (m_NotFinishDialog == null)
            {
                if (m_Dialogs == null)
                {
                    ParseDialog();
                }
                // Needs at least two paragraphs in the dialog content, or this index is out of
                // range.
                m_NotFinishDialog = ParseDialogList(m_Dialogs[1]);
            }
            return m_NotFinishDialog;
        }
    }

    public List<QuestDialogItem> FinishDialog
    {
        get
        {
            if (m_FinishDialog == null)
            {
                if (m_Dialogs == null)
                {
                    ParseDialog();
                }
                // Needs at least three paragraphs in the dialog content.
                m_FinishDialog = ParseDialogList(m_Dialogs[2]);
            }
            return m_FinishDialog;
        }
    }

    public String Desc
    {
        get
        {
            return m_strDesc;
        }
    }

    public int Direct
    {
        get
        {
            return m_Direct;
        }
    }

    public virtual void RefreshTarget()
    {
        m_strShowTarget = String.Empty;
    }

    public String Target
    {
        get
        {
            // Rebuilds on each read while the shown target is null or empty, so the counters
            // follow server progress until a non-empty text is cached.
            if (String.IsNullOrEmpty(m_strShowTarget))
            {
                RefreshTarget();
            }
            return m_strShowTarget;
        }
    }

    public string KillMonster
    {
        get
        {
            return m_killMonster;
        }
    }

    public QuestAward[] Awards
    {
        get
        {
            return m_Awards;
        }
    }

    public QuestCondition[] AcceptConditions
    {
        get
        {
            return m_AcceptConditions;
        }
    }

    public QuestCondition[] FininshConditions
    {
        get
        {
            return m_FinishConditions;
        }
    }

    public String AwardText
    {
        get
        {
            // Built once; later changes in level or occupation do not change it until the field is
            // reset.
            if (m_strAwardText == null)
            {
                m_strAwardText = String.Empty;
                // 常规条目
                foreach (QuestAward award in m_Awards)
                {
                    switch (award.m_AwardType)
                    {
                        case AwardType.AT_EXP:
                            // 改时候需要改后边的另一份
                            if (Client.ClientRole.level < CDataMgr.GetGameConfigByIndex(96))// 96经验转金币等级
                            {
                            m_strAwardText += CDataMgr.GetText(EClientText.E_CT_3003) + "[6fff20]" + award.m_Param1 + "[-]  ";
                            }
                            break;
                        case AwardType.AT_Money:
                            // 改时候需要改后边的另一份
                            if (Client.ClientRole.level <= CDataMgr.GetGameConfigByIndex(96))
                            {
                                m_strAwardText += CDataMgr.GetText(EClientText.E_CT_3004) + "[6fff20]" + award.m_Param1 + "[-]  ";
                            }
                            break;
                        case AwardType.AT_Item:
                            // Ids that are not numbers are skipped silently; each valid id adds
                            // its own "name x count" entry.
                            string[] strs = award.m_Param1.Split(new char[] { ',' });
                            foreach (string s in strs)
                            {
                                int itemId = 0;
                                if (Int32.TryParse(s, out itemId))
                                {
                                    int nCanAccept = CDataMgr.Item.GetData<int>(itemId, CItemTableField.UseProfession);
                                    // -1 allows any occupation; otherwise the value must equal the
                                    // single bit for the role's occupation, so occupation 2 needs
                                    // exactly 4.
                                    if (nCanAccept == -1 || nCanAccept == (1 << Client.ClientRole.occupation))
                                    {
                                        m_strAwardText += String.Format("{0}[6fff20]x{1:D}[-]  ",
                                            CDataMgr.Item.GetData<string>(itemId, CItemTableField.ItemName), award.m_Param2);
                                    }
                                }
                            }
                            break;
                        case AwardType.AT_Honour:
                            m_strAwardText += CDataMgr.GetText(EClientText.E_CT_3005) + "[6fff20]" + award.m_Param1 + "[-]  ";
                            break;
                        case AwardType.AT_DragonStone:
                            m_strAwardText += CDataMgr.GetText(EClientText.E_CT_3006) + "[6fff20]" + award.m_Param1 + "[-]  ";
                            break;
                        case AwardType.AT_Gang_Contribute:
                            m_strAwardText += CDataMgr.GetText(40362) + "[6fff20]" + award.m_Param1 + "[-]  ";
                            break;
                    }
                }
            }
            return m_strAwardText;
        }
    }

    public String DailyAwardText
    {
        get
        {
            // Starts from empty each time and is not cached, so the amount follows the role's
            // current level.
            m_strAwardText = string.Empty;
            if (Client.ClientRole.level < CDataMgr.GetGameConfigByIndex(96))
            {
                m_strAwardText += CDataMgr.GetText(EClientText.E_CT_3003) + "[6fff20]" + WDB_Daily.GetDailyExp(Client.ClientRole.level) + "[-]";
            }
            else if (Client.ClientRole.level >= CDataMgr.GetGameConfigByIndex(96))
            {
                m_strAwardText += CDataMgr.GetText(EClientText.E_CT_3004) + "[6fff20]" + WDB_Daily.GetDailyMoney(Client.ClientRole.level) + "[-]";
            }
            return m_strAwardText;
        }
    }

    public String DailyAwardFlowerText
    {
        get
        {
            m_strAwardText = string.Empty;
            m_strAwardText += CDataMgr.GetText(7308) + "[6fff20]" + WDB_Daily.GetDailyFlower(Client.ClientRole.level) + "[-]";
            return m_strAwardText;
        }
    }

    public String DailyAwardTextDouble
    {
        get
        {
            return DailyAwardText;
        }
    }

    /// <summary>
    /// If the table has no row for index, it returns with every field at its default, including ID
    /// 0 and null condition slots.
    /// </summary>
    protected void Init(int index)
    {
        WDBSheetLine quest = CDataMgr.Quest.GetData(index);
        if (quest == null)
        {
            return;
        }

        m_ID = index;
        m_strName = quest.GetData<String>(CQuestTableField.Name);
        m_eQuestType = (QuestType)quest.GetData(CQuestTableField.Type);
        m_PreQuestID = quest.GetData<int>(CQuestTableField.UnLockQuest);
        m_AcceptNPC = quest.GetData<int>(CQuestTableField.Start);
        // A non-positive NPC id means no NPC, and the name becomes empty instead of being looked
        // up.
        if (m_AcceptNPC > 0)
        {
            m_strAcceptNPCName = CDataMgr.NPC.GetData<String>(m_AcceptNPC, WDB_NpcField.Name);
        }
        else
        {
            m_strAcceptNPCName = String.Empty;
        }
        m_FinishNPC = quest.GetData<int>(CQuestTableField.End);
        if (m_FinishNPC > 0)
        {
            m_strFinishNPCName = CDataMgr.NPC.GetData<String>(m_FinishNPC, WDB_NpcField.Name);
        }
        else
        {
            m_strFinishNPCName = String.Empty;
        }
        m_DialogId = quest.GetData<int>(CQuestTableField.Dialog);
        m_strDesc = quest.GetData<String>(CQuestTableField.Simple);
        m_Direct = quest.GetData<int>(CQuestTableField.Direct);
        m_strTarget = quest.GetData<String>(CQuestTableField.Target);

        for (int index0 = 0; index0 < CQuestTableField.MaxWinTypeCount; ++index0)
        {
            m_Awards[index0] = new QuestAward();
            m_Awards[index0].m_AwardType = (AwardType)quest.GetData<int>(CQuestTableField.WinTypes[index0, 0]);
            m_Awards[index0].m_Param1 = quest.GetData<string>(CQuestTableField.WinTypes[index0, 1]); 
            m_Awards[index0].m_Param2 = quest.GetData<int>(CQuestTableField.WinTypes[index0, 2]);
        }

        for (int index0 = 0; index0 < CQuestTableField.MaxCompleteConditionCount; ++index0)
        {
            m_FinishConditions[index0] = new QuestCondition();
            m_FinishConditions[index0].m_ConditionType = (QuestConditionType)quest.GetData(CQuestTableField.CompleteCons[index0, 0]);
            m_FinishConditions[index0].m_Param1 = quest.GetData<int>(CQuestTableField.CompleteCons[index0, 1]);
            m_FinishConditions[index0].m_Param2 = quest.GetData<int>(CQuestTableField.CompleteCons[index0, 2]);
            m_FinishConditions[index0].m_Param3 = quest.GetData<int>(CQuestTableField.CompleteCons[index0, 3]);
        }

        for (int index0 = 0; index0 < CQuestTableField.MaxAcceptConditionCount; ++index0)
        {
            m_AcceptConditions[index0] = new QuestCondition();
            m_AcceptConditions[index0].m_ConditionType = (QuestConditionType)quest.GetData(CQuestTableField.AcceptCons[index0, 0]);
            m_AcceptConditions[index0].m_Param1 = quest.GetData<int>(CQuestTableField.AcceptCons[index0, 1]);
            m_AcceptConditions[index0].m_Param2 = quest.GetData<int>(CQuestTableField.AcceptCons[index0, 2]);
            m_AcceptConditions[index0].m_Param3 = quest.GetData<int>(CQuestTableField.AcceptCons[index0, 3]);
        }
    }

    private void ParseDialog()
    {
        String dialog = CDataMgr.Dialog.GetData<String>(m_DialogId, WDBDialogTableField.Content);
        // Line breaks are removed before splitting, so the text of each dialog line is on one
        // line.
        dialog = dialog.Replace("\n", String.Empty);
        m_Dialogs = dialog.Split(m_Separator, StringSplitOptions.None);
    }

    public static List<QuestDialogItem> ParseDialogList(String strDialog)
    {
        List<QuestDialogItem> listDialogItem = new List<QuestDialogItem>();
        // RemoveEmptyEntries drops the empty piece before the first brace. For example,
        // "{0}Hi{1}Bye" gives "0","Hi","1","Bye", which become two items.
        String[] strItems = strDialog.Split(m_cSeparator, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < strItems.Length; i += 2)
        {
            QuestDialogItem item = new QuestDialogItem();
            // Each flag piece must parse as an integer, and it must be followed by a text piece,
            // or this throws.
            item.m_Flag = Int32.Parse(strItems[i]);
            item.m_strDialog = strItems[i + 1];
            if (Client.ClientRole != null)
                item.m_strDialog = item.m_strDialog.Replace("#name#", Client.ClientRole.name);
            listDialogItem.Add(item);
        }
        return listDialogItem;
    }
}
