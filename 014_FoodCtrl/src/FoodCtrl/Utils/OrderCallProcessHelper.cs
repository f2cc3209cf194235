/*
 * Announces new orders or calls by speech when the matching Common switch is on. Each call adds a
 * text-and-count entry to the caller's queue and then drains the whole queue, so entries left
 * there by earlier calls are spoken too.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Speech.Synthesis;
using BN_Base.Comm;

namespace FoodCtrl.Utils
{
    /// <summary>
    /// 新点餐/呼叫的语音播报 (设定 IS_ORDER_PC_PLAY / IS_CALL_PC_PLAY 时, 播报 *_PLAY_TEXT *_PLAY_COUNT 次)
    /// </summary>
    public static class OrderCallProcessHelper
    {
        private static SpeechSynthesizer speech;

        public static void OrderProcess(ConcurrentQueue<Dictionary<string, object>> dataVoiceList)
        {
            if (Common.IS_ORDER_PC_PLAY)
            {
                Play(dataVoiceList, Common.ORDER_PLAY_TEXT, Common.ORDER_PLAY_COUNT);
            }
        }

        public static void CallProcess(ConcurrentQueue<Dictionary<string, object>> dataVoiceList)
        {
            if (Common.IS_CALL_PC_PLAY)
            {
                Play(dataVoiceList, Common.CALL_PLAY_TEXT, Common.CALL_PLAY_COUNT);
            }
        }

        private static void Play(ConcurrentQueue<Dictionary<string, object>> dataVoiceList, string text, uint count)
        {
            dataVoiceList.Enqueue(new Dictionary<string, object> { { "text", text }, { "count", count } });
            // One synthesizer is created on first use and reused afterwards.
            speech = speech ?? new SpeechSynthesizer();
            while (dataVoiceList.TryDequeue(out Dictionary<string, object> voice))
            {
                // The count is stored boxed as uint, so it must be unboxed as uint. SpeakAsync
                // only queues the speech, so a count of 3 queues the text three times and returns
                // before speaking ends.
                for (uint i = 0; i < (uint)voice["count"]; i++)
                {
                    speech.SpeakAsync((string)voice["text"]);
                }
            }
        }
    }
}
