/*
 * Presents one consolidated invoice comparator row for binding and editing, and loads a supplier's
 * contact details on demand. Each editable property reads from the wrapped entity, falling back to
 * null or zero when there is none. On a changed value it writes through and flags the item dirty.
 * Read-only properties format entity values for display. GetSupplierCommand fetches company
 * details for a given id and exposes them as SupplierDetail. Cleanup releases that child view
 * model and the command.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class InvoiceComparatorConsWrapperViewModel : BaseEntityWrapper<InvoiceComparatorConsDetailResponse>
    {
        #region Members
        /// <summary>
        /// Holds the details from the last lookup that had contact data; it is cleaned up before
        /// each new lookup and in Cleanup.
        /// </summary>
        private CompanyEntityDetailsViewModel _supplierDetail;
        private RelayCommand<string> _getSupplierDetailCommand;
        #endregion

        #region
        /// <summary>
        /// Every editable property from here to EttId follows one pattern: without an entity the
        /// setter does nothing. Otherwise it compares with Equals, writes and marks dirty only on a
        /// change, and raises PropertyChanged even when the value is the same.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string CoyName
        {
            get { return Entity != null ? Entity.CoyName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyName);
                }
            }
        }
        public string InvoiceDocumentId
        {
            get { return Entity != null ? Entity.InvoiceDocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDocumentId, value))
                    {
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDocumentId);
                }
            }
        }
        public string Supplier
        {
            get { return Entity != null ? Entity.Supplier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Supplier, value))
                    {
                        Entity.Supplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Supplier);
                }
            }
        }
        /// <summary>
        /// Reads 0 without an entity; Equals compares decimals by value, so setting 1.00 over 1.0
        /// is no change and marks nothing dirty.
        /// </summary>
        public decimal Amount
        {
            get { return Entity != null ? Entity.Amount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        public string InvoiceNumber
        {
            get { return Entity != null ? Entity.InvoiceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }
        public string VoucherType
        {
            get { return Entity != null ? Entity.VoucherType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoucherType, value))
                    {
                        Entity.VoucherType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherType);
                }
            }
        }
        public string Source
        {
            get { return Entity != null ? Entity.Source : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Source, value))
                    {
                        Entity.Source = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Source);
                }
            }
        }
        public string OrderNumber
        {
            get { return Entity != null ? Entity.OrderNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        /// <summary>
        /// Enum-typed properties such as this, AllocatedUserRole and StatusInComparator fall back
        /// to the enum's zero value when there is no entity.
        /// </summary>
        public PurchaseOrderStatus OrderStatus
        {
            get { return Entity != null ? Entity.OrderStatus : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }
        /// <summary>
        /// Equals treats two nulls as equal, so clearing an already empty date does not mark the
        /// item dirty.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get { return Entity != null ? Entity.InvoiceDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        public string AllocatedUserId
        {
            get { return Entity != null ? Entity.AllocatedUserId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllocatedUserId, value))
                    {
                        Entity.AllocatedUserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocatedUserId);
                }
            }
        }
        public UserSecurityRole AllocatedUserRole
        {
            get { return Entity != null ? Entity.AllocatedUserRole : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllocatedUserRole, value))
                    {
                        Entity.AllocatedUserRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocatedUserRole);
                }
            }
        }
        public InvoiceComparatorStatus StatusInComparator
        {
            get { return Entity != null ? Entity.StatusInComparator : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusInComparator, value))
                    {
                        Entity.StatusInComparator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusInComparator);
                }
            }
        }
        public string CurrencyID
        {
            get { return Entity != null ? Entity.CurrencyID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyID, value))
                    {
                        Entity.CurrencyID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyID);
                }
            }
        }
        public string EttId
        {
            get { return Entity != null ? Entity.EttId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }
        /// <summary>
        /// Read-only; with an entity, a null or false flag shows No and true shows Yes.
        /// </summary>
        public string IsProformaInv
        {
            get { return Entity != null && (Entity.IsProformaInv == null || Entity.IsProformaInv == false) ? "No" : "Yes"; }
        }
        /// <summary>
        /// Shows Undefined when there is no entity or the allocated user name is null, empty or
        /// whitespace.
        /// </summary>
        public string AllocatedUserOrUndefined
        {
            get
            {
                return Entity != null && !string.IsNullOrWhiteSpace(Entity.AllocatedUserName)
                    ? Entity.AllocatedUserName
                    : "Undefined";
            }
        }
        /// <summary>
        /// Joins company id and order number, e.g. CoyId A1 and OrderNumber 42 give "A1 - 42"; null
        /// when there is no entity or the order number is null or empty.
        /// </summary>
        public string AccountingCompanyOrderNumber
        {
            get
            {
                return Entity != null && !string.IsNullOrEmpty(Entity.OrderNumber)
                    ? $"{Entity.CoyId} - {Entity.OrderNumber}"
                    : null;
            }
        }
        /// <summary>
        /// Clamps to 0 when the credit days are missing or not positive, so both null and -5 show
        /// 0, while 30 shows 30.
        /// </summary>
        public int SupplierCreditDays
        {
            get
            {
                return Entity != null && Entity.SupplierCreditDays.HasValue && Entity.SupplierCreditDays.Value > 0
                    ? Entity.SupplierCreditDays.Value
                    : 0;
            }
        }
        /// <summary>
        /// Set raises change notification only when a different reference is assigned.
        /// </summary>
        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get
            {
                return _supplierDetail;
            }
            set
            {
                Set(() => SupplierDetail, ref _supplierDetail, value);
            }
        }
        /// <summary>
        /// Yes when a document id is present, No when it is null, empty or whitespace, and null
        /// without an entity.
        /// </summary>
        public string DocumentVisibility
        {
            get { return Entity != null ? (string.IsNullOrWhiteSpace(Entity.InvoiceDocumentId) ? "No" : "Yes") : null; }
        }
        /// <summary>
        /// Created on first read and reused afterwards; Cleanup clears the field, so a later read
        /// builds a new command.
        /// </summary>
        public RelayCommand<string> GetSupplierCommand
        {
            get
            {
                return _getSupplierDetailCommand ??
                       (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps an existing entity with dirty marking started; the third base argument is false
        /// here and true in the constructor that creates a fresh entity.
        /// </summary>
        public InvoiceComparatorConsWrapperViewModel(InvoiceComparatorConsDetailResponse entity, INavigationContext context): this(entity, context, true)
        {

        }

        public InvoiceComparatorConsWrapperViewModel(InvoiceComparatorConsDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            
        }

        public InvoiceComparatorConsWrapperViewModel(INavigationContext context): this(context, true)
        {
        }

        /// <summary>
        /// Starts from a new empty response entity, so the property setters have an entity to write
        /// to.
        /// </summary>
        public InvoiceComparatorConsWrapperViewModel(INavigationContext context, bool isStartMarkingDirty) :base(new InvoiceComparatorConsDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        public InvoiceComparatorConsWrapperViewModel()
        {
        }

        #endregion

        #region GetSupplier Detail
        /// <summary>
        /// Async void because it runs from the command; a failed or cancelled lookup is caught
        /// here and leaves the result null.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            // A null id does nothing: no request is made and SupplierDetail stays as it is.
            if (selectedSupplierId != null)
            {
                // The previous details view model is cleaned up before the new lookup starts.
                if (_supplierDetail != null)
                {
                    _supplierDetail.Cleanup();
                }
                // The previous token is released and a fresh one created; the new token is the one
                // passed to the service call.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails result = null;

                AddIsBusy();

                try
                {
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException) { }
                catch (Exception) { }

                // Reached on every path, because both catch blocks swallow the exception, so
                // AddIsBusy is always balanced.
                RemoveIsBusy();
                // A null result, from failure, cancellation or the service, leaves SupplierDetail
                // as it was.
                if (result != null)
                {
                    // When all nine contact fields are null or empty, SupplierDetail becomes null
                    // instead of a view model with no contact data.
                    if (string.IsNullOrEmpty(result.CmpAddr) &&
                        string.IsNullOrEmpty(result.CmpTown) &&
                        string.IsNullOrEmpty(result.CmpState) &&
                        string.IsNullOrEmpty(result.CmpPostCode) &&
                        string.IsNullOrEmpty(result.CmpTelephone) &&
                        string.IsNullOrEmpty(result.CmpMobile) &&
                        string.IsNullOrEmpty(result.CmpFax) &&
                        string.IsNullOrEmpty(result.CmpEmail) &&
                        string.IsNullOrEmpty(result.CmpWww))
                    {
                        SupplierDetail = null;
                    }
                    else
                    {
                        SupplierDetail = new CompanyEntityDetailsViewModel(result, NavigationContext);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Cleans up the child details first and drops the command before calling base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_supplierDetail != null)
            {
                _supplierDetail.Cleanup();
                _supplierDetail = null;
            }
            _getSupplierDetailCommand = null;
            base.Cleanup();
        }
    }
}
