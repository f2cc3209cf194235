/*
 * Speaks the last issued ticket number and party size using one synthesizer kept per instance.
 */
using PrideTro.ViewModel;
using System.Speech.Synthesis;

namespace PrideTro.Model
{
    /// <summary>
    /// 取号语音
    /// </summary>
    public class QueneVoiceModel
    {
        private readonly SpeechSynthesizer _speech = new SpeechSynthesizer();

        /// <summary>
        /// 播报刚发出的号码
        /// </summary>
        public void VoiceText(MainWindowViewModel vm, int quene_id)
        {
            // SpeakAsync returns immediately; e.g. QueueNo 12 and quene_id 3 are spoken as "12号,
            // 3位, 请稍候".
            this._speech.SpeakAsync(string.Format("{0}号, {1}位, 请稍候", vm.QueueNo, quene_id));
        }
    }
}
