/*
 * Shows the reward panel after a tower or activity run. Awake caches six labels into a
 * two-by-three grid, saves their default texts, clears them all and loads the win image. The two
 * SetAward overloads fill the grid from server messages, turning each award into text through
 * BuildStrByAAward. The exit button, bound in OnEnable, runs Dis, which calls DestroyCallback and
 * loads RoomScene from a tower scene or GameHall otherwise. A scene transfer raised by
 * SceneControl destroys the panel.
 */
using UnityEngine;
using net_protocol;

public class TowerAward : MonoBehaviour {
	public delegate void AwardDestroy();
	public GameObject exitButton;
	public AwardDestroy DestroyCallback;
	
	public GameObject Player1AwardLable;
	public GameObject Player1AwardExp;
	public GameObject Player1Name;

	public GameObject Player2AwardLable;
	public GameObject Player2AwardExp;
	public GameObject Player2Name;

	public UITexture WinImg;
    string mDefaultTowerItemString = string.Empty;

    string mDefaultMonsterItemString = string.Empty;

    /// <summary>
    /// Indexed [player row, column], with column 0 the name, 1 the experience and 2 the gold and
    /// item text.
    /// </summary>
    UILabel[,] mAwardInfos = new UILabel[2, 3];
    
	public void ShowButton(bool bShow, Button.OnClick okclick = null)
	{
		exitButton.SetActive(bShow);
	}
	
	#region  MonoBehaviour
	
	void Dis()
	{
		// Unsubscribes before the new scene load starts, so OnNextScene is not left attached to
		// this panel.
		SceneControl.mSelf.OnTransferToNextScene -= OnNextScene;

		if (DestroyCallback != null)
		{
			DestroyCallback();
		}
		if (Client.CurrentScene.IsTower)
		{
			Client.Instance.AsyncLoadLevel("RoomScene", EClientState.E_CS_RoomScene);
		}
		else 
		{
			Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
		}
	}
	
