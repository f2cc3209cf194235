namespace DRAROTRA.Models.WebModels
{
    /// <summary>
    /// 特殊卡的操作: method_type 操作, card_no 卡号, remark 备注, special_type 选中的特殊卡种
    /// </summary>
    public class SpecialCardTypeModel_Request
    {
        /// <summary>
        /// The snake_case names are kept as the request's field names.
        /// </summary>
        public string method_type { get; set; }
        public string card_no { get; set; }
        public string remark { get; set; }
        public string special_type { get; set; }
    }

    /// <summary>
    /// 特殊卡操作的结果: result_code 成功; 失败时 error_name / error_msg
    /// </summary>
    public class SpecialCardTypeModel_Response
    {
        /// <summary>
        /// A bool, not a code. When it is false, error_name and error_msg describe the failure.
        /// </summary>
        public bool result_code { get; set; }
        public string error_name { get; set; }
        public string error_msg { get; set; }
        public string special_type { get; set; }
    }
}
