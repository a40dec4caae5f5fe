/*
 * Wraps a MatchEntityARDetail for editing its company and payment date. A ledger cutoff date
 * bounds the selectable date range. ExecuteSave sends the data to one of two
 * AccountsServiceCoreAPI calls, chosen by the consolidated flag. The fresh-entity constructor runs
 * OnInitialised to add the PaymentDate validation. The constructor that takes a cutoff and a flag
 * chains to the plain wrapping constructor and raises the range notifications itself.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MatchEntityARDetailViewModel : BaseEntityWrapper<MatchEntityARDetail>
    {
        #region properties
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

        public DateTime? PaymentDate
        {
            get => Entity == null ? default(DateTime?) : Entity.PaymentDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaymentDate, value))
                    {
                        Entity.PaymentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaymentDate);
                }
            }
        }
        #endregion

        #region constructor
        public MatchEntityARDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MatchEntityARDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // On this path the cutoff is never set, so SelectableStartDate reports null and the
            // start of the range stays open.
            RaisePropertyChanged(() => SelectableStartDate);
            RaisePropertyChanged(() => SelectableEndDate);
            AddValidationRules();
        }

        /// <summary>
        /// The first selectable day is the day after the ledger cutoff, keeping the cutoff's time
        /// of day; a cutoff on the last day of a month gives the first of the next month. With no
        /// cutoff the result is null.
        /// </summary>
        public DateTime? SelectableStartDate => _generalLedgerCutoffDate.HasValue ? _generalLedgerCutoffDate.Value.AddDays(1) : _generalLedgerCutoffDate;
        /// <summary>
        /// This is recomputed from the local clock on every read, so the upper bound is today plus
        /// 18 months and moves as the days pass. AddMonths clamps, so a 31st lands on the last day
        /// of a shorter target month.
        /// </summary>
        public DateTime SelectableEndDate => DateTime.Now.Date.AddMonths(18);

        private DateTime? _generalLedgerCutoffDate;
        private bool _isConsolidated;

        /// <summary>
        /// Stores the cutoff and the flag after the chained constructor finishes, then re-raises
        /// both range properties. This path does not add the PaymentDate validation.
        /// </summary>
        public MatchEntityARDetailViewModel(MatchEntityARDetail entity, INavigationContext context, DateTime? generalLedgerCutoffDate, bool isConsolidated)
            : this(entity, context, true)
        {
            _generalLedgerCutoffDate = generalLedgerCutoffDate;
            _isConsolidated = isConsolidated;
            RaisePropertyChanged(() => SelectableStartDate);
            RaisePropertyChanged(() => SelectableEndDate);
        }

        protected override async Task<UpdateResponse<MatchEntityARDetail>> ExecuteSave(MatchEntityARDetail entity, CancellationToken token)
        {
            // A consolidated save sends a new request that carries only the company, the voucher
            // numbers and the date, and it leaves the passed entity untouched. The other path
            // trims the entity's own PaymentDate in place before sending it.
            if (_isConsolidated)
            {
                // new DateTime(year, month, day) drops the time and the Kind, so a payment at
                // 16:45 goes out as midnight of the same day with Kind Unspecified.
                var req = new MatchEntityARDetail
                {
                    AccountingCompanyId = entity.AccountingCompanyId,
                    VoucherNumbers = entity.VoucherNumbers,
                    PaymentDate = entity?.PaymentDate == null ? null : new DateTime(entity.PaymentDate.Value.Year, entity.PaymentDate.Value.Month, entity.PaymentDate.Value.Day)//date only
                };
                return await VMService.DataService.AccountsServiceCoreAPI.MatchVesARConsPayments(req, token);
            }
            else
            {
                entity.PaymentDate = entity?.PaymentDate == null ? null : new DateTime(entity.PaymentDate.Value.Year, entity.PaymentDate.Value.Month, entity.PaymentDate.Value.Day);//date only
                return await VMService.DataService.AccountsServiceCoreAPI.MatchEntityARPayments(new MatchEntityARPaymentRequest
                {
                    Request = entity,
                    RefetchAfterSave = false
                }, token);
            }
        }

        private void AddValidationRules()
        {

            AddPropertyValidation(() => PaymentDate, () =>
            {
                // Only the calendar date is compared with today's local date, so a time later
                // today still passes. A missing date and a future date each return their own
                // message, and an empty string means valid.
                if (!PaymentDate.HasValue)
                    return $"Receipt date is missing.";
                else if (PaymentDate.HasValue && PaymentDate.Value.Date > DateTime.Now.Date)
                    return "Receipt date cannot be future date.";
                else
                    return string.Empty;
            });

        }
        #endregion

        public MatchEntityARDetailViewModel(MatchEntityARDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
