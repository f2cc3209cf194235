using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Newtonsoft.Json;
using BN_Base.Model;
using System.Data;
using BN_Utils.Utils;
using BN_Base.IServices;
using BN_Base.Views;


using System.Net;
using System.IO;

namespace BN_Base.ViewModels
{
    public class SyncDisplayViewModel : BaseViewModel, BN_Utils.Utils.IMqttFuncInterface
    {

        private String isShowPict = "";
        public String IsShowPict
        {
            get { return isShowPict; }
            set { isShowPict = value; OnPropertyChanged(); }
        }

        private ObservableCollection<String> sourceImg = new ObservableCollection<string> { };
        public ObservableCollection<String> SourceImg
        {
            get { return sourceImg; }
            set { sourceImg = value; OnPropertyChanged(); }
        }

        private ObservableCollection<SyncHandViewModel> sourceHandCard = new ObservableCollection<SyncHandViewModel> { };
        public ObservableCollection<SyncHandViewModel> SourceHandCard
        {
            get { return sourceHandCard; }
            set { sourceHandCard = value; OnPropertyChanged(); }
        }


        private object orderViewModel = new { };
        public object OrderViewModel
        {
            get { return orderViewModel; }
            set { orderViewModel = value; OnPropertyChanged(); }
        }

        private MqttNetApi _mqttNetClient;
        public MqttNetApi mqttNetClient
        {
            get { return _mqttNetClient; }
            set { _mqttNetClient = value; OnPropertyChanged(); }
        }

        private String isShowOrder = "Collapsed";
        public String IsShowOrder
        {
            get { return isShowOrder; }
            set { isShowOrder = value; OnPropertyChanged(); }
        }

        private String isShowJsAssign = "Collapsed";
        public String IsShowJsAssign
        {
            get { return isShowJsAssign; }
            set { isShowJsAssign = value; OnPropertyChanged(); }
        }

        private String selectImg = "";
        public String SelectImg
        {
            get { return selectImg; }
            set { selectImg = value; OnPropertyChanged(); }
        }
        private ObservableCollection<JsAssignViewModel> sourceOnAssign = new ObservableCollection<JsAssignViewModel> { };
        public ObservableCollection<JsAssignViewModel> SourceOnAssign
        {
            get { return sourceOnAssign; }
            set { sourceOnAssign = value; OnPropertyChanged(); }
        }

        public int StaffFontSize
        {
            get { return BaseSingleton.staffFontSize; }
        }

        private IBNBaseService _bnService;
        private IBNBaseService bnService
        {
            get { return _bnService; }
            set { _bnService = value; OnPropertyChanged(); }
        }

        private SyncDisplayView _view;
        public SyncDisplayView view
        {
            get { return _view; }
            set { _view = value; OnPropertyChanged(); }
        }

        public SyncDisplayViewModel(SyncDisplayView view)
        {
            this.view = view;
            bnService = new BNBaseService();
            ExecLoad();
        }


