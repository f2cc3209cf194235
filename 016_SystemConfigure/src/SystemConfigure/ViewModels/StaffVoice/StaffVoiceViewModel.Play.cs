/*
 * Loads, edits, saves and test-plays three voice announcements (staff, order and call), each made
 * of a text and a repeat count. Static LoadVoiceSettings reads the stored values into Common, and
 * the view model copies Common into its own properties. The edit windows write changes back, and
 * SaveVoiceSettings stores all six values. Test playback reuses one SpeechSynthesizer that queues
 * speech asynchronously, and StopLocalPlayer cancels that queue.
 */
using System;
using System.Linq;
using System.Speech.Synthesis;
using BBA01.Services;
using BN_Base.Comm;
using SysConfigInfoUtils.StaffVoice;
using SystemConfigure.ViewModels.TicketPrint;

namespace SystemConfigure.ViewModels.StaffVoice {
    /// <summary>
    /// 播报: 设定的文本与次数 (Common 的 *_PLAY_TEXT / *_PLAY_COUNT), 以本机的语音合成 (System.Speech) 试播
    /// </summary>
    public partial class StaffVoiceViewModel {
        /// <summary>
        /// Created on the first playback and kept afterwards, so StopLocalPlayer can cancel
        /// whatever is queued; it is null before any playback.
        /// </summary>
        private SpeechSynthesizer speech;

        /// <summary>
        /// 读入设定的播报文本与次数, 列出本机的语音
        /// </summary>
        private void RefreshVoicDataList() {
            // Reads Common, so the values shown are those loaded by LoadVoiceSettings or saved
            // earlier in this run.
            this.PlayText = Common.STAFF_PLAY_TEXT;
            this.PlayCount = Common.STAFF_PLAY_COUNT;
            this.OrderPlayText = Common.ORDER_PLAY_TEXT;
            this.OrderPlayCount = Common.ORDER_PLAY_COUNT;
            this.CallPlayText = Common.CALL_PLAY_TEXT;
            this.CallPlayCount = Common.CALL_PLAY_COUNT;
            try {
                // A short-lived synthesizer is used only to list the installed voices, and their
                // names are appended to SourceVoices without clearing it first.
                using (var synthesizer = new SpeechSynthesizer()) {
                    foreach (var voice in synthesizer.GetInstalledVoices()) {
                        this.SourceVoices.Add(voice.VoiceInfo.Name);
                    }
                }
            }
            catch (Exception ex) {
                BN_Utils.LogHelper.Error("没有可用的语音", ex);
            }
        }

        /// <summary>
        /// 启动时读入保存的播报文本与次数 (014 的点单/呼叫播报读 Common)
        /// </summary>
        public static void LoadVoiceSettings() {
            // Convert.ToString turns a null stored value into an empty string, so a missing text
            // loads as empty.
            Common.STAFF_PLAY_TEXT = Convert.ToString(TicketPrintViewModel.GetReg(nameof(Common.STAFF_PLAY_TEXT)));
            Common.STAFF_PLAY_COUNT = GetPlayCount(nameof(Common.STAFF_PLAY_COUNT));
            Common.ORDER_PLAY_TEXT = Convert.ToString(TicketPrintViewModel.GetReg(nameof(Common.ORDER_PLAY_TEXT)));
            Common.ORDER_PLAY_COUNT = GetPlayCount(nameof(Common.ORDER_PLAY_COUNT));
            Common.CALL_PLAY_TEXT = Convert.ToString(TicketPrintViewModel.GetReg(nameof(Common.CALL_PLAY_TEXT)));
            Common.CALL_PLAY_COUNT = GetPlayCount(nameof(Common.CALL_PLAY_COUNT));
        }

        private static uint GetPlayCount(string key) {
            // A missing or non-numeric value leaves count at 0, and JudgeAndPlayText plays nothing
            // for 0.
            uint.TryParse(Convert.ToString(TicketPrintViewModel.GetReg(key)), out uint count);
            return count;
        }

        /// <summary>
        /// 页上的播报文本与次数改为设定并保存
        /// </summary>
        public void SaveVoiceSettings() {
            // Null texts become empty strings. Common is updated before storage, so the new values
            // take effect at once.
            Common.STAFF_PLAY_TEXT = this.PlayText ?? string.Empty;
            Common.STAFF_PLAY_COUNT = this.PlayCount;
            Common.ORDER_PLAY_TEXT = this.OrderPlayText ?? string.Empty;
            Common.ORDER_PLAY_COUNT = this.OrderPlayCount;
            Common.CALL_PLAY_TEXT = this.CallPlayText ?? string.Empty;
            Common.CALL_PLAY_COUNT = this.CallPlayCount;
            // Each value is stored under its Common field name, the same keys that
            // LoadVoiceSettings reads.
            TicketPrintViewModel.SetReg(nameof(Common.STAFF_PLAY_TEXT), Common.STAFF_PLAY_TEXT);
            TicketPrintViewModel.SetReg(nameof(Common.STAFF_PLAY_COUNT), Common.STAFF_PLAY_COUNT);
            TicketPrintViewModel.SetReg(nameof(Common.ORDER_PLAY_TEXT), Common.ORDER_PLAY_TEXT);
            TicketPrintViewModel.SetReg(nameof(Common.ORDER_PLAY_COUNT), Common.ORDER_PLAY_COUNT);
            TicketPrintViewModel.SetReg(nameof(Common.CALL_PLAY_TEXT), Common.CALL_PLAY_TEXT);
            TicketPrintViewModel.SetReg(nameof(Common.CALL_PLAY_COUNT), Common.CALL_PLAY_COUNT);
        }

