/*
 * Backs the details tab of the landing form confirmation screen. It wraps a
 * ConfirmLandingFormDetailViewModel and keeps five lookup controls (crew, landed-with agent,
 * forwarding agent, supplier and receiving agent) in step with that object's id and name fields.
 * The constructor registers two messenger channels keyed on the tab ID and subscribes to three
 * change events on the details object. It then starts GetTabData without awaiting it; that loads
 * configured company types and countries in parallel and only then builds the lookups. Each lookup
 * callback clears its pair of fields on the details object before refilling them from the chosen
 * entity. Validate merges the details object's own checks with conditional checks, and Cleanup
 * removes the subscriptions and releases the children.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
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
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
using LandingFormType = EvraTo.Framework.InventoryLandingForm.ViewModel.Data.LandingFormType;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ConfirmLandingForm
{
    /// <summary>
    /// Tab item shown under the title "DETAILS"; the two boolean flags are passed unchanged to
    /// TabItemViewModel.
    /// </summary>
    public class ConfirmLandingFormDetailTabViewModel : TabItemViewModel
    {
        #region EventHandlers

        /// <summary>
        /// Callback run by NavigateItemsTabCommand; if it is null, executing the command does
        /// nothing. Cleanup sets it back to null.
        /// </summary>
        public Action OnItemsCountSelected;

        #endregion EventHandlers

        #region Fields

        /// <summary>
        /// Copied from the details object's VesId in the constructor and assigned to
        /// CrewLookup.VesselId each time the crew lookup is built.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Company type key values taken from the comma-separated MlaParams of the landed-with
        /// attribute. The landed-with and receiving lookups both use them. While this is null or
        /// empty, both lookups fall back to SupplyAgent.
        /// </summary>
        private List<string> _landedWithCompanyTypes;
        /// <summary>
        /// Company type key values for the forwarding lookup, filled the same way as the
        /// landed-with list; while this is null or empty the lookup falls back to FreightForwarder.
        /// </summary>
        private List<string> _forwardingToCompanyTypes;
        /// <summary>
        /// Set only through SetSupplierIds. A non-empty list enables
        /// NavigateViewSupplierDetailsCommand and is passed to the supplier details dialog.
        /// </summary>
        private List<string> _supplierIds;
        #endregion

        #region Properties

        /// <summary>
        /// The details object shared with the view. The lookup callbacks and the two messenger
        /// handlers write its company and crew fields. It is assigned once in the constructor and
        /// released in Cleanup.
        /// </summary>
        private ConfirmLandingFormDetailViewModel _landingFormDetails;
        public ConfirmLandingFormDetailViewModel LandingFormDetails
        {
            get { return _landingFormDetails; }
            set { Set(() => LandingFormDetails, ref _landingFormDetails, value); }
        }

        private OnBoardCrewLookupControlViewModel _crewLookup;
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        private CompanyLookupControlViewModel _companyLookup;
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set { Set(() => CompanyLookup, ref _companyLookup, value); }
        }

        private CompanyLookupControlViewModel _forwardingCompanyLookup;
        public CompanyLookupControlViewModel ForwardingCompanyLookup
        {
            get { return _forwardingCompanyLookup; }
            set { Set(() => ForwardingCompanyLookup, ref _forwardingCompanyLookup, value); }
        }

        private CompanyLookupControlViewModel _supplierCompanyLookup;
        public CompanyLookupControlViewModel SupplierCompanyLookup
        {
            get { return _supplierCompanyLookup; }
            set { Set(() => SupplierCompanyLookup, ref _supplierCompanyLookup, value); }
        }

        private CompanyLookupControlViewModel _receivingCompanyLookup;
        public CompanyLookupControlViewModel ReceivingCompanyLookup
        {
            get { return _receivingCompanyLookup; }
            set { Set(() => ReceivingCompanyLookup, ref _receivingCompanyLookup, value); }
        }

        private List<Lookup> _countryList;
        public List<Lookup> CountryList
        {
            get { return _countryList; }
            set { Set(() => CountryList, ref _countryList, value); }
        }

        private List<PreferredCommEnum> _preferredCommunicationList;
        public List<PreferredCommEnum> PreferredCommunicationList
        {
            get { return _preferredCommunicationList; }
            set { Set(() => PreferredCommunicationList, ref _preferredCommunicationList, value); }
        }

        /// <summary>
        /// Item total that gates NavigateItemsTabCommand; the command is enabled only when this is
        /// above zero.
        /// </summary>
        private int _totalItemsCount;
        public int TotalItemsCount
        {
            get { return _totalItemsCount; }
            set
            {
                // Set returns true only when the value really changes, so setting the same count
                // again does not re-query the commands.
                if (Set(() => TotalItemsCount, ref _totalItemsCount, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// No command predicate in this class reads this count, but a real change still re-queries
        /// both commands.
        /// </summary>
        private int _distinctPackageCount;
        public int DistinctPackageCount
        {
            get { return _distinctPackageCount; }
            set
            {
                if (Set(() => DistinctPackageCount, ref _distinctPackageCount, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// SetSupplierDetailsHeader writes the backing field directly and raises the change itself,
        /// so the setter is not used in this class.
        /// </summary>
        private string _supplierDetailsHeader;
        public string SupplierDetailsHeader
        {
            get { return _supplierDetailsHeader; }
            set { Set(() => SupplierDetailsHeader, ref _supplierDetailsHeader, value); }
        }

        #endregion Properties

        #region RelayCommand        

        /// <summary>
        /// Created lazily on first access. Because Cleanup nulls the field, a later access would
        /// build a fresh command.
        /// </summary>
        private RelayCommand _navigateItemTabCommand;
        public RelayCommand NavigateItemsTabCommand
        {
            get
            {
                // CanNavigateItemsTab is evaluated against TotalItemsCount; RaiseCommandChanges
                // asks bound controls to re-check it.
                return _navigateItemTabCommand ?? (_navigateItemTabCommand =
                    new RelayCommand(NavigateItemsTab, CanNavigateItemsTab));
            }
        }

        private RelayCommand _navigateViewSupplierDetailsCommand;
        public RelayCommand NavigateViewSupplierDetailsCommand
        {
            get
            {
                // Enabled by CanNavigateViewSupplierDetails, which depends on the list stored by
                // SetSupplierIds.
                return _navigateViewSupplierDetailsCommand ?? (_navigateViewSupplierDetailsCommand =
                    new RelayCommand(NavigateViewSupplierDetails, CanNavigateViewSupplierDetails));
            }
        }

        #endregion RelayCommand

        #region Constructor
        /// <summary>
        /// The messenger tokens are ID plus a suffix, so only messages sent for this particular tab
        /// instance reach its handlers. GetTabData is started but not awaited, so the constructor
        /// returns before any lookup exists. Until the loads finish, the lookup properties are
        /// null; the handlers check for null to cover that window.
        /// </summary>
        public ConfirmLandingFormDetailTabViewModel(INavigationContext context, ConfirmLandingFormDetailViewModel landingFormDetails) : base(context, "DETAILS", true, true)
        {
            Messenger.Default.Register<AgentDetailResponseViewModel>(this, ID + "CopyAgentDetail", OnSelectedAgentChanged);
            Messenger.Default.Register<SupplierDetailResponseViewModel>(this, ID + "CopySupplierDetails", OnSelectedSupplierChanged);
            LandingFormDetails = landingFormDetails;
            if (LandingFormDetails != null)
            {
                // These subscriptions are made only when a details object was supplied; with null,
                // no event handlers or header text are set up.
                LandingFormDetails.NotInCompanyListChanged += OnNotInCompanyListChanged;
                LandingFormDetails.SupplierNotInCompanyListChanged += OnSupplierNotInCompanyListChanged;
                LandingFormDetails.SameAsLandingDetailsChanged += OnSameAsLandingDetailsChanged;
                // This is the same ID that prefixes the messenger tokens above and is sent as
                // ParentId to the supplier details dialog.
                LandingFormDetails.ParentId = ID;
                // Read through the backing field, which at this point holds the same object as
                // LandingFormDetails.
                _vesselId = _landingFormDetails.VesId;
            }
            // The task is kept only in a local. The code before its first await runs here
            // synchronously: it sets the busy state and replaces the cancellation token.
            var cList = GetTabData();
            // Runs synchronously, so the header text is in place before any data has loaded.
            SetSupplierDetailsHeader();
        }

        /// <summary>
        /// Design-time constructor. Only in design mode does it create empty lookups so the
        /// designer has something to bind to. There is no details object, no messenger registration
        /// and no data load.
        /// </summary>
        public ConfirmLandingFormDetailTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", true, true)
        {
            if (IsInDesignMode)
            {
                CrewLookup = new OnBoardCrewLookupControlViewModel(Common.Services.Default.NavigationContext.DesignContext());
                CompanyLookup = new CompanyLookupControlViewModel(Common.Services.Default.NavigationContext.DesignContext());
                ForwardingCompanyLookup = new CompanyLookupControlViewModel(Common.Services.Default.NavigationContext.DesignContext());
                SupplierCompanyLookup = new CompanyLookupControlViewModel(Common.Services.Default.NavigationContext.DesignContext());
                ReceivingCompanyLookup = new CompanyLookupControlViewModel(Common.Services.Default.NavigationContext.DesignContext());
            }
        }

        /// <summary>
        /// Each extra check is written as "X &amp;&amp; allValid" with X first, so every
        /// sub-validation runs and can show its own errors even after an earlier failure. For
        /// example, if the details object is invalid and the freight block is also filled in
        /// wrongly, both report errors. base.Validate() is evaluated before allValid, so it also
        /// always runs. IsTabValid reflects only this tab's own checks, not the base result.
        /// </summary>
        public override bool Validate()
        {
            var allValid = true;
            if (_landingFormDetails != null)
            {
                allValid = _landingFormDetails.Validate();
                // The free-text freight company block counts only when the "not in company list"
                // option is set and the block exists; otherwise the lookup selection is used and
                // the block is ignored.
                if (_landingFormDetails.NotInCompanyList && _landingFormDetails.FreightCompanyDetails != null)
                {
                    allValid = _landingFormDetails.FreightCompanyDetails.Validate() && allValid;
                }
                // Same rule for the free-text supplier company block, keyed on
                // SupplierNotInCompanyList.
                if(_landingFormDetails.SupplierNotInCompanyList && _landingFormDetails.SupplierCompanyDetail != null)
                {
                    allValid = _landingFormDetails.SupplierCompanyDetail.Validate() && allValid;
                }
                // A blank landing port id makes the tab invalid whatever the other results were.
                // It also shows a warning dialog on every Validate call where it is blank.
                if (string.IsNullOrWhiteSpace(_landingFormDetails.PosId))
                {
                    allValid = false;
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Landing port should be mapped to the form before confirming.");
                }

            }
            IsTabValid = allValid;
            return base.Validate() && allValid;
        }

        /// <summary>
        /// Loads the data the lookups need, then builds them. The busy counter is decremented in
        /// finally so the indicator clears even when a request throws. The previous token is
        /// released before a new one is created, so an earlier load still in flight can be
        /// cancelled.
        /// </summary>
        private async Task GetTabData()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Both requests run concurrently. Each one swallows OperationCanceledException
                // itself, so a cancel only leaves its data unset and the lookups fall back to
                // defaults. Any other exception leaves this method after the finally block, and
                // the lookups below are then not built.
                await Task.WhenAll
                (
                     GetRequiredCompanyTypes(cancelToken),
                     GetCountries(cancelToken)
                );


            }
            finally
            {
                RemoveIsBusy();
            }
            // Every value of PreferredCommEnum, in the order Enum.GetValues returns them.
            PreferredCommunicationList = Enum.GetValues(typeof(PreferredCommEnum)).Cast<PreferredCommEnum>().ToList();
            // The lookups are built only after the awaits because the Initialise methods read
            // _landedWithCompanyTypes and _forwardingToCompanyTypes. Building them earlier would
            // always use the SupplyAgent and FreightForwarder defaults.
            InitialiseCrewLookup();
            InitialiseCompanyLookup();
            InitialiseForwardingCompanyLookup();
            InitialiseSupplierCompanyLookup();
            InitialiseReceivingCompanyLookup();
        }

        /// <summary>
        /// Fetches the maintenance attributes for the RequiredCompanyTypes lookup code. It picks
        /// the two entries whose AttributeId equals the key value of the matching
        /// RequiredCompanyTypeEnum member and splits their MlaParams on commas into the company
        /// type fields.
        /// </summary>
        private async Task GetRequiredCompanyTypes(CancellationToken cancelToken)
        {
            var request = new MaintenanceAttributeRequest()
            {
                LookupCode = MaintenanceAttributeLookupCode.RequiredCompanyTypes
            };
            List<MaintenanceAttributeLookup> response = null;
            try
            {
                response = await VMService.DataService.VesselPMSService.GetMaintenanceAttributesBySearchParam(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            // A null or empty response, a missing attribute or a blank MlaParams leaves the
            // corresponding field as it was (null on first load).
            if (response != null && response.Any())
            {
                var landedWithCompanyType = response.FirstOrDefault(x => x.AttributeId == EnumsHelper.GetKeyValue(RequiredCompanyTypeEnum.LandedWithCompanyTypes));
                if (landedWithCompanyType != null && !string.IsNullOrWhiteSpace(landedWithCompanyType.MlaParams))
                {
                    // Split does no trimming or filtering, so "A,B" gives ["A","B"] and "A, B"
                    // gives ["A"," B"]. Each entry is later matched as a CompanyTypeEnum key
                    // value.
                    _landedWithCompanyTypes = landedWithCompanyType.MlaParams.Split(',').ToList();
                }
                var forwardingToCompanyType = response.FirstOrDefault(x => x.AttributeId == EnumsHelper.GetKeyValue(RequiredCompanyTypeEnum.ForwardingToCompanyTypes));
                if (forwardingToCompanyType != null && !string.IsNullOrWhiteSpace(forwardingToCompanyType.MlaParams))
                {
                    _forwardingToCompanyTypes = forwardingToCompanyType.MlaParams.Split(',').ToList();
                }
            }
        }

        /// <summary>
        /// Builds the crew lookup, preselecting the stored crew member when either the permanent
        /// CrewId or the temporary CrewIdTp is set. Unlike the company lookups, it has no null
        /// guard, so each call replaces CrewLookup.
        /// </summary>
        private void InitialiseCrewLookup()
        {
            BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedItem = null;
            if (_landingFormDetails != null 
                && (!string.IsNullOrWhiteSpace(_landingFormDetails.CrewId) || !string.IsNullOrWhiteSpace(_landingFormDetails.CrewIdTp)))
            {
                // The preselected item is rebuilt from the fields stored on the details object, so
                // no crew search is needed to show the current choice.
                selectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new Contracts.Custom.Vessel.OnboardCrewSearchResponse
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
                CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, selectedItem, OnSelectedCrewChanged, true);
            }
            else
            {
                CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, OnSelectedCrewChanged, true);
            }
            // Set after construction on whichever constructor branch ran above.
            CrewLookup.VesselId = _vesselId;
        }

        /// <summary>
        /// Clears the five crew fields first, so a null selection (the lookup being emptied) leaves
        /// them all null. ResponsiblePersonId prefers the permanent id and falls back to the
        /// temporary one. For example, CrewId blank and CrewTempId "T1" gives ResponsiblePersonId
        /// "T1".
        /// </summary>
        private void OnSelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            if (_landingFormDetails != null)
            {
                LandingFormDetails.CrewId = null;
                LandingFormDetails.CrewIdTp = null;
                LandingFormDetails.ResponsiblePersonId = null;
                LandingFormDetails.CrewRankDescription = null;
                LandingFormDetails.CrewRankId = null;
                if (selectedCrew != null && selectedCrew.Entity != null)
                {
                    LandingFormDetails.CrewId = selectedCrew.Entity.CrewId;
                    LandingFormDetails.CrewIdTp = selectedCrew.Entity.CrewTempId;
                    LandingFormDetails.CrewRankDescription = selectedCrew.Entity.RankShortCode;
                    LandingFormDetails.CrewRankId = selectedCrew.Entity.RankId;
                    LandingFormDetails.ResponsiblePersonId = !string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewId) ? selectedCrew.Entity.CrewId : selectedCrew.Entity.CrewTempId;
                }
            }
        }

        /// <summary>
        /// Builds the landed-with agent lookup. Each configured key value is turned into an enum
        /// member name by GetEnumItemFromKeyValue and then parsed. Enum.Parse throws if that name
        /// is not a CompanyTypeEnum member. The stored agent is preselected from its saved id and
        /// name.
        /// </summary>
        private void InitialiseCompanyLookup()
        {
            CompanySearchResponse selectedItem = null;
            if (_landingFormDetails != null && !string.IsNullOrWhiteSpace(_landingFormDetails.LandedWithAgentCmpId))
            {
                selectedItem = new CompanySearchResponse
                {
                    CompanyId = _landingFormDetails.LandedWithAgentCmpId,
                    CompanyName = _landingFormDetails.LandedWithAgentCompanyName
                };
            }
            List<CompanyTypeEnum> sCompanyTypes = new List<CompanyTypeEnum>();
            if (_landedWithCompanyTypes != null && _landedWithCompanyTypes.Any())
            {
                sCompanyTypes.AddRange(_landedWithCompanyTypes.Select(x => (CompanyTypeEnum)Enum.Parse(typeof(CompanyTypeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(CompanyTypeEnum), x))));

            }
            else
            {
                sCompanyTypes.Add(CompanyTypeEnum.SupplyAgent);
            }
            // The lookup is created only once; a repeat call keeps the existing control and its
            // current selection.
            if (_companyLookup == null)
            {
                CompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                new CompanyLookupParameters()
                {
                    CompanyTypes = sCompanyTypes,
                    ShowCurrency = false,
                    SelectedItem = selectedItem
                }, OnSelectedCompanyChanged);
            }
        }

        /// <summary>
        /// Mirrors the landed-with agent selection into the details object. For a calibration
        /// landing, it also copies the selection into the receiving lookup and receiving fields.
        /// Clearing first means a null selection blanks both name and id.
        /// </summary>
        private void OnSelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
        {
            if (_landingFormDetails != null)
            {
                _landingFormDetails.LandedWithAgentCmpId = null;
                _landingFormDetails.LandedWithAgentCompanyName = null;
                if (selectedCompany != null && selectedCompany.Entity != null)
                {
                    _landingFormDetails.LandedWithAgentCmpId = selectedCompany.Entity.CompanyId;
                    _landingFormDetails.LandedWithAgentCompanyName = selectedCompany.Entity.CompanyName;
                }
                // This mirroring applies only to the calibration landing type; for other types,
                // the receiving agent is chosen independently.
                if (ReceivingCompanyLookup != null &&
                    LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration))
                {
                    ReceivingCompanyLookup.SelectedItem = selectedCompany;
                    _landingFormDetails.ReceivingAgentCmpId = _landingFormDetails.LandedWithAgentCmpId;
                    _landingFormDetails.ReceivingAgentCompanyName = _landingFormDetails.LandedWithAgentCompanyName;
                }
            }
        }

        /// <summary>
        /// Builds the forwarding agent lookup the same way as the landed-with lookup. It uses the
        /// forwarding type list with FreightForwarder as the default, and it is created only when
        /// none exists yet.
        /// </summary>
        private void InitialiseForwardingCompanyLookup()
        {
            CompanySearchResponse selectedItem = null;
             if (_landingFormDetails != null && !string.IsNullOrWhiteSpace(_landingFormDetails.ForwardingAgentCmpId))
            {
                selectedItem = new CompanySearchResponse
                {
                    CompanyId = _landingFormDetails.ForwardingAgentCmpId,
                    CompanyName = _landingFormDetails.ForwardingAgentCompanyName
                };
             } 
             List<CompanyTypeEnum> sCompanyTypes = new List<CompanyTypeEnum>();
            if (_forwardingToCompanyTypes != null && _forwardingToCompanyTypes.Any())
            {
                sCompanyTypes.AddRange(_forwardingToCompanyTypes.Select(x => (CompanyTypeEnum)Enum.Parse(typeof(CompanyTypeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(CompanyTypeEnum), x))));

            }
            else
            {
                sCompanyTypes.Add(CompanyTypeEnum.FreightForwarder);
            }
            if (_forwardingCompanyLookup == null)
            {
                ForwardingCompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                new CompanyLookupParameters()
                {
                    CompanyTypes = sCompanyTypes,
                    ShowCurrency = false,
                    SelectedItem = selectedItem
                }, OnSelectedForwardingCompanyChanged);
            }
        }

        /// <summary>
        /// Stores the forwarding agent id and name on the details object; a null selection leaves
        /// both null.
        /// </summary>
        private void OnSelectedForwardingCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
        {
            if (_landingFormDetails != null)
            {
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
        /// Handles messages sent on ID + "CopyAgentDetail". Only the company id and Name are
        /// carried into the new selection. A message that arrives before the lookups exist, or that
        /// carries null, is ignored.
        /// </summary>
        private void OnSelectedAgentChanged(AgentDetailResponseViewModel selectedAgent)
        {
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
        /// Switching to a free-text freight company empties the forwarding lookup selection.
        /// Switching back does not restore the previous selection.
        /// </summary>
        private void OnNotInCompanyListChanged(bool notInCompanyList)
        {
            if (notInCompanyList && ForwardingCompanyLookup != null)
            {
                ForwardingCompanyLookup.SelectedItem = null;
            }
        }

        /// <summary>
        /// Loads the country list only while CountryList is null. After a cancel or a null result
        /// it stays null, so the next GetTabData call tries again.
        /// </summary>
        private async Task GetCountries(CancellationToken token)
        {
            if (CountryList == null)
            {
                List<Lookup> result = null;
                try
                {
                    result = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, token);
                }
                catch (OperationCanceledException) { }
                if (result != null)
                {
                    CountryList = result;
                }
            }
        }

        /// <summary>
        /// Items tab navigation needs at least one item; a count of 0 or below disables the
        /// command.
        /// </summary>
        private bool CanNavigateItemsTab()
        {
            return TotalItemsCount > 0;
        }

        /// <summary>
        /// Runs the owner-supplied callback if one is set.
        /// </summary>
        private void NavigateItemsTab()
        {
            if (OnItemsCountSelected != null)
            {
                OnItemsCountSelected();
            }
        }

        /// <summary>
        /// Null and empty supplier id lists both disable the dialog command.
        /// </summary>
        private bool CanNavigateViewSupplierDetails()
        {
            return _supplierIds != null && _supplierIds.Any();
        }

        /// <summary>
        /// Method to open the
        /// supplier details dialog
        /// </summary>
        private void NavigateViewSupplierDetails()
        {
            // The dialog receives this tab's ID as ParentId together with the list last passed to
            // SetSupplierIds.
            var navigationParameter = new LandingFormNavigationParameter
            {
                ParentId = ID,
                SupplierIds = _supplierIds
            };
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateToSupplierDetailsDialogView(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// The commands are created lazily, so either field can still be null here. Nothing is
        /// raised for a command the view has never asked for, and after Cleanup this method has no
        /// effect.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_navigateItemTabCommand != null)
            {
                _navigateItemTabCommand.RaiseCanExecuteChanged();
            }
            if (_navigateViewSupplierDetailsCommand != null)
            {
                _navigateViewSupplierDetailsCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Stores the given list reference as is. Passing null or an empty list disables the
        /// supplier details command on the re-query that follows.
        /// </summary>
        public void SetSupplierIds(List<string> supplierIds)
        {
            _supplierIds = supplierIds;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Handles messages sent on ID + "CopySupplierDetails" by writing the supplier's company id
        /// and Name into ForwardingCompanyLookup as a new selection. A null message is ignored, as
        /// is a message that arrives before that lookup exists.
        /// </summary>
        private void OnSelectedSupplierChanged(SupplierDetailResponseViewModel selectedSupplier)
        {
            if (ForwardingCompanyLookup != null && selectedSupplier != null)
            {
                ForwardingCompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>()
                {
                    Entity = new CompanySearchResponse()
                    {
                        CompanyId = selectedSupplier.CompanyId,
                        CompanyName = selectedSupplier.Name
                    }
                };
            }
        }

        /// <summary>
        /// Builds the supplier lookup. Its company type depends on the landing type:
        /// InventoryLocation for a warehouse landing and Supplier for any other value, including a
        /// null type. The stored supplier is preselected from its saved id and name.
        /// </summary>
        private void InitialiseSupplierCompanyLookup()
        {
            CompanySearchResponse selectedItem = null;
            if (_landingFormDetails != null && !string.IsNullOrWhiteSpace(_landingFormDetails.SupplierAgentCmpId))
            {
                selectedItem = new CompanySearchResponse
                {
                    CompanyId = _landingFormDetails.SupplierAgentCmpId,
                    CompanyName = _landingFormDetails.SupplierAgentCompanyName
                };
            }

            if (_supplierCompanyLookup== null)
            {
                SupplierCompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                new CompanyLookupParameters()
                {
                    CompanyTypes = LandingFormDetails.MlaIdLandingType != EnumsHelper.GetKeyValue(LandingFormType.LandingToWarehouse) ? 
                                        new List<CompanyTypeEnum>() { CompanyTypeEnum.Supplier} :
                                        new List<CompanyTypeEnum>(){CompanyTypeEnum.InventoryLocation },
                    ShowCurrency = false,
                    SelectedItem = selectedItem
                }, OnSelectedSupplierCompanyChanged);
            }
        }

        /// <summary>
        /// Builds the receiving agent lookup. It uses the same configured types as the landed-with
        /// lookup, with SupplyAgent as the default, and it is created only when none exists yet.
        /// </summary>
        private void InitialiseReceivingCompanyLookup()
        {
            CompanySearchResponse selectedItem = null;
            if (_landingFormDetails != null && !string.IsNullOrWhiteSpace(_landingFormDetails.ReceivingAgentCmpId))
            {
                selectedItem = new CompanySearchResponse
                {
                    CompanyId = _landingFormDetails.ReceivingAgentCmpId,
                    CompanyName = _landingFormDetails.ReceivingAgentCompanyName
                };
            }
            List<CompanyTypeEnum> sCompanyTypes = new List<CompanyTypeEnum>();
            if (_landedWithCompanyTypes != null && _landedWithCompanyTypes.Any())
            {
                sCompanyTypes.AddRange(_landedWithCompanyTypes.Select(x => (CompanyTypeEnum)Enum.Parse(typeof(CompanyTypeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(CompanyTypeEnum), x))));

            }
            else
            {
                sCompanyTypes.Add(CompanyTypeEnum.SupplyAgent);
            }
            if (_receivingCompanyLookup == null)
            {
                ReceivingCompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                new CompanyLookupParameters()
                {
                    CompanyTypes = sCompanyTypes,
                    ShowCurrency = false,
                    SelectedItem = selectedItem
                }, OnSelectedReceivingCompanyChanged);
            }
        }

        /// <summary>
        /// Stores the supplier company id and name on the details object; a null selection leaves
        /// both null.
        /// </summary>
        private void OnSelectedSupplierCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
        {
            if (_landingFormDetails != null)
            {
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
        /// Stores the receiving agent id and name on the details object; a null selection leaves
        /// both null.
        /// </summary>
        private void OnSelectedReceivingCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
        {
            if (_landingFormDetails != null)
            {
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
        /// Switching to a free-text supplier empties the supplier lookup selection; switching back
        /// leaves it empty.
        /// </summary>
        private void OnSupplierNotInCompanyListChanged(bool supplierNotInCompanyList)
        {
            if (supplierNotInCompanyList && SupplierCompanyLookup != null)
            {
                SupplierCompanyLookup.SelectedItem = null;
            }
        }

        /// <summary>
        /// Picks the supplier section caption from the landing type: calibration, warehouse, or any
        /// other type. When there is no details object or the type is blank, the header is not
        /// touched and stays null.
        /// </summary>
        private void SetSupplierDetailsHeader()
        {
            if(LandingFormDetails != null && 
                !string.IsNullOrWhiteSpace(LandingFormDetails.MlaIdLandingType))
            {
                if (LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration))
                {
                    _supplierDetailsHeader = "Service Provider - Delivery Details";
                }
                else if (LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue(LandingFormType.LandingToWarehouse))
                {
                    _supplierDetailsHeader = "Warehouse - Delivery Details";
                }
                else
                {
                    _supplierDetailsHeader = "Supplier - Delivery Details";
                }
                RaisePropertyChanged(() => SupplierDetailsHeader);

            }
        }

        /// <summary>
        /// Ticking the option copies the landed-with selection into the receiving agent, but only
        /// for a calibration landing where no receiving agent is chosen yet. An existing receiving
        /// choice is kept. Ticking it with no landed-with selection does nothing. Unticking clears
        /// the receiving lookup and both receiving fields, whatever the landing type.
        /// </summary>
        private void OnSameAsLandingDetailsChanged(bool sameAsLandingDetails)
        {
            if (sameAsLandingDetails && CompanyLookup != null && CompanyLookup.SelectedItem != null)
            {
                var selectedCompany = CompanyLookup.SelectedItem;
                if (ReceivingCompanyLookup != null &&
                    ReceivingCompanyLookup.SelectedItem == null &&
                    LandingFormDetails.MlaIdLandingType == EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration))
                {
                    ReceivingCompanyLookup.SelectedItem = selectedCompany;
                    _landingFormDetails.ReceivingAgentCmpId = selectedCompany.Entity.CompanyId;
                    _landingFormDetails.ReceivingAgentCompanyName = selectedCompany.Entity.CompanyName;
                }
            }
            else if (!sameAsLandingDetails)
            {
                if (ReceivingCompanyLookup != null)
                {
                    ReceivingCompanyLookup.SelectedItem = null;
                }
                _landingFormDetails.ReceivingAgentCmpId = null;
                _landingFormDetails.ReceivingAgentCompanyName = null;
            }
        }
        #endregion Constructor

        #region Dispose
        /// <summary>
        /// Unregisters with the same tokens and handlers used in the constructor, so this tab no
        /// longer receives messages for its ID. It then cleans up and drops the crew lookup, the
        /// details object, and the landed-with and forwarding lookups. The fields are nulled
        /// directly, so no property change notifications are raised. The commands and the callback
        /// are dropped before base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<AgentDetailResponseViewModel>(this, ID + "CopyAgentDetail", OnSelectedAgentChanged);
            Messenger.Default.Unregister<SupplierDetailResponseViewModel>(this, 
                                        ID + "CopySupplierDetails", OnSelectedSupplierChanged);
            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }
            if (_landingFormDetails != null)
            {
                _landingFormDetails.Cleanup();
                _landingFormDetails = null;
            }
            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }
            if (_forwardingCompanyLookup != null)
            {
                _forwardingCompanyLookup.Cleanup();
                _forwardingCompanyLookup = null;
            }
            if (_supplierIds != null)
            {
                // Clear empties the list instance that was passed to SetSupplierIds, so any other
                // holder of that same reference also sees it empty.
                _supplierIds.Clear();
                _supplierIds = null;
            }
            _navigateItemTabCommand = null;
            _navigateViewSupplierDetailsCommand = null;
            OnItemsCountSelected = null;
            base.Cleanup();
        }
        #endregion Dispose
    }
}
