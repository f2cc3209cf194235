/*
 * Wraps a room type model for display and single selection in a list. TypeName and TypeCount
 * format the model's data, with fallbacks when there is no model. The click command uses
 * reflection to read a property named SourceRoomType from the owner object given to the
 * constructor. It unchecks every item in that property's value, then checks this one.
 */
using BBA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;

namespace BBA01.ViewModels
{
    /// <summary>
    /// 客房类型视图模型类
    /// </summary>
    public partial class RoomTypeViewModel : BaseViewModel
    {
        /// <summary>
        /// 客房类型实体模型
        /// </summary>
        private RoomTypeModel _model;

        /// <summary>
        /// 是否已选
        /// </summary>
        private bool _IsChecked = false;

        #region Properties
        /// <summary>
        /// 客房类型实体模型
        /// </summary>
        public RoomTypeModel model
        {
            get
            {
                return this._model;
            }
            set
            {
                this._model = value;
            }
        }

        /// <summary>
        /// 类型名称
        /// </summary>
        public String TypeName
        {
            get
            {
                // With no model the name shows as an empty string.
                return (this.model != null ? this.model.name : "");
            }
        }

        /// <summary>
        /// 房间数量
        /// </summary>
        public String TypeCount
        {
            get
            {
                // A roomAllSum of 12 gives "(12) 间", and no model gives "(0) 间".
                return (this.model != null ? ("(" + this.model.roomAllSum + ") 间") : "(0) 间");
            }
        }

        /// <summary>
        /// 是否允许选中
        /// </summary>
        public bool IsChecked
        {
            get
            {
                // With a null model this reads as unchecked whatever flag is stored. The setter
                // still stores the flag.
                return (this.model != null ? this._IsChecked : false);
            }
            set
            {
                this._IsChecked = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 客房类型点击
        /// </summary>
        public DelegateCommand OnSelectedTypeCommand { set; get; }

        /// <summary>
        /// 视图模型
        /// </summary>
        public Object viewModel { set; get; }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public RoomTypeViewModel(Object viewModel)
        {
            // 视图模型
            this.viewModel = viewModel; 
            // 初始化视图模型
            this.model = new RoomTypeModel();
            // 客房类型点击 - 创建命令
            this.OnSelectedTypeCommand = new DelegateCommand(this.OnSelectedTypeCommandByViewModel, e => { return true; });
        }

        /// <summary>
        /// Chains with a null owner, so the command exists but can only check this item. It then
        /// replaces the default empty model with the given one.
        /// </summary>
        public RoomTypeViewModel(RoomTypeModel model) : this((Object)null)
        {
            this.model = model;
        }
        
        /// <summary>
        /// 客房类型 - 点击事件
        /// </summary>
        /// <param name="e"></param>
        private void OnSelectedTypeCommandByViewModel(Object e)
        {
            //取消其他选项的选中状态
            var list = this.viewModel?.GetType().GetProperty("SourceRoomType")?.GetValue(this.viewModel) as System.Collections.Generic.IEnumerable<RoomTypeViewModel>;
            // The list is null when there is no owner, no SourceRoomType property, or a value that
            // is not an IEnumerable of RoomTypeViewModel. In that case other items are left as
            // they are.
            if (list != null)
            {
                // Every item is cleared, this one included, before this one is checked, so it ends
                // as the only checked item in that list.
                foreach (var x in list)
                {
                    x.IsChecked = false;
                }
            }
            //更改选中状态
            this.IsChecked = true;
        }
    }
}
