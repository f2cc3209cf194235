using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BN_Base.Model.ChgTpItem;
using DRAROTRA.Models;

namespace DRAROTRA.ViewModels.TP
{
    /// <summary>
    /// 套票内容的消息: 查询员工、套票明细
    /// </summary>
    public enum MsgType
    {
        StaffSearch,
        TpSearch
    }

    public partial class TpViewModel
    {
        private string staffNo;
        private int totalCount;
        private ObservableCollection<TpDetailModel> sourceTp;
        private TpDetailModel selectTp;

        /// <summary>
        /// 重新读取套票列表, 选中第 index 条
        /// </summary>
        public Task LoadTp(int index)
        {
            InitTpList();
            SelectTp = index >= 0 && index < SourceTp.Count ? SourceTp[index] : null;
            return Task.CompletedTask;
        }

        /// <summary>
        /// 选中套票的位置
        /// </summary>
        public int GetDataIndex()
        {
            return SourceTp.IndexOf(SelectTp);
        }

        public void AddDetailItem(TpDetailModel item)
        {
            SourceTp.Add(item);
        }

        /// <summary>
        /// 提示套票明细
        /// </summary>
        public void ShowDetailMsg(string title)
        {
            ShowErrMsg(title + "：" + string.Join("，", SourceTp.Select(t => t.name + " " + t.TpPrice)));
        }

        /// <summary>
        /// 读卡器读到的卡加入转派列表
        /// </summary>
        private void AddReadCard(Dictionary<string, object> parameters)
        {
            object card;
            if (parameters != null && parameters.TryGetValue("handCard", out card) && card != null
                && SourceHandCard.All(h => h.CardNo != card.ToString()))
            {
                SourceHandCard.Add(new TpHandViewModel(this, new TpCardModel { cardno = card.ToString(), pkgTktId = SelectTp?.id }));
                UpdatePeopleSum();
            }
        }
    }
}
