/*
 * Builds the right-click menu table for a bill row and offers small helpers for reading DataRow
 * fields, getting null-safe strings and building observable collections. RightMenuTable stays null
 * until RefreshCurrentMangement runs, and each refresh replaces it with a new one-row table.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

namespace DRAROTRA.SourceManagement
{
    /// <summary>
    /// 账单明细的右键菜单: FUNC_NAME 名称, PARAM_4 功能 (TreeMenuKH), PARAM_5 图标
    /// </summary>
    public static class CurrentMangement
    {
        public static DataTable RightMenuTable { get; set; }

        /// <summary>
        /// 重新备好一行账单的菜单
        /// </summary>
        public static void RefreshCurrentMangement()
        {
            var table = new DataTable();
            // Columns added by name alone are string-typed, so the enum value 1 placed in PARAM_4
            // is stored as the text "1".
            table.Columns.Add("FUNC_NAME");
            table.Columns.Add("PARAM_4");
            table.Columns.Add("PARAM_5");
            table.Rows.Add("更换员工", (int)TreeMenuKH.QD01, "AccountBoxOutline");
            RightMenuTable = table;
        }
    }

    /// <summary>
    /// 账单菜单的功能: QD01 选员工, QD02 记到该员工名下
    /// </summary>
    public enum TreeMenuKH
    {
        /// <summary>
        /// The values start at 1, and the menu table stores these numbers, not the names.
        /// </summary>
        QD01 = 1,
        QD02 = 2
    }

    public static class RowExtensions
    {
        public static object GetField(this object row, string name)
        {
            // Throws InvalidCastException if row is not a DataRow, and ArgumentException if the
            // column name does not exist.
            return ((DataRow)row)[name];
        }

        public static string ToSafeString(this object value)
        {
            // Null becomes an empty string, and DBNull.Value also gives an empty string through
            // its ToString.
            return value == null ? string.Empty : value.ToString();
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            return new ObservableCollection<T>(items);
        }
    }
}
