/*
 * Backs the Details tab of an inventory landing form. It wraps a LandingFormDetailViewModel handed
 * in by the caller and keeps an onboard-crew lookup and four company lookups (landed-with,
 * forwarding, supplier, receiving) in step with that model's id and name fields. The constructor
 * wires messenger tokens and model events and sets the labels that depend on the landing type. It
 * then starts GetTabData without awaiting it; that method loads the configured company types and
 * the countries together and only then builds the lookups, so each type filter exists before its
 * lookup is created. Each lookup callback first clears the matching fields on the model and then
 * copies the new selection, so clearing a lookup leaves nulls. Cleanup unregisters the messages
 * and tears down the lookups and the model.
 */
namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingForm
{
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using InventoryLandingFormData = EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
/// <summary>
/// Validation results feed IsTabValid from the TabItemViewModel base, and the model's change events
/// drive the cross-lookup rules further down.
/// </summary>
public class LandingFormDetailsTabViewModel : TabItemViewModel
{
    #region Action 
    /// <summary>
    /// Tabitem that need navigate items tab 
    /// </summary>
    public Action OnItemsCountSelected;
    #endregion

    #region Private Members
    /// <summary>
    /// Vessel Id
    /// </summary>
    private string _vesselId;
    /// <summary>
    /// Landed With Company Types
    /// </summary>
    private List<string> _landedWithCompanyTypes;
    /// <summary>
    /// Forwarding To Company Types
    /// </summary>
    private List<string> _forwardingToCompanyTypes;
    /// <summary>
    /// SupplierIds
    /// </summary>
    private List<string> _supplierIds;
    /// <summary>
    /// Landing Form Details
    /// </summary> 
    private LandingFormDetailViewModel _landingFormDetails;
    /// <summary>
    /// onboard crew lookup control view model
    /// </summary>
    private OnBoardCrewLookupControlViewModel _crewLookup;
    /// <summary>
    /// company lookup control view model
    /// </summary>
    private CompanyLookupControlViewModel _companyLookup;
    /// <summary>
    /// forwarding company lookup control view model
    /// </summary>
    private CompanyLookupControlViewModel _forwardingCompanyLookup;
    /// <summary>
    /// supplier company lookup control view model
    /// </summary>
    private CompanyLookupControlViewModel _supplierCompanyLookup;
    /// <summary>
    /// receiving company lookup control view model
    /// </summary>
    private CompanyLookupControlViewModel _receivingCompanyLookup;
    /// <summary>
    /// list of countries
    /// </summary>
    private List<Lookup> _countryList;
    /// <summary>
    /// Preferred Communication List
    /// </summary>
    private List<PreferredCommEnum> _preferredCommunicationList;

    /// <summary>
    /// In View Mode
    /// </summary>
    private bool _isInViewMode;

    /// <summary>
    /// Total Item Count
    /// </summary>
    private int _totalItemsCount;

    /// <summary>
    /// Distinct Package Count
    /// </summary>
    private int _distinctPackageCount;

    /// <summary>
    /// Header of suppplier details section based on landing form type.
    /// </summary>
    private string _supplierDetailsHeader;

    /// <summary>
    /// Landing form type label
    /// </summary>
    private string _landingFormTypeLabel;

    /// <summary>
    /// Created lazily by NavigateItemsTabCommand, so it stays null until the view first reads the
    /// command; RaiseCommandChanges checks for null for that reason.
    /// </summary>
    private RelayCommand _navigateItemTabCommand;
    /// <summary>
    /// Created lazily by NavigateViewSupplierDetailsCommand, so it stays null until first read,
    /// like the items-tab command.
    /// </summary>
    private RelayCommand _navigateViewSupplierDetailsCommand;
    #endregion

    #region Properties

    /// <summary>
    /// Landing Form Details
    /// </summary>
    public LandingFormDetailViewModel LandingFormDetails
    {
        get
        {
            return _landingFormDetails;
        }

        set
        {
            Set(() => LandingFormDetails, ref _landingFormDetails, value);
        }
    }

    /// <summary>
    /// Crew Lookup Control View Model
    /// </summary>
    public OnBoardCrewLookupControlViewModel CrewLookup
    {
        get
        {
            return _crewLookup;
        }

        set
        {
            Set(() => CrewLookup, ref _crewLookup, value);
        }
    }

    /// <summary>
    /// Landed With Agent Lookup Control View Model
    /// </summary>
    public CompanyLookupControlViewModel CompanyLookup
    {
        get
        {
            return _companyLookup;
        }

        set
        {
            Set(() => CompanyLookup, ref _companyLookup, value);
        }
    }

    /// <summary>
    /// forwarding Agent Lookup Control View Model
    /// </summary>
    public CompanyLookupControlViewModel ForwardingCompanyLookup
    {
        get
        {
            return _forwardingCompanyLookup;
        }

        set
        {
            Set(() => ForwardingCompanyLookup, ref _forwardingCompanyLookup, value);
        }
    }

    /// <summary>
    /// Supplier Company Lookup Control View Model
    /// </summary>
    public CompanyLookupControlViewModel SupplierCompanyLookup
    {
        get
        {
            return _supplierCompanyLookup;
        }

        set
        {
            Set(() => SupplierCompanyLookup, ref _supplierCompanyLookup, value);
        }
    }

    /// <summary>
    /// Receiving Company Lookup Control View Model
    /// </summary>
    public CompanyLookupControlViewModel ReceivingCompanyLookup
    {
        get
        {
            return _receivingCompanyLookup;
        }

        set
        {
            Set(() => ReceivingCompanyLookup, ref _receivingCompanyLookup, value);
        }
    }

    /// <summary>
    /// List of countries
    /// </summary>
    public List<Lookup> CountryList
    {
        get
        {
            return _countryList;
        }

        set
        {
            Set(() => CountryList, ref _countryList, value);
        }
    }

    /// <summary>
    /// Preferred Communication List
    /// </summary>
    public List<PreferredCommEnum> PreferredCommunicationList
    {
        get
        {
            return _preferredCommunicationList;
        }

        set
        {
            Set(() => PreferredCommunicationList, ref _preferredCommunicationList, value);
        }
    }

    /// <summary>
    /// View Mode
    /// </summary>
    public bool IsInViewMode
    {
        get
        {
            return _isInViewMode;
        }

        set
        {
            Set(() => IsInViewMode, ref _isInViewMode, value);
        }
    }

    /// <summary>
    /// Total Count of item
    /// </summary>
    public int TotalItemsCount
    {
        get
        {
            return _totalItemsCount;
        }
        set
        {
            // MvvmLight's Set returns true only when the value really changed, so setting 3 over
            // an existing 3 raises nothing and leaves the commands untouched.
            if (Set(() => TotalItemsCount, ref _totalItemsCount, value))
            {
                // Re-queries CanExecute so the items-tab command becomes enabled as soon as the
                // count rises above zero.
                RaiseCommandChanges();
            }
        }
    }

    /// <summary>
    /// Distinct Package Count
    /// </summary>
    public int DistinctPackageCount
    {
        get
        {
            return _distinctPackageCount;
        }
        set
        {
            if (Set(() => DistinctPackageCount, ref _distinctPackageCount, value))
            {
                // Refreshes both commands the same way as TotalItemsCount, and only on a real
                // change.
                RaiseCommandChanges();
            }
        }
    }

    /// <summary>
    /// Header of suppplier details section based on landing form type.
    /// </summary>
    public string SupplierDetailsHeader
    {
        get
        {
            return _supplierDetailsHeader;
        }
        set
        {
            Set(() => SupplierDetailsHeader, ref _supplierDetailsHeader, value);
        }
    }

    /// <summary>
    /// Landing form type label
    /// </summary>
    public string LandingFormTypeLabel
    {
        get
        {
            return _landingFormTypeLabel;
        }
        set
        {
            // Most writes bypass this setter: SetLandingTypeText assigns the backing field and
            // raises the change notification itself.
            Set(nameof(LandingFormTypeLabel), ref _landingFormTypeLabel, value);
        }
    }

    public RelayCommand NavigateItemsTabCommand
    {
        get
        {
            // Built on first access; the command asks CanNavigateItemsTab whenever its CanExecute
            // is queried.
            return _navigateItemTabCommand ?? (_navigateItemTabCommand = new RelayCommand(NavigateItemsTab, CanNavigateItemsTab));
        }
    }

    public RelayCommand NavigateViewSupplierDetailsCommand
    {
        get
        {
            // Built on first access; it stays disabled until SetSupplierIds supplies a non-empty
            // list.
            return _navigateViewSupplierDetailsCommand ?? (_navigateViewSupplierDetailsCommand = new RelayCommand(NavigateViewSupplierDetails, CanNavigateViewSupplierDetails));
        }
    }
    #endregion

    #region Constructors

    /// <summary>
    /// Creates the default instance of LandingFormDetail view model.
    /// </summary>
    /// <param name="context">Browser navigation context.</param>
    public LandingFormDetailsTabViewModel(INavigationContext context, LandingFormDetailViewModel landingFormDetails)
		: base(context, "DETAILS", true, true)
	{
        #region Messanger Initialization

       // The token combines this tab's ID with a fixed suffix, so only messages sent with the same
       // token reach this handler. ID is also handed out as ParentId to the model and to the
       // supplier dialog, so a sender holding that id can build the token.
       Messenger.Default.Register<AgentDetailResponseViewModel>(this, ID + "CopyAgentDetail", OnSelectedAgentChanged);

        // Supplier details sent on this tab's token fill the forwarding lookup, as
        // OnSelectedSupplierChanged shows.
        Messenger.Default.Register<SupplierDetailResponseViewModel>(this, ID + "CopySupplierDetails", OnSelectedSupplierChanged);
        #endregion

        LandingFormDetails = landingFormDetails;

        // Event hooks and the vessel id are set only when a model is supplied.
        if (LandingFormDetails!=null)
        {
            LandingFormDetails.NotInCompanyListChanged += OnNotInCompanyListChanged;
            LandingFormDetails.SupplierNotInCompanyListChanged += OnSupplierNotInCompanyListChanged;
            LandingFormDetails.SameAsLandingDetailsChanged += OnSameAsLandingDetailsChanged;
            // Gives the model the same ID this tab uses for its messenger tokens.
            LandingFormDetails.ParentId= ID;

            // The vessel id is captured once here and later assigned to the crew lookup in
            // InitialiseCrewLookup.
            _vesselId=_landingFormDetails.VesId;
        }
        // Both labels depend only on MlaIdLandingType and are computed once, here; a later change
        // of type does not recompute them.
        SetLandingTypeText();

        SetSupplierDetailsHeader();

        // The load runs without being awaited, so the constructor returns while every lookup is
        // still null; the message and event handlers check for null lookups because of this.
        _ = GetTabData();
    }

    /// <summary>
    /// Create the Design Instance.
    /// </summary>
    public LandingFormDetailsTabViewModel()
		: base(NavigationContext.DesignContext(), "DETAILS", true, true)
	{
		// A designer-only instance: it builds empty lookups with null parameters so bindings
		// resolve, with no model and no data load.
		if (IsInDesignMode)
		{
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext.DesignContext());
            CompanyLookup = new CompanyLookupControlViewModel(NavigationContext.DesignContext(), null);
            ForwardingCompanyLookup = new CompanyLookupControlViewModel(NavigationContext.DesignContext(), null);
            SupplierCompanyLookup = new CompanyLookupControlViewModel(NavigationContext.DesignContext(), null);
            ReceivingCompanyLookup = new CompanyLookupControlViewModel(NavigationContext.DesignContext(), null);
        }
    }

    #endregion

    #region Validations
    /// <summary>
    ///  Validates the landing form details
    /// </summary>
    public override bool Validate()
    {
        // Starts as valid, so a tab with no model passes its own checks and depends only on
        // base.Validate.
        bool isValid = true;
        if (_landingFormDetails != null)
        {
            // The model's own rules are checked first; the sub-section checks below then combine
            // with this result.
            isValid = _landingFormDetails.Validate();

            if (_landingFormDetails.NotInCompanyList && _landingFormDetails.FreightCompanyDetails != null)
            {
                // The non-short-circuit & makes FreightCompanyDetails.Validate run even when
                // isValid is already false, so every section can show its errors. Example: model
                // false and freight true gives false, and both were evaluated.
                isValid = _landingFormDetails.FreightCompanyDetails.Validate() & isValid;
            }

            if(_landingFormDetails.SupplierNotInCompanyList && _landingFormDetails.SupplierCompanyDetail != null)
            {
                // The supplier company section is checked only when the supplier is marked as not
                // in the company list, and it is combined with the same non-short-circuit &.
                isValid = _landingFormDetails.SupplierCompanyDetail.Validate() & isValid;
            }
        }

        // IsTabValid reflects only this tab's checks, set before the base validation runs.
        IsTabValid = isValid;

        // The & again makes base.Validate run regardless of the local result, and the tab is valid
        // only if both pass.
        return base.Validate() & isValid;
    }
    #endregion

    #region Data Population
    /// <summary>
    /// Populate data from references.
    /// </summary>
    /// <returns>Task for tracking.</returns>
    private async Task GetTabData()
	{
        // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy indicator clears
        // even if a load throws.
        AddIsBusy();

        // Any earlier load is cancelled before a new token is created, so a previous run cannot
        // keep working on the shared token.
        ReleaseCurrentCancelationToken();

        CancellationToken cancelToken = CreateCurrentCancelationToken();

        try
		{
            // Both loads run concurrently, and both must finish before the lookups below are
            // built, because the Initialise methods read _landedWithCompanyTypes and
            // _forwardingToCompanyTypes.
            await Task.WhenAll(new List<Task>
            {
                GetRequiredCompanyTypes(cancelToken),
                GetCountries(cancelToken)
            });
        }
        finally
        {
            RemoveIsBusy();
        }

        // Lists every PreferredCommEnum value in declaration order.
        PreferredCommunicationList = Enum.GetValues(typeof(PreferredCommEnum)).Cast<PreferredCommEnum>().ToList();
        // The lookups are built only after the loads have finished. An exception from either load
        // leaves the method before this point, so no lookups are created.
        InitialiseCrewLookup();
        InitialiseCompanyLookup();
        InitialiseForwardingCompanyLookup();
        InitialiseSupplierCompanyLookup();
        InitialiseReceivingCompanyLookup();
    }

    /// <summary>
    /// Get Required Company Types.
    /// </summary>
    /// <param name="cancelToken">Cancel Token</param>
    /// <returns>Task</returns>
    private async Task GetRequiredCompanyTypes(CancellationToken cancelToken)
    {
        // Asks for the maintenance attributes stored under the landing-form required-company-types
        // lookup code.
        MaintenanceAttributeRequest request = new MaintenanceAttributeRequest()
        {
            LookupCode = MaintenanceAttributeLookupCode.LandingFormRequiredCompanyTypes

        };

        List<MaintenanceAttributeLookup> response = null;

        try
        {
            // A cancelled request is swallowed and leaves response null, so both type lists keep
            // their previous value, which is null on first load, and the lookups fall back to
            // their default types.
            response = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, cancelToken);
        }
        catch (OperationCanceledException)
        {
        }

        if (response != null)
        {
            if (response.Any())
            {
                // Picks the attribute whose AttributeId equals the LandedWith key. Its MlaParams
                // holds a comma-separated list of company-type keys.
                MaintenanceAttributeLookup landedWithCompanyType = response
                    .FirstOrDefault(x => x.AttributeId == EnumsHelper.GetKeyValue<RequiredCompanyTypeEnum>(RequiredCompanyTypeEnum.LandedWith));

                // Missing or blank MlaParams leaves the list unset, so InitialiseCompanyLookup and
                // InitialiseReceivingCompanyLookup use Agent.
                if (landedWithCompanyType != null && !string.IsNullOrWhiteSpace(landedWithCompanyType.MlaParams))
                {
                    // Split keeps each piece as is: "a,b" gives ["a","b"], and "a, b" gives ["a","
                    // b"] with the space kept.
                    _landedWithCompanyTypes = landedWithCompanyType.MlaParams.Split(',').ToList();
                }

                MaintenanceAttributeLookup forwardingToCompanyType = response
                   .FirstOrDefault(x => x.AttributeId == EnumsHelper.GetKeyValue<RequiredCompanyTypeEnum>(RequiredCompanyTypeEnum.ForwardingAgent));

                if (forwardingToCompanyType != null && !string.IsNullOrWhiteSpace(forwardingToCompanyType.MlaParams))
                {
                    // The forwarding list is filled the same way from the ForwardingAgent
                    // attribute; if it stays null, ForwardingAgent is used.
                    _forwardingToCompanyTypes = forwardingToCompanyType.MlaParams.Split(',').ToList();
                }
            }
        }
    }

    /// <summary>
    /// Initialize Crew lookup
    /// </summary>
    private void InitialiseCrewLookup()
    {
        // The saved crew is pre-selected when either the permanent id or the temporary id is
        // present, so a crew member with only a temp id is still shown.
        BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedItem = null;
        if (_landingFormDetails != null
            && (!string.IsNullOrWhiteSpace(_landingFormDetails.CrewId) || !string.IsNullOrWhiteSpace(_landingFormDetails.CrewIdTp)))
        {
            // Builds the search response only from the fields stored on the model, with no search
            // call.
            selectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new EvraTo.Contracts.Custom.Vessel.OnboardCrewSearchResponse()
            {
                CrewId = _landingFormDetails.CrewId,
                CrewTempId = _landingFormDetails.CrewIdTp,
                FirstName = _landingFormDetails.CrewForeName,
                LastName = _landingFormDetails.CrewSurname,
                MiddleName = _landingFormDetails.CrewMiddleName,
                RankId = _landingFormDetails.CrewRankId,
                RankShortCode = _landingFormDetails.CrewRankDescription,
                VesselId = _landingFormDetails.VesId
            }, NavigationContext));
        }

        if (selectedItem != null)
        {
            // One constructor overload takes an initial selection and the other does not; both
            // receive the same change callback.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, selectedItem, OnSelectedCrewChanged, true);
        }
        else
        {
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, OnSelectedCrewChanged, true);
        }

        // Assigned after construction from the id captured in the constructor, so it is null when
        // no model was given.
        CrewLookup.VesselId=_vesselId;
    }

    /// <summary>
    /// Sets crew detail for page after lookup selection change
    /// </summary>
    /// <param name="selectedCrew">selected crew</param>
    private void OnSelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
    {
        if (_landingFormDetails != null)
        {
            // Clearing first means a deselection, or an item with no Entity, leaves these four
            // fields null rather than stale.
            LandingFormDetails.CrewId = null;
            LandingFormDetails.CrewIdTp = null;
            LandingFormDetails.CrewRankDescription = null ;
            LandingFormDetails.CrewRankId =  null;

            if (selectedCrew != null && selectedCrew.Entity != null)
            {
                LandingFormDetails.CrewId = selectedCrew.Entity.CrewId;
                LandingFormDetails.CrewIdTp = selectedCrew.Entity.CrewTempId;
                LandingFormDetails.CrewRankDescription = selectedCrew.Entity.RankShortCode;
                LandingFormDetails.CrewRankId = selectedCrew.Entity.RankId;
            }
        }
    }

    /// <summary>
    /// Initialize Company lookup
    /// </summary>
    private void InitialiseCompanyLookup()
    {
        // A saved company becomes the initial selection, rebuilt from only its id and name.
        CompanySearchResponse selectedCompany = null;
        if (_landingFormDetails != null && !string.IsNullOrWhiteSpace(_landingFormDetails.LandedWithAgentCmpId))
        {
            selectedCompany = new CompanySearchResponse()
            {
                CompanyId = _landingFormDetails.LandedWithAgentCmpId,
                CompanyName = _landingFormDetails.LandedWithAgentCompanyName
            };
        }

        List<CompanyTypeEnum> types = new List<CompanyTypeEnum>();

        if (_landedWithCompanyTypes != null && _landedWithCompanyTypes.Any())
        {
            // Each configured key is turned into an enum member name by EnumsHelper and then
            // parsed into CompanyTypeEnum, so the lookup is filtered to every configured type.
            types.AddRange(_landedWithCompanyTypes.Select(x => (CompanyTypeEnum)Enum.Parse(typeof(CompanyTypeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(CompanyTypeEnum), x))));
        }
        else
        {
            // With nothing configured, the landed-with lookup searches only Agent companies.
            types.Add(CompanyTypeEnum.Agent);
        }

        // The lookup is created only once, so a second GetTabData run keeps the existing lookup
        // and its original type filter.
        if (_companyLookup == null)
        {
            CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { CompanyTypes = types, ShowCurrency = false, SelectedItem = selectedCompany }, OnSelectedCompanyChanged);
        }
    }

    /// <summary>
    ///  updated the landed with company details after landed with company change
    /// </summary>
    /// <param name="selectedCompany">selected company item</param>
    private void OnSelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
    {
        if (_landingFormDetails != null)
        {
            // Cleared first so that clearing the lookup also clears the stored company.
            _landingFormDetails.LandedWithAgentCmpId = null;
            _landingFormDetails.LandedWithAgentCompanyName = null;

            if (selectedCompany != null && selectedCompany.Entity != null)
            {
                _landingFormDetails.LandedWithAgentCmpId = selectedCompany.Entity.CompanyId;
                _landingFormDetails.LandedWithAgentCompanyName = selectedCompany.Entity.CompanyName;
            }

            // For calibration landings the receiving company mirrors the landed-with choice. The
            // ?. operators mean a cleared selection also clears the receiving id and name.
            if(ReceivingCompanyLookup != null && LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue<InventoryLandingFormData.LandingFormType>(InventoryLandingFormData.LandingFormType.LandingForCalibration))
            {
                ReceivingCompanyLookup.SelectedItem = selectedCompany;
                _landingFormDetails.ReceivingAgentCmpId = selectedCompany?.Entity?.CompanyId;
                _landingFormDetails.ReceivingAgentCompanyName = selectedCompany?.Entity?.CompanyName;
            }
        }
    }

    /// <summary>
    /// Initialize for warding company lookup
    /// </summary>
    private void InitialiseForwardingCompanyLookup()
    {
        CompanySearchResponse selectedCompany = null;
        if (_landingFormDetails != null && !string.IsNullOrWhiteSpace(_landingFormDetails.ForwardingAgentCmpId))
        {
            selectedCompany = new CompanySearchResponse()
            {
                CompanyId = _landingFormDetails.ForwardingAgentCmpId,
                CompanyName = _landingFormDetails.ForwardingAgentCompanyName
            };
        }

        List<CompanyTypeEnum> types = new List<CompanyTypeEnum>();

        if (_forwardingToCompanyTypes != null && _forwardingToCompanyTypes.Any())
        {
            // Forwarding uses its own configured list, parsed the same way as the landed-with
            // types.
            types.AddRange(_forwardingToCompanyTypes.Select(x => (CompanyTypeEnum)Enum.Parse(typeof(CompanyTypeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(CompanyTypeEnum), x))));
        }
        else
        {
            // The default filter when no forwarding types are configured.
            types.Add(CompanyTypeEnum.ForwardingAgent);
        }

        // Created once only, like the landed-with lookup.
        if (_forwardingCompanyLookup == null)
        {
            ForwardingCompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { CompanyTypes = types, ShowCurrency = false, SelectedItem = selectedCompany }, OnSelectedForwardingCompanyChanged);
        }
    }

    /// <summary>
    /// Initialize Supplier Company lookup
    /// </summary>
    private void InitialiseSupplierCompanyLookup()
    {
        CompanySearchResponse selectedCompany = null;
        // The saved supplier id and name are pre-selected when an id is present.
        if (_landingFormDetails != null && !string.IsNullOrWhiteSpace(_landingFormDetails.SupplierAgentCmpId))
        {
            selectedCompany = new CompanySearchResponse()
            {
                CompanyId = _landingFormDetails.SupplierAgentCmpId,
                CompanyName = _landingFormDetails.SupplierAgentCompanyName
            };
        }

        if (_supplierCompanyLookup == null)
        {
            // The filter depends on the landing type: Warehouse for LandingToWarehouse and
            // Supplier for every other type; the configured type lists are not used here.
            SupplierCompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { CompanyTypes = _landingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue<InventoryLandingFormData.LandingFormType>(InventoryLandingFormData.LandingFormType.LandingToWarehouse) ? new List<CompanyTypeEnum>() { CompanyTypeEnum.Warehouse } : new List<CompanyTypeEnum>() { CompanyTypeEnum.Supplier }, ShowCurrency = false, SelectedItem = selectedCompany }, OnSelectedSupplierCompanyChanged);
        }
    }

    /// <summary>
    /// Initialize Receiving Company lookup
    /// </summary>
    private void InitialiseReceivingCompanyLookup()
    {
        CompanySearchResponse selectedCompany = null;
        if (_landingFormDetails != null && !string.IsNullOrWhiteSpace(_landingFormDetails.ReceivingAgentCmpId))
        {
            selectedCompany = new CompanySearchResponse()
            {
                CompanyId = _landingFormDetails.ReceivingAgentCmpId,
                CompanyName = _landingFormDetails.ReceivingAgentCompanyName
            };
        }

        List<CompanyTypeEnum> types = new List<CompanyTypeEnum>();

        // The receiving lookup reuses the landed-with configured types, with Agent as the default,
        // so it searches the same kinds of company.
        if (_landedWithCompanyTypes != null && _landedWithCompanyTypes.Any())
        {
            types.AddRange(_landedWithCompanyTypes.Select(x => (CompanyTypeEnum)Enum.Parse(typeof(CompanyTypeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(CompanyTypeEnum), x))));
        }
        else
        {
            types.Add(CompanyTypeEnum.Agent);
        }

        // Created once only, like the other company lookups.
        if (_receivingCompanyLookup == null)
        {
            ReceivingCompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { CompanyTypes = types, ShowCurrency = false, SelectedItem = selectedCompany }, OnSelectedReceivingCompanyChanged);
        }
    }

    /// <summary>
    ///  updated the forwarding company details after forwarding company change
    /// </summary>
    /// <param name="selectedCompany">selected company item</param>
    private void OnSelectedForwardingCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
    {
        if (_landingFormDetails != null)
        {
            // Clear-then-copy, the same as the other lookup callbacks, so a cleared selection
            // leaves nulls.
            _landingFormDetails.ForwardingAgentCmpId = null;
            _landingFormDetails.ForwardingAgentCompanyName = null;

            if (selectedCompany != null && selectedCompany.Entity != null)
            {
                _landingFormDetails.ForwardingAgentCmpId = selectedCompany.Entity.CompanyId;
                _landingFormDetails.ForwardingAgentCompanyName = selectedCompany.Entity.CompanyName;
            }
        }
    }

    /// <summary>
    ///  updated the supplier company details after supplier company change
    /// </summary>
    /// <param name="selectedCompany">selected company item</param>
    private void OnSelectedSupplierCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
    {
        if (_landingFormDetails != null)
        {
            // Clear-then-copy for the supplier id and name.
            _landingFormDetails.SupplierAgentCmpId = null;
            _landingFormDetails.SupplierAgentCompanyName = null;

            if (selectedCompany != null && selectedCompany.Entity != null)
            {
                _landingFormDetails.SupplierAgentCmpId = selectedCompany.Entity.CompanyId;
                _landingFormDetails.SupplierAgentCompanyName = selectedCompany.Entity.CompanyName;
            }
        }
    }

    /// <summary>
    ///  updated the receiving company details after company change
    /// </summary>
    /// <param name="selectedCompany">selected company item</param>
    private void OnSelectedReceivingCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
    {
        if (_landingFormDetails != null)
        {
            // Clear-then-copy for the receiving id and name.
            _landingFormDetails.ReceivingAgentCmpId = null;
            _landingFormDetails.ReceivingAgentCompanyName = null;

            if (selectedCompany != null && selectedCompany.Entity != null)
            {
                _landingFormDetails.ReceivingAgentCmpId = selectedCompany.Entity.CompanyId;
                _landingFormDetails.ReceivingAgentCompanyName = selectedCompany.Entity.CompanyName;
            }
        }
    }

    /// <summary>
    /// Sets Agent for Landed with lookup after agent selection 
    /// </summary>
    /// <param name="selectedAgent">selected agent</param>
    private void OnSelectedAgentChanged(AgentDetailResponseViewModel selectedAgent)
    {
        // A message sent on this tab's agent token becomes the landed-with selection, built from
        // only the company id and name. It is ignored when it arrives before GetTabData has built
        // the lookup.
        if (CompanyLookup != null && selectedAgent != null)
        {
            CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>()
            {
                Entity = new CompanySearchResponse()
                {
                    CompanyId = selectedAgent.CompanyId,
                    CompanyName = selectedAgent.Name
                }
            };
        }
    }

    /// <summary>
    /// Handle changes when Change Ship's Agent due to change in lading form detail tab
    /// </summary>
    /// <param name="notInCompanyList">notInCompanyList field value from landing form detail tab viewmodel</param>
    private void OnNotInCompanyListChanged(bool notInCompanyList)
    {
        // Only a change to true clears the forwarding selection; a change back to false leaves the
        // lookup as it is.
        if(notInCompanyList && ForwardingCompanyLookup != null)
        {
            ForwardingCompanyLookup.SelectedItem=null;
        }
    }

    /// <summary>
    /// Handle changes when Change Supplier due to change in lading form detail tab
    /// </summary>
    /// <param name="supplierNotInCompanyList">supplierNotInCompanyList field value from landing form detail tab viewmodel</param>
    private void OnSupplierNotInCompanyListChanged(bool supplierNotInCompanyList)
    {
        // Only a change to true clears the supplier selection; false leaves it unchanged.
        if (supplierNotInCompanyList && SupplierCompanyLookup != null)
        {
            SupplierCompanyLookup.SelectedItem = null;
        }
    }

    /// <summary>
    /// Handle changes when Change SameAsLandingDetails due to change in lading form detail tab
    /// </summary>
    /// <param name="sameAsLandingDetails">sameAsLandingDetails field value from landing form detail tab viewmodel</param>
    private void OnSameAsLandingDetailsChanged(bool sameAsLandingDetails)
    {
        // Copies only when a landed-with company is already selected.
        if (sameAsLandingDetails && CompanyLookup != null && CompanyLookup.SelectedItem != null)
        {
            var selectedItem = CompanyLookup.SelectedItem;

            // The receiving lookup is filled only for calibration landings and only when it is
            // still empty, so an existing receiving choice is never overwritten here.
            if(ReceivingCompanyLookup!=null && ReceivingCompanyLookup.SelectedItem==null && LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue<InventoryLandingFormData.LandingFormType>(InventoryLandingFormData.LandingFormType.LandingForCalibration))
            {
                ReceivingCompanyLookup.SelectedItem = selectedItem;
                _landingFormDetails.ReceivingAgentCmpId = selectedItem.Entity.CompanyId;
                _landingFormDetails.ReceivingAgentCompanyName = selectedItem.Entity.CompanyName;
            }
        }
        else if(!sameAsLandingDetails)
        {
            // Unchecking clears the receiving company on the lookup and on the model, whatever the
            // landing type.
            if (ReceivingCompanyLookup != null)
            {
                ReceivingCompanyLookup.SelectedItem = null;
            }
            _landingFormDetails.ReceivingAgentCmpId = null;
            _landingFormDetails.ReceivingAgentCompanyName = null;
        }
    }

    /// <summary>
    /// Sets list of countries
    /// </summary>
    /// <param name="token">requested cancellation token</param>
    /// <returns>Task to track execution</returns>
    private async Task GetCountries(CancellationToken token)
    {
        // Countries are requested only while CountryList is null, so a successful load is reused
        // by later calls.
        if (CountryList == null)
        {
            List<Lookup> result = null;

            try
            {
                // If this is cancelled, result stays null and CountryList stays null, so the next
                // GetTabData call requests the countries again.
                result = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, token);
            }
            catch (OperationCanceledException)
            { }

            if (result != null)
            {
                CountryList = result;
            }
        }
    }

    private bool CanNavigateItemsTab()
    {
        // Enabled only when at least one item exists; a count of 0 keeps the command disabled.
        return TotalItemsCount > 0;
    }

    /// <summary>
    /// Navigate to Items Tab
    /// </summary>
    private void NavigateItemsTab()
    {
        // The handler is supplied by the owner of this tab; with none attached, executing the
        // command does nothing.
        OnItemsCountSelected?.Invoke();
    }
    private bool CanNavigateViewSupplierDetails()
    {
        // Requires a non-null, non-empty list of supplier ids.
        return _supplierIds != null && _supplierIds.Any();
    }

    /// <summary>
    /// Navigate to view details dialog page
    /// </summary>
    private void NavigateViewSupplierDetails()
    {
        // Passes this tab's ID as ParentId along with the current supplier id list itself, not a
        // copy.
        LandingFormNavigationParameter navigationParameter = new LandingFormNavigationParameter { ParentId = ID, SupplierIds = _supplierIds };
        VMService.ModuleNavigationService.InventoryLandingForm.NavigateToSupplierDetailsDialogView(NavigationContext, navigationParameter);
    }

    /// <summary>
    /// raise can execute changed on commands
    /// </summary>
    private void RaiseCommandChanges()
    {
        // Null checks are needed because the commands exist only after the view first reads them.
        if (_navigateItemTabCommand != null)
        { _navigateItemTabCommand.RaiseCanExecuteChanged(); }
        if (_navigateViewSupplierDetailsCommand != null)
        { _navigateViewSupplierDetailsCommand.RaiseCanExecuteChanged(); }
    }

    /// <summary>
    /// set supplier ids 
    /// </summary>
    /// <param name="supplierIds">supplier ids</param>
    public void SetSupplierIds(List<string> supplierIds)
    {
        // The caller's list is stored by reference. Cleanup later calls Clear on it, which also
        // empties the caller's list.
        _supplierIds = supplierIds;
        RaiseCommandChanges();
    }
    private void OnSelectedSupplierChanged(SupplierDetailResponseViewModel selectedSupplierResponseData)
    {
        // Supplier details from the messenger fill the forwarding lookup, not the supplier lookup,
        // using only the company id and name.
        if (ForwardingCompanyLookup != null && selectedSupplierResponseData != null)
        {
            ForwardingCompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>()
            {
                Entity = new CompanySearchResponse()
                {
                    CompanyId = selectedSupplierResponseData.CompanyId,
                    CompanyName = selectedSupplierResponseData.Name
                }
            };
        }
    }

    /// <summary>
    /// Sets landing form type label
    /// </summary>
    private void SetLandingTypeText()
    {
        // The backing field is written directly and then raised by hand. An unmatched type keeps
        // the previous label, which is null at construction.
        if (LandingFormDetails != null && !string.IsNullOrWhiteSpace(LandingFormDetails.MlaIdLandingType))
        {
            if (LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue<InventoryLandingFormData.LandingFormType>(InventoryLandingFormData.LandingFormType.LandingForCalibration))
            { _landingFormTypeLabel = "Calibration/Repair"; }
            else if (LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue<InventoryLandingFormData.LandingFormType>(InventoryLandingFormData.LandingFormType.LandingToWarehouse))
            { _landingFormTypeLabel = "Warehouse"; }                
            else if (LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue<InventoryLandingFormData.LandingFormType>(InventoryLandingFormData.LandingFormType.LandingForSamplesOrOthers))
            { _landingFormTypeLabel = "Samples"; }               
            else if (LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue<InventoryLandingFormData.LandingFormType>(InventoryLandingFormData.LandingFormType.ReturnOfGoods))
            { _landingFormTypeLabel = "Return of Goods"; }               

            // Raised whenever a landing type is present, even if no branch matched.
            RaisePropertyChanged(() => LandingFormTypeLabel);
        }
    }

    /// <summary>
    /// Sets supplier details header
    /// </summary>
    private void SetSupplierDetailsHeader()
    {
        // Calibration and warehouse get their own headers; every other non-blank landing type gets
        // the supplier header.
        if (LandingFormDetails != null && !string.IsNullOrWhiteSpace(LandingFormDetails.MlaIdLandingType))
        {
            if (LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue<InventoryLandingFormData.LandingFormType>(InventoryLandingFormData.LandingFormType.LandingForCalibration))
            {
                _supplierDetailsHeader = "Service Provider - Delivery Details";
            }
            else if (LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue<InventoryLandingFormData.LandingFormType>(InventoryLandingFormData.LandingFormType.LandingToWarehouse))
            {
                _supplierDetailsHeader = "Warehouse - Delivery Details";
            }
            else
            {
                _supplierDetailsHeader = "Supplier - Delivery Details";
            }

            // Raised only when a landing type is present; with no model or a blank type, the
            // header stays null.
            RaisePropertyChanged(nameof(SupplierDetailsHeader));
        }
    }

    public override void Cleanup()
    {
        // Unregisters with the same tokens and handlers that were passed to Register, so both
        // messenger entries are removed.
        Messenger.Default.Unregister<AgentDetailResponseViewModel>(this, ID + "CopyAgentDetail", OnSelectedAgentChanged);
        Messenger.Default.Unregister<SupplierDetailResponseViewModel>(this, ID + "CopySupplierDetails", OnSelectedSupplierChanged);

        // Each child is cleaned up and then nulled. The model passed in by the caller is cleaned
        // up here as well, so this tab owns it from construction onward.
        if (_crewLookup != null) { _crewLookup.Cleanup(); _crewLookup = null; }
        if (_landingFormDetails != null) { _landingFormDetails.Cleanup(); _landingFormDetails = null; }
        if (_companyLookup != null) { _companyLookup.Cleanup(); _companyLookup = null; }
        if (_forwardingCompanyLookup != null) { _forwardingCompanyLookup.Cleanup(); _forwardingCompanyLookup = null; }
        if (_supplierCompanyLookup != null) { _supplierCompanyLookup.Cleanup(); _supplierCompanyLookup = null; }
        if (_receivingCompanyLookup != null) { _receivingCompanyLookup.Cleanup(); _receivingCompanyLookup = null; }

        if (_supplierIds != null)
        {
            _supplierIds.Clear();
            _supplierIds = null;
        }

        // Dropping the commands means any later access builds new ones.
        _navigateItemTabCommand = null;
        _navigateViewSupplierDetailsCommand = null;

        // Releases the owner's handler before the base cleanup runs.
        OnItemsCountSelected = null;
        base.Cleanup();
    }
}
    #endregion

}
