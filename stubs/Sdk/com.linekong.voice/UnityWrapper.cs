// Stand-in for the Java class com.linekong.voice.UnityWrapper: no microphone here, so it records nothing and says so.
using com.unity3d.player;

namespace com.linekong.voice
{
    public class UnityWrapper
    {
        string mObjName = string.Empty;

        void Answer(string method, string msg)
        {
            UnityPlayer.UnitySendMessage(mObjName, method, msg);
        }

        public void setUnityObjName(string objName)
        {
            mObjName = objName;
        }

        public void init(string appKey, string userId, string serverUrl) { }
        public void deinit() { }
        public void setGameID(string gameId) { }
        public void setUserID(string userId) { }
        public void stopPlay() { }
        public void clearCache() { }
        public void clearRecord(string audioId, int type) { }

        public void startRecord(int type)
        {
            Answer("onRecordStart", "no microphone, nothing is recorded");
        }

        public void stopRecord()
        {
            Answer("onRecordFinish", "nothing recorded");
        }

        public void startPlay(string recordId, int type)
        {
            Answer("onPlayerFinish", recordId);
        }

        public void uploadRecord(string recordId)
        {
            Answer("onUploadFinish", recordId + ":1");
        }
    }
}
