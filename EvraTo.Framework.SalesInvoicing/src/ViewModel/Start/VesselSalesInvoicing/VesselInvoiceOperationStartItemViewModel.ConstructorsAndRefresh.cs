/*
 * Runs the vessel sales invoice start screen for one accounting company. The constructor builds
 * the column wrappers, side details view and search request and registers the messenger and
 * notification handlers. Each Refresh discards the previous invoice list, loads the company's
 * additional info and its accounting company record under a new cancellation token, and only when
 * that record arrives builds a new VesselInvoiceCollectionViewModel and runs Search. The create
 * methods send values from the stored parameter to the navigation service as a string-keyed
 * dictionary. List selection changes decide whether the side details view is enabled and whether a
 * selection message is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using GalaSoft.MvvmLight.Command ;
using GalaSoft.MvvmLight.Messaging ;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselQuickLinks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.CreateSalesInvoice;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;


namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing
{
    public partial class VesselInvoiceOperationStartItemViewModel : DetailViewModel
    {
        #region Local variables
        private int _failedInvoicesCount = 0;
        private VGridView _dataGrid = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Design-time constructor: the base gets a design navigation context, and the body fills
        /// columns, menus and the search request only when IsInDesignMode is true, so outside
        /// design mode only the base call runs.
        /// </summary>
        public VesselInvoiceOperationStartItemViewModel() : base(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // One wrapper per SalesInvoiceListAdditionalColumnsEnum value, all unselected, so
                // the column picker starts with no extra columns.
                AdditionalColumnsWrapper = new SpecialisedObservableCollection<SalesInvoiceListAdditionalColumnsWrapper>((from x in EnumsHelper.GetValues<SalesInvoiceListAdditionalColumnsEnum>()
                                                                                                                         select new SalesInvoiceListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList<SalesInvoiceListAdditionalColumnsWrapper>());
                Initialise();
                InitialiseContextMenu();
                SalesInvoiceSearchRequest = new SalesInvoiceSearchRequestMainViewModel(this.NavigationContext, Search, true);
            }
        }

        public VesselInvoiceOperationStartItemViewModel(INavigationContext context) : base(context)
        {
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<SalesInvoiceListAdditionalColumnsWrapper>((from x in EnumsHelper.GetValues<SalesInvoiceListAdditionalColumnsEnum>()
                                                                                                                     select new SalesInvoiceListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList<SalesInvoiceListAdditionalColumnsWrapper>());
            // SalesInvoiceSearchRequest is assigned further down, and this method's null guard
            // skips counting and searching while the request is still null.
            SetSelectedColumnsNumber();
            SideDetailsView = new VesselInvoiceSideDetailsViewModel(context, false);
            // MvvmLight delivers a message here only when its type is
            // CreateVesselSalesInvoiceViewModel and it was sent with exactly this token; any such
            // message re-runs Refresh.
            Messenger.Default.Register<CreateVesselSalesInvoiceViewModel>(this, "CreateVesselSalesInvoiceViewModel", RefreshAfterSaveInvoice);

            SalesInvoiceSearchRequest = new SalesInvoiceSearchRequestMainViewModel(this.NavigationContext, Search, true);

            // The token must match the sender's string character for character, spaces included,
            // or RefreshList is never called.
            Messenger.Default.Register<VesselSalesInvoiceHeaderWrapperViewModel>(this, "Refresh vessel sales invoice list without changing search parameter", RefreshList);

            // The event subscription gives the located service a reference to this instance,
            // keeping it reachable for as long as the service holds the handler.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += OnQueueResponseReceived;
        }

        /// <summary>
        /// Reads Parameter rather than _parameterValue, and does nothing unless it is an
        /// AccountingCompanyPreviewWrapperViewModel with a non-null VesselId.
        /// </summary>
        private void NavigateVessel()
        {
            var param = Parameter as AccountingCompanyPreviewWrapperViewModel;
            if (param != null)
            {
                if (param.VesselId != null)
                {
                    VMService.ModuleNavigationService.Vessel.VesselNavigateItem(param.VesselId, false, false);
                }
            }
        }

        /// <summary>
        /// Entity must be non-null, yet the values come from the wrapper's own properties; the
        /// receiving view reads these exact key names, so renaming a key breaks it.
        /// </summary>
        private void CreateSalesInvoice()
        {
            if (_parameterValue != null && _parameterValue.Entity != null)
            {
                this.VMService.ModuleNavigationService.SalesInvoicing.CreateVesselSalesInvoiceView(new Dictionary<string, object>
                {                    
                        {"SupplierCoyID",_parameterValue.AccountingCompanyId},
                        {"SupplierChartID",_parameterValue.ChartHeaderId},
                        { "IsCreditNote",false},
                        {"SupplierVesselName",_parameterValue.VesselName},
                        {"BaseCurrency",_parameterValue.BaseCurrency},
                        { "IsEdit",false}
                });
            }
        }       

        /// <summary>
        /// An inactive company blocks creation: Refresh copies IsInactive from
        /// AccountingCompanyDetail onto the entity before storing the parameter, so a detail with
        /// IsInactive true makes this return false.
        /// </summary>
        private bool CanCreateInvoice()
        {
            return NavigationContext != null && _parameterValue != null && _parameterValue.Entity != null && _parameterValue.Entity.IsInactive == false;
        }

        /// <summary>
        /// Unlike CreateSalesInvoice, this reads its values from Entity and also passes the local
        /// currency, or null when AccountingCompanyDetail is not loaded.
        /// </summary>
        private void CreateSalesCreditInvoice()
        {
            if (_parameterValue != null && _parameterValue.Entity != null)
            {
                VMService.ModuleNavigationService.SalesInvoicing.CreateVesselSalesInvoiceView(new Dictionary<string, object>
                {
                    { "SupplierCoyID", _parameterValue.Entity.AccountingCompanyId},
                    { "SupplierChartID", _parameterValue.Entity.ChartHeaderId },
                    { "IsCreditNote", true },
                    { "SupplierVesselName", _parameterValue.Entity.VesselName },
                    { "BaseCurrency", _parameterValue.Entity.BaseCurrency },
                    { "IsEdit",false},
                    {  "LocalCurrency",AccountingCompanyDetail != null ? (object)AccountingCompanyDetail.LocalCurrency : null }
                });
            }
        }

        /// <summary>
        /// Same keys as the credit note call, but IsCreditNote is false and the extra
        /// IsMasterInvoice key is true.
        /// </summary>
        private void CreateMasterSalesInvoice()
        {
            if (_parameterValue != null && _parameterValue.Entity != null)
            {
                VMService.ModuleNavigationService.SalesInvoicing.CreateVesselSalesInvoiceView(new Dictionary<string, object>
                {
                    { "SupplierCoyID", _parameterValue.Entity.AccountingCompanyId},
                    { "SupplierChartID", _parameterValue.Entity.ChartHeaderId },
                    { "IsCreditNote", false },
                    { "IsMasterInvoice", true },
                    { "SupplierVesselName", _parameterValue.Entity.VesselName },
                    { "BaseCurrency", _parameterValue.Entity.BaseCurrency },
                    { "IsEdit",false},
                    {  "LocalCurrency",AccountingCompanyDetail != null ? (object)AccountingCompanyDetail.LocalCurrency : null }
                });
            }
        }

        /// <summary>
        /// Each entry is added only when its security key grants Permission; Sales Invoice and
        /// Credit Note check the same key, so both appear or neither does. Any entries are nested
        /// under one compact "Add" drop-down; with none, an empty collection is returned.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> GetAllActions()
        {
            SpecialisedObservableCollection<MenuItem> dropdown = new SpecialisedObservableCollection<MenuItem>();
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "01EB3204-E268-41C6-9105-119B760F158B").Permission)
            {
                dropdown.Add(new MenuItem { Command = CreateInvoiceCommand, Label = "Sales Invoice", DisplaySize = DisplaySize.All, Icon = "CreateInvoiceGeometry" });

            }
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "01EB3204-E268-41C6-9105-119B760F158B").Permission)
            {
                dropdown.Add(new MenuItem { Command = CreateCreditInvoiceCommand, Label = "Credit Note", DisplaySize = DisplaySize.All, Icon = "CreateInvoiceGeometry" });

            }
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "8C68D53E-F3BE-4763-BBC6-5D3D1B35C1C5").Permission)
            {
                dropdown.Add(new MenuItem { Command = CreateMasterInvoiceCommand, Label = "Master Invoice", DisplaySize = DisplaySize.All, Icon = "CreateInvoiceGeometry" });

            }
            if (dropdown.Count > 0)
            {
                SpecialisedObservableCollection<MenuItem> createItems2 = new SpecialisedObservableCollection<MenuItem>(NavigationContext);

                createItems2.Add(new MenuItemDropDownButton("Add", "PlusGeometry", dropdown.ToArray<MenuItem>()) { DisplaySize = DisplaySize.Compact, });

                return createItems2;
            }
            else
                return new SpecialisedObservableCollection<MenuItem>(NavigationContext);
        }

        /// <summary>
        /// Passes the vessel name and the search request's company id to the batch dialog; when no
        /// search request exists nothing opens.
        /// </summary>
        private void OnBatchProcessing()
        {
            if (SalesInvoiceSearchRequest != null)
            { VMService.ModuleNavigationService.SalesInvoicing.VesselBatchProcessingDialog(this.NavigationContext, this.VesselName, SalesInvoiceSearchRequest.AccountingCompanyId); }
        }

        /// <summary>
        /// Counts the selected wrappers into SelectedItemCount and then always searches. Example:
        /// two selected columns give a count of 2 and those two wrappers are added to the request;
        /// zero selected clears the request's collection.
        /// </summary>
        public void SetSelectedColumnsNumber()
        {
            if (SalesInvoiceSearchRequest != null && AdditionalColumnsWrapper != null)
            {
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected == true).Count();

                if (AdditionalColumnsWrapper.SelectedItemCount > 0)
                {
                    var tempSelected = from x in AdditionalColumnsWrapper where x.IsSelected == true select x;

                    SalesInvoiceSearchRequest.AdditionalColumnsWrapper.AddRange(tempSelected);
                }
                else
                {
                    SalesInvoiceSearchRequest.AdditionalColumnsWrapper.Clear();
                }
                Search();
            }
        }
        #endregion

        #region Methods


        /// <summary>
        /// async void: after each await the remaining steps resume later, and an exception other
        /// than a cancellation is not returned to the caller. Resetting first makes the old list
        /// clean up before anything new loads.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            ResetInvoiceDetails();

            GetStatusActions();

            SetupPeriodFilter();

            QuickLinks = new VesselQuickLinksViewModel();
            QuickLinks.Refresh();

            var viewModel = parameter as AccountingCompanyPreviewWrapperViewModel;
            // Additional info is fetched only for a non-blank company id; without a detail the
            // entity is marked active.
            if (viewModel != null && viewModel.Entity != null && !string.IsNullOrWhiteSpace(viewModel.Entity.AccountingCompanyId))
            {
                await GetAccountCompanyAdditionalInfo(viewModel.Entity.AccountingCompanyId);
                viewModel.Entity.IsInactive = AccountingCompanyDetail != null ? AccountingCompanyDetail.IsInactive : false;
                _coy_Id = viewModel.Entity.AccountingCompanyId;
            }

            // Assigned even when the parameter is not the expected type; it is then null and the
            // create methods do nothing.
            _parameterValue = viewModel;

            GetAllActions();

            // Runs after _parameterValue is set, so whatever it evaluates sees the new parameter.
            RaiseCommandChanges();

            if (viewModel != null && viewModel.Entity != null)
            {
                _coyIdShortName = viewModel.AccountingCompanyDisplay;
                VesselName = viewModel.VesselName;
                FinanicialYearStartDate = viewModel.FinancialYearStartDate;
                FinancialYearEndDate = viewModel.FinancialYearEndDate;
                if (SalesInvoiceSearchRequest != null)
                {
                    SalesInvoiceSearchRequest.AccountingCompanyId = viewModel.AccountingCompanyId;
                }

                // Cleared before the fetch, so a cancelled request leaves it null and the list is
                // not rebuilt below.
                BaseParamater = null;

                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                // The matching RemoveIsBusy sits in finally, so the busy count drops again on
                // success, cancellation or any other exception.
                AddIsBusy();
                try
                {
                    var req = new GetAccountingCompanyByCoyIdRequest();
                    req.AccountingCompanyId = viewModel.Entity.AccountingCompanyId;
                    req.IsCalledFromAP = false;
                    // A cancellation is swallowed here, leaving BaseParamater null and skipping
                    // the block below.
                    BaseParamater = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(req, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (BaseParamater != null)
                {
                    GetAttributeValue();
                    IsDetailVisible = false;
                    // The new list reports selection changes through
                    // OnSalesInvoiceSelectionChanged and calls SetSelectedItem when its refresh
                    // completes.
                    SalesInvoiceList = new VesselInvoiceCollectionViewModel(NavigationContext, OnSalesInvoiceSelectionChanged);
                    SalesInvoiceList.OnRefreshComplete += SetSelectedItem;
                    if (SalesInvoiceList.SelectedItem != null)
                    {
                        SalesInvoiceList.SelectedItem.AccountingCompanyId = viewModel.AccountingCompanyId;
                    }
                    SalesInvoiceList.SearchRequest = SalesInvoiceSearchRequest.Entity;
                    // The selected status description is mapped to its enum item name and parsed;
                    // Enum.Parse throws ArgumentException if the looked-up name is not a
                    // SalesInvoiceStatus member. SalesInvoiceSearchRequest is used here without
                    // the null check applied above.
                    SalesInvoiceSearchRequest.Entity.Status = (SalesInvoiceStatus)Enum.Parse(typeof(SalesInvoiceStatus), EnumsHelper.GetEnumItemFromDescription(typeof(SalesInvoiceStatus), SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription));
                    Search();
                }
            }

            // The base receives the cast view model, which is null when the parameter was of
            // another type.
            base.Refresh(viewModel);
        }

        /// <summary>
        /// AccountingCompanyDetail is replaced only when the service returns an entity; on
        /// cancellation or a null result it keeps its previous value.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            AccountingCompanyDetail entity = null;
            try
            {
                entity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (entity != null)
            {
                AccountingCompanyDetail = new AccountingCompanyDetailViewModel(entity, NavigationContext);
            }
        }

        /// <summary>
        /// Cleanup runs before the reference is dropped, so the old list is released before Refresh
        /// builds a new one. The detail panel is hidden only when a side details view exists.
        /// </summary>
        private void ResetInvoiceDetails()
        {
            if (SalesInvoiceList != null)
            {
                SalesInvoiceList.Cleanup();
                SalesInvoiceList = null;
            }

            if (SideDetailsView != null)
            {
                SideDetailsView.IsEnabled = false;

                IsDetailVisible = false;
            }
        }

        /// <summary>
        /// The saved invoice argument is not used; the list reloads from the current Parameter.
        /// </summary>
        private void RefreshAfterSaveInvoice(CreateVesselSalesInvoiceViewModel savedInvoice)
        {

            Refresh(Parameter);
        }

        /// <summary>
        /// For exactly one selected row, its status description is set from the list's search
        /// status and its company id from the stored parameter when that id is not blank.
        /// </summary>
        private void OnSalesInvoiceSelectionChanged()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0 && SideDetailsView != null)
            {
                if (SalesInvoiceList.SelectedItemCount == 1)
                {
                     SalesInvoiceList.SelectedItems.First().InvoiceStatusDescription = EnumsHelper.GetDescription(SalesInvoiceList.SearchRequest.Status);

                    if (_parameterValue != null && _parameterValue.Entity != null && !string.IsNullOrWhiteSpace(_parameterValue.Entity.AccountingCompanyId))
                    {
                        SalesInvoiceList.SelectedItems.First().AccountingCompanyId = _parameterValue.Entity.AccountingCompanyId;
                    }
                }
            }

            // Zero or several selected rows hide and disable the side view; with no list neither
            // branch runs.
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount != 1)
            {

                if (SideDetailsView != null)
                {
                    SideDetailsView.IsVisible = false;
                    SideDetailsView.IsEnabled = false;

                }
            }
            else if (SideDetailsView != null && SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1)
            {

                // Voided accrued and voided posted invoices leave the side view disabled and send
                // no message. The status is read from _salesInvoiceSearchRequest, not from the
                // list's SearchRequest.
                if (_salesInvoiceSearchRequest != null && _salesInvoiceSearchRequest.Status != SalesInvoiceStatus.VoidedAccrued && _salesInvoiceSearchRequest.Status != SalesInvoiceStatus.VoidedPosted)
                {
                   
                    var invoiceId = SalesInvoiceList.SelectedItems.First().InvoiceId;
                    SideDetailsView.IsEnabled = true;
                    
                    // The detail view model carries only the invoice id and company id; the
                    // message goes out on NavigationContext.ID so listeners for this context pick
                    // it up.
                    Messenger.Default.Send<SelectionMessage<SalesInvoiceSearchDetailViewModel>>(new SelectionMessage<SalesInvoiceSearchDetailViewModel>(new SalesInvoiceSearchDetailViewModel(this.NavigationContext,
                        new SalesInvoiceDetail() { InvoiceId = SalesInvoiceList.SelectedItems.First().InvoiceId })
                    { AccountingCompanyId = SalesInvoiceList.SelectedItems.First().AccountingCompanyId }, NavigationContext.ID, null));
                }
                else
                {
                    
                    SideDetailsView.IsEnabled = false;
                 
                }
                }

            RaiseCommandChanges();        
        }


        #endregion
    }
       
}
