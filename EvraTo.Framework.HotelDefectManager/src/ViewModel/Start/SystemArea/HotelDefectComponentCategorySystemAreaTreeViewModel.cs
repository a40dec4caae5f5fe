/*
 * Shows a tree rooted at the selected vessel and lets the user pick a system area or category
 * node, loading each node's children when it becomes selected. RefreshAsync reads the navigation
 * parameters and the vessel's tree attribute, and builds the root node. It then fetches a
 * breadcrumb list and walks it level by level through TraverseThroughComponentAreaList to reselect
 * the current location. On Select, the chosen node is validated and the user may be asked to
 * confirm. The category's component parameters are then fetched, and the parameters, the node and
 * its category id are sent through Messenger before the view closes. The _isInitialLoad and
 * _isSelectSystemArea flags decide whether a selection change enables Select and whether it loads
 * children.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Contracts.Custom.Maintainer;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.SystemArea
{
	/// <summary>
	/// View model for the hotel defect component category system area tree.
	/// </summary>
	public class HotelDefectComponentCategorySystemAreaTreeViewModel : BaseNavigationViewModel
	{
		#region Fields
		/// <summary>
		/// Used as the Messenger token for the selected node and category id, so only recipients
		/// registered under this token receive them.
		/// </summary>
		private string _parentId;
		private string _vesselId;
		/// <summary>
		/// Holds the CategoryId passed in at refresh; Select compares against it to reject choosing
		/// the same area again when not adding.
		/// </summary>
		private string _previousSystemAreaId;
		private bool _isParameterTabVisible;
		private string _systemAreaId;
		private string _componentId;
		/// <summary>
		/// Set only by selections made after the initial load; CanSelect requires it, so Select
		/// stays disabled until the user picks a node.
		/// </summary>
		private bool _isSelectionChanged;
		private bool _isComponentView;
		private string _parentComponentId;
		private bool _isAdd;
		private bool _isSelectSystemArea;
		private bool _isShowSystemAreaTree;
		private ComponentCategoryTreeResponseViewModel _previousSelectedCategoryComponent;
		/// <summary>
		/// True from the start of RefreshAsync until LocateComponentAsync ends, so selections made
		/// while rebuilding the tree do not count as user changes.
		/// </summary>
		private bool _isInitialLoad = false;
		/// <summary>
		/// Read from a vessel-specific attribute and passed to every child-tree refresh call.
		/// </summary>
		private bool _useTreeWithComponentHierarchy;
		/// <summary>
		/// Breadcrumb from the data service, sorted by Index descending;
		/// TraverseThroughComponentAreaList descends one tree level per entry.
		/// </summary>
		private List<ComponentHierarchyResponse> _componentHierarchyList = null;
		private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
		private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
		private UserMenuItem _selectedVessel;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the Component Category.
		/// </summary>
		public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
		{
			get
			{
				return _categoryComponent;
			}

			set
			{
				Set(() => CategoryComponent, ref _categoryComponent, value);
			}
		}

		/// <summary>
		/// Gets or sets the Component Category selected.
		/// </summary>
		public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
		{
			get
			{
				return _selectedCategoryComponent;
			}

			set
			{
				// Set returns true only when the value differs, so reselecting the same node
				// neither flags a change nor reloads children.
				if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
				{
					if (!_isInitialLoad)
						_isSelectionChanged = true;

					if (!_isSelectSystemArea)
					{
						// Not awaited: the setter returns before the children finish loading.
						Task task = GetChildComponents();
					}
				}
			}
		}
		#endregion

		#region Commands
		private RelayCommand _cancelCommand;

		/// <summary>
		/// Gets the Command to handle the Cancel event.
		/// </summary>
		public RelayCommand CancelCommand
		{
			get
			{
				return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
			}
		}

		private RelayCommand _selectCommand;
		/// <summary>
		/// Gets the command to handle the Select event. 
		/// </summary>
		public RelayCommand SelectCommand
		{
			get
			{
				// CanSelect is re-queried whenever RaiseCommandChanges runs, which
				// GetChildComponents does after each load.
				return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
			}
		}
		#endregion

		#region Methods
		private void Select()
		{
			if (!CanClose()) return;

			if (SelectedCategoryComponent == null)
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, "Please select a category for component.");
				return;
			}

			// A node qualifies when it needs no parent component, or needs one and has a non-blank
			// ParentComponentId; otherwise the else branch warns.
			if (SelectedCategoryComponent != null &&
				(!SelectedCategoryComponent.ParentComponentRequired ||
				 (SelectedCategoryComponent.ParentComponentRequired && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))))
			{
				if (!SelectedCategoryComponent.CanAddComponent)
				{
					if (SelectedCategoryComponent.IsComponent)
						VMService.DialogService.AlertOnUI(MessageType.Warning, "Component can be added only to a sub level system area.");
					else
						VMService.DialogService.AlertOnUI(MessageType.Error, "Component cannot be added to the top level.");
					return;
				}

				// When editing rather than adding, a node whose ParentComponentId and CategoryId
				// both equal the values passed in at refresh is rejected. For example, parent "P"
				// and area "A" passed in, then "P"/"A" selected again, is refused.
				if (_parentComponentId == SelectedCategoryComponent.ParentComponentId && _previousSystemAreaId == SelectedCategoryComponent.CategoryId && !_isAdd)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, "Select different system area.");
					return;
				}

				// Resetting visible parameters needs consent; ConfirmResult proceeds only on an
				// explicit true, so a null (dismissed) or false result aborts.
				if (_isParameterTabVisible)
					VMService.DialogService.Confirm("Paramters will get reset, Do you still want to continue?.", ConfirmResult);
				else
				{
					Task getSystemAreaParameters = GetSystemAreaParameters();
				}
			}
			else
				VMService.DialogService.AlertOnUI(MessageType.Warning, "Component can be added only to a sub level system area.");
		}

		private void ConfirmResult(bool? result)
		{
			if (result.HasValue && result.Value)
			{
				Task getSystemAreaParameters = GetSystemAreaParameters();
			}
		}

		private async Task GetSystemAreaParameters()
		{
			AddIsBusy();

			// Stays null when there is no category id or the call is canceled; the messages below
			// are still sent with a null list.
			List<ComponentParameter> equipmentParameters = null;
			var token = GetCurrentCancellationToken();
			try
			{
				if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId))
					equipmentParameters = await VMService.DataService.VesselServiceCoreAPI.GetComponentParameter(SelectedCategoryComponent.CategoryId, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			// Parameters go out first on the parameter refresh token. The node and its category id
			// follow on _parentId, distinguished by message type. The view closes only after all
			// three are sent.
			Messenger.Default.Send(equipmentParameters, Constant.ComponentParameterRefreshToken);
			Messenger.Default.Send<ComponentCategoryTreeResponseViewModel>(SelectedCategoryComponent, _parentId);
			Messenger.Default.Send(SelectedCategoryComponent.CategoryId, _parentId);
			CloseAfterSave();
		}

		private bool CanSelect()
		{
			return SelectedCategoryComponent != null && _isSelectionChanged;
		}

		private void Cancel()
		{
			if (CanClose())
				Close();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HotelDefectComponentCategorySystemAreaTreeViewModel" />  class.
		/// </summary>
		public HotelDefectComponentCategorySystemAreaTreeViewModel()
					: base("Hierarchy Explorer", "Hierarchy Explorer", null)
		{
			// Builds a sample tree for the designer only; at run time the tree is built in
			// RefreshAsync.
			if (IsInDesignMode)
			{
				var navigationContext = NavigationContext.DesignContext();
				CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(navigationContext);
				var test = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "All" }, navigationContext);
				test.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>
	            {
	               new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "PROPULSION PLANTS" }, navigationContext),
	               new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "ELECTRICAL POWER PLANTS"}, navigationContext),
	               new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "CREW AND PASSENGER EQUIPMENT & FACILITIES"}, navigationContext),
	               new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "AUTOMATION, MONITORING & PROTECTION SYSTEMS"}, navigationContext),
	            };

				CategoryComponent.Add(test);
			}
		}

		/// <summary>
		/// Refreshes current status and data.
		/// </summary>
		/// <param name="parameter">The parameters to the navigation</param>
		public override async Task RefreshAsync(object parameter)
		{
			// Set before any selection is assigned below, so those assignments leave
			// _isSelectionChanged untouched.
			_isInitialLoad = true;

			var token = GetCurrentCancellationToken();

			// Each key is indexed directly, so a missing key throws KeyNotFoundException, and the
			// bool casts throw on a null or non-bool value. A non-dictionary parameter leaves the
			// fields as they were.
			var param = parameter as Dictionary<string, object>;
			if (param != null)
			{
				_componentId = Convert.ToString(param["ComponentId"]);
				_selectedVessel = param["SelectedVessel"] as UserMenuItem;
				// Both the current and the previous area start as the same id; only
				// _previousSystemAreaId feeds the duplicate check in Select.
				_previousSystemAreaId = _systemAreaId = Convert.ToString(param["CategoryId"]);
				_parentId = Convert.ToString(param["ParentId"]);
				_isParameterTabVisible = (bool)param["IsParameterTabVisibleKey"];
				_isComponentView = (bool)param["IsComponentView"];
				_parentComponentId = Convert.ToString(param["ParentComponentIdKey"]);
				_isAdd = (bool)param["IsAdd"];
				_isShowSystemAreaTree = (bool)param["SystemAreaKey"];
			}

			string vesselName = null;
			if (_selectedVessel != null)
			{
				_vesselId = _selectedVessel.Identifier;
				vesselName = _selectedVessel.DisplayText;
				// Awaited before the tree loads because GetChildComponents passes
				// _useTreeWithComponentHierarchy on to the refresh calls.
				await CheckNewSystemAreaComponentTreeApplicable(_vesselId, token);
			}

			AddIsBusy();

			// The root is named after the vessel and marked HasChild so it can expand; Name is
			// null when no vessel was passed.
			var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
			{
				Name = vesselName,
				HasChild = true
			},
																				NavigationContext,
																				new ComponentCategoryTreeParameters
																				{
																					FunctionalAreaType = SystemAreaFunctionalType.FunctionArea_HotelDefectManager,
																				}, false);

			if (CategoryComponent == null)
				CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();

			// The existing nodes are cleaned up and removed, so the collection holds only the new
			// root.
			CategoryComponent.CleanupItems();
			CategoryComponent.Clear();
			CategoryComponent.Add(categoryComponent);

			// Going through the setter starts a child load for the root, since _isSelectSystemArea
			// is false here.
			SelectedCategoryComponent = CategoryComponent.FirstOrDefault();

			string systemAreaId = null;
			string componentId;
			// A component id takes precedence. Otherwise the request uses the system area plus the
			// parent component id; for example, an empty _componentId with area "A" and parent "P"
			// requests CategoryId "A" and ComponentId "P".
			if (!string.IsNullOrWhiteSpace(_componentId))
				componentId = _componentId;
			else
			{
				systemAreaId = _systemAreaId;
				componentId = _parentComponentId;
			}

			try
			{
				if (!string.IsNullOrWhiteSpace(componentId) || !string.IsNullOrWhiteSpace(systemAreaId))
				{
					var treeRequest = new ComponentCategoryTreeRequest
					{
						CategoryId = systemAreaId,
						ComponentId = componentId,
						VesselId = _vesselId,
						FunctionalArea = SystemAreaFunctionalType.FunctionArea_HotelDefectManager,
					};

					_componentHierarchyList = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, token);
				}

				if (_componentHierarchyList != null && _componentHierarchyList.Any())
					_componentHierarchyList = _componentHierarchyList.OrderByDescending(x => x.Index).ToList();

				await LocateComponentAsync();
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// Raises CommandChanged for all commands in this ViewModel.
		/// </summary>
		public override void RaiseCommandChanges()
		{
			if (SelectCommand != null)
				SelectCommand.RaiseCanExecuteChanged();

			base.RaiseCommandChanges();
		}

		private async Task LocateComponentAsync()
		{
			await TraverseThroughComponentAreaList();

			// Cleared only after the traversal, so later user selections mark a change and load
			// children through the setter.
			_isInitialLoad = false;
			_isSelectSystemArea = false;
		}


		private async Task TraverseThroughComponentAreaList()
		{
			// Without a breadcrumb, the root selected in RefreshAsync stays selected.
			if (_componentHierarchyList == null || !_componentHierarchyList.Any()) return;

			// Writes the backing field to skip the setter's notification and extra load;
			// GetChildComponents reads this field through the property.
			_selectedCategoryComponent = CategoryComponent.FirstOrDefault();
			foreach (var item in _componentHierarchyList)
			{
				// Loads the current node's children before matching this entry against them.
				await GetChildComponents();

				if (item == null)
					return;

				// Match order is: a top system area by SyaId (only when PgrId is blank), then
				// PtrId by ComponentId, then PgrId by CategoryId, then ParentId by ComponentId.
				// With no match the current node is kept, and the next entry is matched against
				// its children.
				if (!string.IsNullOrWhiteSpace(item.TopSystemAreaId) && string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.SyaId == item.TopSystemAreaId))
					_selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.SyaId == item.TopSystemAreaId);

				else if (!string.IsNullOrWhiteSpace(item.PtrId))
				{
					if (_selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.PtrId))
						_selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.PtrId);
				}
				else if (!string.IsNullOrWhiteSpace(item.ParentId) || !string.IsNullOrWhiteSpace(item.PgrId))
				{
					if ((!string.IsNullOrWhiteSpace(item.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.CategoryId == item.PgrId)))
						_selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.CategoryId == item.PgrId);
					else if (!string.IsNullOrWhiteSpace(item.ParentId) && _selectedCategoryComponent.ChildCategoryComponent.Any(x => x.ComponentId == item.ParentId))
						_selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(x => x.ComponentId == item.ParentId);
				}
			}

			// The field was set directly, so the final node's children are loaded and the change
			// is announced by hand before it is marked selected.
			if (_selectedCategoryComponent != null)
			{
				await GetChildComponents();
				RaisePropertyChanged(() => SelectedCategoryComponent);
				SelectedCategoryComponent.IsSelected = true;
			}
		}

		private async Task GetChildComponents()
		{
			if (SelectedCategoryComponent != null)
			{
				AddIsBusy();

				// A default token cannot be canceled, so these loads run to completion.
				var token = new CancellationToken();
				try
				{
					if (!string.IsNullOrWhiteSpace(_vesselId))
					{
						// The component tree passes showMasterTree true and refresh false; the
						// system area tree passes showMasterTree false.
						if (!_isShowSystemAreaTree)
							await SelectedCategoryComponent.RefreshHDMComponentSystemAreaTree(_vesselId, token, showMasterTree: true, _useTreeWithComponentHierarchy, refresh: false);
						else
							await SelectedCategoryComponent.RefreshHDMSystemAreaTree(_vesselId, token, showMasterTree: false, useTreeWithComponentHierarchy: _useTreeWithComponentHierarchy);
					}
				}
				catch (OperationCanceledException)
				{ }
				finally
				{
					RemoveIsBusy();
				}
				// Runs after each load, even a canceled one, so SelectCommand re-evaluates
				// CanSelect.
				RaiseCommandChanges();
			}
		}

		/// <summary>
		/// Sets _useTreeWithComponentHierarchy from the vessel's
		/// TreeWithComponentHierarchyConfiguration attribute. It becomes false when vesselId is
		/// blank, the call is canceled, the attribute is absent or ValueBit is null.
		/// </summary>
		private async Task CheckNewSystemAreaComponentTreeApplicable(string vesselId, CancellationToken token)
		{
			List<VesselSpecificAttribute> vesselSpecificAttribute = null;
			AddIsBusy();
			try
			{
				if (!string.IsNullOrWhiteSpace(vesselId))
					vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
					{
						VesselId = vesselId,
						AttributeType = new List<VesselSpecificAttributeType>{VesselSpecificAttributeType.TreeWithComponentHierarchyConfiguration}
					}, token);
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}

			if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.TreeWithComponentHierarchyConfiguration.GetKeyValue()))
			{
				var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.TreeWithComponentHierarchyConfiguration.GetKeyValue());
				if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
					_useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
				else
					_useTreeWithComponentHierarchy = false;
			}
			else
				_useTreeWithComponentHierarchy = false;
		}

		#endregion

		/// <summary>
		/// The tree is cleaned up first. The selected node's load callback is cleared before its
		/// own cleanup. Setting SelectedCategoryComponent to null goes through the setter, where
		/// GetChildComponents returns at once because the selection is null.
		/// </summary>
		public override void Cleanup()
		{
			if (CategoryComponent != null)
			{
				CategoryComponent.Cleanup();
				CategoryComponent = null;
			}

			if (SelectedCategoryComponent != null)
			{
				SelectedCategoryComponent.OnChildCategoryComponentLoaded = null;
				SelectedCategoryComponent.Cleanup();
				SelectedCategoryComponent = null;
			}
			if (_previousSelectedCategoryComponent != null)
			{
				_previousSelectedCategoryComponent.Cleanup();
				_previousSelectedCategoryComponent = null;
			}
			base.Cleanup();
		}
	}
}
