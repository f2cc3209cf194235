/*
 * Runs a sync display screen: the constructor connects an MQTT client and starts a loop that, once
 * a second, reloads advert images, hand-card statuses and assignment rows from IBNBaseService.
 * MqttExecute handles incoming "type#msg" payloads: it either re-shows the current order or
 * appends one pushed assignment row. DisplayOrder accepts either an OrderViewModel or its JSON
 * text and shows it through the OrderViewModel and IsShowOrder properties. Every collection update
 * goes through the view's Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Newtonsoft.Json;
using BN_Base.Model;
using BN_Utils.Utils;
using BN_Base.IServices;
using BN_Base.IServices.BNBaseService;
using BN_Base.Comm;
using BN_Base.Views;


using System.Net;
using System.IO;

namespace BN_Base.ViewModels
{
    public class SyncDisplayViewModel : BaseViewModel, BN_Utils.Utils.IMqttFuncInterface
    {

        /// <summary>
        /// Starts as an empty string, which equals neither "Visible" nor "Collapsed", so the first
        /// pass of the polling loop always sets IsShowPict.
        /// </summary>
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


        /// <summary>
        /// Starts as an empty anonymous object rather than an OrderViewModel, so a CALLBACK_ADVERT
        /// "1" message before any order arrives gives DisplayOrder null and leaves the order panel
        /// collapsed.
        /// </summary>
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
            get { return Common.STAFF_SCREEN_FONTSIZE; }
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

        /// <summary>
        /// The view must be assigned first because the loop and the MQTT handler both use its
        /// Dispatcher. ExecLoad is async void, so it returns at its first await and the constructor
        /// does not block.
        /// </summary>
        public SyncDisplayViewModel(SyncDisplayView view)
        {
            this.view = view;
            bnService = new BNBaseService();
            InitMqtt();
            ExecLoad();
        }


        /// <summary>
        /// Never exits. Each pass runs three service calls on thread-pool tasks and then waits one
        /// second, so the period is one second plus the fetch time.
        /// </summary>
        private async void ExecLoad()
        {
            while (true)
            {
                // A null response or null list becomes an empty list, and blank icon entries are
                // dropped.
                List<String> SourceImgTmp = ((await Task.Run(() => bnService.GetAdvertList(null)))?.advertVoList ?? new List<AdvertModel>())
                    .Select(a => a.adIcons).Where(a => !string.IsNullOrEmpty(a)).ToList();
                // Images are replaced only when the fetch returned some, so an empty result keeps
                // the previous images on screen even though IsShowPict collapses below.
                if (SourceImgTmp.Count > 0)
                {
                    this.view.Dispatcher.Invoke(() =>
                    {
                        this.SourceImg.Clear();
                        foreach (String item in SourceImgTmp) { this.SourceImg.Add(item); }
                    });

                }
                String isShowPictTmp = SourceImgTmp.Count >= 1 ? "Visible" : "Collapsed";
                // Compares against the backing field so that a property-change notification is
                // raised only when visibility actually flips.
                if (isShowPictTmp != this.isShowPict)
                {
                    this.view.Dispatcher.Invoke(() =>
                    {
                        this.IsShowPict = isShowPictTmp;
                    });

                }
                var apiResp = await Task.Run(() => bnService.HandCardStatusList(null));
                List<SyncHandViewModel> handCardInfo = new List<SyncHandViewModel>();
                foreach (HandCardStatusModel dr in (apiResp ?? new Dictionary<string, HandCardStatusModel>()).Values)
                {
                    int statusId = dr.status;
                    string cardNo = dr.cardno;
                    // A null card number is looked up as "".
                    bool flag = Common.HandListDic.ContainsKey(cardNo ?? "");
                    if (flag == false)
                    {
                        // Status 1 and 0 each get their own label, and any other value gets the
                        // third label. Cards found in Common.HandListDic skip this and always get
                        // the status-1 label.
                        String statusTmp = statusId == 1 ? "在座" : (statusId == 0 ? "将离" : "离桌");
                        handCardInfo.Add(new SyncHandViewModel { CardNo = cardNo, StatusVal = statusTmp });
                    }
                    else {
                        handCardInfo.Add(new SyncHandViewModel { CardNo = cardNo, StatusVal = "在座" });
                    }
                }
                // As with images, an empty result leaves the previous card list unchanged.
                if (handCardInfo.Count > 0)
                {
                    this.view.Dispatcher.Invoke(() =>
                    {
                        this.SourceHandCard.Clear();
                        foreach (SyncHandViewModel item in handCardInfo) { this.SourceHandCard.Add(item); }
                    });
    
                }

                var apiResp2 = await Task.Run(() => bnService.GetAssignList());
                // Each assignment model is wrapped in a JsAssignViewModel. When the service
                // returns rows, the list is cleared and rebuilt, which also drops rows added
                // earlier by MQTT.
                List<JsAssignViewModel> jsAssginInfo = (apiResp2?.assignList ?? new List<JsAssignModel>()).Select(m => new JsAssignViewModel(m)).ToList();
                if (jsAssginInfo.Count > 0)
                {
                    this.view.Dispatcher.Invoke(() =>
                    {
                        this.SourceOnAssign.Clear();
                        foreach (JsAssignViewModel item in jsAssginInfo)
                        {
                            int allottedMins = Convert.ToInt32(item.AllottedMins);
                            int unUsedMins = Convert.ToInt32(item.UnUsedMins);
                            // Minutes become zero-padded hours:minutes, for example 135 gives
                            // "02:15". Hours are not capped at 24, so 1500 gives "25:00".
                            item.AllottedMinsVal = string.Format("{0:00}", (int)(allottedMins / 60)) + ":" + string.Format("{0:00}", (int)(allottedMins % 60));
                            item.UnUsedMinsVal = string.Format("{0:00}", (int)(unUsedMins / 60)) + ":" + string.Format("{0:00}", (int)(unUsedMins % 60));
                            this.SourceOnAssign.Add(item);
                        }
                    });
                }

                await Task.Delay(1000);

            }

        }


        /// <summary>
        /// value is either an OrderViewModel that was already shown (from the MQTT callback) or
        /// JSON text (from SetSettleAccount). Any other type, including the initial anonymous
        /// object, yields null and hides the order panel.
        /// </summary>
        public void DisplayOrder(object value)
        {

            // 结账的帐单 (JSON) 或已显示过的帐单 (OrderViewModel)
            OrderViewModel advertInfo = value as OrderViewModel ?? (value is String buletin ? JsonConvert.DeserializeObject<OrderViewModel>(buletin, new JsonSerializerSettings() { MissingMemberHandling = MissingMemberHandling.Ignore }) : null);
            int ybusiness = 0;
            if (advertInfo != null)
            {

                // Builds the device caption from the club name and device tag, separated by a
                // space.
                String strDevType = String.Format("{0} {1}", advertInfo.ClubName, advertInfo.DevNameTag);
                ybusiness = advertInfo.ybusiness;
                this.view.Dispatcher.Invoke(() =>
                {
                    advertInfo.DevType = strDevType;
                    // StartTime records when the order was displayed, not any time carried in the
                    // payload.
                    advertInfo.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    advertInfo.IsShowJs = false;
                    advertInfo.IsShowBatch = false;
                    this.OrderViewModel = advertInfo;
                });
            }

            // This is set on the calling thread, outside the Dispatcher block above.
            this.IsShowOrder = advertInfo == null ? "Collapsed" : "Visible";
            // Blocks the calling thread for one second unless the order can print and ybusiness is
            // 2.
            if (advertInfo?.CanPrint == true && ybusiness == 2)
            {
            }
            else
            {
                System.Threading.Thread.Sleep(1000);
            }


        }


        /// <summary>
        /// Registers MqttExecute and passes the club/device parameters before connect, so the
        /// handler is in place before any message arrives. GetInstance returns the client used
        /// here.
        /// </summary>
        public void InitMqtt()
        {
            this.mqttNetClient = MqttNetApi.GetInstance<MqttNetApi>();
            this.mqttNetClient.onFuncCallHandle += this.MqttExecute;
            String mqttHost = Convert.ToString(Common.mqttUrl);
            this.mqttNetClient.setStrParams(this.CreateAdvertInfo());
            this.mqttNetClient.connect(mqttHost);
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        public void MqttExecute(string topic, string payload)
        {
            // The text before the first '#' is the message type and the text between the first and
            // second '#' is its body. A payload without '#' has no index 1.
            String type = payload.Split('#')[0];
            String msg = payload.Split('#')[1];


            if (type == "CALLBACK_ADVERT")
            {
                if (msg == "0")
                {
                }
                else if (msg == "1")
                {
                    // Re-shows the current order only when neither the order panel nor the
                    // assignment panel is visible.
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
                // Missing JSON members are ignored. A null result skips the update entirely.
                JsAssignMqModel buletin = JsonConvert.DeserializeObject<JsAssignMqModel>(msg, new JsonSerializerSettings() { MissingMemberHandling = MissingMemberHandling.Ignore });
                if (buletin != null)
                {
                    // Only the single detail row is appended, and the existing rows are not
                    // cleared.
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
                    // Set after the Dispatcher.Invoke returns, so the count includes the row just
                    // appended. The one-second sleep then blocks the MQTT callback thread.
                    this.IsShowJsAssign = this.SourceOnAssign.Count == 0 ? "Collapsed" : "Visible";
                    System.Threading.Thread.Sleep(1000);


                }
            }

        }

        /// <summary>
        /// Anonymous object with snake_case member names carrying store id, device id and
        /// deal_state "N". Its JSON form is expected to use these names.
        /// </summary>
        private object CreateAdvertInfo() {  
            var advertInfo = new { 
                club_id = Common.storeId,
                dev_id = Common.deviceId,
                deal_state = "N",
            };
            return advertInfo;
        }

        /// <summary>
        /// 显示结账的帐单
        /// </summary>
        public void SetSettleAccount(object data)
        {
            // Serialising first sends DisplayOrder down its string path, where the data is
            // deserialised into an OrderViewModel and unknown fields are ignored.
            this.DisplayOrder(JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Dispatcher.Invoke is synchronous, so the caller waits until the dialog call returns on
        /// the UI thread.
        /// </summary>
        private void ShowErrMsg(string msg)
        {
            this.view.Dispatcher.Invoke(() =>
            {
                MessageBoxDlg.MessageBoxDlg.MessageBoxEx(msg, "错误提示", MessageBoxButton.OK);
            });
            return;
        }


        /// <summary>
        /// Downloads url into Cache/Img/Adv under the current directory, keeping the URL's
        /// extension: "…/a.jpg" becomes Adv.jpg. It deletes any existing file first, returns true
        /// once the download completes, and returns false after logging on any exception.
        /// </summary>
        async Task<bool> DownImg(string url, string fileName)
        {
            string log;
            string path;
            string bigPath;
            try
            {
                // This sets TLS 1.2 for the whole process, not just this request.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                path = System.Environment.CurrentDirectory + "//Cache//Img//Adv";
                bigPath = System.Environment.CurrentDirectory + "//Cache//Img//icon.png";
                // Takes everything after the last '.'. If the URL has no '.', LastIndexOf returns
                // -1 and the whole URL becomes the extension.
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
