/*
 * Holds the state of one dish row in quick ordering: the dish model, a count changed by a plus and
 * a minus command, and four colour strings for binding. Count and colour setters raise change
 * notifications so a bound view refreshes. The minus command does nothing once the count is zero
 * or below.
 */
using DRAROTRA.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace DRAROTRA.ViewModels.QuickInsert
{
    /// <summary>
    /// 点菜菜品项目的数据视图模型
    /// </summary>
    public class GoodsItemViewModel : BaseViewModel
    {
        #region 字段
        /// <summary>
        /// 菜品模型
        /// </summary>
        private GoodsItemModel _goodsItemModel;
        /// <summary>
        /// 数量
        /// </summary>
        private int itemCount;
        /// <summary>
        /// 背景色
        /// </summary>
        private string backgroundColor;
        /// <summary>
        /// 前景色
        /// </summary>
        private string forgroundColor;
        /// <summary>
        /// 按钮前景色
        /// </summary>
        private string buttonForgroundColor;
        /// <summary>
        /// 边框色
        /// </summary>
        private string borderColor;
        /// <summary>
        /// 点击加号按钮
        /// </summary>
        private DelegateCommand onClickPlusCommand;
        /// <summary>
        /// 点击减号按钮
        /// </summary>
        private DelegateCommand onClickSubCommand;
        #endregion

        #region 属性
        #region goodsItemModel属性+GoodsItemModel goodsItemModel 菜品模型
        /// <summary>
        /// 菜品模型
        /// </summary>
        public GoodsItemModel goodsItemModel
        {
            get; set;
        }
        #endregion

        #region ItemName属性+string ItemName 菜品名称属性
        /// <summary>
        /// 菜品名称属性
        /// </summary>
        public string ItemName
        {
            // The name is read through goodsItemModel, so that model must be assigned before the
            // view asks for the name; while it is null this getter throws a
            // NullReferenceException.
            get { return goodsItemModel.Name; }
        }
        #endregion


        #region ItemCount属性+int ItemCount 数量属性
        /// <summary>
        /// 数量属性
        /// </summary>
        public int ItemCount
        {
            get { return itemCount; }
            // Each assignment notifies after storing, with no equality check, so setting the same
            // value notifies again; any int is accepted here, including negatives.
            set { itemCount = value; this.OnPropertyChanged(); }
        }
        #endregion

        #region IsValid属性+bool IsValid 可录入
        /// <summary>
        /// 可录入
        /// </summary>
        public bool IsValid
        {
            // Plain auto-property with no notification, so a change made after binding does not
            // reach a bound view.
            get; set;
        }
        #endregion

        #region BackgroundColor属性+string BackgroundColor 背景色属性
        /// <summary>
        /// 背景色属性
        /// </summary>
        public string BackgroundColor
        {
            get { return backgroundColor; }
            // Colour values are kept as plain strings, stored unchanged in whatever format the
            // caller gives; the three other colour properties follow the same pattern.
            set { backgroundColor = value; this.OnPropertyChanged(); }
        }
        #endregion

        #region ForgroundColor属性+string ForgroundColor 前景色属性
        /// <summary>
        /// 前景色属性
        /// </summary>
        public string ForgroundColor
        {
            get { return forgroundColor; }
            set { forgroundColor = value; this.OnPropertyChanged(); }
        }
        #endregion

        #region ButtonForgroundColor属性+string ButtonForgroundColor 按钮前景色属性
        /// <summary>
        /// 按钮前景色属性
        /// </summary>
        public string ButtonForgroundColor
        {
            get { return buttonForgroundColor; }
            set { buttonForgroundColor = value; this.OnPropertyChanged(); }
        }
        #endregion

        #region BorderColor属性+string BorderColor 边框色属性
        /// <summary>
        /// 边框色属性
        /// </summary>
        public string BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; this.OnPropertyChanged(); }
        }
        #endregion



        #region OnClickPlusCommand属性+DelegateCommand OnClickPlusCommand 点击加号按钮属性
        /// <summary>
        /// 点击加号按钮属性
        /// </summary>
        public DelegateCommand OnClickPlusCommand
        {
            // Both commands are assigned once in the constructor; replacing them later raises no
            // notification, so a bound button keeps the old command.
            get;set;
        }
        #endregion

        #region OnClickSubCommand属性+DelegateCommand OnClickSubCommand 点击减号按钮属性
        /// <summary>
        /// 点击减号按钮属性
        /// </summary>
        public DelegateCommand OnClickSubCommand
        {
            get; set;
        }
        #endregion
        #endregion

        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public GoodsItemViewModel()
        {
            // Plus goes through the ItemCount property, so each click notifies, for example 3
            // becomes 4. There is no upper bound, and the can-execute check is always true, so the
            // button is never disabled by the command.
            this.OnClickPlusCommand = new DelegateCommand(
                (o) =>
                {
                    this.ItemCount++;
                }
                , (o) => { return true; }
                );
            this.OnClickSubCommand = new DelegateCommand(
               (o) =>
               {
                   // At zero the click leaves the count unchanged, so 1 goes to 0 and a further
                   // click stays at 0; a value made negative through the setter also stays
                   // unchanged.
                   if (this.ItemCount <= 0) return;
                   this.ItemCount--;
               }
               , (o) => { return true; }
               );
        }
        #endregion

    }
}
