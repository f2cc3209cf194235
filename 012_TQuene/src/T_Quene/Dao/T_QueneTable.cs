/*
 * Server access for queue records. CreateDao returns a new, stateless instance on each call, and
 * QueryModel posts a QueueQueryRequest to tquene/querymodel.
 */
using System.Collections.Generic;
using BN_Base.Net;
using T_Quene.Dto;

namespace T_Quene.Dao
{
    /// <summary>
    /// 排队记录 (服务端)
    /// </summary>
    public class T_QueneTable
    {
        public static T_QueneTable CreateDao()
        {
            return new T_QueneTable();
        }

        /// <summary>
        /// 一个排队号的服务单
        /// </summary>
        public List<AssessOrderDto> QueryModel(Table.QueueQueryRequest req)
        {
            // A null response becomes an empty list, so callers can iterate over the result
            // without a null check.
            return NetUtil.httpRequest<List<AssessOrderDto>>("tquene/querymodel", HttpType.Post, req) ?? new List<AssessOrderDto>();
        }
    }
}

namespace T_Quene.Dao.Table
{
    /// <summary>
    /// Request body carrying the queue id to look up.
    /// </summary>
    public class QueueQueryRequest
    {
        public string queueId { get; set; }
    }
}
