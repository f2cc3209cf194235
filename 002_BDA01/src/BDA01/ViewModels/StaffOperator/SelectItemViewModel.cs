/*
 * Lets a staff operator pick one or more service items and hands the choice back to
 * SelectItemView. The constructor fills SourceItem from a list passed in or, when none is given,
 * from the BDA01 service callback or the login cache. Every list it builds starts with a "不打折"
 * entry whose Box005 is "0". OnClickSubmit reads the IsCheck flags on SourceItem and rejects an
 * empty choice, a zero quantity or a duplicate of view.oldItemId or view.oldItemList. It then
 * writes an anonymous object to view.handResult, sets view.handSuccess and hides the view.
 * serverType decides whether Box001 or Box002 is reported as Name and which one is used as the
 * item key.
 */
using DRAROTRA.IServices;
using DRAROTRA.Models;
using BDA01.IServices;
using BDA01.Models;
using BDA01.Common;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Extensions;
using BN_Utils.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BDA01.Views;

namespace BDA01.ViewModels.StaffOperator
{
    public class SelectItemViewModel : BaseViewModel
    {
        #region 属性绑定
        /// <summary>
        /// Stays null when the constructor returns early on a network error, which OnClickSubmit
        /// reports as no item chosen.
        /// </summary>
        public ObservableCollection<ItemViewModel> SourceItem { get; set; }
        public ItemViewModel SelectItem { get; set; }
        /// <summary>
        /// Compared with the string "Visible"; on a match, a single-select result carries selected
        /// = true and handSuccess is set to true.
        /// </summary>
        public string IsVisCheck { get; set; }
        public string WorkTypeVal { get; set; }
        /// <summary>
        /// False sends OnClickSubmit down the multi-select path, true down the single-select path.
        /// </summary>
        public bool IsChecked { get; set; }
        /// <summary>
        /// When equal to "Visible", a zero quantity is rejected and the quantities are returned in
        /// Num.
        /// </summary>
        public string IsVisNum { get; set; }
        public int Num { get; set; }
        /// <summary>
        /// When blank, the service query uses the logged-in user's id instead.
        /// </summary>
        private string staffId { get; set; }
        private string oldItemId { get; set; }
        public SelectItemView view { get; set; }
        public IBDA01Service bda01Service { get; set; }
        public DelegateCommand OnClickSubmitCommand { get; set; }
        public List<ItemViewModel> saveList { get; set; }
        /// <summary>
        /// Only the value 1 is tested. With 1, Box001 is compared with view.oldItemId and Box002 is
        /// reported as Name; any other value compares Box002 and swaps Name and Value.
        /// </summary>
        public int serverType { get; set; }
        #endregion

