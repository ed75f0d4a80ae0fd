/*
 * Builds, sizes and places an NGUI tooltip panel for an item or a login award. Each public show
 * method runs ClearChild, moves the panel to the given world position and parses a tooltip XML
 * string into labels, separators, star rows and buttons, storing each widget and its size in
 * lableresultList or buttonList. MakeToolTipsUI then measures both lists, scales the background
 * and lays entries out top to bottom with the buttons in one row below them. SetLocalPostion
 * finally moves the panel beside its anchor and pulls it back inside the screen. ClearChild undoes
 * all of this and also runs on disable, so every show starts from an empty panel.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 物品提示面板
/// 每个条目从上到下排列，不同条目之间间隔固定值，同一条目内不同子条目间隔0
/// 每个条目左对齐
/// 提示面板左右间距不固定，宽度动态变更
/// 按钮统一居中显示
/// 嵌套容器（灰色 。。。）
/// </summary>
public class ToolTipsCtrl : MonoBehaviour
{
    public UnityEngine.GameObject BGObj;
    public UnityEngine.GameObject BreaBtnkObj;
    /// <summary>
    /// Anchor of the whole panel: show paths move it, SetLocalPostion offsets it, its BoxCollider
    /// is sized by WH, and drag components for scrolling are added to it.
    /// </summary>
    public UnityEngine.GameObject moveObj;
    public UnityEngine.GameObject backgroud;
    public UnityEngine.GameObject darkBackground;
    /// <summary>
    /// Item currently shown; it is passed to every button's ToolTipsBtnResp, and the id 242 check
    /// reads it as a CItem.
    /// </summary>
    CItemProto m_Item;
    // 收集器
    public UnityEngine.GameObject m_Collector;
    // 按钮预设
    public UnityEngine.GameObject m_ButtonPrefab;
    public UnityEngine.GameObject m_YelloBtnPrefab;
    public UnityEngine.GameObject m_LightButtonPrefab;
    /// <summary>
    /// Sprite names swapped onto a button's UIImageButton when its ToolTipButton style is
    /// GreenLight.
    /// </summary>
    public static string GreenSpriteBackNo = "button_yel_big";
    public static string GreenSpriteBackOn = "button_yel_big_light";
    // 滚动条预设
    public UnityEngine.GameObject m_ScrollBarPrefab;
    /// <summary>
    /// Panel size in local units, read back from the background's scale. Setting it also scales the
    /// dark inner background 6 units smaller in x and y, and gives the drag collider the same width
    /// and height with a z depth of -14.
    /// </summary>
    private UnityEngine.Vector3 WH
    {
        set
        {
            backgroud.transform.localScale = value;
            darkBackground.transform.localScale = value - new Vector3(6, 6, 0);
            value.z = -14;
            moveObj.GetComponent<BoxCollider>().size = value;
        }
        get
        {
            return backgroud.transform.localScale;
        }
    }
    //返回提示面板坐标是否在屏幕范围内
    bool CheckInScreen(UnityEngine.Vector3 size)
    {
        //将实际尺寸转换为局部坐标
        size = scaleLocalScale(size);
        // Passes only when the anchor's screen point is at least half the converted size away from
        // every screen edge, so a panel centred there would fit entirely on screen.
        Vector3 point = UIRoot.mSelf.mCamera.WorldToScreenPoint(moveObj.transform.position);
        return point.x < (Screen.width - size.x / 2) && point.x >= size.x / 2 && point.y < (Screen.height - size.y / 2) && point.y >= size.y / 2;
    }
    /// <summary>
    /// 设置背景位置
    /// </summary>
    /// <param name="postion">世界坐标</param>
    void SetPostion(UnityEngine.Vector3 postion)
    {
        // Only x and y come from the caller; keeping the current z preserves the panel's draw
        // depth.
        postion.z = moveObj.transform.position.z;
        moveObj.transform.position = postion;
    }
    /// <summary>
    /// 超出屏幕边界的偏移值(相对于父容器而言),如果子物件超出四个界限都有数值，则以Y轴为准
    /// </summary>
    /// <param name="localPos">坐标(相对于父容器而言)</param>
    /// <param name="parentTran">父容器</param>
    /// <returns>返回子物件超出屏幕边界的偏移值(相对于父容器而言)</returns>
    UnityEngine.Vector2 CalculateOffsetScreenToLocal(UnityEngine.Vector3 localPos, UnityEngine.Transform parentTran)
    {
        //屏幕大小
        Vector2 screen = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
        //把自己坐标转换为世界坐标
        Vector3 worldPos = parentTran.TransformPoint(localPos);
        //把世界坐标转换为屏幕坐标
        Vector3 screenPos = UIRoot.mSelf.mCamera.WorldToScreenPoint(worldPos);
        float offsetLocalX = 0;
        float offsetLocalY = 0;
        //屏幕零坐标
        Vector3 screenZeroPos = Vector3.zero;
        // Each test maps a screen edge point back through ScreenToWorldPoint and the parent's
        // InverseTransformPoint, so the offset is in the same space as localPos.
        if (screenPos.x < 0)
        {
            //超左边左边界
            screenZeroPos = UIRoot.mSelf.mCamera.ScreenToWorldPoint(screenZeroPos);
            screenZeroPos = parentTran.InverseTransformPoint(screenZeroPos);
            offsetLocalX = screenZeroPos.x - localPos.x;
        }
        else if (screenPos.x > screen.x)
        {
            //超右边右边界
            screenZeroPos = new Vector3(screen.x, 0, 0);
            screenZeroPos = UIRoot.mSelf.mCamera.ScreenToWorldPoint(screenZeroPos);
            screenZeroPos = parentTran.InverseTransformPoint(screenZeroPos);
            offsetLocalX = screenZeroPos.x - localPos.x;
        }
        // Unity screen coordinates grow upward from the bottom, so y below 0 means the point is
        // under the bottom edge.
        if (screenPos.y < 0)
        {
            //超下边下边界
            screenZeroPos = UIRoot.mSelf.mCamera.ScreenToWorldPoint(screenZeroPos);
            screenZeroPos = parentTran.InverseTransformPoint(screenZeroPos);
            offsetLocalY = screenZeroPos.y - localPos.y;
        }
        else if (screenPos.y > screen.y)
        {
            //超上边上边界
            screenZeroPos = new Vector3(0, screen.y, 0);
            screenZeroPos = UIRoot.mSelf.mCamera.ScreenToWorldPoint(screenZeroPos);
            screenZeroPos = parentTran.InverseTransformPoint(screenZeroPos);
            offsetLocalY = screenZeroPos.y - localPos.y;
        }
        return new Vector2(offsetLocalX, offsetLocalY);
    }
    /// <summary>
    /// 根据情况，设置面板显示左上右下
    /// </summary>
    /// <postion>偏差值</postion>
    void SetLocalPostion(float offset)
    {
        //屏幕大小
        Vector2 screen = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
        //面板大小
        Vector3 localScale = WH;
        Vector3 localPos = moveObj.transform.localPosition;
        //设置新X坐标
        float newX = 0;
        float exceedOffset = 0;
        // SetLocalPostion passes CalculateOffsetScreenToLocal points with the other axis at 0, so
        // each call tests one edge only.
        if (localScale.x < screen.x)//判断面板的宽度是否大于屏幕宽度
        {
            // An anchor right of centre puts the panel to its left. For example, x = 100, width
            // 200 and offset 10 give newX = 100 - (100 + 10) = -10, whose left edge at -110 is
            // then checked against the screen.
            if (localPos.x > 0)//当现在坐标在右边
            {
                //以现在坐标向左偏离面板一半段距离
                newX = localPos.x - (localScale.x / 2 + offset);
                float left = newX - localScale.x * 0.5f;
                float offsetX_Left = CalculateOffsetScreenToLocal(new Vector3(left, 0, 0), moveObj.transform.parent).x;
                // A nonzero correction means the panel was pushed back over the anchor
                // horizontally; exceedOffset records this so the vertical step can move the panel
                // clear of the anchor.
                if (offsetX_Left != 0)
                {
                    exceedOffset = offset;
                }
                //根据超出屏幕左边的部分偏移回来
                newX += offsetX_Left;
            }
            else//同理左边
            {
                newX = localPos.x + (localScale.x / 2 + offset);
                float right = newX + localScale.x * 0.5f;
                float offsetX_Right = CalculateOffsetScreenToLocal(new Vector3(right, 0, 0), moveObj.transform.parent).x;
                if (offsetX_Right != 0)
                {
                    exceedOffset = offset;
                }
                newX += offsetX_Right;
            }
        }
        float newY = 0;
        if (localScale.y < screen.y)
        {
            //上面是物品的右键菜单，下面是物品的属性面板，将他们的大小置于一致
            if (localPos.y > 0)
            {
                newY = localPos.y + offset + YFix - localScale.y / 2;
                if (exceedOffset != 0)
                {
                    // Moves the panel down by 2 * offset + YFix, so its top edge lands at y -
                    // offset and the whole panel lies below the anchor.
                    newY = newY - exceedOffset * 2 - YFix;
                }
                float top = newY - localScale.y * 0.5f;
                float offsetY_Top = CalculateOffsetScreenToLocal(new Vector3(0, top, 0), moveObj.transform.parent).y;
                newY += offsetY_Top;
            }
            else
            {
                // Mirror case: the bottom edge sits offset + YFix below the anchor and the panel
                // extends upward.
                newY = localPos.y - YFix + localScale.y * 0.5f - offset;
                if (exceedOffset != 0)
                {
                    // Moves the panel up by 2 * offset + YFix, so its bottom edge lands at y +
                    // offset, wholly above the anchor.
                    newY = newY + exceedOffset * 2 + YFix;
                }
                float bottom = newY + localScale.y * 0.5f;
                float offsetY_Bottom = CalculateOffsetScreenToLocal(new Vector3(0, bottom, 0), moveObj.transform.parent).y;
                newY += offsetY_Bottom;
            }
        }
        //设置坐标
        moveObj.transform.localPosition = new Vector3(newX, newY, localPos.z);
    }

    void OnDisable()
    {
        // Clearing on disable means a hidden tooltip keeps no widgets, drag components or
        // scrollbar from its last show.
        ClearChild();
    }

    /// <summary>
    /// Tears down everything a show path builds. Label widgets live under m_Collector and go away
    /// with RemoveChild. Buttons are parented outside it and must be destroyed one by one from
    /// buttonList. The extra UIDragObject components that MakeToolTipsUI added to moveObj are found
    /// by their targets.
    /// </summary>
    void ClearChild()
    {
        // 清空收集器
        if (m_Collector != null && m_Collector.transform != null)
        {
            NGUITools.RemoveChild(m_Collector.transform);
        }
        if (moveObj != null && m_Collector != null)
        {
            foreach (UIDragObject drag in moveObj.GetComponents<UIDragObject>())
            {
                // Only drag components aimed at the collector or at a scrollbar child are removed,
                // so any other UIDragObject on moveObj stays.
                if (drag.target == m_Collector.transform || (mScrollbar != null && drag.target != null && drag.target.IsChildOf(mScrollbar.transform)))
                {
                    Destroy(drag);
                }
            }
        }
        if (mScrollbar != null)
        {
            Destroy(mScrollbar);
            mScrollbar = null;
        }
        if (lableresultList != null)
        {
            lableresultList.Clear();
            lableresultList = null;
        }
        if (buttonList != null)
        {
            foreach (GameObjectResult result in buttonList)
            {
                if (result.gameObject != null)
                {
                    Destroy(result.gameObject);
                }
            }
            buttonList.Clear();
            buttonList = null;
        }
    }

    /// <summary>
    /// Record of one created widget. bounding holds its width and height in collector-local units
    /// for layout. bSepator = 1 marks separators, which get stretched to the panel width, and
    /// Compose = 1 marks compose labels.
    /// </summary>
    private class GameObjectResult
    {
        public GameObject gameObject;
        public Vector2 bounding;
        public int bSepator;
        public int Compose;

        public GameObjectResult(GameObject obj,Vector2 size,int bSep = 0,int bCompose = 0)
        {
            gameObject = obj;
            bounding = size;
            bSepator = bSep;
            Compose = bCompose;
        }
    }
    private GameObjectResult AddSeparator()
    {
        // A separator is a 150 x 2 sprite, reported as 100 x 3 for layout; MakeToolTipsUI later
        // widens it to totalWidth.
        GameObject item = (GameObject)UnityEngine.Resources.Load("Prefab/UI/Spr_Separator");
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(item);
        go.transform.parent = m_Collector.transform;
        go.transform.localScale = new Vector3(150, 2, 1);
        return new GameObjectResult(go, new Vector2(100, 3), 1);
    }
    /// <summary>
    /// Same as AddLable but built from the CompseLabel prefab. It reports 30 extra units of width
    /// and sets the Compose flag.
    /// </summary>
    private GameObjectResult AddComposeLabel(Color color, float fontSize, string content,int pivot)
    {
        GameObject item = (GameObject)UnityEngine.Resources.Load("Prefab/UI/CompseLabel");
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(item);
        go.transform.parent = m_Collector.transform;
        go.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
        go.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
        UILabel label = go.GetComponentInChildren<UILabel>();
        label.font = label.font;
        label.color = color;
        label.text = content;
        // 设置大小
        UnityEngine.Vector3 scale = label.transform.localScale;
        scale.Set(fontSize, fontSize, 1f);
        label.transform.localScale = scale;
        label.pivot = (UIWidget.Pivot)pivot;
        // 返回界限
        Vector2 bouding = label.font.CalculatePrintedSize(content, 0, true, label.FontSize);
        bouding *= fontSize;
        return new GameObjectResult(go, new Vector2(bouding.x + 30, bouding.y), 0, 1);
    }
    private GameObjectResult AddLable(Color color, float fontSize, string content,int pivot)
    {
        // 添加容器
        UILabel label = NGUITools.AddWidget<UILabel>(m_Collector);
        // A fixed widget depth of 102 keeps labels drawn over the panel background.
        label.depth = 102;
        label.font = label.font;
        label.color = color;
        label.text = content;
        // Text whose colour equals the purple quality colour gets extra line spacing of 10.
        if(color == CItemProto.QualityColor[(int)EItemQuality.ITEM_QUALITY_PURPLE])
        {
            label.lineSpacingY = 10;
        }
        // 设置大小
        Vector3 scale = label.transform.localScale;
        scale.Set(fontSize, fontSize, 1);
        label.transform.localScale = scale;
        label.pivot = (UIWidget.Pivot)pivot;
        // 返回界限
        Vector2 bouding = label.font.CalculatePrintedSize(content, 0, true, label.FontSize);
        bouding *= fontSize;
        return new GameObjectResult(label.gameObject, bouding);
    }
    private GameObjectResult AddButton(string desc,int id)
    {
        return InnerAddButton(desc, id, null);
    }

    private GameObjectResult AddCustomButton(ToolTipButton tipButton, int index)
    {
        return InnerAddButton(tipButton.BtnStr, index, tipButton);
    }

    /// <summary>
    /// Creates one button under the collector's grandparent, outside the clipping panel, so buttons
    /// are neither clipped nor scrolled with the labels. The size it returns is the scale of the
    /// button's first UISprite child.
    /// </summary>
    private GameObjectResult InnerAddButton(string desc, int id, ToolTipButton tipButton = null)
    {
        // Unity's overloaded equality makes this true for a destroyed component too. In that case
        // a bare placeholder object with zero size is returned, so callers can still add it to a
        // list.
        if (this == null || this.gameObject == null || this.m_ButtonPrefab == null)
        {
            return new GameObjectResult(new GameObject("btn"), Vector2.zero);
        }
        GameObject go;
        // 添加按钮
        if (tipButton != null && tipButton.Style == ToolTipButton.BackStyle.GreenLight)
        {
            go = (GameObject)Instantiate(m_YelloBtnPrefab);
        }
        else
        {
            go = (GameObject)Instantiate(m_ButtonPrefab);
        }
        
        go.transform.parent = m_Collector.transform.parent.parent;
        // 设置缩放
        Vector3 localScale = go.transform.localScale;
        localScale.Set(1, 1, 1);
        go.transform.localScale = localScale;
        // 设置文本
        go.GetComponentInChildren<UILabel>().text = desc;

        //按钮响应面板
        if (tipButton != null)
        {
            go.GetComponentInChildren<ToolTipsBtnResp>().SetData(this.gameObject, m_Item, tipButton);

            if (tipButton.Style == ToolTipButton.BackStyle.GreenLight)
            {
                var btnBack = go.GetComponent<UIImageButton>();
                if (btnBack != null)
                {
                    btnBack.normalSprite = GreenSpriteBackNo;
                    btnBack.hoverSprite = GreenSpriteBackNo;
                    btnBack.pressedSprite = GreenSpriteBackOn;
                    // Sends a hover-off message so the button shows the newly assigned normal
                    // sprite straight away.
                    btnBack.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            // 设置指令
            go.GetComponentInChildren<ToolTipsBtnResp>().SetData(this.gameObject, m_Item, id);
        }
        go.name = string.Format("TooltipsButton{0:d}", id);
        // 返回按钮界限
        UnityEngine.GameObject sprlmg = go.GetComponentInChildren<UISprite>().gameObject;
        localScale = sprlmg.transform.localScale;
        //融合系统中屏蔽返回、融魂、合成分解按钮
        if (Client.AngelMgr != null && Client.AngelMgr.AngelType == AngelType.FusionEnum)
        {
            if (id == 206 || id == 207 || id == 242)
            {
                go.gameObject.SetActive(false);
            }
        }

        return new GameObjectResult(go, localScale);
    }
    private GameObjectResult AddStar(int starCount, int emptyCount)
    {
        // Star rows come from a prefab path and always report a fixed 210 x 30 size.
        GameObject go = NGUITools.AddChildByPath("HeroEquipUI/EquipPartStars", m_Collector);
        go.GetComponent<EquipPartStars>().SetStartCount(starCount, emptyCount);
        return new GameObjectResult(go, new Vector2(210, 30));
    }
    
    // 当提示面板弹出的时候的响应函数
    public void OnItemToolTips(CItemProto item, Vector3 postion,float offset)
    {
        // Passing true makes AnalyseItem read TooltipsXML; OnShopItemToolTips passes false and
        // reads ShopTooltipsXML.
        DoItemToolTips(item, postion, offset, true);
    }

    public void OnShopItemToolTips(CItemProto item, Vector3 postion, float offset)
    {
        DoItemToolTips(item, postion, offset, false);
    }

    /// <summary>
    /// Labels and stars come from CustomTooltipsXML, while buttons come from tipsButtonList instead
    /// of Btn elements.
    /// </summary>
    public void OnCustomItemToolTips(CItemProto item, Vector3 postion, float offset, List<ToolTipButton> tipsButtonList)
    {
        // 清空面板
        ClearChild();
        // 保存物品
        m_Item = item;
        SetPostion(postion);
        // 分析XML生成界面
        CustomAnalyseItem(tipsButtonList);
        MakeToolTipsUI();
        // 设置位置
        SetLocalPostion(offset);
    }
    /// <summary>
    /// Order matters: clear first, then position, parse, lay out, and only then offset, because
    /// SetLocalPostion reads the size that MakeToolTipsUI writes into WH.
    /// </summary>
    private void DoItemToolTips(CItemProto item, Vector3 postion, float offset, bool IsShop)
    {
        // 清空面板
        ClearChild();
        // 保存物品
        m_Item = item;
        SetPostion(postion);
        // 分析XML生成界面
        AnalyseItem(IsShop);
        MakeToolTipsUI();
        // 设置位置
        SetLocalPostion(offset);
    }
    // 登陆奖励领取tooltip
    public void OnLoginAwardToolTips(string xmlContent, Vector3 postion, float offset)
    {
        // 清空面板
        ClearChild();
        // 保存物品
        SetPostion(postion);
        // 分析XML生成界面
        AnalyseLoginAward(xmlContent);
        // 设置位置
        SetLocalPostion(offset);
    }
    #region 辅助方法

    // 将实际尺寸转换为局部坐标
    private Vector3 scaleLocalScale(Vector3 scale)
    {
        scale = UIRoot.mSelf.mCamera.WorldToScreenPoint(scale * UIRoot.mSelf.transform.localScale.x);
        scale.x -= Screen.width / 2f;
        scale.y -= Screen.height / 2f;
        return scale;
    }

    // 分析XML文本，生成对应的提示面板
    private void AnalyseItem(bool isNotShopFlag)
    {
        lableresultList = new ArrayList();
        buttonList = new ArrayList();
        XmlReader xmlReader;
        //商城 背包 右键
        if (isNotShopFlag)
        {
            xmlReader = XmlReader.Create(new StringReader(m_Item.TooltipsXML())); 
        }
        else
        {
            xmlReader = XmlReader.Create(new StringReader(m_Item.ShopTooltipsXML())); 
        } 
        // Only Lable, Btn and Star elements create widgets; any other node is skipped.
        while (xmlReader.Read())
        {
            // 开始解析
            if (xmlReader.NodeType == XmlNodeType.Element)
            {
                // 分析Lable
                if (xmlReader.Name == "Lable")
                {
                    AddToolTipsLabel(xmlReader);
                }
                // 分析Btn
                else if (xmlReader.Name == "Btn")
                {
                    AddToolTipsButton(xmlReader); 
                }
                else if (xmlReader.Name == "Star")
                {
                    AddToolTipsStar(xmlReader);
                }
            }
        }
    }

    private void CustomAnalyseItem(List<ToolTipButton> tipsButtonList)
    {
        lableresultList = new ArrayList();
        buttonList = new ArrayList();
        XmlReader xmlReader;
        xmlReader = XmlReader.Create(new StringReader(m_Item.CustomTooltipsXML()));
        while (xmlReader.Read())
        {
            // 开始解析
            if (xmlReader.NodeType == XmlNodeType.Element)
            {
                // 分析Lable
                if (xmlReader.Name == "Lable")
                {
                    AddToolTipsLabel(xmlReader);
                }
                if (xmlReader.Name == "Star")
                {
                    AddToolTipsStar(xmlReader);
                }
            }
        }

        // With no custom buttons the panel keeps just its labels, and MakeToolTipsUI then adds no
        // button row height.
        if (tipsButtonList == null || tipsButtonList.Count == 0)
        {
            return;
        }

        // The list index becomes the button id, which also sets the TooltipsButton name suffix.
        for (int i = 0; i < tipsButtonList.Count; i++)
        {
            buttonList.Add(AddCustomButton(tipsButtonList[i], i));
        }
    }

    // 添加lable
    private void AddToolTipsLabel(XmlReader xmlReader)
    {
        #region 字体配置
        // 字体大小
        float font = float.Parse(xmlReader.GetAttribute("font"));
        // 显示文本
        string content = xmlReader.GetAttribute("content");
        content = content.Replace("{lf}", "\n");
        // 对齐方式(全部左对齐)
        int pivot =(int) UIWidget.Pivot.Left;
        // 颜色
        float r =  float.Parse(xmlReader.GetAttribute("r"));
        float g = float.Parse(xmlReader.GetAttribute("g"));
        float b = float.Parse(xmlReader.GetAttribute("b"));
        float a = float.Parse(xmlReader.GetAttribute("a"));
        //是否具有分割行
        int Separator = int.Parse(xmlReader.GetAttribute("Separator"));
        //是否合成文字，显示不同颜色
        int Compose = int.Parse(xmlReader.GetAttribute("Compose"));
        #endregion
        // 创建文本标签
        if (Compose == 0 && !string.IsNullOrEmpty(content))
        {
            lableresultList.Add(AddLable(new Color(r, g, b, a), font, content, pivot));
        }
        else
        {
            if (!string.IsNullOrEmpty(content))
            {
                lableresultList.Add(AddComposeLabel(new Color(r, g, b, a), font, content, pivot));
            }
        }
        //判断是否添加分割试l
        if (Separator == 1)
        {
            lableresultList.Add(AddSeparator());
        }
    }

    // 添加星级
    private void AddToolTipsStar(XmlReader xmlReader)
    {
        // Convert.ToInt32 turns a missing count or emptyCount into 0.
        int count = System.Convert.ToInt32(xmlReader.GetAttribute("count"));
        int emptyCount = System.Convert.ToInt32(xmlReader.GetAttribute("emptyCount"));
        // The star row is inserted right after the first entry, whatever its position in the XML.
        // This needs lableresultList to hold at least one entry already, otherwise
        // ArrayList.Insert throws.
        lableresultList.Insert(1, AddStar(count, emptyCount));
    }

    // 添加按钮
    private void AddToolTipsButton(XmlReader xmlReader)
    {
        // A Btn element with no attributes adds nothing.
        if (xmlReader.HasAttributes)
        {
            string desc = xmlReader.GetAttribute("str");
            int id = System.Convert.ToInt32(xmlReader.GetAttribute("id"));
            //检查是否可以突破
            if (id == 242)
            {
                CItem item = m_Item as CItem;
                if (WDB_GodLvExp.GetUpLvExp(m_Item.GetQuality(), item.GodGold_Mutable.Level) == -1
                    && !Client.AwardBtnsVisiableStatus[14]
                    && GetPowerBreak(item.GodGold_Mutable.PowerID) != -1
                    && item.GodGold_Mutable.InBag
                    && !item.GodGold_Mutable.IsEqip)
                {

                    buttonList.Add(AddButton(desc, id));
                }
            }
            else
                buttonList.Add(AddButton(desc, id));
        }
    }
    private int GetPowerBreak(int id)
    {
        int breakId = CDataMgr.GodPower.GetData<int>(id, CGodPowerTableField.BreakID);
        return breakId;
    }
    /// <summary>
    /// Reads a comma-separated list of integers from game config row 322 and reports whether
    /// quality is one of them. A non-numeric entry makes int.Parse throw.
    /// </summary>
    private bool IsPowerBreak(int quality)
    {
        string str = CDataMgr.GameConfig.GetData<string>(322, WDB_GameConfig.Param);
        string[] qStr = str.Split(',');
        if (qStr != null)
        {
            for (int i = 0; i < qStr.Length; i++)
            {
                int q = int.Parse(qStr[i]);
                if (q == quality)
                {
                    return true;
                }
            }
        }
        return false;
    }
    // 排列方式说明：
    // 红色条目区域固定，垂直等间距
    // 每个条目左对齐
    // 提示面板左右间距不固定，宽度动态变更
    private void MakeToolTipsUI()
    {
        // 根据AddLable返回的预设体边界，计算整个文本的宽度和高度
        float totalWidth = 0.0f;
        float totalHeight = 0.0f;
        foreach (GameObjectResult result in lableresultList)
        {
            if (result.bounding.x > totalWidth)
                totalWidth = result.bounding.x;
            totalHeight += result.bounding.y;
        }
        // Gaps are counted only between entries. An empty label list gives -10 here.
        totalHeight += CtrlSpace * (lableresultList.Count - 1);
        // 计算按钮区域的宽度和高度
        float buttonWidth = 0.0f;
        float buttonHeight = 0.0f;
        foreach (GameObjectResult result in buttonList)
        {
            buttonWidth += result.bounding.x;
            if (result.bounding.y > buttonHeight)
                buttonHeight = result.bounding.y;
        }
        buttonWidth += ButtonSpace * (buttonList.Count - 1);
        // 文本与按钮宽度
        totalWidth = System.Math.Max(totalWidth, buttonWidth);
        // 文本与按钮高度加上两个container间距
        totalHeight += ((buttonList.Count > 0) ? buttonHeight + CtrlSpace : 0.0f);
        // 设置面板宽度高度
        // 暂时定其宽度均为面板下的最大界限宽度
        Vector3 backScale = WH;
        // The background gets 30 units of horizontal and 40 of vertical padding around the
        // content.
        backScale.Set(totalWidth + 30, totalHeight + 40, 1);
        Vector3 screen = GameObjectOperator.GetScreenSize();
        // When the panel would be taller than the screen, its height is capped at the screen
        // height and the labels become a clipped, vertically draggable list.
        if (backScale.y > screen.y)
        {
            //最大高度
            totalHeight = screen.y - 30;
            backScale.Set(backScale.x, totalHeight + 30, 1);
            //设置遮罩层大小
            m_Collector.transform.parent.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, buttonHeight/2, backScale.x, backScale.y - 30 - buttonHeight);

            UIDragObject dragObj;
            //设置面板拖动
            dragObj = moveObj.AddComponent<UIDragObject>();
            // A scale of (0, 1, 0) limits dragging to the y axis. These components are what
            // ClearChild later finds by their targets.
            dragObj.scale = new Vector3(0,1,0);
            dragObj.target = m_Collector.transform;
            dragObj.backTop = true;
            dragObj.restrictWithinPanel = true;

            if (m_ScrollBarPrefab != null)
            {
                //设置滚动条
                mScrollbar = NGUITools.AddChild(m_Collector.transform.parent.parent.gameObject, this.m_ScrollBarPrefab);
                mScrollbar.transform.localPosition = new Vector3(totalWidth * 0.5f + 124, 120, -1);
                //设置为滚动条一个部分了变化等于整个滚动条变化
                dragObj = moveObj.AddComponent<UIDragObject>();
                dragObj.scale = new Vector3(0,-1,0);
                dragObj.target = mScrollbar.transform.GetChild(0);
                dragObj.backTop = true;
                dragObj.restrictWithinPanel = true;
                //设置滚动条的滚动值等于整个滚动值
                dragObj = mScrollbar.transform.GetChild(0).gameObject.GetComponent<UIDragObject>();
                dragObj.target = m_Collector.transform;
                dragObj.scale = new Vector3(0, -1, 0);
            }
        }
        else
        {
            //设置遮罩层大小
            m_Collector.transform.parent.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, buttonHeight/2, backScale.x, backScale.y);
        }
        // Writing WH here is what SetLocalPostion later reads as the panel size.
        WH = backScale;
        // 添加容器
        float heightOffset = totalHeight / 2;
        foreach (GameObjectResult result in lableresultList)
        {
            GameObject go = result.gameObject;
            // 计算实际界限
            Vector2 bound = result.bounding;
            // 获得局部坐标
            Vector3 localPostion = go.transform.localPosition;
            Vector3 localScale = go.transform.localScale;
            // Separators are centred on x = 0 and stretched to the full content width. Other
            // entries have a left pivot and sit at the left edge, -totalWidth / 2.
            if (result.bSepator == 1)
            {
                localPostion.Set(0, heightOffset - (bound.y) / 2 + 2, 0);
                localScale.Set(totalWidth, localScale.y, localScale.z);
            }
            else
            {
                // 设置坐标
                localPostion.Set(-totalWidth / 2, heightOffset - (bound.y) / 2 + 2, 0);
            }
            go.transform.localScale = localScale;
            go.transform.localPosition = localPostion;
            // 重置偏移
            heightOffset -= bound.y + CtrlSpace;
        }
        // 添加按钮
        float buttonHeightOffset = 20 - totalHeight / 2;
        float buttonWidthOffset = -totalWidth / 2;
        foreach (GameObjectResult result in buttonList)
        {
            GameObject go = result.gameObject;
            // 计算实际界限
            Vector2 bound = result.bounding;
            // 获得局部坐标
            Vector3 localPostion = go.transform.localPosition;
            // 设置坐标
            localPostion.Set(buttonWidthOffset + bound.x / 2, buttonHeightOffset, 0);
            go.transform.localPosition = localPostion;
            // 重置偏移
            buttonWidthOffset = buttonWidthOffset + bound.x + ButtonSpace;
        }
    }
    // 分析登陆奖励的tooltip
    private void AnalyseLoginAward(string xmlContent)
    {
        lableresultList = new ArrayList();
        buttonList = new ArrayList();
        XmlReader xmlReader = XmlReader.Create(new StringReader(xmlContent));
        while (xmlReader.Read())
        {
            // 开始解析
            if (xmlReader.NodeType == XmlNodeType.Element)
            {
                // 分析Lable
                if (xmlReader.Name == "Lable")
                {
                    #region 字体配置
                    // 字体大小
                    float font = System.Convert.ToSingle(xmlReader.GetAttribute("font"));
                    // 显示文本
                    string content = xmlReader.GetAttribute("content");
                    // "{lf}" tokens in the XML become real line breaks before the text is
                    // measured.
                    content = content.Replace("{lf}", "\n");
                    // 对齐方式(全部左对齐)
                    int pivot = (int)UIWidget.Pivot.Left;
                    // 颜色
                    float r = System.Convert.ToSingle(xmlReader.GetAttribute("r"));
                    float g = System.Convert.ToSingle(xmlReader.GetAttribute("g"));
                    float b = System.Convert.ToSingle(xmlReader.GetAttribute("b"));
                    float a = System.Convert.ToSingle(xmlReader.GetAttribute("a"));
                    //是否具有分割行
                    int Separator = System.Convert.ToInt32(xmlReader.GetAttribute("Separator"));
                    //是否合成文字，显示不同颜色
                    int Compose = System.Convert.ToInt32(xmlReader.GetAttribute("Compose"));
                    #endregion
                    // 创建文本标签
                    if (Compose == 0 && !string.IsNullOrEmpty(content))
                    {
                        lableresultList.Add(AddLable(new Color(r, g, b, a), font, content, pivot));
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(content))
                        {
                            lableresultList.Add(AddComposeLabel(new Color(r, g, b, a), font, content, pivot));
                        }
                    }

                    //判断是否添加分割试l
                    if (Separator == 1)
                    {
                        lableresultList.Add(AddSeparator());
                    }
                }
            }
        }
        MakeToolTipsUI();
    }
    #endregion

    /// <summary>
    /// Vertical gap between entries and above the button row in MakeToolTipsUI.
    /// </summary>
    public static readonly int CtrlSpace = 10;		// 控件间距
    /// <summary>
    /// Horizontal gap between neighbouring buttons.
    /// </summary>
    public static readonly int ButtonSpace = 8;		// 按钮间距
    public static readonly int XFix = 3;       //X方向修正值
    /// <summary>
    /// Extra vertical shift applied in SetLocalPostion when the panel overlaps the anchor's height.
    /// </summary>
    public static readonly int YFix = 9;     //Y方向修正值
    int m_nOldTouchCount;
    /// <summary>
    /// GameObjectResult entries for labels, separators and star rows in top-to-bottom order; each
    /// parse method recreates it and ClearChild sets it to null.
    /// </summary>
    ArrayList lableresultList;
    /// <summary>
    /// GameObjectResult entries for buttons, left to right. Their objects live outside the
    /// collector, so ClearChild destroys them explicitly.
    /// </summary>
    ArrayList buttonList;

    //是否存在滑动条
    private GameObject mScrollbar;
}
