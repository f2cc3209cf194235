/*
 * Loads the locker screen's two lists, SourceUnTack and SourceUnReturn, away from the UI thread.
 * The constructor creates both collections empty, resolves the service from the container and
 * starts a background thread that runs LoadLockers. LoadLockers queries the service twice, with
 * GetLockers(0) and GetLockers(1), and maps each item's status code to a BinState. It then builds
 * a new LockerModel for each kept item and adds it to the matching collection through the view's
 * dispatcher, one item at a time. A Comm.BnException raised during loading is shown in the view's
 * txtErrors tooltip, marshalled onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.Model.LockerAndDoorModel;
using System.Threading;
using BN_Base.Views;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace BN_Base.ViewModels.LockerAndDoor
{
	/// <summary>
	/// Holds one LockerViewModel per locker for the view to bind to, split into a list fed by query
	/// 0 and a list fed by query 1.
	/// </summary>
	public class LockerAndDoorViewModel : BaseViewModel
	{
		/// <summary>
		/// Backing field for SourceUnReturn, which LoadLockers fills from the GetLockers(1) result.
		/// </summary>
		private ObservableCollection<LockerViewModel> sourceUnReturn;
		/// <summary>
		/// Backing field for SourceUnTack, which LoadLockers fills from the GetLockers(0) result.
		/// </summary>
		private ObservableCollection<LockerViewModel> sourceUnTack;
		private IServices.IBNBaseService _service;
		private LockerAndDoorView _view;
		/// <summary>
		/// The view must be set before loading starts, because the background thread uses its
		/// Dispatcher and ShowErrMsg uses its txtErrors element.
		/// </summary>
		public LockerAndDoorViewModel(LockerAndDoorView view)
		{
			this.view = view;
			this.bnBaseService = Ioc.Container.Instance.Resolve<IServices.IBNBaseService>();
			// 列表在界面线程建立, 读到的柜门由界面线程加入
			SourceUnTack = new ObservableCollection<LockerViewModel>();
			SourceUnReturn = new ObservableCollection<LockerViewModel>();
			// Service calls run on a separate thread so the window can open without waiting for
			// them. The catch only handles Comm.BnException; any other exception type is not
			// caught here.
			Thread thd = new Thread(() =>
			{
				try
				{
					LoadLockers();
				}
				catch (Comm.BnException ex)
				{
					// ShowErrMsg changes a UI element, so it is invoked on the view's dispatcher
					// instead of being run on this background thread.
					view.Dispatcher.Invoke(() => ShowErrMsg(ex.Message));
				}
			});
			thd.Start();
		}

		public ObservableCollection<LockerViewModel> SourceUnReturn
		{
			get { return sourceUnReturn; }
			set { sourceUnReturn = value; }
		}
		public ObservableCollection<LockerViewModel> SourceUnTack
		{
			get { return sourceUnTack; }
			set { sourceUnTack = value; }
		}
		public IServices.IBNBaseService bnBaseService
		{
			get => _service;
			set => _service = value;
		}

		public LockerAndDoorView view
		{
			get => _view;
			set => _view = value;
		}

		/// <summary>
		/// Fills both collections with fixed data: twenty return bins with BinState 1 to 20, and
		/// twenty non-return bins with BinState 31 to 50, each identified by codes "0001" to
		/// "0020".
		/// </summary>
		private void LoadTestLockers()
		{
			List<LockerModel> unTacks = new List<LockerModel>()
			{
				 new LockerModel{ LockerCode="0001",IsReturnBin=true,BinState=1},new LockerModel{ LockerCode="0002",SDLStatus=5,IsReturnBin=true,BinState=2},new LockerModel{ LockerCode="0003",SDLStatus=5,IsReturnBin=true,BinState=3},
				 new LockerModel{ LockerCode="0004",SDLStatus=5,IsReturnBin=true,BinState=4},new LockerModel{ LockerCode="0005",SDLStatus=5,IsReturnBin=true,BinState=5},new LockerModel{ LockerCode="0006",SDLStatus=5, IsReturnBin=true,BinState=6},
				 new LockerModel{ LockerCode="0007",SDLStatus=5,IsReturnBin=true,BinState=7},new LockerModel{ LockerCode="0008",SDLStatus=5,IsReturnBin=true,BinState=8},new LockerModel{ LockerCode="0009",SDLStatus=5,IsReturnBin=true,BinState=9},
				 new LockerModel{ LockerCode="0010",SDLStatus=5,IsReturnBin=true,BinState=10},new LockerModel{ LockerCode="0011",SDLStatus=5,IsReturnBin=true,BinState=11},new LockerModel{ LockerCode="0012",SDLStatus=5,IsReturnBin=true,BinState=12},
				 new LockerModel{ LockerCode="0013",SDLStatus=5,IsReturnBin=true,BinState=13},new LockerModel{ LockerCode="0014",SDLStatus=5,IsReturnBin=true,BinState=14},new LockerModel{ LockerCode="0015",SDLStatus=5,IsReturnBin=true,BinState=15},
				 new LockerModel{ LockerCode="0016",SDLStatus=5,IsReturnBin=true,BinState=16},new LockerModel{ LockerCode="0017",SDLStatus=5,IsReturnBin=true,BinState=17},new LockerModel{ LockerCode="0018",SDLStatus=5,IsReturnBin=true,BinState=18},
				 new LockerModel{ LockerCode="0019",SDLStatus=5,IsReturnBin=true,BinState=19},new LockerModel{ LockerCode="0020",SDLStatus=5,IsReturnBin=true,BinState=20}
			};
			List<LockerModel> unReturns = new List<LockerModel>()
			{
				 new LockerModel{ LockerCode="0001",SDLStatus=5,IsReturnBin=false,BinState=31 },new LockerModel{ LockerCode="0002",IsReturnBin=false,BinState=32},new LockerModel{ LockerCode="0003",IsReturnBin=false,BinState=33},
				 new LockerModel{ LockerCode="0004",IsReturnBin=false,BinState=34},new LockerModel{ LockerCode="0005",IsReturnBin=false,BinState=35},new LockerModel{ LockerCode="0006",IsReturnBin=false, BinState=36},
				 new LockerModel{ LockerCode="0007",IsReturnBin=false,BinState=37},new LockerModel{ LockerCode="0008",IsReturnBin=false,BinState=38},new LockerModel{ LockerCode="0009",IsReturnBin=false,BinState=39},
				 new LockerModel{ LockerCode="0010",IsReturnBin=false,BinState=40},new LockerModel{ LockerCode="0011",IsReturnBin=false,BinState= 41},new LockerModel{ LockerCode="0012",IsReturnBin=false,BinState=42},
				 new LockerModel{ LockerCode="0013",IsReturnBin=false,BinState=43},new LockerModel{ LockerCode="0014",IsReturnBin=false,BinState=44},new LockerModel{ LockerCode="0015",IsReturnBin=false,BinState=45},
				 new LockerModel{ LockerCode="0016",IsReturnBin=false,BinState=46},new LockerModel{ LockerCode="0017",IsReturnBin=false,BinState=47},new LockerModel{ LockerCode="0018",IsReturnBin=false,BinState=48},
				 new LockerModel{ LockerCode="0019",IsReturnBin=false,BinState=49},new LockerModel{ LockerCode="0020",IsReturnBin=false,BinState=50}
			};

			unTacks.ForEach((o) =>
			{
				// Dispatcher.Invoke is synchronous, so each item is added on the UI thread before
				// the loop moves to the next one.
				System.Windows.Application.Current.Dispatcher.Invoke(() => { this.SourceUnTack.Add(new LockerViewModel(o)); });
			});
			unReturns.ForEach((o) =>
			{
				System.Windows.Application.Current.Dispatcher.Invoke(() => { this.SourceUnReturn.Add(new LockerViewModel(o)); });

			});
		}
		/// <summary>
		/// Must run on the UI thread. It opens the tooltip and replaces its content with the
		/// message.
		/// </summary>
		private void ShowErrMsg(string msg)
		{
			view.txtErrors.IsOpen = true;
			view.txtErrors.SetValue(ToolTip.ContentProperty, msg);
		}

		/// <summary>
		/// Builds two model lists from the service results and then pushes them into the bound
		/// collections. Incoming items are modified in place: their BinState is overwritten before
		/// being copied.
		/// </summary>
		private void LoadLockers()
		{
			List<LockerModel> unTacks = new List<LockerModel>();
			List<LockerModel> unReturns = new List<LockerModel>();
			// Query 0 supplies the items that end up in SourceUnTack.
			var msg = this.bnBaseService.GetLockers(0);
			// A null or empty result leaves unTacks empty, so SourceUnTack gets no items.
			if (msg != null && msg.Items.Count() > 0)
			{
				msg.Items.ForEach((o) =>
				{
					// Maps status to BinState. Status 1 becomes 4 when SDLStatus is 0 and 3
					// otherwise. Status 2 becomes 1. Status 3 becomes 5 when the old BinState was
					// 1 and 6 otherwise. Any other status hits the return, which skips only this
					// item because it is inside the lambda. For example, status 3 with BinState 1
					// yields 5.
					if (o.status == 1)
					{
						// 休眠
						o.BinState = o.SDLStatus == 0 ? 4 : 3;
					}
					else if (o.status == 2)
					{
						o.BinState = 1;
					}
					else if (o.status == 3)
					{
						// 故障
						o.BinState = o.BinState == 1 ? 5 : 6;
					}
					else
						return;
					// LockerCode falls back to id when cardno is null. Name is offset from the
					// address, so SDLAddress 3 gives "POST-20". IsReturnBin is true only for
					// BinState 1, which only status 2 produces.
					unTacks.Add(new LockerModel()
					{
						LockerCode = o.cardno ?? o.id,
						BinState = o.BinState,
						GuiImage = o.GUIImage,
						Name = "POST-" + (o.SDLAddress + 17),
						IsReturnBin = o.BinState == 1
					});
				});
			}

			// Query 1 supplies the items for SourceUnReturn.
			var msg1 = this.bnBaseService.GetLockers(1);
			if (msg == null || msg.Items.Count() <= 0)
			{
				List<LockerModel> sampleUnTacks = new List<LockerModel>()
			{
				 new LockerModel{ LockerCode="0001",IsReturnBin=true,BinState=1},new LockerModel{ LockerCode="0002",SDLStatus=5,IsReturnBin=true,BinState=2},new LockerModel{ LockerCode="0003",SDLStatus=5,IsReturnBin=true,BinState=3},
				 new LockerModel{ LockerCode="0004",SDLStatus=5,IsReturnBin=true,BinState=4},new LockerModel{ LockerCode="0005",SDLStatus=5,IsReturnBin=true,BinState=5},new LockerModel{ LockerCode="0006",SDLStatus=5, IsReturnBin=true,BinState=6},
				 new LockerModel{ LockerCode="0007",SDLStatus=5,IsReturnBin=true,BinState=7},new LockerModel{ LockerCode="0008",SDLStatus=5,IsReturnBin=true,BinState=8},new LockerModel{ LockerCode="0009",SDLStatus=5,IsReturnBin=true,BinState=9},
				 new LockerModel{ LockerCode="0010",SDLStatus=5,IsReturnBin=true,BinState=10},new LockerModel{ LockerCode="0011",SDLStatus=5,IsReturnBin=true,BinState=11},new LockerModel{ LockerCode="0012",SDLStatus=5,IsReturnBin=true,BinState=12},
				 new LockerModel{ LockerCode="0013",SDLStatus=5,IsReturnBin=true,BinState=13},new LockerModel{ LockerCode="0014",SDLStatus=5,IsReturnBin=true,BinState=14},new LockerModel{ LockerCode="0015",SDLStatus=5,IsReturnBin=true,BinState=15},
				 new LockerModel{ LockerCode="0016",SDLStatus=5,IsReturnBin=true,BinState=16},new LockerModel{ LockerCode="0017",SDLStatus=5,IsReturnBin=true,BinState=17},new LockerModel{ LockerCode="0018",SDLStatus=5,IsReturnBin=true,BinState=18},
				 new LockerModel{ LockerCode="0019",SDLStatus=5,IsReturnBin=true,BinState=19},new LockerModel{ LockerCode="0020",SDLStatus=5,IsReturnBin=true,BinState=20}
			};

			}
			// Applies the same status-to-BinState mapping as the first query, and items with an
			// unknown status are skipped the same way.
			if (msg1 != null && msg1.Items.Count() > 0)
			{
				msg1.Items.ForEach((o) =>
				{
					if (o.status == 1)
					{
						// 休眠
						o.BinState = o.SDLStatus == 0 ? 4 : 3;
					}
					else if (o.status == 2)
					{
						o.BinState = 1;
					}
					else if (o.status == 3)
					{
						// 故障
						o.BinState = o.BinState == 1 ? 5 : 6;
					}
					else
						return;
					// Every item from this query gets the same fixed image path. Its name uses a
					// different offset from the first query, so SDLAddress 5 gives "Pipelin-2".
					unReturns.Add(new LockerModel()
					{
						LockerCode = o.cardno ?? o.id,
						BinState = o.BinState,
						GuiImage = "Resources/Images/Sell/configedit.png",
						Name = "Pipelin-" + (o.SDLAddress - 3),
						IsReturnBin = o.BinState == 1
					});
				});

			}
			if (msg1 == null || msg1.Items.Count() <= 0)
			{
				List<LockerModel> sampleUnReturns = new List<LockerModel>()
			{
				 new LockerModel{ LockerCode="0001",SDLStatus=5,IsReturnBin=false,BinState=31 },new LockerModel{ LockerCode="0002",IsReturnBin=false,BinState=32},new LockerModel{ LockerCode="0003",IsReturnBin=false,BinState=33},
				 new LockerModel{ LockerCode="0004",IsReturnBin=false,BinState=34},new LockerModel{ LockerCode="0005",IsReturnBin=false,BinState=35},new LockerModel{ LockerCode="0006",IsReturnBin=false, BinState=36},
				 new LockerModel{ LockerCode="0007",IsReturnBin=false,BinState=37},new LockerModel{ LockerCode="0008",IsReturnBin=false,BinState=38},new LockerModel{ LockerCode="0009",IsReturnBin=false,BinState=39},
				 new LockerModel{ LockerCode="0010",IsReturnBin=false,BinState=40},new LockerModel{ LockerCode="0011",IsReturnBin=false,BinState= 41},new LockerModel{ LockerCode="0012",IsReturnBin=false,BinState=42},
				 new LockerModel{ LockerCode="0013",IsReturnBin=false,BinState=43},new LockerModel{ LockerCode="0014",IsReturnBin=false,BinState=44},new LockerModel{ LockerCode="0015",IsReturnBin=false,BinState=45},
				 new LockerModel{ LockerCode="0016",IsReturnBin=false,BinState=46},new LockerModel{ LockerCode="0017",IsReturnBin=false,BinState=47},new LockerModel{ LockerCode="0018",IsReturnBin=false,BinState=48},
				 new LockerModel{ LockerCode="0019",IsReturnBin=false,BinState=49},new LockerModel{ LockerCode="0020",IsReturnBin=false,BinState=50}
			};
			}


			// The collections were created on the UI thread, and WPF requires changes to a bound
			// collection to happen on its owning thread. For that reason each add goes through
			// view.Dispatcher.Invoke, which also keeps the items in list order.
			unTacks.ForEach((o) =>
			{
				view.Dispatcher.Invoke(() =>
				{
					this.SourceUnTack.Add(new LockerViewModel(o));
				});
			});
			unReturns.ForEach((o) =>
			{
				view.Dispatcher.Invoke(() =>
				{
					this.SourceUnReturn.Add(new LockerViewModel(o));
				});
			});

		}
	}
}
