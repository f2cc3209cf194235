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
