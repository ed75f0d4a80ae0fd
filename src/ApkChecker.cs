/*
 * Scans mApkList in order; at the first name PluginTool reports running, it sends that name to the
 * server as cheat info and returns true.
 */
using net_protocol;
using System.Collections.Generic;

public class ApkChecker : Singleton<ApkChecker>
{
    public List<string> mApkList = new List<string>();

    public bool IsRunning()
    {
        for (int i = 0; i < mApkList.Count; ++i)
        {
            if (Singleton<PluginTool>.Instance.IsRunning(mApkList[i]))
            {
                PBString pb = new PBString();
                pb.str_value = mApkList[i];
                Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_CHEAT_INFO, pb);
                return true;
            }
        }
        // Also reached when mApkList is empty.
        return false;
    }
}
