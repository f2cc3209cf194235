/*
 * Builds the list of room plans for the room held by a RoomDetail1ViewModel and applies the plan
 * the user picks back to that room. The constructor stores the parent view model first, because
 * InitRoomPlanList reads its RoomId to load the plans through RoomPlanBLL. The click command
 * writes the chosen room's id and name to the parent's correspondence relation through
 * CorrespondenceReleationBLL. On success it copies the new plan into the parent and sends it two
 * refresh messages. Every outcome is reported through Messenger.Default.
 */
namespace BBA01.ViewModels.RoomDetial1
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using BBA01.BLL;
    using BBA01.Models.Enum;

    using BN_Base.Commands;
    using BN_Base.Messaging;
    using BN_Base.ViewModels;

    #endregion using

    public partial class ChangeRoomPlanViewModel : BaseViewModel
    {
        #region Private Fields

        /// <summary>
        /// Rebuilt as a new collection on every InitRoomPlanList call, one RoomPlanViewModel per
        /// loaded plan.
        /// </summary>
        private ObservableCollection<RoomPlanViewModel> _sourceRoomPlan;

        /// <summary>
        /// Cleared while the click command runs and set back to true when it finishes.
        /// </summary>
        private bool _isEnableClick = true;

        /// <summary>
        /// Plan chosen by the user. The command reads its Current.RoomInfo for the new room id,
        /// name, short name and plan.
        /// </summary>
        private RoomPlanViewModel _selectNewRoomPlan;

        private DelegateCommand _onClickButtonCommand;

        /// <summary>
        /// Parent room view model. It supplies the RoomId to load and the relation to update, and
        /// it receives the new plan.
        /// </summary>
        private RoomDetail1ViewModel _roomViewModel;
        #endregion Private Fields

        #region Public Properties

        public ObservableCollection<RoomPlanViewModel> SourceRoomPlan
        {
            get { return _sourceRoomPlan; }
            set
            {
                _sourceRoomPlan = value;
            }
        }

        public Boolean IsEnableClick
        {
            get { return _isEnableClick; }
            set
            {
                _isEnableClick = value;
            }
        }

        public RoomPlanViewModel SelectNewRoomPlan
        {
            get { return _selectNewRoomPlan; }
            set
            {
                _selectNewRoomPlan = value;
            }
        }

        public DelegateCommand OnClickButtonCommand
        {
            get { return _onClickButtonCommand; }
            set
            {
                _onClickButtonCommand = value;
            }
        }

        public RoomDetail1ViewModel roomViewModel
        {
            get { return this._roomViewModel; }
            set
            {
                _roomViewModel = value;
            }
        }

        #endregion Public Properties
        #region Contructors

        /// <summary>
        /// roomViewModel must be assigned before InitRoomPlanList runs, since loading the list
        /// dereferences it.
        /// </summary>
        public ChangeRoomPlanViewModel(RoomDetail1ViewModel roomViewModel)
        {
            this.roomViewModel = roomViewModel;

            InitRoomPlanList();

            this.OnClickButtonCommand = new DelegateCommand(async (e) =>
            {
                this.IsEnableClick = false;
                this.IndicatorVisibility = System.Windows.Visibility.Visible;

                if (this.SelectNewRoomPlan != null)
                {
                    // Awaiting returns control to the UI thread for 200 ms, so the indicator can
                    // show before the BLL call, which is made without await.
                    await System.Threading.Tasks.Task.Delay(200);

                    var parameters = new Dictionary<string, object>
                        {
                            { "nextRoomId", this.SelectNewRoomPlan.Current.RoomInfo.RoomId },
                            { "nextRoomName", this.SelectNewRoomPlan.Current.RoomInfo.RoomName }
                        };

                    // Updates the parent's relation, identified by its RelationId, to point at the
                    // selected room's RoomId and RoomName.
                    var results = CorrespondenceReleationBLL.UpdateCorrespondenceRelationByRoomId(this.roomViewModel.Current.CorrespondenceRelation.InitialModel.RelationId, parameters);
                    if (results.Success == true)
                    {
                        Messenger.Default.Send(new KeyValuePair<string, object>(ViewModelMediatorNames.ShowSnackbarMessage, string.Format("修改当前房间为={0}成功！", this.SelectNewRoomPlan.Current.RoomInfo.ShortName)));


                        // Parent's plan label is the short name plus a fixed suffix; a ShortName
                        // of "A" gives "A方".
                        this.roomViewModel.CurrentRoomPlan = this.SelectNewRoomPlan.Current.RoomInfo.ShortName + "方";

                        // RoomPlan is copied before the refresh messages below, so the handlers of
                        // UpdateRoomPlanChange and UpdateFunctionChange see the new value.
                        this.roomViewModel.Current.RoomInfo.RoomPlan = this.SelectNewRoomPlan.Current.RoomInfo.RoomPlan;
                        roomViewModel.OnFreshUIMessage("UpdateRoomPlanChange");
                        roomViewModel.OnFreshUIMessage("UpdateFunctionChange");

                    }
                    else if (results.Success == false)
                    {
                        Messenger.Default.Send(new KeyValuePair<string, object>(ViewModelMediatorNames.ShowMessageBox, string.Format("修改当前房间方案失败,请重试！")));
                    }
                    else
                    {
                        // Reached only when Success is neither true nor false.
                        Messenger.Default.Send(new KeyValuePair<string, object>(ViewModelMediatorNames.ShowMessageBox, string.Format("修改当前房间方案过程发生异常,请重试！")));
                    }
                }
                else
                {
                    // With no plan selected, nothing is updated; only a message box is shown, then
                    // the flags are reset below.
                    Messenger.Default.Send(new KeyValuePair<string, object>(ViewModelMediatorNames.ShowMessageBox, string.Format("没有选择 当前方案的对比方案,请先选择！")));
                }

                this.IsEnableClick = true;
                this.IndicatorVisibility = System.Windows.Visibility.Collapsed;
            });
        }
        #endregion Contructors

        #region Public Methods

        /// <summary>
        /// Replaces SourceRoomPlan with plans fetched for the parent's RoomId. On failure the list
        /// stays empty and the error is logged.
        /// </summary>
        public void InitRoomPlanList()
        {
            this.SourceRoomPlan = new ObservableCollection<RoomPlanViewModel>();

            var results = RoomPlanBLL.GetRoomPlanList(this.roomViewModel.RoomId);
            if (results.Success == true)
            {
                // If Data is not a List<RoomPlanModel>, the cast yields null and the list stays
                // empty.
                var roomPlans = results.Data as List<Models.RoomPlanModel>;
                if (roomPlans != null && roomPlans.Count > 0)
                {
                    // 本房间房型的方案
                    foreach (var item in roomPlans)
                    {
                        // Each plan is wrapped in EnumMode.Save mode.
                        var itemViewModel = new RoomPlanViewModel(item, EnumMode.Save);

                        this.SourceRoomPlan.Add(itemViewModel);
                    }
                }
            }
            else if (results.Success == false)
            {
                BN_Base.Log.NLogHelper.Error(results.ErrorMessage);
            }
            else
            {
                BN_Base.Log.NLogHelper.Error(results.ErrorMessage);
            }
        }
        #endregion Public Methods
    }
}
