/*
 * Backs the voice-announcement settings screen, exposing bindable commands for three broadcast
 * sections (staff, scanned orders, calling) plus a voice test. Each section keeps its own text and
 * repeat count, which the edit commands pass into a setting dialog and then hand to the matching
 * EditStaffPlay, EditOrderPlay or EditCallPlay helper. Keyboard-input commands overwrite a
 * section's text and persist it through SaveVoiceSettings. Play commands build or read that text
 * and pass it to the speech helpers, and submit commands stop local playback.
 */
#region 引入
using System;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Windows;
using Newtonsoft.Json;
using MaterialDesignThemes.Wpf;
using BasicDataUtils.DataReference;
using BN_Base.ViewModels;
using BN_Base.Commands;
using SysConfigInfoUtils.StaffVoice;
using AppContext = BN_Base.AppContext;
#endregion

namespace SystemConfigure.ViewModels.StaffVoice {
    public partial class StaffVoiceViewModel : BaseViewModel {

        /// <summary>
        /// Staff section commands. Every command in this class is built with a CanExecute of o
        /// =&gt; true, so its bound button is never disabled.
        /// </summary>
        public DelegateCommand OnClickStaffNoCommand { get; set; }

        public DelegateCommand OnClickItemNameCommand { get; set; }

		public DelegateCommand OnClickRoomNoCommand { get; set; }
		public DelegateCommand OnClickServerTypeCommand { get; set; }
		public DelegateCommand OnClickItemTimeCommand { get; set; }
		public DelegateCommand OnClickClearPlayTextCommand { get; set; }
		public DelegateCommand OnClickPlayCommand { get; set; }
		public DelegateCommand OnClickStaffSubmitCommand { get; set; }

		#region "scan code man rounds"
		/// <summary>
		/// Order section commands; they read and write OrderPlayText and OrderPlayCount rather than
		/// the staff pair.
		/// </summary>
		public DelegateCommand OnClickOrderRoomNoCommand { get; set; }
		public DelegateCommand OnClickOrderItemNameCommand { get; set; }
		public DelegateCommand OnClickOrderItemCountCommand { get; set; }
		public DelegateCommand OnClickOrderItemUnitCommand { get; set; }
		public DelegateCommand OnClickClearOrderPlayTextCommand { get; set; }
		public DelegateCommand OnClickOrderPlayCommand { get; set; }
		public DelegateCommand OnClickOrderSubmitCommand { get; set; }
		#endregion

		#region "calling"
		/// <summary>
		/// Calling section commands, working on CallPlayText and CallPlayCount.
		/// </summary>
		public DelegateCommand OnClickCallRoomNoCommand { get; set; }
		public DelegateCommand OnClickCallItemNameCommand { get; set; }
		public DelegateCommand OnClickCallItemCountCommand { get; set; }
		public DelegateCommand OnClickClearCallPlayTextCommand { get; set; }
		public DelegateCommand OnClickCallPlayCommand { get; set; }
		public DelegateCommand OnClickCallSubmitCommand { get; set; }
		#endregion

		#region "语音测试"
		/// <summary>
		/// Submit loads room order info via GetRoomOrderInfo; Play speaks the current order text.
		/// </summary>
		public DelegateCommand OnClickVoiceSubmitCommand { get; set; }
		public DelegateCommand OnClickVoicePlayCommand { get; set; }
		#endregion
		/// <summary>
		/// 播报次数
		/// </summary>
		public UInt32 PlayCount { get; set; }

        /// <summary>
        /// Staff broadcast text; each staff edit dialog is seeded with it and PlayCount.
        /// </summary>
        public String PlayText { get; set; }
        public UInt32 OrderPlayCount { get; set; }
        public String OrderPlayText { get; set; }
        public UInt32 CallPlayCount { get; set; }
        public String CallPlayText { get; set; }

        /// <summary>
        /// The getter always returns true and the setter discards any value, so bindings cannot
        /// change it and order playback always takes the JudgeAndPlayText branch.
        /// </summary>
        public bool RefundCallNoPlay { get { return true; } set { } }
        /// <summary>
        /// Created first because RefreshVoicDataList runs at the end of the constructor.
        /// </summary>
        public ObservableCollection<string> SourceVoices { get; set; }
        public int SelectVoiceIndex { get; set; }
        public int VoiceRate { get; set; }