        private async void ExecLoad()
        {
            while (true)
            {
                List<String> SourceImgTmp = ApiClientService.GetRollingPictUrl().Item2;
                if (SourceImgTmp.Count > 0)
                {
                    this.view.Dispatcher.Invoke(() =>
                    {
                        this.SourceImg.Clear();
                        foreach (String item in SourceImgTmp) { this.SourceImg.Add(item); }
                    });

                }
                String isShowPictTmp = SourceImgTmp.Count >= 1 ? "Visible" : "Collapsed";
                if (isShowPictTmp != this.isShowPict)
                {
                    this.view.Dispatcher.Invoke(() =>
                    {
                        this.isShowPict = isShowPictTmp;
                    });

                }
                var apiResp = await bnService.GetHandCardInfo();
                DataTable data = apiResp.data;
                DataColumn dc = new DataColumn("StatusVal", typeof(String));
                data.Columns.Add(dc);
                foreach (DataRow dr in data.Rows)
                {
                    int statusId = Convert.ToInt32(dr["Status"]);
                    string cardNo = ((long)dr["Id"]).ToString();
                    bool flag = BaseSingleton.GetCardInfoCache(Convert.ToInt64(cardNo));
                    if (flag == false)
                    {
                        String statusTmp = statusId == 1 ? "在座" : (statusId == 0 ? "将离" : "离桌");
                        dr["StatusVal"] = statusTmp;
                    }
                    else {
                        dr["StatusVal"] = "在座";
                    }
                }
                if (data.Rows.Count > 0)
                {
                    this.view.Dispatcher.Invoke(() =>
                    {
                        List<SyncHandViewModel> handCardInfo = SimpleSqlHelper.DataTableToList<SyncHandViewModel>(data);
                        if (handCardInfo.Count > 0)
                        {
                            this.SourceHandCard.Clear();
                            foreach (SyncHandViewModel item in handCardInfo) { this.SourceHandCard.Add(item); }
                        }
                    });
    
                }

                ApiResponse apiResp2 = await bnService.GetJsAssign();
                DataTable data2 = apiResp2.data;
                if (data2.Columns.Contains("Json"))
                {
                    foreach (DataRow dr in data2.Rows)
                    {
                        String json = dr["Json"].ToString();
                        if (string.IsNullOrEmpty(json) == false)
                        {
                            VirtualScreenModel virtualScreenInfo = JsonConvert.DeserializeObject<VirtualScreenModel>(json);
                            dr["AssignName"] = virtualScreenInfo.name;
                        }
                        else
                        {
                            dr["AssignName"] = "-";
                        }
                    }

                }
                if (data2.Rows.Count > 0)
                {
                    this.view.Dispatcher.Invoke(() =>
                    {

                        List<JsAssignViewModel> jsAssginInfo = SimpleSqlHelper.DataTableToList<JsAssignViewModel>(data2);
                        if (jsAssginInfo.Count > 0)
                        {

                            this.SourceOnAssign.Clear();
                            foreach (JsAssignViewModel item in jsAssginInfo)
                            {
                                int allottedMins = Convert.ToInt32(item.AllottedMins);
                                int unUsedMins = Convert.ToInt32(item.UnUsedMins);
                                item.AllottedMinsVal = string.Format("{0:00}", (int)(allottedMins / 60)) + ":" + string.Format("{0:00}", (int)(allottedMins % 60));
                                item.UnUsedMinsVal = string.Format("{0:00}", (int)(unUsedMins / 60)) + ":" + string.Format("{0:00}", (int)(unUsedMins % 60));
                                item.DevTypeIcon = "A" + item.DevTypeTag[0];
                                this.SourceOnAssign.Add(item);

                            }
                        }
                    });

                }

                System.Threading.Thread.Sleep(1000);

            }

        }


        public void DisplayOrder(object value)
        {

            String buletin = (String)value;
            OrderViewModel advertInfo = JsonConvert.DeserializeObject<OrderViewModel>(buletin, new JsonSerializerSettings() { MissingMemberHandling = MissingMemberHandling.Ignore });
            int ybusiness = 0;
            if (advertInfo != null)
            {

                String strDevType = String.Format("{0} {1}", advertInfo.ClubName, advertInfo.DevNameTag);
                ybusiness = advertInfo.ybusiness;
                this.view.Dispatcher.Invoke(() =>
                {
                    advertInfo.DevType = strDevType;
                    advertInfo.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    advertInfo.IsShowJs = false;
                    advertInfo.IsShowBatch = false;
                    this.OrderViewModel = advertInfo;
                });
            }

            this.IsShowOrder = advertInfo == null ? "Collapsed" : "Visible";
            if (advertInfo?.CanPrint == true && ybusiness == 2)
            {
            }
            else
            {
                System.Threading.Thread.Sleep(1000);
            }


        }


