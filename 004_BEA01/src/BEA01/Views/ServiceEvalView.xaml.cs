/*
 * A window that sends a service evaluation for a ServiceEvalModel. The constructor passes the
 * model to the box operator's EvalBox. It then binds the model itself as DataContext and keeps a
 * separate view model loaded from it. OK requires a non-empty EmployeeName, sends the model, shows
 * a success message and closes. Escape and the back button close without sending anything.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MaterialDesignThemes.Wpf;

using Utility.Tool.Controls;


using BEA01.Models.ServiceEval;

namespace BEA01.Views {
    public partial class ServiceEvalView : Window{
        #region Init View

        public ServiceEvalView(ServiceEvalModel model) {
            InitializeComponent();

            assessSnackeBar.Hidden += (d, e) => {
                Snackbar snack = d as Snackbar;
                snack.Message.Content = string.Empty;
            };

            // EvalBox receives the model before it becomes the DataContext and before the view
            // model loads it.
            BoxOperatorService.instance.GetBoxOper().EvalBox(model);

            //以最小化再啟開啟時設為最上方 
            this.Activated += (d, e) => {
                this.Topmost = true;
                this.Topmost = false;
            };

            // DataContext is the model, not the view model; OkButton_Click relies on this when it
            // casts DataContext back to ServiceEvalModel.
            DataContext = model;
            evalViewModel = new ViewModels.ServiceEval.ServiceEvalViewModel(this, model).Load(model);
        }
        #endregion

        #region Event Handler
        private void Window_KeyDown(object d, KeyEventArgs e) {
            switch (e.Key) {
                case Key.Escape:
                    OnCloseWindow();
                    break;
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e) {
            ServiceEvalModel model = DataContext as ServiceEvalModel;
            // A missing model or an empty name stops the send, and the window stays open so the
            // name can be entered.
            if (model == null || string.IsNullOrEmpty(model.EmployeeName)) {
                string Mesg = "請輸入完姓名，再送出請求";
                LogIO.Note(Mesg);
                MessageBox.Show(Mesg);
                return;
            }

            new ServiceEvalService().Send(model);

            MsgBoxViewModel.XF.setMessage("提示訊息", "已成功傳送！感謝您的評價。");
            MsgBoxViewModel.XF.setCustomMessage(null);
            // The callback is empty, and OnCloseWindow runs right after Show returns, so closing
            // does not wait on the callback.
            MsgBoxViewModel.XF.SetCallback(() => {
            });
            msgBox.Show();

            OnCloseWindow();
        }

        public void OnCloseWindow() {
            this.Close();
        }

        private void BackBtn_Click(object sender, RoutedEventArgs e) {
            OnCloseWindow();
        }
        #endregion
    }
}
