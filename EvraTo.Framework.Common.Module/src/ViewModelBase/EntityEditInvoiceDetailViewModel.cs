/*
 * Wraps an invoice-detail entity for editing in a bound view. Each entity property forwards to the
 * wrapped entity, marks the wrapper dirty only on a real change, and raises change notification.
 * Both constructors run OnInitialised, which copies the entity's InvoiceDate into a separate
 * SupplierInvoiceDate and registers the validation rules. The reference number rule reads a
 * duplicate flag that only CheckIfInvoiceAlreadyExists sets; that method queries the accounts
 * service, then re-raises ReferenceNumber so listeners see the new result. Changes to
 * ReferenceNumber and InvoiceSupplierId also call partial hooks, which can be implemented in
 * another part of this class.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityEditInvoiceDetailViewModel : BaseEntityWrapper<EntityEditInvoiceDetail>
    {
        #region : Variable Declaration :
        /// <summary>
        /// Set only by CheckIfInvoiceAlreadyExists and read by the ReferenceNumber validation rule.
        /// Nothing in this part clears it except the next check, so a duplicate error can outlive
        /// an edit of ReferenceNumber.
        /// </summary>
        private bool _isInvoiceAlreadyExists;
        /// <summary>
        /// Backing store for SupplierInvoiceDate. It is seeded once from InvoiceDate, and later
        /// edits to either value are not copied to the other here.
        /// </summary>
        private DateTime? _supplierInvoiceDate;
        /// <summary>
        /// Decides which request field receives InvoiceIdentifier in the duplicate check; it is
        /// kept on the wrapper, not on the entity.
        /// </summary>
        private bool _isComparatorInvoice;
        #endregion

        #region : Properties :

        #region : Entity Properties :
        /// <summary>
        /// Every entity property follows this pattern. With no entity, the setter does nothing at
        /// all, not even notify. With an equal value, it skips the dirty marking but still raises
        /// PropertyChanged.
        /// </summary>
        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string OrderNumber
        {
            get => Entity?.OrderNumber;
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

        public string SupplierName
        {
            get => Entity?.SupplierName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        public string VoucherNumber
        {
            get => Entity?.VoucherNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoucherNumber);
                }
            }
        }

        public string Currency
        {
            get => Entity?.Currency;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        /// <summary>
        /// Equals on boxed decimals compares numeric value, so setting 1.00 over an existing 1.0
        /// counts as no change and does not mark the wrapper dirty.
        /// </summary>
        public decimal? POAccruals
        {
            get => Entity?.POAccruals;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.POAccruals, value))
                    {
                        Entity.POAccruals = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => POAccruals);
                }
            }
        }

        public decimal? GoodsAmount
        {
            get => Entity?.GoodsAmount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GoodsAmount, value))
                    {
                        Entity.GoodsAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GoodsAmount);
                }
            }
        }

        public decimal? FreightAmount
        {
            get => Entity?.FreightAmount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreightAmount, value))
                    {
                        Entity.FreightAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightAmount);
                }
            }
        }

        /// <summary>
        /// Uses whatever equality InvoiceTaxDescriptor defines. Unless that type overrides Equals,
        /// any different instance counts as a change, even one with the same contents.
        /// </summary>
        public InvoiceTaxDescriptor TaxDescriptor
        {
            get => Entity?.TaxDescriptor;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaxDescriptor, value))
                    {
                        Entity.TaxDescriptor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaxDescriptor);
                }
            }
        }

        public decimal? Tax2Amount
        {
            get => Entity?.Tax2Amount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Tax2Amount, value))
                    {
                        Entity.Tax2Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax2Amount);
                }
            }
        }

        public decimal? Tax3Amount
        {
            get => Entity?.Tax3Amount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Tax3Amount, value))
                    {
                        Entity.Tax3Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax3Amount);
                }
            }
        }

        public decimal? Tax4Amount
        {
            get => Entity?.Tax4Amount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Tax4Amount, value))
                    {
                        Entity.Tax4Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax4Amount);
                }
            }
        }

        public decimal? TotalAmount
        {
            get => Entity?.TotalAmount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }

        public string ReferenceNumber
        {
            get => Entity?.ReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();

                        // Runs only after a real change, once the entity already holds the new
                        // value. It runs before the notification below.
                        OnReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }

        public DateTime InvoiceDate
        {
            // Falls back to default(DateTime), not null, when there is no entity.
            get => Entity?.InvoiceDate ?? default(DateTime);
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

        public string InvoiceIdentifier
        {
            get => Entity?.InvoiceIdentifier;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceIdentifier, value))
                    {
                        Entity.InvoiceIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceIdentifier);
                }
            }
        }

        public string InvoiceDocumentIdentifier
        {
            get => Entity?.InvoiceDocumentIdentifier;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDocumentIdentifier, value))
                    {
                        Entity.InvoiceDocumentIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDocumentIdentifier);
                }
            }
        }

        public string JournalType
        {
            get => Entity?.JournalType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JournalType, value))
                    {
                        Entity.JournalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }

        public string InvoiceSupplierName
        {
            get => Entity?.InvoiceSupplierName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceSupplierName, value))
                    {
                        Entity.InvoiceSupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceSupplierName);
                }
            }
        }

        public string InvoiceSupplierId
        {
            get => Entity?.InvoiceSupplierId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceSupplierId, value))
                    {
                        Entity.InvoiceSupplierId = value;
                        AddConditionalIsDirty();

                        // Like the reference number hook, this runs only when the supplier id
                        // actually changes, after the entity is updated.
                        OnInvoiceSupplierIdChanged();
                    }
                    RaisePropertyChanged(() => InvoiceSupplierId);
                }
            }
        }

        public string EttId
        {
            get => Entity?.EttId;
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

        public decimal? Tax1Amount
        {
            get => Entity?.Tax1Amount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Tax1Amount, value))
                    {
                        Entity.Tax1Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax1Amount);
                }
            }
        }
        #endregion

        #endregion

        #region : Constructor :

        /// <summary>
        /// Wraps a fresh, empty entity as new; the caller decides whether dirty marking starts at
        /// once.
        /// </summary>
        public EntityEditInvoiceDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityEditInvoiceDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity. The flag values are passed positionally here, unlike in the
        /// other constructor.
        /// </summary>
        public EntityEditInvoiceDetailViewModel(EntityEditInvoiceDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        #endregion

        #region : Private Methods :

        /// <summary>
        /// Must run once per instance, from a constructor. The date is copied before the rules are
        /// added so that the date rule sees a value from the start.
        /// </summary>
        private void OnInitialised()
        {
            // InvoiceDate is non-nullable, so SupplierInvoiceDate always starts with a value, even
            // DateTime.MinValue. The "Date is mandatory" rule therefore fails only after someone
            // sets SupplierInvoiceDate to null.
            _supplierInvoiceDate = InvoiceDate;
            RaisePropertyChanged(() => SupplierInvoiceDate);

            AddValidationRules();
        }

        /// <summary>
        /// Each rule is keyed by property name and returns an error message, or null when the value
        /// is valid.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => GoodsAmount), () =>
            {
                return !GoodsAmount.HasValue ? "Goods amount is mandatory." : null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => SupplierInvoiceDate), () =>
            {
                return !SupplierInvoiceDate.HasValue ? "Date is mandatory." : null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => InvoiceSupplierId), () =>
            {
                return string.IsNullOrWhiteSpace(InvoiceSupplierId) ? "Invoice supplier is mandatory." : null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => ReferenceNumber), () =>
            {
                // Blankness is tested before the duplicate flag. For example, "  " gives the
                // mandatory message even when the flag is true. "INV-1" with the flag true gives
                // "Reference number INV-1 already exists.", and with the flag false gives null.
                return string.IsNullOrWhiteSpace(ReferenceNumber) ? "Reference number is mandatory." : _isInvoiceAlreadyExists ? $"Reference number {ReferenceNumber} already exists." : null;
            });
        }

        /// <summary>
        /// Returns whether the service reports a duplicate. The flag is reset first, so a stale
        /// result is cleared. If the company, order or reference number is empty, no call is made
        /// and the method returns false.
        /// </summary>
        public async Task<bool> CheckIfInvoiceAlreadyExists()
        {
            _isInvoiceAlreadyExists = false;
            if (!string.IsNullOrEmpty(AccountingCompanyId) && !string.IsNullOrEmpty(OrderNumber) && !string.IsNullOrEmpty(ReferenceNumber))
            {
                // Releases the token from any earlier check before creating a fresh one for this
                // call.
                ReleaseCurrentCancelationToken();
                CancellationToken cancellationToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    IAccountsServiceCoreAPI accountsService = VMService.DataService.AccountsServiceCoreAPI;

                    // InvoiceIdentifier goes to exactly one id field, and the other gets an empty
                    // string. For example, with IsComparatorInvoice true and identifier "C7",
                    // InvoiceHeaderId is "" and InvoiceComparatorId is "C7". SupplierId is sent as
                    // is, even when it is blank.
                    DuplicateEntityInvoiceSearchRequest request = new DuplicateEntityInvoiceSearchRequest
                    {
                        AccountingCompanyId = AccountingCompanyId,
                        OrderNumber = OrderNumber,
                        ReferenceNumber = ReferenceNumber,
                        InvoiceHeaderId = !IsComparatorInvoice ? InvoiceIdentifier : "",
                        InvoiceComparatorId = IsComparatorInvoice ? InvoiceIdentifier : "",
                        SupplierId = InvoiceSupplierId
                    };
                    // Resuming on the captured context means RemoveIsBusy, the alert and the
                    // notification run back on the calling thread, such as the UI thread. If the
                    // call is cancelled, the flag keeps the false set above.
                    _isInvoiceAlreadyExists = await accountsService.CheckEntityInvoiceExistsForPO(request, cancellationToken).ConfigureAwait(continueOnCapturedContext: true);
                }
                catch (OperationCanceledException)
                {
                    //Task was cancelled
                }
                finally
                {
                    // Runs on success, on cancellation and on any other exception. Other
                    // exceptions still propagate after this, skipping the alert and the
                    // notification below.
                    RemoveIsBusy();
                }
                if (_isInvoiceAlreadyExists)
                {
                    // Shown only after the busy state is removed, so the alert does not appear
                    // while the view is marked busy.
                    VMService.DialogService.Alert($"Reference number {ReferenceNumber} already exists.");
                }
            }
            // Raised even when the check was skipped. Anything listening on ReferenceNumber,
            // including the reference number rule if validation runs on property change, then
            // picks up the current flag.
            RaisePropertyChanged(() => ReferenceNumber);
            return _isInvoiceAlreadyExists;
        }
        #endregion
        /// <summary>
        /// These hooks have no body in this part. If no other part supplies one, calls to them do
        /// nothing.
        /// </summary>
        partial void OnReferenceNumberChanged();
        partial void OnInvoiceSupplierIdChanged();

        /// <summary>
        /// Unlike the entity properties, this neither writes to the entity nor marks the wrapper
        /// dirty. It notifies even when the value is unchanged.
        /// </summary>
        public DateTime? SupplierInvoiceDate
        {
            get { return _supplierInvoiceDate; }
            set
            {
                _supplierInvoiceDate = value;
                RaisePropertyChanged(() => SupplierInvoiceDate);
            }
        }

        /// <summary>
        /// Set this before calling CheckIfInvoiceAlreadyExists, because it chooses which request id
        /// gets InvoiceIdentifier. Changing it does not re-run the check or mark the wrapper dirty.
        /// </summary>
        public bool IsComparatorInvoice
        {
            get { return _isComparatorInvoice; }
            set
            {
                _isComparatorInvoice = value;
                RaisePropertyChanged(() => IsComparatorInvoice);
            }
        }
    }
}
