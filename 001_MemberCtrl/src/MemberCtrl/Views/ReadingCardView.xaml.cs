/*
 * Modal window that waits for a member card through the reader hooked up in the constructor; the
 * reader hands the UID to MemberExecute. An empty UID sets CardUid to null, posts a warning and
 * closes. Otherwise the trimmed UID is stored in CardUid and HandleCardUid runs on a worker
 * thread, which MemberExecute polls until it stops, and then the window closes. The close button
 * sets CardUid to "" instead, so callers can tell the outcomes apart by reading CardUid after the
 * window closes.
 */
using BN_Utils.Utils;
using MemberCtrl.APIRepository;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace MemberCtrl.Views
{
    /// <summary>
    /// ReadingCardView.xaml 的交互逻辑
    /// </summary>
    public partial class ReadingCardView : Window, BN_Utils.Utils.MemberCard.IMemberCardExecute
    {
        public ReadingCardView()
        {
            InitializeComponent();
            // The reader is set up after InitializeComponent, so the window's elements exist
            // before any card callback arrives.
            this.InitCardReader();
        }

        /// <summary>
        /// 存储卡号
        /// </summary>
        private string _cardUid;


        /// <summary>
        /// 卡号 - 公共属性
        /// </summary>
        public string CardUid
        {
            get { return _cardUid; }
            set { _cardUid = value; }
        }

        /// <summary>
        /// 窗口关闭后执行的方法
        /// </summary>
        public void OnCloseWindow()
        {
            this.Close();
        }

        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        /// <param name="d"></param>
        /// <param name="o"></param>
        void btn_close_Click(object d, RoutedEventArgs o)
        {
            // Setting an empty string, rather than null, marks a close by the user as opposed to
            // an empty card read.
            CardUid = "";
            OnCloseWindow();
            return;
        }

        /// <summary>
        /// 刷卡执行方法
        /// </summary>
        /// <param name="cardUid"></param>
        public void MemberExecute(string cardUid)
        {
            if (string.IsNullOrEmpty(cardUid))
            {
                CardUid = null;
                this.WriteBoardMsg(this, "请输入会员卡号或者扣费码", MessageBoardStatusCode.OprCardWarrning);
                OnCloseWindow();
                return;
            }
            else
            {
                // The trimmed value is stored as well as processed, so CardUid never carries
                // surrounding spaces.
                cardUid = cardUid.Trim();
                CardUid = cardUid;
                Thread th = new Thread(() =>
                {
                   this.HandleCardUid(cardUid);
                });
                th.Start();

                // Blocks MemberExecute, checking the thread state between ToolSleep.wait calls,
                // until HandleCardUid finishes; the window closes only after that.
                while (true)
                {
                    ToolSleep.wait();
                    if (th.ThreadState == ThreadState.Stopped)
                        break;
                }

                #region 回调函数,实现登陆成功，关闭页面和加载放下组件
                OnCloseWindow();
                return;
                #endregion
            }
        }
    }
}
