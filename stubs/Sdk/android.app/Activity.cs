// Stand-in for the Java class android.app.Activity: the game's package on this host.
using UnityEngine;

namespace android.app
{
    public class Activity
    {
        // The package is the data folder; "jar:file://" + it + "!/assets/" reaches the streaming assets.
        public string getPackageCodePath()
        {
            return Application.dataPath;
        }
    }
}