        public StaffVoiceViewModel() {
            this.SourceVoices = new ObservableCollection<string>();
            // The first four handlers take no parameter and are wrapped in lambdas that ignore the
            // command argument; the rest accept it directly as object d.
            this.OnClickStaffNoCommand = new DelegateCommand(d => this.OnTriggerStaffNoClick(), o => true);
            this.OnClickItemNameCommand = new DelegateCommand(d => this.OnTriggerItemNameClick(), o => true);
            this.OnClickRoomNoCommand = new DelegateCommand(d => this.OnTriggerRoomNoClick(), o => true);
            this.OnClickServerTypeCommand = new DelegateCommand(d => this.OnTriggerServerTypeClick(), o => true);
            this.OnClickItemTimeCommand = new DelegateCommand(this.OnTriggerItemTimeClick, o => true);
            this.OnClickClearPlayTextCommand = new DelegateCommand(this.OnTriggerClearPlayTextClick, o => true);
            this.OnClickPlayCommand = new DelegateCommand(this.OnTriggerPlayClick, o => true);
            this.OnClickStaffSubmitCommand = new DelegateCommand(this.OnTriggerStaffSubmitClick, o => true);
            this.OnClickOrderRoomNoCommand = new DelegateCommand(this.OnTriggerOrderRoomNoClick, o => true);
            this.OnClickOrderItemNameCommand = new DelegateCommand(this.OnTriggerOrderItemNameClick, o => true);
            this.OnClickOrderItemCountCommand = new DelegateCommand(this.OnTriggerOrderItemCountClick, o => true);
            this.OnClickOrderItemUnitCommand = new DelegateCommand(this.OnTriggerOrderItemUnitClick, o => true);
            this.OnClickClearOrderPlayTextCommand = new DelegateCommand(this.OnTriggerClearOrderPlayTextClick, o => true);
            this.OnClickOrderPlayCommand = new DelegateCommand(this.OnTriggerOrderPlayClick, o => true);
            this.OnClickOrderSubmitCommand = new DelegateCommand(this.OnTriggerOrderSubmitClick, o => true);
            this.OnClickCallRoomNoCommand = new DelegateCommand(this.OnTriggerCallRoomNoClick, o => true);
            this.OnClickCallItemNameCommand = new DelegateCommand(this.OnTriggerCallItemNameClick, o => true);
            this.OnClickCallItemCountCommand = new DelegateCommand(this.OnTriggerCallItemCountClick, o => true);
            this.OnClickClearCallPlayTextCommand = new DelegateCommand(this.OnTriggerClearCallPlayTextClick, o => true);
            this.OnClickCallPlayCommand = new DelegateCommand(this.OnTriggerCallPlayClick, o => true);
            this.OnClickCallSubmitCommand = new DelegateCommand(this.OnTriggerCallSubmitClick, o => true);
            this.OnClickVoiceSubmitCommand = new DelegateCommand(this.OnTriggerVoiceSubmitClick, o => true);
            this.OnClickVoicePlayCommand = new DelegateCommand(this.OnTriggerVoicePlayClick, o => true);
            this.RefreshVoicDataList();
        }

		#region 命令
		/// <summary>
		/// Opens the dialog with the current staff text and count and passes it to EditStaffPlay;
		/// the three handlers below follow the same pattern with other dialog types.
		/// </summary>
		private void OnTriggerStaffNoClick() {
			this.EditStaffPlay(new StaffNoShowSetWindow {
				EditPlayText = this.PlayText,
				EditPlayCount = this.PlayCount
			});
		}

		private void OnTriggerItemNameClick() {
			this.EditStaffPlay(new ItemNameShowSetWindow {
				EditPlayText = this.PlayText,
				EditPlayCount = this.PlayCount
			});
		}

		private void OnTriggerRoomNoClick() {
			this.EditStaffPlay(new RoomNoShowSetWindow {
				EditPlayText = this.PlayText,
				EditPlayCount = this.PlayCount
			});
		}

		private void OnTriggerServerTypeClick() {
			this.EditStaffPlay(new ServerShowSetWindow {
				EditPlayText = this.PlayText,
				EditPlayCount = this.PlayCount
			});
		}

		private void OnTriggerItemTimeClick(object d) {
			// Runs only if the keyboard window was shown and produced an input object. The typed
			// text replaces PlayText completely rather than being appended, and is saved at once.
			if(DevicesHelper.JudgeAndDisplayKeyboardWindow() && AppSession.KeyBoardInput != null) {
				this.PlayText = AppSession.KeyBoardInput.InputText;
				this.SaveVoiceSettings();
			}
		}

		private void OnTriggerClearPlayTextClick(object d) {
            // Clears only the in-memory text; nothing is saved here, unlike the keyboard handlers.
            this.PlayText = string.Empty;
        }

		private void OnTriggerPlayClick(object d) {
			// Does nothing while the staff voice timer is already running.
			if(!AppContext.StaffVoiceTimerIsStart) {
				VoiceConfigModel instance = BaseConfigModel.VoiceConfig;
				// With "google", only the menu, room and serv voice types speak; with "hk-voice",
				// any type except "none" does.
				if((instance.SelectVoice == "google")) {
					if((instance.DoubleDownConfig.VoiceType == "menu" || (instance.DoubleDownConfig.VoiceType == "room") || (instance.DoubleDownConfig.VoiceType == "serv"))) {
						if(AppContext.StaffTimer != null) {
							// LoopTaskTime is in minutes and the timer in milliseconds, e.g. "5"
							// gives 60000 * 5 = 300000 ms. int.Parse throws if the text is not an
							// integer. If StaffTimer is null, the interval is skipped but speech
							// still runs.
							AppContext.StaffTimer.Interval = 60000 * int.Parse(instance.DoubleDownConfig.LoopTaskTime);
						}
						this.StaffPlaySpeak();
					}
				} else if((instance.SelectVoice == "hk-voice" && instance.DoubleDownConfig.VoiceType != "none")) {
					if(AppContext.StaffTimer != null) {
						AppContext.StaffTimer.Interval = 60000 * int.Parse(instance.DoubleDownConfig.LoopTaskTime);
					}
					this.StaffPlaySpeak();
				}
			}
		}

