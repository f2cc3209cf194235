using BN_Base.Views;
using BN_Base.ViewModel;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Security.Principal;

namespace BN_Base.Views
{
    /// <summary>
    /// StaffSearchView.xaml 的交互逻辑
    /// </summary>
    public partial class StaffSearchView : Window
    {
        string StaffNo;
        string StaffId;
        string TitleText;

        public string staffNo { get; set; }
        public string staffName { get; set; }
        public string staffId { get; set; }
        public StaffSearchView(string title = "员工查询", string staffNo = null, int type = 0)
        {
            InitializeComponent();
            DataContext = new ViewModels.StaffSearchViewModel(this, title, staffNo, type);

            StaffNo = staffNo;
            TitleText = title;

            if (type == 1)
            {
                btn_close.Foreground = ((Brush)new BrushConverter().ConvertFrom(SystemConfig.Read().EditForeground));
                btn_close.Background = ((Brush)new BrushConverter().ConvertFrom(SystemConfig.Read().EditBackground));
            }
        }

        private void TextBox_KeyDown(object d, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (System.String.IsNullOrEmpty(txtStaffNo.Text))
                {
                    staffSearchSnackeBar.MessageQueue.Enqueue("請輸入員編");
                    txtStaffNo.Focus();
                    return;
                }

                try
                {
                    String token = Login.GetToken();
                    var client = new System.Net.Http.HttpClient();
                    Uri uri = new Uri(String.Format(HospitalApi.WebAPIUrl + "/api/StaffInfo/GetStaffInfoById?staff_id={0}", System.Web.HttpUtility.UrlEncode(staffId)));
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    HttpResponseMessage response = client.GetAsync(uri).Result;

                    if (response.IsSuccessStatusCode)
                    {
                        using (HttpContent content = response.Content)
                        {
                            Task<string> result = content.ReadAsStringAsync();
                            retMsg<StaffInfo> ret = Newtonsoft.Json.JsonConvert.DeserializeObject<retMsg<StaffInfo>>(result.Result);

                            if (!ret.code.Equals("000"))
                            {
                                staffSearchSnackeBar.MessageQueue.Enqueue("人員資訊已異動，請稍後再登入或聯絡 MIS 人員");
                                return;
                            }

                            var query = ret.data;

                            if (query != null)
                            {
                                if (query.is_enabled == "0")
                                {
                                    staffSearchSnackeBar.MessageQueue.Enqueue("該人員已離職無法登入，請確認!!");
                                    return;
                                }

                                query.nick_name = string.IsNullOrEmpty(query.nick_name) ? "" : query.nick_name.ToLower();

                                staffName = query.nick_name;
                                staffNo = query.staff_no;

                                OnCloseFunc();
                            }
                            else
                            {
                                staffSearchSnackeBar.MessageQueue.Enqueue("病患資訊發生錯誤，請聯絡MIS");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    staffSearchSnackeBar.MessageQueue.Enqueue(ex.Message);
                }
            }
        }

        private void btn_close_Click(object d, RoutedEventArgs e)
        {
            staffName = "user" + staffNo;
            staffNo = string.Empty;
            OnCloseFunc();
            DialogResult = true;
        }

        public void OnCloseFunc()
        {
            DialogResult = true;
            this.Close();
        }
    }
}
