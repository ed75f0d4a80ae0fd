/*
 * Parses a recharge configuration XML payload into PayConfig entries held in ConfigList. Analyse
 * decodes the bytes as UTF-8 and rejects text with no XML declaration. It then streams the
 * document and turns each "item" element's attributes into one PayConfig. It returns false on any
 * parse or conversion error.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class PaymentAnalyse
{
    private ArrayList m_ConfigList = new ArrayList();

    public ArrayList ConfigList
    {
        get
        {
            return m_ConfigList;
        }
    }

    public PaymentAnalyse()
    {
    }

    /// <summary>
    /// 解析充值配置文件
    /// </summary>
    public bool Analyse(byte[] data)
    {
        string payXml = Encoding.UTF8.GetString(data, 0, data.Length);
        // Rejected input returns before the list is cleared, so the previous entries remain.
        if (payXml.IndexOf("?xml") == -1)
            return false;

        try
        {
            m_ConfigList.Clear();
            XmlReader reader = XmlReader.Create(new StringReader(payXml));
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "item")
                {
                    PayConfig payCfg = new PayConfig();
                    // Convert.ToInt32 yields 0 for a missing attribute (null) but throws on
                    // non-numeric text, and the catch turns that into a false result.
                    payCfg.Id = Convert.ToInt32(reader.GetAttribute("id"));
                    payCfg.Type = Convert.ToInt32(reader.GetAttribute("type"));
                    payCfg.Icon = reader.GetAttribute("icon");
                    payCfg.Price = Convert.ToInt32(reader.GetAttribute("price"));
                    payCfg.Number = Convert.ToInt32(reader.GetAttribute("number"));
                    payCfg.Pid = reader.GetAttribute("pid");

                    // The bonus is set only when the attribute is present and non-empty; otherwise
                    // addPrecent keeps its PayConfig default.
                    if (!string.IsNullOrEmpty(reader.GetAttribute("add")))
                    {
                        payCfg.addPrecent = Convert.ToInt32(reader.GetAttribute("add"));
                    }

                    m_ConfigList.Add(payCfg);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            return false;
        }
        return true;
    }
}
