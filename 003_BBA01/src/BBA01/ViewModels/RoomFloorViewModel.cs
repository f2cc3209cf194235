/*
 * Wraps one floor of the room floor tree as a selectable item showing its name and room count,
 * whose command clears every item in the owner's FloorTree list, found by reflection, and then
 * checks this one.
 */
using BBA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System;
using System.Collections.Generic;

namespace BBA01.ViewModels
{
    public partial class RoomFloorViewModel : BaseViewModel
    {
        /// <summary>
        /// 客房楼层树 
        /// </summary>

        public RoomFloorModel model { get; set; }

        /// <summary>
        /// 楼层名称 
        /// </summary>

        public string FloorName { get { return this.model.name; } }

        /// <summary>
        /// 楼层下客房数量
        /// </summary>
       
        public string FloorCount { get { return this.model.roomAllSum; } }

        /// <summary>
        /// 是否选中
        /// </summary>

        public bool IsChecked { get; set; } = false;

        /// <summary>
        /// 选择客房楼层的命令
        /// </summary>
        public DelegateCommand OnSelectedFloorCommand { get; set; }

        /// <summary>
        /// 外部ViewModel  
        /// </summary>

        public object viewModel { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>

        public RoomFloorViewModel(object viewModel)
        {
            // The lambda captures the constructor's viewModel argument, so later assigning the
            // viewModel property does not change which list gets cleared.
            this.OnSelectedFloorCommand = new DelegateCommand((e) => {
                try
                {
                    //取消其他选项的选中状态
                    var ord = viewModel?.GetType().GetProperty("FloorTree");
                    var list = (List<RoomFloorViewModel>)ord?.GetValue(viewModel);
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
            
        }

        /// <summary>
        /// Chains with a null owner, so the command finds no list and only checks this item; the
        /// object-only constructor instead leaves model null, and FloorName and FloorCount then
        /// throw when read.
        /// </summary>
        public RoomFloorViewModel(RoomFloorModel model) : this((object)null)
        {
            this.model = model;
        }
    }
}
