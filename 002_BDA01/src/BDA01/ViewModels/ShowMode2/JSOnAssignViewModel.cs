/*
 * Wraps one JSOnAssignModel for display in the assignment list. Its fields are exposed as strings
 * that fall back to empty when the model or the field is null. It also computes how many minutes
 * the entry has waited and chooses a background color from that and the model's assignTime.
 */
using System;
using BDA01.Models;
using BN_Base.ViewModels;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 界面2的ViewModel:排钟页面
    /// </summary>
    public class JSOnAssignViewModel : BaseViewModel
    {
        #region fields

        /// <summary>
        /// 技师信息
        /// </summary>
        private JSOnAssignModel _model = new JSOnAssignModel();

        #endregion

        #region Property MVVM

        /// <summary>
        /// 技师信息
        /// </summary>
        public JSOnAssignModel model
        {
            get => _model;
            set => _model = value;
        }

        /// <summary>
        /// 房间号
        /// </summary>
        public string RoomNo => model?.RequestRoomNo ?? string.Empty;

        /// <summary>
        /// 显示的钟（面）
        /// </summary>
        public string StaffNo => model?.StaffNo ?? string.Empty;

        /// <summary>
        /// 服务项目
        /// </summary>
        public string ItemName => model?.ItemName ?? string.Empty;

        /// <summary>
        /// 服务类型
        /// </summary>
        public string ServiceType => model?.ServiceType ?? String.Empty;


        /// <summary>
        /// 点钟还是排钟
        /// </summary>
        public string PushNo => model?.PushNo ?? string.Empty;

        /// <summary>
        /// 已经等待了多少分钟了
        /// </summary>
        public double HaveWaitingTime =>
           
            DateTime.Now.Subtract(DateTime.Parse(model?.InTime ?? string.Empty)).TotalSeconds/ 60.0;


        /// <summary>
        /// 当前背景色
        /// </summary>
        public string BackColor => GetCurBackColor();
        #endregion

        /// <summary>
        /// 等待超过分配时间 (assignTime 分钟) 的标红
        /// </summary>
        private string GetCurBackColor()
        {
            // Both values are recomputed from the current clock on every read. With InTime 90
            // seconds ago, HaveWaitingTime is 1.5, so with assignTime 1 the red-tinted value is
            // returned. Otherwise the result is opaque white.
            return HaveWaitingTime > model.assignTime ? "#FFFFCDD2" : "#FFFFFFFF";
        }

        #region ctor

        public JSOnAssignViewModel(JSOnAssignModel model)
        {
            // The model is stored as given, and the string properties read it at access time.
            this.model = model;
        }
        #endregion

    }
}
