/*
 * Keeps the store, site, cabinet, operator and creator identifiers in static properties, so one
 * set of values is shared by all code in the process rather than held per instance.
 */
namespace BN_Base.Model
{
    public class DtoRequest
    {
        /// <summary>
        /// 库房Id
        /// </summary>
        private static string _storeId;
        /// <summary>
        /// Each value starts null and is read and written without locking.
        /// </summary>
        public static string storeId { get => _storeId; set => _storeId = value; }

        /// <summary>
        /// 站点Id
        /// </summary>
        private static string _compId;
        public static string compId { get => _compId; set => _compId = value; }

        /// <summary>
        /// 柜子Id
        /// </summary>
        private static string _deviceId;
        public static string deviceId { get => _deviceId; set => _deviceId = value; }

        /// <summary>
        /// 操作人
        /// </summary>
        private static string _operator;
        /// <summary>
        /// The @ prefix lets the keyword operator serve as the property name.
        /// </summary>
        public static string @operator { get => _operator; set => _operator = value; }

        /// <summary>
        /// 操作人
        /// </summary>
        private static string _creater;
        public static string creater { get => _creater; set => _creater = value; }
    }
}
