/*
 * Room detail rules: reads the added minutes from a remark text, and builds the fixed list of
 * function buttons as code-and-name dictionaries.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BBA01.ViewModels.RoomDetial1
{
    /// <summary>
    /// 房间详情的规则: 加时时长, 功能按钮
    /// </summary>
    public static class RoomTimeRule
    {
        /// <summary>
        /// 加时说明 "...房费时间加长N分钟..." 中的分钟数, 无则 0
        /// </summary>
        public static int AddedMinutes(string remark)
        {
            // A null remark is matched as empty; the digits right after the marker are taken, e.g.
            // a remark containing 加长30分钟 gives 30.
            Match match = Regex.Match(remark ?? "", @"加长(\d+)分钟");
            return match.Success ? int.Parse(match.Groups[1].Value) : 0;
        }

        /// <summary>
        /// 房间详情左侧的功能按钮 (面板): 备注、加时、换房、全天转钟点、钟点转全天、团体换房、制房卡、拆卡拆房、补卡
        /// </summary>
        public static List<Dictionary<string, string>> FuncButtons(string status)
        {
            // A new list is built on every call, always the same nine entries in this order.
            return new List<Dictionary<string, string>>
            {
                Button("Remark", "备注"),
                Button("AddTime", "加时"),
                Button("ChangeRoom", "换房"),
                Button("RestToMass", "全天转钟点"),
                Button("MassToRest", "钟点转全天"),
                Button("MassChangeRoom", "团体换房"),
                Button("MakeCard", "制房卡"),
                Button("BreakCard", "拆卡拆房"),
                Button("AddNewCard", "补卡")
            };
        }

        private static Dictionary<string, string> Button(string code, string name)
        {
            // Each button is a dictionary with exactly two keys, FuncCode and FuncName.
            return new Dictionary<string, string> { { "FuncCode", code }, { "FuncName", name } };
        }
    }
}
