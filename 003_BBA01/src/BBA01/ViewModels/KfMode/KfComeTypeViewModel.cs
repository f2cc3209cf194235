/*
 * Wraps a KfComeTypeModel guest-type record for binding. It adds selection state (a checked flag,
 * an icon and a border colour) and derives the type code and credit flag from the model's Id.
 */
using BBA01.Models;
using BN_Base.ViewModels;
using BN_Base.Commands;
using BN_Utils;
using System.Windows;

namespace BBA01.ViewModels.KfMode
{
    public class KfComeTypeViewModel : BaseViewModel
    {
        private KfComeTypeModel model_;
        public KfComeTypeModel model { get => model_; set => Set(ref model_, value); }

        private string selectIcon;
        /// <summary>
        /// 选中图标
        /// </summary>
        public string SelectIcon { get => selectIcon; set => Set(ref selectIcon, value); }

        private string borderColor;
        /// <summary>
        /// 边框颜色
        /// </summary>
        public string BorderColor { get => borderColor; set => Set(ref borderColor, value); }

        /// <summary>
        /// New items start checked.
        /// </summary>
        private bool isChecked = true;

        public bool IsChecked { get => isChecked; set => Set(ref isChecked, value); }

        public KfComeTypeViewModel(KfComeTypeModel model)
        {
            // Assigns the field directly, so no change notification is raised during construction.
            model_ = model;
        }

        /// <summary>
        /// 客人类型编码 (1 散客)
        /// </summary>
        public string ComeTypeCode => model?.Id;

        /// <summary>
        /// 挂账 (信用) 类的客人类型
        /// </summary>
        public bool IsCredit => ComeTypeCode == "3";


    }
}