        public void InitMqtt()
        {
            this.mqttNetClient = MqttNetApi.GetInstance<MqttNetApi>();
            this.mqttNetClient.onFuncCallHandle += this.MqttExecute;
            String mqttHost = Convert.ToString(BaseSingleton.appConfig.MqttHost);
            this.mqttNetClient.setStrParams(this.CreateAdvertInfo());
            this.mqttNetClient.connect(mqttHost);
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        public void MqttExecute(string topic, string payload)
        {
            String type = payload.Split('#')[0];
            String msg = payload.Split('#')[1];


            if (type == "CALLBACK_ADVERT")
            {
                if (msg == "0")
                {
                }
                else if (msg == "1")
                {
                    if (this.IsShowOrder == "Collapsed" && this.IsShowJsAssign == "Collapsed")
                    {
                        this.DisplayOrder(this.OrderViewModel);
                    }
                }
            }
            else if (type == "JSASSIGN")
            {
                String x = msg.ToUpper();
                Console.WriteLine("Plus3:" + x);
                JsAssignMqModel buletin = JsonConvert.DeserializeObject<JsAssignMqModel>(msg, new JsonSerializerSettings() { MissingMemberHandling = MissingMemberHandling.Ignore });
                if (buletin != null)
                {
                    List<JsAssignViewModel> jsAssginInfo = new List<JsAssignViewModel> { buletin.detail };
                    this.view.Dispatcher.Invoke(() =>
                    {
                        foreach (JsAssignViewModel item in jsAssginInfo)
                        {
                            int allottedMins = Convert.ToInt32(item.AllottedMins);
                            int unUsedMins = Convert.ToInt32(item.UnUsedMins);
                            item.AllottedMinsVal = string.Format("{0:00}", (int)(allottedMins / 60)) + ":" + string.Format("{0:00}", (int)(allottedMins % 60));
                            item.UnUsedMinsVal = string.Format("{0:00}", (int)(unUsedMins / 60)) + ":" + string.Format("{0:00}", (int)(unUsedMins % 60));

                            this.SourceOnAssign.Add(item);

                        }
                    });


                    Console.WriteLine(JsonConvert.SerializeObject(this.SourceOnAssign));
                    this.IsShowJsAssign = this.SourceOnAssign.Count == 0 ? "Collapsed" : "Visible";
                    System.Threading.Thread.Sleep(1000);


                }
            }

        }

        private AdvertModel CreateAdvertInfo() {  
            AdvertModel advertInfo = new AdvertModel { 
                club_id = (int)BaseSingleton.userInfo.ClubId,
                dev_id = (int)BaseSingleton.appConfig.VirDevInfo.dev_id,
                type = (int)BaseSingleton.appConfig.VirDevInfo.type,
                group_id = (int)BaseSingleton.appConfig.VirDevInfo.group_id,
                tag = BaseSingleton.appConfig.VirDevInfo.tag,
                deal_state = "N",
            };
            return advertInfo;
        }

        private void ShowErrMsg(string msg)
        {
            this.view.Dispatcher.Invoke(() =>
            {
                MessageDialogView messageDialogView = new MessageDialogView();
                messageDialogView.MsgBxShow(Title: "错误提示", Content: msg);
            });
            return;
        }


        async Task<bool> DownImg(string url, string fileName)
        {
            string log;
            string path;
            string bigPath;
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                path = System.Environment.CurrentDirectory + "//Cache//Img//Adv";
                bigPath = System.Environment.CurrentDirectory + "//Cache//Img//icon.png";
                string fileType = url.Substring(url.LastIndexOf(".") + 1);
                path += "." + fileType;

                // 创建目录
                FileInfo fi = new FileInfo(path);
                DirectoryInfo di = fi.Directory;
                if (!Directory.Exists(di.FullName))
                    Directory.CreateDirectory(di.FullName);
                // 删除文件
                if (File.Exists(path) == true)
                {
                    File.Delete(path);
                }
                // 下载文件
                using (WebClient webClient = new WebClient())
                {
                    await webClient.DownloadFileTaskAsync(new Uri(url), path);
                    return true;
                }
            }
            catch (Exception e)
            {
                log = e.ToString() + "  URL:  " + url + "\r\n";
                //  写入错误日志
                if (!Directory.Exists(log.Substring(0, log.LastIndexOf("\\"))))
                {
                    Directory.CreateDirectory(log.Substring(0, log.LastIndexOf("\\")));
                }

                using (StreamWriter sw = new StreamWriter(log, true))
                {
                    sw.Write(e.ToString() + "  URL:  " + url + "\r\n");
                    sw.Close();
                    sw.Dispose();
                }

                return false;
            }
        }




    }
}
