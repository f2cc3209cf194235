/*
 * Drives the summary reconciliation screen. It queries bill totals through IBCA01Service, groups
 * the returned records by area into SumOrderAreaViewModel rows, and prints a summary. PrintDataDic
 * is the state these steps share: the query writes the time range and local flag into it,
 * department selection adds the destination department code, and printing adds the bill number and
 * print count before the whole dictionary is handed to the print call. The constructor creates the
 * service and runs one query at once, before the user has entered any criteria.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using BCA01.Models;
using BCA01.Views;
using System.Windows;
using BN_Base.Commands;
using BCA01.IService;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 汇总对账账单
    /// </summary>
    public class SumAccountViewModel: BN_Base.ViewModels.BaseViewModel
    {
        private ObservableCollection<SumOrderAreaViewModel> bcm_SourceSumArea;
        private string bcv_StartTime;
        private string bcv_EndTime;
        private string str_StaffNo;
        private bool bol_IsOneItem;
        private bool bol_SelectLocal;
        private string str_SelectDepartName;
        private string str_Departname;
        private IService.IBCA01Service str_clientService;

        /// <summary>
        /// 业务区域合集
        /// </summary>
        public ObservableCollection<SumOrderAreaViewModel> SourceSumArea
        {
            get
            {
                return bcm_SourceSumArea;
            }
            set
            {
                bcm_SourceSumArea = value;
                OnPropertyChanged("SourceSumArea");
            }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartTime
        {
            get
            {
                return bcv_StartTime;
            }
            set
            {
                bcv_StartTime = value;
                OnPropertyChanged("StartTime");
            }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndTime
        {
            get
            {
                return bcv_EndTime;
            }
            set
            {
                bcv_EndTime = value;
                OnPropertyChanged("EndTime");
            }
        }

        /// <summary>
        /// 搜索过滤维护权限的员工
        /// </summary>
        public string StaffNo
        {
            get
            {
                return str_StaffNo;
            }
            set
            {
                str_StaffNo = value;
                OnPropertyChanged("StaffNo");
            }
        }
        
        /// <summary>
        /// 是否包含一票一件
        /// </summary>
        public bool IsOneItem
        {
            get
            {
                return bol_IsOneItem;
            }
            set
            {
                bol_IsOneItem = value;
                OnPropertyChanged("IsOneItem");
            }
        }

        /// <summary>
        /// 所属区域是否是当前区域
        /// </summary>
        public bool SelectLocal
        {
            get
            {
                return bol_SelectLocal;
            }
            set
            {
                bol_SelectLocal = value;

                // Turning on the local area clears any chosen destination department name, while
                // turning it off leaves that name unchanged. SelectDepartName is announced in both
                // cases.
                if (value)
                    SelectDepartName = null;
                OnPropertyChanged("SelectDepartName");
                OnPropertyChanged("SelectLocal");
            }
        }

        /// <summary>
        /// 选择的目的地部门名称
        /// </summary>
        private string SelectDepartName
        {
            get
            {
                return str_SelectDepartName;
            }
            set
            {
                str_SelectDepartName = value;
            }
        }

        /// <summary>
        /// 选择部门时的部门名称
        /// </summary>
        public string DepartName
        {
            get
            {
                return str_Departname;
            }
            set
            {
                str_Departname = value;
                OnPropertyChanged("DepartName");
            }
        }

        /// <summary>
        /// 打印时的数据集合
        /// </summary>
        public Dictionary<string, object> PrintDataDic { get; set; } = new Dictionary<string, object> { { "AreaCode", string.Empty } };

        /// <summary>
        /// Holds the BCA01Service created in the constructor; every query and print call in this
        /// class goes through it.
        /// </summary>
        private IService.IBCA01Service clientService
        {
            get
            {
                return str_clientService;
            }
            set
            {
                str_clientService = value;
            }
        }
        
        /// <summary>
        /// 提交修改结果
        /// </summary>
        public DelegateCommand OnClickSubmitCommand { get; set; }
        /// <summary>
        /// 选择部门  部门集合
        /// </summary>
        public DelegateCommand OnSelectDepartCommand { get; set; }
        /// <summary>
        /// 汇总数据打印
        /// </summary>
        public DelegateCommand OnClickPrintCommand { get; set; }
 
        /// <summary>
        /// 客户端主页面
        /// </summary>
        public SumAccountView view
        {
            get;
            set;
        }
        
        public SumAccountViewModel(SumAccountView view)
        {
            this.view = view;
            clientService = new IService.BCA01Service.BCA01Service();
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);

            // Runs the query once during construction with whatever StartTime, EndTime and
            // SelectLocal hold at that point, which is null, null and false. OnClickSubmit is
            // async void, so the commands assigned below may be set before the results arrive.
            OnClickSubmit(null);

            OnSelectDepartCommand = new DelegateCommand(SelectDepart);
            // Printing takes two steps. BillSumPrintByNum first returns a bill number and a print
            // count for the current PrintDataDic. The callback writes both back into the
            // dictionary and then calls PrintBySumAccount with the updated dictionary.
            OnClickPrintCommand = new DelegateCommand(async o => {
                await BN_Base.Utils.AsyncActionHelper.DoAsyncAction(clientService.BillSumPrintByNum(PrintDataDic),
                s => {
                    PrintDataDic["BillNo"] = s.BillNo;
                    PrintDataDic["BillPrintNum"] = s.BillPrintNum;                    
                    clientService.PrintBySumAccount(PrintDataDic);
                }, false);
            });
        }

        /// <summary>
        /// 查询汇总
        /// </summary>
        /// <param name="o"></param>
        private async void OnClickSubmit(object o)
        {
            // 查询的时段与是否只看本区域
            PrintDataDic["StartTime"] = StartTime;
            PrintDataDic["EndTime"] = EndTime;
            PrintDataDic["SelectLocal"] = SelectLocal;
            // The same PrintDataDic is sent to the query, so any DestinationDeptCode stored by
            // department selection also goes with the request.
            await BN_Base.Utils.AsyncActionHelper.DoAsyncAction(clientService.GetBillSumList(PrintDataDic),
                r => {
                    // Builds one SumOrderAreaViewModel per m_area_name. Example: the records (A,
                    // AMOUNT 10, BUSSINESS_NO 1), (A, 5, 2) and (B, 3, 1) give area A with
                    // TotalAmount 15 and TotalNum 3, and area B with 3 and 1.
                    SourceSumArea = new ObservableCollection<SumOrderAreaViewModel>(from a in r group a by a.m_area_name into g
                                                                                    select new SumOrderAreaViewModel(g.ToList()) {
                                                                                        // An area starts expanded when its name equals the
                                                                                        // string stored under AreaCode. With the initial
                                                                                        // empty value, only an area whose name is empty
                                                                                        // would open.
                                                                                        IsOpen = PrintDataDic["AreaCode"].ToString() == g.Key,
                                                                                        AreaName = g.Key,
                                                                                        TotalAmount = g.Sum(x => x.AMOUNT),
                                                                                        TotalNum = g.Sum(x => x.BUSSINESS_NO)
                                                                                    });
                
                    // Besides the SourceSumArea notification, the new collection is also assigned
                    // directly to the view's listArea.
                    view.listArea.ItemsSource = SourceSumArea;                    
                });
        }


        /// <summary>
        /// 选择部门  部门集合
        /// </summary>
        /// <param name="o"></param>
        private void SelectDepart(object o)
        {
            BaseSelect_Single_Depart();
        }

        /// <summary>
        /// 提示
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErrMsg(string msg)
        {
            // Messages go to the view's Tips control, so this needs the view that was given to the
            // constructor.
            this.view.Tips.ShowTips(msg);
        }

        private void BaseSelect_Single_Depart()
        {
            // Each department selection resets IsOneItem to false.
            IsOneItem = false;
            var professn_department = new BN_Base.Forms.ProfessionDepartForm();


            professn_department.ShowEditNo();

            // ShowDialog blocks until the form closes, so the selection is read only after the
            // user has finished with it.
            professn_department.ShowDialog();


            if (professn_department != null && professn_department.keyValuePairs != null)
            {
                // Only the first selected entry is used: element 0 is the display name and element
                // 1 the department code. If nothing was picked, DepartName and any
                // DestinationDeptCode already in PrintDataDic stay as they were.
                if (professn_department.keyValuePairs.Count > 0 && professn_department.keyValuePairs[0].Count > 0)
                {
                    var pd_id = professn_department.keyValuePairs[0];
                    DepartName = pd_id[0].ToString();
                    PrintDataDic["DestinationDeptCode"] = pd_id[1].ToString();
                }
            }
        }
    }
}
