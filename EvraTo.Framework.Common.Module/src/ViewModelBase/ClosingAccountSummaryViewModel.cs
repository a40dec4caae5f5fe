/*
 * Wraps a ClosingAccountSummary entity for data binding and adds the account's child transaction
 * rows and footer totals. Entity-backed properties write through to the entity, mark it dirty only
 * when the value really changes, and raise a change notification on every set while an entity
 * exists. Construction builds one child view model per summary detail and composes the title from
 * the account type description and currency. Footer totals are computed only when
 * GetSummaryFooterDetails is called, from whatever AccountDetails holds at that moment. Cleanup
 * drops subscribers and the child collection before base cleanup.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ClosingAccountSummaryViewModel : BaseEntityWrapper<ClosingAccountSummary>
    {
        /// <summary>
        /// Invoked after IsCompleted changes on the entity. Being a plain field, assigning with =
        /// replaces any earlier handler.
        /// </summary>
        public Action IsCompletedChanged;
        private int _accountId;
        private bool _isExpanded;
        private string _title;
        private decimal? _totalReceipts;
        private decimal? _totalPayments;
        private decimal? _balanceCarryForward;
        private SpecialisedObservableCollection<OBCrewAccountTransactionDetailViewModel> _accountDetails;
        /// <summary>
        /// Reads the default enum value when there is no entity. The setter does nothing without an
        /// entity, and it raises the notification even when the value is unchanged.
        /// </summary>
        public OBAccountType AccountType
        {
            get
            {
                return Entity?.AccountType ?? default(OBAccountType);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountType, value))
                    {
                        Entity.AccountType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountType);
                }
            }
        }
        public OBAccountStatus? AccountStatus
        {
            get
            {
                return Entity?.AccountStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountStatus, value))
                    {
                        Entity.AccountStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountStatus);
                }
            }
        }
        public string Currency
        {
            get
            {
                return Entity?.Currency;
            }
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
        /// The entity is updated and marked dirty before the callback runs, so a handler that reads
        /// IsCompleted sees the new value. Setting the same value skips the callback but still
        /// notifies.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                return Entity?.IsCompleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCompleted, value))
                    {
                        Entity.IsCompleted = value;
                        AddConditionalIsDirty();
                        OnIsCompletedChanged();
                    }
                    RaisePropertyChanged(() => IsCompleted);
                }
            }
        }
        public string OahId
        {
            get
            {
                return Entity?.OahId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OahId, value))
                    {
                        Entity.OahId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OahId);
                }
            }
        }
        public string OblIdAccountStatus
        {
            get
            {
                return Entity?.OblIdAccountStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OblIdAccountStatus, value))
                    {
                        Entity.OblIdAccountStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OblIdAccountStatus);
                }
            }
        }
        public string OblIdApprovalStatus
        {
            get
            {
                return Entity?.OblIdApprovalStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OblIdApprovalStatus, value))
                    {
                        Entity.OblIdApprovalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OblIdApprovalStatus);
                }
            }
        }

        private bool _isCompletedEnable = true;


        /// <summary>
        /// Wraps an existing entity. OnInitialised must run after the base constructor so that
        /// Entity and NavigationContext are available for building the children.
        /// </summary>
        public ClosingAccountSummaryViewModel(ClosingAccountSummary entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a newly constructed entity, so child rows are built only if that entity
        /// already carries summary details.
        /// </summary>
        public ClosingAccountSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ClosingAccountSummary(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// When there are no details, AccountDetails stays null rather than becoming an empty
        /// collection. The title goes through the property getters, so a null Currency gives a
        /// title ending in " ()".
        /// </summary>
        private void OnInitialised()
        {
            if(Entity != null)
            {
                if(Entity.SummaryDetails != null && Entity.SummaryDetails.Any())
                {
                    AccountDetails = new SpecialisedObservableCollection<OBCrewAccountTransactionDetailViewModel>(NavigationContext, Entity.SummaryDetails.Select(x=> new OBCrewAccountTransactionDetailViewModel(x, NavigationContext)));
                }
                Title = AccountType.GetDescription() + " (" + Currency + ")";
            }
        }

        private void OnIsCompletedChanged()
        {
            if (IsCompletedChanged != null)
            {
                IsCompletedChanged();
            }
        }

        public event EventHandler IsExpandedChanged;

        /// <summary>
        /// Receipts add each row's DebitAmount (null counts as 0) to the sum of its sub-details'
        /// debits, and payments do the same with credits. For example, rows with debits 100 and 50,
        /// where the second has sub-debits 20 and 30, give receipts of 200. If credits total 80,
        /// the balance is 200 − 80 = 120. With a null or empty collection all three figures become
        /// 0, not null.
        /// </summary>
        public void GetSummaryFooterDetails()
        {
            if (AccountDetails is not null && AccountDetails.Any())
            {
                this.TotalReceipts = this.AccountDetails.Sum(x => (x.DebitAmount ?? 0) + (x.SubDetails?.Sum(y => y.DebitAmount) ?? 0.0m));
                this.TotalPayments = this.AccountDetails.Sum(x => (x.CreditAmount ?? 0) + (x.SubDetails?.Sum(y => y.CreditAmount) ?? 0.0m));
                // Derived from the two values just assigned, so it must stay after them.
                this.BalanceCarryForward = this.TotalReceipts - this.TotalPayments;
            }
            else
            {
                this.TotalReceipts = 0;
                this.TotalPayments = 0;
                this.BalanceCarryForward = 0;
            }
        }
        /// <summary>
        /// Has the same effect as the IsExpanded setter. Neither path raises the IsExpandedChanged
        /// event.
        /// </summary>
        public void SetIsExpanded(bool setValue)
        {
            _isExpanded = setValue;
            RaisePropertyChanged(() => IsExpanded);
        }

        /// <summary>
        /// Both subscriber references are cleared so this object no longer keeps handlers alive.
        /// The child rows are cleaned before base cleanup, and the collection is then nulled so
        /// later calls see no details.
        /// </summary>
        public override void Cleanup()
        {
            if (this.IsCompletedChanged is not null)
            {
                this.IsCompletedChanged = null;
            }
            if(this.IsExpandedChanged is not null)
            {
                this.IsExpandedChanged = null;
            }
            if(AccountDetails is not null)
            {
                AccountDetails.Cleanup();
                AccountDetails = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Unlike the entity-backed properties, this notifies on every assignment, with no equality
        /// check and no dirty marking.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        /// <summary>
        /// The footer figures live only on this view model; they are not written to the entity and
        /// never mark it dirty.
        /// </summary>
        public decimal? TotalReceipts
        {
            get { return _totalReceipts; }
            set
            {
                _totalReceipts = value;
                RaisePropertyChanged(() => TotalReceipts);
            }
        }

        public decimal? TotalPayments
        {
            get { return _totalPayments; }
            set
            {
                _totalPayments = value;
                RaisePropertyChanged(() => TotalPayments);
            }
        }

        public decimal? BalanceCarryForward
        {
            get { return _balanceCarryForward; }
            set
            {
                _balanceCarryForward = value;
                RaisePropertyChanged(() => BalanceCarryForward);
            }
        }

        /// <summary>
        /// Replacing the collection does not recompute the footer totals, so
        /// GetSummaryFooterDetails must be called again afterwards.
        /// </summary>
        public SpecialisedObservableCollection<OBCrewAccountTransactionDetailViewModel> AccountDetails
        {
            get { return _accountDetails; }
            set
            {
                _accountDetails = value;
                RaisePropertyChanged(() => AccountDetails);
            }
        }
    }
}
