/*
 * Feeds the dialog for choosing a type. The constructor keeps the view and turns the given
 * code-to-name dictionary into SourceStaffType, one SelStaffTypeViewMode per entry. SelectType
 * holds the chosen item, and both setters raise OnPropertyChanged so bound controls refresh.
 */
using BDA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace BDA01.ViewModels.ShowMode2
{
    /// <summary>
    /// 选择计费方式的弹框viewModel
    /// </summary>
    public class SelectStaffTypeViewModel : BaseViewModel
    {
        #region 属性
        /// <summary>
        /// 计费类型项的集合
        /// </summary>
        private ObservableCollection<SelStaffTypeViewMode> _sourceStaffType;
        public ObservableCollection<SelStaffTypeViewMode> SourceStaffType
        {
            get { return _sourceStaffType; }
            set
            {
                _sourceStaffType = value;
                // Assigning a whole new collection notifies bindings here, while items added to an
                // existing collection rely on ObservableCollection's own change events.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 已选择的计费类型
        /// </summary>
        private SelStaffTypeViewMode _selectType;
        public SelStaffTypeViewMode SelectType
        {
            get { return _selectType; }
            set
            {
                _selectType = value;
                OnPropertyChanged();
            }
        }

        public SelectStaffTypeView view { get; set; }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="view"></param>
        /// <param name="types"></param>
        public SelectStaffTypeViewModel(SelectStaffTypeView view,Dictionary<string,string> types)
        {
            this.view = view;

            InitSourceStaffType(types);
        }

        /// <summary>
        /// 遍历小组的计费方式，依次初始化计费方式选项集合
        /// </summary>
        /// <param name="types"></param>
        private void InitSourceStaffType(Dictionary<string, string> types)
        {
            // A fresh collection is assigned before filling, so each call replaces earlier items.
            // Each key becomes FuncCode and its value becomes FuncName, in the dictionary's
            // enumeration order. An empty dictionary gives an empty list, and a null one throws at
            // the foreach.
            SourceStaffType = new ObservableCollection<SelStaffTypeViewMode>();
            foreach (KeyValuePair<string,string> kvp in types)
            {
                SelStaffTypeViewMode item = new SelStaffTypeViewMode();
                item.FuncCode = kvp.Key;
                item.FuncName = kvp.Value;
                SourceStaffType.Add(item);
            }
        }
    }
}
