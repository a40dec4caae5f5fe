/*
 * Presents one vessel cost analysis transaction row for display by wrapping a
 * VesselCostAnalysisTransactionResponse and exposing its fields through properties that read and
 * write straight through to that entity. Every entity-backed setter drops the assignment when
 * Entity is null, writes the value and calls AddConditionalIsDirty only when it differs, and then
 * raises PropertyChanged. Construction creates a new entity and starts an asynchronous check
 * without waiting for it; the check ends by setting IsNavigateVoucher. That check asks
 * ModuleService for the module list and looks for one named Ledger, then rejects vouchers whose
 * trimmed, upper-cased text is AUTO or ORDER.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.AccountsAPI;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCostAnalysisTransactionResponseViewModel : BaseEntityWrapper<VesselCostAnalysisTransactionResponse>
    {
        #region private variable
        private bool _isOrderButton;
        /// <summary>
        /// Backing field for IsNavigateVoucher; it stays false until the asynchronous check started
        /// by the constructor finishes.
        /// </summary>
        private bool _isNavigateVoucher;

        #endregion
        #region public properties
        public DateTime TransactionDate
        {
            // Returns default(DateTime), which is DateTime.MinValue, when no entity is wrapped.
            get { return this.Entity != null ? this.Entity.TransactionDate : default; }
            set
            {
                if ((this.Entity != null))
                {
                    // object.Equals boxes both DateTime values and compares their ticks, so a
                    // different time on the same day still counts as a change.
                    if (object.Equals(this.Entity.TransactionDate, value) != true)
                    {
                        this.Entity.TransactionDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<DateTime>(() => TransactionDate);
                }
            }
        }


        public string Voucher
        {
            get { return this.Entity != null ? this.Entity.Voucher : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.Voucher, value) != true)
                    {
                        this.Entity.Voucher = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => Voucher);
                }
            }
        }

        public string Type
        {
            get { return this.Entity != null ? this.Entity.Type : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.Type, value) != true)
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => Type);
                }
            }
        }

        public string Reference
        {
            get { return this.Entity != null ? this.Entity.Reference : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.Reference, value) != true)
                    {
                        this.Entity.Reference = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => Reference);
                }
            }
        }

        public string Order
        {
            get { return this.Entity != null ? this.Entity.Order : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.Order, value) != true)
                    {
                        this.Entity.Order = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => Order);
                }
            }
        }

        public string Text
        {
            get { return this.Entity != null ? this.Entity.Text : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.Text, value) != true)
                    {
                        this.Entity.Text = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => Text);
                }
            }
        }

        public decimal Amount
        {
            // Reads as 0 when no entity is wrapped, indistinguishable from a real zero amount.
            get { return this.Entity != null ? this.Entity.Amount : 0; }
            set
            {
                if ((this.Entity != null))
                {
                    // Decimal equality ignores trailing zeros, so setting 100.00 over a stored
                    // 100.0 counts as unchanged. The entity keeps 100.0 and nothing is marked
                    // dirty, though PropertyChanged is still raised.
                    if (object.Equals(this.Entity.Amount, value) != true)
                    {
                        this.Entity.Amount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<decimal>(() => Amount);
                }
            }
        }

        /// <summary>
        /// Stored as given: it is not recalculated from Amount, and changing Amount raises no
        /// notification for AmountUsd or AmountBase.
        /// </summary>
        public decimal AmountUsd
        {
            get { return this.Entity != null ? this.Entity.AmountUsd : 0; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.AmountUsd, value) != true)
                    {
                        this.Entity.AmountUsd = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<decimal>(() => AmountUsd);
                }
            }
        }



        public string DocumentId
        {
            get { return this.Entity != null ? this.Entity.DocumentId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.DocumentId, value) != true)
                    {
                        this.Entity.DocumentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => DocumentId);
                }
            }
        }

        public string FileType
        {
            get { return this.Entity != null ? this.Entity.FileType : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.FileType, value) != true)
                    {
                        this.Entity.FileType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => FileType);
                }
            }
        }

        public int? CloudStatus
        {
            // Nullable int comparison: null to null is unchanged, while null to 0 is a change.
            get { return this.Entity != null ? this.Entity.CloudStatus : default(int?); }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.CloudStatus, value) != true)
                    {
                        this.Entity.CloudStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<int?>(() => CloudStatus);
                }
            }
        }

        public string PONumber
        {
            get { return this.Entity != null ? this.Entity.PONumber : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.PONumber, value) != true)
                    {
                        this.Entity.PONumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => PONumber);
                }
            }
        }

        public string Company
        {
            get { return this.Entity != null ? this.Entity.Company : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.Company, value) != true)
                    {
                        this.Entity.Company = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => Company);
                }
            }
        }
        /// <summary>
        /// CompanyID and Company are separate entity fields; setting one neither updates the other
        /// nor raises a notification for it.
        /// </summary>
        public string CompanyID
        {
            get { return this.Entity != null ? this.Entity.CompanyID : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.CompanyID, value) != true)
                    {
                        this.Entity.CompanyID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => CompanyID);
                }
            }
        }
        public string Currency
        {
            get { return this.Entity != null ? this.Entity.Currency : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.Currency, value) != true)
                    {
                        this.Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => Currency);
                }
            }
        }

        public decimal AmountBase
        {
            get { return this.Entity != null ? this.Entity.AmountBase : 0; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.AmountBase, value) != true)
                    {
                        this.Entity.AmountBase = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<decimal>(() => AmountBase);
                }
            }
        }

        /// <summary>
        /// Read-only, with no change notification of its own, so bindings see a new value only when
        /// something else refreshes them.
        /// </summary>
        public string DocumentName
        {
            get { return this.Entity != null ? this.Entity.DocumentName : null; }
        }

   
        public string AccountId
        {
            get { return this.Entity != null ? this.Entity.AccountId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.AccountId, value) != true)
                    {
                        this.Entity.AccountId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => AccountId);
                }
            }
        }


        public int DocumentCount
        {
            get { return this.Entity != null ? this.Entity.DocumentCount : 0; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.DocumentCount, value) != true)
                    {
                        this.Entity.DocumentCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<int>(() => DocumentCount);
                }
            }
        }


        public string OrderStatus
        {
            get { return this.Entity != null ? this.Entity.OrderStatus : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.OrderStatus, value) != true)
                    {

                        this.Entity.OrderStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged<string>(() => OrderStatus);
                }
            }
        }

        public string PayNoteNum
        {
            get { return this.Entity != null ? this.Entity.PayNoteNum : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.PayNoteNum, value) != true)
                    {

                        this.Entity.PayNoteNum = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged<string>(() => PayNoteNum);
                }
            }
        }

        public string GroupStatus
        {
            get { return this.Entity != null ? this.Entity.GroupStatus : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.GroupStatus, value) != true)
                    {

                        this.Entity.GroupStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged<string>(() => GroupStatus);
                }
            }
        }

        public string DocumentEttId
        {
            get { return this.Entity != null ? this.Entity.DocumentEttId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    if (object.Equals(this.Entity.DocumentEttId, value) != true)
                    {

                        this.Entity.DocumentEttId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged<string>(() => DocumentEttId);
                }
            }
        }

        #endregion

        #region contructor
        /// <summary>
        /// Wraps a newly created entity rather than an existing one, then starts the
        /// voucher-navigation check.
        /// </summary>
        public VesselCostAnalysisTransactionResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
        : base(new VesselCostAnalysisTransactionResponse(), context, true, isStartMarkingDirty) 
        {
            // The check is started without being awaited, so the constructor returns at once and
            // IsNavigateVoucher changes later, once the module list comes back. Values set on the
            // row before then, such as Voucher, are what the check sees.
            OnInitialised();
        }

        /// <summary>
        /// Because this is async void, no caller can await it, and setting IsNavigateVoucher is its
        /// only visible result.
        /// </summary>
        private async void OnInitialised()
        {
            IsNavigateVoucher = await this.CanNavigateVoucher();
        }
        #endregion
        #region can navigate to ledger 
        private async Task<bool> CanNavigateVoucher()
        {
            // Module access is awaited before Voucher is read, so the voucher text examined is
            // whatever the row holds when the service call completes.
            bool IsVoucherModuleAccess = await IsUserHasModuleAccess();
            // Compares the trimmed, upper-cased text, so " auto " and "Order" both block
            // navigation, while a voucher such as "JV123" is allowed when the Ledger module is
            // present.
            if (this.Voucher.Trim().ToUpper() != "AUTO" && this.Voucher.Trim().ToUpper() != "ORDER" && IsVoucherModuleAccess)
            {
                return true;
            }
            return false;
        }
        private async Task<bool> IsUserHasModuleAccess()
        {
            bool _hasLedgerRights = false;
            // Any earlier token is released before a new current one is created, so only the
            // latest request's token stays current.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Busy is added before the call and removed in the finally block, so the busy state is
            // cleared on success, on cancellation and on any other exception.
            AddIsBusy();
            try
            {

                List<EvraTo.DataServices.Shared.Contracts.Common.Module> moduleList = await base.VMService.ModuleService.GetModules();
                
                // Access requires a module named exactly Ledger. The == comparison is ordinal and
                // case-sensitive, so "ledger" does not match, and a null list gives false.
                _hasLedgerRights = moduleList != null && moduleList.Any(x => x.ModuleName == "Ledger");


            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // After a cancellation the flag is still false, so navigation stays hidden rather than
            // the lookup failing. Other exceptions propagate once the busy state has been removed.
            return _hasLedgerRights;
        }
        #endregion
     

        /// <summary>
        /// Wrapper-only flag set by the constructor's check; it raises PropertyChanged on every
        /// assignment and never touches the entity or the dirty state.
        /// </summary>
        public bool IsNavigateVoucher
        {
            get { return _isNavigateVoucher; }
            set
            {
                _isNavigateVoucher = value;
                RaisePropertyChanged(() => IsNavigateVoucher);
            }
        }
    }
}
