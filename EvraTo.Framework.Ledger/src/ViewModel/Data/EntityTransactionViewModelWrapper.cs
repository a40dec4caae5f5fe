/*
 * Wraps one ledger transaction row for the grid. It adds display flags derived from the row's
 * fields, an optional running balance fetched lazily and a list of voucher documents loaded on
 * demand. The constructor taking a company id stores that id and a running-balance callback. The
 * other entity constructor instead adds a rule that GltText must not be blank.
 * GetVoucherDocumentsCommand replaces any earlier document list with a new one for the parameter's
 * voucher and loads it, and Cleanup releases that list and the callback.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class EntityTransactionViewModelWrapper : TransactionListDetailViewModel
    {
        /// <summary>
        /// RunningBalance calls this so the owning collection can fill in a missing balance. When
        /// it is null, nothing is loaded lazily.
        /// </summary>
        System.Action<EntityTransactionViewModelWrapper> _getRunningBalanceFromCollection;


        LedgerDocumentCollectionViewModel _voucherDocumentList;
        public LedgerDocumentCollectionViewModel VoucherDocumentList
        {
            get => _voucherDocumentList;
            set => Set(() => VoucherDocumentList, ref _voucherDocumentList, value);
        }



        decimal? _runningBalance;
        /// <summary>
        /// Getting RunningBalance with Lazy loading. It starts to pull data (the running balance) for the value for first time
        /// someone has accessed the VM. Otherwise it just returns the value
        /// </summary>
        public decimal? RunningBalance
        {
            // If the callback sets RunningBalance synchronously, the new value is returned here.
            // Otherwise null is returned, and any later value arrives through the setter's change
            // notification. With no callback, a null balance stays null on every read.
            get
            {
                if (_runningBalance == null)
                {
                    _getRunningBalanceFromCollection?.Invoke(this);
                    return _runningBalance;
                }
                return _runningBalance;
            }
            set => Set(() => RunningBalance, ref _runningBalance, value);
        }


        decimal? _runningBalanceOrig;

        public decimal? RunningBalanceOrig
        {
            get => _runningBalanceOrig;
            set => Set(() => RunningBalanceOrig, ref _runningBalanceOrig, value);
        }
        


        string _baseCurrency;
        string _localCurrency;

        public string BaseCurrency
        {
            get => _baseCurrency;
            set => Set(() => BaseCurrency, ref _baseCurrency, value);
        }

        public string LocalCurrency
        {
            get => _localCurrency;
            set => Set(() => LocalCurrency, ref _localCurrency, value);
        }



        /// <summary>
        /// True only when GltOpen is positive. Null, zero and negative values all read as not open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                if (GltOpen != null)
                {
                    if (GltOpen > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                return false;
            }
        }


        /// <summary>
        /// Returns true if the Jrn_category field = Invoice, as Invoice that have line items are different to direct transactions.
        /// </summary>
        public bool HasInvoice
        {
            get
            {
                if (!string.IsNullOrEmpty(JrnCategory))
                {
                    if (JrnCategory.Trim().Equals("Invoice"))
                        return true;
                    else
                        return false;
                }

                return false;
            }
        }


        /// <summary>
        /// The Document Id field should not have a value and the Document Count field should be greater than zero.
        /// </summary>
        public bool ShowVoucherDocument
        {
            get
            {
                return string.IsNullOrEmpty(DocumentId) && DocumentCount > 0;
            }
        }


        /// <summary>
        /// Compares the trimmed JrnType with the key values of the GRNI and RGRNI journal types. A
        /// null or empty JrnType gives false.
        /// </summary>
        public bool IsGrniOrRgrni
        {
            get
            {
                if (!string.IsNullOrEmpty(JrnType))
                {
                    return (JrnType.Trim().Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.GRNI)) || 
                            JrnType.Trim().Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.RGRNI)));
                }

                return false;
            }
        }

        /// <summary>
        /// Empty only when Entity exists with no DocumentId and a DocumentCount of zero. A null
        /// Entity or any document gives "Y".
        /// </summary>
        public string IsDocumentId
        {
            get
            {
                if (Entity != null && string.IsNullOrEmpty(Entity.DocumentId) && Entity.DocumentCount == 0)
                {
                    return string.Empty;
                }
                else
                {
                    return "Y";
                }
            }
        }

        /// <summary>
        /// Runs the same test as IsDocumentId but returns the text "No" or "Yes".
        /// </summary>
        public string IsDocumentIdVisible
        {
            get
            {
                if (Entity != null && string.IsNullOrEmpty(Entity.DocumentId) && Entity.DocumentCount == 0)
                {
                    return "No";
                }
                else
                {
                    return "Yes";
                }
            }
        }

        string _coyId;
        RelayCommand<EntityTransactionViewModelWrapper> _getVoucherDocumentsCommand;

        public RelayCommand<EntityTransactionViewModelWrapper> GetVoucherDocumentsCommand => _getVoucherDocumentsCommand ?? (_getVoucherDocumentsCommand = new RelayCommand<EntityTransactionViewModelWrapper>(GetLineDetailsList));

        /// <summary>
        /// Adds the GltText validation rule. It sets neither a company id nor a running-balance
        /// callback, so _coyId stays null for voucher lookups and RunningBalance never loads
        /// lazily.
        /// </summary>
        public EntityTransactionViewModelWrapper(TransactionListDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isStartMarkingDirty)
        {
            AddValidationRule();
        }



        /// <summary>
        /// Stores the company id and callback and adds no validation rule. The preview list uses
        /// this constructor and passes no callback.
        /// </summary>
        public EntityTransactionViewModelWrapper(TransactionListDetail entity, INavigationContext context, string coyId, System.Action<EntityTransactionViewModelWrapper> getRunningBalanceFromCollection) : base(entity, context)
        {
            _coyId = coyId;
            _getRunningBalanceFromCollection = getRunningBalanceFromCollection;
        }

        public EntityTransactionViewModelWrapper() : base()
        {
            if (IsInDesignMode)
            {

            }
        }

        private void AddValidationRule()
        {
            AddPropertyValidation(() => GltText,
                                  () =>
                                  {
                                      if (string.IsNullOrWhiteSpace(GltText))
                                      {
                                          return Messages.TextIsMandatoryMessage;
                                      }

                                      return default;
                                  });
        }


        /// <summary>
        /// Reads the field directly, so callers can check for a missing balance without setting off
        /// the lazy callback in RunningBalance.
        /// </summary>
        public bool IsRunningBalanceNull()
        {
            return _runningBalance == null;
        }


        /// <summary>
        /// The voucher comes from the command parameter, while the company id is this instance's.
        /// Any earlier list is cleaned up before it is replaced.
        /// </summary>
        private async void GetLineDetailsList(EntityTransactionViewModelWrapper parameter)
        {
            if (VoucherDocumentList != null)
            {
                VoucherDocumentList.Cleanup();
                VoucherDocumentList = null;
            }


            VoucherDocumentList = new LedgerDocumentCollectionViewModel(NavigationContext, _coyId, parameter.GltVoucher, isVoucherAttachmentVM: false);

            await VoucherDocumentList.GetData();

            // Raised again after loading because the setter notified before GetData ran.
            RaisePropertyChanged(() => VoucherDocumentList);
        }

        #region Overrides

        /// <summary>
        /// Cleans up the document list and drops the callback and command before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_voucherDocumentList != null)
            {
                _voucherDocumentList.Cleanup();
                _voucherDocumentList = null;
            }

            _getRunningBalanceFromCollection = null;
            _getVoucherDocumentsCommand = null;

            base.Cleanup();
        }

        #endregion Overrides
    }
}
