/*
 * A Grid whose study_DataContext property reads DataContext and writes it with SetCurrentValue.
 */
using System.Windows.Controls;

namespace FoodCtrl.Views
{
    /// <summary>
    /// 显示所选包间明细的区域, study_DataContext 为该包间
    /// </summary>
    public class StudyGrid : Grid
    {
        public object study_DataContext
        {
            get { return this.DataContext; }
            // SetCurrentValue changes the value without replacing an existing binding on
            // DataContext.
            set { this.SetCurrentValue(DataContextProperty, value); }
        }
    }
}