	void Awake()
	{
		SceneControl.mSelf.OnTransferToNextScene += OnNextScene;
        mAwardInfos[0, 0] =  Player1Name.GetComponent<UILabel>();
        mAwardInfos[0, 1] =  Player1AwardExp.GetComponent<UILabel>();
        mAwardInfos[0, 2] =  Player1AwardLable.GetComponent<UILabel>();
        mAwardInfos[1, 0] =  Player2Name.GetComponent<UILabel>();
        mAwardInfos[1, 1] =  Player2AwardExp.GetComponent<UILabel>();
        mAwardInfos[1, 2] =  Player2AwardLable.GetComponent<UILabel>();
        // Saved before the labels are cleared. The award column's default text later serves as the
        // width reference for centering.
        mDefaultTowerItemString = mAwardInfos[0, 2].text;
        mDefaultMonsterItemString = mAwardInfos[1, 0].text;

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                mAwardInfos[i, j].text = string.Empty;
            }
        }

        LoadWinImg();
	}

    void LoadWinImg()
    {
        string imgPath = CDataMgr.GameConfig.GetData<string>(216,WDB_GameConfig.Param2);

        // The texture path is read from game config 216 and resized based on its original size.
        TextureMgr.Instance.GetOtherMaterial(imgPath, WinImg, TextureMgr.TextureResizeType.ResizeBasedOnOrigin);
        WinImg.depth = 10;
    }
    void OnNextScene()
	{
		// Unity's overloaded == is false for a destroyed component, so a handler still attached
		// after destruction does nothing.
		if(this != null)
		{
			Destroy(this.gameObject);
		}
    }	
	
	void OnEnable()
	{
		Button.SetDelegateToButton(exitButton, Dis);
	}

    

    /// <summary>
    /// Overwrites destStr from startIndex with srcStr and pads the rest of the range with spaces.
    /// An out-of-range start leaves it unchanged. For "abcdef", "XY", start 1 and end 4, the result
    /// is "aXY ef".
    /// </summary>
    private void replaceChar(ref char[] destStr, string srcStr, int startIndex, int endIndex)
    {
        if(startIndex < 0 || startIndex > destStr.Length - 1)
        {
            return;
        }

        int length = (endIndex > destStr.Length) ? destStr.Length - startIndex: endIndex - startIndex;
        for (int i = startIndex, j = 0; i < startIndex + length; i++, j++)
        {
            Debug.Log("loop " + i + ' ' + j);
            if (j < srcStr.Length)
            {
                destStr[i] = srcStr[j];                
            }
            else
            {
                destStr[i] = ' ';
            }
        }
    }

    //填充fill the AwardText
    private string FillLableString(string defaultString,string gold, string item)
    {
        // Gold always appears. Item text is added after a space only when it is non-empty.
        string retStr = string.Format(CDataMgr.GetText(EClientText.E_CT_8428), gold);

        if(!string.IsNullOrEmpty(item))
        {
            retStr += " " + string.Format(CDataMgr.GetText(EClientText.E_CT_8429), item);
        }

        return retStr;
    }

    /// <summary>
    /// Counts the characters outside "[...]" color tags. "[FF0000]+5[-]" gives 2. A ']' outside a
    /// tag counts as visible.
    /// </summary>
    private int GetEffectiveLength(string str)
    {
        char[] arrString = str.ToCharArray();
        int effectiveLength = 0;
        bool bHaveColorControlChar = false;

        for(int i = 0; i < arrString.Length; i++)
        {
            if(arrString[i] == '[')
            {
                bHaveColorControlChar = true;
                continue;
            }
            else if(!bHaveColorControlChar)
            {
                effectiveLength++;
            }else if(arrString[i] == ']')
            {
                bHaveColorControlChar = false;
            }
        }

        return effectiveLength;
    }

    public void SetAward(net_protocol.S2CActivityOutScene req)
	{
        if (req == null)
            return; 		
		
		string exp = string.Empty;
		string gold = "0";
		string item = string.Empty;

        // All awards collect into one set of strings. Gold starts as "0", so with no gold award
        // the text still contains "0".
        int count = req.awards.Count;
        for (int j = 0; j < count; j++)
		{
			BuildStrByAAward(req.awards[j], ref exp, ref gold, ref item);
		}
        // The whole result goes into the first name label at a fixed position.
        mAwardInfos[0, 0].text = exp + gold + item;
        mAwardInfos[0, 0].transform.localPosition = new Vector3(18,-54,0);
	}

    public void SetAward(net_protocol.S2CRooomSceneAward req)
    {
        if (req == null)
            return;		
		
		string exp = string.Empty;
		string gold = "0";
		string item = string.Empty;
        int count = req.room_award.Count;
		// The grid has rows for only two players, so room_award is expected to hold at most two
		// entries.
		for (int i = 0; i < count; i++)
		{
			// exp, gold and item are reset for each player. exp defaults to "+0" when the player has no
			// exp award.
			exp = "   " + CDataMgr.GetText(3003) + "[FF0000]+0[-]";
			item = string.Empty;
			gold = "0";
            for (int j = 0; j < req.room_award[i].awards.Count; j++)
			{
				BuildStrByAAward(req.room_award[i].awards[j], ref exp, ref gold, ref item);
			}
            mAwardInfos[i,0].text = "[" + "6fff20" + "]" + req.room_award[i].player.name + "[-]";
			
			mAwardInfos[i, 1].text = exp;
			
            mAwardInfos[i, 2].text = FillLableString(mDefaultTowerItemString,gold,item);            
		}

        // Compares rows 0 and 1 whatever the player count.
        int longEffectiveLength = (GetEffectiveLength(mAwardInfos[0, 2].text) > GetEffectiveLength(mAwardInfos[1, 2].text)) ?
            GetEffectiveLength(mAwardInfos[0, 2].text) : GetEffectiveLength(mAwardInfos[1, 2].text);
        
        int defaultEffectiveLength = GetEffectiveLength(mDefaultTowerItemString);

        for(int i = 0; i < count; i++)
        {
            for(int j = 0; j < 3; j++)
            {
                // Shifts every label left by half the extra width at 18 units per visible
                // character. A longest length of 20 against a default of 12 moves them 72 units.
                mAwardInfos[i, j].transform.localPosition -= new Vector3((longEffectiveLength - defaultEffectiveLength)*18/2,0,0);                
            }
        }
	}
	
	public static void BuildStrByAAward(PBAward aw, ref string exp, ref string gold, ref string item)
	{
		switch (aw.type)
		{
		case (int)PBAwardType.PBAwardType_EXP:			
            // A later experience award replaces an earlier one.
            exp = CDataMgr.GetText(3003) + "[FF0000]+" + aw.param1 + "[-] ";
			break;
		case (int)PBAwardType.PBAwardType_GOLD:
			// In the tower state gold is the raw number, which FillLableString formats. Elsewhere
			// it is a labelled, colored string.
			if (Client.Instance.CurrentState == EClientState.E_CS_Tower)
			{
				long gold_num = aw.param1;
				gold = gold_num.ToString();
			}
			else
			{
                gold = CDataMgr.GetText(3004) + "[FF0000]+" + aw.param1 + "[-] ";
			}
			break;
		case (int)PBAwardType.PBAwardType_ITEM:
			if (Client.Instance.CurrentState == EClientState.E_CS_Tower)
			{
                // Items accumulate. In the tower state each name is tinted by its quality color
                // from CItemProto.QuanlityColorString.
                item += CDataMgr.GetText(3049) + "[" + CItemProto.QuanlityColorString[CDataMgr.Item.GetData<int>((int)aw.param1, CItemTableField.Quality)] + "]" + CDataMgr.Item.GetData<string>((int)aw.param1, CItemTableField.ItemName) + "[-]";
			}
			else
			{
                item += " [007eff]" + CDataMgr.Item.GetData<string>((int)aw.param1, CItemTableField.ItemName) + "[-]";
			}
			break;
		default:
			break;
		}
	}
	
	void OnDestroy()
	{
		// Releases the material loaded by LoadWinImg.
		WinImg.ReleaseSyncLoadMaterial();
	}
	#endregion
}