        /// <summary>
        /// 设定窗口: 确定且有改动时, 取回文本与次数 (apply) 并保存
        /// </summary>
        private void EditPlay(ShowSetWindow window, Action<string, uint> apply) {
            // The values are captured before the window is shown so an unchanged confirmation can
            // be detected; for example, the same text with the count going from 2 to 3 still
            // saves.
            string text = window.EditPlayText;
            uint count = window.EditPlayCount;
            // Cancelling, or confirming without any edit, changes nothing and writes nothing.
            if (window.ShowDialog() == true && (window.EditPlayText != text || window.EditPlayCount != count)) {
                apply(window.EditPlayText, window.EditPlayCount);
                // Saves all six settings, not only the pair that was edited.
                this.SaveVoiceSettings();
            }
        }

        private void EditStaffPlay(ShowSetWindow window) {
            this.EditPlay(window, (text, count) => { this.PlayText = text; this.PlayCount = count; });
        }

        private void EditOrderPlay(ShowSetWindow window) {
            this.EditPlay(window, (text, count) => { this.OrderPlayText = text; this.OrderPlayCount = count; });
        }

        private void EditCallPlay(ShowSetWindow window) {
            this.EditPlay(window, (text, count) => { this.CallPlayText = text; this.CallPlayCount = count; });
        }

        /// <summary>
        /// 试播技师语音
        /// </summary>
        private void StaffPlaySpeak() {
            // The uint count is cast to int, and a count of 0 plays nothing.
            this.JudgeAndPlayText(this.PlayText, (int)this.PlayCount);
        }

        /// <summary>
        /// 停止试播
        /// </summary>
        private void StopLocalPlayer() {
            // Does nothing when nothing has been played yet, because speech is still null.
            this.speech?.SpeakAsyncCancelAll();
        }

        /// <summary>
        /// 点单播报的文本: 未填时用设定的文本
        /// </summary>
        private void GeneratorOrderText() {
            if (string.IsNullOrEmpty(this.OrderPlayText))
                this.OrderPlayText = Common.ORDER_PLAY_TEXT;
        }

        /// <summary>
        /// 呼叫播报的文本: 未填时用设定的文本
        /// </summary>
        private void GeneratorCallText() {
            if (string.IsNullOrEmpty(this.CallPlayText))
                this.CallPlayText = Common.CALL_PLAY_TEXT;
        }

        /// <summary>
        /// 有文本时以所选的语音与语速播报 count 次
        /// </summary>
        private void JudgeAndPlayText(string text, int count) {
            // Blank text or a non-positive count returns before any synthesizer is created.
            if (string.IsNullOrWhiteSpace(text) || count <= 0)
                return;
            // Reused across calls, so speech from several calls queues on one instance and a
            // single cancel stops it all.
            this.speech = this.speech ?? new SpeechSynthesizer();
            // An out-of-range index keeps the voice that was selected before, or the default
            // voice.
            if (this.SelectVoiceIndex >= 0 && this.SelectVoiceIndex < this.SourceVoices.Count)
                this.speech.SelectVoice(this.SourceVoices[this.SelectVoiceIndex]);
            // Clamped to the -10 to 10 range that SpeechSynthesizer.Rate accepts; for example
            // VoiceRate 15 becomes 10 and -12 becomes -10.
            this.speech.Rate = Math.Max(-10, Math.Min(10, this.VoiceRate));
            for (int i = 0; i < count; i++) {
                // Each SpeakAsync call queues one repetition, so the loop returns at once and a
                // count of 3 plays the text three times in sequence.
                this.speech.SpeakAsync(text);
            }
        }

        /// <summary>
        /// 播报一次点单文本
        /// </summary>
        private void PlayNextSound() {
            // Plays once, whatever OrderPlayCount is.
            this.JudgeAndPlayText(this.OrderPlayText, 1);
        }

        /// <summary>
        /// 房间点单的播报文本 (IBBA01Service.GetVoiceText)
        /// </summary>
        private void GetRoomOrderInfo() {
            // Passes an empty object; a null result becomes an empty string, which then plays
            // nothing.
            this.OrderPlayText = Convert.ToString(new BBA01Service().GetVoiceText(new { }));
        }
    }
}
