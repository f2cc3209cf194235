/*
 * Holds one member's transfer details and lets the user read a member card, pick a member type and
 * submit an amount, working through the parent MemberTransferViewModel it gets at construction. It
 * takes the parent's memberService and its view, which owns the card-reading dialog. Reading a
 * card fills the member fields from the service result. Submitting checks the entered amounts,
 * writes a log entry, then calls the parent's StartReading and CountingData in that order.
 * Choosing a type goes through the parent's type window and clears the amount box in the view.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using MaterialDesignThemes.Wpf;
using MemberCtrl.IServices;
using MemberCtrl.Views;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Utility.Tool.Controls;

namespace MemberCtrl.ViewModels
{
    public partial class TransferDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts true; OnCheckClick flips it, and a successful card read sets it to false.
        /// </summary>
        public bool IsChecked { get; set; } = true;
        public string MemberNo { get; set; }
        public string Phone { get; set; }
        public string Name { get; set; }
        public string StrRealAmt { get; set; }
        public string StrGiveAmt { get; set; }
        public double GiveAmt { get; set; }
        public double RealAmt { get; set; }
        public string MemberCardUid { get; set; }
        public string MemberTypeId { get; set; }
        public string MemberType { get; set; }
        public string BtnReadingContent { get; set; }
        public string BtnColor { get; set; }

        public DelegateCommand OnCheckClickCommand { get; set; }

        public DelegateCommand OnClickReadingCommand { get; set; }

        public DelegateCommand OnSubmitInputCommand { get; set; }

        public DelegateCommand OnSelectTypeCommand { get; set; }

        /// <summary>
        /// Parent view model that supplies the service, the owner window, memberLevelRule, logging
        /// and the final reading and counting steps.
        /// </summary>
        public MemberTransferViewModel viewModel { get; set; }

        /// <summary>
        /// Copied from the parent once in the constructor, so a later change to the parent's
        /// memberService is not seen here.
        /// </summary>
        public IServices.IMemberService memberService { get; set; }

        public TransferDetailViewModel(MemberTransferViewModel viewModel)
        {
            this.viewModel = viewModel;
            memberService = viewModel.memberService;

            // Every command's can-execute predicate returns true, so the buttons are always
            // enabled.
            OnCheckClickCommand = new DelegateCommand(OnCheckClick, obj => true);
            OnClickReadingCommand = new DelegateCommand(OnClickReading, obj => true);
            OnSubmitInputCommand = new DelegateCommand(OnSubmitInput, obj => true);
            OnSelectTypeCommand = new DelegateCommand(OnSelectType, obj => true);
        }

        private void ClearDialogCallbacks()
        {
        }

        public void OnCheckClick(object obj)
        {
            IsChecked = !IsChecked;
        }

        public async void OnClickReading(object obj)
        {

            var msgBoxVm = new PlaintMessageBoxViewModel
            {
                ContentVisibility = Visibility.Collapsed,
                ContentMarginLeft = 8,
                Message = "读取会员卡",
                Title = "请将会员卡放置到感应区",
                IconContent = "IdcardOutline",
                ShowIcon = false,
                IconBackground = (Application.Current.MainWindow.FindResource("RedBrush") as SolidColorBrush),
                IconWidth = 30,
                IconHeight = 30,
                ButtonContent = "«返回"
            };
            // msgBox is first set to null so the OnMessageShowed and OnDataContextCreated lambdas
            // inside its own initializer can capture the variable; C# rejects a local read in its
            // own initializer before it is assigned.
            MessageBoxEx msgBox = null;
            msgBox = new MessageBoxEx
            {
                DataContext = msgBoxVm,
                Topmost = false,
                Hoverable = false,
                BorderThickness = new Thickness(1),
                WindowState = WindowState.Normal,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = viewModel.view,
                Title = "提示",
                IsInMemory = true,
                Width = 350,
                Cursor = Cursors.Arrow,
                MinHeight = 30,
                MaxHeight = 100,
                OnMessageShowed = () =>
                {
                    // Invoke at Send priority returns once the async lambda reaches its first
                    // await. The card read and the Close call then run as its continuation.
                    Dispatcher.CurrentDispatcher.Invoke(new Action(async () =>
                    {
                        var rtnResult = await memberService.OnClickReading();
                        // A null result skips the loop and only closes the box. With several
                        // items, each one overwrites the same fields, so the last item's values
                        // remain.
                        rtnResult?.ForEach(item =>
                        {
                            MemberCardUid = item.MemberCardUid;
                            MemberTypeId = item.MemberTypeId;
                            MemberType = item.MemberType;
                            MemberNo = item.MemberNo;
                            Phone = item.Phone;
                            Name = item.Name;

                            // A read card clears the check flag and marks the read button as done
                            // with a new colour.
                            IsChecked = false;
                            BtnReadingContent = "已读取";
                            BtnColor = "#2296F3";
                        });
                        msgBox.Close();
                    }), DispatcherPriority.Send);
                },
                OnDataContextCreated = (msgBoxViewModel) =>
                {
                    // The dialog's only button closes the box without touching the member fields,
                    // so a read still in progress can finish after the box is gone.
                    msgBoxVm.ButtonCommand = new DelegateCommand(objBtn =>
                    {
                        msgBox.Close();
                    });
                },
            };
            // ShowDialog blocks this handler until one of the two Close calls runs.
            msgBox.ShowDialog();
        }

        public async void OnSubmitInput(object obj)
        {
            // Each failed check builds a small panel with a message and shows it in the DialogHost
            // whose identifier is "Root". The handler waits until that dialog closes and then
            // returns, so nothing is logged and the parent is not called.
            if (MemberNo == null)
            {
                StackPanel controlsPanel = new StackPanel()
                {
                    Height = 100,
                    Background = Application.Current.MainWindow.FindResource("TileBorderBrush") as SolidColorBrush
                };
                TextBlock textBlock = new TextBlock()
                {
                    Text = "单次转入金额不能为空",
                    Foreground = new SolidColorBrush(Colors.White),
                    FontSize = 16,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center
                };

                controlsPanel.Children.Add(textBlock);
                // The static TipDialog flag is set before every DialogHost.Show in this method.
                BN_Utils.Tips.TipDialog.CloseDialog = true;
                var retValu = await DialogHost.Show(controlsPanel, "Root");
                return;
            }

            if (StrRealAmt == null)
            {
                StackPanel controlsPanel = new StackPanel()
                {
                    Height = 100,
                    Background = Application.Current.MainWindow.FindResource("TileBorderBrush") as SolidColorBrush
                };
                TextBlock textBlock = new TextBlock()
                {
                    Text = "单次转入金额不能为空",
                    Foreground = new SolidColorBrush(Colors.White),
                    FontSize = 16,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center
                };

                controlsPanel.Children.Add(textBlock);
                BN_Utils.Tips.TipDialog.CloseDialog = true;
                var retValu = await DialogHost.Show(controlsPanel, "Root");
                return;
            }

            // The amount rule applies only when the parent has a memberLevelRule. Without one,
            // RealAmt is not set here and keeps its earlier value.
            bool isValied = viewModel.memberLevelRule != null;
            double realValue;
            // StrRealAmt must parse and be at least GiveAmt. With GiveAmt 50, "100" passes and
            // RealAmt becomes 100. "30" or "abc" fails and shows the smaller-than-gift message.
            bool isReal = double.TryParse(StrRealAmt, out realValue) && realValue >= GiveAmt;
            if (isValied)
            {
                if (isReal)
                {
                    RealAmt = double.Parse(StrRealAmt);
                }
                else
                {
                    StackPanel controlsPanel = new StackPanel()
                    {
                        Height = 100,
                        Background = Application.Current.MainWindow.FindResource("TileBorderBrush") as SolidColorBrush
                    };
                    TextBlock textBlock = new TextBlock()
                    {
                        Text = "单次转入金额不能小于赠送金额",
                        Foreground = new SolidColorBrush(Colors.White),
                        FontSize = 16,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center
                    };

                    controlsPanel.Children.Add(textBlock);
                    BN_Utils.Tips.TipDialog.CloseDialog = true;
                    var retValu = await DialogHost.Show(controlsPanel, "Root");
                    return;
                }
            }
            // The log entry comes from one of three branches, chosen by StrGiveAmt: null, text
            // that parses to exactly 0, or anything else, including text that does not parse.
            if (StrGiveAmt == null)
            {
                await viewModel.WriteLogInfo(nameof(MemberTransferViewModel.OnBtnConfirmMemberTransfer),
                    "单次转入金额-{RealAmt}--单次赠送金额为空",
                    $"单次转入金额-{RealAmt}--单次赠送金额为空");

            }
            else
            {
                if (double.TryParse(StrGiveAmt, out double giveValue) && giveValue == 0)
                {
                    await viewModel.WriteLogInfo(nameof(MemberTransferViewModel.OnBtnConfirmMemberTransfer),
                    $"单次转入金额-{RealAmt}--单次赠送金额-{StrGiveAmt}--",
                    $"单次转入金额-{RealAmt}--单次赠送金额-{StrGiveAmt}--");

                }
                else
                {
                    await viewModel.WriteLogInfo(nameof(MemberTransferViewModel.OnBtnConfirmMemberTransfer),
                    "单次转入金额-{RealAmt}--单次赠送金额-{StrGiveAmt}--",
                    $"单次转入金额-{RealAmt}--单次赠送金额-{StrGiveAmt}--");
                }
            }
            // Runs only after every check above has passed and the log entry is written;
            // StartReading is called before CountingData.
            viewModel.StartReading();
            viewModel.CountingData();
        }

        public bool IsAuth()
        {
            return true;
        }

        /// <summary>
        /// The result of the parent's type window decides everything. A null result leaves
        /// MemberType and MemberTypeId unchanged. Otherwise the name and id are copied, and the
        /// command parameter is cast to TransferDetailsView so its RealAmtTb text can be cleared.
        /// </summary>
        public async void OnSelectType(object obj)
        {
            var result = await viewModel.ShowMemberTypeWindow();
            if (result != null)
            {
                MemberType = result.TypeName;
                MemberTypeId = result.TypeId;
                (obj as TransferDetailsView).RealAmtTb.Text = "";
            }

        }
    }
}
