using System.Collections.ObjectModel;

namespace T_Quene.Dto
{
    /// <summary>
    /// 一张手牌的评价: 手牌号, 员工, 评价项目
    /// </summary>
    public class AssessListDto
    {
        public string cardId { get; set; }

        public string staffId { get; set; }

        public ObservableCollection<AssessInfoDto> AssessAdmins { get; set; }
    }

    /// <summary>
    /// 评价项目: key 为评价类型码 (0 满意, 1 不满意), value 为名称
    /// </summary>
    public class AssessInfoDto
    {
        public string key { get; set; }

        public string value { get; set; }
    }

    /// <summary>
    /// 待评价的服务单 (排队记录)
    /// </summary>
    public class AssessOrderDto
    {
        public string queueId { get; set; }

        public string status { get; set; }

        public string hardCardNo { get; set; }

        public string roomNo { get; set; }

        public string itemName { get; set; }

        public string staffNo { get; set; }

        public string staffName { get; set; }
    }
}
