/*
 * Drives a vessel's start page. It builds a tab set in which some tabs appear only when a module
 * security key grants permission. On each Refresh it turns the incoming parameter into a loaded
 * vessel header; the parameter may be an encoded source string, a value the parameter transform
 * turns into a dictionary, a ready header view model, or a menu tree item. Once the header has a
 * vessel entity, Refresh records the page source, then loads the vessel's latest position and its
 * cargo specifications in parallel; the cargo specifications decide whether the cargo tab is
 * shown. Commands read the loaded header or the General tab's vessel, and Cleanup releases the
 * child view models, cached commands and the vessel-changed callback.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Cargo;
using EvraTo.Framework.Vessel.ViewModels.Start.Communications;
using EvraTo.Framework.Vessel.ViewModels.Start.Contracts;
using EvraTo.Framework.Vessel.ViewModels.Start.Crew;
using EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities;
using EvraTo.Framework.Vessel.ViewModels.Start.Equipment;
using EvraTo.Framework.Vessel.ViewModels.Start.History;
using EvraTo.Framework.Vessel.ViewModels.Start.Insurance;
using EvraTo.Framework.Vessel.ViewModels.Start.Management;
using EvraTo.Framework.Vessel.ViewModels.Start.SubViewModels;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

#endregion

namespace EvraTo.Framework.Vessel.ViewModels.Start
{
    public class StartItemViewModel : DetailViewModel<VesselPreviewViewModel>
    {
        #region Forward Declarations

        /// <summary>
        /// Callback from the owning view. It is invoked at the end of each Refresh that completes,
        /// and is cleared in Cleanup so the owner is no longer called back.
        /// </summary>
        private Action _onVesselChanged;
        /// <summary>
        /// Vessel id taken from the transformed parameter dictionary, or from the raw string
        /// parameter when the transform returns null. GetVesselHeaderDetail is given it, and
        /// GetVesselPreviewDetail reads it.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// The General tab, kept so the engine log book command can read its Vessel.
        /// InitialiseItems creates it already selected.
        /// </summary>
        private GeneralViewModel _generalViewModel;
        /// <summary>
        /// Contract supplier id from the parameter dictionary, copied onto the header's
        /// VesselDetail after loading. A later refresh without this key keeps the earlier value.
        /// </summary>
        private string _vcsId;
        /// <summary>
        /// Latest position, replaced by each RefreshHeaderDetails call; the old instance is cleaned
        /// up before the new one is fetched.
        /// </summary>
        private VesselPostionViewModel _vesselNextPosition;
        private CompanyVesselBudget _companyVesselBudgetSummary;
        /// <summary>
        /// Set only when the cargo security key grants permission. When it is null,
        /// SetVisibilityList skips all cargo tab updates.
        /// </summary>
        private CargoTabViewModel _cargoTab;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail;
        private RelayCommand _telephoneVesselCommand;
        private RelayCommand _emailVesselCommand;
        private RelayCommand _enginLogBookMasterSetupCommand;
        private RelayCommand _engineComparePerformanceCommand;
        private RelayCommand _generatorComparePerformanceCommand;
        private RelayCommand _maintainerSetupCommand;
        private RelayCommand _navigateShipsureApprovalCertificateCommand;

        #endregion

        #region Properties

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            // MvvmLight's Set raises PropertyChanged only when the new value differs from the
            // stored one.
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }

        public CompanyVesselBudget CompanyVesselBudgetSummary
        {
            get { return _companyVesselBudgetSummary; }
            set { Set(() => CompanyVesselBudgetSummary, ref _companyVesselBudgetSummary, value); }
        }

        public CargoTabViewModel CargoTab
        {
            get { return _cargoTab; }
            set { Set(() => CargoTab, ref _cargoTab, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get { return _guidanceDocumentDetail; }
            set { Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value); }
        }

        #region Command

        /// <summary>
        /// The commands below are created lazily on first access and cached. Cleanup nulls the
        /// backing fields, so a later access builds a fresh command.
        /// </summary>
        public RelayCommand TelephoneVesselCommand
        {
            get
            {
                // CanTelephoneVessel returns true, so the command is never disabled by its
                // predicate.
                return _telephoneVesselCommand ?? (_telephoneVesselCommand =
                    new RelayCommand(TelephoneVessel, CanTelephoneVessel));
            }
        }

        public RelayCommand EmailVesselCommand
        {
            get
            {
                return _emailVesselCommand ?? (_emailVesselCommand = new RelayCommand(EmailVessel, CanEmailVessel));
            }
        }

        public RelayCommand EnginLogBookMasterSetupCommand
        {
            get
            {
                // No can-execute predicate is given, so the command is always enabled. What it
                // does depends on the General tab's vessel at the time it runs.
                return _enginLogBookMasterSetupCommand ?? (_enginLogBookMasterSetupCommand =
                    new RelayCommand(ShowEnginLogBookMasterSetup));
            }
        }

        public RelayCommand EngineComparePerformanceCommand
        {
            get
            {
                return _engineComparePerformanceCommand ?? (_engineComparePerformanceCommand =
                    new RelayCommand(ShowEngineComparePerformance, CanShowEngineComparePerformance));
            }
        }

        public RelayCommand GeneratorComparePerformanceCommand
        {
            get
            {
                return _generatorComparePerformanceCommand ?? (_generatorComparePerformanceCommand =
                    new RelayCommand(ShowGeneratorComparePerformance, CanShowGeneratorComparePerformance));
            }
        }

        public RelayCommand MaintainerSetupCommand
        {
            get
            {
                return _maintainerSetupCommand ?? (_maintainerSetupCommand =
                    new RelayCommand(NavigateToMaintainerSetup));
            }
        }

        public RelayCommand NavigateShipsureApprovalCertificateCommand
        {
            get
            {
                return _navigateShipsureApprovalCertificateCommand ?? (_navigateShipsureApprovalCertificateCommand =
                           new RelayCommand(NavigateToGuidanceDocument));
            }
        }

        #endregion

        #endregion

        #region Constructor 

        /// <summary>
        /// Read with "as bool?", so a missing or non-bool value becomes null and leaves the tab
        /// selection unchanged.
        /// </summary>
        private bool? _isDimensionTab = false;
        private bool? _isCargoTab = false;
        /// <summary>
        /// Unlike the nullable flags, this one is read with a hard cast, so a non-bool value in the
        /// dictionary throws an InvalidCastException.
        /// </summary>
        private bool _isManagementTabSelected = false;
        private bool? _isContractsTab = false;

        /// <summary>
        /// The callback is stored here and run after each completed Refresh.
        /// </summary>
        public StartItemViewModel(INavigationContext navigationContext, Action onVesselChanged)
            : base(navigationContext)
        {
            _onVesselChanged = onVesselChanged;
        }

        /// <summary>
        /// Design-time constructor that uses the design navigation context. The IsInDesignMode
        /// block contains no statements.
        /// </summary>
        public StartItemViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Override Method

        /// <summary>
        /// Builds the tab collection. Five tabs are always present; optional tabs are appended in a
        /// fixed order when their security key grants permission, and the audit tab is added last.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            // General starts selected. Refresh may later deselect it when a tab-selection flag
            // asks for another tab.
            _generalViewModel = new GeneralViewModel(NavigationContext) { IsSelected = true };

            TabCollectionViewModel tabItems = new TabCollectionViewModel(NavigationContext, _generalViewModel,
                new DimensionCapacitiesTabViewModel(NavigationContext),
                new EquipmentTabViewModel(NavigationContext),
                new CommunicationsTabViewModel(NavigationContext),
                new ManagementViewModel(NavigationContext));

            // Each optional tab depends on GetSecurityKey for the "Vessel" module returning
            // Permission true. Without permission the tab is never created, so the Refresh
            // selection loops find no match for it.
            if (VMService.ModuleService.GetSecurityKey("Vessel", "FBB567CE-D9DC-41F2-8FBC-36E77EC6CA8B").Permission)
            {
                tabItems.Add(new ContractsTabViewModel(NavigationContext));
            }

            if (VMService.ModuleService.GetSecurityKey("Vessel", "639D77A0-EB8D-408F-8E76-976804B2915A").Permission)
            {
                tabItems.Add(new CrewTabViewModel(this.NavigationContext));
            }

            if (VMService.ModuleService.GetSecurityKey("Vessel", "FAC1E2F3-6325-4CCE-8655-D0CB1607E2B8").Permission)
            {
                // The cargo tab starts hidden. SetVisibilityList shows it only when the vessel
                // type has cargo specifications.
                _cargoTab = new CargoTabViewModel(NavigationContext) { IsVisible = false };
                tabItems.Add(_cargoTab);
            }

            if (VMService.ModuleService.GetSecurityKey("Vessel", "2127401D-7ACE-4DBD-B36B-258BFE3B1A7B").Permission)
            {
                tabItems.Add(new InsuranceTabViewModel(this.NavigationContext));
            }

            if (VMService.ModuleService.GetSecurityKey("Vessel", "CB1917B1-0E51-4EE8-9322-E48E7750B2A6").Permission)
            {
                tabItems.Add(new GeneralArrangementViewModel(NavigationContext));
            }

            // The audit tab is added without any permission check.
            tabItems.Add(new VesselAuditTabViewModel(this.NavigationContext));

            return tabItems;
        }


        /// <summary>
        /// Declared async void, so callers cannot await it and the method resumes on its own after
        /// each await. The parameter type decides how the vessel header is obtained.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // The previous token is released before a new one is created. Loads started by an
            // earlier refresh are tied to the old token, and the loads below use the new one.
            base.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            if (parameter is Dictionary<string, object> || parameter is string)
            {
                // A string is first treated as encoded source parameters. GetAllSourceParameters
                // fills a fresh header view model from it, and the result may be null.
                if (parameter is string)
                {
                    VesselHeaderDetail = ContextDataHelper.GetAllSourceParameters(new VesselHeaderDetailViewModel(NavigationContext, string.Empty), parameter as string) as VesselHeaderDetailViewModel;
                }

                // The transform path runs for dictionaries, or for strings that could not be
                // decoded into a header.
                if (!(parameter is string) || VesselHeaderDetail == null)
                {
                    Dictionary<string, object> param = await VesselViewModelLocator.ParameterTransform.
                        Transform(parameter);

                    if (param != null)
                    {
                        Dictionary<string, object> parameterDictionary = param;

                        // Read with "as string", so a non-string value leaves _vesselId null and
                        // the header is loaded with a null id.
                        if (parameterDictionary.ContainsKey("VesselId"))
                        {
                            _vesselId = parameterDictionary["VesselId"] as string;
                        }

                        if (parameterDictionary.ContainsKey("VesselContractSupplierId"))
                        {
                            _vcsId = parameterDictionary["VesselContractSupplierId"] as string;
                        }

                        // Each selection flag deselects General and selects its matching tab. If
                        // several flags are true, several tabs end up with IsSelected set. If the
                        // flag's tab was not created for lack of permission, General is still
                        // deselected and this code selects nothing.
                        if (parameterDictionary.ContainsKey("IsManagementTabSelected"))
                        {
                            _isManagementTabSelected =  (bool) parameterDictionary["IsManagementTabSelected"];
                            if (_isManagementTabSelected)
                            {
                                foreach (var tabItem in Items)
                                {
                                    // Exact type comparison, so a subclass of these tab types does
                                    // not match.
                                    if (tabItem.GetType() == typeof (GeneralViewModel))
                                    {
                                        var tab = tabItem as GeneralViewModel;
                                        if (tab != null) tab.IsSelected = false;
                                    }
                                    else  if (tabItem.GetType() == typeof (ManagementViewModel))
                                    {
                                        var tab = tabItem as ManagementViewModel;
                                        if (tab != null) tab.IsSelected = true;
                                    }
                                }
                            }
                        }

                        if (parameterDictionary.ContainsKey("IsDimensionTabSelected"))
                        {
                            // Example: {"IsDimensionTabSelected": true} deselects General and
                            // selects the dimension and capacities tab; a value of "true" as a
                            // string gives null, and nothing changes.
                            _isDimensionTab = parameterDictionary["IsDimensionTabSelected"] as bool?;

                            if (_isDimensionTab != null && _isDimensionTab.Value)
                            {
                                foreach (var tabItem in Items)
                                {
                                    if (tabItem.GetType() == typeof (GeneralViewModel))
                                    {
                                        var tab = tabItem as GeneralViewModel;
                                        if (tab != null) tab.IsSelected = false;
                                    }
                                    else if (tabItem.GetType() == typeof(DimensionCapacitiesTabViewModel))
                                    {
                                        var tab = tabItem as DimensionCapacitiesTabViewModel;
                                        if (tab != null) tab.IsSelected = true;
                                    }
                                }
                            }
                        }

                        if (parameterDictionary.ContainsKey("IsCargoTabSelected"))
                        {
                            // The cargo tab can be selected here even while it is still hidden,
                            // since its visibility is set later by SetVisibilityList.
                            _isCargoTab = parameterDictionary["IsCargoTabSelected"] as bool?;

                            if (_isCargoTab != null && _isCargoTab.Value)
                            {
                                foreach (var tabItem in Items)
                                {
                                    if (tabItem.GetType() == typeof(GeneralViewModel))
                                    {
                                        var tab = tabItem as GeneralViewModel;
                                        if (tab != null) tab.IsSelected = false;
                                    }
                                    else if (tabItem.GetType() == typeof(CargoTabViewModel))
                                    {
                                        var tab = tabItem as CargoTabViewModel;
                                        if (tab != null) tab.IsSelected = true;
                                    }
                                }
                            }
                        }

                        if (parameterDictionary.ContainsKey("IsContractsTabSelected"))
                        {
                            _isContractsTab = parameterDictionary["IsContractsTabSelected"] as bool?;

                            if (_isContractsTab != null && _isContractsTab.Value)
                            {
                                foreach (var tabItem in Items)
                                {
                                    if (tabItem.GetType() == typeof(GeneralViewModel))
                                    {
                                        var tab = tabItem as GeneralViewModel;
                                        if (tab != null) tab.IsSelected = false;
                                    }
                                    else if (tabItem.GetType() == typeof(ContractsTabViewModel))
                                    {
                                        var tab = tabItem as ContractsTabViewModel;
                                        if (tab != null) tab.IsSelected = true;
                                    }
                                }
                            }
                        }

                        if (parameterDictionary.ContainsKey("IsInsuranceTabSelected"))
                        {
                            // Hard cast, as with the management flag. This branch only selects the
                            // insurance tab and does not deselect General.
                            bool  _isInsuranceTabSelected = (bool) parameterDictionary["IsInsuranceTabSelected"];
                            if (_isInsuranceTabSelected)
                            {
                                foreach (var tabItem in Items)
                                {
                                    if (tabItem.GetType() == typeof(InsuranceTabViewModel))
                                    {
                                        ((InsuranceTabViewModel)tabItem).IsSelected = true;
                                  }
                                }
                            }
                        }
                    }
                    else
                    {
                        // When the transform returns null, the raw parameter is used as the vessel
                        // id; a dictionary parameter gives null here.
                        _vesselId = parameter as string;
                    }

                    // Loads or reloads the header for the chosen id, reusing any header decoded
                    // earlier in this refresh.
                    await GetVesselHeaderDetail(_vesselId);

                    // The header exists once the load above has run, so the supplier id is
                    // applied to it afterwards.
                    if (!string.IsNullOrEmpty(_vcsId) && this.VesselHeaderDetail.VesselDetail != null)
                    {
                        // Applied after the load so that the freshly loaded VesselDetail carries
                        // the supplier id.
                        this.VesselHeaderDetail.VesselDetail.VcsId = _vcsId;
                    }
                }
            }
            else if (parameter is VesselHeaderDetailViewModel)
            {
                // A ready header view model is used as it is, with no load.
                VesselHeaderDetail = parameter as VesselHeaderDetailViewModel;
            }
            else
            {
                // Any other parameter is treated as a menu tree item, and its entity's Identifier
                // is used as the vessel id. A different type makes param null.
                FilterItemTree<EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>
                    param = parameter as FilterItemTree<EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>;
                await GetVesselHeaderDetail(param.Entity.Identifier);
            }

            // The page source and follow-up loads run only when the header, its detail and the
            // detail's entity are all present.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && VesselHeaderDetail.VesselDetail.Entity != null)
            {
                // The page source carries tags generated from the header, and navigation details
                // that point back to this view with the header as parameter.
                PageSourceParameters req = new PageSourceParameters
                {

                    PageTags = ContextDataHelper.GenerateSourceTags(VesselHeaderDetail),
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "Vessel",
                        ViewName = "VesselStartItemView",
                        Param = VesselHeaderDetail
                    }
                };

                base.SetURL(req);
                // The position load and the cargo specification load run concurrently and share
                // the refresh's cancellation token. Refresh continues once both finish.
                await Task.WhenAll(RefreshHeaderDetails(VesselHeaderDetail.VesselDetail, cancelToken),
                    SetVisibilityList(VesselHeaderDetail.VesselDetail.Entity.VgtId, cancelToken));
            }

            // The base refresh receives the vessel preview from the header, after which the
            // owner's callback is notified.
            base.Refresh(VesselHeaderDetail.VesselDetail);

            if (this._onVesselChanged != null)
                this._onVesselChanged.Invoke();
        }

        #region Command Methods

        private bool CanTelephoneVessel()
        {
            return true;
        }
        private void TelephoneVessel()
        {
            if (CanTelephoneVessel())
            {
                VMService.DialogService.Alert("Not implemented");
            }
        }

        /// <summary>
        /// Holds the busy counter while it clears the old position and fetches current positions
        /// for this one vessel id. The entry with the latest DateOfArrival wins; for example, of
        /// arrivals on two dates the later one is used. With no positions, a placeholder is built
        /// from the vessel's id and name.
        /// </summary>
        private async Task RefreshHeaderDetails(VesselPreviewViewModel parameter, CancellationToken token)
        {
            AddIsBusy();

            // Cleared before the fetch, so after a cancellation or a missing entity
            // VesselNextPosition stays null.
            CleanupVesselNextPosition();
            try
            {
                if (parameter != null &&
                    parameter.Entity != null)
                {
                    var next =
                        await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(
                            new string[] { parameter.Entity.Id },
                            token);

                    VesselNextPosition = next != null && next.Any()
                        ? new VesselPostionViewModel(
                            next.OrderByDescending(x => x.DateOfArrival).FirstOrDefault(), NavigationContext)
                        : new VesselPostionViewModel(NavigationContext, parameter.Entity.Id, parameter.Entity.Name);
                }
            }
            catch (OperationCanceledException) { }

            RemoveIsBusy();
        }

        private bool CanEmailVessel()
        {
            // Returns true, so the email command is never disabled by its predicate.
            return true;
        }
        private void EmailVessel()
        {
            if (CanEmailVessel())
            {
                VMService.DialogService.Alert("Not implemented");
            }
        }

        /// <summary>
        /// When the General tab's vessel has a MetId, the MetId is compared with the keys of four
        /// engine types. On a match, the setup navigation receives VesId and the matching
        /// PropulsionType; a MetId matching none of them does nothing. A vessel with an empty MetId
        /// opens the propulsion type dialog instead.
        /// </summary>
        private void ShowEnginLogBookMasterSetup()
        {
            if (this._generalViewModel != null &&
                this._generalViewModel.Vessel != null &&
                !string.IsNullOrEmpty(this._generalViewModel.Vessel.MetId))
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                // VesId is added before the engine type is known, and every matching branch sends
                // it with the propulsion type.
                param.Add("VesId", _generalViewModel.Vessel.VesId);

                if (this._generalViewModel.Vessel.MetId
                    == EnumsHelper.GetKeyValue(EngineType.DieselSingleStageSpeedControl))
                {
                    param.Add("PropulsionType", EngineType.DieselSingleStageSpeedControl);
                    VMService.ModuleNavigationService.EngineLogBook.
                        NavigateSetupEngineLogBook(NavigationContext, param);
                }
                else if (this._generalViewModel.Vessel.MetId
                         == EnumsHelper.GetKeyValue(EngineType.GasTurbine))
                {
                    param.Add("PropulsionType", EngineType.GasTurbine);
                    VMService.ModuleNavigationService.EngineLogBook.
                        NavigateSetupEngineLogBook(NavigationContext, param);
                }
                else if (this._generalViewModel.Vessel.MetId
                         == EnumsHelper.GetKeyValue(EngineType.SteamTurbine))
                {
                    param.Add("PropulsionType", EngineType.SteamTurbine);
                    VMService.ModuleNavigationService.EngineLogBook.
                        NavigateSetupEngineLogBook(NavigationContext, param);
                }
                else if (this._generalViewModel.Vessel.MetId
                         == EnumsHelper.GetKeyValue(EngineType.DieselTwoStageSpeedControl))
                {
                    param.Add("PropulsionType", EngineType.DieselTwoStageSpeedControl);
                    VMService.ModuleNavigationService.EngineLogBook.
                        NavigateSetupEngineLogBook(NavigationContext, param);
                }
            }
            else
            {
                // With no General tab or no vessel, neither navigation happens.
                if (this._generalViewModel != null &&
                    this._generalViewModel.Vessel != null)
                {
                    VMService.ModuleNavigationService.EngineLogBook.
                        NavigatePropulsionTypeDialog(NavigationContext, this._generalViewModel.Vessel.VesId);
                }
            }
        }

        /// <summary>
        /// Accepts a ready preview view model, or loads one by _vesselId. An empty id, a
        /// cancellation or a null response falls back to an empty preview model.
        /// </summary>
        private async Task GetVesselPreviewDetail(object parameter, CancellationToken cancelToken)
        {
            VesselPreviewViewModel vesselPreviewParamters;
            if (parameter is VesselPreviewViewModel)
            {
                vesselPreviewParamters = parameter as VesselPreviewViewModel;
            }
            else
            {
                VesselPreview vesselDetail = null;

                try
                {
                    if (!string.IsNullOrWhiteSpace(this._vesselId))
                    {
                        vesselDetail =
                            await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(
                                this._vesselId,
                                cancelToken);
                    }
                }
                catch (OperationCanceledException) { }

                if (vesselDetail != null)
                {
                    vesselPreviewParamters = new VesselPreviewViewModel(vesselDetail, NavigationContext);
                }
                else
                {
                    vesselPreviewParamters = new VesselPreviewViewModel(this.NavigationContext);
                }
            }

            // The position refresh is started but not awaited, so base.Refresh runs while the
            // fetch is still in flight.
            var task = RefreshHeaderDetails(vesselPreviewParamters, cancelToken);
            base.Refresh(vesselPreviewParamters);
        }

        /// <summary>
        /// Reuses the current header when there is one and creates a header only when it is null.
        /// It then sets VesselId and awaits RefreshDetail under the busy counter.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {

            if (VesselHeaderDetail == null)
            {
                // ID comes from the base detail view model and seeds the new header.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void ShowEngineComparePerformance()
        {
            // Reads the loaded header's id. A null or empty id skips navigation.
            string vesselID = VesselHeaderDetail.VesselId;
            if (vesselID != null && !string.IsNullOrEmpty(vesselID))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationComparePerformance(vesselID);
            }
        }

        private bool CanShowEngineComparePerformance()
        {
            // Returns true, so the command's enablement does not depend on whether a header is
            // loaded.
            return true;
        }

        private void ShowGeneratorComparePerformance()
        {
        }

        private bool CanShowGeneratorComparePerformance()
        {
            // Returns true, so the generator command is never disabled by its predicate.
            return true;
        }

        /// <summary>
        /// Fetches cargo specifications for the vessel type id and releases the busy counter in
        /// finally. The cargo tab becomes visible only for a non-null, non-empty list; for example,
        /// 0 entries hide it and 3 show it. A cancellation leaves the list null and hides the tab.
        /// </summary>
        private async Task SetVisibilityList(string vgtId, CancellationToken token)
        {
            List<VesselCargoSpecification> cargoSpecificationList = null;

            AddIsBusy();

            try
            {
                cargoSpecificationList =
                    await VMService.DataService.VesselServiceCoreAPI.GetVesselCargoSpecification(vgtId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (_cargoTab != null)
            {
                _cargoTab.IsVisible = cargoSpecificationList == null ? false : cargoSpecificationList.Any() ? true : false;
                // The list and type id are passed to the cargo tab even when null or empty, so the
                // tab holds the state of the last refresh.
                this._cargoTab.VesselCargoSpecificationList = cargoSpecificationList;
                this._cargoTab.VgtId = vgtId;
            }
        }

        private void NavigateToMaintainerSetup()
        {
            // Passes the loaded header's vessel id to the maintainer setup navigation.
            this.VMService.ModuleNavigationService.Vessel.NavigateToMaintainerSetup(this.NavigationContext, this.VesselHeaderDetail.VesselId);
        }

        /// <summary>
        /// The guidance document view model is created on the first call only. Later calls keep the
        /// existing instance until Cleanup nulls it.
        /// </summary>
        private void NavigateToGuidanceDocument()
        {
            if (GuidanceDocumentDetail == null)
            {
                // Both SourceId and DctId use the vessel feedback category type key, under the
                // Marine submodule and Vessel category.
                AttachmentParameters param =
                    new AttachmentParameters
                    {
                        DocumentSubModule = SubModule.Marine,
                        Category = DocumentCategory.Vessel,
                        SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.VesselFeedback),
                        DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.VesselFeedback),
                        EtxId = "GLAS00000129"
                    };

                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(NavigationContext, param);
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Child view models are cleaned up before their references are dropped. Cached commands
        /// are nulled so a later access builds new ones, and base.Cleanup runs last, after all
        /// local state is released.
        /// </summary>
        public override void Cleanup()
        {
            if (this._onVesselChanged != null)
            {
                this._onVesselChanged = null;
            }

            // Goes through the property, so listeners see VesselNextPosition change to null.
            CleanupVesselNextPosition();

            if (_enginLogBookMasterSetupCommand != null)
            {
                _enginLogBookMasterSetupCommand = null;
            }

            if (_generalViewModel != null)
            {
                this._generalViewModel.Cleanup();
                this._generalViewModel = null;
            }

            if (_generatorComparePerformanceCommand != null)
            {
                _generatorComparePerformanceCommand = null;
            }

            if (_engineComparePerformanceCommand != null)
            {
                _engineComparePerformanceCommand = null;
            }

            if (_guidanceDocumentDetail != null)
            {
                _guidanceDocumentDetail.Cleanup();
                _guidanceDocumentDetail = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            // Repeats the earlier null checks unconditionally. This also drops the budget summary
            // and the remaining cached commands.
            _onVesselChanged = null;
            _companyVesselBudgetSummary = null;
            _telephoneVesselCommand = null;
            _emailVesselCommand = null;
            _maintainerSetupCommand = null;
            _enginLogBookMasterSetupCommand = null;
            _navigateShipsureApprovalCertificateCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Cleans up the current position view model, then sets the property to null.
        /// RefreshHeaderDetails calls this before each fetch, and Cleanup calls it as well.
        /// </summary>
        private void CleanupVesselNextPosition()
        {
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
        }
        #endregion

        #endregion
    }
}
