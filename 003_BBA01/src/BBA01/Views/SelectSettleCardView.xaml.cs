/*
 * Lets the user pick one stored-value card at checkout. The constructor adds one UC_SelectCard to
 * cardPanel for each id in cardList. An empty list shows no cards. Clicking a card stores its id
 * in SelectCard and closes the window. Closing with Escape or the close button leaves SelectCard
 * null, so no choice can be told apart from a choice.
 */
using System.Windows;
using System.Windows.Input;
using BBA01.UserControlES;

namespace BBA01.Views
{
    /// <summary>
    /// 退房界面-选择会员卡界面
    /// </summary>
    public partial class SelectSettleCardView : Window
    {

        public SelectSettleCardView(string roomNo, string[] cardList)
        {
            InitializeComponent();

            btn_Close.Focus();
            //创建储值卡列表
            for (int i = 0; i < cardList.Length; i++)
            {
                // Copied to a local so that each click handler captures its own card id rather
                // than the shared loop index.
                var cardId = cardList[i];
                var uc = new UC_SelectCard { CardId = cardList[i].ToString() };
                uc.MouseDown += (sender, e) => Card_MouseDown(e as MouseButtonEventArgs, cardId);
                cardPanel.Children.Add(uc);
            }
        }

        /// <summary>
        /// Null until a card is clicked.
        /// </summary>
        public string SelectCard { get; set; }

        private void OnKeyDownHandler(object e, KeyEventArgs m)
        {
            if (m.Key == Key.Escape) OnCloseFunc();
        }

        public void OnCloseFunc()
        {
            Close(); 
        }

        private void OnCloseFunc(object e, RoutedEventArgs m)
        {
            OnCloseFunc();
        }

        //选中卡
        private void Card_MouseDown(MouseButtonEventArgs e, string cardId)
        {
            SelectCard = cardId;
            Close();
        }
    }
}
