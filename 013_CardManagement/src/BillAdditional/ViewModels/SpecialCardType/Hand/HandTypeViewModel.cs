/*
 * Backs one special card type entry: it derives display strings from a SpecialCardTypeModel and
 * holds adult and child counts, which the constructor seeds from the counts on App.speScreen1. The
 * plus and minus commands change only AdultCount. The type command runs MakeType. MakeType takes
 * the card number from the parent view model's barcode text box, may write a count back to
 * App.speScreen1, and sends a "get_giftCardNo" request through the parent's shared baa01Service.
 * On success it opens PrepareToIssueView on App.speScreen2 with the current counts; on failure it
 * shows a message and ends the busy process.
 */
using DRAROTRA.IServices;
using DRAROTRA.Models;
using DRAROTRA.Models.WebModels;
using DRAROTRA.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using BN_Base.Infrastructure;
using System;
using System.Threading.Tasks;

namespace DRAROTRA.ViewModels.SpecialCardType
{
    public class HandTypeViewModel : BaseViewModel
    {
        private SpecialCardTypeModel _model;

        public SpecialCardTypeModel model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string TypeName
        {
            get { return model.TypeName; }
        }

        public string BackColor
        {
            // Only a "#" is prefixed, so a stored value of "FF8800" binds as "#FF8800".
            get { return "#"+ model.BackColor; }
        }

        public string ForeColor
        {
            get { return "#" + model.ForeColor; }
        }

        public string Icon
        {
            // An IconName of "Adult" gives "CheckboxAdult.png".
            get { return "Checkbox" + model.IconName+".png"; }
        }

        /// <summary>
        /// 序号、数值、选中 (卡种列表)
        /// </summary>
        public int TypeValue { get; set; }

        public int TypeIndex { get; set; }

        public bool IsChecked { get; set; }

        private int childCount;

        /// <summary>
        /// The setter raises no property change, so bindings see only the value the constructor set
        /// before they read it.
        /// </summary>
        public int ChildCount
        {
            get { return childCount; }
            set { childCount = value; }
        }

        private int adultCount;

        public int AdultCount
        {
            get { return adultCount; }
            set { adultCount = value; RaisePropertyChanged(); }
        }

        private DelegateCommand onClickPlusCommand;

        public DelegateCommand OnClickPlusCommand
        {
            get { return onClickPlusCommand; }
            set { onClickPlusCommand = value; }
        }

        private DelegateCommand onClickSubCommand;

        public DelegateCommand OnClickSubCommand
        {
            get { return onClickSubCommand; }
            set { onClickSubCommand = value; }
        }

        private DelegateCommand onClickTypeCommand;

        public DelegateCommand OnClickTypeCommand
        {
            get { return onClickTypeCommand; }
            set { onClickTypeCommand = value; }
        }

        private SpecialCardTypeViewModel _viewModel;

        public SpecialCardTypeViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public HandTypeViewModel(SpecialCardTypeViewModel viewModel,SpecialCardTypeModel model)
        {
            this.viewModel = viewModel;
            this.model = model;

            ChildCount = 0;
            AdultCount = 0;
            int nTemp;
            // The sources are tried in a fixed order: PresetCount, then ScannedCount, then
            // EnteredCount, then Adults in adult mode only. TryParse leaves nTemp at 0 for empty
            // or non-numeric text, so that source falls through to the next one. For example,
            // PresetCount "" and ScannedCount "3" give AdultCount 3 on the "PASSENGER-ADULT"
            // entry. Types other than the two passenger names keep both counts at 0.
            int.TryParse(App.speScreen1.PresetCount, out nTemp);
            if (nTemp > 0)
            {
                if (model.TypeName == "PASSENGER-CHILD")
                {
                    ChildCount = nTemp;
                }
                else if (model.TypeName == "PASSENGER-ADULT")
                {
                    AdultCount = nTemp;
                }
            }
            else
            {
                int.TryParse(App.speScreen1.ScannedCount, out nTemp);
                if (nTemp > 0)
                {
                    if (model.TypeName == "PASSENGER-CHILD")
                    {
                        ChildCount = nTemp;
                    }
                    else if (model.TypeName == "PASSENGER-ADULT")
                    {
                        AdultCount = nTemp;
                    }
                }
                else
                {
                    int.TryParse(App.speScreen1.EnteredCount, out nTemp);
                    if (nTemp > 0)
                    {
                        if (model.TypeName == "PASSENGER-CHILD")
                        {
                            ChildCount = nTemp;
                        }
                        else if (model.TypeName == "PASSENGER-ADULT")
                        {
                            AdultCount = nTemp;
                        }
                    }
                    else
                    {
                        // Outside adult mode, when no earlier source gave a positive count, both
                        // counts stay 0.
                        if (App.speScreen1.IsAdultMode)
                        {
                            int.TryParse(App.speScreen1.Adults, out nTemp);
                            if (nTemp > 0)
                            {
                                if (model.TypeName == "PASSENGER-CHILD")
                                {
                                    ChildCount = nTemp;
                                }
                                else if (model.TypeName == "PASSENGER-ADULT")
                                {
                                    AdultCount = nTemp;
                                }
                            }
                        }
                    }
                }
            }
            // There is no upper limit here; each click adds one to AdultCount.
            OnClickPlusCommand = new DelegateCommand((e) =>
            {
                AdultCount++;
            }, (o) =>
            {
                return true;
            });

            OnClickSubCommand = new DelegateCommand((e) =>
            {
                // This keeps AdultCount at zero or above, so a click at 0 does nothing.
                if (AdultCount - 1 >= 0)
                {
                    AdultCount--;
                }
            }, (o) => true);
            OnClickTypeCommand = new DelegateCommand(async (e) =>
            {
                await MakeType();
            },(o)=> { return true; });
        }

