namespace BAA00.Models
{
    /// <summary>
    /// 服务端的版本信息
    /// </summary>
    public class VersionModel
    {
        /// <summary>
        /// 最新版本号
        /// </summary>
        public string version { get; set; }

        public string msg { get; set; }

        public string msgdetaile { get; set; }

        public string oldexe { get; set; }

        /// <summary>
        /// 更新包 (路径)
        /// </summary>
        public string exefile { get; set; }

        public string exefilemd5 { get; set; }

        /// <summary>
        /// 更新文件名
        /// </summary>
        public string UpdateFile { get; set; }

        /// <summary>
        /// 更新后的版本号
        /// </summary>
        public string CurrentVersion { get; set; }
    }
}
