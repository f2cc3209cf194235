/*
 * Drives the sell-out screen. It keeps the valuation records, the full item list and a searchable
 * item list in sync with the service. The constructor wires the submit command and loads
 * everything through GetSellList, which rebuilds the collections on the UI thread. Typed input or
 * a selected item reaches InputPLUCode, which searches the cached item list. One match opens a
 * detail dialog and reloads the lists if the dialog returns true. Several matches narrow the
 * displayed list, and no match shows an error tooltip that fades out. DeleteRecord removes a
 * record through the service and then reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using BN_Base.Commands;
using BN_Base.Model;
using BN_Base.Model.SellOut;
using BN_Base.Views;
using System.Windows.Threading;

namespace BN_Base.ViewModels.SellOut
{
	public class SellOutViewModel : BaseViewModel
	{
		private ObservableCollection<ItemModel> sourceItems = new ObservableCollection<ItemModel>();
		private ObservableCollection<ItemModel> sourcePluItems = new ObservableCollection<ItemModel>();
		/// <summary>
		/// Unfiltered copy of the item list that InputPLUCode searches. SourcePluItems may be
		/// replaced by a filtered subset, so it cannot be used for searching.
		/// </summary>
		private List<ItemModel> pluItems = new List<ItemModel>();
		private ObservableCollection<SellItemViewModel> sourceSellItems = new ObservableCollection<SellItemViewModel>();
		private string inputPLU;
		private SellOutView _view;
		private IServices.IBNBaseService _service;
		private DelegateCommand onSubmitInputCommand;

		public SellOutViewModel(SellOutView view)
		{
			this.view = view;
			// The parameter is cast with "as", so a non-string parameter becomes null, which
			// InputPLUCode ignores. CanExecute always returns true.
			OnSubmitInputCommand = new DelegateCommand((d) =>
			{
				string pluCode = (d as string);
				this.InputPLUCode(pluCode);

			}, (v) =>
			{
				return true;
			});
			this.bnService = Ioc.Container.Instance.Resolve<IServices.IBNBaseService>();
			this.GetSellList();
		}
		public ObservableCollection<ItemModel> SourceItems
		{
			get { return sourceItems; }
			set { sourceItems = value; }
		}
		public ObservableCollection<ItemModel> SourcePluItems
		{
			get { return sourcePluItems; }
			set { sourcePluItems = value; }
		}

		private ItemModel selectItem;
		public ItemModel SelectItem
		{
			get { return selectItem; }
			// Choosing an item searches by its id, which normally opens its detail dialog. Setting
			// null skips the search because the type test fails for null.
			set
			{
				selectItem = value;
				if (value is ItemModel)
				{
					InputPLUCode(value.id);
				}
			}
		}
		public ObservableCollection<SellItemViewModel> SourceSellItems
		{
			get { return sourceSellItems; }
			set { sourceSellItems = value; }
		}
		public string InputPLU
		{
			get { return inputPLU; }
			set
			{
				inputPLU = value;

			}
		}
		private SellOutView view
		{
			get => _view;
			set => _view = value;
		}
		public IServices.IBNBaseService bnService
		{
			get => _service;
			set => _service = value;
		}
		public DelegateCommand OnSubmitInputCommand { get => onSubmitInputCommand; set => onSubmitInputCommand = value; }

		/// <summary>
		/// 获取清单列表
		/// 可以多次发送将数据解析到列表中
		/// </summary>
		public void GetSellList()
		{

			// A null service result is replaced with an empty list, so the ForEach calls below
			// always have something to iterate.
			var SourceSalesLists = this.bnService.GetItemValuationList(null) ?? new List<SellItemModel>();
			var SourcePlus = this.bnService.GetVallItemList(null) ?? new List<ItemModel>();
			view.Dispatcher.Invoke(() =>
			{
				SourceSellItems.Clear();
				SourceSalesLists.ForEach((o) =>
				{
					SourceSellItems.Add(new SellItemViewModel { model = o, vm = this });
				});
				SourceItems.Clear();
				pluItems = SourcePlus;
				// The setter does not raise change notification, so replacing the collection needs
				// the explicit RaisePropertyChanged for bindings to see the new list.
				SourcePluItems = new ObservableCollection<ItemModel>(SourcePlus);
				RaisePropertyChanged(nameof(SourcePluItems));
			});
		}

		/// <summary>
		/// 根据记录ID删除 发送至下位机执行
		/// </summary>
		/// <param name="id"></param>
		public void DeleteRecord(string id)
		{
			// If no record has this id, the method returns without calling the service.
			var item = SourceSellItems.FirstOrDefault((f) => f.model.id == id);
			if ((item is SellItemViewModel) == false)
				return;
			try
			{
				// When the service throws, the record stays in the list and the message goes to
				// the error tooltip instead.
				this.bnService.RemoveValuation(new { id });
				SourceSellItems.Remove(item);
				this.SelectItem = null;
				//刷新内存
				this.GetSellList();
			}
			catch (Exception ex)
			{
				System.Windows.Application.Current.Dispatcher.Invoke(() => { ShowErrMsg(ex.Message); });
			}
		}
		private void InputPLUCode(string pluCode)
		{
			if (!string.IsNullOrWhiteSpace(pluCode))
			{
				//判断是不是客户筛选
				List<ItemModel> onlyitems = null;

				// Matches either the exact id or a case-sensitive substring of the name. For
				// example, input "12" matches id "12" and also the name "A12B".
				onlyitems = pluItems.Where((w) => w.id == pluCode || (w.name ?? "").Contains(pluCode)).ToList();

				if (onlyitems != null && onlyitems.Count > 0)
				{
					if(onlyitems.Count == 1)
					{
						var onlyitem = onlyitems.FirstOrDefault();
						//查询或者第一次进入界面录入: 设置该商品的限售数量
						view.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
						{
							this.SourceItems.Insert(0, onlyitem);
							var detail = new SellOutDetailView(onlyitem.id) { Owner = view };
							// ShowDialog returns a nullable bool, and only an explicit true
							// triggers the reload.
							if (detail.ShowDialog() == true)
							{
								this.GetSellList();
							}
						}));
					}
					else
					{
						//查询或者第一次进入界面录入
						view.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
						{
							this.SourcePluItems = new ObservableCollection<ItemModel>(onlyitems);
							RaisePropertyChanged(nameof(SourcePluItems));
						}));
					}
					
				}
				else
				{
					ShowErrMsg("未能从服务器中获取到对应商品数据...");
				}
			}
		}
		private void ValidationStatus(ItemModel item)
		{

		}
		/// <summary>
		/// Opens the tooltip and shows the message at full opacity. After a 10 second delay, the
		/// storyboard fades it to 0 over 2 seconds, so it is invisible from 12 seconds on. IsOpen
		/// stays true throughout.
		/// </summary>
		public void ShowErrMsg(string msg)
		{
			view.txtErrors.IsOpen = true;
			var storyboard = new Storyboard();

			var animation = new DoubleAnimation
			{
				From = 1,
				To = 0,
				BeginTime = TimeSpan.FromSeconds(10),
				Duration = TimeSpan.FromSeconds(2),
			};
			// Resetting opacity to 1 keeps a new message visible even if an earlier animation had
			// already faded the tooltip out.
			view.txtErrors.SetValue(ToolTip.OpacityProperty, 1d);
			view.txtErrors.SetValue(ToolTip.ContentProperty, msg);
			Storyboard.SetTargetProperty(animation, new PropertyPath("(ToolTip.Opacity)"));

			storyboard.Children.Add(animation);

			storyboard.Begin(view.txtErrors);

		}
	}
}
