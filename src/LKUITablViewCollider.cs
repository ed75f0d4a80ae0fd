/*
 * Builds five box colliders around a UIPanel's clip rectangle: one covering the clipped area and
 * four strips lying just outside its top, right, bottom and left edges. Start reads clipRange
 * once, where x and y are the centre and z and w the width and height. It resets each collider's
 * transform so that every center is expressed in this object's local space, then places the strips
 * edge to edge with the panel. For example, clipRange (0,0,400,300) with colliderSize left at zero
 * gives strips 400 wide and 300 tall, with the top one centred at y = 0+150+150 = 300.
 */
using System;
using UnityEngine;



//-----------------------UITableView-----------------------

public class LKUITablViewCollider : MonoBehaviour
{
    public UIPanel tablePanel;
    public BoxCollider colliderCenterCom;
    public BoxCollider colliderLeftCom;
    public BoxCollider colliderRightCom;
    public BoxCollider colliderTopCom;
    public BoxCollider colliderBottomCom;
    //区域碰撞区域大小
    public Vector2 colliderSize = Vector2.zero;
    //panel裁剪区域
    private Vector4 panelRange = Vector4.zero;

    void Start()
    {
        panelRange = tablePanel.clipRange;

        // A zero colliderSize means the strip thickness defaults to the panel's own width and
        // height.
        if (colliderSize.Equals(Vector2.zero))
        {
            colliderSize = new Vector2(panelRange.z, panelRange.w);
        }
            
        // Sets this object's depth; the center collider's transform is then moved to z=2 while the
        // strips stay at 0, so the two sit at different depths.
        transform.localPosition = new Vector3(0, 0, -1);
        
        colliderBottomCom.transform.localPosition = Vector3.zero;
        colliderCenterCom.transform.localPosition = new Vector3(0, 0, 2);
        colliderLeftCom.transform.localPosition = Vector3.zero;
        colliderRightCom.transform.localPosition = Vector3.zero;
        colliderTopCom.transform.localPosition = Vector3.zero;

        float halfPanelW = panelRange.z * 0.5f;
        float halfPanelH = panelRange.w * 0.5f;
        float halfColW = colliderSize.x * 0.5f;
        float halfColH = colliderSize.y * 0.5f;

        //colliderTop
        colliderTopCom.center = new Vector3(panelRange.x, panelRange.y + halfPanelH + halfColH, 0);
        // The two-argument Vector3 constructor leaves z at 0, so these colliders are flat in
        // depth.
        colliderTopCom.size = new Vector3(panelRange.z, colliderSize.y);

        //colliderRight
        colliderRightCom.center = new Vector3(panelRange.x + halfPanelW + halfColW, panelRange.y);
        colliderRightCom.size = new Vector3(colliderSize.x, panelRange.w);

        //colliderBottom
        colliderBottomCom.center = new Vector3(panelRange.x, panelRange.y - halfPanelH - halfColH, 0);
        colliderBottomCom.size = new Vector3(panelRange.z, colliderSize.y);

        //colliderLeft
        colliderLeftCom.center = new Vector3(panelRange.x - halfPanelW - halfColW, panelRange.y);
        colliderLeftCom.size = new Vector3(colliderSize.x, panelRange.w);

        //colliderCenter
        colliderCenterCom.center = new Vector3(panelRange.x, panelRange.y, 0);
        colliderCenterCom.size = new Vector3(panelRange.z, panelRange.w);
    }

    void Update()
    {
        
    }
}
