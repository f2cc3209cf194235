/*
 * Backs one function button of the OpenRoom2 screen: selecting it records the button's function
 * name in the owning view model's common code and shows the view held in FuncView in that screen's
 * main frame. Buttons share the OpenRoom2ViewModel passed to their constructor, so a selection
 * replaces what an earlier button loaded.
 */
using System.Windows;
using BBA01.Views.OpenRoom2;
using BN_Base.Commands;
using BN_Base.ViewModels;

namespace BBA01.ViewModels.OpenRoom2
{
    public class FuncButtonViewModel : BaseViewModel
    {
        #region 프로퍼티

        public string FuncName { get; set; } // 기능명

        public string FuncCode { get; set; } // 기능코드 

        public string Tip { get; set; } // 툴팁

        public string BackColor { get; set; } // 버튼의 백그라운드 색

        /// <summary>
        /// Must be a UIElement by selection time, since OnSelectFuncButton casts it before adding
        /// it to the frame.
        /// </summary>
        public object FuncView { get; set; } // 화면

        public string ForeColor { get; set; } // 버튼 텍스트 색

        public OpenRoom2ViewModel vm { get; set; } // 뷰모델 인스턴스

        #endregion

        #region 커맨드

        public DelegateCommand OnSelectFuncButtonCommand { get; set; } = new DelegateCommand(null, o => true);

        #endregion


        #region 생성자

        public FuncButtonViewModel(OpenRoom2ViewModel vm)
        {
            OnSelectFuncButtonCommand = new DelegateCommand(OnSelectFuncButton);
            this.vm = vm;
        }

        #endregion

        #region 커맨드 메서드

        // 기능선택 
        public void OnSelectFuncButton(object obj)
        {
            vm.CommonCode.BtnNm = FuncName; // 기능명을 공통코드 속성에 지정 

            // 해당화면을 오픈룸2화면의 메인프레임에 로드 
            if (vm.view is OpenRoom2View)
            {
                // Clearing first leaves only the selected view in the frame; without a frame
                // nothing loads, though BtnNm is already set.
                if (((OpenRoom2View)vm.view).MainFrame != null)
                {
                    ((OpenRoom2View)vm.view).MainFrame.Children.Clear();
                    ((OpenRoom2View)vm.view).MainFrame.Children.Add((UIElement) FuncView);
                }
            }

        }

        #endregion
    }
}
