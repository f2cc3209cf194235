namespace BN_Base.Model
{
    /// <summary>
    /// 返回结果
    /// </summary>
    public class DtoModel<T>
    {
        /// <summary>
        /// 编码
        /// </summary>
        private string _code;
        /// <summary>
        /// Both stay null until the response sets them.
        /// </summary>
        public string code { get => _code; set => _code = value; }

        /// <summary>
        /// 返回信息
        /// </summary>
        private string _msg;
        public string msg { get => _msg; set => _msg = value; }
        /// <summary>
        /// 返回数据
        /// </summary>
        private T _data;
        /// <summary>
        /// Holds default(T) until set: null for reference types, zero for value types.
        /// </summary>
        public T data { get => _data; set => _data = value; }
    }
}
