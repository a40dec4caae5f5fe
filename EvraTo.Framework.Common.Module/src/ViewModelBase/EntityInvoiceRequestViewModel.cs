/*
 * Backs the invoice request form by exposing an EntityInvoiceRequest as bindable properties and
 * holding three form-only values outside the entity. It also validates a new request and asks the
 * server whether the invoice already exists. Entity-backed setters mark the view model dirty only
 * on a real change. Changing AccountingCompanyId or OrderNumber also runs the callback given to
 * the constructor, and changing SupplierReferenceNumber runs a partial hook. CheckIfInvoiceExists
 * stores its answer in _isInvoiceAlreadyExists, which the SupplierReferenceNumber rule reads, so
 * that rule can report a duplicate only after a check has found one.
 */
using System;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityInvoiceRequestViewModel : BaseEntityWrapper<EntityInvoiceRequest>
    {
        /// <summary>
        /// Result of the last CheckIfInvoiceExists call. That call resets it to false first, so a
        /// cancelled or skipped check clears an earlier duplicate.
        /// </summary>
        private bool _isInvoiceAlreadyExists = false;
        /// <summary>
        /// Callback from the isNew constructor, run whenever AccountingCompanyId or OrderNumber
        /// actually changes. While null, nothing runs.
        /// </summary>
        private Action _orderNoCoyChanged;
        /// <summary>
        /// This field and the two amounts below live only in the view model, not in Entity, so
        /// setting them never calls AddConditionalIsDirty.
        /// </summary>
        private string _uploadInvoiceFileName;
        private decimal? _totalInvoiceHeaderAmount;
        private decimal? _totalInvoiceHeaderAmountFromOrderLineToValidate;

        public string EicId
        {
            get { return Entity != null ? Entity.EicId : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EicId, value))
                    {
                        Entity.EicId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EicId);
                }
            }
        }

        public string AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new value and the dirty mark is set, but
                        // before PropertyChanged for AccountingCompanyId, so the callback already
                        // reads the new id.
                        OnAccountingCompanyIdChanged();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string OrderNumber
        {
            get { return Entity != null ? Entity.OrderNumber : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                        // As with AccountingCompanyId, the shared callback fires only on a real
                        // change, so typing the same order number again does not trigger it.
                        OnOrderNumberChanged();
                    }

                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string SupplierId
        {
            get { return Entity != null ? Entity.SupplierId : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }

        public string SupplierName
        {
            get { return Entity != null ? Entity.SupplierName : default; }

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

        public string CurrencyId
        {
            get { return Entity != null ? Entity.CurrencyId : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public string SupplierReferenceNumber
        {
            get { return Entity != null ? Entity.SupplierReferenceNumber : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierReferenceNumber, value))
                    {
                        Entity.SupplierReferenceNumber = value;
                        AddConditionalIsDirty();
                        // Partial hook: by C# rules the call has no effect unless another part of
                        // this class gives it a body.
                        OnSupplierReferenceNumberChanged();
                    }

                    RaisePropertyChanged(() => SupplierReferenceNumber);
                }
            }
        }

        public DateTime? InvoiceDate
        {
            // default(DateTime?) keeps the result null, not DateTime.MinValue, when no entity is
            // wrapped.
            get { return Entity != null ? Entity.InvoiceDate : default(DateTime?); }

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

        public string Source
        {
            get { return Entity != null ? Entity.Source : default; }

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

        public bool IsFinalInvoice
        {
            // Without an entity this reads as false.
            get { return Entity != null ? Entity.IsFinalInvoice : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFinalInvoice, value))
                    {
                        Entity.IsFinalInvoice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsFinalInvoice);
                }
            }
        }

        public decimal? TotalAmount
        {
            get { return Entity != null ? Entity.TotalAmount : default(decimal?); }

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

        public string JournalType
        {
            get { return Entity != null ? Entity.JournalType : default; }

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

        public string UmiId
        {
            get { return Entity != null ? Entity.UmiId : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UmiId, value))
                    {
                        Entity.UmiId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UmiId);
                }
            }
        }

        /// <summary>
        /// The company id and the order number feed the same callback, so a change to either one
        /// gives one invocation.
        /// </summary>
        private void OnAccountingCompanyIdChanged()
        {
            if (_orderNoCoyChanged != null)
                _orderNoCoyChanged();
        }

        private void OnOrderNumberChanged()
        {
            if (_orderNoCoyChanged != null)
                _orderNoCoyChanged();
        }

        /// <summary>
        /// Creates the wrapper of a new, empty invoice request.
        /// </summary>
        public EntityInvoiceRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityInvoiceRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains with isStartMarkingDirty false and a fresh EntityInvoiceRequest. Rules are
        /// registered only when isNew is true, so an instance built with isNew false gets no
        /// validation from this class.
        /// </summary>
        public EntityInvoiceRequestViewModel(bool isNew, INavigationContext navigationContext, Action updateCoyOrder)
                        : this(navigationContext, false)
        {
            if (isNew)
                AddValidations();

            // Assigned last, so until this line the company and order setters find the callback
            // null and skip it.
            _orderNoCoyChanged = updateCoyOrder;

        }
        /// <summary>
        /// Opens the document preview for the single file named by UploadInvoiceFileName, with
        /// CanAddNewFiles false. The caller's rejectDocumentAction is handed over as
        /// CloseOnCancelAction.
        /// </summary>
        public void OnInvoiceFileNameChanged(Action rejectDocumentAction)
        {
            var documentPreviewParams = new DocumentPreviewRequest()
            {
                Files = new System.Collections.Generic.List<string>() { UploadInvoiceFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = rejectDocumentAction
            };

            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, documentPreviewParams);
        }

        /// <summary>
        /// Each rule returns null when valid and a message otherwise. The blank tests use
        /// IsNullOrWhiteSpace, so whitespace-only text counts as missing.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation<string>(() => AccountingCompanyId, () =>
            {
                return string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Coy id is missing." : null;
            });

            AddPropertyValidation<string>(() => OrderNumber, () =>
            {
                return string.IsNullOrWhiteSpace(OrderNumber) ? "Order number is mandatory." : null;
            });

            AddPropertyValidation<string>(() => CurrencyId, () =>
            {
                return string.IsNullOrWhiteSpace(CurrencyId) ? "Currency is mandatory." : null;
            });

            AddPropertyValidation<string>(() => SupplierId, () =>
            {
                return string.IsNullOrWhiteSpace(SupplierId) ? "Invoice supplier is missing." : null;
            });

            AddPropertyValidation<string>(() => SupplierReferenceNumber, () =>
            {
                // A filled number still fails while _isInvoiceAlreadyExists is true. For example,
                // "INV-7" after a positive check reports that INV-7 already exists. This rule
                // never calls the server itself.
                return string.IsNullOrWhiteSpace(SupplierReferenceNumber) ? "Invoice number is missing." :
                      (_isInvoiceAlreadyExists ? string.Format("Invoice number: {0} already exists.", SupplierReferenceNumber) : null);
            });

            AddPropertyValidation<DateTime?>(() => InvoiceDate, () =>
            {
                return (!InvoiceDate.HasValue) ? "Date is missing." : null;
            });

            AddPropertyValidation<decimal?>(() => TotalInvoiceHeaderAmount, () =>
            {
                if (TotalInvoiceHeaderAmount != null)
                {
                    if (TotalInvoiceHeaderAmount <= 0 && TotalInvoiceHeaderAmount != null)
                    {
                        return "Total amount must be greater than zero.";
                    }
                    else if (TotalInvoiceHeaderAmountFromOrderLineToValidate != null && TotalInvoiceHeaderAmount != TotalInvoiceHeaderAmountFromOrderLineToValidate)
                    {
                        return "Please Verify that invoice header amount and sum of line details amount is equal.";
                    };
                }
                else
                {
                    return "Total amount is missing.";
                }
                return null;
            });

            AddPropertyValidation<string>(() => (UploadInvoiceFileName), () =>
            {
                return string.IsNullOrWhiteSpace(UploadInvoiceFileName) ? "Upload file is missing." : null;
            });
        }

        /// <summary>
        /// Returns true only when the server reports a duplicate. If company, order number or
        /// supplier reference is empty, it returns false without a call.
        /// </summary>
        public async Task<bool> CheckIfInvoiceExists()
        {
            _isInvoiceAlreadyExists = false;

            // IsNullOrEmpty here, unlike IsNullOrWhiteSpace in the rules, lets whitespace-only
            // values through to the server. SupplierId is sent but not required.
            if (!string.IsNullOrEmpty(AccountingCompanyId) && !string.IsNullOrEmpty(OrderNumber) && !string.IsNullOrEmpty(SupplierReferenceNumber))
            {
                var cancellationToken = GetCurrentCancellationToken();

                // Paired with RemoveIsBusy in finally, so the busy state is cleared on success, on
                // cancellation and on any other exception.
                AddIsBusy();
                try
                {
                    var apiService = VMService.DataService.AccountsServiceCoreAPI;

                    var searchRequest = new DuplicateEntityInvoiceSearchRequest()
                    {
                        AccountingCompanyId = AccountingCompanyId,
                        OrderNumber = OrderNumber,
                        ReferenceNumber = SupplierReferenceNumber,
                        SupplierId = SupplierId
                    };

                    // A cancelled request is swallowed below and leaves the flag false. Other
                    // exceptions propagate to the caller once busy is cleared.
                    _isInvoiceAlreadyExists = await apiService.CheckEntityInvoiceExistsForPO(searchRequest, cancellationToken);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // The alert appears after busy is cleared and only for a confirmed duplicate.
                if (_isInvoiceAlreadyExists)
                    VMService.DialogService.Alert(string.Format("Invoice number: {0} already exists.", SupplierReferenceNumber));
            }

            return _isInvoiceAlreadyExists;
        }
        partial void OnSupplierReferenceNumberChanged();

        /// <summary>
        /// Raises PropertyChanged on every assignment, even an unchanged one.
        /// </summary>
        public string UploadInvoiceFileName
        {
            get { return _uploadInvoiceFileName; }
            set
            {
                _uploadInvoiceFileName = value;
                RaisePropertyChanged(() => UploadInvoiceFileName);
            }
        }

        public decimal? TotalInvoiceHeaderAmount
        {
            get { return _totalInvoiceHeaderAmount; }
            set
            {
                _totalInvoiceHeaderAmount = value;
                RaisePropertyChanged(() => TotalInvoiceHeaderAmount);
            }
        }

        /// <summary>
        /// Sum taken from the order lines. While it is null, the header amount is checked only for
        /// being present and positive.
        /// </summary>
        public decimal? TotalInvoiceHeaderAmountFromOrderLineToValidate
        {
            get { return _totalInvoiceHeaderAmountFromOrderLineToValidate; }
            set
            {
                _totalInvoiceHeaderAmountFromOrderLineToValidate = value;
                RaisePropertyChanged(() => TotalInvoiceHeaderAmountFromOrderLineToValidate);
            }
        }
    }
}
