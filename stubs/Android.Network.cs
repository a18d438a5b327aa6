// Replacement for the app's Android side of the phone's network state (not in the repository):
// isNetworkConnected answers "true" or "false" through NetState to the feedback screen's root,
// whose Speech takes the Android side's messages.
namespace com.miritra.rgbvr
{
    public partial class UnityCallAndroid
    {
        /// <summary>The phone's network state.</summary>
        public static bool networkConnected = true;

        /// <summary>The object that takes the network answer.</summary>
        public const string speechReceiver = "UIRootFeedBack";

        public static void isNetworkConnected(object context)
        {
            com.unity3d.player.UnityPlayer.UnitySendMessage(speechReceiver, "NetState", networkConnected ? "true" : "false");
        }
    }
}
