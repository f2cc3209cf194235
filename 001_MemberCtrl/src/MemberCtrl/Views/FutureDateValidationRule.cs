using System;
using System.Globalization;
using System.Windows.Controls;

namespace MemberCtrl.Views
{
    /// <summary>
    /// 时期校验
    /// </summary>
    public class FutureDateValidationRule : ValidationRule
    {
        /// <summary>
        /// 时期校验
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            //绑定的属性是DateTime类型
            //所以value参数是DateTime类型
            //这样就可以判断value是否是未来日期了
            if (value == null || ((DateTime)value) < DateTime.Today)
            {
                //过去日期，不通过
                return new ValidationResult(false, "过期日が正しくありません");
            }
            else
            {
                //当前或未来日期，通过
                return new ValidationResult(true, null);
            }
        }
    }
}
