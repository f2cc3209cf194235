/*
 * Accepts a date string in either year/month/day or day/month/year order with slash separators,
 * parsed with the invariant culture, and also accepts null or empty input, so an empty field
 * always passes and anything else fails with "format invalid.".
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace MemberCtrl.Views
{
    public class SimpleDateValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var s = value as string;
            ValidationResult result;
            DateTime temp;
            // && binds tighter than ||, so this is (s non-null and first format parses) or the
            // second format parses or s is null/empty; a non-string value gives s null and
            // therefore passes.
            if (s != null && DateTime.TryParseExact(s, "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out temp)
                || DateTime.TryParseExact(s, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out temp) || string.IsNullOrEmpty(s))
               
                result = new ValidationResult(true, null);
            else
                result = new ValidationResult(false, "format invalid.");
            return result;
        }
    }
}
