/*
 * Wraps a SalesLedgerGroupDetail entity as a view model. Most properties read through to the
 * entity with null-safe getters and write back by checking for a change, calling
 * AddConditionalIsDirty and raising PropertyChanged. CustomerTypeDescription derives display text
 * from the stored CustomerType code. GetCustomerDetailCommand takes a company id, looks up that
 * company's details asynchronously through VMService.DataService, and publishes them through
 * CustomerDetail, which holds a child view model this wrapper owns. Cleanup releases that child
 * and the cached command before the base class cleans up.
 */
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SalesLedgerGroupDetailViewModel : BaseEntityWrapper<SalesLedgerGroupDetail>
    {
        public SalesLedgerGroupDetailViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing entity through the base two-argument constructor. Unlike
        /// SalesInvoiceRequestViewModel, it passes no explicit flags.
        /// </summary>
        public SalesLedgerGroupDetailViewModel(SalesLedgerGroupDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        #region Fields
        /// <summary>
        /// Owned child view model for the last looked-up company. GetSupplierDetail replaces it and
        /// Cleanup disposes of it. It lives outside the entity, so changing it never calls
        /// AddConditionalIsDirty.
        /// </summary>
        private CompanyEntityDetailsViewModel _customerDetail;
        /// <summary>
        /// Created lazily on the first read of GetCustomerDetailCommand and cleared in Cleanup, so
        /// a read after Cleanup builds a fresh command.
        /// </summary>
        private RelayCommand<string> _getCustomerDetailCommand;
        #endregion

        #region Properties

        /// <summary>
        /// DebtorCode and the string properties below share one pattern. The getter returns null
        /// when Entity is missing, and the setter writes only when Equals finds a difference.
        /// PropertyChanged is raised even for an unchanged value.
        /// </summary>
        public string DebtorCode
        {
            get { return Entity?.DebtorCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DebtorCode, value))
                    {
                        Entity.DebtorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DebtorCode);
                }
            }
        }

        public string MgmtOfficeID
        {
            get { return Entity?.MgmtOfficeID; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MgmtOfficeID, value))
                    {
                        Entity.MgmtOfficeID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MgmtOfficeID);
                }
            }
        }

        public string ManagementOffice
        {
            get { return Entity?.ManagementOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementOffice, value))
                    {
                        Entity.ManagementOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagementOffice);
                }
            }
        }

        /// <summary>
        /// The totals are nullable decimals, so a missing Entity and an entity with no total both
        /// read as null. Equals compares boxed decimals by value, so 5.0m and 5.00m count as equal,
        /// and setting one over the other marks nothing dirty.
        /// </summary>
        public decimal? TotalCurr
        {
            get { return Entity?.TotalCurr; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalCurr, value))
                    {
                        Entity.TotalCurr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalCurr);
                }
            }
        }

        public decimal? TotalBase
        {
            get { return Entity?.TotalBase; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalBase, value))
                    {
                        Entity.TotalBase = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalBase);
                }
            }
        }

        /// <summary>
        /// Reads as 0 when there is no Entity, the same as a real zero.
        /// </summary>
        public int OldInvAgeingDays
        {
            get { return Entity?.OldInvAgeingDays ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldInvAgeingDays, value))
                    {
                        Entity.OldInvAgeingDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OldInvAgeingDays);
                }
            }
        }

        public string CustomerId
        {
            get { return Entity?.CustomerId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerId, value))
                    {
                        Entity.CustomerId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CustomerId);
                }
            }
        }

        public string Customer
        {
            get { return Entity?.Customer; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Customer, value))
                    {
                        Entity.Customer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Customer);
                }
            }
        }

        public string CustomerType
        {
            get { return Entity?.CustomerType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerType, value))
                    {
                        Entity.CustomerType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CustomerType);
                }
            }
        }

        public string StatementGroupName
        {
            get { return Entity?.StatementGroupName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatementGroupName, value))
                    {
                        Entity.StatementGroupName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatementGroupName);
                }
            }
        }

        public string StatementGroupId
        {
            get { return Entity?.StatementGroupId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatementGroupId, value))
                    {
                        Entity.StatementGroupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatementGroupId);
                }
            }
        }

        public string CurrencyID
        {
            get { return Entity?.CurrencyID; }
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

        public string AgeingDaysRange
        {
            get { return Entity?.AgeingDaysRange; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AgeingDaysRange, value))
                    {
                        Entity.AgeingDaysRange = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AgeingDaysRange);
                }
            }
        }

        /// <summary>
        /// Like OldInvAgeingDays, reads as 0 when there is no Entity.
        /// </summary>
        public int InvoiceCount
        {
            get { return Entity?.InvoiceCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceCount, value))
                    {
                        Entity.InvoiceCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceCount);
                }
            }
        }

        public decimal? TotalOutstandingAmount
        {
            get { return Entity?.TotalOutstandingAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalOutstandingAmount, value))
                    {
                        Entity.TotalOutstandingAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalOutstandingAmount);
                }
            }
        }

        public decimal? TotalFuctionalOutstandingAmount
        {
            get { return Entity?.TotalFuctionalOutstandingAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalFuctionalOutstandingAmount, value))
                    {
                        Entity.TotalFuctionalOutstandingAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalFuctionalOutstandingAmount);
                }
            }
        }

        public decimal? TotalPaidAmount
        {
            get { return Entity?.TotalPaidAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalPaidAmount, value))
                    {
                        Entity.TotalPaidAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalPaidAmount);
                }
            }
        }

        public decimal? TotalFuctionalPaidAmount
        {
            get { return Entity?.TotalFuctionalPaidAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalFuctionalPaidAmount, value))
                    {
                        Entity.TotalFuctionalPaidAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalFuctionalPaidAmount);
                }
            }
        }

        public string Owner
        {
            get { return Entity?.Owner; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Owner, value))
                    {
                        Entity.Owner = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Owner);
                }
            }
        }

        public string CustomerEffectiveClient
        {
            get { return Entity?.CustomerEffectiveClient; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerEffectiveClient, value))
                    {
                        Entity.CustomerEffectiveClient = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CustomerEffectiveClient);
                }
            }
        }

        public string CustomerAccountingCompanyId
        {
            get { return Entity?.CustomerAccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerAccountingCompanyId, value))
                    {
                        Entity.CustomerAccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CustomerAccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Derived and read-only. It returns null when there is no Entity or CustomerType is null,
        /// empty or whitespace. Otherwise EnumsHelper.GetEnumItemFromKeyValue maps the stored code
        /// to text, Enum.Parse turns that text into a CustomerTypes value, and
        /// EnumsHelper.GetDescription gives the display text. Enum.Parse throws for text it cannot
        /// parse, so an unmatched code surfaces as an exception from this getter.
        /// </summary>
        public string CustomerTypeDescription
        {
            get
            {
                if (Entity != null && !string.IsNullOrWhiteSpace(Entity.CustomerType))
                    return EnumsHelper.GetDescription<CustomerTypes>((CustomerTypes)System.Enum.Parse(typeof(CustomerTypes), EnumsHelper.GetEnumItemFromKeyValue(typeof(CustomerTypes), Entity.CustomerType)));
                return null;
            }
        }

        /// <summary>
        /// The handler is GetSupplierDetail, which receives the command parameter as the company
        /// id. The ?? assignment caches one instance until Cleanup clears the field.
        /// </summary>
        public RelayCommand<string> GetCustomerDetailCommand
        {
            get { return _getCustomerDetailCommand ?? (_getCustomerDetailCommand = new RelayCommand<string>(GetSupplierDetail)); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// This is async void because it serves as a command handler. The caller cannot await it,
        /// so a cancelled or failed lookup is caught here. A null id does nothing.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            // With a null parameter nothing runs, and the current CustomerDetail stays as it is.
            if (selectedSupplierId != null)
            {
                // Cleans up the previous detail view model before a new lookup begins.
                _customerDetail?.Cleanup();
                // The earlier request's token is released before CreateCurrentCancelationToken
                // makes the token this lookup passes to GetCompanyEntityDetails.
                ReleaseCurrentCancelationToken();
                // Paired with RemoveIsBusy in the finally block. It is raised before the try, so
                // every path through the try lowers it again.
                AddIsBusy();
                var token = CreateCurrentCancelationToken();
                CompanyEntityDetails result = null;
                try
                {
                    // Cancellation through the token surfaces as OperationCanceledException and
                    // lands in the first catch, leaving result null.
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                catch (System.Exception)
                {
                    // A failed lookup leaves the result null.
                }
                finally
                {
                    // Runs after success, cancellation and failure alike, so the busy indicator
                    // is always lowered.
                    RemoveIsBusy();
                }
                // A null result, whether from cancellation, failure or the service itself, skips
                // the update, so CustomerDetail keeps its previous value.
                if (result != null)
                {
                    // Only these nine contact fields decide. If every one is null or empty,
                    // CustomerDetail is cleared rather than wrapping a company with no contact
                    // data. If, say, only CmpEmail holds text, a wrapper is built.
                    if (string.IsNullOrEmpty(result.CmpAddr) && string.IsNullOrEmpty(result.CmpTown) && string.IsNullOrEmpty(result.CmpState) && string.IsNullOrEmpty(result.CmpPostCode) && string.IsNullOrEmpty(result.CmpTelephone) && string.IsNullOrEmpty(result.CmpMobile) && string.IsNullOrEmpty(result.CmpFax) && string.IsNullOrEmpty(result.CmpEmail) && string.IsNullOrEmpty(result.CmpWww))
                    {
                        CustomerDetail = null;
                    }
                    else
                    {
                        // The new wrapper shares this view model's NavigationContext, and
                        // assigning it through CustomerDetail raises PropertyChanged.
                        CustomerDetail = new CompanyEntityDetailsViewModel(result, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// Tears down what this class owns first, then the base state. The child view model is
        /// cleaned up and dropped, the cached command is cleared so a later read builds a new one,
        /// and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_customerDetail != null)
            {
                _customerDetail.Cleanup();
                _customerDetail = null;
            }
            _getCustomerDetailCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Not backed by the entity. The setter stores the reference with no equality check and no
        /// dirty mark, and always raises PropertyChanged. It does not clean up the instance it
        /// replaces.
        /// </summary>
        public CompanyEntityDetailsViewModel CustomerDetail
        {
            get { return _customerDetail; }
            set
            {
                _customerDetail = value;
                RaisePropertyChanged(() => CustomerDetail);
            }
        }
    }
}
