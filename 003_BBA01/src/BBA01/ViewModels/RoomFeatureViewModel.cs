/*
 * Wraps one room feature model as a selectable item whose command makes it the only checked entry
 * among its siblings, found by reflection as a KFeatureList property of the owner object passed to
 * the constructor.
 */
using BBA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;

namespace BBA01.ViewModels
{
    public partial class RoomFeatureViewModel : BaseViewModel
    {
        /// <summary>
        /// 客房特征
        /// </summary>

        public KfFeatureModel model { get; set; }

        public bool IsChecked { get; set; } = false;

        public object viewModel { get; set; }

        /// <summary>
        /// 选择客房特征的命令
        /// </summary>
        public DelegateCommand OnSelectedRoomFeatureCommand { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public RoomFeatureViewModel(object viewModel , KfFeatureModel model)
        {
            this.OnSelectedRoomFeatureCommand = new DelegateCommand((e) => {
                try
                {
                    //取消其他选项的选中状态
                    var ord = viewModel?.GetType().GetProperty("KFeatureList");
                    // A missing property leaves list null, so nothing is cleared but this item is
                    // still checked; a property of another type throws on the cast, which the
                    // catch swallows before IsChecked is set.
                    var list = (List<RoomFeatureViewModel>)ord?.GetValue(viewModel);
                    list?.ForEach(x =>
                    {
                        x.IsChecked = false;
                    });
                    //更改选中状态
                    this.IsChecked = true;
                }
                catch (Exception exc) { }
            });
            this.viewModel = viewModel;
            this.model = model;
        }
    }
}
