namespace MemberCtrl.Bll
{
    /// <summary>
    /// 会员模块: 各视图的控制器 (App.mcApp)
    /// </summary>
    public class App
    {
        public static App mcApp { get; } = new App();

        /// <summary>
        /// 会员模块设置
        /// </summary>
        public McConfig config { get; } = new McConfig();

        /// <summary>
        /// 会员查询
        /// </summary>
        public QueryCtrl CtrlQueryview { get; } = new QueryCtrl();

        /// <summary>
        /// 提示
        /// </summary>
        public MessageCtrl CtrlMessageCtrl { get; } = new MessageCtrl();

        /// <summary>
        /// 人脸登记
        /// </summary>
        public FaceCtrl CtrlFaceCtrl { get; } = new FaceCtrl();

        /// <summary>
        /// 人脸认证
        /// </summary>
        public PicCaptureCtrl CtrlPicCapture { get; } = new PicCaptureCtrl();

        /// <summary>
        /// 主窗口 RootDialog 中的对话框
        /// </summary>
        public static CurrentDialog curDialog { get; } = new CurrentDialog();
    }

    /// <summary>
    /// 主窗口 RootDialog 中的对话框 (IsOpen = false 关闭)
    /// </summary>
    public class CurrentDialog
    {
        public bool IsOpen
        {
            get { return MaterialDesignThemes.Wpf.DialogHost.IsDialogOpen(BN_Utils.Helpers.UIHelper.RootDialog); }
            set
            {
                if (!value && IsOpen)
                {
                    MaterialDesignThemes.Wpf.DialogHost.Close(BN_Utils.Helpers.UIHelper.RootDialog);
                }
            }
        }
    }

    /// <summary>
    /// 会员模块设置
    /// </summary>
    public class McConfig
    {
        /// <summary>
        /// 查询时显示持卡人照片
        /// </summary>
        public bool isShowCardHolderPhoto { get; set; }

        /// <summary>
        /// 中心模式: 人脸由中心登记, 本机不回显
        /// </summary>
        public bool isCenterMode { get; set; }
    }
}
