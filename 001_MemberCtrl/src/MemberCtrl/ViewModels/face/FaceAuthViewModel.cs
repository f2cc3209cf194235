/*
 * Runs a face-authentication page. The constructor shows a waiting gif, opens the face component,
 * and starts its self routine. Once opening finishes, it navigates to a FaceConfirmView for the
 * view's libNum, unless the stop command has set IsStopAuth first. Both async void calls start
 * from the constructor without being awaited, so the constructor returns before they finish. The
 * stop command sets the flag and closes the face component, which cancels navigation only if it
 * runs before the queued navigation delegate does.
 */
using MemberCtrl.Views;
using System;

using MemberCtrl.IServices;
using MemberCtrl.Impls;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Windows.Controls;
using System.Windows;
using Utility.Tool.Controls;
using MemberCtrl.Common;
using BN_Utils;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Configurations;

namespace MemberCtrl.ViewModels.face
{
    public class FaceAuthViewModel : BaseViewModel
    {
        /// <summary>
        /// Gif 路径
        /// </summary>
        private String gif;
        public String Gif { get => gif; set => gif = value; }
        
        /// <summary>
        /// view 人脸认证view
        /// </summary>
        public FaceAuthView view { get; set; }

        /// <summary>
        /// IsStopAuth
        /// </summary>
        public bool IsStopAuth { get; set; } = false;

        /// <summary>
        /// memberService 会员Rervice
        /// </summary>
        public IMemberService memberService { get; set; }
        
        /// <summary>
        /// OnStopAuthCommand 停止人脸认证
        /// </summary>
        private DelegateCommand _OnStopAuthCommand;
        public DelegateCommand OnStopAuthCommand 
        {
            set
            {
                this._OnStopAuthCommand = value;
            }
            get
            {
                // A new command is built on every read, so a value given to the setter does not
                // survive the next get.
                this._OnStopAuthCommand = new DelegateCommand((d) =>
                {
                    this.IsStopAuth = true;
                    this.faceOS.CloseFace();
                });
                return this._OnStopAuthCommand;
            }
        }

        /// <summary>
        /// FaceAuthViewModel
        /// </summary>
        public FaceAuthViewModel(FaceAuthView view)
        {
            this.view = view;
            // authFaceInit runs first and returns at its first pending await, and self is started
            // after it; the two then continue concurrently.
            this.authFaceInit();
            this.self();
        }
        #region 启动实时监测程序
        private async void self()
        {
            await faceOS.self();
        }
        #endregion

        /// <summary>
        /// authFaceInit 人脸认证初始化
        /// </summary>
        private async void authFaceInit()
        {
            this.Gif = CommonData.waitingPath;

            // Assigned through the type name before opening, so the value is shared by every user
            // of FaceOs, not just this instance.
            FaceOs.support = false;
            await this.faceOS.OpenAsync();
            // Runs only after OpenAsync completes; if opening throws, navigation never happens.
            this.loadAuthFace();
        }

    
        /// <summary>
        /// loadAuthFace 载入认证页面
        /// </summary>
        /// <param name="o">对象</param>
        private void loadAuthFace(object o = null)
        {
            this.view.Dispatcher.BeginInvoke((Action)delegate ()
            {
                // The flag is read inside the dispatched delegate, so a stop that arrives after
                // queueing but before it runs still prevents navigation.
                if (this.IsStopAuth == true)
                {
                    return;
                }
                this.view.NavigationService.Navigate(new FaceConfirmView(this.view.libNum));
            });
        }

        /// <summary>
        /// ShowErrMsg 显示错误消息
        /// </summary>
        /// <param name="msg">消息</param>
        public void ShowErrMsg(string msg)
        {
            // Same tooltip pattern as elsewhere, anchored to the element named Dpl and placed
            // above it.
            ToolTipService.SetToolTip((FrameworkElement)this.view.FindName("Dpl"), new ToolTip { Content = msg });
            ToolTip tip = (ToolTip)ToolTipService.GetToolTip((FrameworkElement)this.view.FindName("Dpl"));
            tip.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            tip.StaysOpen = false;
            tip.IsOpen = true;
        }

        /// <summary>
        /// _firstDis 打开人脸程序
        /// </summary>
        private void _firstDis()
        {
            try
            {
                // Works as a countdown. While FirstDis is still positive after the decrement,
                // nothing else happens. When it reaches exactly 0, the face component is closed,
                // reopened if FirstAuth is 1, and FirstDis is pinned at -1. For example, starting
                // at 2, the first call leaves 1; the second gives 0 and closes. Later calls go
                // from -1 to -2, skip the close, may reopen, and reset to -1.
                this.faceOS.FirstDis--;
                if (this.faceOS.FirstDis > 0)
                {
                    return;
                }
                if (this.faceOS.FirstDis == 0)
                {
                    this.faceOS.CloseFace();
                }
                if (this.faceOS.FirstAuth == 1)
                {
                    this.faceOS.OpenFace();
                    LogHelper.Info(this.GetType(), "人脸:OpenFace");
                }
                this.faceOS.FirstDis = -1;
            }
            catch (Exception ex)
            {
                LogHelper.Error(this.GetType(), ex.ToString());
                throw;
            }
        }
    }
}
