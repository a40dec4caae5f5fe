/*
 * Backs the currencies and services tab of the company maintainer. Refresh stores the company
 * parameter, sets the read-only and hide flags from it, then loads services, commodities,
 * currencies and contracts in parallel under one shared cancellation token. Each loader sorts its
 * rows and fills a bindable collection, recreating the collection if Cleanup had nulled it. The
 * add commands open child views with ChildCloseAction, and the cancel and close service dialogs
 * get RefreshList; both routes rerun Refresh with the stored parameter and message the side list.
 * Selection changes in the service list re-evaluate the cancel and close commands and broadcast
 * the selected service.
 */
using CefSharp;
using CefSharp.Wpf;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Unity.Resolution;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    public partial class CompanyMaitainerCommonCurrencyAndServicesViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        #region Constructors
        /// <summary>
        /// Last parameter given to Refresh; RefreshList and OnSelected reuse it, and Cleanup sets
        /// it to null, after which RefreshList no longer reloads anything.
        /// </summary>
        CompanyMaintainerParameterWrapper _currentParameter;
        /// <summary>
        /// Set from the parameter's IsFromCompanyMaintainer flag on each Refresh; while true, the
        /// four add commands cannot execute.
        /// </summary>
        bool _isReadOnly;
        /// <summary>
        /// Only read by RefreshSideList, which copies it into the message it sends.
        /// </summary>
        bool _isCalledFromSignOffPage;
        SpecialisedObservableCollection<CommonServiceDetailsWrapper> _serviceList;
        SpecialisedObservableCollection<CompanyCurrencyViewModel> _currencyList;
        SpecialisedObservableCollection<Lookup> _contractList;
        SpecialisedObservableCollection<Lookup> _commodityList;
        /// <summary>
        /// Backing field for SelectedService; the cancel and close commands read
        /// ServiceList.SelectedItem instead.
        /// </summary>
        CommonServiceDetailsWrapper _selectedService;
        /// <summary>
        /// Backing field for IsHideServiceManipulationActions, which Refresh sets when the
        /// parameter's source module is "MDM".
        /// </summary>
        bool _isHideServiceManipulationActions;
        /// <summary>
        /// Starts every list empty so bindings have a collection before the first Refresh.
        /// </summary>
        public CompanyMaitainerCommonCurrencyAndServicesViewModel(INavigationContext navigationContext) :
            base(navigationContext, "CURRENCIES & SERVICES", false)
        {
            CurrencyList = new SpecialisedObservableCollection<CompanyCurrencyViewModel>();
            ServiceList = new SpecialisedObservableCollection<CommonServiceDetailsWrapper>();
            ContractList= new SpecialisedObservableCollection<Lookup>();
            CommodityList= new SpecialisedObservableCollection<Lookup>();
            // Wires selection changes to OnSelectedItemChanged; GetServiceList repeats this wiring
            // when it has to recreate the list after Cleanup.
            ServiceList.OnSelectedItemChanged = new Action<CommonServiceDetailsWrapper>(OnSelectedItemChanged);
        }

        /// <summary>
        /// Parameterless constructor for the designer, built on a design navigation context.
        /// </summary>
        public CompanyMaitainerCommonCurrencyAndServicesViewModel()
            :this (Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // Sample data is filled only in design mode, so running code never sees it.
                GetDesignData();
            }
        }

        #endregion

        #region Commands
        RelayCommand _serviceCommand;
        public RelayCommand ServiceCommand
        {
            get
            {
                // Built lazily on first access; Cleanup nulls the field, so the next access builds
                // a new command. CanExecute is re-read when RaiseCommandCanChanges runs.
                return _serviceCommand ?? (_serviceCommand = new RelayCommand(() => Service(), () => CanAddService()));
            }
        }
        RelayCommand _currencyCommand;
        public RelayCommand CurrencyCommand
        {
            get
            {
                // Lazily built like the service command; executable whenever the tab is not
                // read-only.
                return _currencyCommand ?? (_currencyCommand = new RelayCommand(() => Currency(), () => CanAddCurrency()));
            }
        }
        RelayCommand _contractCommand;
        public RelayCommand ContractCommand
        {
            get
            {
                // Lazily built; opens the contract view and is gated only by the read-only flag.
                return _contractCommand ?? (_contractCommand = new RelayCommand(() => Contract(), () => CanAddContract()));
            }
        }
        RelayCommand _commodityCommand;
        public RelayCommand CommodityCommand
        {
            get
            {
                // Lazily built; opens the commodity view and is gated only by the read-only flag.
                return _commodityCommand ?? (_commodityCommand = new RelayCommand(() => Commodity(), () => CanAddCommodity()));
            }
        }

        RelayCommand _cancelServiceCommand;
        public RelayCommand CancelServiceCommand
        {
            get
            {
                // Executable only when the selected service has the UnderReview status key.
                return _cancelServiceCommand ?? (_cancelServiceCommand = new RelayCommand(() => CancelService(), () => CanCancelService()));
            }
        }

        RelayCommand _closeServiceCommand;
        public RelayCommand CloseServiceCommand
        {
            get
            {
                // Executable for a selected service whose status is empty or Approved, subject to
                // the extra permission check in CanCloseService.
                return _closeServiceCommand ?? (_closeServiceCommand = new RelayCommand(() => CloseService(), () => CanCloseService()));
            }
        }
        #endregion

        #region Data Calling Methods

        /// <summary>
        /// Loads the company's services, converts them to wrappers and then announces whether any
        /// has the "EMPL" type.
        /// </summary>
        async Task GetServiceList(CancellationToken token)
        {
            // After Cleanup the list is null; it is rebuilt with the selection callback so the
            // cancel and close commands keep tracking selection.
            if (ServiceList == null)
            {
                ServiceList = new SpecialisedObservableCollection<CommonServiceDetailsWrapper>();
                ServiceList.OnSelectedItemChanged = new Action<CommonServiceDetailsWrapper>(OnSelectedItemChanged);
            }
            ServiceList.Clear();
           

            try
            {
                var result = new List<EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.SearchCompanyServicesByCompanyIdResponse>();
                    // Unlike the other three loaders, this call takes no token. A cancelled
                    // Refresh lets it finish, but its result is discarded.
                    result = await VMService.DataService.ShipsureMaintainerService.GetServicesByCompanyIdV2(this.CompanyId); ;
                    // Stops before touching the list if this Refresh was superseded, so stale rows
                    // are not added.
                    token.ThrowIfCancellationRequested();

                var services = ConvertServicesDataToViewModel(result);


                ServiceList.AddRange(services);

                // Runs only after a load that completed, so listeners see the flag for the current
                // rows.
                NotifyServiceListChanged();

            }
            catch (OperationCanceledException)
            {
                // Task Canceled no action required

            }
        }
        /// <summary>
        /// Loads the company's currencies, sorted by currency code, each wrapped in a
        /// CompanyCurrencyViewModel sharing this tab's navigation context.
        /// </summary>
        async Task GetCurrencyList(CancellationToken token)
        {
            if (CurrencyList == null)
            {
                CurrencyList = new SpecialisedObservableCollection<CompanyCurrencyViewModel>();
            }
            CurrencyList.Cleanup();

            try
            {
                // Takes the token, so the request itself can be cancelled; the catch below then
                // leaves the list as it was after Cleanup.
                var currencyList = await VMService.DataService.PurchasingDataserviceAPI.GetCurrenciesByCompanyId(CompanyId, token);

                currencyList = currencyList.OrderBy(o => o.CurrencyCode).ToList();
                CurrencyList.AddRange(currencyList.Select(x => new CompanyCurrencyViewModel(x, NavigationContext)));
            }
            catch (OperationCanceledException)
            {
                // Task Canceled no action required

            }
        }
        /// <summary>
        /// Loads the company's contracts as lookups, sorted by description.
        /// </summary>
        async Task GetContractList(CancellationToken token)
        {
            if (ContractList == null)
            {
                ContractList = new SpecialisedObservableCollection<Lookup>();
            }
            ContractList.Cleanup();

            try
            {
                var contractList = await VMService.DataService.PurchasingDataserviceAPI.GetContractsByCompanyId(new GetContractsByCompanyIdRequest() { CompanyId = CompanyId }, token);

                contractList=contractList.OrderBy(o=>o.Description).ToList();
                ContractList.AddRange(contractList);

            }
            catch (OperationCanceledException)
            {
                // Task Canceled no action required

            }
        }
        /// <summary>
        /// Loads the company's commodities as lookups, sorted by description.
        /// </summary>
        async Task GetCommodityList(CancellationToken token)
        {
            if (CommodityList == null)
            {
                CommodityList = new SpecialisedObservableCollection<Lookup>();
            }
            CommodityList.Cleanup();

            try
            {
                var commoditiesList = await VMService.DataService.PurchasingDataserviceAPI.GetCommoditiesByCompanyId(new GetCommoditiesByCompanyIdRequest() { CompanyId = CompanyId }, token);

                commoditiesList = commoditiesList.OrderBy(o => o.Description).ToList();
                CommodityList.AddRange(commoditiesList);

            }
            catch (OperationCanceledException)
            {
                // Task Canceled no action required

            }



        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Opens the services view for this company; ChildCloseAction is handed over so the lists
        /// reload when the view closes.
        /// </summary>
        void Service()
        {
            var data = new CompanyMaintainerCommonServicesParameters(ChildCloseAction, CompanyId);
            // The override key must match the constructor parameter name the resolved view model
            // expects, or the data is not injected.
            var ove = new ParameterOverrides
             {
                 { "companyMaintainerCommonServicesParameters", data }
             };
            VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateServiceView(NavigationContext, ove);

        }
        /// <summary>
        /// Blocked both in read-only mode and when the caller came from "MDM"; the other add
        /// commands check only read-only.
        /// </summary>
        bool CanAddService()
        {
            return !_isReadOnly && !IsHideServiceManipulationActions;
        }
        /// <summary>
        /// Opens the currency view with the same close callback and company id pattern as the
        /// service view.
        /// </summary>
        void Currency()
        {
            var data = new CompanyMaintainerCommonCurrenciesParameters(ChildCloseAction, CompanyId);
            var ove = new ParameterOverrides
             {
                 { "companyMaintainerCommonCurrenciesParameters", data }
             };
            VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateCurrencyView(NavigationContext, ove);

        }
        bool CanAddCurrency()
        {
            return !_isReadOnly;
        }
        /// <summary>
        /// Opens the contract view for this company with the reload callback.
        /// </summary>
        void Contract()
        {
            var data = new CompanyMaintainerCommonContractsParameters(ChildCloseAction, CompanyId);
            var ove = new ParameterOverrides
             {
                 { "companyMaintainerCommonContractsParameters", data }
             };
            VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateContractView(NavigationContext, ove);

        }
        bool CanAddContract()
        {
            return !_isReadOnly;
        }
        /// <summary>
        /// Opens the commodity view for this company with the reload callback.
        /// </summary>
        void Commodity()
        {
            var data = new CompanyMaintainerCommonCommoditiesParameters(ChildCloseAction, CompanyId);
            var ove = new ParameterOverrides
             {
                 { "companyMaintainerCommonCommoditiesParameters", data }
             };
            VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateCommodityView(NavigationContext, ove);

        }
        bool CanAddCommodity()
        {
            return !_isReadOnly;
        }


        /// <summary>
        /// Broadcasts a changed-entity message scoped by this tab's navigation context id, or by an
        /// empty string when there is no context, so the side list can refresh.
        /// </summary>
        void RefreshSideList()
        {

            VettingSignOffActionParameter parametersToStore = new VettingSignOffActionParameter { IsFromSignOffPage = _isCalledFromSignOffPage };
            Messenger.Default.Send(new EntityChangedMessage<VettingSignOffActionParameter>(parametersToStore, ChangeTypes.Changed, NavigationContext != null ? NavigationContext.ID : string.Empty));
        }
        /// <summary>
        /// Sample rows for the designer: two currencies, the first marked default, plus three
        /// contracts and three commodities.
        /// </summary>
        private void GetDesignData()
        {
            CurrencyList = new SpecialisedObservableCollection<CompanyCurrencyViewModel>();
            CurrencyList.Add(new CompanyCurrencyViewModel { CurrencyCode = "GBP", Currency = new CompanyCurrencyTypes.Currency { CurrencyName = "Pounds" }, Default = true });
            CurrencyList.Add(new CompanyCurrencyViewModel { CurrencyCode = "USD", Currency = new CompanyCurrencyTypes.Currency { CurrencyName = "Dollar" } });

            ContractList= new SpecialisedObservableCollection<Lookup>();
            ContractList.Add(new Lookup { Identifier = "1", Description= "Contract 1" });
            ContractList.Add(new Lookup { Identifier = "2", Description = "Contract 2" });
            ContractList.Add(new Lookup { Identifier = "3", Description = "Contract 3" });

            CommodityList = new SpecialisedObservableCollection<Lookup>();
            CommodityList.Add(new Lookup { Identifier = "1", Description = "Commodity 1" });
            CommodityList.Add(new Lookup { Identifier = "2", Description = "Commodity 2" });
            CommodityList.Add(new Lookup { Identifier = "3", Description = "Commodity 3" });
        }
        #endregion

        /// <summary>
        /// Orders services by name and maps each to a wrapper; an empty or null input gives an
        /// empty list. Each wrapper gets RaiseCommandChanges so it can make the cancel and close
        /// commands re-check their state.
        /// </summary>
        List<CommonServiceDetailsWrapper> ConvertServicesDataToViewModel(List<EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.SearchCompanyServicesByCompanyIdResponse> services)
        {
            var serviceDetails = new List<CommonServiceDetailsWrapper>();
            if (services != null && services.Any())
            {
                services = services.OrderBy(x => x.ServiceName).ToList();
                services.ForEach(x =>
                {
                    SpecialisedObservableCollection<CommonServiceDetailsWrapper> history = null;
                    // History stays null when the service has none, so HistoryList is null rather
                    // than empty in that case.
                    if (x.History != null && x.History.Any())
                    {
                        history = history ?? new SpecialisedObservableCollection<CommonServiceDetailsWrapper>();
                        x.History.ForEach(y =>
                        {
                            // Null history entries are skipped rather than mapped.
                            if (y != null)
                            {
                                // History entries use the same field mapping as the service
                                // itself, including CMT_ID feeding both ShortCode and CmtId.
                                history.Add(new CommonServiceDetailsWrapper(this.NavigationContext, RaiseCommandChanges)
                                {
                                    Description = y.ServiceName,
                                    ShortCode = y.CMT_ID,
                                    CmtId = y.CMT_ID,
                                    CssId = y.CSS_ID,
                                    CmsId = y.CMS_ID,
                                    IsVettingRequired = y.VettingRequired ?? false,
                                    StartDate = y.StartDate,
                                    EndDate = y.EndDate,
                                    Status = y.Status,
                                    AddedOn = y.AddedOn,
                                    AddedBy = y.AddedBy,
                                    ClosedOn = y.ClosedOrCancelledOn,
                                    ClosedBy = y.ClosedOrCancelledBy,
                                    CategoryNames = y.Category,
                                    RemarkNotes = y.Remarks,
                                    ClosedCancelledReason = y.CloseOrCalcellationRemarks,
                                    StatusId = y.StatusId,
                                    IsCreditControl= y.IsCreditControl ?? false
                                });
                            }
                        });
                    }

                    // Missing VettingRequired and IsCreditControl values become false, for example
                    // a service with VettingRequired null shows IsVettingRequired false.
                    serviceDetails.Add(new CommonServiceDetailsWrapper(this.NavigationContext, RaiseCommandChanges)
                    {
                        Description = x.ServiceName,
                        ShortCode = x.CMT_ID,
                        CmtId = x.CMT_ID,
                        CssId = x.CSS_ID,
                        CmsId = x.CMS_ID,
                        IsVettingRequired = x.VettingRequired ?? false,
                        StartDate = x.StartDate,
                        EndDate = x.EndDate,
                        Status = x.Status,
                        AddedOn = x.AddedOn,
                        AddedBy = x.AddedBy,
                        ClosedOn = x.ClosedOrCancelledOn,
                        ClosedBy = x.ClosedOrCancelledBy,
                        CategoryNames = x.Category,
                        RemarkNotes = x.Remarks,
                        ClosedCancelledReason = x.CloseOrCalcellationRemarks,
                        StatusId = x.StatusId,
                        HistoryList = history,
                        IsCreditControl = x.IsCreditControl ?? false
                    });
                });
            }

            return serviceDetails;
        }
        #region services popups
        /// <summary>
        /// Passes the selected service's CmsId and CssId to the cancel dialog, or empty strings
        /// when nothing is selected, with RefreshList as the dialog's callback.
        /// </summary>
        void CancelService()
        {
            var data = new Dictionary<string, object>
            {
                { "CmsId", ServiceList != null && ServiceList.Any() && ServiceList.SelectedItem != null ? ServiceList.SelectedItem.CmsId : string.Empty },
                { "CssId", ServiceList != null && ServiceList.Any() && ServiceList.SelectedItem != null ? ServiceList.SelectedItem.CssId : string.Empty }
            };
            VMService.ModuleNavigationService.Common.CancelServiceDialogView(NavigationContext, data, () => RefreshList());

        }
        /// <summary>
        /// Same data and callback as CancelService, but opens the close dialog.
        /// </summary>
        void CloseService()
        {
            var data = new Dictionary<string, object>
            {
                { "CmsId", ServiceList != null && ServiceList.Any() && ServiceList.SelectedItem != null ? ServiceList.SelectedItem.CmsId : string.Empty },
                { "CssId", ServiceList != null && ServiceList.Any() && ServiceList.SelectedItem != null ? ServiceList.SelectedItem.CssId : string.Empty }
            };
            VMService.ModuleNavigationService.Common.CloseServiceDialogView(NavigationContext, data, () => RefreshList());

        }
        private bool CanCancelService()
        {
            // Compares the status id with the key value of the UnderReview enumeration member; a
            // null selection or list gives false.
            return ServiceList != null && ServiceList.SelectedItem != null && string.Equals(ServiceList.SelectedItem.StatusId ,EnumsHelper.GetKeyValue(Enumeration.CompanyServiceStatus.UnderReview));
        }
        private bool CanCloseService()
        {
            // Only services with CmtId "MCASUP" need the extra security key; every other service
            // skips the check.
            bool canCloseDMASsup = ServiceList != null && ServiceList.SelectedItem != null && string.Equals(ServiceList.SelectedItem.CmtId, "MCASUP");
            bool isCanCloseDMASsup = true;

            if (canCloseDMASsup)
            {
                // The permission lookup runs each time CanExecute is evaluated while an "MCASUP"
                // service is selected.
                if (VMService.ModuleService.GetSecurityKey(null, "37018056-009E-4AA4-8522-D28686144564").Permission)

                {
                    isCanCloseDMASsup = true;
                }
                else
                {
                    isCanCloseDMASsup = false;
                }
            }

            // For example, an "MCASUP" service with status Approved and no permission gives false,
            // while any other service with an empty status id gives true.
            return ServiceList != null && ServiceList.SelectedItem != null && (string.IsNullOrEmpty(ServiceList.SelectedItem.StatusId) || string.Equals(ServiceList.SelectedItem.StatusId, EnumsHelper.GetKeyValue(Enumeration.CompanyServiceStatus.Approved))) && isCanCloseDMASsup;
        }



        /// <summary>
        /// Re-evaluates only the two selection-dependent commands; handed to each service wrapper
        /// and called on selection change.
        /// </summary>
        void RaiseCommandChanges()
        {
            if (_cancelServiceCommand != null)
            {
                _cancelServiceCommand.RaiseCanExecuteChanged();
            }
            if (_closeServiceCommand != null)
            {
                _closeServiceCommand.RaiseCanExecuteChanged();
            }
        }
        private void OnSelectedItemChanged(CommonServiceDetailsWrapper selectedService)
        {
            RaiseCommandChanges();
            // The navigation context id scopes the message so only listeners for this tab's
            // context react.
            Messenger.Default.Send(new SelectionMessage<CommonServiceDetailsWrapper>(selectedService, this.NavigationContext.ID));
        }
        #endregion

        /// <summary>
        /// Re-evaluates all six commands; Refresh calls it because the read-only and hide flags may
        /// have changed. Commands never built are skipped.
        /// </summary>
        void RaiseCommandCanChanges()
        {
            if (_serviceCommand != null)
            {
                _serviceCommand.RaiseCanExecuteChanged();
            }
            if (_commodityCommand != null)
            {
                _commodityCommand.RaiseCanExecuteChanged();
            }
            if (_contractCommand != null)
            {
                _contractCommand.RaiseCanExecuteChanged();
            }
            if (_currencyCommand != null)
            {
                _currencyCommand.RaiseCanExecuteChanged();
            }
            if (_cancelServiceCommand != null)
            {
                _cancelServiceCommand.RaiseCanExecuteChanged();
            }
            if (_closeServiceCommand != null)
            {
                _closeServiceCommand.RaiseCanExecuteChanged();
            }
        }

        void NotifyServiceListChanged()
        {
            // True only when at least one loaded service has CmtId "EMPL"; an empty or null list
            // sends false.
            var isEMPLApplicable = ServiceList != null && ServiceList.Any(x => x.CmtId == "EMPL");
            Messenger.Default.Send(new NotificationMessage<bool>(isEMPLApplicable, "ServiceListHasEMPL"));
        }

        /// <summary>
        /// Starts true so the initial view state applies before the first load finishes.
        /// </summary>
        bool _isIntialLoad = true;
        /// <summary>
        /// Does nothing for a null parameter, so RefreshList after Cleanup sends only the side-list
        /// message. Being async void, callers cannot await the load.
        /// </summary>
        public override async void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            if (parameter != null)
            {
                _currentParameter = parameter;
                // Called before the loads start, and again by OnSelected when the tab is
                // reselected.
                CallSetURL(parameter);
                this.CompanyId = parameter != null && parameter.Entity != null ? parameter.Entity.CmpId : string.Empty;
                _isReadOnly = parameter != null ? parameter.IsFromCompanyMaintainer : false;
                this.IsHideServiceManipulationActions = parameter != null && !string.IsNullOrEmpty(parameter.SourceModule) && string.Equals(parameter.SourceModule, "MDM");
                // The previous token is released before a new one is created, so loaders from an
                // earlier Refresh check a different token than this one.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();
                // Paired with RemoveIsBusy in finally, so the busy count drops even if a load
                // throws.
                AddIsBusy();
                try
                {
                    // All four loaders share one token and run together; each catches its own
                    // cancellation, so one cancelled load does not fault the others.
                    await Task.WhenAll(GetServiceList(token), GetCommodityList(token), GetCurrencyList(token), GetContractList(token));
                }
                catch (OperationCanceledException)
                {
                    // Task Canceled no action required
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Stays true unless all four lists have rows; for example three services and no
                // contracts leaves IsIntialLoad true.
                IsIntialLoad = !((ServiceList != null && ServiceList.Any()) && (ContractList != null && ContractList.Any()) && (CommodityList != null && CommodityList.Any()) && (CurrencyList != null && CurrencyList.Any()));
                RaiseCommandCanChanges();

            }

        }
        /// <summary>
        /// Reapplies the URL for the stored company whenever the tab is selected, before the base
        /// selection logic runs.
        /// </summary>
        protected override void OnSelected()
        {
            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                this.CallSetURL(_currentParameter);
            }

            base.OnSelected();
        }
        /// <summary>
        /// Releases each list's items, empties and nulls the lists, then drops the commands and
        /// stored parameter; the loaders recreate any null list on the next Refresh.
        /// </summary>
        public override void Cleanup()
        {
            if (ServiceList != null)
            {
                ServiceList.CleanupItems();
                ServiceList.Clear();
                ServiceList = null;
            }
            if (CurrencyList != null)
            {
                CurrencyList.CleanupItems();
                CurrencyList.Clear();
                CurrencyList = null;
            }
            if (ContractList != null)
            {
                ContractList.CleanupItems();
                ContractList.Clear();
                ContractList = null;
            }
            if (CommodityList != null)
            {
                CommodityList.CleanupItems();
                CommodityList.Clear();
                CommodityList = null;
            }
            // Clears the selection property so it holds no reference to a released wrapper.
            this.SelectedService = null;
            if (_serviceCommand != null)
            {
                _serviceCommand = null;
            }
            if (_currencyCommand != null)
            {
                _currencyCommand = null;
            }
            if (_contractCommand != null)
            {
                _contractCommand = null;
            }
            if (_commodityCommand != null)
            {
                _commodityCommand = null;
            }
            if (_cancelServiceCommand != null)
            {
                _cancelServiceCommand = null;
            }
            _closeServiceCommand = null;
            _currentParameter = null;
            base.Cleanup();
        }

        private string _companyId;

        /// <summary>
        /// Raises a change notification only when the value differs; the loaders and dialogs all
        /// use this id.
        /// </summary>
        public string CompanyId
        {
            get { return _companyId; }
            set { Set(() => CompanyId, ref _companyId, value); }
        }

        /// <summary>
        /// Setting a new list raises a change notification so bindings move to it; GetServiceList
        /// and Cleanup both replace it.
        /// </summary>
        public SpecialisedObservableCollection<CommonServiceDetailsWrapper> ServiceList
        {
            get { return _serviceList; }
            set { Set(() => ServiceList, ref _serviceList, value); }
        }

        public SpecialisedObservableCollection<CompanyCurrencyViewModel> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        public SpecialisedObservableCollection<Lookup> ContractList
        {
            get { return _contractList; }
            set { Set(() => ContractList, ref _contractList, value); }
        }

        public SpecialisedObservableCollection<Lookup> CommodityList
        {
            get { return _commodityList; }
            set { Set(() => CommodityList, ref _commodityList, value); }
        }

        /// <summary>
        /// Not read by the cancel and close logic, which use the list's own selected item.
        /// </summary>
        public CommonServiceDetailsWrapper SelectedService
        {
            get { return _selectedService; }
            set { Set(() => SelectedService, ref _selectedService, value); }
        }

        /// <summary>
        /// True when the source module is "MDM"; disables the add-service command.
        /// </summary>
        public bool IsHideServiceManipulationActions
        {
            get { return _isHideServiceManipulationActions; }
            set { Set(() => IsHideServiceManipulationActions, ref _isHideServiceManipulationActions, value); }
        }

        /// <summary>
        /// True until a Refresh finds rows in all four lists; see the check at the end of Refresh.
        /// </summary>
        public bool IsIntialLoad
        {
            get { return _isIntialLoad; }
            set { Set(() => IsIntialLoad, ref _isIntialLoad, value); }
        }

        /// <summary>
        /// The add dialogs call this when they close; the lists reload with what they saved.
        /// </summary>
        void ChildCloseAction(object result)
        {
            RefreshList();
        }

        /// <summary>
        /// Reloads the four lists for the current company and tells the side list of the change.
        /// </summary>
        void RefreshList()
        {
            Refresh(_currentParameter);
            RefreshSideList();
        }
    }
}
