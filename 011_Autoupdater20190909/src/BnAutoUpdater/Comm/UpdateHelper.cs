/*
 * Installs an update package. PackagePath locates the zip under the update directory, UnZipFile
 * extracts it and then deletes it, and CopyDirectory mirrors a folder tree into a destination. The
 * registry helpers write or remove string values under HKEY_CURRENT_USER. Extraction and copy
 * errors are shown in a message box instead of being thrown, so a caller learns of a copy failure
 * only from CopyDirectory returning false, and UnZipFile returns nothing either way.
 */
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using System;
using System.IO;

namespace BnAutoUpdater.Comm
{
    /// <summary>
    /// 更新包的解压、安装与注册表标记
    /// </summary>
    public static class UpdateHelper
    {
        /// <summary>
        /// 出错提示: 只在出错时才加载WPF, 解压和复制在无界面的环境里也能运行
        /// </summary>
        private static class MessageBox
        {
            public static void Show(string msg)
            {
                System.Windows.MessageBox.Show(msg);
            }
        }

        /// <summary>
        /// 要安装的更新包: 更新目录下 temp\BN_SAAS.zip (主程序的更新下载到这里)
        /// </summary>
        public static string PackagePath(string updateDir)
        {
            // For example, updateDir "upd" yields upd\temp\BN_SAAS.zip.
            return Path.Combine(updateDir, "temp", "BN_SAAS.zip");
        }

        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="zipFilePath">被解压文件路径</param>
        /// <param name="targetDir">解压到的目录</param>
        public static void UnZipFile(string zipFilePath, string targetDir)
        {
            try
            {
                FastZipEvents events = new FastZipEvents();
                FastZip zip = new FastZip(events);
                // The empty filter string puts no name restriction on the extracted entries.
                zip.ExtractZip(zipFilePath, targetDir, "");
                // The zip is deleted only after ExtractZip returns, so if extraction throws, the
                // package stays in place for another attempt.
                if (File.Exists(zipFilePath))
                {
                    File.Delete(zipFilePath);//解压完后删除
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("文件加压失败{0}", ex.Message));
            }
        }

        /// <summary>
        /// Recursively copies the files and subfolders of sourceDirName into destDirName,
        /// overwriting existing files. It returns true when the whole tree is copied and false
        /// after the first exception, which is shown in a message box.
        /// </summary>
        public static bool CopyDirectory(string sourceDirName, string destDirName)
        {
            try
            {
                if (!Directory.Exists(destDirName))
                {
                    Directory.CreateDirectory(destDirName);
                    // A newly created destination folder takes the source folder's attributes,
                    // while an existing one keeps its own.
                    File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
                }
                // A trailing separator lets the plain concatenation below form child paths; for
                // example "app" and "a.dll" give app\a.dll on Windows.
                if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
                    destDirName = destDirName + Path.DirectorySeparatorChar;
                string[] files = Directory.GetFiles(sourceDirName);
                foreach (string file in files)
                {
                    // Files named SDTAPI.DLL in any letter case are skipped, so a copy already in
                    // the destination is left untouched.
                    if (!Path.GetFileName(file).ToUpper().Equals("SDTAPI.DLL"))
                    {
                        File.Copy(file, destDirName + Path.GetFileName(file), true);
                        // Each copied file is reset to Normal attributes, which clears flags such
                        // as read-only.
                        File.SetAttributes(destDirName + Path.GetFileName(file), FileAttributes.Normal);
                    }
                }
                string[] dirs = Directory.GetDirectories(sourceDirName);
                foreach (string dir in dirs)
                {
                    // A failing subfolder stops the walk and passes false upward, and files
                    // already copied stay in place.
                    if (!CopyDirectory(dir, destDirName + Path.GetFileName(dir)))
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return false;

        }

        /// <summary>
        /// 注册表-删除键值
        /// </summary>
        /// <param name="subKey"></param>
        /// <param name="Key"></param>
        public static void RegistryDel(string subKey, string Key)
        {
            // Opens the key for writing; a missing subKey gives null, and the method then does
            // nothing.
            RegistryKey rsg = Registry.CurrentUser.OpenSubKey(subKey, true);
            if (rsg != null && rsg.GetValue(Key) != null)
            {
                rsg.DeleteValue(Key);
            }
            rsg?.Close();
        }

        /// <summary>
        /// 注册表-设置键值
        /// </summary>
        /// <param name="subKey"></param>
        /// <param name="Key"></param>
        /// <param name="Val"></param>
        public static void RegistrySet(string subKey, string Key, string Val)
        {
            // CreateSubKey opens the key, or creates it when it is absent, so the write does not
            // depend on earlier setup.
            RegistryKey rsg = Registry.CurrentUser.CreateSubKey(subKey);

            rsg.SetValue(Key, Val);

            rsg.Close();

        }

        /// <summary>
        /// 注册表设置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="subKey"></param>
        public static void SetReg(string key, dynamic value, string subKey = "BN_SAAS")
        {
            // Booleans are stored as "1" or "0": true gives "True" and then "1", and the string
            // "False" also becomes "0". Other values are stored as their text, so 5 becomes "5". A
            // null value throws at ToString.
            string val = value.ToString();
            if (val.Equals("False"))
            {
                val = "0";
            }
            if (val.Equals("True"))
            {
                val = "1";
            }
            RegistrySet(subKey, key, val);

        }
    }
}
