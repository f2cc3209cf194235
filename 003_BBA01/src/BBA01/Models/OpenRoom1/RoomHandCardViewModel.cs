/*
 * A member card row belonging to the open-room view model. It holds a card number and card id that
 * bindings can watch, plus a delete command. Deleting asks the user to confirm, then removes this
 * exact item from one of the owner's two card lists, chosen by the owner's InitCardListDataGrid
 * flag, and adds its id to the owner's cardIdAllList. The owner must be passed in at construction,
 * because delete reaches every list through it.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BBA01.ViewModels.OpenRoom1;
using System;
using System.Collections.Generic;
using System.Windows;

namespace BBA01.Models.OpenRoom1
{
    /// <summary>
    /// 会员卡模型
    /// </summary>
    public partial class RoomHandCardViewModel : BaseViewModel
    {
        #region HandNo  会员卡号
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string HandNo
        {
            get { return _HandNo; }
            set
            {
                _HandNo = value;
                // Notifies bindings on every assignment, even when the new value equals the old
                // one.
                RaisePropertyChanged();
            }
        }
        private string _HandNo = "";
        #endregion

        #region HandId  会员卡ID
        /// <summary>
        /// 会员卡ID
        /// </summary>
        public string HandId
        {
            get { return _HandId; }
            set
            {
                _HandId = value;
                RaisePropertyChanged();
            }
        }
        private string _HandId = "";
        #endregion

        /// <summary>
        /// 删除按钮
        /// </summary>
        public DelegateCommand OnClickDeleteCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 开房主模型
        /// </summary>
        public OpenRoom1ViewModel viewModel
        {
            get;
            set;
        }

        public RoomHandCardViewModel(OpenRoom1ViewModel viewModel)
        {
            // Delete uses this reference to find the list holding the item; if it is null, delete
            // throws and the catch block reports the error.
            this.viewModel = viewModel;

            OnClickDeleteCommand = new DelegateCommand(OnClickDelete);

        }

        /// <summary>
        /// 删除会员卡
        /// </summary>
        /// <param name="e"></param>
        private void OnClickDelete(object e)
        {
            try
            {
                MessageBoxResult result = MessageBox.Show("确认删除此条记录？", "警告", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // The flag decides which one list is searched; the other list is never
                    // touched.
                    if (this.viewModel.InitCardListDataGrid)
                    {
                        if (this.viewModel.CardHeadList.Count > 0)
                        {
                            foreach (var c in this.viewModel.CardHeadList)
                            {
                                // This compares references, so it matches only this instance and
                                // not another item with the same HandId.
                                if (c == this)
                                {
                                    c.viewModel.cardIdAllList.Add(c.HandId);
                                    this.viewModel.CardHeadList.Remove(c);
                                    // Stopping here is required, because continuing to enumerate a
                                    // collection after removing from it throws.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (this.viewModel.CardList.Count > 0)
                        {
                            foreach (var c in this.viewModel.CardList)
                            {
                                if (c == this)
                                {
                                    c.viewModel.cardIdAllList.Add(c.HandId);
                                    this.viewModel.CardList.Remove(c);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Any failure is written to the log in full, and only its message is shown to the
                // user.
                Logger.AppendLogFile(error.ToString());
                ErrorMessageBox(error.Message);
            }
        }

        /// <summary>
        /// Hides the owner's edit dialog first, then clears the owner's edit data.
        /// </summary>
        private void EditGoodsTypeDataClose()
        {
            this.viewModel.EditHandDataDialogVisibility = Visibility.Collapsed;
            this.viewModel.ClearEditData();
        }
    }
}
