/*
 * Fills one seat panel with area, name and either a count-and-integral pair or a level line, and
 * picks the character half image for an occupation. SetData and SetPvsRankData each re-show the
 * background, which OnDisable hides, and place the bottom line at a fixed height for their layout.
 */
using UnityEngine;

public class PvsRoomSeatController : MonoBehaviour
{

    public UILabel Lbl_Area;
    public UILabel Lbl_Name;
    public UILabel Lbl_Count;
    public UILabel Lbl_CountTitle;
    public UILabel Lbl_Integral;
    public UILabel Lbl_IntegralTitle;
    public UITexture RoleTex;
    public GameObject Background;
    public bool bSelf = false;
    public UISprite BottomLineSprite;

    public void SetData(string area, string name, string count, string integral)
    {
        Lbl_Area.text = area;
        Lbl_Name.text = name;
        Lbl_CountTitle.text = CDataMgr.GetText(46702);
        Lbl_Count.text = count + CDataMgr.GetText(EClientText.E_CT_7226);
        Lbl_IntegralTitle.text = CDataMgr.GetText(46703);
        Lbl_Integral.text = integral;
        Background.SetActive(true);
        Vector3 pos = BottomLineSprite.transform.localPosition;
        // This is the line height for the layout with all four value labels; the level layout,
        // which hides two of them, uses -233 instead.
        pos.y = -263f;
        BottomLineSprite.transform.localPosition = pos;
    }

    public void SetPvsRankData(string area, string name, string level) {
        Lbl_Area.text = area;
        Lbl_Name.text = name;
        Lbl_CountTitle.text = CDataMgr.GetText(EClientText.E_CT_4027);
        Lbl_Count.text = "Lv" + level;
        // The integral pair stays hidden after this; SetData does not reactivate it, but
        // DisPlayInfo(true) does.
        Lbl_Integral.gameObject.SetActive(false);
        Lbl_IntegralTitle.gameObject.SetActive(false);
        Background.SetActive(true);
        Vector3 pos = BottomLineSprite.transform.localPosition;
        pos.y = -233f;
        BottomLineSprite.transform.localPosition = pos;
    }

    public void SetPic(int occu, bool isLeft)
    {
        int id = Client.GetPlayerByProfession(occu);
        string sResource = CDataMgr.Players.GetData<string>(id, PlayerTableFiled.HalfImage);
        // An empty HalfImage entry leaves RoleTex on its current material.
        if(!string.IsNullOrEmpty(sResource))
        {
            RoleTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(sResource, RoleTex, TextureMgr.TextureResizeType.ResizeBasedOnOrigin);
        }
        // Left seats turn the texture 180 degrees about Y to mirror it; passing false does not
        // undo an earlier rotation.
        if (isLeft)
        {
            Vector3 direction = new Vector3(0, 180, 0);
            RoleTex.transform.localRotation = Quaternion.Euler(direction);
        }
    }

    public void DisPlayInfo(bool bEnable) {
        Lbl_Area.gameObject.SetActive(bEnable);
        Lbl_Name.gameObject.SetActive(bEnable);
        Lbl_Count.gameObject.SetActive(bEnable);
        Lbl_CountTitle.gameObject.SetActive(bEnable);
        Lbl_Integral.gameObject.SetActive(bEnable);
        Lbl_IntegralTitle.gameObject.SetActive(bEnable);
        RoleTex.gameObject.SetActive(bEnable);
        
    }

    void OnDisable() {
        Background.SetActive(false);
    }
}
