namespace BBA01.ViewModels.RoomDetial1
{
    public partial class RoomLeaveCardViewModel
    {
        /// <summary>
        /// 全部手牌 (列表首项)
        /// </summary>
        public RoomLeaveCardViewModel()
        {
            // The "全部" entry has no HandId.
            this.HandNo = "全部";
        }

        /// <summary>
        /// 房间的第 index 张手牌
        /// </summary>
        public RoomLeaveCardViewModel(string handNo, int index)
        {
            this.HandNo = handNo;
            // HandId holds the position as text, for example index 2 becomes "2".
            this.HandId = index.ToString();
        }
    }
}
