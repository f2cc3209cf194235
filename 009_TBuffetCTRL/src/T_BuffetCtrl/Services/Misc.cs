using System;
using System.Threading.Tasks;
using System.Windows;
using T_BuffetCtrl.Models;

namespace T_BuffetCtrl.Services
{
    public static class Misc
    {
        /// <summary>
        /// 当前的用餐时段: 0 午餐前, 1 午餐, 2 午餐后晚餐前, 3 晚餐, -1 晚餐后(已结束);
        /// Item2 为距离下一个时段的时间
        /// </summary>
        public static Task<Tuple<int, TimeSpan>> IsMealAmPm(DateTime now)
        {
            // The settings are read off the UI thread; callers await the result.
            return Task.Run(() =>
            {
                MealInfoModel info = MealInfo.MealInfoFirst();
                TimeSpan[] bounds = new TimeSpan[4];
                // Both settings must read "start-end". A missing '-' or a bad time throws inside
                // the task.
                string[] lunch = info.LUNCHTIME.Split('-');
                string[] dinner = info.DINNERTIME.Split('-');
                bounds[0] = TimeSpan.Parse(lunch[0]);
                bounds[1] = TimeSpan.Parse(lunch[1]);
                bounds[2] = TimeSpan.Parse(dinner[0]);
                bounds[3] = TimeSpan.Parse(dinner[1]);
                // Returns the first bound still ahead. At 12:30 with lunch 11:00-14:00 the result
                // is (1, 01:30).
                for (int i = 0; i < bounds.Length; i++)
                {
                    if (now.TimeOfDay < bounds[i])
                    {
                        return Tuple.Create(i, bounds[i] - now.TimeOfDay);
                    }
                }
                return Tuple.Create(-1, TimeSpan.Zero);
            });
        }

        /// <summary>
        /// 程序资源中的文字, 没有时为键本身
        /// </summary>
        public static string Localize(this string key)
        {
            // Falls back to the key when there is no application or the resource is not a string.
            return Application.Current?.TryFindResource(key) as string ?? key;
        }
    }
}
