// Replacement for the app's Android side of voice feedback (not in the repository): the speech
// recognizer, a device fed by what the user says through the host (say), and the feedback service,
// which answers from the device's network state (stubs/Android.Network.cs; host: net on|off) and
// keeps each text it sends in a file under the persistent data folder. Both answer through
// UnityPlayer.UnitySendMessage to the object whose Speech script receives the Android side's messages.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using com.unity3d.player;

namespace com.miritra.xf
{
    public class XunfeiActivity
    {
        /// <summary>Zero volume readings that end an utterance (the pause after speech).</summary>
        public const int Silence = 10;

        public static object context;
        public static string language = "en_us";
        /// <summary>True from startRecognizer until an utterance is heard or endSpeech.</summary>
        public static bool listening;
        private static readonly Queue<string[]> pending = new Queue<string[]>();

        static XunfeiActivity() { UnityEngine.Engine.BeforeFrame += Deliver; }

        public static void init(object activity) { context = activity; }

        /// <summary>Sets the recognition language from the phone's: Mandarin for Chinese, else English.</summary>
        public static void judgeLanguage()
        {
            language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? "zh_cn" : "en_us";
        }

        public static void startRecognizer(object activity)
        {
            context = activity;
            pending.Clear();
            listening = true;
        }

        /// <summary>Stops listening; what was not yet delivered is dropped.</summary>
        public static void endSpeech()
        {
            listening = false;
            pending.Clear();
        }

        /// <summary>
        /// What the user says while the recognizer listens. Over the next frames, one reading a frame:
        /// a volume for each character (0 for a space), the pause that ends the speech, then the end of
        /// speech and the text; with no text, the pause and the error "no speech" (10118).
        /// </summary>
        public static void Hear(string text)
        {
            if (!listening) return;
            listening = false;
            foreach (char c in text) pending.Enqueue(new[] { "GetVolume", char.IsWhiteSpace(c) ? "0" : (1 + c % 30).ToString() });
            for (int i = 0; i < Silence; i++) pending.Enqueue(new[] { "GetVolume", "0" });
            if (text.Length == 0)
            {
                pending.Enqueue(new[] { "GetError", "10118" });
                return;
            }
            pending.Enqueue(new[] { "ReturnEnd", "end" });
            pending.Enqueue(new[] { "GetResult", text });
        }

        private static void Deliver()
        {
            if (pending.Count == 0) return;
            string[] message = pending.Dequeue();
            UnityPlayer.UnitySendMessage(rgbvr.UnityCallAndroid.speechReceiver, message[0], message[1]);
        }
    }
}

namespace com.miritra.rgbvr
{
    public partial class UnityCallAndroid
    {
        /// <summary>Sends the feedback: kept, one a line, in feedback.txt under the persistent data folder.</summary>
        public static void postAdvice(string advice)
        {
            if (!networkConnected)
            {
                UnityPlayer.UnitySendMessage(speechReceiver, "SendFailed", "no network");
                return;
            }
            File.AppendAllText(Path.Combine(UnityEngine.Application.persistentDataPath, "feedback.txt"), advice + "\n");
            UnityPlayer.UnitySendMessage(speechReceiver, "SendSuccess", "ok");
        }
    }
}
