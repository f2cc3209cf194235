/*
 * Shows a modal picker for a service type. The constructor stores the caller's current type in
 * typeCode, and Types holds the choices for whoever sets it. No data context is assigned here. The
 * close button gives a null result, Escape gives false, Enter toggles the result, and clicking the
 * new-card element gives true, each followed by Close.
 */
using System.Windows;
using System.Windows.Input;

namespace BDA01.Views
{
    /// <summary>
    /// 选择服务类型窗口
    /// </summary>
    public partial class SelectServerTypeView : Window
    {
        #region 成员变量

        /// <summary>
        /// This field holds the empty value only until the constructor overwrites it with oldType,
        /// which may itself be null.
        /// </summary>
        private string _typeCode = "";

        #endregion

        #region 成员属性

        public string typeCode { get => _typeCode; set => _typeCode = value; }

        /// <summary>
        /// 可选的服务类型 (ItemTypeModel: id, name)
        /// </summary>
        public System.Collections.IEnumerable Types { get; set; }
        #endregion

        /// <summary>
        /// 选择类型构造函数
        /// </summary>
        public SelectServerTypeView(string oldType)
        {
            InitializeComponent();
            // The constructor seeds the current selection with the type passed in, before the user
            // changes anything.
            this.typeCode = oldType;
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void OnCloseWindow()
        {
            BN_Utils.LogHelper.WriteLog($"房间选择：DialogResult{DialogResult}");
            // The result is logged first, then cleared so the caller reads null.
            DialogResult = null;
            Close();
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            OnCloseWindow();
        }

        /// <summary>
        /// 键盘按下事件
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter turns a null or false result into true, and a true result into false.
                if (DialogResult != null && (bool)DialogResult)
                    DialogResult = false;
                else
                    DialogResult = true;
               Close();
            }
            if (e.Key == Key.Escape)
            {
                DialogResult = false;
                Close();
            }
        }

        /// <summary>
        /// 新卡
        /// </summary>
        private void NewPatTb_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            BN_Utils.LogHelper.WriteLog("选择页面：点击查询卡号");
            // Clicking here confirms the choice with a true result.
            this.DialogResult = true;
            this.Close();
        }
    }
}
