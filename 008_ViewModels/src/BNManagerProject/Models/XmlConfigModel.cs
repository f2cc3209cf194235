/*
 * Reads the shop's XML settings into a singleton created on first use. The function switches and
 * ordering entries are parsed into lists once, at construction. ShopView and Shop values are
 * looked up in the cached XML tree on every property access. A missing file gives an empty root,
 * so both lists are empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BNManagerProject.Models;

namespace BNManagerProject
{
    /// <summary>
    /// 门店的 XML 设置 (.\Config\ShopInit.xml): ShopView/*, Shop/* 的 Key 属性, FunCtrlList/FunCtrl, GtyOrders/GtyOrder
    /// </summary>
    public class XmlConfigModel
    {
        /// <summary>
        /// A relative path, resolved against the process's current directory rather than the
        /// executable's folder.
        /// </summary>
        public const string FileName = ".\\Config\\ShopInit.xml";

        private static XmlConfigModel _instance;

        /// <summary>
        /// The file is read when Instance is first used and is never reloaded.
        /// </summary>
        public static XmlConfigModel Instance => _instance ?? (_instance = new XmlConfigModel());

        public ShopViewConfig ShopView { get; } = new ShopViewConfig();

        public ShopConfig Shop { get; } = new ShopConfig();

        public List<FunctionControlModel> FunCtrlList { get; }

        public List<GtyOrderingModel> GtyOrders { get; }

        /// <summary>
        /// 文件的根节点 (只读一次; 没有文件时为空节点)
        /// </summary>
        private readonly XElement root;

        private XmlConfigModel()
        {
            // XDocument.Load throws on malformed XML, so a bad file makes the first Instance
            // access fail.
            root = File.Exists(FileName) ? XDocument.Load(FileName).Root : new XElement("ShopInit");
            FunCtrlList = Xml_Util.GetItems(root, "FunCtrlList/FunCtrl").Select(e => new FunctionControlModel
            {
                ViewCode = (string)e.Attribute("ViewCode"),
                ControlCode = (string)e.Attribute("ControlCode"),
                IsUse = (bool?)e.Attribute("IsUse") ?? false
            }).ToList();
            GtyOrders = Xml_Util.GetItems(root, "GtyOrders/GtyOrder").Select(e => new GtyOrderingModel
            {
                Title = (string)e.Attribute("Title"),
                ShowAddress = (string)e.Attribute("ShowAddress") ?? "",
                BackgroundColor = (string)e.Attribute("BackgroundColor"),
                BackgroundColor2 = (string)e.Attribute("BackgroundColor2"),
                BorderColor = (string)e.Attribute("BorderColor"),
                Width = (double?)e.Attribute("Width") ?? double.NaN,
                Height = (double?)e.Attribute("Height") ?? double.NaN
            }).ToList();
        }

        /// <summary>
        /// Reads the Key attribute at path through Instance, so the nested config classes always
        /// read the singleton's root.
        /// </summary>
        private static string Value(string path) => Xml_Util.GetItemValue(Instance.root, path, "Key");

        public class ShopViewConfig
        {
            public string ThehandoverReportType => Value("ShopView/ThehandoverReportType");
            public string ShopDayOpenClose => Value("ShopView/ShopDayOpenClose");
            public string ShopDayOpenCloseTheendClerkOperation => Value("ShopView/ShopDayOpenCloseTheendClerkOperation");
            /// <summary>
            /// A missing or non-numeric value gives 0.
            /// </summary>
            public int PaystatementConfigurationDesktop => int.TryParse(Value("ShopView/PaystatementConfigurationDesktop"), out int v) ? v : 0;
            public string StandardsView => Value("ShopView/StandardsView");
            public string BusinessNoticeswitch => Value("ShopView/BusinessNoticeswitch");
            /// <summary>
            /// True only for exactly "Y"; "y" or a missing value gives false.
            /// </summary>
            public bool MakeFoodDeleteServersOpen => Value("ShopView/MakeFoodDeleteServersOpen") == "Y";
        }

        public class ShopConfig
        {
            /// <summary>
            /// Same setting name as ShopView.ShopDayOpenClose, but read under the Shop element.
            /// </summary>
            public string ShopDayOpenClose => Value("Shop/ShopDayOpenClose");
        }
    }

    /// <summary>
    /// 另一版本的点单入口 (菜单项)
    /// </summary>
    public class GtyOrderingModel
    {
        public string Title { get; set; }
        public string ShowAddress { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundColor2 { get; set; }
        public string BorderColor { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}

namespace BNManagerProject.Models
{
    /// <summary>
    /// 视图中功能的开关
    /// </summary>
    public class FunctionControlModel
    {
        public string ViewCode { get; set; }
        public string ControlCode { get; set; }
        public bool IsUse { get; set; }
    }
}