        /// <summary>
        /// 以該特殊卡種發卡
        /// </summary>
        private async Task MakeType()
        {
            // Every early return and failure path below calls EndProcess. The success path hands
            // off to NextToPassengerVouncher and does not end the process here.
            FinalViewModel.BeginProcess();
            string cardNo = "";
            string msg;
            // This local model hides the field, so the card type itself is read through this.model
            // below. The out message is replaced before it is shown.
            SpecialCardTypeModel_Request model = CommonService.GetSubmitRegModel<SpecialCardTypeModel_Request>(out msg);
            model.method_type = "get_giftCardNo";
            cardNo = getCardNo();
            if (string.IsNullOrEmpty(cardNo))
            {
                viewModel.View.ShowMessage("請輸入卡號");
                FinalViewModel.EndProcess();
                return;
            }
            model.card_no = cardNo;
            model.special_type = this.model.id;
            // Counts are written back only when no count was entered. In adult mode AdultCount is
            // stored. Otherwise the count matching this type is preferred, and the other count is
            // used if it is zero. With both counts at 0, App.speScreen1.ChildCount is left
            // unchanged.
            if (string.IsNullOrEmpty(App.speScreen1.EnteredCount))
            {
                if (App.speScreen1.IsAdultMode)
                {
                    App.speScreen1.ChildCount = AdultCount.ToString();
                }
                else
                {
                    if (this.model.TypeName == "PASSENGER-ADULT")
                    {
                        if (AdultCount > 0)
                        {
                            App.speScreen1.ChildCount = AdultCount.ToString();
                        }
                        else
                        {
                            if (ChildCount > 0)
                            {
                                App.speScreen1.ChildCount = ChildCount.ToString();
                            }
                        }
                    }
                    else if (this.model.TypeName == "PASSENGER-CHILD")
                    {
                        if (ChildCount > 0)
                        {
                            App.speScreen1.ChildCount = ChildCount.ToString();
                        }
                        else
                        {
                            if (AdultCount > 0)
                            {
                                App.speScreen1.ChildCount = AdultCount.ToString();
                            }
                        }
                    }
                }
            }
            // The service lives on the parent view model and is created on first use, so every
            // entry sharing that parent reuses one instance.
            if (viewModel.baa01Service == null)
            {
                viewModel.baa01Service = ObjectFactoryService.CreateFromAssemblyKey<DRAROTRA.IServices.IBAA01Service>("DRAROTRA");
            }
            var result = await viewModel.baa01Service.ChangeSpecialCardTypeAsync(model);
            if (result.result_code)
            {
                NextToPassengerVouncher(result);
            }
            else
            {
                // The "not maintain" error name gets a fixed card-number message; any other error
                // shows the server's error_msg.
                if (result.error_name == "not maintain")
                {
                    msg = "卡號輸入錯誤，請重新發證";
                }
                else
                {
                    msg = result.error_msg;
                }
                viewModel.View.ShowMessage(msg);
                FinalViewModel.EndProcess();
            }
        }

        /// <summary>
        /// Negative counts are clamped to 0 before they are copied into the request. Because both
        /// screen calls use ?., a null screen skips its step without error.
        /// </summary>
        private void NextToPassengerVouncher(SpecialCardTypeModel_Response model)
        {
            PrepareToIssueModel117_Request request = new PrepareToIssueModel117_Request();
            App.speScreen?.SetLockType(300);
            AdultCount = AdultCount < 0 ? 0 : AdultCount;
            ChildCount = ChildCount < 0 ? 0 : ChildCount;
            request.IssueInfo.Counts.AdultCount = AdultCount;
            request.IssueInfo.Counts.ChildCount = ChildCount;
            request.IssueInfo.IsSpecialCard = true;
            request.CardInfo.SpecialType.TypeCode = model.special_type;
            request.IssueInfo.NeedConfirm  = FunAppSetting("需確認開關");
            request.IssueInfo.IncludeFlightData = FunAppSetting("是否加入航班資料");
            App.speScreen2?.SetView(new DRAROTRA.Views.PrepareToIssueView() { DataContext = new ViewModels.PrepareToIssue.PrepareToIssueViewModel(request) });
        }

        /// <summary>
        /// Returns null for empty text, and also when an exception is caught and logged; MakeType
        /// then asks for a card number. Otherwise it updates the people text on the main screen
        /// from CommonService.GetCardNo and returns the raw text box value.
        /// </summary>
        private string getCardNo()
        {
            try
            {
                if (string.IsNullOrEmpty(viewModel.txtBarCodeText.Text))
                {
                    return null;
                }
                else
                {
                    App.speScreen.current.SetPeopleText(CommonService.GetCardNo(viewModel.txtBarCodeText.Text.ToCharArray(0, viewModel.txtBarCodeText.Text.Length)));
                    return viewModel.txtBarCodeText.Text;
                }
            }
            catch (Exception ef)
            {
                ErrorMsg(ef);
                return null;
            }
        }
    }
}
