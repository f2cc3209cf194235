// Stand-in for the self-service kiosk's voice prompts (its own player is not in the first commit): the
// prompt is spoken by the Windows speech synthesizer; where none is installed it stays silent.
using System;
using System.Speech.Synthesis;
using BN_Utils;

namespace DRAROTRA
{
    public static class SoundHelper
    {
        private static SpeechSynthesizer synthesizer;

        /// <summary>
        /// 播放提示语音 times 次
        /// </summary>
        public static void Play(string text, int times)
        {
            try
            {
                synthesizer = synthesizer ?? new SpeechSynthesizer();
                for (int i = 0; i < times; i++)
                {
                    synthesizer.SpeakAsync(text);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("语音提示失败", ex);
            }
        }

        /// <summary>
        /// 停止提示语音
        /// </summary>
        public static void FaceValidMissing()
        {
            synthesizer?.SpeakAsyncCancelAll();
        }
    }
}
