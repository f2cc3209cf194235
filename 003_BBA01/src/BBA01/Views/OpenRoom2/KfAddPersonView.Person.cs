/*
 * Exposes the add-person window's error text and a close switch whose dialog result comes from
 * IsCallBack.
 */
using System.Windows;

namespace BBA01.Views.OpenRoom2
{
    public partial class KfAddPersonView
    {
        /// <summary>
        /// 提交失败的信息
        /// </summary>
        public string ErrorMsg
        {
            get { return errorText.Text; }
            set
            {
                errorText.Text = value;
                // A null or empty message hides the error text, and any other message shows it.
                errorText.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// 登记已提交
        /// </summary>
        public bool IsCallBack { get; set; }

        /// <summary>
        /// 置为 false 时关闭 (提交成功时结果为 true)
        /// </summary>
        public bool IsOpen
        {
            get { return IsVisible; }
            set
            {
                // Setting true does nothing; setting false closes the window with DialogResult
                // equal to IsCallBack.
                if (value)
                    return;
                DialogResult = IsCallBack;
                Close();
            }
        }
    }
}
