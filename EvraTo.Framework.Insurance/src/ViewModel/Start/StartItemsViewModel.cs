/*
 * Shows insurance claims in a paged side list, filtered by the node chosen in a vessel side filter
 * and by a date range, and offers commands to add or delete a claim and to export three claim
 * reports. Refresh turns its navigation parameter into a VesselListParameter and hands it to the
 * base list. The base list then calls GetItems, which pages claims from the vessel service using
 * the node type found by FindSelectedItemType. Changing the selected claim updates the page URL.
 * Initialise must create the side filter before the base initialises, because Refresh only reaches
 * the base list while SideFilter is set.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Insurance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Languages;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;

namespace EvraTo.Framework.Insurance.ViewModel.Start;

public class StartItemsViewModel : SideListViewModel<InsuranceClaimViewModel>
{
    private VesselListParameter _startParameters;

    /// <summary>
    /// Id of the claim to select once items load. Each Refresh(object) clears it; it is set from
    /// VesselListParameter.ClaimId or from an "UpdateSideListItem" message.
    /// </summary>
    private string _insuranceClaimId;

    /// <summary>
    /// Indicator handed to report exports; CreateProgess creates it and CleanupProgess removes it.
    /// </summary>
    private ProgressIndicator _progress;

    private InsuranceSideFilterViewModel _sideFilter;

    private DateTime _fromDate;

    private DateTime _toDate;

    private AccountCompanyInfo _accountCompanyInfo;

    /// <summary>
    /// Counter for account company lookups; a result is applied only if no newer lookup has started
    /// since.
    /// </summary>
    private int _accountCompanyInfoRequest;

    private MenuItem _reportList;

    private MenuItem _deleteAction;

    private RelayCommand _addClaimsCommand;

    private RelayCommand _deleteClaimCommand;

    private RelayCommand _printInsuranceClaimListingReportCommand;

    private RelayCommand _printInsuranceClaimDetailsReportCommand;

    private RelayCommand _printInsuranceClaimCostReportCommand;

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

    /// <summary>
    /// Hides the base SideFilter. Every command's CanExecute reads it, so a new filter re-raises
    /// CanExecute for all commands built so far.
    /// </summary>
    public new InsuranceSideFilterViewModel SideFilter
    {
        get
        {
            return _sideFilter;
        }
        set
        {
            if (Set(() => SideFilter, ref _sideFilter, value))
            {
                RaiseCommandChanges();
            }
        }
    }

    public DateTime FromDate
    {
        get
        {
            return _fromDate;
        }
        set
        {
            // Any change to either bound reloads the list. The constructor writes the backing
            // fields directly, so the default range does not cause a refresh before
            // initialisation.
            if (Set(() => FromDate, ref _fromDate, value))
            {
                Refresh();
            }
        }
    }

    public DateTime ToDate
    {
        get
        {
            return _toDate;
        }
        set
        {
            if (Set(() => ToDate, ref _toDate, value))
            {
                Refresh();
            }
        }
    }

    public AccountCompanyInfo AccountCompanyInfo
    {
        get
        {
            return _accountCompanyInfo;
        }
        set
        {
            Set(() => AccountCompanyInfo, ref _accountCompanyInfo, value);
        }
    }
    /// <summary>
    /// Both menus are built once, on first read, and then reused.
    /// </summary>
    public MenuItem ReportList { get { return _reportList ?? (_reportList = CreateReportList()); } }

    public MenuItem DeleteAction { get { return _deleteAction ?? (_deleteAction = CreateDeleteAction()); } }

    public RelayCommand AddClaimsCommand
    {
        get
        {
            // Commands are built lazily, so RaiseCommandChanges skips any that have not been read
            // yet.
            return _addClaimsCommand ?? (_addClaimsCommand = new RelayCommand(AddClaims, CanAddClaims));
        }
    }

    public RelayCommand DeleteClaimCommand
    {
        get
        {
            return _deleteClaimCommand ?? (_deleteClaimCommand = new RelayCommand(DeleteClaim, CanDeleteClaim));
        }
    }


    public RelayCommand PrintInsuranceClaimListingReportCommand
    {
        get
        {
            return _printInsuranceClaimListingReportCommand ?? (_printInsuranceClaimListingReportCommand = new RelayCommand(PrintInsuranceClaimListingReport, CanPrintInsuranceClaimListingReport));
        }
    }
   
    public RelayCommand PrintInsuranceClaimDetailsReportCommand
    {
        get
        {
            return _printInsuranceClaimDetailsReportCommand ?? (_printInsuranceClaimDetailsReportCommand = new RelayCommand(PrintInsuranceClaimDetailsReport, CanPrintInsuranceClaimDetailsReport));
        }
    }

    public RelayCommand PrintInsuranceClaimCostCommand
    {
        get
        {
            return _printInsuranceClaimCostReportCommand ?? (_printInsuranceClaimCostReportCommand = new RelayCommand(PrintInsuranceClaimCostReport, CanPrintInsuranceClaimCostReport));
        }
    }

    /// <summary>
    /// Design-time constructor; it sets no default dates and registers no message handler.
    /// </summary>
    public StartItemsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Insurance")
    {
    }

    /// <summary>
    /// Default window is three months back to today; for example, today the 20th gives the 20th of
    /// the month three months earlier as FromDate.
    /// </summary>
    public StartItemsViewModel(INavigationContext navigationContext) : base(navigationContext, "Insurance")
    {
        _fromDate = DateTime.Today.AddMonths(-3);
        _toDate = DateTime.Today;
        OnRefreshComplete = RefreshComplete;
        // The handler is removed again in Cleanup; without that the messenger would keep calling
        // this instance.
        Messenger.Default.Register<string>(this, "UpdateSideListItem", UpdateSideListFilterItem);
    }

    public override void Initialise()
    {
        // FilterChanged is passed as the filter's change callback, so picking a node in the filter
        // comes back into Refresh with that menu item.
        SideFilter = new InsuranceSideFilterViewModel(NavigationContext, FilterChanged);
        base.Initialise();
    }

    /// <summary>
    /// Accepts a VesselListParameter (from navigation) or a bare UserMenuItem (from the side
    /// filter) and rebuilds a VesselListParameter carrying the menu item and the current dates for
    /// the base list. If SideFilter is null, no load is started.
    /// </summary>
    public override void Refresh(object parameter)
    {
        _insuranceClaimId = null;
        UserMenuItem userMenu = null;

        // In the vessel view the parameter is either a VesselListParameter or a plain menu item
        // passed by the side filter.
        if (IsVesselView)
        {
            VesselListParameter vesVessel = parameter as VesselListParameter;
            userMenu = vesVessel != null ? vesVessel.UserMenuFilter : parameter as UserMenuItem;
        }
        else
        {
            if (parameter is VesselListParameter)
            {
                VesselListParameter param = parameter as VesselListParameter;

                userMenu = param.UserMenuFilter;

                // When navigation targets a single vessel, the filter's vessel panel is collapsed.
                if (userMenu != null && userMenu.UserMenuItemType == UserMenuItemType.VesselComponent && SideFilter != null)
                {
                    SideFilter.IsVesselsOpen = false;
                }
                // Setting FromDate or ToDate through the properties triggers Refresh() from the
                // setter before this method continues, but only when the value actually changes.
                if (param.FromDate != null)
                {
                    FromDate = param.FromDate.GetValueOrDefault();
                }

                if (param.ToDate != null)
                {
                    ToDate = param.ToDate.GetValueOrDefault();
                }

                // Kept for GetItems, which selects the matching claim once rows arrive.
                _insuranceClaimId = param.ClaimId;
                if (SideFilter != null && param.UserMenuFilter != null)
                {
                    // The search text is only taken over when the parameter carries a menu item.
                    SideFilter.SearchText = param.UserMenuFilter.DisplayText;
                }
            }
            else
            {
                userMenu = parameter as UserMenuItem;
            }
        }

        if (SideFilter != null)
        {
            SideFilter.SelectedMenuItem = userMenu;

            VesselListParameter parameters = new VesselListParameter
            {
                UserMenuFilter = userMenu
            };

            // An "all vessels" choice is shown in the filter as the Responsibilities node. The
            // parameter passed on still carries the original menu item, whose type GetItems
            // replaces anyway.
            if (userMenu != null && userMenu.UserMenuItemType == UserMenuItemType.AllVessels)
            {
                if (SideFilter != null && SideFilter.Vessels != null)
                {
                    SideFilter.Vessels.FilterByMenuItem(new UserMenuItem() { UserMenuItemType = UserMenuItemType.Responsibilities });
                    SideFilter.SelectedMenuItem = new UserMenuItem() { UserMenuItemType = UserMenuItemType.Responsibilities, DisplayText = "Responsibilities" };
                }
            }

            // GetItems reads the FromDate and ToDate properties rather than these parameter
            // values.
            parameters.FromDate = FromDate;
            parameters.ToDate = ToDate;

            RaiseCommandChanges();

            base.Refresh(parameters);
        }

        // Account company info is needed by AddClaims. It is only fetched when the selected node
        // has an identifier, and it is not awaited.
        if (SideFilter != null && SideFilter.SelectedMenuItem != null && !string.IsNullOrWhiteSpace(SideFilter.SelectedMenuItem.Identifier))
        {
            _ = GetAccountingCompanyInfoAsync();
        }
    }

    protected override async Task<ScrollResult<List<InsuranceClaimViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
    {
        // Moves ToDate to 23:59:59 on the same day. A ToDate at midnight would otherwise drop
        // claims dated later that day.
        DateTime toDateMax = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59);

        PagedResponse<List<InsuranceClaim>> response = new PagedResponse<List<InsuranceClaim>>();

        VesselListParameter param = parameter as VesselListParameter;

        UserMenuItem selectedNodeUserMenuItem = null;

        //checking if the parameter is not null, else it will break the grid loading
        if (param != null && param.UserMenuFilter != null)
        {
            // Works on a copy, so overriding the item type below does not change the menu item
            // held by the side filter.
            selectedNodeUserMenuItem = new UserMenuItem()
            {
                UserMenuItemType = param.UserMenuFilter.UserMenuItemType,
                Identifier = param.UserMenuFilter.Identifier,
                DisplayText = param.UserMenuFilter.DisplayText,
                HasChildren = param.UserMenuFilter.HasChildren,
                Children = param.UserMenuFilter.Children,
                OtherIdentifiers = param.UserMenuFilter.OtherIdentifiers,
                IsVesForwardPlanningApplicable = param.UserMenuFilter.IsVesForwardPlanningApplicable,
                IsOptimiserEnabled = param.UserMenuFilter.IsOptimiserEnabled,
                VesselGenType = param.UserMenuFilter.VesselGenType,
                IsVesselWithNoCoyId = param.UserMenuFilter.IsVesselWithNoCoyId,
                IsVesselWithPostFixture = param.UserMenuFilter.IsVesselWithPostFixture
            };

            //finding the selected node type from the tree view item
            selectedNodeUserMenuItem.UserMenuItemType = FindSelectedItemType();

        }
        // No request is sent without a menu item or when the found type is 0. The empty response
        // then leads to an empty result.
        if (selectedNodeUserMenuItem != null && selectedNodeUserMenuItem.UserMenuItemType != 0)
        {

            // A cancelled request also leaves the response empty, so the list shows nothing rather
            // than failing.
            try
            {
                GetInsuranceClaimsByVesselsPagedRequest requestEntity = new GetInsuranceClaimsByVesselsPagedRequest()
                {
                    UserMenuItem = selectedNodeUserMenuItem,
                    ToDate = toDateMax,
                    FromDate = FromDate

                };

                CorePagedRequest<GetInsuranceClaimsByVesselsPagedRequest> corePagedRequest = new CorePagedRequest<GetInsuranceClaimsByVesselsPagedRequest>(request, requestEntity);

                response = await VMService.DataService.VesselServiceCoreAPI.GetInsuranceClaimsByVesselsPaged(corePagedRequest, token);

            }
            catch (OperationCanceledException)
            {
            }
        }

        if (response != null && response.Result != null && response.Result.Any())
        {
            // Each claim row keeps the date window used for this query, with the end-of-day upper
            // bound.
            var data = response.Result.Select(x => new InsuranceClaimViewModel(x, NavigationContext, false) { StartDate = FromDate, EndDate = toDateMax }).ToList();

            if (data != null && data.Any())
            {
                // A claim id to select is searched for in the rows already loaded, when there are
                // any, and otherwise in this page. If nothing matches and nothing was selected
                // before, the first row of the page is selected.
                if (!string.IsNullOrWhiteSpace(_insuranceClaimId))
                {
                    this.SelectedItem = (Items != null && Items.Any()) ? Items.FirstOrDefault((entity) => entity.Id == _insuranceClaimId) :
                        data.FirstOrDefault((entity) => entity.Id == _insuranceClaimId);
                }
                if (this.SelectedItem == null)
                {
                    this.SelectedItem = data.FirstOrDefault();
                    RaiseCommandChanges();
                }
            }

            // The paging figures come straight from the service response, so the base list can
            // request later pages.
            return new ScrollResult<List<InsuranceClaimViewModel>>(
                           data,
                           response.TotalPages,
                           response.TotalRecords,
                           response.PageSize,
                           response.PageNumber);
        }
        else
        {
            return ScrollResult<List<InsuranceClaimViewModel>>.EmptyResult();
        }
    }

    /// <summary>
    /// The Add Claim button is only present when the module security key grants permission;
    /// otherwise the actions menu is empty.
    /// </summary>
    protected override MenuItem CreateActions()
    {
        MenuItem menu = new MenuItem();
        if (VMService.ModuleService.GetSecurityKey("Insurance", "48524129-EC98-4315-A554-78FEF763B686").Permission)
        {

            MenuItem action = new MenuItem("Claim", "Add Claim", "PlusGeometry", AddClaimsCommand)
            {
                DisplaySize = DisplaySize.IconWithText
            };
            menu.Items.Add(action);
        }
        return menu;
    }

    protected override void OnSelectedItemChanged()
    {
        // The URL is set before the base reacts to the new selection.
        SetURL();

        base.OnSelectedItemChanged();
    }

    /// <summary>
    /// Publishes navigation parameters (claim id, vessel id and name, claim date) and context tags
    /// built from the vessel id and claim id. Nothing is published while no claim is selected.
    /// </summary>
    private void SetURL()
    {
        if (SelectedItem != null)
        {
            Dictionary<string, object> param = new Dictionary<string, object>
            {
                { ParamResources.ClaimIdParam, SelectedItem.Id },
                { ParamResources.VesselIdParam, SelectedItem.VesId },
                { ParamResources.VesselNameParam, SelectedItem.VesName },
                { ParamResources.FromDateParam, SelectedItem.Date }
            };

            var contextData = new { SelectedItem.VesId, SelectedItem.Id };

            base.SetURL(new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(contextData),
                NavigationDetails = new PageSourceNavigationDetails()
                {
                    ModuleName = "Insurance",
                    ViewName = "InsuranceStartView",
                    Param = param
                }
            });
        }
    }
    /// <summary>
    /// Works out the tree level the user selected. In order, it tries: a selected vessel component
    /// in the filter, then the selected menu item's type when the vessel tree is empty, then a
    /// selected top-level node, then a selected child, then a selected grandchild. For a child or
    /// grandchild it returns the type of the top-level node that holds it, and Unknown if nothing
    /// is selected.
    /// </summary>
    private UserMenuItemType FindSelectedItemType()
    {
        UserMenuItemType selectedNodeUserMenuType;

        if (SideFilter != null && SideFilter.SelectedMenuItem != null
            && SideFilter.SelectedMenuItem.UserMenuItemType == UserMenuItemType.VesselComponent)
        {
            // this case for when accessing from header module word Insurance 
            //if can find selected component means in specific component page else it is the parent page, example insurance start page
            selectedNodeUserMenuType = SideFilter.SelectedMenuItem.UserMenuItemType;
        }
        else if (SideFilter != null && SideFilter.Vessels != null && (SideFilter.Vessels.Any((x) => x.IsSelected) || SideFilter.Vessels.Count == 0))
        {
            if (SideFilter.Vessels.Count == 0)
            {
                selectedNodeUserMenuType = SideFilter.SelectedMenuItem.UserMenuItemType;
            }
            else
            {
                //finding the responsibilities and fleet level item.
                selectedNodeUserMenuType = SideFilter.Vessels.Where((x) => x.IsSelected)
                    .Select((x) => x.Entity.UserMenuItemType).First();
            }
          
        }
        else
        {
            if (SideFilter != null && SideFilter.Vessels != null)
            {
                // The first pass checks only the direct children of each top-level node, so a
                // child selection wins over a deeper one.
                foreach (var item in SideFilter.Vessels)
                {
                    if (item.Items.Any((x) => x.IsSelected))
                    {
                        //finding the selected item in the responsibilities & fleet level, which one is selected, by looping the all sub items
                        selectedNodeUserMenuType = item.Entity.UserMenuItemType;
                        return selectedNodeUserMenuType;
                    }
                }
                // Second pass: a vessel selected two levels down still reports its top-level
                // grouping's type.
                foreach (var item in SideFilter.Vessels)
                {
                    foreach (var item1 in item.Items)
                    {
                        if (item1.Items != null && item1.Items.Any((x) => x.IsSelected))
                        {
                            //finding the selected vessel item, by looping all sub items inside the fleet level
                            selectedNodeUserMenuType = item.Entity.UserMenuItemType;
                            return selectedNodeUserMenuType;
                        }
                    }
                }
            }
            selectedNodeUserMenuType = UserMenuItemType.Unknown;
        }

        return selectedNodeUserMenuType;
    }

    /// <summary>
    /// Loads the account company for the selected vessel, marking the view busy while it waits. Say
    /// two lookups start, numbered 1 and 2: if lookup 1 finishes last, its result is dropped
    /// because the counter is already 2.
    /// </summary>
    private async Task GetAccountingCompanyInfoAsync()
    {
        AccountCompanyInfo accountCompanyInfo = null;
        var request = ++_accountCompanyInfoRequest;
        AddIsBusy();
        // Uses the view's current token rather than creating a new one, so this lookup does not
        // cancel other work in progress.
        var token = GetCurrentCancellationToken();
        try
        {
            accountCompanyInfo = await VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(SideFilter.SelectedMenuItem.Identifier, token);

        }
        catch (OperationCanceledException)
        {

        }
        finally
        {
            RemoveIsBusy();
        }
        // A cancelled lookup yields null, which still replaces the old info when it is the latest
        // request.
        if (request == _accountCompanyInfoRequest)
        {
            AccountCompanyInfo = accountCompanyInfo;
        }
    }


    private MenuItem CreateDeleteAction()
    {
        MenuItem menu = new MenuItem();
        // Delete Claim appears in the menu only if this security key grants permission.
        if (VMService.ModuleService.GetSecurityKey("Insurance", "1F851B46-09C7-44F9-AEDE-FF89F4A04A7A").Permission)
        {
            MenuItem action = new MenuItem("Delete", "Delete Claim", "DeleteGeometry", DeleteClaimCommand)
            {
                DisplaySize = DisplaySize.IconWithText
            };
            menu.Items.Add(action);
        }
        return menu;
    }

    /// <summary>
    /// Enabled for any selection. AddClaims itself checks for a vessel with an identifier and tells
    /// the user when the selection does not qualify.
    /// </summary>
    private bool CanAddClaims()
    {
        return (SideFilter != null && SideFilter.SelectedMenuItem != null);
    }

    private void AddClaims()
    {
        if (SideFilter != null && SideFilter.SelectedMenuItem != null
            && !string.IsNullOrWhiteSpace(SideFilter.SelectedMenuItem.Identifier) && SideFilter.SelectedMenuItem.UserMenuItemType == UserMenuItemType.VesselComponent)
        {
            // Adding needs the vessel's COY_ID from GetAccountingCompanyInfoAsync. If that lookup
            // failed or is still pending, the user gets the no-mapping message.
            if (AccountCompanyInfo != null && !string.IsNullOrWhiteSpace(AccountCompanyInfo.COY_ID))
            {
                VMService.ModuleNavigationService.Insurance.NavigateAddEditClaim(
                    NavigationContext, AccountCompanyInfo.COY_ID,
                    SideFilter.SelectedMenuItem.Identifier, SideFilter.SelectedMenuItem.DisplayText, "");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "The vessel has no COY ID mapping.");
            }
        }
        else
        {
            VMService.DialogService.AlertOnUI(MessageType.Information, "Select a vessel to add a claim.");
        }
    }

    /// <summary>
    /// Needs a selected row that has an underlying claim entity, because DeleteClaimAsync deletes
    /// by the entity's id.
    /// </summary>
    private bool CanDeleteClaim()
    {
        return (this.SelectedItem != null && this.SelectedItem.Entity != null);
    }

    private void DeleteClaim()
    {
        DialogParameters parameters = new DialogParameters
        {
            Content = "Are you sure you want to delete the claim",
            CancelButtonContent = "No",
            OkButtonContent = "Yes",
            Closed = (value) =>
            {
                // Only an explicit true from the dialog deletes; any other result, including
                // closing it, does nothing.
                if (Equals(value, true))
                {
                    _ = DeleteClaimAsync();
                }
            }
        };

        VMService.DialogService.Confirm(parameters);
    }

    /// <summary>
    /// Cancels whatever is running on the current token before starting. Only a true response shows
    /// the success message and reloads the list; a false response or a cancellation shows nothing.
    /// </summary>
    private async Task DeleteClaimAsync()
    {
        bool response = false;
        AddIsBusy();
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();

        try
        {
            response = await VMService.DataService.VesselServiceCoreAPI.DeleteInsuranceClaim(this.SelectedItem.Entity.Id, token);

        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }
        if (response)
        {
            VMService.DialogService.AlertOnUI(MessageType.Success, "Insurance claim deleted successfully.");
            Refresh();
        }
    }

    /// <summary>
    /// A single print drop-down holds the details, list and cost reports, each wired to its own
    /// command.
    /// </summary>
    private MenuItem CreateReportList()
    {
        MenuItem menu = new MenuItem();

        menu.Items.Add(new MenuItemDropDownButton(
            "Insurance Claims", "PrintGeometry",
            new MenuItem("Insurance Claim Details", "Insurance Claim Details", null, PrintInsuranceClaimDetailsReportCommand),
            new MenuItem("Insurance Claims List", "Insurance Claims List", null, PrintInsuranceClaimListingReportCommand), new MenuItem("Insurance Claim Cost", "Insurance Claim Cost", null, PrintInsuranceClaimCostCommand))
        {
            DisplaySize = DisplaySize.IconWithText
        }
            );

        return menu;
    }

    /// <summary>
    /// Called by the side filter on change. With no selected node the list keeps its current
    /// contents.
    /// </summary>
    public void FilterChanged()
    {
        if (SideFilter != null && SideFilter.SelectedMenuItem != null)
        {
            Refresh(SideFilter.SelectedMenuItem);
        }
    }

    private void RaiseCommandChanges()
    {
        if (_addClaimsCommand != null)
        {
            _addClaimsCommand.RaiseCanExecuteChanged();
        }

        if (_deleteClaimCommand != null)
        {
            _deleteClaimCommand.RaiseCanExecuteChanged();
        }

        if (_printInsuranceClaimListingReportCommand != null)
        {
            _printInsuranceClaimListingReportCommand.RaiseCanExecuteChanged();
        }
        if (_printInsuranceClaimDetailsReportCommand != null)
        {
            _printInsuranceClaimDetailsReportCommand.RaiseCanExecuteChanged();
        }
        if (_printInsuranceClaimCostReportCommand != null)
        {
            _printInsuranceClaimCostReportCommand.RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Reacts to an "UpdateSideListItem" message by noting the claim id to select and reloading.
    /// The message is ignored until the base list has received a parameter.
    /// </summary>
    private void UpdateSideListFilterItem(string insuranceClaimId)
    {
        if (base.Parameter != null)
        {
            _insuranceClaimId = insuranceClaimId;
            Refresh();
        }
    }

    /// <summary>
    /// Set as OnRefreshComplete in the constructor, so it runs after each load finishes.
    /// </summary>
    public void RefreshComplete()
    {
        if (_startParameters != null)
        {
            _startParameters = null;
        }
    }

    private void RefreshSideList(InsuranceClaim parameter)
    {
        UserMenuItem selectedVes = new UserMenuItem();
        selectedVes = SideFilter.SelectedMenuItem;
        Refresh(selectedVes);
    }

    /// <summary>
    /// Creates one indicator per export. Its completion event removes it again through
    /// CleanupProgess.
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

    #region Report methods

    /// <summary>
    /// The details and cost reports need both a selected node and a selected claim; the list report
    /// needs only the node.
    /// </summary>
    private bool CanPrintInsuranceClaimDetailsReport()
    {
        return (SideFilter != null && SideFilter.SelectedMenuItem != null && this.SelectedItem != null);
    }

    private void PrintInsuranceClaimDetailsReport()
    {
        _ = PrintInsuranceClaimDetailsReportAsync();
    }

    private async Task PrintInsuranceClaimDetailsReportAsync()
    {
        AddIsBusy();
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();

        try
        {
            var reportRequest = await VMService.DataService.ReportMaintainerService
                .GetReportLightByFilename(ReportMaster.InsuranceClaimsDetailsReport.GetKeyValue(), token);

            if (reportRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.PDF; // PDF is default

                foreach (ReportParameter param in reportRequest.ReportParameters)
                {
                    if (param.ParameterName.Contains("@sVES_ID"))
                    {
                        param.ValueToSet = new List<object>() { SideFilter.SelectedMenuItem.Identifier };
                    }

                    if (param.ParameterName.Contains("@ICL_ID"))
                    {
                        param.ValueToSet = new List<object>() { SelectedItem.Id };
                    }
                }

                CreateProgess();

                // The indicator is removed in finally whether the export completes, is cancelled
                // or throws.
                await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);

            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
            CleanupProgess();
        }
    }

    private bool CanPrintInsuranceClaimListingReport()
    {
        return (SideFilter != null && SideFilter.SelectedMenuItem != null);
    }

    private void PrintInsuranceClaimListingReport()
    {
        _ = PrintInsuranceClaimListingReportAsync();
    }

    private async Task PrintInsuranceClaimListingReportAsync()
    {
        AddIsBusy();
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();

        var currentUser = VMService.SecurityService.UserLoginLogDetail;

        // Unlike GetItems, both report dates are cut to midnight; a ToDate at 18:30 is sent as
        // midnight of the same day.
        DateTime StartDate = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day);
        DateTime EndDate = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day);

        try
        {
            var reportRequest = await VMService.DataService.ReportMaintainerService
                .GetReportLightByFilename(ReportMaster.InsuranceClaimsListReport.GetKeyValue(), token);

            if (reportRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.PDF; // PDF is default

                foreach (var param in reportRequest.ReportParameters)
                {
                    if (param.ParameterName.Contains("@sVES_ID"))
                    {
                        param.ValueToSet = new List<object>() { SideFilter.SelectedMenuItem.Identifier };
                    }

                    if (param.ParameterName.Contains("@dFrom"))
                    {
                        param.ValueToSet = new List<object>() { StartDate };
                    }
                    if (param.ParameterName.Contains("@dTo"))
                    {
                        param.ValueToSet = new List<object>() { EndDate };
                    }
                    // The menu type is sent as the string SharedFunctions gives for
                    // FindSelectedItemType.
                    if (param.ParameterName.Contains("@MenuType"))
                    {
                        //loop through the tree items to find wether the node which the user selected as in what type of tree node organisation
                        param.ValueToSet = new List<object>() { GetVesselMenuType() };
                    }
                    if (param.ParameterName.Contains("@Identifier"))
                    {
                        //loop through the tree items to find wether the node which the user selected as in what type of tree node organisation
                        param.ValueToSet = new List<object>() { GetSelectedNodeIdentifier() };
                    }
                    if (param.ParameterName.Contains("@UserId"))
                    {
                        // Sends null when no login detail is available.
                        param.ValueToSet = new List<object>() { currentUser?.UserId };

                    }

                }

                CreateProgess();

                await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);

            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
            CleanupProgess();
        }
    }
    private string GetSelectedNodeIdentifier()
    {
        var SelectedNodeIdentifier = string.Empty;
        if (SideFilter != null && SideFilter.SelectedMenuItem != null)
        {
            if (SideFilter.SelectedMenuItem.UserMenuItemType != UserMenuItemType.VesselComponent)
            {
                SelectedNodeIdentifier = SideFilter.SelectedMenuItem.Identifier;
            }

        }
        return SelectedNodeIdentifier;
    }
    private string GetVesselMenuType()
    {
        UserMenuItemType SelectedNodeType = FindSelectedItemType();
        string Selecteditemtype = SharedFunctions.GetSelectedUserMenuType(SelectedNodeType);
        return Selecteditemtype;
    }
    private bool CanPrintInsuranceClaimCostReport()
    {
        return (SideFilter != null && SideFilter.SelectedMenuItem != null && this.SelectedItem != null);
    }
    private void PrintInsuranceClaimCostReport()
    {
        _ = PrintInsuranceClaimCostReportAsync();
    }
    /// <summary>
    /// Fills the cost report like the list report plus the selected claim id, and exports it in the
    /// older Excel binary format rather than PDF.
    /// </summary>
    private async Task PrintInsuranceClaimCostReportAsync()
    {
        AddIsBusy();
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();

        var currentUser = VMService.SecurityService.UserLoginLogDetail;

        DateTime StartDate = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day);
        DateTime EndDate = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day);

        try
        {
            var reportRequest = await VMService.DataService.ReportMaintainerService
                .GetReportLightByFilename(ReportMaster.InsurenceClaimCostReport.GetKeyValue(), token);

            if (reportRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.EXCELOLDBIFF;

                foreach (ReportParameter param in reportRequest.ReportParameters)
                {
                    if (param.ParameterName.Contains("@sVES_ID"))
                    {
                        param.ValueToSet = new List<object>() { SideFilter.SelectedMenuItem.Identifier };
                    }

                    if (param.ParameterName.Contains("@dFrom"))
                    {
                        param.ValueToSet = new List<object>() { StartDate };
                    }
                    if (param.ParameterName.Contains("@dTo"))
                    {
                        param.ValueToSet = new List<object>() { EndDate };
                    }
                    if (param.ParameterName.Contains("@MenuType"))
                    {
                        //loop through the tree items to find wether the node which the user selected as in what type of tree node organisation
                        param.ValueToSet = new List<object>() { GetVesselMenuType() };
                    }
                    if (param.ParameterName.Contains("@Identifier"))
                    {
                        //loop through the tree items to find wether the node which the user selected as in what type of tree node organisation
                        param.ValueToSet = new List<object>() { GetSelectedNodeIdentifier() };
                    }
                    if (param.ParameterName.Contains("@UserId"))
                    {
                        param.ValueToSet = new List<object>() { currentUser?.UserId };

                    }
                    if (param.ParameterName.Contains("@ICL_ID"))
                    {
                        param.ValueToSet = new List<object>() { SelectedItem.Id };
                    }
                }

                CreateProgess();

                await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);

            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
            CleanupProgess();
        }
    }
    /// <summary>
    /// Unsubscribes before dropping the indicator so its event no longer reaches this instance. A
    /// second call, from the completion event or from finally, does nothing because Progress is
    /// already null.
    /// </summary>
    private void CleanupProgess()
    {
        if (Progress != null)
        {
            Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
            Progress = null;
        }
    }
    #endregion

    /// <summary>
    /// Unregisters the message handler and releases the side filter. Nulling the command fields
    /// makes RaiseCommandChanges a no-op, and any later read of a command property builds a new
    /// one.
    /// </summary>
    public override void Cleanup()
    {
        Messenger.Default.Unregister<string>(this, "UpdateSideListItem", UpdateSideListFilterItem);
        if (SideFilter != null)
        {
            SideFilter.Cleanup();
            SideFilter = null;
        }
        if (AccountCompanyInfo != null)
        {
            AccountCompanyInfo = null;
        }
        _addClaimsCommand = null;
        _deleteClaimCommand = null;
        _printInsuranceClaimListingReportCommand = null;
        _printInsuranceClaimDetailsReportCommand = null;
        _printInsuranceClaimCostReportCommand = null;
        base.Cleanup();
    }
}
