/*
 * Three lookups of one room through GetRoomDetail, each with a different set of query fields: the
 * room id, the room card data (room no, guest no, check-in day) or the OAC card data (guest no,
 * guest kind, check-in day). Result wraps each answer, so a null detail becomes QUERY_NO_DATA and
 * any other becomes QUERY_SUCESSFULLY.
 */
using BBA01.Models;

namespace BBA01.IServices
{
    /// <summary>
    /// 开房窗口对 IBBA01Service 的其他调用写法 => GetRoomDetail
    /// </summary>
    public static class OpenRoom2ServiceExtensions
    {
        /// <summary>
        /// 房间详情 (按房间 id)
        /// </summary>
        public static ResultModel<RoomDetailModel> QueryRoomDetail(this IBBA01Service service, RoomDetailModel model)
        {
            return Result(service.GetRoomDetail(new { roomId = model.id }));
        }

        /// <summary>
        /// 房卡所开的房间 (房号, 住客号, 入住日)
        /// </summary>
        public static ResultModel<RoomDetailModel> CheckOpenCard(this IBBA01Service service, CheckOpenCardModel model)
        {
            return Result(service.GetRoomDetail(new { roomNo = model.CROOM, guestNo = model.CGSTNO, checkInDay = model.CHKINDT }));
        }

        /// <summary>
        /// OAC 卡所开的房间 (住客号, 住客类别, 入住日)
        /// </summary>
        public static ResultModel<RoomDetailModel> CheckOACCard(this IBBA01Service service, CheckOACCardModel model)
        {
            return Result(service.GetRoomDetail(new { guestNo = model.CGSTNO, guestKind = model.CKEYGS, checkInDay = model.CHKINDT }));
        }

        /// <summary>
        /// resObject is the detail itself, so it is null exactly when the code is QUERY_NO_DATA.
        /// </summary>
        private static ResultModel<RoomDetailModel> Result(RoomDetailModel detail)
        {
            return new ResultModel<RoomDetailModel>
            {
                resCode = detail != null ? AFResult.QUERY_SUCESSFULLY : AFResult.QUERY_NO_DATA,
                resObject = detail
            };
        }
    }
}
