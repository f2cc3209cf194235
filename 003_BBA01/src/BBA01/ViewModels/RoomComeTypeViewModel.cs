/*
 * Represents one selectable guest-type option in a single-choice list owned by an outer view
 * model. Its command finds the outer object's ComeTypeList by reflection, clears IsChecked on
 * every entry there and then checks this entry, so at most one entry in that list ends up checked.
 */
using BBA01.Models;
using BBA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;

namespace BBA01.ViewModels
{
    public class RoomComeTypeViewModel : BaseViewModel
    {
        /// <summary>
        /// 客情类型
        /// </summary>

        public KfComeTypeModel model { get; set; }

        /// <summary>
        /// 选中状态
        /// </summary>

        public bool IsChecked { get; set; } = false;

        /// <summary>
        /// 选中的命令
        /// </summary>
        public DelegateCommand OnSelectedComeTypeCommand { get; set; }

        /// <summary>
        /// 外部ViewModel 
        /// </summary>

        public object viewModel { get; set; }
        public RoomComeTypeViewModel(object viewModel, KfComeTypeModel model) {
            // The lambda captures the constructor argument, not the viewModel property, so
            // reassigning the property later does not change which list gets cleared.
            this.OnSelectedComeTypeCommand = new DelegateCommand((e) =>
            {
                try
                {
                    //取消其他选项的选中状态
                    var ord = viewModel.GetType().GetProperty("ComeTypeList");
                    var list = (List<RoomComeTypeViewModel>)ord.GetValue(viewModel);
                    list.ForEach(x =>
                    {
                        x.IsChecked = false;
                    });
                    //更改选中状态
                    this.IsChecked = true;
                }
                catch (Exception exc)
                {
                }
            });
            this.viewModel = viewModel;
            this.model = model;
        }
    }
}
