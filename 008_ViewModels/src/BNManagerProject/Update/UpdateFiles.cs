/*
 * Downloads the update package from the update server and manages it on disk. ApiManagerSaas posts
 * the server-side path and streams the response in 64 KB chunks into a ".part" file next to the
 * package path. After checking the length, it replaces the package with that file.
 * UpdateFilesManager resolves the package path and reports on or opens the file. DownloadManager
 * supplies the cancellation token shared by downloads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BN_Utils.Utils;

namespace BNManagerProject
{
    /// <summary>
    /// 从更新服务 (ShopCommonController.ys 的 8090 端口, GetFileUpdate2) 下载更新文件
    /// </summary>
    public class ApiManagerSaas
    {
        private static readonly ApiManagerSaas instance = new ApiManagerSaas();

        public static ApiManagerSaas GetInstance() => instance;

        /// <summary>
        /// 下载, progress(已下载, 总长)
        /// </summary>
        public Task DownloadFile(string fileName, Action<long, long> progress)
        {
            // Maps the five-value progress callback onto (downloaded, total), dropping position,
            // state and error.
            return DownloadFile2(fileName, null, null, (position, total, current, state, error) => progress(current, total));
        }

        /// <summary>
        /// 下载到 UpdateFilesManager 的目录: onData 收到的每段, completed 完成时 (本地文件), progress(位置, 总长, 已下载, 状态, 错误)
        /// </summary>
        public async Task DownloadFile2(string fileName, Func<byte[], int, int, object, int> onData, Func<Uri, Task> completed, Action<long, long, long, int, Exception> progress)
        {
            string path = UpdateFilesManager.GetInstance().FilePathOf(fileName);
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "path", "SAAS/File/Update/" + fileName } });
            var res = await HttpHelpers.HttpPostToObject($"{ShopCommonController.ys}:8090/GetFileUpdate2", form, 60000);
            // A non-200 code throws before anything is written to disk.
            if (res.Code != 200)
                throw new IOException("更新文件下载失败: " + res.Code);
            // A missing Content-Length becomes -1, and the completeness check below is then
            // skipped.
            long total = res.Content.Headers.ContentLength ?? -1;
            // The token is taken when the download starts. A later CancelTokenSource cancels it
            // and ends the read loop with an exception, leaving only the ".part" file touched.
            CancellationToken token = DownloadManager.GetInstance().Token;
            using (var stream = await res.Content.ReadAsStreamAsync())
            using (var file = new FileStream(path + ".part", FileMode.Create))
            {
                var buffer = new byte[64 * 1024];
                long current = 0;
                int count;
                while ((count = await stream.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                {
                    // onData sees each chunk before it is written, with a null state.
                    onData?.Invoke(buffer, 0, count, null);
                    file.Write(buffer, 0, count);
                    current += count;
                    // Position and downloaded are both reported as current, with state 0 and no
                    // error.
                    progress?.Invoke(current, total, current, 0, null);
                }
                // Example: with a total of 1000 and 900 bytes received, this throws. The ".part"
                // file remains and the existing package is not replaced.
                if (total >= 0 && current != total)
                    throw new IOException("更新文件下载不完整: " + current + "/" + total);
            }
            File.Delete(path);
            // The old package is deleted first because File.Move fails when the target exists.
            // File.Delete does nothing when the file is missing.
            File.Move(path + ".part", path);
            if (completed != null)
                await completed(new Uri(path));
        }
    }

    /// <summary>
    /// 下载的更新包: 程序目录下 temp\BN_SAAS.zip, 即 BnAutoUpdater 安装的包
    /// </summary>
    public class UpdateFilesManager
    {
        private static readonly UpdateFilesManager instance = new UpdateFilesManager();

        public static UpdateFilesManager GetInstance() => instance;

        public string FilePathOf(string fileName)
        {
            string path = BnAutoUpdater.Comm.UpdateHelper.PackagePath(AppDomain.CurrentDomain.BaseDirectory);
            // The package's directory is created if missing, so the download can write there
            // directly.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        /// <summary>
        /// 已下载的文件 (FilePath 为空: 尚未下载)
        /// </summary>
        public Task<UpdateFileModel> GetFile(string fileName)
        {
            string path = FilePathOf(fileName);
            return Task.FromResult(new UpdateFileModel { FilePath = File.Exists(path) ? path : null });
        }

        /// <summary>
        /// 更新文件已完整下载
        /// </summary>
        public Task<bool> UpdateFile(string fileName)
        {
            var file = new FileInfo(FilePathOf(fileName));
            // Only existence and a non-zero length are checked, so an empty file counts as not
            // downloaded.
            return Task.FromResult(file.Exists && file.Length > 0);
        }

        /// <summary>
        /// 打开下载完成的文件
        /// </summary>
        public Task<Stream> GetUpdateFileStream2(string fileName, Uri uri)
        {
            // The caller owns the returned stream and must dispose of it.
            return Task.FromResult<Stream>(File.OpenRead(uri.LocalPath));
        }
    }

    public class UpdateFileModel
    {
        public string FilePath { get; set; }
    }

    /// <summary>
    /// 下载的取消
    /// </summary>
    public class DownloadManager
    {
        private static readonly DownloadManager instance = new DownloadManager();

        private CancellationTokenSource source = new CancellationTokenSource();

        public static DownloadManager GetInstance() => instance;

        public CancellationToken Token => source.Token;

        /// <summary>
        /// 取消进行中的下载
        /// </summary>
        public void CancelTokenSource()
        {
            // Cancelling and then replacing the source stops downloads that are running, while
            // later downloads get a fresh, uncancelled token.
            source.Cancel();
            source = new CancellationTokenSource();
        }
    }
}
