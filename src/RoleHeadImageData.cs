/*
 * Holds a role's head image texture and sets it from a profession through the player table. It can
 * also build a ModelPlayer from a player table row.
 */
using UnityEngine;

public class RoleHeadImageData : MonoBehaviour
{
    public UITexture headTexture;

    public int Profession = -1;
    readonly Vector2 defaultScale = new Vector2(87, 87);
    readonly int defaultDepth = 2;
    void OnEnable()
    {
        // Uses an existing child texture, or adds one at depth 2 scaled to 87 by 87 when none is
        // found.
        headTexture = GetComponentInChildren<UITexture>();
        if (headTexture == null)
        {
            headTexture = NGUITools.AddWidget<UITexture>(this.gameObject);
            headTexture.depth = defaultDepth;
            headTexture.transform.localScale = defaultScale;
        }
    }

    public void SetProfession(int profession)
    {
        Profession = profession;
        // The profession is mapped to a player id first. When no row exists, the texture keeps its
        // previous image but Profession still changes.
        WDBSheetLine line = CDataMgr.Players.GetData(Client.GetPlayerByProfession(profession));
        if (line != null)
        {
            headTexture.material = TextureMgr.Instance.GetMaterialPath(line.GetData<string>(PlayerTableFiled.HeadImg), headTexture, TextureMgr.TextureResizeType.ResizeBasedOnHeight, false);
        }
    }

    public ModelPlayer CreatePlayerModel(int id)
    {
        // Returns null for ids of zero or below, a missing player table or a missing row.
        if (id > 0 && CDataMgr.Players != null)
        {
            WDBSheetLine line = CDataMgr.Players.GetData(id);
            if (line != null)
            {
                ModelPlayer modelPlayer = new ModelPlayer();
                modelPlayer.LoadConfig(CDataMgr.Players, line);
                return modelPlayer;
            }
        }
        return null;
    }
}
