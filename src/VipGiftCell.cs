/*
 * When a cell that is not an item award is clicked, shows a tooltip built as label markup from one
 * or two text fields, placed at the cell's world position.
 */
using UnityEngine;

public class VipGiftCell : MonoBehaviour
{
    public string content = string.Empty;
    public string content1 = string.Empty;
    public AwardType type = AwardType.AT_None;

    void OnClick(object o)
    {
        if (type == AwardType.AT_Item)
        { 
            return;
        } 
        if (!string.IsNullOrEmpty(content))
        {
            string xml = string.Empty;
            // When there is a second line, content becomes a yellow heading above a white
            // content1; otherwise content is shown alone in white.
            if (!string.IsNullOrEmpty(content1))
            {
                xml = MakeXMLLable(Color.yellow, 20, content);
                xml += MakeXMLLable(Color.white, 20, content1);
            }
            else
            {
                xml = MakeXMLLable(Color.white, 20, content);
            }
            Client.DoLoginAwardToolTips(MakeXMLLast(xml), gameObject.transform.position, 0f);
        }
    }

    #region xml相关

    string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
    {
        // Font size, the four color channels, Separator and Compose all go in as attributes of one
        // self-closing Lable node, each node ending with a newline.
        return string.Format("<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f}\" g=\"{3:f}\" b=\"{4:f}\" a=\"{5:f}\" Separator=\"{6:d}\"  Compose=\"{7:d}\" />\n", fontSize, content, color.r, color.g, color.b, color.a, Separator, Compose);
    }

    string MakeXMLLast(string nodes)
    {
        return string.Format("<root>\n{0}</root>\n", nodes);
    }
    #endregion
}
