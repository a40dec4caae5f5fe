/*
 * Keeps the list of component rows mapped to the service in one step of the vessel requisition
 * wizard, and hands it to later steps through the shared wizard object. Rows come from three
 * sources: the service's own component in the shared data, order lines loaded in edit or copy
 * mode, and lists received through the messenger under the "Selected Component For Services"
 * token. Rows tied to a saved order line are only flagged IsDeleted when removed, so every count
 * and check skips flagged rows. Any change to the list or to a row's selection refreshes the
 * remove command and the wizard's navigation commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
	/// <summary>
	/// Shares a CreateRequisitionRequestViewModelWrapper with the other wizard steps through
	/// SharedData. This step reads the service, equipment and part lines from it and writes the
	/// mapped components back in GoNext.
	/// </summary>
	public class AddServicesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
	{
		#region VARIABLES

		/// <summary>
		/// Vessel inventory id passed on when navigating to add components. It is replaced by the
		/// service's own inventory id whenever shared service details exist.
		/// </summary>
		private string _vesselInventoryId;
		/// <summary>
		/// Passed unchanged to the add-component navigation.
		/// </summary>
		private bool _isNewService;
		private string _componentId;
		/// <summary>
		/// Query inputs for loading an existing order's lines; GetServiceOrderLines also rewrites
		/// its ComponentId.
		/// </summary>
		private OrderLineParameters _orderLineParameters;
		/// <summary>
		/// Number of rows not flagged IsDeleted, recomputed on every collection change and after
		/// removals.
		/// </summary>
		private int _mappedComponentCount;
		/// <summary>
		/// Rows shown on this step, including soft-deleted ones that stay in the collection but are
		/// hidden.
		/// </summary>
		private SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel> _mappedComponentList;
		/// <summary>
		/// Row context menu, holding a single Remove entry bound to RemoveComponentCommand.
		/// </summary>
		private List<MenuItem> _contextMenu;

		private RelayCommand _addComponentCommand;
		private RelayCommand _removeComponentCommand;

		#endregion VARIABLES

		#region PROPERTIES

		public int MappedComponentCount
		{
			get { return _mappedComponentCount; }
			set { Set(() => MappedComponentCount, ref _mappedComponentCount, value); }
		}

		public SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel> MappedComponentList
		{
			get { return _mappedComponentList; }
			set { Set(() => MappedComponentList, ref _mappedComponentList, value); }
		}

		public List<MenuItem> ContextMenu
		{
			get { return _contextMenu; }
			set { Set(() => ContextMenu, ref _contextMenu, value); }
		}

		#endregion PROPERTIES

		#region CONSTRUCTORS

		/// <summary>
		/// Creates the list and hooks its change event before any row can be added, so the count
		/// stays in step from the first insert.
		/// </summary>
		public AddServicesWizardStepViewModel(EvraTo.Framework.Common.Services.INavigationContext context, Action raiseCommandChangesAction,
			CreateRequisitionRequestViewModelWrapper sharedObject, string vesselInventoryId, OrderLineParameters parameter, bool isNewService, int index)
			: base(context, "Map Component", raiseCommandChangesAction, sharedObject, index)
		{
			_orderLineParameters = parameter;

			if (MappedComponentList == null)
			{
				MappedComponentList = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>();
			}

			MappedComponentList.CollectionChanged += MappedComponentList_CollectionChanged;

			_vesselInventoryId = vesselInventoryId;
			_componentId = parameter.ComponentId;

			// Shared service details take precedence over the vesselInventoryId argument.
			if (SharedData != null && sharedObject.ServiceDetails != null)
			{
				_vesselInventoryId = SharedData.ServiceDetails.VesselInventoryId;
			}

			_isNewService = isNewService;

			GetContextMenu();

			// Cleanup unregisters this same token and handler.
			Messenger.Default.Register<List<SearchJobMapComponentResponseViewModel>>(this, "Selected Component For Services", AddComponentForService);
		}

		/// <summary>
		/// Design-time constructor; outside design mode it leaves the list null and registers no
		/// messenger handler.
		/// </summary>
		public AddServicesWizardStepViewModel()
			: base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Add Services", null, null, 2)
		{
			// Fills two sample rows with random service dates for the designer.
			if (IsInDesignMode)
			{
				SharedData = new CreateRequisitionRequestViewModelWrapper();

				var rand = new Random();

				var mappedComponentList = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>();

				mappedComponentList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse()
				{
					LastServiceDate = DateTime.Now.AddMonths(rand.Next(10, 50)),
					ComponentName = "Main Engine",
					Position = "ABD",
					ClassId = "Class 1",
					ComponentType = "AW MK",
					Maker = "Ford",
					WarrantyDate = DateTime.Now.AddYears(1)
				}, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
				{
					ServiceName = "Lifeboat Inspection"
				});

				mappedComponentList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse()
				{
					LastServiceDate = DateTime.Now.AddMonths(rand.Next(10, 50)),
					ComponentName = "Main Engine",
					Position = "ABD",
					ClassId = "Class 2",
					ComponentType = "AW MK",
					Maker = "Ford"
				}, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
				{
					ServiceName = "Lifeboat Inspection"
				});

				MappedComponentList = mappedComponentList;
				RaiseMapppedComponentCountChanged();
			}
		}

		#endregion CONSTRUCTORS

		#region COMMANDS

		public RelayCommand AddComponentCommand
		{
			get { return _addComponentCommand ?? (_addComponentCommand = new RelayCommand(AddComponent)); }
		}

		public RelayCommand RemoveComponentCommand
		{
			// The remove command is enabled only while CanRemoveComponent finds a selected row
			// that can be removed.
			get { return _removeComponentCommand ?? (_removeComponentCommand = new RelayCommand(RemoveComponent, () => CanRemoveComponent())); }
		}

		#endregion COMMANDS

		#region METHODS

		private void GetContextMenu()
		{
			ContextMenu = new List<MenuItem>();

			ContextMenu.Add(new MenuItem()
			{
				Label = "Remove",
				Command = RemoveComponentCommand,
				Icon = new ResourceIcon("DeleteGeometry")
			});
		}

		/// <summary>
		/// Any add, remove or clear recomputes the count, so callers that change membership do not
		/// update it themselves.
		/// </summary>
		private void MappedComponentList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
		{
			RaiseMapppedComponentCountChanged();
		}

		private void RaiseMapppedComponentCountChanged()
		{
			if (MappedComponentList != null)
			{
				// Soft-deleted rows are excluded; for example, three rows with one flagged give a
				// count of 2.
				MappedComponentCount = MappedComponentList.Count(x => !x.IsDeleted);
			}

			RaiseCommandChanged();
		}

		/// <summary>
		/// Copies each received row into a new row view model with the current service name and a
		/// selection callback. A row is skipped if a non-deleted row with the same component id
		/// already exists, but a soft-deleted row does not block it: with A flagged and B present,
		/// receiving A, B and C adds new rows for A and C. The row for the shared equipment is
		/// marked not selectable, which keeps it out of removal.
		/// </summary>
		private void AddComponentForService(List<SearchJobMapComponentResponseViewModel> selectedComponent)
		{
			if (selectedComponent != null && SharedData != null)
			{
				if (MappedComponentList == null)
				{
					MappedComponentList = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>();
				}

				MappedComponentList.AddRange(selectedComponent
				.Where(x => !MappedComponentList.Any(y => y.ComponentId == x.ComponentId && !y.IsDeleted))
				.Select(z => new SearchJobMapComponentResponseViewModel(z.Entity, NavigationContext, true)
				{
					ServiceName = SharedData.ServiceDetails != null ? SharedData.ServiceDetails.ServiceName : null,
					SelectionChanged = RaiseCommandChanged,
					IsComponentSelectable = (z.ComponentId != SharedData.EquipmentId) ? true : false
				}));

				RaiseCommandChanged();
			}
		}

		/// <summary>
		/// True only when at least one row is both selected and selectable; the equipment row and
		/// the service-component row never qualify.
		/// </summary>
		private bool CanRemoveComponent()
		{
			return MappedComponentList != null && MappedComponentList.Any(x => x.IsSelected && x.IsComponentSelectable);
		}

		/// <summary>
		/// Selected rows with no order id are removed outright. Selected rows tied to an order line
		/// are flagged IsDeleted, so they stay in the collection, and in
		/// SharedData.MappedComponentList after GoNext, marked as deleted. Rows that are not
		/// selectable are left in place in both cases.
		/// </summary>
		private void RemoveComponent()
		{

			//If it is a new order - remove the selected component.
			if (MappedComponentList.Any(x => x.IsSelected && string.IsNullOrWhiteSpace(x.OrderId)))
			{
				MappedComponentList.RemoveRange(MappedComponentList.Where(x => x.IsSelected && string.IsNullOrWhiteSpace(x.OrderId) && x.IsComponentSelectable));
			}

			if (MappedComponentList.Any(x => x.IsSelected && !string.IsNullOrWhiteSpace(x.OrderId)))
			{
				//Set delete flag only to make the selected components invisible
				foreach (var item in MappedComponentList.Where(x => x.IsSelected && !string.IsNullOrWhiteSpace(x.OrderId) && x.IsComponentSelectable))
				{
					item.IsDeleted = true;
				}
			}

			// Recomputes the count explicitly, because flagging IsDeleted changes no membership
			// and raises no CollectionChanged.
			RaiseMapppedComponentCountChanged();
		}

		private void AddComponent()
		{
			if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.VesselId))
			{
				// Navigates only when the shared data carries a vessel id; otherwise the command
				// does nothing.
				VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddComponentCreateRequisitionService(NavigationContext, SharedData.VesselId, _vesselInventoryId,
					SharedData.VesselName, _isNewService, EnumsHelper.GetKeyValue<VesselModules>(VesselModules.PlannedMaintenance));
			}
		}

		/// <summary>
		/// Refreshes the remove command first, then the base class's RaiseCommandChanges. Each row
		/// gets this method as its SelectionChanged callback, so ticking a row updates both.
		/// </summary>
		private void RaiseCommandChanged()
		{
			if (RemoveComponentCommand != null)
				RemoveComponentCommand.RaiseCanExecuteChanged();

			RaiseCommandChanges();
		}

		private void ServicesList_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
		{
			RaiseCommandChanged();
		}

		/// <summary>
		/// Loads header details for one component and replaces the whole list with a single
		/// non-selectable row for it. It then appends rows for running-hour part lines whose
		/// component is not yet listed. A blank id does nothing; a cancelled request leaves the
		/// details null, so only the part-line step runs.
		/// </summary>
		private async Task GetCompomponentDetails(string componentId)
		{
			ComponentSearchResponse _componentDetails = null;

			// Releases the current cancellation token and creates a new one, which is passed to
			// this request.
			ReleaseCurrentCancelationToken();
			var cancelToken = CreateCurrentCancelationToken();

			if (!string.IsNullOrWhiteSpace(componentId))
			{
				AddIsBusy();

				try
				{
					_componentDetails = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(componentId, cancelToken);
				}
				catch (OperationCanceledException) { }
				finally
				{
					RemoveIsBusy();
				}

				if (_componentDetails != null)
				{
					_componentDetails.ComponentId = componentId;

					if (MappedComponentList == null)
					{
						MappedComponentList = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>();
					}

					// Clears the list so the loaded component becomes the only row before part
					// lines are appended.
					MappedComponentList.Clear();

					MappedComponentList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse()
					{
						ComponentId = _componentDetails.ComponentId,
						ComponentName = _componentDetails.ComponentName,
						Designer = _componentDetails.Designer,
						Maker = _componentDetails.MakerName,
						Position = _componentDetails.ComponentPosition,
						SerialNumber = _componentDetails.SerialNo,
						SystemAreaId = _componentDetails.SystemAreaId,
						SystemAreaName = _componentDetails.SystemAreaName,
						ClassId = _componentDetails.ComponentClassCode

					}, NavigationContext, true)
					{
						// OrderId is the OrderLineId of the first running-hour part line for this
						// component. It is null in copy mode or when no such line exists, so in
						// copy mode the row counts as not yet on an order.
						ServiceName = SharedData.ServiceDetails != null ? SharedData.ServiceDetails.ServiceName : null,
						SelectionChanged = RaiseCommandChanged,
						IsComponentSelectable = false,
						OrderId = !SharedData.IsCopyOrder ? SharedData != null
						&& SharedData.PartList != null && SharedData.PartList.FirstOrDefault(x => x.MeasurUnit == EnumsHelper.GetKeyValue(MeasurementUnit.RunningHour) && x.ComponentId == _componentDetails.ComponentId) != null
						? SharedData.PartList.FirstOrDefault(x => x.MeasurUnit == EnumsHelper.GetKeyValue(MeasurementUnit.RunningHour) && x.ComponentId == _componentDetails.ComponentId).OrderLineId :
						null : null
					});
				}

				//If it is a copy order existing for same component do not display.
				if (SharedData != null && SharedData.PartList != null && SharedData.PartList.Any(x => x.MeasurUnit == EnumsHelper.GetKeyValue(MeasurementUnit.RunningHour)))
				{
					// Compares part-line component ids against the rows as they stood before this
					// loop began.
					foreach (var item in SharedData.PartList.Where(x => x.MeasurUnit == EnumsHelper.GetKeyValue(MeasurementUnit.RunningHour) && !MappedComponentList.Any(y => y.ComponentId == x.ComponentId)).ToList())
					{
						MappedComponentList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse()
						{
							ComponentName = item.ComponentName,
							Maker = item.ComponentMaker,
							ComponentId = item.ComponentId,
							ComponentType = item.ModelName,
							Position = item.ComponentPostion,
							IsCritical = Convert.ToByte(item.IsCritical == true ? 1 : 0),
							WarrantyDate = item.WarrantyDate,
							ClassId = item.ComponentClassCode,
						}, NavigationContext)
						{
							IsDeleted = item.IsDeleted,
							OrderId = !SharedData.IsCopyOrder ? item.OrderLineId : null,
							ServiceName = SharedData.ServiceDetails != null ? SharedData.ServiceDetails.ServiceName : null,
							SelectionChanged = RaiseCommandChanged,
							IsComponentSelectable = (item.ComponentId != SharedData.EquipmentId) ? true : false
						});
					}
				}
			}
		}

		/// <summary>
		/// Adds the service's own component from SharedData.SelectedServiceComponent. The row is
		/// marked IsServiceComponent so OnSelected can swap it out on a later visit, and not
		/// selectable so it cannot be removed. Requires MappedComponentList to be non-null; does
		/// nothing when no service component is set.
		/// </summary>
		private void AddSelectedServiceComponent()
		{
			if (SharedData != null && SharedData.SelectedServiceComponent != null)
			{
				var _componentDetails = SharedData.SelectedServiceComponent;

				MappedComponentList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse()
				{
					ComponentId = _componentDetails.ComponentId,
					ComponentName = _componentDetails.ComponentName,
					Designer = _componentDetails.Designer,
					Maker = _componentDetails.Maker,
					Position = _componentDetails.Position,
					SerialNumber = _componentDetails.SerialNumber,
					SystemAreaId = _componentDetails.SystemAreaId,
					ClassId = _componentDetails.ClassCode,
				}, NavigationContext, true)
				{
					ServiceName = SharedData.ServiceDetails != null ? SharedData.ServiceDetails.ServiceName : null,
					SelectionChanged = RaiseCommandChanged,
					IsComponentSelectable = false,
					IsServiceComponent = true,
					OrderId = !SharedData.IsCopyOrder ? SharedData != null
						&& SharedData.PartList != null && SharedData.PartList.FirstOrDefault(x => x.MeasurUnit == EnumsHelper.GetKeyValue(MeasurementUnit.RunningHour) && x.ComponentId == _componentDetails.ComponentId) != null
						? SharedData.PartList.FirstOrDefault(x => x.MeasurUnit == EnumsHelper.GetKeyValue(MeasurementUnit.RunningHour) && x.ComponentId == _componentDetails.ComponentId).OrderLineId :
						null : null
				});
			}
		}

		/// <summary>
		/// Adds one row per running-hour part line whose component id is not already listed,
		/// counting soft-deleted rows as listed. Each row copies the line's IsDeleted flag and,
		/// outside copy mode, its OrderLineId. Saved lines can therefore only be soft-deleted
		/// later, while copied ones are removed outright. Example: lines for A and B, with A
		/// already listed, add only B.
		/// </summary>
		private void AddExistingComponents()
		{
			//If it is a copy order existing for same component do not display.
			if (SharedData != null && SharedData.PartList != null && SharedData.PartList.Any(x => x.MeasurUnit == EnumsHelper.GetKeyValue(MeasurementUnit.RunningHour)))
			{
				// ToList evaluates the filter against the list before any row is added, so two
				// running-hour lines for the same component both produce rows.
				foreach (var item in SharedData.PartList.Where(x => x.MeasurUnit == EnumsHelper.GetKeyValue(MeasurementUnit.RunningHour) && !MappedComponentList.Any(y => y.ComponentId == x.ComponentId)).ToList())
				{
					MappedComponentList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse()
					{
						ComponentName = item.ComponentName,
						Maker = item.ComponentMaker,
						ComponentId = item.ComponentId,
						ComponentType = item.ModelName,
						Position = item.ComponentPostion,
						IsCritical = Convert.ToByte(item.IsCritical == true ? 1 : 0),
						WarrantyDate = item.WarrantyDate,
						ClassId = item.ComponentClassCode,
					}, NavigationContext)
					{
						IsDeleted = item.IsDeleted,
						OrderId = !SharedData.IsCopyOrder ? item.OrderLineId : null,
						ServiceName = SharedData.ServiceDetails != null ? SharedData.ServiceDetails.ServiceName : null,
						SelectionChanged = RaiseCommandChanged,
						IsComponentSelectable = (item.ComponentId != SharedData.EquipmentId) ? true : false
					});
				}
			}
		}

		/// <summary>
		/// Loads the lines of the order being edited or copied into SharedData.PartList. It then
		/// points the order line parameters at the first running-hour line's component and adds
		/// rows for those lines. A cancelled or empty result leaves PartList and the list
		/// unchanged.
		/// </summary>
		private async Task GetServiceOrderLines()
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();

			var token = CreateCurrentCancelationToken();

			PagedResponse<List<VesselInventoryResponse>> result = null;

			// Requests a single page of up to 1000 lines; lines beyond that are not loaded.
			var searchPartRequest = new VesselInventoryRequest()
			{
				ComponentId = _orderLineParameters.ComponentId,
				VesselId = _orderLineParameters.VesselId,
				COYId = _orderLineParameters.CoyId,
				OrderNumber = _orderLineParameters.OrderNumber,
				PageNumber = 1,
				PageSize = 1000
			};

			try
			{
				result = await VMService.DataService.SSMarinePMSOrdersAPI.GetVesInventoryForEditOrder(searchPartRequest, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				// In finally, so the busy state is removed even when the call is cancelled or
				// throws.
				RemoveIsBusy();
			}

			if (result != null && result.Result != null && result.Result.Any() && SharedData != null)
			{
				// Replaces PartList as a whole with wrappers marked IsSorted.
				SharedData.PartList = new SpecialisedObservableCollection<VesselInventoryResponseWrapper>(
					result.Result.Select(x => new VesselInventoryResponseWrapper(x, NavigationContext, false) { IsSorted = true }).ToList());

				// Points the parameters at the first running-hour line's component. If the result
				// has no running-hour line, the current component id is kept.
				_orderLineParameters.ComponentId = SharedData.PartList.FirstOrDefault(x => x.MeasurUnit ==
					EnumsHelper.GetKeyValue(MeasurementUnit.RunningHour))?.ComponentId ?? _orderLineParameters.ComponentId;

				//Add existing items
				AddExistingComponents();
			}
		}

		/// <summary>
		/// Next stays disabled until at least one row is not soft-deleted; a list whose rows are
		/// all flagged counts as empty.
		/// </summary>
		public override bool CanGoNext()
		{
			return MappedComponentList != null && MappedComponentList.Any(x => !x.IsDeleted);
		}

		/// <summary>
		/// Publishes the mapped components to the shared object for later steps. With more than one
		/// active row, an "All" lookup with no identifier is added first: two active rows give All
		/// plus two lookups, while one active row gives just its own lookup. Without an Entity
		/// nothing is published.
		/// </summary>
		public override void GoNext()
		{
			if (SharedData.Entity != null)
			{
				SharedData.ComponentDetailList.Clear();

				if (MappedComponentList != null && MappedComponentList.Any())
				{
					if (MappedComponentList.Where(x => !x.IsDeleted).Count() > 1)
					{
						SharedData.ComponentDetailList.Add(new Lookup
						{
							Description = EvraTo.Framework.Common.Constant.All
						});
					}

					SharedData.ComponentDetailList.AddRange(MappedComponentList.Where(x => !x.IsDeleted).Select(z => new Lookup
					{
						Identifier = z.ComponentId,
						Description = z.ComponentName
					}).ToList());

					SharedData.ComponentDetailList.OrderBy(x => x.Description);
				}

				// Later steps receive this same collection instance, soft-deleted rows included.
				SharedData.MappedComponentList = MappedComponentList;
			}

			// Cleared on every forward move, whether or not Entity is set.
			SharedData.IsWizardStepBack = false;
		}

		/// <summary>
		/// Runs each time the step is shown, picking up the current service details first.
		/// </summary>
		protected override void OnSelected()
		{
			if (SharedData != null && SharedData.ServiceDetails != null)
			{
				_vesselInventoryId = SharedData.ServiceDetails.VesselInventoryId;
			}

			// On the first visit with an empty list, edit and copy modes load rows from the saved
			// order, while a new requisition starts with the service component.
			if (MappedComponentList == null || !MappedComponentList.Any())
			{
				if (SharedData.IsEditMode || SharedData.IsCopyOrder)
				{
					// Not awaited, so rows appear once the request completes, after the step is
					// already showing.
					_ = GetServiceOrderLines();
				}
				else
				{
					AddSelectedServiceComponent();
				}
			}
			else
			{
				//Remove the automatically added service component before adding new one.
				MappedComponentList.RemoveAll(x => x.IsServiceComponent);
				// Re-adds the service component from the current shared data, so a changed service
				// replaces just that row and keeps the others.
				AddSelectedServiceComponent();
			}
		}

		#endregion METHODS

		#region CLEANUP

		/// <summary>
		/// Unregisters the messenger handler, cleans up the row list and menu items, and drops the
		/// commands before the base cleanup. The list is cleaned through the field, so the
		/// collection handed to SharedData in GoNext is cleaned as well.
		/// </summary>
		public override void Cleanup()
		{
			Messenger.Default.Unregister<List<SearchJobMapComponentResponseViewModel>>(this, "Selected Component For Services", AddComponentForService);

			if (_mappedComponentList != null)
			{
				_mappedComponentList.Cleanup();
				_mappedComponentList = null;
			}

			if (_contextMenu != null)
			{
				_contextMenu.ForEach(x => x.Cleanup());
				_contextMenu.Clear();
				_contextMenu = null;
			}

			_addComponentCommand = null;
			_removeComponentCommand = null;

			base.Cleanup();
		}

		#endregion CLEANUP
	}
}
