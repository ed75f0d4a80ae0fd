/*
 * Parses a UTF-8 XML platform configuration once per process and stores every element under the
 * root into the shared PlatformSDKConfig store by element name. The billing element's value is
 * JSON, and each entry is flattened into extra money-keyed entries. Selected elements are also
 * read back through the store's typed getters and cached in PlatformSDKConfig static fields.
 * Subscribers to AnalyseFinished are notified after a full parse.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Text;
using System;

public  class  PlatformAnalyse
{
    /// <summary>
    /// Static, so it is shared by every instance; it is set before the data is checked, so only the
    /// first call of the process ever parses.
    /// </summary>
    private static bool isInit = false;

	/// <summary>
	/// Raised only when the parse loop runs to its end, not on a repeat call or when the XML marker
	/// is missing.
	/// </summary>
	public static event Action AnalyseFinished;

    /// <summary>
    /// Returns true on every call after the first; the first call returns false, whether it parsed
    /// or rejected the data.
    /// </summary>
    public bool Analyse(byte[] data)
    {
        if (isInit) return true;
        isInit = true;

        string strInfo = Encoding.UTF8.GetString(data, 0, data.Length);

        // Data without the "?xml" marker is rejected without raising AnalyseFinished, yet isInit
        // stays set, so it cannot be retried.
        if (strInfo.IndexOf("?xml") == -1)
        {
            return false;
        }

        using (StringReader sr = new StringReader(strInfo))
        {
            using (XmlReader xmlReader = XmlReader.Create(sr))
            {
                // ReadElementContentAsString already moves the reader past the end tag onto the
                // next node; this flag skips the following Read() so that node is not passed over.
                bool atNextNode = false;
                while (atNextNode || xmlReader.Read())
                {
                    atNextNode = false;
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        string nodeName = xmlReader.Name;

                        // The root is skipped without reading its content, so the next Read()
                        // moves into its children rather than consuming them as one string.
                        if (nodeName.Equals("platformconfig"))
                        {
                            continue;
                        }

                        string value = xmlReader.ReadElementContentAsString();
                        atNextNode = true;

                        // Stored before the typed getters below run, so they read this element's
                        // value instead of falling back to their defaults.
                        PlatformSDKConfig.SharedInstance().AddConfig(nodeName, value);

                        // The value is a JSON array, and each entry holding both "money" and
                        // "index" adds a key of BillingIndex, an underscore and the money; for
                        // example, money 6 with index 2 stores BillingIndex + "_6" mapped to "2".
                        // Entries missing either key are skipped.
                        if (nodeName.Equals(PlatformSDKConfig.BillingIndex))
                        {
                            if (!string.IsNullOrEmpty(value))
                            {
                                LKJson lkJson = new LKJson();
                                LKJsonObj lkJsonObj = lkJson.DeSerializer(value);
                                if (lkJsonObj != null && lkJsonObj.Length > 0)
                                {
                                    for (int i = 0, length = lkJsonObj.Length; i < length; ++i )
                                    {
                                        LKJsonObj tmpObj = lkJsonObj[i];
                                        if (tmpObj != null && tmpObj.ContainsKey("money") && tmpObj.ContainsKey("index"))
                                        {
                                            PlatformSDKConfig.SharedInstance().AddConfig(string.Format("{0}_{1}", PlatformSDKConfig.BillingIndex, tmpObj["money"].ToString()), tmpObj["index"].ToString());
                                        }
                                    }
                                }
                            }
                        }

                        // Each of the following blocks copies one known element into its static
                        // field through a typed getter, whose second argument is the fallback
                        // value.
                        if (nodeName.Equals("lkAccount"))
                        {
                            PlatformSDKConfig.lkAccountSystem = PlatformSDKConfig.SharedInstance().GetBoolConfig(nodeName, true);
                        }

                        if (nodeName.Equals("lkQuickLogin"))
                        {
                            PlatformSDKConfig.lkQuickLogin = PlatformSDKConfig.SharedInstance().GetBoolConfig(nodeName, true);
                        }

                        if (nodeName.Equals("lkPayType"))
                        {
                            PlatformSDKConfig.lkPayType = (SDKPayType)PlatformSDKConfig.SharedInstance().GetIntConfig(nodeName, (int)SDKPayType.ThirdPartyFixed);
                        }

                        if (nodeName.Equals("lkShowAccount"))
                        {
                            PlatformSDKConfig.lkShowAccount = PlatformSDKConfig.SharedInstance().GetBoolConfig(nodeName, true);
                        }

                        if (nodeName.Equals("lkUpdateMode"))
                        {
                            PlatformSDKConfig.lkUpdateMode = (SDKUpdateMode)PlatformSDKConfig.SharedInstance().GetIntConfig(nodeName, (int)SDKUpdateMode.DownloadFromServer);
                        }

                        if (nodeName.Equals("lkRegisterUser"))
                        {
                            PlatformSDKConfig.lkRegisterUser = PlatformSDKConfig.SharedInstance().GetBoolConfig(nodeName, true);
                        }

                        if (nodeName.Equals("lkIosConfig"))
                        {
                            PlatformSDKConfig.lkIosConfig = PlatformSDKConfig.SharedInstance().GetStringConfig(nodeName, string.Empty);
                        }

                        if (nodeName.Equals("lkSendPayToServer"))
                        {
                            PlatformSDKConfig.lkSendPayToServer = PlatformSDKConfig.SharedInstance().GetBoolConfig(nodeName, true);
                        }

                        if (nodeName.Equals("lkCustomCode"))
                        {
                            PlatformSDKConfig.customCode = PlatformSDKConfig.SharedInstance().GetStringConfig(nodeName, string.Empty);
                        }

                    } //if (xmlReader.NodeType == XmlNodeType.Element)
                } //while (xmlReader.Read())
            }
        }

		if (AnalyseFinished != null)
		{
			AnalyseFinished.Invoke();
		}

        return false;
    }
}
