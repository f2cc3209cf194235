/*
 * Runs UpdateHelper's install steps against real temp folders and the current user's registry:
 * unzip a package, copy it over the program folder, match the package path with the update
 * dialog's download, and write the update flag. The first test builds a package folder and an app
 * folder and zips the package into the temp folder. It then unzips and copies, so the copy depends
 * on the unzip having placed the BN_SAAS folder under temp.
 */
using System.IO;
using BnAutoUpdater.Comm;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Xunit;

namespace BN_SAAS.Tests.P011
{
    public class UpdaterTests
    {
        [Fact]
        public void Package_is_unzipped_and_copied_over_the_program_but_SDTAPI()
        {
            // A random folder name under the system temp path keeps repeated runs apart. The tree
            // is deleted at the end only when every assertion before it passes, because a failing
            // assertion throws first.
            string root = Path.Combine(Path.GetTempPath(), "bnupd_" + Path.GetRandomFileName());
            string temp = Path.Combine(root, "upd", "temp"), app = Path.Combine(root, "app"), pkg = Path.Combine(root, "pkg");
            Directory.CreateDirectory(Path.Combine(pkg, "BN_SAAS", "Res"));
            Directory.CreateDirectory(temp);
            Directory.CreateDirectory(app);
            File.WriteAllText(Path.Combine(pkg, "BN_SAAS", "BN_SAAS.exe.config"), "new");
            File.WriteAllText(Path.Combine(pkg, "BN_SAAS", "SDTAPI.DLL"), "new");
            File.WriteAllText(Path.Combine(pkg, "BN_SAAS", "Res", "a.txt"), "res");
            File.WriteAllText(Path.Combine(app, "BN_SAAS.exe.config"), "old");
            File.WriteAllText(Path.Combine(app, "SDTAPI.DLL"), "device");
            string zip = Path.Combine(temp, "BN_SAAS.zip");
            // FastZip with recurse set packs pkg's contents relative to pkg, so BN_SAAS becomes
            // the archive's top folder, which is what CopyDirectory reads next.
            new FastZip().CreateZip(zip, pkg, true, "");

            UpdateHelper.UnZipFile(zip, temp);
            // UnZipFile removes the archive once it has been extracted.
            Assert.False(File.Exists(zip));
            Assert.True(UpdateHelper.CopyDirectory(Path.Combine(temp, "BN_SAAS"), app));

            Assert.Equal("new", File.ReadAllText(Path.Combine(app, "BN_SAAS.exe.config")));
            // SDTAPI.DLL keeps the app's existing content, so the copy skips that file while it
            // overwrites the config and adds the Res subfolder.
            Assert.Equal("device", File.ReadAllText(Path.Combine(app, "SDTAPI.DLL")));
            Assert.Equal("res", File.ReadAllText(Path.Combine(app, "Res", "a.txt")));
            Directory.Delete(root, true);
        }

        [Fact]
        public void Update_dialogs_download_is_the_package_the_updater_installs()
        {
            // BN_SAAS starts BnAutoUpdater "<appDir>" "<appDir>" from its own folder
            string appDir = System.AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
            // Trailing slashes are trimmed so that PackagePath gets appDir in the same form as the
            // updater's command-line argument.
            Assert.Equal(UpdateHelper.PackagePath(appDir), BNManagerProject.UpdateFilesManager.GetInstance().FilePathOf("BN_SAAS_2.0.zip"));
        }

        [Fact]
        public void Update_flag_is_written_as_1()
        {
            string subKey = "BN_SAAS_Tests";
            UpdateHelper.SetReg("UPFLG", true, subKey);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
            {
                // SetReg with true stores the string "1" under HKCU at the given subkey, so
                // comparing against the string succeeds where an integer value would not.
                Assert.Equal("1", key.GetValue("UPFLG"));
            }
            Registry.CurrentUser.DeleteSubKeyTree(subKey);
        }
    }
}
