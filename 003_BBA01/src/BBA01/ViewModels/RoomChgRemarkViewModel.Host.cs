/*
 * Supplies host-side helpers for the remark editor: a message-box payload type, and a nested
 * GlobalInfo tree whose MenuMain shows any MessageBoxDlg assigned to DailogContent and then runs
 * its OK command. It also holds a status-to-color lookup and a wrapper over WPF binding lookups.
 * ShowRemarkDailogAsync stores the saved remark, queues a snackbar notice and closes the view
 * after a short pause. A small static logger forwards text to the shared LogHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using BN_Base.Commands;
using BN_Utils;

namespace BBA01.ViewModels
{
    public partial class RoomChgRemarkViewModel
    {
        /// <summary>
        /// 弹窗内容 (由 MessageBoxDlg 显示)
        /// </summary>
        private class MessageBoxDlg
        {
            /// <summary>
            /// Showing a payload through MenuMain.DailogContent reads only MessageWarningLabel,
            /// MessageStr and MessageOkCommand.
            /// </summary>
            public string MessageWarningLabel { get; set; }
            public string MessageStr { get; set; }
            public string MessageImageSource { get; set; }
            public string MessageOkBtnStr { get; set; }
            public string MessageCancelBtnStr { get; set; }
            public bool MessageCancelBtnIsVisible { get; set; }
            public DelegateCommand MessageOkCommand { get; set; }
        }

        /// <summary>
        /// 主界面: 弹窗, 房态列表 (选中的房间与其列表控件), 房态颜色
        /// </summary>
        private class GlobalInfo
        {
            public class MenuMain
            {
                public bool IsOpenProress { get; set; }

                /// <summary>
                /// The getter always returns null. Setting a MessageBoxDlg shows it and then
                /// executes its OK command with a null parameter; any other value is ignored.
                /// </summary>
                public object DailogContent
                {
                    get { return null; }
                    set
                    {
                        if (value is MessageBoxDlg dlg)
                        {
                            // global:: is needed because, inside this class, the nested
                            // MessageBoxDlg type hides the namespace of the same name.
                            global::MessageBoxDlg.MessageBoxDlg.MessageBoxEx(dlg.MessageStr, dlg.MessageWarningLabel, MessageBoxButton.OK);
                            // Runs after the box returns, and is skipped when no OK command was
                            // set.
                            dlg.MessageOkCommand?.Execute(null);
                        }
                    }
                }
            }

            public class RoomBoardView
            {
                public ListView RoomGrpList { get; set; }
            }

            public class BoardRoom
            {
                public int Status { get; set; }
            }

            public class RoomBoard
            {
                public BoardRoom selectRoomModel { get; set; }
                public RoomBoardView View { get; set; }
                public List<BoardRoom> allRooms { get; set; } = new List<BoardRoom>();
            }

            public class RoomTask
            {
                /// <summary>
                /// 房态对应的颜色
                /// </summary>
                public string SetColorRoom(int status)
                {
                    // Status 0 maps to the first color string; every other value, for example 1 or
                    // -1, maps to the second.
                    return status == 0 ? "#FF4CAF50" : "#FFF44336";
                }
            }

            public MenuMain MenuMainVM { get; } = new MenuMain();
            /// <summary>
            /// Defaults to an empty delegate so callers can invoke it without a null check.
            /// </summary>
            public Action OperationDismissed { get; set; } = () => { };
            public RoomBoard CMD01ViewModel { get; set; }
            public object roomColors { get; set; }
            public RoomTask TaskMain { get; } = new RoomTask();
        }

        private GlobalInfo AppGlobalInfo { get; } = new GlobalInfo();

        /// <summary>
        /// 备注已保存: 提示后关闭窗口
        /// </summary>
        private async Task ShowRemarkDailogAsync(string remark)
        {
            this.Remark = remark;
            this.view?.chgRemarkSnackeBar.MessageQueue?.Enqueue("备注已修改");
            // The 800 ms wait keeps the view open so the queued notice can appear before
            // OnCloseFunc closes it. If view is null, neither step happens.
            await Task.Delay(800);
            this.view?.OnCloseFunc();
        }

        /// <summary>
        /// 绑定的更新 (源 / 目标)
        /// </summary>
        private static class BindingOperations
        {
            /// <summary>
            /// This nested class hides System.Windows.Data.BindingOperations inside the view model,
            /// so the WPF type is called by its full name.
            /// </summary>
            public static IEnumerable<BindingExpressionBase> GetSourceUpdatingBindings(DependencyObject target)
            {
                return System.Windows.Data.BindingOperations.GetSourceUpdatingBindings(target);
            }

            /// <summary>
            /// Collects the binding expression of every locally set property on target. Properties
            /// without a binding yield null and are skipped, so an element with no bindings gives
            /// an empty list.
            /// </summary>
            public static IEnumerable<BindingExpressionBase> GetTargetUpdatingBindings(DependencyObject target)
            {
                var expressions = new List<BindingExpressionBase>();
                LocalValueEnumerator values = target.GetLocalValueEnumerator();
                while (values.MoveNext())
                {
                    BindingExpressionBase expression = System.Windows.Data.BindingOperations.GetBindingExpressionBase(target, values.Current.Property);
                    if (expression != null)
                        expressions.Add(expression);
                }
                return expressions;
            }
        }
    }

    /// <summary>
    /// 日志文件
    /// </summary>
    public static class ClinentLogs
    {
        public static void WriteLogFile(string msg)
        {
            // Forwards the text unchanged to the shared LogHelper instance.
            LogHelper.Instance.Log(msg);
        }
    }
}
