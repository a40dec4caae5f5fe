/*
 * Lists the SEEMP headers of one vessel as a paged side list and drives the commands that act on
 * the selected SEEMP. The header list can be filtered by date range and by the statuses that are
 * checked. Refresh first resolves the vessel from the vessel view or from the start parameter. It
 * then loads the status lookups and the current user in parallel, builds the side filter, and
 * hands over to the base class, which pages items in through GetItems. Selecting an item fetches
 * its control rights; those rights, the item's status and originator, the user's role and security
 * keys decide which commands can run, so RaiseCommandChanges must follow any change to them.
 * Messenger messages either patch one row in place or open the voyage dialog, and Cleanup undoes
 * those registrations and the OnRefreshComplete hook.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Telerik.Windows.Data;

using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP;

public class SEEMPStartItemsViewModel : SideListViewModel<SeempHeaderResponseViewModel>
{
	/// <summary>
	/// The "Status" multi-selection built by SetStatusFiltersAsync: Items holds one checkbox per
	/// status lookup, and the "All" entry given to its constructor is reached through
	/// MultiSelectItems.
	/// </summary>
	private MenuItemMultiSelection _statusList;

	/// <summary>
	/// SphId of the header to reselect after the next load; set by GetItems from the start
	/// parameter's ActivityId or by OnRefreshSeempDetailsById, and cleared by OnRefreshCompleted
	/// once used.
	/// </summary>
	private string _sphId;

	/// <summary>
	/// Navigation parameter for this view, rewritten as the vessel changes so its MenuItem always
	/// carries the current vessel; GetItems returns an empty result while it or its MenuItem is
	/// null.
	/// </summary>
	private EnvironmentalManagementParameter _startParameter;

	/// <summary>
	/// Status keys returned by GetSEEMPControlRights for the selected item; null until the first
	/// selection, and an empty list while a fetch is pending or after it is cancelled.
	/// </summary>
	private List<string> _availableActionRights;

	/// <summary>
	/// Current user, read only by CanEdit to compare the SEEMP creator's role with the user's
	/// primary role.
	/// </summary>
	private User _loginUserDetail;

	/// <summary>
	/// Export progress indicator, created by CreateProgess just before a report export and released
	/// by CleanupProgess when the export completes or ends.
	/// </summary>
	private ProgressIndicator _progress;

	private bool _isVesselSelected;

	/// <summary>
	/// Vessel whose SEEMPs are listed; while it is blank, GetItems returns nothing and every
	/// vessel-bound command (add, planning, vessel parameter, vessel document) is disabled.
	/// </summary>
	private string _vesselId;

	private MenuItemGroup _manageItems;

	private MenuItemGroup _addItems;

	private MenuItemGroup _otherActions;

	/// <summary>
	/// Built on first read of ReportsGroup; Cleanup releases it through this field.
	/// </summary>
	private MenuItem _reportsGroup;

	private MenuItemGroup _statusFilters;

	private SpecialisedObservableCollection<SeempAttributeLookup> _statusCodeList;

	private SideFilterViewModel _sideFilter;

	private string _vesselName;

	/// <summary>
	/// Built on first read of AddSeempPlanning; Cleanup releases it through this field.
	/// </summary>
	private MenuItemGroup _addSeempPlanning;

	private RelayCommand _addCommand;

	private RelayCommand _closeCommand;

	private RelayCommand _editCommand;

	private RelayCommand _deleteCommand;

	private RelayCommand _submitForApprovalCommand;

	private RelayCommand _reopenCommand;

	private RelayCommand _rejectCommand;

	private RelayCommand _vesselParameterCommand;

	private RelayCommand _vesselDocumentCommand;

	private RelayCommand _printSeempReportCommand;

	private RelayCommand _navigateSeempPlanningCommand;

	public ProgressIndicator Progress
	{
		get
		{
			return _progress;
		}
		set
		{
			Set(() => Progress, ref _progress, value);
		}
	}

	public bool IsVesselSelected
	{
		get
		{
			return _isVesselSelected;
		}
		set
		{
			Set(() => IsVesselSelected, ref _isVesselSelected, value);
		}
	}

	public string VesselId
	{
		get
		{
			return _vesselId;
		}
		set
		{
			Set(() => VesselId, ref _vesselId, value);
		}
	}

	public MenuItemGroup ManageItems
	{
		get
		{
			return _manageItems;
		}
		set
		{
			Set(() => ManageItems, ref _manageItems, value);
		}
	}

	public MenuItemGroup AddItems
	{
		get
		{
			return _addItems;
		}
		set
		{
			Set(() => AddItems, ref _addItems, value);
		}
	}

	public MenuItemGroup OtherActions
	{
		get
		{
			return _otherActions;
		}
		set
		{
			Set(() => OtherActions, ref _otherActions, value);
		}
	}

	/// <summary>
	/// Created on first read. Because Cleanup clears the backing field, a later read would build a
	/// new group.
	/// </summary>
	public MenuItem ReportsGroup
	{
		get
		{
			return _reportsGroup ?? (_reportsGroup = CreateReportGroup());
		}
	}

	public MenuItemGroup StatusFilters
	{
		get
		{
			return _statusFilters;
		}
		set
		{
			Set(() => StatusFilters, ref _statusFilters, value);
		}
	}

	public SpecialisedObservableCollection<SeempAttributeLookup> StatusCodeList
	{
		get
		{
			return _statusCodeList;
		}
		set
		{
			Set(() => StatusCodeList, ref _statusCodeList, value);
		}
	}

	public SideFilterViewModel SideFilter
	{
		get
		{
			return _sideFilter;
		}
		set
		{
			Set(() => SideFilter, ref _sideFilter, value);
		}
	}

	public string VesselName
	{
		get
		{
			return _vesselName;
		}
		set
		{
			Set(() => VesselName, ref _vesselName, value);
		}
	}

	/// <summary>
	/// Created on first read, in the same way as ReportsGroup.
	/// </summary>
	public MenuItemGroup AddSeempPlanning
	{
		get
		{
			return _addSeempPlanning ?? (_addSeempPlanning = CreateSeempPlanningGroup());
		}
	}

	/// <summary>
	/// Each command property creates its RelayCommand on first read and caches it.
	/// RaiseCommandChanges skips commands that were never read, because their fields are still
	/// null.
	/// </summary>
	public RelayCommand AddCommand
	{
		get
		{
			RelayCommand relayCommand = _addCommand;
			if (relayCommand == null)
			{
				relayCommand = (_addCommand = new RelayCommand(AddSEEMP, CanAddSEEMP));
			}
			return relayCommand;
		}
	}

	public RelayCommand CloseCommand
	{
		get
		{
			RelayCommand relayCommand = _closeCommand;
			if (relayCommand == null)
			{
				relayCommand = (_closeCommand = new RelayCommand(Close, CanClose));
			}
			return relayCommand;
		}
	}

	public RelayCommand EditCommand
	{
		get
		{
			RelayCommand relayCommand = _editCommand;
			if (relayCommand == null)
			{
				relayCommand = (_editCommand = new RelayCommand(Edit, CanEdit));
			}
			return relayCommand;
		}
	}

	public RelayCommand DeleteCommand
	{
		get
		{
			RelayCommand relayCommand = _deleteCommand;
			if (relayCommand == null)
			{
				relayCommand = (_deleteCommand = new RelayCommand(Delete, CanDelete));
			}
			return relayCommand;
		}
	}

	public RelayCommand SubmitForApprovalCommand
	{
		get
		{
			RelayCommand relayCommand = _submitForApprovalCommand;
			if (relayCommand == null)
			{
				relayCommand = (_submitForApprovalCommand = new RelayCommand(SubmitForApproval, CanSubmitForApproval));
			}
			return relayCommand;
		}
	}

	public RelayCommand ReopenCommand
	{
		get
		{
			RelayCommand relayCommand = _reopenCommand;
			if (relayCommand == null)
			{
				relayCommand = (_reopenCommand = new RelayCommand(Reopen, CanReopen));
			}
			return relayCommand;
		}
	}

	public RelayCommand RejectCommand
	{
		get
		{
			RelayCommand relayCommand = _rejectCommand;
			if (relayCommand == null)
			{
				relayCommand = (_rejectCommand = new RelayCommand(Reject, CanReject));
			}
			return relayCommand;
		}
	}

	public RelayCommand VesselParameterCommand
	{
		get
		{
			RelayCommand relayCommand = _vesselParameterCommand;
			if (relayCommand == null)
			{
				relayCommand = (_vesselParameterCommand = new RelayCommand(VesselParameterSetup, CanVesselParameterSetup));
			}
			return relayCommand;
		}
	}

	public RelayCommand VesselDocumentCommand
	{
		get
		{
			RelayCommand relayCommand = _vesselDocumentCommand;
			if (relayCommand == null)
			{
				relayCommand = (_vesselDocumentCommand = new RelayCommand(VesselDocumentSetup, CanVesselDocumentSetup));
			}
			return relayCommand;
		}
	}

	public RelayCommand PrintSeempReportCommand
	{
		get
		{
			RelayCommand relayCommand = _printSeempReportCommand;
			if (relayCommand == null)
			{
				relayCommand = (_printSeempReportCommand = new RelayCommand(PrintSeempReport, CanPrintSeempReport));
			}
			return relayCommand;
		}
	}

	public RelayCommand NavigateSeempPlanningCommand
	{
		get
		{
			RelayCommand relayCommand = _navigateSeempPlanningCommand;
			if (relayCommand == null)
			{
				relayCommand = (_navigateSeempPlanningCommand = new RelayCommand(NavigateSeempPlanning, CanNavigateSeempPlanning));
			}
			return relayCommand;
		}
	}

	/// <summary>
	/// Parameterless constructor with a design-time navigation context; unlike the other
	/// constructor it registers no messages, builds no menus and adds no refresh hook.
	/// </summary>
	public SEEMPStartItemsViewModel()
		: base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "RENTEVIA")
	{
	}

	/// <summary>
	/// Registers two messenger tokens and a refresh hook; Cleanup unregisters the same tokens and
	/// removes the same hook, so the names must be kept in step.
	/// </summary>
	public SEEMPStartItemsViewModel(INavigationContext context)
		: base(context, "SEEMP")
	{
		Messenger.Default.Register<string>(this, "RefreshSeempDetailsById", OnRefreshSeempDetailsById);
		Messenger.Default.Register<SeempNavParameter>(this, "SEEMPOpenVoyageDetailsDialog", OpenVoyageDetailsDialog);
		base.AutoPage = true;
		// The Manage, Add and Other Actions groups have no lazy getters, so they must be built
		// here; reading the command properties inside them also creates those commands.
		CreateManageItems();
		CreateAddItems();
		CreateOtherActions();
		// Chains OnRefreshCompleted onto the base refresh callback, so the selection is restored
		// after every base refresh.
		base.OnRefreshComplete = (Action)Delegate.Combine(base.OnRefreshComplete, new Action(OnRefreshCompleted));
	}

	/// <summary>
	/// async void, so callers cannot await it; steps run in order: resolve the start parameter,
	/// resolve the vessel, load statuses and user, build the side filter, then page items in.
	/// </summary>
	public override async void Refresh(object parameter)
	{
		// A null parameter keeps the previous start parameter, so a plain Refresh() reuses the
		// current vessel menu item and dates.
		if (parameter != null)
		{
			_startParameter = await ViewModelLocator.ParameterTransform.Transform(parameter);
		}
		// In the vessel view, the vessel from the module service wins over anything in the
		// parameter, and the menu item is replaced with a VesselId item for that vessel.
		if (base.IsVesselView && base.VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(base.VMService.ModuleService.VesselDetails.VesselId))
		{
			_vesselId = base.VMService.ModuleService.VesselDetails.VesselId;
			if (_startParameter == null)
			{
				_startParameter = new EnvironmentalManagementParameter();
			}
			if (_startParameter.MenuItem == null)
			{
				_startParameter.MenuItem = new UserMenuItem();
			}
			if (_startParameter != null)
			{
				_startParameter.MenuItem = new UserMenuItem
				{
					UserMenuItemType = UserMenuItemType.VesselId,
					Identifier = _vesselId
				};
			}
		}
		else if (_startParameter != null && _startParameter.MenuItem != null)
		{
			// Outside the vessel view, the vessel comes from the parameter's menu item; if neither
			// source applies, _vesselId keeps its previous value.
			_vesselId = _startParameter.MenuItem.Identifier;
		}
		// The previous token is released before a new one is made. The status filter must exist
		// before base.Refresh, because GetItems reads the checked statuses from it.
		// InitialiseSideFilter must also run before base.Refresh, because GetItems reads the side
		// filter's dates.
		ReleaseCurrentCancelationToken();
		CancellationToken token = CreateCurrentCancelationToken();
		await Task.WhenAll(SetStatusFiltersAsync(token), GetCurrentUserAsync(token));
		InitialiseSideFilter();
		base.Refresh(_startParameter);
	}

	/// <summary>
	/// async void override; the rights are fetched with the current token, and a cancellation
	/// leaves the empty list, so only CanEdit's role check can still enable a command.
	/// </summary>
	protected override async void OnSelectedItemChanged()
	{
		if (this.SelectedItem != null)
		{
			// Cleared before the await, so commands do not act on the previous item's rights while
			// the new ones load.
			_availableActionRights = new List<string>();
			AddIsBusy();
			try
			{
				_availableActionRights = await base.VMService.DataService.VesselSEEMPService.GetSEEMPControlRights(this.SelectedItem.SphId, GetCurrentCancellationToken());
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			SetUrl();
		}
		// Runs for a null selection too, so every command is re-evaluated and disabled when
		// nothing is selected.
		RaiseCommandChanges();
		base.OnSelectedItemChanged();
	}

	/// <summary>
	/// Publishes a page source so the view can be reopened on this SEEMP. The dictionary keys
	/// ActivityId, FromDate, ToDate and IsStatusAllFilter share their names with the
	/// start-parameter properties read by GetItems, InitialiseSideFilter and SetStatusFiltersAsync.
	/// </summary>
	private void SetUrl()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("ActivityId", this.SelectedItem.SphId);
		dictionary.Add("VesselId", this.SelectedItem.VesId);
		dictionary.Add("FromDate", this.SelectedItem.FromDate);
		dictionary.Add("ToDate", this.SelectedItem.ToDate);
		dictionary.Add("IsStatusAllFilter", "True");
		base.SetURL(new PageSourceParameters
		{
			PageTags = ContextDataHelper.GenerateSourceTags(new
			{
				SeempId = this.SelectedItem.VesId,
				ModuleId = this.SelectedItem.SphId
			}),
			NavigationDetails = new PageSourceNavigationDetails
			{
				ModuleName = "EnvironmentalManagement",
				ViewName = "SEEMPStartView",
				Param = dictionary
			}
		});
	}

	/// <summary>
	/// Called by the base class once per page. It returns an empty result unless there is a vessel
	/// and a start parameter with a MenuItem.
	/// </summary>
	protected override async Task<ScrollResult<List<SeempHeaderResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
	{
		if (!string.IsNullOrWhiteSpace(_vesselId) && _startParameter != null && _startParameter.MenuItem != null)
		{
			SeempHeaderRequest serviceRequest = new SeempHeaderRequest
			{
				VesId = _vesselId,
				StatusIds = GetSelectedStatusIds()
			};
			if (SideFilter != null)
			{
				// The date range is widened to whole days: the from-date is cut to midnight and
				// the to-date is moved to 23:59:59. For example, a to-date picked at 09:30 becomes
				// 23:59:59 of that same day.
				serviceRequest.FromDate = new DateTime(SideFilter.FromDate.Year, SideFilter.FromDate.Month, SideFilter.FromDate.Day);
				serviceRequest.ToDate = new DateTime(SideFilter.ToDate.Year, SideFilter.ToDate.Month, SideFilter.ToDate.Day, 23, 59, 59);
			}
			// A cancelled request leaves this null, and the method then falls through to an empty
			// result.
			PagedResponse<List<SeempHeaderResponse>> pagedResponse = null;
			try
			{
				pagedResponse = await base.VMService.DataService.VesselSEEMPService.GetSeempHeaderPreviewsPaged(new CorePagedRequest<SeempHeaderRequest>(request, serviceRequest), token);
			}
			catch (OperationCanceledException)
			{
			}
			if (pagedResponse != null && pagedResponse.Result != null && pagedResponse.Result.Any())
			{
				List<SeempHeaderResponseViewModel> data = (from obj in pagedResponse.Result
					select new SeempHeaderResponseViewModel(obj, base.NavigationContext)).ToList();
				// Selection is only decided when the last page arrives. With three pages, pages 1
				// and 2 return data without touching SelectedItem. If earlier pages are already in
				// Items, the search runs there; otherwise it runs in this page's data.
				if (pagedResponse.TotalPages == pagedResponse.PageNumber && data != null)
				{
					// A requested ActivityId is honoured once and then cleared; if it is not
					// found, the first item is selected instead. _sphId keeps the match so
					// OnRefreshCompleted can select it again.
					if (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.ActivityId))
					{
						this.SelectedItem = ((base.Items != null && base.Items.Any()) ? base.Items.FirstOrDefault((SeempHeaderResponseViewModel entity) => entity.SphId == _startParameter.ActivityId) : data.FirstOrDefault((SeempHeaderResponseViewModel entity) => entity.SphId == _startParameter.ActivityId));
						_sphId = ((this.SelectedItem != null) ? this.SelectedItem.SphId : null);
						if (this.SelectedItem == null)
						{
							this.SelectedItem = ((base.Items != null && base.Items.Any()) ? base.Items.FirstOrDefault() : data.FirstOrDefault());
						}
						_startParameter.ActivityId = null;
					}
					else
					{
						this.SelectedItem = ((base.Items != null && base.Items.Any()) ? base.Items.FirstOrDefault() : data.FirstOrDefault());
					}
				}
				return new ScrollResult<List<SeempHeaderResponseViewModel>>(data, pagedResponse.TotalPages, pagedResponse.TotalRecords, pagedResponse.PageSize, pagedResponse.PageNumber);
			}
		}
		return ScrollResult<List<SeempHeaderResponseViewModel>>.EmptyResult();
	}

	/// <summary>
	/// Handler for the "SEEMPOpenVoyageDetailsDialog" message; it forwards the parameter unchanged
	/// to the voyage navigation view.
	/// </summary>
	private void OpenVoyageDetailsDialog(SeempNavParameter parameter)
	{
		base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToGetVoyageNavigationView(base.NavigationContext, parameter);
	}

	/// <summary>
	/// Runs after each base refresh. It selects the _sphId row if that row is still listed,
	/// otherwise the first row, and then clears _sphId so the choice applies once. An empty list
	/// leaves the selection untouched.
	/// </summary>
	private void OnRefreshCompleted()
	{
		if (Enumerable.Any(this) && !string.IsNullOrWhiteSpace(_sphId))
		{
			SeempHeaderResponseViewModel seempHeaderResponseViewModel = Enumerable.FirstOrDefault(this, (SeempHeaderResponseViewModel obj) => obj.SphId == _sphId);
			this.SelectedItem = ((seempHeaderResponseViewModel != null) ? seempHeaderResponseViewModel : Enumerable.FirstOrDefault(this));
			_sphId = null;
		}
		else if (Enumerable.Any(this))
		{
			this.SelectedItem = Enumerable.FirstOrDefault(this);
		}
	}

	private async Task GetCurrentUserAsync(CancellationToken token)
	{
		// Reset before the load, so CanEdit's role path returns false until a user arrives, and
		// stays false if the load is cancelled.
		_loginUserDetail = null;
		AddIsBusy();
		try
		{
			_loginUserDetail = await base.VMService.UserSessionData.GetCurrentUser();
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			RemoveIsBusy();
		}
	}

	/// <summary>
	/// Needs a vessel and the permission of the given security key, which is passed through as it
	/// stands.
	/// </summary>
	private bool CanAddSEEMP()
	{
		if (!string.IsNullOrWhiteSpace(_vesselId))
		{
			return base.VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "4E64E0BC-242B-4489-9F87-7CA352E34CCF").Permission;
		}
		return false;
	}

	/// <summary>
	/// Handler for the "RefreshSeempDetailsById" message. If the id is already listed, only that
	/// header is fetched and patched; otherwise the whole view is refreshed. _sphId is stored first
	/// so a full refresh reselects it.
	/// </summary>
	private void OnRefreshSeempDetailsById(string sphId)
	{
		_sphId = sphId;
		if (!string.IsNullOrWhiteSpace(sphId) && Enumerable.FirstOrDefault(this, (SeempHeaderResponseViewModel obj) => obj.SphId == sphId) != null)
		{
			// Patching cancels whatever load held the current token, since a new token replaces
			// it.
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();
			Task task = RefreshUpdatedSeempDetailsAsync(sphId, token, delegate(SeempHeaderResponse response)
			{
				// The updated status is still among the checked filters, so a new view model
				// replaces the old one at the same index and list order is kept. VesId is set from
				// _vesselId after construction, so it overrides whatever the constructor set.
				if (response != null && GetSelectedStatusIds().Contains(response.SalIdStatus))
				{
					SeempHeaderResponseViewModel seempHeaderResponseViewModel = Enumerable.FirstOrDefault(this, (SeempHeaderResponseViewModel obj) => obj.SphId == sphId);
					if (seempHeaderResponseViewModel != null)
					{
						int index = IndexOf(seempHeaderResponseViewModel);
						if (index != -1)
						{
							Remove(seempHeaderResponseViewModel);
							SeempHeaderResponseViewModel seempHeaderResponseViewModel2 = new SeempHeaderResponseViewModel(response, base.NavigationContext)
							{
								VesId = _vesselId
							};
							Insert(index, seempHeaderResponseViewModel2);
							this.SelectedItem = seempHeaderResponseViewModel2;
						}
						ClearIsDirty();
					}
				}
				else if (response != null)
				{
					SeempHeaderResponseViewModel seempHeaderResponseViewModel3 = Enumerable.FirstOrDefault(this, (SeempHeaderResponseViewModel obj) => obj.SphId == sphId);
					if (seempHeaderResponseViewModel3 != null)
					{
						Remove(seempHeaderResponseViewModel3);
						this.SelectedItem = ((base.Items != null && base.Items.Any()) ? Enumerable.FirstOrDefault(this) : null);
						ClearIsDirty();
						base.Refresh();
					}
				}
			});
		}
		else
		{
			Refresh();
		}
	}

	/// <summary>
	/// Always invokes the callback, passing null when the fetch is cancelled, so callers must treat
	/// null as "leave the list alone".
	/// </summary>
	private async Task RefreshUpdatedSeempDetailsAsync(string sphId, CancellationToken token, Action<SeempHeaderResponse> onCompleted)
	{
		SeempHeaderResponse response = null;
		AddIsBusy();
		try
		{
			response = await base.VMService.DataService.VesselSEEMPService.GetSeempHeaderById(sphId, token);
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			RemoveIsBusy();
		}
		if (onCompleted != null)
		{
			onCompleted(response);
		}
	}

	/// <summary>
	/// Collects the SalId of every checked status checkbox under the "Status" entry; returns an
	/// empty list while the filters are not built. The label must match the one given in
	/// SetStatusFiltersAsync. The cast assumes that entry holds only the SeempAttributeLookup
	/// checkboxes added there.
	/// </summary>
	private List<string> GetSelectedStatusIds()
	{
		List<string> selectedStatusIds = new List<string>();
		if (_statusFilters != null && _statusFilters.Items.Any())
		{
			MenuItem menuItem = _statusFilters.Items.FirstOrDefault((MenuItem obj) => obj.Label == "Status");
			if (menuItem != null && menuItem.Items.Any())
			{
				List<SeempAttributeLookup> seempAttributeLookups = menuItem.Items.Where((MenuItem obj) => obj.IsChecked).Select((MenuItem obj) => (MenuItemCheckbox<SeempAttributeLookup>)obj).Select((MenuItemCheckbox<SeempAttributeLookup> obj) => obj.Entity).ToList();
				foreach (SeempAttributeLookup item in seempAttributeLookups)
				{
					selectedStatusIds.Add(item.SalId);
				}
			}
		}
		return selectedStatusIds;
	}

	/// <summary>
	/// The first call creates the side filter; default(DateTime) in the start parameter means "not
	/// set". For example, with no dates passed, the range is from a year before now to today.
	/// </summary>
	private void InitialiseSideFilter()
	{
		if (SideFilter == null)
		{
			SideFilter = new SideFilterViewModel(base.NavigationContext)
			{
				IsDateFilterSet = true,
				ToDate = ((_startParameter != null && _startParameter.ToDate != default(DateTime)) ? _startParameter.ToDate : DateTime.Today),
				FromDate = ((_startParameter == null || !(_startParameter.FromDate != default(DateTime))) ? DateTime.Now.AddYears(-1) : _startParameter.FromDate)
			};
			// The handler is attached only when the filter is created, so repeated refreshes do
			// not stack handlers.
			SideFilter.ApplyFilterAction += delegate
			{
				OnApplyFilterAction();
			};
		}
		else if (SideFilter != null && _startParameter != null && _startParameter.FromDate != default(DateTime) && _startParameter.ToDate != default(DateTime))
		{
			SideFilter.FromDate = _startParameter.FromDate;
			SideFilter.ToDate = _startParameter.ToDate;
			OnApplyFilterAction();
		}
	}

	/// <summary>
	/// Acts only when the filter's selected menu item is vessel-typed. There are two paths: a
	/// vessel picked in the Vessels picker, or a changed SelectedMenuItem. Both update
	/// _startParameter.MenuItem, _vesselId, IsVesselSelected and VesselName, then refresh.
	/// </summary>
	private void OnApplyFilterAction()
	{
		if (SideFilter != null && SideFilter.SelectedMenuItem != null && SideFilter.SelectedMenuItem.UserMenuItemType.Equals(UserMenuItemType.VesselId))
		{
			// Ensures there is a menu item to overwrite, and to read DisplayText from, further
			// down.
			if (_startParameter == null)
			{
				_startParameter = new EnvironmentalManagementParameter();
				_startParameter.MenuItem = new UserMenuItem();
			}
			// The picker path applies only when its entry is not a company, accounting group,
			// accounting pool or branch entry.
			if (SideFilter.Vessels != null && SideFilter.Vessels.SelectedItem != null && SideFilter.Vessels.SelectedItem.Entity != null && !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.CompanyId) && !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.AccountingGroup) && !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.AccountingPool) && !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Branch))
			{
				SideFilter.IsVesselsOpen = false;
				// A vessel-lookup selection wins. It builds a VesselId item whose display text is
				// the vessel name and accounting company id joined by " - ".
				if (SideFilter.VesselLookup.SelectedItem != null)
				{
					_startParameter.MenuItem = new UserMenuItem
					{
						DisplayText = SideFilter.VesselLookup.SelectedItem.Entity.VesselName + " - " + SideFilter.VesselLookup.SelectedItem.Entity.AccountingCompanyId,
						Identifier = SideFilter.VesselLookup.SelectedItem.Entity.VesselId,
						UserMenuItemType = UserMenuItemType.VesselId
					};
					IsVesselSelected = true;
					_vesselId = SideFilter.VesselLookup.SelectedItem.Entity.VesselId;
				}
				else
				{
					// Otherwise the picker entry itself is used, if it has an identifier. A blank
					// identifier only clears IsVesselSelected and keeps the previous _vesselId.
					if (!string.IsNullOrWhiteSpace(SideFilter.Vessels.SelectedItem.Entity.Identifier))
					{
						_startParameter.MenuItem = SideFilter.Vessels.SelectedItem.Entity;
						_vesselId = _startParameter.MenuItem.Identifier;
						IsVesselSelected = true;
					}
					else
					{
						IsVesselSelected = false;
					}
				}
				VesselName = _startParameter.MenuItem.DisplayText;
				Refresh();
			}
			else if (SideFilter.SelectedMenuItem != null)
			{
				SideFilter.IsVesselsOpen = false;
				// This path does nothing when the selected item already names the current vessel.
				if (SideFilter.SelectedMenuItem.Identifier != _vesselId)
				{
					if (!string.IsNullOrWhiteSpace(SideFilter.SelectedMenuItem.Identifier))
					{
						_startParameter.MenuItem = SideFilter.SelectedMenuItem;
						_vesselId = _startParameter.MenuItem.Identifier;
						IsVesselSelected = true;
					}
					else
					{
						IsVesselSelected = false;
					}
					VesselName = _startParameter.MenuItem.DisplayText;
					Refresh();
				}
			}
			// A changed date range alone is also enough to reload.
			if (SideFilter != null && SideFilter.IsDateRangeChanged)
			{
				Refresh();
			}
			RaiseCommandChanges();
		}
	}

	private List<SeempStatus> GetSelectedStatus()
	{
		if (_statusFilters != null && _statusFilters.Items.Any())
		{
			MenuItem menuItem = _statusFilters.Items.FirstOrDefault((MenuItem obj) => obj.Label == "Status");
			if (menuItem != null && menuItem.Items.Any())
			{
				return menuItem.Items.Where((MenuItem obj) => obj.IsChecked).Select((MenuItem obj) => (MenuItemCheckbox<SeempStatus>)obj).Select((MenuItemCheckbox<SeempStatus> obj) => obj.Entity)
					.ToList();
			}
		}
		return new List<SeempStatus>();
	}

	/// <summary>
	/// Rebuilds the whole "Other Filters" group on every Refresh and assigns StatusFilters only at
	/// the end, so the view never sees a half-built group.
	/// </summary>
	private async Task SetStatusFiltersAsync(CancellationToken token)
	{
		MenuItemGroup otherFilters = new MenuItemGroup("Other Filters");
		await SetStatusCodeListAsync(token);
		if (StatusCodeList != null)
		{
			_statusList = new MenuItemMultiSelection("Status", OnStatusFilterChanged, CreateAllStatus())
			{
				DisplaySize = DisplaySize.Medium,
				Icon = "FilterGeometry"
			};
		}
		// If the status lookup failed, _statusList is not rebuilt here. The group may then hold a
		// list from an earlier refresh, or no status list at all.
		if (StatusCodeList != null)
		{
			// Every status starts checked, and each is added once, because _statusList was rebuilt
			// just above.
			foreach (SeempAttributeLookup item in StatusCodeList)
			{
				_statusList.Items.Add(new MenuItemCheckbox<SeempAttributeLookup>(item.SalDescription, null, OnStatusItemCheckChanged)
				{
					Entity = item,
					IsChecked = true
				});
			}
		}
		if (_statusList != null)
		{
			otherFilters.Items.Add(_statusList);
		}
		// When the start parameter asks for all statuses and the group holds an unchecked entry,
		// the "All" entry is checked. Its handler then re-checks every status in its list.
		if (_startParameter != null && _startParameter.IsStatusAllFilter == true && _statusList != null && _statusList.MultiSelectItems != null)
		{
			if (otherFilters != null && otherFilters.Items.Any() && otherFilters.Items.Count() != otherFilters.Items.Count((MenuItem x) => x.IsChecked))
			{
				MenuItem menuItem = _statusList.MultiSelectItems.FirstOrDefault();
				if (menuItem != null)
				{
					menuItem.Check();
				}
			}
		}
		StatusFilters = otherFilters;
	}

	/// <summary>
	/// "All" covers every loaded status and starts checked. It needs StatusCodeList to be non-null,
	/// which holds because it is only called from the non-null branch.
	/// </summary>
	private MenuItemCheckbox CreateAllStatus()
	{
		MenuItemCheckbox menuItemCheckbox = CreateTypeMultiCheckBoxItemStatusFilter("All", StatusCodeList.ToArray());
		menuItemCheckbox.Check();
		return menuItemCheckbox;
	}

	/// <summary>
	/// Checking the entry unchecks the other multi-select entries, then checks exactly the statuses
	/// in its list. For example, an entry holding A and B, with A, B and C shown, leaves A and B
	/// checked and C unchecked. Unchecking it clears every status.
	/// </summary>
	private MenuItemCheckbox CreateTypeMultiCheckBoxItemStatusFilter(string name, params SeempAttributeLookup[] statuses)
	{
		MenuItemCheckbox<List<SeempAttributeLookup>> menuItemCheckbox = new MenuItemCheckbox<List<SeempAttributeLookup>>(name, null, delegate(MenuItem menuItem, bool isChecked)
		{
			List<MenuItemCheckbox<SeempAttributeLookup>> list = Enumerable.ToList(Enumerable.OfType<MenuItemCheckbox<SeempAttributeLookup>>(_statusList.Items));
			List<MenuItem> otherItems = _statusList.MultiSelectItems.Where((MenuItem x) => !object.Equals(x, menuItem)).ToList();
			List<SeempAttributeLookup> selectedStatuses = ((MenuItemCheckbox<List<SeempAttributeLookup>>)menuItem).Entity;
			if (isChecked)
			{
				foreach (MenuItem otherItem in otherItems)
				{
					otherItem.UnCheck();
				}
				foreach (MenuItemCheckbox<SeempAttributeLookup> statusItem in list)
				{
					// Contains finds matches because both the entry's list and the checkboxes take
					// their lookups from the same StatusCodeList instance.
					if (selectedStatuses.Contains(statusItem.Entity))
					{
						statusItem.Check();
					}
					else
					{
						statusItem.UnCheck();
					}
				}
			}
			else
			{
				foreach (MenuItemCheckbox<SeempAttributeLookup> statusItem in list)
				{
					statusItem.UnCheck();
				}
			}
		})
		{
			Entity = statuses.ToList()
		};
		return menuItemCheckbox;
	}

	/// <summary>
	/// Requests only the Status lookup code. A cancelled or null response leaves StatusCodeList as
	/// it was.
	/// </summary>
	private async Task SetStatusCodeListAsync(CancellationToken token)
	{
		List<SeempAttributeLookup> response = null;
		List<SeempAttrbuteLookupCode> lookupCodeList = new List<SeempAttrbuteLookupCode> { SeempAttrbuteLookupCode.Status };
		AddIsBusy();
		try
		{
			response = await base.VMService.DataService.VesselSEEMPService.GetSeempAttributeLookup(lookupCodeList, GetCurrentCancellationToken());
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			RemoveIsBusy();
		}
		if (response != null)
		{
			StatusCodeList = new SpecialisedObservableCollection<SeempAttributeLookup>(base.NavigationContext, response);
		}
	}

	private Action<MenuItem, bool> GetCheckUncheckAction(string label, MenuItemMultiSelection multiSelction)
	{
		return delegate(MenuItem item, bool b)
		{
			if (multiSelction != null)
			{
				if (b)
				{
					if (Enumerable.All(multiSelction.Items, (MenuItem x) => x.IsChecked))
					{
						MenuItem menuItem = Enumerable.FirstOrDefault(multiSelction.MultiSelectItems, (MenuItem obj) => obj.Label == label);
						if (menuItem != null)
						{
							menuItem.Check();
						}
					}
				}
				else if (Enumerable.Any(multiSelction.Items, (MenuItem x) => !x.IsChecked))
				{
					MenuItem menuItem2 = Enumerable.FirstOrDefault(multiSelction.MultiSelectItems, (MenuItem obj) => obj.Label == label);
					if (menuItem2 != null)
					{
						menuItem2.UnCheck();
					}
				}
			}
			else
			{
				multiSelction.UnSelectMulti();
			}
		};
	}

	private void RefreshDetails()
	{
		if (SideFilter != null && SideFilter.SelectedMenuItem != null)
		{
			VesselId = SideFilter.SelectedMenuItem.Identifier;
			if (SideFilter != null && SideFilter.Vessels != null && SideFilter.Vessels.SelectedItem != null && SideFilter.Vessels.SelectedItem.Entity != null)
			{
				SideFilter.IsVesselsOpen = false;
				if (SideFilter.VesselLookup.SelectedItem != null)
				{
					_vesselId = SideFilter.VesselLookup.SelectedItem.Entity.VesselId;
				}
			}
			Refresh();
		}
		else if (SideFilter != null && _vesselId != null)
		{
			Refresh();
		}
	}

	/// <summary>
	/// Call after anything that CanExecute reads changes: the selection, the rights, the vessel or
	/// the user.
	/// </summary>
	private void RaiseCommandChanges()
	{
		if (_addCommand != null)
		{
			_addCommand.RaiseCanExecuteChanged();
		}
		if (_closeCommand != null)
		{
			_closeCommand.RaiseCanExecuteChanged();
		}
		if (_editCommand != null)
		{
			_editCommand.RaiseCanExecuteChanged();
		}
		if (_deleteCommand != null)
		{
			_deleteCommand.RaiseCanExecuteChanged();
		}
		if (_rejectCommand != null)
		{
			_rejectCommand.RaiseCanExecuteChanged();
		}
		if (_reopenCommand != null)
		{
			_reopenCommand.RaiseCanExecuteChanged();
		}
		if (_submitForApprovalCommand != null)
		{
			_submitForApprovalCommand.RaiseCanExecuteChanged();
		}
		if (_vesselParameterCommand != null)
		{
			_vesselParameterCommand.RaiseCanExecuteChanged();
		}
		if (_vesselDocumentCommand != null)
		{
			_vesselDocumentCommand.RaiseCanExecuteChanged();
		}
		if (_printSeempReportCommand != null)
		{
			_printSeempReportCommand.RaiseCanExecuteChanged();
		}
		if (_navigateSeempPlanningCommand != null)
		{
			_navigateSeempPlanningCommand.RaiseCanExecuteChanged();
		}
	}

	private void CreateAddItems()
	{
		// Each menu item reads its command property, which creates the command on first access.
		_addItems = new MenuItemGroup("Add");
		_addItems.Items.Add(new MenuItem("SEEMP", "SEEMP", "PlusGeometry", AddCommand)
		{
			DisplaySize = DisplaySize.Medium
		});
	}

	private void CreateOtherActions()
	{
		_otherActions = new MenuItemGroup("Other Actions");
		_otherActions.Items.Add(new MenuItem("Vessel Parameter", "Vessel Parameter", "SEEMPVesselParameterGeometry", VesselParameterCommand)
		{
			DisplaySize = DisplaySize.Medium
		});
		_otherActions.Items.Add(new MenuItem("Vessel Document", "Vessel Document", "VesselGeometry", VesselDocumentCommand)
		{
			DisplaySize = DisplaySize.Medium
		});
	}

	private MenuItem CreateReportGroup()
	{
		MenuItem reportGroup = new MenuItem();
		reportGroup.Items.Add(new MenuItem("SEEMP", "SEEMP", "PrintGeometry", PrintSeempReportCommand)
		{
			DisplaySize = DisplaySize.Medium
		});
		return reportGroup;
	}

	private void CreateManageItems()
	{
		_manageItems = new MenuItemGroup("Manage");
		_manageItems.Items.Add(new MenuItem("Edit", "Edit SEEMP", "EditGeometry", EditCommand)
		{
			DisplaySize = DisplaySize.Medium
		});
		_manageItems.Items.Add(new MenuItem("Send to Office", "Send to Office", "SubmitForApprovalJobGeometry", SubmitForApprovalCommand)
		{
			DisplaySize = DisplaySize.Medium
		});
		_manageItems.Items.Add(new MenuItem("Close", "Close", "CloseJobGeometry", CloseCommand)
		{
			DisplaySize = DisplaySize.Medium
		});
		_manageItems.Items.Add(new MenuItem("Re-open", "Re-open", "ReopenJobGeometry", ReopenCommand)
		{
			DisplaySize = DisplaySize.Medium
		});
		_manageItems.Items.Add(new MenuItem("Reject", "Reject", "RejectJobGeometry", RejectCommand)
		{
			DisplaySize = DisplaySize.Medium
		});
		_manageItems.Items.Add(new MenuItem("Delete", "Delete", "DeleteGeometry", DeleteCommand)
		{
			DisplaySize = DisplaySize.Medium
		});
	}

	private bool CanVesselParameterSetup()
	{
		// Needs a vessel and the permission of the given security key.
		if (!string.IsNullOrWhiteSpace(_vesselId))
		{
			return base.VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "9ACB0867-A123-4597-AF34-80831900E7BB").Permission;
		}
		return false;
	}

	private void VesselParameterSetup()
	{
		if (!string.IsNullOrWhiteSpace(_vesselId))
		{
			base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSEEMPVesselParameterView(base.NavigationContext, _vesselId, true);
		}
	}

	/// <summary>
	/// Needs only a vessel. Adding and deleting attachments is gated separately through
	/// CanAddDeleteAttachmentDialog.
	/// </summary>
	private bool CanVesselDocumentSetup()
	{
		return !string.IsNullOrWhiteSpace(_vesselId);
	}

	private void VesselDocumentSetup()
	{
		// The dialog is parented to this view's ID and sourced on the current vessel.
		ViewDocumentsParameters viewDocumentsParameters = new ViewDocumentsParameters(base.NavigationContext)
		{
			AttachmentsParameters = GetAttachmentParameters(),
			ParentId = base.ID,
			SourceId = _vesselId,
			HasDeleteButton = true
		};
		base.VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(base.NavigationContext, viewDocumentsParameters);
	}

	/// <summary>
	/// Ignores its argument and checks the given security key with no module name.
	/// </summary>
	private bool CanAddDeleteAttachmentDialog(object parameter)
	{
		return base.VMService.ModuleService.GetSecurityKey(null, "D30139FF-4C1D-4A06-BBF8-29F113C08B15").Permission;
	}

	/// <summary>
	/// Limits the dialog to the Policy, Report and Procedure categories, by their key values, and
	/// ties it to the vessel both as VesselId and as SourceId.
	/// </summary>
	private AttachmentParameters GetAttachmentParameters()
	{
		List<string> dctIds = new List<string>
		{
			EnumsHelper.GetKeyValue(DocumentCategoryType.Policy),
			EnumsHelper.GetKeyValue(DocumentCategoryType.Report),
			EnumsHelper.GetKeyValue(DocumentCategoryType.Procedure)
		};
		return new AttachmentParameters
		{
			IsFinalSave = false,
			DocumentSubModule = SubModule.Procedures,
			Category = DocumentCategory.EnvironmentDocuments,
			VesselId = _vesselId,
			SourceId = _vesselId,
			DctIds = dctIds,
			SearchTag = DocumentTypeSearchTag.VesselDocuments,
			EtxId = "GLAS00000078",
			CanAddFunc = CanAddDeleteAttachmentDialog,
			CanDeleteFunc = CanAddDeleteAttachmentDialog
		};
	}

	/// <summary>
	/// Three gates in turn: the status is set and is neither Closed nor Rejected; the originator
	/// and status fit the current view; and the security key grants permission.
	/// </summary>
	private bool CanDelete()
	{
		bool canDelete = this.SelectedItem != null && this.SelectedItem.SeempStatus.HasValue && this.SelectedItem.SeempStatus != SeempStatus.Closed && this.SelectedItem.SeempStatus != SeempStatus.Rejected;
		if (canDelete)
		{
			// In the vessel view, only "V" items that are UpcomingOrOngoingVoyage or
			// CreatedAndRejectedByOffice qualify. Elsewhere, "V" items qualify only when
			// SentToOfficeOrCompletetalteFen, and "O" items in any of the three statuses. For
			// example, a "V" UpcomingOrOngoingVoyage item outside the vessel view cannot be
			// deleted.
			canDelete = (base.IsVesselView ? (this.SelectedItem.Originator == "V" && (this.SelectedItem.SeempStatus == SeempStatus.UpcomingOrOngoingVoyage || this.SelectedItem.SeempStatus == SeempStatus.CreatedAndRejectedByOffice)) : ((this.SelectedItem.Originator == "V" && this.SelectedItem.SeempStatus == SeempStatus.SentToOfficeOrCompletetalteFen) || (this.SelectedItem.Originator == "O" && (this.SelectedItem.SeempStatus == SeempStatus.UpcomingOrOngoingVoyage || this.SelectedItem.SeempStatus == SeempStatus.CreatedAndRejectedByOffice || this.SelectedItem.SeempStatus == SeempStatus.SentToOfficeOrCompletetalteFen))));
		}
		if (canDelete)
		{
			return base.VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "843B7255-DD0F-47F8-BAF6-FA7AA96FFABD").Permission;
		}
		return false;
	}

	private void Delete()
	{
		// Only an explicit true proceeds; a null answer counts as no.
		base.VMService.DialogService.Confirm("Do you really want to delete the selected SEEMP?", delegate(bool? confirmed)
		{
			if (confirmed.HasValue && confirmed.Value)
			{
				Task task = DeleteSEEMP();
			}
		});
	}

	/// <summary>
	/// Sends the status change, then re-fetches the selected header and patches or removes its row,
	/// much as OnRefreshSeempDetailsById does.
	/// </summary>
	private async Task UpdateSeempStatusSync(SeempStatusRequest request, CancellationToken token)
	{
		AddIsBusy();
		UpdateResponse<SeempStatusRequest> result = null;
		try
		{
			result = await base.VMService.DataService.VesselSEEMPService.UpdateSeempStatus(request, true, token);
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			RemoveIsBusy();
		}
		if (result != null && result.Result != null)
		{
			// Only Closed and SentToOfficeOrCompletetalteFen results show a success message; any
			// other status is applied silently.
			if (result.Result.Status == SeempStatus.Closed)
			{
				base.VMService.DialogService.AlertOnUI(MessageType.Information, "SEEMP closed successfully.");
			}
			else if (result.Result.Status == SeempStatus.SentToOfficeOrCompletetalteFen)
			{
				base.VMService.DialogService.AlertOnUI(MessageType.Information, "SEEMP sent to office successfully.");
			}
			// The row is found by the selection's SphId at callback time. A row now filtered out
			// is removed without reselecting or reloading.
			Task task = RefreshUpdatedSeempDetailsAsync(this.SelectedItem.SphId, token, delegate(SeempHeaderResponse response)
			{
				if (response != null && GetSelectedStatusIds().Contains(response.SalIdStatus))
				{
					SeempHeaderResponseViewModel seempHeaderResponseViewModel = Enumerable.FirstOrDefault(this, (SeempHeaderResponseViewModel obj) => obj.SphId == this.SelectedItem.SphId);
					if (seempHeaderResponseViewModel != null)
					{
						int index = IndexOf(seempHeaderResponseViewModel);
						if (index != -1)
						{
							Remove(seempHeaderResponseViewModel);
							SeempHeaderResponseViewModel seempHeaderResponseViewModel2 = new SeempHeaderResponseViewModel(response, base.NavigationContext)
							{
								VesId = _vesselId
							};
							Insert(index, seempHeaderResponseViewModel2);
							this.SelectedItem = seempHeaderResponseViewModel2;
						}
						ClearIsDirty();
					}
				}
				else if (response != null)
				{
					SeempHeaderResponseViewModel seempHeaderResponseViewModel3 = Enumerable.FirstOrDefault(this, (SeempHeaderResponseViewModel obj) => obj.SphId == this.SelectedItem.SphId);
					if (seempHeaderResponseViewModel3 != null)
					{
						Remove(seempHeaderResponseViewModel3);
					}
				}
			});
		}
	}

	/// <summary>
	/// Deletes the item that is selected when the call starts. Success means RecordsAffected above
	/// zero, which is followed by a full Refresh; zero rows or a cancellation gives no message.
	/// </summary>
	private async Task DeleteSEEMP()
	{
		AddIsBusy();
		ReleaseCurrentCancelationToken();
		CancellationToken token = CreateCurrentCancelationToken();
		UpdateResponse<bool> result = null;
		try
		{
			result = await base.VMService.DataService.VesselSEEMPService.DeleteSeemp(this.SelectedItem.SphId, token);
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			RemoveIsBusy();
		}
		if (result != null && result.RecordsAffected > 0)
		{
			base.VMService.DialogService.AlertOnUI(MessageType.Information, "SEEMP deleted successfully.");
			Refresh();
		}
	}

	private bool CanReject()
	{
		// Needs a SentToOfficeOrCompletetalteFen item and rights that include the key value of
		// SeempStatus.Closed.
		if (this.SelectedItem != null && this.SelectedItem.SeempStatus == SeempStatus.SentToOfficeOrCompletetalteFen && _availableActionRights != null)
		{
			return _availableActionRights.Any((string x) => x == EnumsHelper.GetKeyValue(SeempStatus.Closed));
		}
		return false;
	}

	/// <summary>
	/// Opens the reopen/reject view with Rejected as the target status; no status is changed here.
	/// </summary>
	private void Reject()
	{
		SeempNavParameter parameter = new SeempNavParameter
		{
			SphId = this.SelectedItem.SphId,
			Status = SeempStatus.Rejected,
			CanEditView = true
		};
		base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToReopenRejectSEEMPNavigationView(base.NavigationContext, parameter);
	}

	private bool CanReopen()
	{
		// Same condition as CanReject.
		if (this.SelectedItem != null && this.SelectedItem.SeempStatus == SeempStatus.SentToOfficeOrCompletetalteFen && _availableActionRights != null)
		{
			return _availableActionRights.Any((string x) => x == EnumsHelper.GetKeyValue(SeempStatus.Closed));
		}
		return false;
	}

	/// <summary>
	/// Opens the same view as Reject, with CreatedOrReopenedByFleet as the target status.
	/// </summary>
	private void Reopen()
	{
		SeempNavParameter parameter = new SeempNavParameter
		{
			SphId = this.SelectedItem.SphId,
			Status = SeempStatus.CreatedOrReopenedByFleet,
			CanEditView = true
		};
		base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToReopenRejectSEEMPNavigationView(base.NavigationContext, parameter);
	}

	private bool CanClose()
	{
		// Allowed for SentToOfficeOrCompletetalteFen or CreatedAndRejectedByOffice items whose
		// rights include the Closed key.
		if (this.SelectedItem != null && (this.SelectedItem.SeempStatus == SeempStatus.SentToOfficeOrCompletetalteFen || this.SelectedItem.SeempStatus == SeempStatus.CreatedAndRejectedByOffice) && _availableActionRights != null)
		{
			return _availableActionRights.Any((string x) => x == EnumsHelper.GetKeyValue(SeempStatus.Closed));
		}
		return false;
	}

	private void Close()
	{
		// A CreatedAndRejectedByOffice item must first pass the comment check; other items go
		// straight to confirmation.
		if (this.SelectedItem.SeempStatus == SeempStatus.CreatedAndRejectedByOffice)
		{
			Task task = CheckCloseApplicableAsync();
		}
		else
		{
			FinalClose();
		}
	}

	private void FinalClose()
	{
		base.VMService.DialogService.Confirm("Do you really want to close the selected SEEMP?", delegate(bool? confirmed)
		{
			if (confirmed.HasValue && confirmed.Value)
			{
				SeempStatusRequest request = new SeempStatusRequest
				{
					SphId = this.SelectedItem.SphId,
					Status = SeempStatus.Closed
				};
				// A fresh token is made only after confirmation, cancelling any pending load that
				// held the old one.
				ReleaseCurrentCancelationToken();
				CancellationToken token = CreateCurrentCancelationToken();
				Task task = UpdateSeempStatusSync(request, token);
			}
		});
	}

	/// <summary>
	/// Any non-empty rights list enables editing whatever the status. Without rights, editing is
	/// allowed only for the three open statuses, and only when the creator's role equals the user's
	/// primary role; a missing user or role gives false.
	/// </summary>
	private bool CanEdit()
	{
		if (this.SelectedItem != null)
		{
			if (_availableActionRights != null && _availableActionRights.Any())
			{
				return true;
			}
			if (this.SelectedItem.SeempStatus == SeempStatus.UpcomingOrOngoingVoyage || this.SelectedItem.SeempStatus == SeempStatus.CreatedAndRejectedByOffice || this.SelectedItem.SeempStatus == SeempStatus.CreatedOrReopenedByFleet)
			{
				if (_loginUserDetail != null && _loginUserDetail.PrimaryRole != null)
				{
					return this.SelectedItem.CreatorRoleIdentifier == _loginUserDetail.PrimaryRole.RoleId;
				}
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// The parameter copies the item's identity and display fields. UpcomingOrOngoingVoyage items
	/// open the voyage view; every other status opens the add/approve view.
	/// </summary>
	private void Edit()
	{
		SeempNavParameter seempNavParameter = new SeempNavParameter
		{
			VesselId = _vesselId,
			FromDate = this.SelectedItem.FromDate,
			ToDate = this.SelectedItem.ToDate,
			SphId = this.SelectedItem.SphId,
			SeempNumber = this.SelectedItem.SeempNumber,
			StatusCode = this.SelectedItem.StatusShortCode,
			StatusColor = this.SelectedItem.SEEMPStatusColor,
			StatusDescription = this.SelectedItem.StatusDescription,
			Status = this.SelectedItem.SeempStatus,
			CanEditView = true
		};
		if (this.SelectedItem.SeempStatus == SeempStatus.UpcomingOrOngoingVoyage)
		{
			base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToGetVoyageNavigationView(base.NavigationContext, seempNavParameter);
		}
		else
		{
			base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddApproveSEEMPNavigationView(seempNavParameter);
		}
	}

	private bool CanSubmitForApproval()
	{
		// Allowed for CreatedAndRejectedByOffice or CreatedOrReopenedByFleet items whose rights
		// include the SentToOfficeOrCompletetalteFen key.
		if (this.SelectedItem != null && (this.SelectedItem.SeempStatus == SeempStatus.CreatedAndRejectedByOffice || this.SelectedItem.SeempStatus == SeempStatus.CreatedOrReopenedByFleet) && _availableActionRights != null)
		{
			return _availableActionRights.Any((string x) => x == EnumsHelper.GetKeyValue(SeempStatus.SentToOfficeOrCompletetalteFen));
		}
		return false;
	}

	private void SubmitForApproval()
	{
		Task task = CheckSendToOfficeApplicableAsync();
	}

	/// <summary>
	/// Closing needs CheckSeempCommentExists to return true. A cancelled check leaves false, so the
	/// missing-comments warning is shown.
	/// </summary>
	private async Task CheckCloseApplicableAsync()
	{
		bool isApplicable = false;
		ReleaseCurrentCancelationToken();
		CancellationToken token = CreateCurrentCancelationToken();
		AddIsBusy();
		try
		{
			isApplicable = await base.VMService.DataService.VesselSEEMPService.CheckSeempCommentExists(this.SelectedItem.SphId, token);
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			RemoveIsBusy();
		}
		if (isApplicable)
		{
			FinalClose();
		}
		else
		{
			base.VMService.DialogService.AlertOnUI(MessageType.Warning, "Comments against some performance parameters are missing.Please,kindly update these comments first.");
		}
	}

	/// <summary>
	/// Same comment gate as closing, followed by a confirmation. The token made here is captured
	/// and reused for the status update.
	/// </summary>
	private async Task CheckSendToOfficeApplicableAsync()
	{
		bool isApplicable = false;
		ReleaseCurrentCancelationToken();
		CancellationToken token = CreateCurrentCancelationToken();
		AddIsBusy();
		try
		{
			isApplicable = await base.VMService.DataService.VesselSEEMPService.CheckSeempCommentExists(this.SelectedItem.SphId, token);
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			RemoveIsBusy();
		}
		if (isApplicable)
		{
			base.VMService.DialogService.Confirm("Please note , you cannot edit SEEMP once send to office. \nSelect Yes for send to office.", delegate(bool? confirmed)
			{
				if (confirmed.HasValue && confirmed.Value)
				{
					SeempStatusRequest request = new SeempStatusRequest
					{
						SphId = this.SelectedItem.SphId,
						Status = SeempStatus.SentToOfficeOrCompletetalteFen
					};
					Task task = UpdateSeempStatusSync(request, token);
				}
			});
		}
		else
		{
			base.VMService.DialogService.AlertOnUI(MessageType.Warning, "Comments against some performance parameters are missing.Please,kindly update these comments first.");
		}
	}

	/// <summary>
	/// Adding a SEEMP requires the vessel setup to be complete. A false or cancelled check shows
	/// the vessel-parameter alert instead of navigating.
	/// </summary>
	private void AddSEEMP()
	{
		ReleaseCurrentCancelationToken();
		CancellationToken token = CreateCurrentCancelationToken();
		Task task = CheckIsVesselSetupCompletedAsync(_vesselId, token, delegate(bool response)
		{
			if (response)
			{
				base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddSEEMPNavigationView(base.NavigationContext, new SeempNavParameter
				{
					VesselId = _vesselId
				});
			}
			else
			{
				base.VMService.DialogService.Alert("Please add compulsory fields in vessel parameters setup");
			}
		});
	}

	/// <summary>
	/// Always invokes the callback; a cancellation passes false.
	/// </summary>
	private async Task CheckIsVesselSetupCompletedAsync(string vesId, CancellationToken token, Action<bool> onCompleted)
	{
		bool response = false;
		AddIsBusy();
		try
		{
			response = await base.VMService.DataService.VesselSEEMPService.IsVesselSetupCompleted(vesId, token);
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			RemoveIsBusy();
		}
		if (onCompleted != null)
		{
			onCompleted(response);
		}
	}

	/// <summary>
	/// A separate "Add" group holding only the planning entry, built lazily through
	/// AddSeempPlanning.
	/// </summary>
	private MenuItemGroup CreateSeempPlanningGroup()
	{
		MenuItemGroup seempPlanningGroup = new MenuItemGroup("Add");
		seempPlanningGroup.Items.Add(new MenuItem("SEEMP Planning", "SEEMP Planning", "PlusGeometry", NavigateSeempPlanningCommand)
		{
			DisplaySize = DisplaySize.Medium
		});
		return seempPlanningGroup;
	}

	private bool CanNavigateSeempPlanning()
	{
		// Needs a vessel and the permission of the given security key.
		if (!string.IsNullOrWhiteSpace(_vesselId))
		{
			return base.VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "EEA1259B-1155-4626-9718-5C036AE934F3").Permission;
		}
		return false;
	}

	private void NavigateSeempPlanning()
	{
		SeempNavParameter parameter = new SeempNavParameter
		{
			VesselId = _vesselId
		};
		base.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSeempPlanningNavigationView(base.NavigationContext, parameter);
	}

	/// <summary>
	/// Creates the indicator once and subscribes to ProgressComplete, so it is released when the
	/// export reports completion.
	/// </summary>
	private void CreateProgess()
	{
		if (Progress == null)
		{
			Progress = new ProgressIndicator();
			Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
		}
	}

	private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
	{
		CleanupProgess();
	}

	private bool CanPrintSeempReport()
	{
		// Needs a selection that carries its Entity, because the report takes its SphId from
		// Entity.
		if (this.SelectedItem != null)
		{
			return SelectedItem.Entity != null;
		}
		return false;
	}

	private void PrintSeempReport()
	{
		Task task = PrintSeempReportAsync();
	}

	/// <summary>
	/// Loads the report definition by its filename key, switches it to document output, fills the
	/// SEEMP and vessel parameters, and exports with progress. A missing definition shows "No
	/// details found".
	/// </summary>
	private async Task PrintSeempReportAsync()
	{
		AddIsBusy();
		ReleaseCurrentCancelationToken();
		CancellationToken token = CreateCurrentCancelationToken();
		try
		{
			ReportLight reportLight = await base.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.RPTSeempReportPreviewSummary), token);
			if (reportLight != null)
			{
				reportLight.ReportFormat = ReportExportTypes.Document;
				foreach (EvraTo.Contracts.DtoClasses.ReportLightTypes.ReportParameter reportParameter in reportLight.ReportParameters)
				{
					// Matching uses Contains, so any parameter whose name includes the marker
					// receives the value.
					if (reportParameter.ParameterName.Contains("@SPH_ID"))
					{
						reportParameter.ValueToSet = new List<object> { SelectedItem.Entity.SphId };
					}
					if (reportParameter.ParameterName.Contains("@sVES_ID"))
					{
						// _vesselId is set by every path that selects a vessel.
						reportParameter.ValueToSet = new List<object> { _vesselId };
					}
				}
				CreateProgess();
				await new VesselReportServices().ExportVesselReport(reportLight, Progress, token);
			}
			else
			{
				base.VMService.DialogService.AlertOnUI(MessageType.Invalid, "No details found");
			}
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			RemoveIsBusy();
			// Runs after every outcome; it unsubscribes before clearing, so a second call, after
			// ProgressComplete has already run, does nothing.
			CleanupProgess();
		}
	}

	private void CleanupProgess()
	{
		if (Progress != null)
		{
			Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
			Progress = null;
		}
	}

	/// <summary>
	/// Undoes the constructor's registrations and hook, then releases the side filter and menu
	/// groups. It then clears the command fields, so a later RaiseCommandChanges touches nothing.
	/// </summary>
	public override void Cleanup()
	{
		Messenger.Default.Unregister<string>(this, "RefreshSeempDetailsById", OnRefreshSeempDetailsById);
		Messenger.Default.Unregister<SeempNavParameter>(this, "SEEMPOpenVoyageDetailsDialog", OpenVoyageDetailsDialog);
		base.OnRefreshComplete = (Action)Delegate.Remove(base.OnRefreshComplete, new Action(OnRefreshCompleted));
		if (SideFilter != null)
		{
			SideFilter.Cleanup();
			SideFilter = null;
		}
		if (ManageItems != null)
		{
			ManageItems.Cleanup();
			ManageItems = null;
		}
		if (AddItems != null)
		{
			AddItems.Cleanup();
			AddItems = null;
		}
		if (OtherActions != null)
		{
			OtherActions.Cleanup();
			OtherActions = null;
		}
		// Uses the backing fields, not the lazy getters, so a group that was never built is not
		// created just to be cleaned up.
		if (_reportsGroup != null)
		{
			_reportsGroup.Cleanup();
			_reportsGroup = null;
		}
		if (_addSeempPlanning != null)
		{
			_addSeempPlanning.Cleanup();
			_addSeempPlanning = null;
		}
		_addCommand = null;
		_closeCommand = null;
		_editCommand = null;
		_deleteCommand = null;
		_submitForApprovalCommand = null;
		_reopenCommand = null;
		_rejectCommand = null;
		_vesselParameterCommand = null;
		_vesselParameterCommand = null;
		_printSeempReportCommand = null;
		_navigateSeempPlanningCommand = null;
		_vesselDocumentCommand = null;
	}

	/// <summary>
	/// Change handler of the Status multi-selection. It calls base.Refresh rather than this
	/// Refresh, so the status list is not rebuilt with every box checked, which would lose the
	/// user's choice.
	/// </summary>
	private void OnStatusFilterChanged(MenuItem item)
	{
		base.Refresh();
	}

	/// <summary>
	/// Checking the last unchecked status checks "All". For example, with A and B checked out of A,
	/// B and C, checking C checks "All". Unchecking any status clears the multi-select entry.
	/// </summary>
	private void OnStatusItemCheckChanged(MenuItem item, bool b)
	{
		if (_statusList != null)
		{
			if (b)
			{
				if (!_statusList.Items.Any((MenuItem x) => !x.IsChecked))
				{
					MenuItem menuItem = _statusList.MultiSelectItems.FirstOrDefault();
					if (menuItem != null)
					{
						menuItem.Check();
					}
				}
			}
			else
			{
				_statusList.UnSelectMulti();
			}
		}
	}
}
