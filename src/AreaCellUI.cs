/*
 * Fills one ranking cell with a role name, a server name, a formatted area label and an occupation
 * logo whose sprite, scale and x position depend on the occupation.
 */
using UnityEngine;

public class AreaCellUI : MonoBehaviour {
    public UILabel m_name;

    public UILabel m_area;

    public UILabel m_server;

    public UISprite m_logo; 

    /// <summary>
    /// The occupation picks the sprite wz_{occupation}; for example, occupation 2 gives sprite
    /// wz_2, scale 218 by 253 and x position 15.
    /// </summary>
    public void SetData(int area, string serverName, string roleName, int occupation)
    {
        m_name.text = roleName;
        m_server.text = serverName;
        // 原型策划们绞尽脑汁起了一些名字， 策划只能在客户端弄个映射表

        m_area.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3241), CDataMgr.PVPart.GetData<string>(area, 1));


        // 选择Logo
        m_logo.spriteName = string.Format("wz_{0}", occupation);
        m_logo.MakePixelPerfect();
        Vector3 scale = Vector3.one;
        Vector3 position = m_logo.transform.localPosition;
        // Only occupations 0 to 3 are matched; any other value keeps a scale of one and the logo's
        // current x, and y and z are left as they are.
        switch(occupation)
        {
            case 0:
                scale.x = 253;
                scale.y = 252;
                position.x = 35;
                break;
            case 1:
                scale.x = 125;
                scale.y = 253;
                position.x = 10;
                break;
            case 2:
                scale.x = 218;
                scale.y = 253;
                position.x = 15;
                break;

            case 3:
                scale.x = 130;
                scale.y = 263;
                position.x = 10;
                break;
        }
        m_logo.transform.localPosition = position;
        m_logo.transform.localScale = scale;

    }
}