		private void OnTriggerStaffSubmitClick(object d) {
			// Submitting the staff section stops local playback.
			this.StopLocalPlayer();
		}

		/// <summary>
		/// Same dialog pattern as the staff edits, but seeded from the order text and count and
		/// handed to EditOrderPlay.
		/// </summary>
		private void OnTriggerOrderRoomNoClick(object d) {
			this.EditOrderPlay(new RoomNoShowSetWindow {
				EditPlayText = this.OrderPlayText,
				EditPlayCount = this.OrderPlayCount
			});
		}

		private void OnTriggerOrderItemNameClick(object d) {
			this.EditOrderPlay(new ItemNameShowSetWindow {
				EditPlayText = this.OrderPlayText,
				EditPlayCount = this.OrderPlayCount
			});
		}

		private void OnTriggerOrderItemCountClick(object d) {
			this.EditOrderPlay(new ItemCountShowSetWindow {
				EditPlayText = this.OrderPlayText,
				EditPlayCount = this.OrderPlayCount
			});
		}

		private void OnTriggerOrderItemUnitClick(object d) {
			this.EditOrderPlay(new ItemUnitShowSetWindow {
				EditPlayText = this.OrderPlayText,
				EditPlayCount = this.OrderPlayCount
			});
		}

		private void OnTriggerClearOrderPlayTextClick(object d) {
			// Despite the "Clear" name, replaces OrderPlayText with keyboard input and saves it,
			// under the same keyboard-window conditions as the staff time handler.
			if(DevicesHelper.JudgeAndDisplayKeyboardWindow() && AppSession.KeyBoardInput != null) {
				this.OrderPlayText = AppSession.KeyBoardInput.InputText;
				this.SaveVoiceSettings();
			}
		}

		private void OnTriggerOrderPlayClick(object d) {
			// 生成文本
			this.GeneratorOrderText();
			if(this.RefundCallNoPlay) {
				// The UInt32 count is cast to int for the play helper.
				this.JudgeAndPlayText(this.OrderPlayText, (int)this.OrderPlayCount);

			} else {
				this.PlayNextSound();
			}
		}

		private void OnTriggerOrderSubmitClick(object d) {
			// Stops local playback, as the staff and call submits do.
			this.StopLocalPlayer();
		}

		/// <summary>
		/// Call edits use the same dialogs as order edits except for item name, which uses
		/// CallItemNameShowSetWindow; all go to EditCallPlay.
		/// </summary>
		private void OnTriggerCallRoomNoClick(object d) {
			this.EditCallPlay(new RoomNoShowSetWindow {
				EditPlayText = this.CallPlayText,
				EditPlayCount = this.CallPlayCount
			});
		}

		private void OnTriggerCallItemNameClick(object d) {
			this.EditCallPlay(new CallItemNameShowSetWindow {
				EditPlayText = this.CallPlayText,
				EditPlayCount = this.CallPlayCount
			});
		}

		private void OnTriggerCallItemCountClick(object d) {
			this.EditCallPlay(new ItemCountShowSetWindow {
				EditPlayText = this.CallPlayText,
				EditPlayCount = this.CallPlayCount
			});
		}

		private void OnTriggerClearCallPlayTextClick(object d) {
			// Like the order version, overwrites CallPlayText from the keyboard and saves it
			// instead of clearing it.
			if(DevicesHelper.JudgeAndDisplayKeyboardWindow() && AppSession.KeyBoardInput != null) {
				this.CallPlayText = AppSession.KeyBoardInput.InputText;
				this.SaveVoiceSettings();
			}
		}

		private void OnTriggerCallPlayClick(object d) {
			// Builds the call text first, then plays it CallPlayCount times via JudgeAndPlayText.
			this.GeneratorCallText();
			this.JudgeAndPlayText(this.CallPlayText, (int)this.CallPlayCount);
		}

		private void OnTriggerCallSubmitClick(object d) {
			this.StopLocalPlayer();
		}

		private void OnTriggerVoiceSubmitClick(object d) {
			// The voice-test submit loads room order info instead of stopping playback.
			this.GetRoomOrderInfo();
		}

		private void OnTriggerVoicePlayClick(object d) {
			// Unlike the order play command, this speaks OrderPlayText as it stands without
			// regenerating it first.
			this.JudgeAndPlayText(this.OrderPlayText, (int)this.OrderPlayCount);
		}
        #endregion
	}
}
