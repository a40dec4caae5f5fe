/*
 * Two view models for non-PO invoice screens. The tab view model takes an EntityCompanyFilterItem
 * and works out a preview view model for it: it reads the one stored in the entity's
 * OtherIdentifiers under "EntityAccountingCompanyPreview", or builds a new one from the entity
 * identifier. It then discards its detail collection, creates a fresh
 * EntityNonPODetailCollectionViewModel and refreshes it. Changing IsShowAllDepartment writes the
 * flag back into the stored preview and runs the same refresh again. The summary collection loads
 * pages of cost approval summaries from the accounts service, using a department flag fixed at
 * construction. Its commands pass a chosen row, or null, together with an approval status to the
 * CompanySelection callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    /// <summary>
    /// Tab for the non-PO invoice view. Each refresh driven by the filter item rebuilds
    /// NonPODetailInvoiceData from scratch instead of updating the existing collection.
    /// </summary>
    public class EntityNonPOInvoiceTabViewModel : TabItemViewModel<EntityCompanyFilterItem>
    {
        /// <summary>
        /// Current detail collection; NavigateToNonPODetails replaces it and Cleanup releases it.
        /// </summary>
        private EntityNonPODetailCollectionViewModel _nonPODetailInvoiceData;
        private string _accountingCompanyId;
        private bool _isShowAllDepartment;
        private string _voucherNumber;

        /// <summary>
        /// Starts true; in this class it is only read and written through IsInitialLoad.
        /// </summary>
        private bool _isInitialLoad = true;
        public bool IsInitialLoad
        {
            get
            {
                return _isInitialLoad;
            }
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        public EntityNonPODetailCollectionViewModel NonPODetailInvoiceData
        {
            get
            {
                return _nonPODetailInvoiceData;
            }
            set
            {
                Set(() => NonPODetailInvoiceData, ref _nonPODetailInvoiceData, value);
            }
        }

        /// <summary>
        /// Passes the tab title and false to TabItemViewModel; nothing is loaded until Refresh
        /// receives a filter item.
        /// </summary>
        public EntityNonPOInvoiceTabViewModel(INavigationContext context) : base(context, "NON PO INVOICE", false)
        {
        }
        /// <summary>
        /// Parameterless form built on the design-time navigation context, for use by designers.
        /// </summary>
        public EntityNonPOInvoiceTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "NON PO INVOICE", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        public bool IsShowAllDepartment
        {
            get
            {
                return _isShowAllDepartment;
            }
            set
            {
                // Set returns true only when the value actually changes, so assigning the current
                // value neither rewrites the stored preview nor refreshes.
                if (this.Set(() => IsShowAllDepartment, ref _isShowAllDepartment, value))
                {
                    if (Parameter != null && Parameter != null)
                    {
                        // When a preview is stored on the entity, the new flag is copied into it
                        // and the entry is removed and re-added under the same key. RefreshDetails
                        // then reads the updated flag back from that entry.
                        if (Parameter != null && Parameter.Entity != null && Parameter.Entity.OtherIdentifiers != null && Parameter.Entity.OtherIdentifiers.ContainsKey("EntityAccountingCompanyPreview"))
                        {
                            _entityAccountingCompanyPreviewViewModel =
                                (EntityAccountingCompanyPreviewViewModel)
                                (Parameter.Entity.OtherIdentifiers["EntityAccountingCompanyPreview"] ?? null);
                            if (_entityAccountingCompanyPreviewViewModel != null)
                            {
                                _entityAccountingCompanyPreviewViewModel.IsShowAllDepartment = value;
                                Parameter.Entity.OtherIdentifiers.Remove("EntityAccountingCompanyPreview");
                                Parameter.Entity.OtherIdentifiers.Add("EntityAccountingCompanyPreview", _entityAccountingCompanyPreviewViewModel);
                            }
                        }
                    }
                    // Runs even when Parameter is null; RefreshDetails then does nothing, and
                    // base.Refresh is not reached either.
                    Refresh(Parameter);
                }
            }
        }

        public override void Refresh(EntityCompanyFilterItem parameter)
        {
            RefreshDetails(parameter);
        }

        /// <summary>
        /// Chooses where the preview comes from. If the entity carries a stored preview, that
        /// object supplies the department flag, company id and voucher number. Otherwise a new
        /// preview is built from the entity identifier and the current department flag, with status
        /// Undefined. In both cases the preview's UserMenuItemType is copied from the entity before
        /// navigation.
        /// </summary>
        private void RefreshDetails(EntityCompanyFilterItem parameter)
        {
            if (parameter != null)
            {
                if (parameter.Entity != null)
                {
                    if (parameter.Entity.OtherIdentifiers != null && parameter.Entity.OtherIdentifiers.Any() && parameter.Entity.OtherIdentifiers.ContainsKey("EntityAccountingCompanyPreview"))
                    {
                        // The stored value is used as an EntityAccountingCompanyPreviewViewModel
                        // and its fields overwrite this tab's own state. A flag stored here
                        // therefore wins over one set through SetAllDepartment.
                        _entityAccountingCompanyPreviewViewModel =
                                (EntityAccountingCompanyPreviewViewModel)
                                (parameter.Entity.OtherIdentifiers["EntityAccountingCompanyPreview"] ?? null);
                        _isShowAllDepartment = _entityAccountingCompanyPreviewViewModel.IsShowAllDepartment;
                        _accountingCompanyId = _entityAccountingCompanyPreviewViewModel.AccountingCompanyId;
                        _voucherNumber = _entityAccountingCompanyPreviewViewModel.VoucherNumber;
                        _entityAccountingCompanyPreviewViewModel.UserMenuItemType = parameter.Entity.UserMenuItemType;
                        // The summary built here carries _accountingCompanyId, but
                        // NavigateToNonPODetails creates the detail collection from the preview
                        // passed as the second argument.
                        NavigateToNonPODetails(new EntityCostApprovalSummaryResultViewModel(NavigationContext, false)
                        {
                            AccountingCompanyId = _accountingCompanyId,
                        }, _entityAccountingCompanyPreviewViewModel);
                    }
                    else
                    {
                        _entityAccountingCompanyPreviewViewModel = new EntityAccountingCompanyPreviewViewModel();
                        // A blank or whitespace identifier becomes null rather than an empty
                        // company id. For example, "  " gives null and a non-blank identifier is
                        // used unchanged.
                        _entityAccountingCompanyPreviewViewModel.AccountingCompanyId = !String.IsNullOrWhiteSpace(parameter.Entity.Identifier) ? parameter.Entity.Identifier : null;
                        // Carries over the flag last set through IsShowAllDepartment or
                        // SetAllDepartment, because no stored preview exists to supply one.
                        _entityAccountingCompanyPreviewViewModel.IsShowAllDepartment = _isShowAllDepartment;
                        _entityAccountingCompanyPreviewViewModel.Status = EntityInvoiceApprovalStatus.Undefined;
                        _entityAccountingCompanyPreviewViewModel.UserMenuItemType = parameter.Entity.UserMenuItemType;
                        NavigateToNonPODetails(new EntityCostApprovalSummaryResultViewModel(NavigationContext, false)
                        {
                            AccountingCompanyId = _accountingCompanyId,

                        }, _entityAccountingCompanyPreviewViewModel);
                    }
                    // Runs after NavigateToNonPODetails has built the collection and called its
                    // Refresh with this preview. When the preview came from OtherIdentifiers it is
                    // the same object as the stored entry, so a later refresh reads status
                    // Undefined and no voucher number from it.
                    if (_entityAccountingCompanyPreviewViewModel != null)
                    {
                        _entityAccountingCompanyPreviewViewModel.Status = EntityInvoiceApprovalStatus.Undefined;
                        _entityAccountingCompanyPreviewViewModel.VoucherNumber = null;
                    }
                }
                // Called whenever the parameter is non-null, including when Entity is null and no
                // detail collection is built.
                base.Refresh(parameter);
            }
        }

        private EntityAccountingCompanyPreviewViewModel _entityAccountingCompanyPreviewViewModel;
        /// <summary>
        /// Releases the previous collection with CleanupItems, Clear and then null before creating
        /// its replacement, so only one detail collection is live at a time. The new collection is
        /// bound to the given preview and refreshed at once.
        /// </summary>
        private void NavigateToNonPODetails(EntityCostApprovalSummaryResultViewModel invoiceSummary, EntityAccountingCompanyPreviewViewModel parameter)
        {
            if (NonPODetailInvoiceData != null)
            {
                NonPODetailInvoiceData.CleanupItems();
                NonPODetailInvoiceData.Clear();
                NonPODetailInvoiceData = null;
            }
            // Clears the company id after RefreshDetails has already used it to build the summary
            // argument.
            _accountingCompanyId = null;
            NonPODetailInvoiceData = new EntityNonPODetailCollectionViewModel(NavigationContext, parameter);
            NonPODetailInvoiceData.Refresh();
        }

        /// <summary>
        /// Releases the detail collection before the base cleanup; a later Refresh creates a new
        /// collection.
        /// </summary>
        public override void Cleanup()
        {
            if (NonPODetailInvoiceData != null)
            {
                NonPODetailInvoiceData.Cleanup();
                NonPODetailInvoiceData = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Writes the backing field directly. Unlike the property setter, it raises no change
        /// notification, leaves any stored preview untouched and starts no refresh. The value takes
        /// effect on the next RefreshDetails that has no stored preview.
        /// </summary>
        public void SetAllDepartment(bool isShowAllDepartment)
        {
            _isShowAllDepartment = isShowAllDepartment;
        }
    }

    /// <summary>
    /// Paged list of cost approval summary rows. Every command ends in CompanySelection, which
    /// receives either a single row or null plus an approval status.
    /// </summary>
    public class EntityNonPOSummaryCollectionViewModel: BaseScrollCollection<EntityCostApprovalSummaryResultViewModel>
    {
        /// <summary>
        /// Turns AutoPage on so further pages are requested through GetItems; the department flag
        /// and the callback are kept for the lifetime of the instance.
        /// </summary>
        public EntityNonPOSummaryCollectionViewModel(INavigationContext context, bool isShowAllDepartment, Action<EntityCostApprovalSummaryResultViewModel, EntityInvoiceApprovalStatus?> companySelection) : base(context, false)
        {
            AutoPage = true;
            _isShowAllDepartment = isShowAllDepartment;
            CompanySelection = companySelection;
        }
        /// <summary>
        /// Leaves CompanySelection null and AutoPage at the base default, so every command on this
        /// instance does nothing.
        /// </summary>
        public EntityNonPOSummaryCollectionViewModel() : base(false)
        {
        }

        #region Methods

        /// <summary>
        /// Wraps the paging request with the ShowAllDepartment flag and maps each returned contract
        /// into a row view model. The page count, record count, page size and page number are
        /// copied from the response. A cancelled request leaves result null, and a null or empty
        /// Result returns EmptyResult; other exceptions are not caught here.
        /// </summary>
        protected override async Task<ScrollResult<List<EntityCostApprovalSummaryResultViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            DataServices.Shared.PagedResponse<List<Contracts.Custom.Accounts.EntityCostApprovalSummaryResult>> result = null;
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetEntityCostApprovalSummary
                            (new Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Finance.GetEntityCostApprovalSummaryRequest>(request,
                            new Framework.Common.Model.Finance.GetEntityCostApprovalSummaryRequest() { ShowAllDepartment = _isShowAllDepartment }), token);
            }
            catch (OperationCanceledException)
            {
            }
            if (result != null && result.Result != null && result.Result.Any())
            {
                var accountList = result.Result.Select(x => new EntityCostApprovalSummaryResultViewModel(NavigationContext, x)).ToList();
                return new ScrollResult<List<EntityCostApprovalSummaryResultViewModel>>(accountList, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<EntityCostApprovalSummaryResultViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Expects a non-null row. The callback only fires when the row has invoices; for example,
        /// a row with InvoiceCount 0 is ignored. Status Undefined places no status filter on the
        /// selection.
        /// </summary>
        private void ShowInvoice(EntityCostApprovalSummaryResultViewModel summary)
        {
            if (summary.InvoiceCount != 0)
            {
                if (CompanySelection != null)
                {
                    CompanySelection(summary, EntityInvoiceApprovalStatus.Undefined);
                }
            }
        }

        /// <summary>
        /// Fires with NonCodedAccount only when the row's NonCodedAcountCount is non-zero.
        /// </summary>
        private void ShowPendingInvoice(EntityCostApprovalSummaryResultViewModel summary)
        {
            if (summary.NonCodedAcountCount != 0)
            {
                if (CompanySelection != null)
                {
                    CompanySelection(summary, EntityInvoiceApprovalStatus.NonCodedAccount);
                }
            }
        }
        /// <summary>
        /// Fires with DisputedInvoice only when the row's DisputeInvoiceCount is non-zero.
        /// </summary>
        private void ShowDisputedInvoice(EntityCostApprovalSummaryResultViewModel summary)
        {
            if (summary.DisputeInvoiceCount != 0)
            {
                if (CompanySelection != null)
                {
                    CompanySelection(summary, EntityInvoiceApprovalStatus.DisputedInvoice);
                }
            }
        }
        /// <summary>
        /// Fires with AwaitingApprovalInvoice only when the row's AwaitingInvoiceCount is non-zero.
        /// </summary>
        private void ShowAwaitingApprovalInvoice(EntityCostApprovalSummaryResultViewModel summary)
        {
            if (summary.AwaitingInvoiceCount != 0)
            {
                if (CompanySelection != null)
                {
                    CompanySelection(summary, EntityInvoiceApprovalStatus.AwaitingApprovalInvoice);
                }
            }
        }
        /// <summary>
        /// Fires with AgedInvoice only when the row's ThreeMonthsOlderInvoiceCount is non-zero.
        /// </summary>
        private void ShowAgedInvoice(EntityCostApprovalSummaryResultViewModel summary)
        {
            if (summary.ThreeMonthsOlderInvoiceCount != 0)
            {
                if (CompanySelection != null)
                {
                    CompanySelection(summary, EntityInvoiceApprovalStatus.AgedInvoice);
                }
            }
        }

        /// <summary>
        /// The ShowAll handlers ignore their command argument and skip the count checks. They pass
        /// null as the row, so the receiver gets only the status and no company.
        /// </summary>
        private void ShowAllInvoice(EntityCostApprovalSummaryResultViewModel obj)
        {
            if (CompanySelection != null)
            {
                CompanySelection(null, EntityInvoiceApprovalStatus.Undefined);
            }
        }
        private void ShowAllPendingInvoice(EntityCostApprovalSummaryResultViewModel obj)
        {
            if (CompanySelection != null)
            {
                CompanySelection(null, EntityInvoiceApprovalStatus.NonCodedAccount);
            }
        }
        private void ShowAllDisputedInvoice(EntityCostApprovalSummaryResultViewModel obj)
        {
            if (CompanySelection != null)
            {
                CompanySelection(null, EntityInvoiceApprovalStatus.DisputedInvoice);
            }
        }
        private void ShowAllAwaitingApprovalInvoice(EntityCostApprovalSummaryResultViewModel obj)
        {
            if (CompanySelection != null)
            {
                CompanySelection(null, EntityInvoiceApprovalStatus.AwaitingApprovalInvoice);
            }
        }
        private void ShowAllAgedInvoice(EntityCostApprovalSummaryResultViewModel obj)
        {
            if (CompanySelection != null)
            {
                CompanySelection(null, EntityInvoiceApprovalStatus.AgedInvoice);
            }
        }

        /// <summary>
        /// Stops automatic paging and drops the cached commands and the callback before the base
        /// cleanup. A command read again afterwards is created anew, but it does nothing because
        /// CompanySelection is now null.
        /// </summary>
        public override void Cleanup()
        {
            AutoPage = false;
            _showInvoiceCommand = null;
            _showAllCompanyInvoiceCommand = null;
            _showAgedInvoiceCommand = null;
            _showAllAgedInvoiceCommand = null;
            _showAllAwaitingApprovalInvoiceCommand = null;
            _showAllDisputedInvoiceCommand = null;
            _showAllPendingInvoiceCommand = null;
            _showAwaitingApprovalInvoiceCommand = null;
            _showDisputedInvoiceCommand = null;
            _showPendingInvoiceCommand = null;
            CompanySelection = null;
            base.Cleanup();
        }

        #endregion

        #region Command
        /// <summary>
        /// Each command is created on its first get and cached in its field until Cleanup clears
        /// it.
        /// </summary>
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _showInvoiceCommand = null;
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> ShowInvoiceCommand
        {
            get { return _showInvoiceCommand ?? (_showInvoiceCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(ShowInvoice)); }
        }
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _showAllCompanyInvoiceCommand = null;
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> ShowAllCompanyInvoiceCommand
        {
            get { return _showAllCompanyInvoiceCommand ?? (_showAllCompanyInvoiceCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(ShowAllInvoice)); }
        }
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _showPendingInvoiceCommand = null;
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> ShowPendingInvoiceCommand
        {
            get { return _showPendingInvoiceCommand ?? (_showPendingInvoiceCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(ShowPendingInvoice)); }
        }
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _showDisputedInvoiceCommand = null;
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> ShowDisputedInvoiceCommand
        {
            get { return _showDisputedInvoiceCommand ?? (_showDisputedInvoiceCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(ShowDisputedInvoice)); }
        }
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _showAwaitingApprovalInvoiceCommand = null;
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> ShowAwaitingApprovalInvoiceCommand
        {
            get { return _showAwaitingApprovalInvoiceCommand ?? (_showAwaitingApprovalInvoiceCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(ShowAwaitingApprovalInvoice)); }
        }
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _showAgedInvoiceCommand = null;
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> ShowAgedInvoiceCommand
        {
            get { return _showAgedInvoiceCommand ?? (_showAgedInvoiceCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(ShowAgedInvoice)); }
        }
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _showAllPendingInvoiceCommand = null;
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> ShowAllPendingInvoiceCommand
        {
            get { return _showAllPendingInvoiceCommand ?? (_showAllPendingInvoiceCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(ShowAllPendingInvoice)); }
        }
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _showAllDisputedInvoiceCommand = null;
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> ShowAllDisputedInvoiceCommand
        {
            get { return _showAllDisputedInvoiceCommand ?? (_showAllDisputedInvoiceCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(ShowAllDisputedInvoice)); }
        }
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _showAllAwaitingApprovalInvoiceCommand = null;
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> ShowAllAwaitingApprovalInvoiceCommand
        {
            get { return _showAllAwaitingApprovalInvoiceCommand ?? (_showAllAwaitingApprovalInvoiceCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(ShowAllAwaitingApprovalInvoice)); }
        }
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _showAllAgedInvoiceCommand = null;
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> ShowAllAgedInvoiceCommand
        {
            get { return _showAllAgedInvoiceCommand ?? (_showAllAgedInvoiceCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(ShowAllAgedInvoice)); }
        }
        #endregion

        #region Variables
        /// <summary>
        /// Set only in the constructor, so a different department scope needs a new collection
        /// instance.
        /// </summary>
        private bool _isShowAllDepartment;
        /// <summary>
        /// Public field that callers may replace; while it is null every command is a no-op.
        /// </summary>
        public Action<EntityCostApprovalSummaryResultViewModel, EntityInvoiceApprovalStatus?> CompanySelection;
        #endregion
    }
}
