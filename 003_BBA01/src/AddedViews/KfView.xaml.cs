/*
 * Check-in window for a room that forwards control events to its view model, reading it back from
 * DataContext each time. A guest-type change passes the numeric type code. The day/hour radio
 * buttons pass whether "按天" is chosen. Leaving the days box copies the days to each enabled room
 * and then recomputes the latest time. BeginStoryboard lets the view model start an animation by
 * resource key.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using BBA01.ViewModels.KfMode;

namespace BBA01.Views.OpenRoom2
{
    /// <summary>
    /// 开房入住
    /// </summary>
    public partial class KfView : Window
    {
        public KfView(string roomId)
        {
            InitializeComponent();
            DataContext = new KfViewModel(this, roomId);
        }

        private KfViewModel ViewModel => DataContext as KfViewModel;

        /// <summary>
        /// 客人类型: 按其编码显示会员 / 信用 / 协议的选择
        /// </summary>
        private void ComeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // No selection, or a code that is not an integer, leaves the guest type unchanged.
            if (ViewModel != null && int.TryParse(((sender as ComboBox)?.SelectedItem as KfComeTypeViewModel)?.ComeTypeCode, out int type))
                ViewModel.ChangeComeType(type);
        }

        /// <summary>
        /// 按天 / 按小时
        /// </summary>
        private void RentType_Checked(object sender, RoutedEventArgs e)
        {
            // Both radio buttons share this handler, and it compares the button's text, so the
            // label must stay exactly "按天" for the by-day case.
            ViewModel?.ChangeTypeRoomList((string)((RadioButton)sender).Content == "按天");
        }

        /// <summary>
        /// 天数改后: 各房间的天数与离店时间、房费
        /// </summary>
        private void StayDays_LostFocus(object sender, RoutedEventArgs e)
        {
            if (ViewModel?.SourceOpenRoom == null)
                return;
            // Only enabled rooms take the new day count; disabled rooms keep their own.
            foreach (KfRoomViewModel room in ViewModel.SourceOpenRoom.Where(r => r.IsEnable))
                room.StayDays = ViewModel.StayDays;
            ViewModel.GetMaxTime();
        }

        /// <summary>
        /// 按资源名开始动画
        /// </summary>
        public void BeginStoryboard(string key, HandoffBehavior handoffBehavior, bool isControllable)
        {
            // A missing key, or a resource that is not a Storyboard, is ignored; otherwise the
            // inherited Storyboard overload runs it.
            if (TryFindResource(key) is Storyboard storyboard)
                BeginStoryboard(storyboard, handoffBehavior, isControllable);
        }
    }
}