        public SelectItemViewModel(SelectItemView view, List<ServerItemModel> list, string oldItemId, string staffNo = null, string typeId = null, int type = 0)
        {
            this.view = view;
            this.OnClickSubmitCommand = new DelegateCommand(this.OnClickSubmit);
            this.bda01Service = new IServices.BDA01Service.BDA01Service();
            this.staffId = staffNo;
            if (list == null)
            {
                // With no list and a network error the constructor stops here, leaving SourceItem
                // null.
                if (WebUtil.NetError) return;
                
                // SourceItem is assigned inside this callback, so it is set only when the service
                // invokes it; the callback itself also returns early on a network error.
                this.bda01Service.GetServerItemList(string.IsNullOrWhiteSpace(this.staffId) ? EnvironmentHelper.Instance.LoginUser.UserId : staffId, (d) =>
                {
                    if (WebUtil.NetError) return;
                    // With no previous item, only entries whose Ysb305 is "1" are shown, and
                    // Box009 and Box010 are carried over as well.
                    if (string.IsNullOrEmpty(oldItemId))
                    {
                        this.SourceItem = new ObservableCollection<ItemViewModel>(d.Where(cc => cc.Ysb305 == "1").Select(s => new ItemViewModel
                        {
                            Box001 = s.Ysb302,
                            Box002 = s.Ysb301,
                            Box004 = s.Ysb303,
                            Box005 = s.Ysb304,
                            Box009 = s.Ysb307,
                            Box010 = s.Ysb308
                        }).ToList());
                        // Index 0 is the "不打折" entry, with an empty Box004 in this branch. Its
                        // Box005 of "0" means choosing it fails the zero-quantity check whenever
                        // IsVisNum is "Visible".
                        this.SourceItem.Insert(0, new ItemViewModel
                        {
                            Box001 = "",
                            Box002 = "不打折",
                            Box004 = "",
                            Box005 = "0",
                            Box009 = "",
                            Box010 = ""
                        });
                    }
                    else
                    {
                        // With a previous item and a staff number, every returned entry is shown,
                        // and a blank Ysb303 becomes "无".
                        if (staffNo != null)
                        {
                            this.SourceItem = new ObservableCollection<ItemViewModel>(d.Select(s => new ItemViewModel
                            {
                                Box001 = s.Ysb302,
                                Box002 = s.Ysb301,
                                Box004 = string.IsNullOrWhiteSpace(s.Ysb303) ? "无" : s.Ysb303,
                                Box005 = s.Ysb304
                            }).ToList());
                            this.SourceItem.Insert(0, new ItemViewModel
                            {
                                Box001 = "",
                                Box002 = "不打折",
                                Box004 = "无",
                                Box005 = "0"
                            });
                        }
                        else
                        {
                            // Without a staff number the callback data d is not used; entries come
                            // from the cached servicePrice001 list. It keeps those with Ysb306 "1"
                            // and Ysb303 equal to view.oldTypeId, plus Ysb305 "0" for user type
                            // "2" or "1" for any other type.
                            this.SourceItem = new ObservableCollection<ItemViewModel>(LoginHelper.Instance.LoginAllInfo.servicePrice001.FindAll(fa => fa.Ysb306 == "1" && fa.Ysb305 == (EnvironmentHelper.Instance.LoginUser.UserTypeId == "2" ? "0" : "1") && fa.Ysb303 == this.view.oldTypeId).Select(s => new ItemViewModel
                            {
                                Box001 = s.Ysb302,
                                Box002 = s.Ysb301,
                                Box004 = s.Ysb303,
                                Box005 = s.Ysb304
                            }).ToList());
                            this.SourceItem.Insert(0, new ItemViewModel
                            {
                                Box001 = "",
                                Box002 = "不打折",
                                Box004 = "无",
                                Box005 = "0"
                            });
                        }


                    }
                });
                
            }
            else
            {
                // A supplied list is mapped without any Ysb305 filter. Only the staffNo branch
                // replaces a blank Ysb303 with "无", though both prepend the entry with Box004 "无".
                if (staffNo != null)
                {
                    this.SourceItem = new ObservableCollection<ItemViewModel>(list.Select(s => new ItemViewModel
                    {
                        Box001 = s.Ysb302,
                        Box002 = s.Ysb301,
                        Box004 = string.IsNullOrWhiteSpace(s.Ysb303) ? "无" : s.Ysb303,
                        Box005 = s.Ysb304
                    }).ToList());
                    this.SourceItem.Insert(0, new ItemViewModel
                    {
                        Box001 = "",
                        Box002 = "不打折",
                        Box004 = "无",
                        Box005 = "0"
                    });
                }
                else
                {
                    this.SourceItem = new ObservableCollection<ItemViewModel>(list.Select(s => new ItemViewModel
                    {
                        Box001 = s.Ysb302,
                        Box002 = s.Ysb301,
                        Box004 = s.Ysb303,
                        Box005 = s.Ysb304
                    }).ToList());
                    this.SourceItem.Insert(0, new ItemViewModel
                    {
                        Box001 = "",
                        Box002 = "不打折",
                        Box004 = "无",
                        Box005 = "0"
                    });
                }
            }
        }
        /// <summary>            
        /// 确认提交
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickSubmit(object obj)
        {
            try
            {
                long count = 0;
                // Null here means the constructor built no list, as after the early network-error
                // return.
                if (this.SourceItem == null)
                {
                    MessageBoxHelper.Show(view, "请选择诊疗项目!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                    return;
                }
                if (this.IsChecked == false)//多选
                {
                    //查找全选中
                    var checkList = this.SourceItem.Where(c => c.IsCheck == true).ToList();
                    if (checkList.Count == 0)
                    {
                        MessageBoxHelper.Show(view, "请至少选择一个诊疗项目!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                        return;
                    }
                    // Each checked item adds its Box005 value multiplied by itself, with 0 as the
                    // fallback argument. For example, "2" and "0" give 4 + 0 = 4, so the total is
                    // zero only when every checked Box005 yields 0.
                    checkList.ForEach(s => count += s.Box005.SafeToLong(0) * s.Box005.SafeToLong(0));
                    if (count == 0 && this.IsVisNum == "Visible")
                    {
                        MessageBoxHelper.Show(view, "诊疗项目数量不能为0!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                        return;
                    }
                    // With no view attached, the checks below and the result are skipped, and the
                    // method ends without hiding anything.
                    if (view != null)
                    {
                        // oldlist is a fresh copy of view.oldItemList, so appending the new
                        // choices leaves the view's own list unchanged.
                        List<ItemViewModel> oldlist = new List<ItemViewModel>();
                        if (view.oldItemList != null && view.oldItemList.Count > 0)
                        {
                            foreach (var item in view.oldItemList)
                            {
                                oldlist.Add(item);
                            }
                        }
                        // A single checked item is compared with view.oldItemId and then with the
                        // Box001 of each earlier item. Only the comparison with oldItemId switches
                        // to Box002 when serverType is not 1.
                        if (checkList.Count == 1)
                        {
                            var itemm = checkList.FirstOrDefault();
                            if (this.serverType == 1)
                            {
                                if (checkList.Any(s => s.Box001 == view.oldItemId))
                                {
                                    MessageBoxHelper.Show(view, "选择的服务项已存在!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                                    return;
                                }
                                else
                                {
                                    foreach (var xm in oldlist)
                                    {
                                        if (itemm.Box001 == xm.Box001)
                                        {
                                            MessageBoxHelper.Show(view, "选择的外服服务项已存在!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (itemm.Box002 == view.oldItemId)
                                {
                                    MessageBoxHelper.Show(view, "选择的服务项已存在!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                                    return;
                                }
                                else
                                {
                                    foreach (var xm in oldlist)
                                    {
                                        if (itemm.Box001 == xm.Box001)
                                        {
                                            MessageBoxHelper.Show(view, "选择的外服服务项已存在!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                                            return;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            // Several checked items are appended to oldlist, so a key found more
                            // than once repeats inside the selection or matches an earlier item.
                            // For example, earlier Box001 "A" plus checked "A" and "B" gives A, A,
                            // B and stops on "A".
                            oldlist.AddRange(checkList);
                            foreach (var item in checkList)
                            {
                                if (this.serverType == 1)
                                {
                                    if (oldlist.FindAll(f => f.Box001 == item.Box001).Count > 1)
                                    {
                                        MessageBoxHelper.Show(view, "选择的外服服务项存在重复!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                                        return;
                                    }
                                }
                                else
                                {
                                    // For other server types, each item is first compared with
                                    // view.oldItemId and then counted for repeats on Box002.
                                    if (item.Box002 == view.oldItemId)
                                    {
                                        MessageBoxHelper.Show(view, "选择的服务项已存在!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                                        return;
                                    }
                                    else
                                    {
                                        if (oldlist.FindAll(f => f.Box002 == item.Box002).Count > 1)
                                        {
                                            MessageBoxHelper.Show(view, "选择的服务项存在重复!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        // The item type is checked only after the duplicate checks, so a duplicate
                        // error is reported first.
                        if (string.IsNullOrEmpty(this.WorkTypeVal))
                        {
                            MessageBoxHelper.Show(view, "请选择项目类型!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                            return;
                        }
                        // Name, Value and DrugUnit are comma-joined in SourceItem order. With
                        // serverType 1, Name comes from Box002 and Value from Box001; otherwise
                        // the two are reversed, and DrugUnit always joins Box004.
                        if (this.serverType == 1)
                        {
                            // Num joins each Box005 as an int, so "2" and "3" give "2,3"; it is
                            // null when IsVisNum is not "Visible".
                            this.view.handResult = new
                            {
                                Box001 = this.WorkTypeVal,
                                Name = string.Join(",", checkList.Select(s => s.Box002).ToArray()),
                                Value = string.Join(",", checkList.Select(c => c.Box001).ToArray()),
                                DrugUnit = string.Join(",", checkList.Select(c => c.Box004).ToArray()),
                                Num = this.IsVisNum == "Visible" ? string.Join(",", checkList.Select(n => n.Box005.SafeToInt(0)).ToArray()) : null,
                            };
                        }
                        else
                        {
                            this.view.handResult = new
                            {
                                Box001 = this.WorkTypeVal,
                                Name = string.Join(",", checkList.Select(s => s.Box001).ToArray()),
                                Value = string.Join(",", checkList.Select(c => c.Box002).ToArray()),
                                DrugUnit = string.Join(",", checkList.Select(c => c.Box004).ToArray()),
                                Num = this.IsVisNum == "Visible" ? string.Join(",", checkList.Select(n => n.Box005.SafeToInt(0)).ToArray()) : null,
                            };
                        }

                        // Multi-select reports success whenever all checks pass, whereas single
                        // select ties handSuccess to IsVisCheck.
                        this.view.handSuccess = true;
                        this.view.Hide();
                        return;
                    }
                }
                else//单选
                {
                    // Only the first checked item is taken, even if more are flagged.
                    var item = this.SourceItem.FirstOrDefault(cc => cc.IsCheck == true);
                    if (item == null)
                    {
                        MessageBoxHelper.Show(view, "请选择诊疗项目!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                        return;
                    }
                    // Same squared test as in multi-select, applied to one item: a Box005 of "0",
                    // including the leading "不打折" entry, is rejected when IsVisNum is "Visible".
                    if (item.Box005.SafeToLong(0) * item.Box005.SafeToLong(0) == 0 && this.IsVisNum == "Visible")
                    {
                        MessageBoxHelper.Show(view, "诊疗项目数量不能为0!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                        return;
                    }

                    if (view != null)
                    {
                        List<ItemViewModel> oldlist = new List<ItemViewModel>();
                        if(view.oldItemList != null && view.oldItemList.Count > 0)
                        {
                            foreach(var item2 in view.oldItemList)
                            {
                                oldlist.Add(item2);
                            }
                        }
                        // The chosen item is appended to the copy of the earlier items, so a key
                        // count above 1 means it already appears in view.oldItemList.
                        oldlist.Add(item);
                        {
                            // serverType 1 keys on Box001 and any other value keys on Box002, both
                            // for the comparison with view.oldItemId and for the repeat count.
                            if (this.serverType == 1)
                            {
                                if (view.oldItemId == item.Box001)
                                {
                                    MessageBoxHelper.Show(view, "选择的服务项已存在!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                                    return;
                                }
                                else
                                {
                                    if(oldlist.FindAll(f=>f.Box001 == item.Box001).Count > 1)
                                    {
                                        MessageBoxHelper.Show(view, "选择的外服服务项存在重复!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (view.oldItemId == item.Box002)
                                {
                                    MessageBoxHelper.Show(view, "选择的服务项已存在!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                                    return;
                                }
                                else
                                {
                                    if (oldlist.FindAll(f => f.Box002 == item.Box002).Count > 1)
                                    {
                                        MessageBoxHelper.Show(view, "选择的服务项存在重复!", Application.Current.MainWindow, BN_Utils.Helpers.MessageType.ERROR);
                                        return;
                                    }
                                }
                            }
                        }

                        if (this.serverType == 1)
                        {
                            // selected is added and handSuccess set to true only when IsVisCheck
                            // is "Visible"; otherwise the item is still returned in handResult,
                            // but with handSuccess false.
                            if (this.IsVisCheck == "Visible")
                            {
                                this.view.handResult = new
                                {
                                    Name = item.Box002,
                                    DrugUnit = item.Box004,
                                    Value = item.Box001,
                                    selected = true
                                };
                                this.view.handSuccess = true;
                            }
                            else
                            {
                                this.view.handResult = new
                                {
                                    Name = item.Box002,
                                    DrugUnit = item.Box004,
                                    Value = item.Box001,
                                };
                                this.view.handSuccess = false;
                            }
                        }
                        else
                        {
                            // Same choice as above with Name and Value swapped: Name is Box001 and
                            // Value is Box002.
                            if (this.IsVisCheck == "Visible")
                            {
                                this.view.handResult = new
                                {
                                    Name = item.Box001,
                                    DrugUnit = item.Box004,
                                    Value = item.Box002,
                                    selected = true
                                };
                                this.view.handSuccess = true;

                            }
                            else
                            {
                                this.view.handResult = new
                                {
                                    Name = item.Box001,
                                    DrugUnit = item.Box004,
                                    Value = item.Box002,
                                };
                                this.view.handSuccess = false;
                            }
                        }
                    }
                    // The view is hidden after every single-select result that passes the checks,
                    // whichever handSuccess value was set.
                    this.view.Hide();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
