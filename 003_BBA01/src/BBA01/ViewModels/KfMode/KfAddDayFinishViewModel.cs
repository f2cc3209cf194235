/*
 * Drives a confirmation dialog for a room. The constructor builds the prompt text from the day
 * count, type and charge, and defines the confirm command. Under a loading indicator, the command
 * writes a card for each guest row through the view. The first failure disables that card through
 * the service, removes the row, shows an error and stops. Each success records the card id and
 * sets the room card. Once every row has succeeded, the dialog logs, refreshes the room list,
 * clears the error label and closes, with this work run on the view's dispatcher. bba01Service is
 * not set here and must be assigned before the command runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using BBA01.Views.OpenRoom2;
using BBA01.IServices;
using BBA01.Models;
using System.Collections.ObjectModel;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfAddDayFinishViewModel : BaseViewModel
    {
        public KfDRoomModel model { get; set; }
        public String TextInfo { get; set; }
        public String IsVisDepositInfo { get; set; }
        public ObservableCollection<KfAddDayFinishCustInfo> SourceCustInfo { get; set; }
        public KfAddDayFinishView view { get; set; }
        public DelegateCommand OnAddDepositCommand { get; set; }

        /// <summary>
        /// Used only in the log line written after all cards succeed.
        /// </summary>
        public string expectTime { get; set; }

        public IBBA01Service bba01Service { get; set; }

        public KfAddDayFinishViewModel(KfAddDayFinishView view, KfDRoomModel model, int type, int days, double money, string expectTime)
        {
            this.view = view;

            this.model = model;

            this.SourceCustInfo = new ObservableCollection<KfAddDayFinishCustInfo>();

            this.expectTime = expectTime;

            this.OnAddDepositCommand = new DelegateCommand((e) =>
            {
                this.ShowLoading(async () =>
                {
                    try
                    {
                        // 登録したお客様を調べる
                        List<KfAddDayFinishCustInfo> dataList = new List<KfAddDayFinishCustInfo>();
                        foreach (KfAddDayFinishCustInfo item in this.SourceCustInfo)
                        {
                            String sRfid;

                            // ルームカードを登録する。
                            int ret = this.view.BLL_PrecallProccess(item.Param, out sRfid);
                            if (ret < 0)
                            {
                                Dictionary<string, string> param = new Dictionary<string, string>
                                {
                                    { "roomNo", item.RoomNo },
                                    { "card", item.Param },
                                    { "disable", "1" }
                                };
                                // The index is taken before the service call so that the row can
                                // be removed by position afterwards.
                                int index = this.SourceCustInfo.IndexOf(item);
                                this.bba01Service.UpdateRoomLock(param); //写卡失败: 停用该房卡
                                // Removing from the collection being enumerated is followed at
                                // once by return, so the loop never resumes over the changed list.
                                this.SourceCustInfo.RemoveAt(index);
                                this.ShowErrMsg("写房卡失败: " + item.CustName);
                                // This leaves the whole command. Cards already written for earlier
                                // rows stay written, and the dialog stays open.
                                return;
                            }
                            else
                            {
                                // This is overwritten for each row, so after the loop it holds the
                                // last guest's card id.
                                this.model.RfidUUID = sRfid;

                                dataList.Add(item);
                                this.view.Hide();
                                // A row labelled "制卡" maps to type 1, which always shows the card.
                                // Any other label maps to type 2, which shows it only when the id
                                // is non-empty.
                                this.SetRoomCard(item.RoomNo, item.LeaveTime, item.FuncName == "制卡" ? 1 : 2, sRfid);
                            }
                        }
                        // The Count > 0 check keeps an empty guest list from closing the dialog.
                        // With 3 rows all written, dataList has 3 items and the finish block runs.
                        if (this.SourceCustInfo.Count > 0 && dataList.Count == this.SourceCustInfo.Count)
                        {
                            LogHelper.Instance.Log("续住房卡 " + this.model.RoomNo + ": " + dataList.Count);

                            await this.view.Dispatcher.Invoke(async () =>
                            {
                                // メインUIで今日中メッセージ処理を実行
                                foreach (KfAddDayFinishCustInfo item in dataList)
                                {
                                    LogHelper.Instance.Log("房卡已写: " + item.RoomNo + " " + item.CustName);
                                }

                                string content = "续住至 " + this.expectTime;
                                LogHelper.Instance.Log(this.model.RoomNo + " " + content);

                                this.view.RefreshRoomList();

                                this.view.Hide();

                                // flg = true collapses the error label, so this clears any earlier
                                // message.
                                this.ShowErrMsg(String.Empty, true);

                                this.view.Close();
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error text is set on the view's dispatcher thread, not the loading
                        // task.
                        await this.view.Dispatcher.Invoke(async () =>
                        {
                            this.ShowErrMsg("エラー:" + ex.Message);
                        });
                    }
                });
            });

            // Zero days and negative days each get their own prompt and hide the deposit info. For
            // positive days, IsVisDepositInfo is left unassigned.
            if (days == 0)
            {
                this.TextInfo = "今日中清掃から解除しますか。";
                this.IsVisDepositInfo = "Collapsed";
            }
            else if (days < 0)
            {
                this.TextInfo = "終日清掃から解除しますか。";
                this.IsVisDepositInfo = "Collapsed";
            }
            else
            {
                if (type == 3)
                {
                    // For example, days = 2 and money = 5000 give two lines, with 2 spliced into
                    // the first and 5000 after the colon. money uses double's default string form.
                    this.TextInfo = "チェックインから" + days + "日延泊しますか。\r\n" + "延長料金" + "：" + money;
                }
                else if (type == 2)
                {
                    this.TextInfo = "値札変更から" + days + "日延泊しますか。\r\n" + "延長料金" + "：" + money;
                }
                else
                {
                    this.TextInfo = "" + days + "日延泊しますか。\r\n" + "延長料金" + "：" + money;
                }

            }
        }

        /// <summary>
        /// By default (flg false) the label is shown. Passing true hides it. The text colour is set
        /// to red either way.
        /// </summary>
        public void ShowErrMsg(string msg, bool flg = false)
        {
            this.view.ERR_MSG = msg;
            this.view.ErrMsg.Text = this.view.ERR_MSG;
            this.view.IsVisErrMsg = flg == false ? Visibility.Visible : Visibility.Collapsed;
            this.view.ErrMsg.Visibility = this.view.IsVisErrMsg;
            this.view.ErrMsg.Foreground = System.Windows.Media.Brushes.Red;
        }

        private void UpdateErrMsgVisibility(object e)
        {
            // A null ERR_MSG is not equal to string.Empty, so it leaves the label visible.
            this.view.ErrMsg.Visibility = this.view.ERR_MSG == string.Empty ? Visibility.Collapsed : Visibility.Visible;
        }

        public void SetRoomCard(string roomId, string endTime, int type, string rfid)
        {
            // Types other than 1 and 2 do nothing.
            switch (type)
            {
                case 1:
                    this.ShowRoomCard(roomId, endTime, rfid, true);
                    break;
                case 2:
                    if (string.IsNullOrEmpty(rfid) == false)
                    {
                        this.ShowRoomCard(roomId, endTime, rfid, false);
                    }
                    break;
            }
        }
    }
}
