// The host's voice and network input: what the user says (say) goes to the speech recognizer
// device, and net on|off sets the device's network.
static partial class Program
{
    static partial void Say(string text) { com.miritra.xf.XunfeiActivity.Hear(text); }

    static partial void Network(bool on) { com.miritra.rgbvr.UnityCallAndroid.networkConnected = on; }
}
