/*
 * Edits a nullable DateTime with a DatePicker for the day and combo boxes for hour and minute,
 * held in SelectedDateTime, which binds two-way by default. A change to the property is pushed
 * into the three parts by ShowValue; a change in any part is read back by TakeValue. The showing
 * flag keeps ShowValue's own part-by-part updates from being read back halfway.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Utility.Tool.Controls.View
{
    /// <summary>
    /// 日期时间选择: 日期 (DatePicker) + 时、分; SelectedDateTime 为选中的日期时间
    /// </summary>
    public class DateTimePicker : UserControl
    {
        public static readonly DependencyProperty SelectedDateTimeProperty = DependencyProperty.Register(
            nameof(SelectedDateTime), typeof(DateTime?), typeof(DateTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DateTimePicker)d).ShowValue()));

        private readonly DatePicker date = new DatePicker { MinWidth = 110 };
        private readonly ComboBox hour = new ComboBox { MinWidth = 48, Margin = new Thickness(4, 0, 0, 0) };
        private readonly ComboBox minute = new ComboBox { MinWidth = 48, Margin = new Thickness(4, 0, 0, 0) };
        private bool showing;

        public DateTimePicker()
        {
            // Item i is i as two digits, so a selected index equals the hour or minute it shows:
            // 24 hours, 60 minutes.
            for (int i = 0; i < 60; i++)
            {
                if (i < 24) hour.Items.Add(i.ToString("00"));
                minute.Items.Add(i.ToString("00"));
            }
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(date);
            panel.Children.Add(hour);
            panel.Children.Add(new TextBlock { Text = ":", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(2, 0, 0, 0) });
            panel.Children.Add(minute);
            Content = panel;
            date.SelectedDateChanged += (s, e) => TakeValue();
            hour.SelectionChanged += (s, e) => TakeValue();
            minute.SelectionChanged += (s, e) => TakeValue();
        }

        public DateTime? SelectedDateTime
        {
            get { return (DateTime?)GetValue(SelectedDateTimeProperty); }
            set { SetValue(SelectedDateTimeProperty, value); }
        }

        private void ShowValue()
        {
            showing = true;
            DateTime? v = SelectedDateTime;
            date.SelectedDate = v?.Date;
            // A null value clears all three parts, index -1 meaning no selection.
            hour.SelectedIndex = v?.Hour ?? -1;
            minute.SelectedIndex = v?.Minute ?? -1;
            showing = false;
        }

        private void TakeValue()
        {
            // Each part set by ShowValue fires TakeValue; without this guard a half-updated state
            // (new day, old hour) would be written back over the value.
            if (showing) return;
            // No day gives null whatever the hours show; an unselected hour or minute (-1) counts
            // as 0, and seconds are dropped. Example: day D, hour index 9, no minute gives D at
            // 09:00.
            SelectedDateTime = date.SelectedDate?.Date.AddHours(Math.Max(hour.SelectedIndex, 0)).AddMinutes(Math.Max(minute.SelectedIndex, 0));
        }
    }
}
