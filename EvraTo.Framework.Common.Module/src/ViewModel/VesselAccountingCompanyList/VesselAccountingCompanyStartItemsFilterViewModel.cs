/*
 * Drives a filter panel for accounting-company start items. It rewrites the SearchString and
 * MenuItem of a shared EntityAccountingCompanyStartParameter when the user types, picks a
 * vessel-tree node or picks a vessel in the lookup, and passes each change to the caller's
 * applyFilterAction. The vessel tree is initialised only when first opened; fixed management-group
 * root nodes are then appended, and loaded child nodes have pending or rejected companies pruned.
 * Choosing in the tree clears the lookup, and choosing in the lookup deselects the tree node. A
 * status multi-select menu keeps the SelectedStatus label list in step with its checkboxes, and
 * AllActions exposes Edit and Copy toolbar items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselAccountingCompanyList
{
	public class VesselAccountingCompanyStartItemsFilterViewModel : BaseFilterViewModel
	{
		#region Fields
		/// <summary>
		/// Holds the labels of checked status boxes, seeded with the ChartHeaderStatus.Active
		/// description; the checkbox callbacks add a label only if absent and remove it on uncheck.
		/// </summary>
		public List<string> SelectedStatus;
		private Action<EntityAccountingCompanyStartParameter> _applyFilterAction;
		private EntityAccountingCompanyStartParameter _filter;
		private VesselFilters _vessels;
		private bool _isVesselsOpen;
		private VesselLookupControlViewModel _vesselLookup;
		/// <summary>
		/// Read only when the vessel tree raises Initialised, so it must be set before the tree is
		/// first opened to suppress the two Entering Management root nodes.
		/// </summary>
		public bool IsHideEnteringMgmtNodes;
		/// <summary>
		/// Null or false gives the normal tree; true drops several root nodes and auto-selects the
		/// first child of the first root.
		/// </summary>
		private bool? _isPostFixture;
		private SpecialisedObservableCollection<MenuItem> _allActions;
		private MenuItemMultiSelection _statusList;
		private SpecialisedObservableCollection<MenuItemMultiSelection> _status;
		private List<Lookup> _filterStatusList;
		private SpecialisedObservableCollection<object> _filters;
		private GalaSoft.MvvmLight.Command.RelayCommand _copyCommand;
		private GalaSoft.MvvmLight.Command.RelayCommand _editCommand;
		#endregion

		#region Properties
		public EntityAccountingCompanyStartParameter Filter
		{
			get { return _filter; }
		}

		public VesselFilters Vessels
		{
			get { return _vessels; }
		}

		public bool IsVesselsOpen
		{
			get { return _isVesselsOpen; }
			set
			{
				if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
					OnIsVesselsOpenChanged();
			}
		}

		public VesselLookupControlViewModel VesselLookup
		{
			get { return _vesselLookup; }
			set { Set(() => VesselLookup, ref _vesselLookup, value); }
		}

		public bool? IsPostFixture
		{
			get { return _isPostFixture; }
			set { Set(() => IsPostFixture, ref _isPostFixture, value); }
		}

		public SpecialisedObservableCollection<MenuItem> AllActions
		{
			// Built on first access, so the Edit and Copy items are created once and bound to the
			// lazily created commands.
			get { return _allActions ?? (_allActions = new SpecialisedObservableCollection<MenuItem>(GetAllActions())); }
		}

		public SpecialisedObservableCollection<MenuItemMultiSelection> Status
		{
			get { return _status; }
		}

		public SpecialisedObservableCollection<object> Filters
		{
			get { return _filters; }
		}

		public GalaSoft.MvvmLight.Command.RelayCommand CopyCommand
		{
			get
			{
				return _copyCommand ??
					   (_copyCommand = new GalaSoft.MvvmLight.Command.RelayCommand(CopyChartOfAccount, canCopyChartOfAccount));
			}
		}
		
		public GalaSoft.MvvmLight.Command.RelayCommand EditCommand
		{
			get
			{
				return _editCommand ??
					   (_editCommand = new GalaSoft.MvvmLight.Command.RelayCommand(EditChartOfAccounts, canEditChartOfAccounts));
			}
		}
		#endregion
		
		#region Constructor

		/// <summary>
		/// _filters must exist before Initialise adds the status menu to it, and the tree handlers
		/// are attached before anything can initialise the tree.
		/// </summary>
		public VesselAccountingCompanyStartItemsFilterViewModel(INavigationContext navigationContext,
										  EntityAccountingCompanyStartParameter filter,
										  Action<EntityAccountingCompanyStartParameter> applyFilterAction)
			: base(navigationContext)
		{
			_filters = new SpecialisedObservableCollection<object>();
			SelectedStatus = new List<string> { EnumsHelper.GetDescription(ChartHeaderStatus.Active) };
			_filter = filter;
			_applyFilterAction = applyFilterAction;
			_vessels = new VesselFilters(navigationContext, true, RemovePendingAccountingCompanies, UserMenuItemType.AccCompanies);
			_vessels.ValueChanged += VesselsOnValueChanged;
			_vessels.Initialised += VesselTreeInitialised;
			VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, false, false, false, true);
			Initialise();
		}

		/// <summary>
		/// Same setup as the other constructor, but the post-fixture flag is also pushed into the
		/// vessel tree and the lookup so both load data for that mode.
		/// </summary>
		public VesselAccountingCompanyStartItemsFilterViewModel(INavigationContext navigationContext,
										  EntityAccountingCompanyStartParameter filter,
										  Action<EntityAccountingCompanyStartParameter> applyFilterAction, bool? isPostFixture)
			: base(navigationContext)
		{
			SelectedStatus = new List<string> { EnumsHelper.GetDescription(ChartHeaderStatus.Active) };
			_filter = filter;
			_applyFilterAction = applyFilterAction;
			_isPostFixture = isPostFixture;
			_filters = new SpecialisedObservableCollection<object>();
			_vessels = new VesselFilters(navigationContext, true, RemovePendingAccountingCompanies, UserMenuItemType.AccCompanies);
			_vessels.ValueChanged += VesselsOnValueChanged;
			_vessels.Initialised += VesselTreeInitialised;
			_vessels.IsVesselWithPostFixture = isPostFixture;
			VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, false, false, false, true);
			VesselLookup.IsPostFixtureCoy = isPostFixture;
			Initialise();
		}
		#endregion

		#region OverridenProperty
		/// <summary>
		/// Only writes the text into the shared parameter; no filter change is raised here.
		/// </summary>
		protected override void OnSearch(string searchText)
		{
			if (Filter != null && Filter.Filter != null)
				Filter.Filter.SearchString = searchText;
		}

		/// <summary>
		/// Empties the stored search string before the base class clears its own state.
		/// </summary>
		protected override void OnClearSearch()
		{
			if (Filter != null && Filter.Filter != null)
				Filter.Filter.SearchString = "";
			base.OnClearSearch();
		}
		#endregion

		#region Overriden Methods
		/// <summary>
		/// Hands the same Filter instance to the caller each time; after Cleanup the callback is
		/// null and this does nothing.
		/// </summary>
		protected override void RaiseFilterChange()
		{
			if (_applyFilterAction != null)
				_applyFilterAction(Filter);
		}
		#endregion

		#region Methods
		private void Initialise()
		{
			// _filterStatusList must be filled before SetupStatusFilter runs, because
			// CreateAllStatus builds the All item's entity list from it.
			_status = new SpecialisedObservableCollection<MenuItemMultiSelection>();

			_filterStatusList = new List<Lookup>()
			{
				new Lookup
				{
					Identifier = EnumsHelper.GetKeyValue(StatusCheck.Active),
					Description = EnumsHelper.GetDescription(StatusCheck.Active)
				},
				new Lookup
				{
					Identifier = EnumsHelper.GetKeyValue(StatusCheck.InActive),
					Description = EnumsHelper.GetDescription(StatusCheck.InActive)
				}
			};
			SetupStatusFilter();
			Status.Add(_statusList);
			_filters.Add(_statusList);
		}

		private void SetupStatusFilter()
		{
			// The menu's own callback raises a filter change on any selection change, while the
			// per-checkbox lambdas below maintain SelectedStatus.
			_statusList = new MenuItemMultiSelection("Status", item => RaiseFilterChange(), CreateAllStatus())
			{
				DisplaySize = DisplaySize.Compact,
				Icon = "FilterGeometry",
			};

			if (_filterStatusList != null)
			{
				foreach (var statust in _filterStatusList)
				{
					// Checking a box adds its label once and, when no box remains unchecked,
					// checks the first multi-select item (All). Unchecking removes the label and
					// clears the multi-select state so All never stays checked over a partial
					// selection.
					_statusList.Items.Add(new MenuItemCheckbox<Lookup>(statust.Description, null, (item, b) =>
					{
						if (_statusList != null)
						{
							if (b)
							{
								if (!SelectedStatus.Contains(item.Label))
                                    SelectedStatus.Add(item.Label);
								if (!_statusList.Items.Any(x => x.IsChecked == false))
								{
									var allItem = _statusList.MultiSelectItems.FirstOrDefault();
									if (allItem != null)
									{
										allItem.Check();
									}
								}
							}
							else
							{
								SelectedStatus.Remove(item.Label);
								_statusList.UnSelectMulti();
							}
						}
					}) { Entity = statust, IsChecked = true });
				}
				// Every status box is created checked, then all are cleared and only the box
				// labelled with the Active description is checked again, making Active the default
				// selection.
				_statusList.Items.ToList().ForEach(x =>
				{
					x.IsChecked = false;
                    if (x.Label == EnumsHelper.GetDescription(StatusCheck.Active))
                    {
                        x?.Check();
                    }
                });
			}
		}

		/// <summary>
		/// The All item's entity is the complete status lookup list, so checking it selects every
		/// status box.
		/// </summary>
		private MenuItemCheckbox CreateAllStatus()
		{
			var allStatus = CreateTypeMultiCheckBoxItemStatusFilter("All", _filterStatusList.ToArray());
			return allStatus;
		}

		private MenuItemCheckbox CreateTypeMultiCheckBoxItemStatusFilter(string name, params Lookup[] statuses)
		{
			// Checking this item unchecks the other multi-select items, then checks each status
			// box whose Lookup is in the entity list and adds its label once, unchecking and
			// removing the rest. Unchecking clears every box and its label. Contains compares
			// Lookup references, which match because both lists come from the same
			// _filterStatusList instances.
			return new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
			{
				var items = _statusList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
				var others = _statusList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
				var selectedStatuses = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;
				if (isChecked)
				{
					others.ForEach(x => x.UnCheck());
					foreach (var item in items)
					{
						if (selectedStatuses.Contains(item.Entity))
						{
							item.Check();
							if (!SelectedStatus.Contains(item.Label))
								SelectedStatus.Add(item.Label);
						}
						else
						{
							item.UnCheck();
							SelectedStatus.Remove(item.Label);
						}
					}
				}
				else
				{
					foreach (var item in items)
					{
						item.UnCheck();
                        SelectedStatus.Remove(item.Label);
                    }
				}
			})
			{
				Entity = statuses.ToList()
			};
		}

		/// <summary>
		/// Appends the fixed root groups once the tree has loaded. For example, IsPostFixture true
		/// yields only Left Management and Inactive; null or false with IsHideEnteringMgmtNodes
		/// false yields all five. Each node has no identifier, is marked as having children, and
		/// receives the pruning callback for its loaded items.
		/// </summary>
		private void VesselTreeInitialised(object sender, EventArgs e)
		{
			if (_vessels != null)
			{
				if (!IsHideEnteringMgmtNodes && !(IsPostFixture.HasValue && IsPostFixture.Value))
				{
					_vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem
					{
						DisplayText = "Entering Management",
						HasChildren = true,
						Identifier = null,
						UserMenuItemType = UserMenuItemType.EnteringMgmt
					}, false, RemovePendingAccountingCompanies, 0));
					_vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem
					{
						DisplayText = "Responsible Entering Management",
						HasChildren = true,
						Identifier = null,
						UserMenuItemType = UserMenuItemType.ResponsibleEnteringMgmt
					}, false, RemovePendingAccountingCompanies, 0));
				}
				_vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem
				{
					DisplayText = "Left Management",
					HasChildren = true,
					Identifier = null,
					UserMenuItemType = UserMenuItemType.LeftMgmt
				}, false, RemovePendingAccountingCompanies, 0));
				if (!(IsPostFixture.HasValue && IsPostFixture.Value))
				{
					_vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem
					{
						DisplayText = "Responsible Left Management",
						HasChildren = true,
						Identifier = null,
						UserMenuItemType = UserMenuItemType.ResponsibleLeftMgmt
					}, false, RemovePendingAccountingCompanies, 0));
				}
				_vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem
				{
					DisplayText = "Inactive",
					HasChildren = true,
					Identifier = null,
					UserMenuItemType = UserMenuItemType.Inactive
				}, false, RemovePendingAccountingCompanies, 0));
			}
		}

		/// <summary>
		/// Removes child nodes whose OtherIdentifiers entry under the AscId field name equals the
		/// Pending or Rejected key value. A value that is not a string never matches.
		/// </summary>
		private void RemovePendingAccountingCompanies(FilterItemTree<UserMenuItem> currentNode)
		{
			if (currentNode.Items != null)
			{
				// Matches are collected with ToList before removal so the Items collection is not
				// changed while it is being enumerated.
				var pendingItems = currentNode.Items.Where(v =>
					                        v.Entity.OtherIdentifiers != null &&
					                        v.Entity.OtherIdentifiers.ContainsKey(AcccompanyFields.AscId.Name) &&
					                        (v.Entity.OtherIdentifiers[AcccompanyFields.AscId.Name] as string ==
					                         EnumsHelper.GetKeyValue(AccountingCompanyStatus.Pending) ||
					                         v.Entity.OtherIdentifiers[AcccompanyFields.AscId.Name] as string ==
					                         EnumsHelper.GetKeyValue(AccountingCompanyStatus.Rejected))).ToList();
				pendingItems.ForEach(v => currentNode.Items.Remove(v));
			}

			// In post-fixture mode the first root is expanded and its first child selected, but
			// only if the tree has a root with at least one child.
			if (IsPostFixture.HasValue && IsPostFixture.Value)
			{
				if (_vessels != null && _vessels.Count > 0 && _vessels[0].Items != null && _vessels[0].Items.Count > 0)
				{
					_vessels[0].IsExpanded = true;
					_vessels[0].Items[0].IsSelected = true;
				}
			}
		}

		/// <summary>
		/// Initialises the tree only the first time it is opened; closing it or reopening it does
		/// nothing more.
		/// </summary>
		private void OnIsVesselsOpenChanged()
		{
			if (_vessels != null && !_vessels.IsInitialised)
			{
				_vessels.Initialise();
			}
		}

		/// <summary>
		/// Clears the search text, copies the selected node's UserMenuItem into the filter (null
		/// when nothing is selected), clears the lookup so only one source drives the filter, then
		/// raises the change.
		/// </summary>
		private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
		{
			if (Vessels != null)
			{
				SearchText = string.Empty;
				if (Filter != null && Filter.Filter != null)
					Filter.Filter.MenuItem = Vessels.SelectedItem != null ? Vessels.SelectedItem.Entity : null;
				if (VesselLookup != null)
					VesselLookup.SelectedItem = null;
				RaiseFilterChange();
			}
		}

		/// <summary>
		/// Null selections are ignored. For a vessel named X with company 123, the filter gets a
		/// SingleVessel item with DisplayText "X - 123", the vessel id as Identifier and the
		/// company id under "CoyId"; the tree node is deselected first.
		/// </summary>
		private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
		{
			if (selectedItem != null)
			{
				SearchText = string.Empty;
				Dictionary<string, object> otherIds = new Dictionary<string, object>();
				otherIds.Add("CoyId", VesselLookup.SelectedItem.Entity.AccountingCompanyId);
				if (Vessels != null && Vessels.SelectedItem != null)
				{
					Vessels.SelectedItem.IsSelected = false;
				}

				if (Filter != null && Filter.Filter != null)
					Filter.Filter.MenuItem = selectedItem.Entity == null ? null : new UserMenuItem()
					{
						DisplayText = selectedItem.Entity.VesselName + " - " + selectedItem.Entity.AccountingCompanyId,
						Identifier = selectedItem.Entity.VesselId,
						UserMenuItemType = UserMenuItemType.SingleVessel,
						OtherIdentifiers = otherIds
					};
				RaiseFilterChange();
			}
		}


		private List<MenuItem> GetAllActions()
		{
			var menuItems = new List<MenuItem>();
			menuItems.AddRange(GetCopyDeleteActions());
			return menuItems;
		}
		/// <summary>
		/// Both items bind to the lazily created commands, so their enabled state follows the
		/// can-execute methods below.
		/// </summary>
		private IEnumerable<MenuItem> GetCopyDeleteActions()
		{
			return new List<MenuItem>()
			{
				new MenuItem
				{
					Label = "Edit",
					ToolTip = "Edit",
					Icon = "EditGeometry",
					Command = EditCommand,
					DisplaySize = DisplaySize.Compact
				},
				new MenuItem
				{
					Label = "Copy",
					ToolTip = "Copy",
					Icon = "CopyGeometry",
					Command = CopyCommand,
					DisplaySize = DisplaySize.Compact
				}
			};
		}

		private void CopyChartOfAccount()
		{
			if(canCopyChartOfAccount())
			{
				
			}
		}
		/// <summary>
		/// Returns true, so the Copy command is always enabled.
		/// </summary>
		private bool canCopyChartOfAccount()
		{
			return true;
		}

		/// <summary>
		/// Opens the vessel sale template dialog through the module navigation service when editing
		/// is allowed; it is public, so it can also be called directly rather than only through
		/// EditCommand.
		/// </summary>
		public void EditChartOfAccounts()
		{
			if (canEditChartOfAccounts())
			{
				VMService.ModuleNavigationService.SalesInvoicing.AddEditVesselSaleTemplateDialogView(NavigationContext, "test");
			}
		}

		/// <summary>
		/// Returns true, so the Edit command is always enabled.
		/// </summary>
		private bool canEditChartOfAccounts()
		{
			return true;
		}
		#endregion

		#region Cleanup

		/// <summary>
		/// Handlers are detached before the tree is cleaned up, so a late tree event cannot call
		/// into this instance, and the callback is nulled so RaiseFilterChange becomes a no-op; the
		/// base cleanup runs last.
		/// </summary>
		public override void Cleanup()
		{
			_applyFilterAction = null;
			_filter = null;
			if (_vessels != null)
			{
				_vessels.ValueChanged -= VesselsOnValueChanged;
				_vessels.Initialised -= VesselTreeInitialised;
				_vessels.Cleanup();
				_vessels = null;
			}

			if (_vesselLookup != null)
			{
				_vesselLookup.Cleanup();
				_vesselLookup = null;
			}
			base.Cleanup();
		}
		#endregion
	}
}
