/*
 * Snapshots all appSettings into a dictionary at construction; indexing a missing key, as
 * MainWindowViewModel does for UISource, throws.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace PrideTro.Model
{
    /// <summary>
    /// 排队取号的设置 (App.config 的 appSettings)
    /// </summary>
    public class QueneModel
    {
        public Dictionary<string, string> Settings { get; } =
            ConfigurationManager.AppSettings.AllKeys.ToDictionary(k => k, k => ConfigurationManager.AppSettings[k]);
    }
}
