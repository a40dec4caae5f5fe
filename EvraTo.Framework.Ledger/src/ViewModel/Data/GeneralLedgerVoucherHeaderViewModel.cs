/*
 * Wraps a general ledger voucher entity for binding and keeps a parallel list of line view models
 * alongside the entity's own detail list. The constructors build that list from the entity's
 * details or start it empty, and setting LineDetail writes the lines' entities back into the
 * entity, marks the voucher dirty and raises change notification. AddLineDetailsWithoutIsDirty
 * appends lines without any of those side effects.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class GeneralLedgerVoucherHeaderViewModel : GeneralLedgerVoucherViewModel
    {

        private List<GeneralLedgerVoucherDetailViewModel> _lineDetail;
        public List<GeneralLedgerVoucherDetailViewModel> LineDetail
        {
            get
            {
                return _lineDetail;
            }
            set
            {
                // The setter does nothing at all while there is no underlying entity, not even a
                // change notification.
                if (base.Entity != null)
                {
                    OnLineDetailChanging(ref value);
                    if (!Equals(base.Entity.Details, value))
                    {
                        // A null value leaves both lists as they were, yet the dirty flag and
                        // change hooks below still run.
                        if (value != null)
                        {
                            // Rebuilds the entity's detail list from each line's entity so the
                            // saved voucher matches the lines shown.
                            base.Entity.Details = value.Select(item => item.Entity).ToList();
                            _lineDetail = value;
                        }
                        AddIsDirty();
                        OnLineDetailChanged();
                    }
                    RaisePropertyChanged(() => LineDetail);
                }
            }
        }
        public void OnLineDetailChanging(ref List<GeneralLedgerVoucherDetailViewModel> value) { }
        public void OnLineDetailChanged() { }

        /// <summary>
        /// Set only by the entity constructor, so it keeps the status the voucher had when it was
        /// wrapped.
        /// </summary>
        private readonly GLVoucherStatus _originalStatus;
        public GLVoucherStatus OriginalStatus => _originalStatus;


        public GeneralLedgerVoucherHeaderViewModel(GeneralLedgerVoucher entity, INavigationContext context) : base(entity, context, false)
        {
            //Initial Intilization
            _originalStatus = entity.Status;
            if (entity != null && entity.Details != null && entity.Details.Any())
            {
                // One detail view model per entity detail, all sharing this header's navigation
                // context.
                _lineDetail = new List<GeneralLedgerVoucherDetailViewModel>(entity.Details.Select(item => new GeneralLedgerVoucherDetailViewModel(item, context)));
            }
            else
            {
                _lineDetail = new List<GeneralLedgerVoucherDetailViewModel>();
            }

            RaisePropertyChanged(() => LineDetail);
        }

        public GeneralLedgerVoucherHeaderViewModel(INavigationContext context, JournalType? voucherType, string accountingCompanyId) : base(context, false)
        {
            _lineDetail = new List<GeneralLedgerVoucherDetailViewModel>();
            // A new voucher with no type given becomes a ChargeToOwner_Adjustment journal.
            Entity.VoucherType = voucherType ?? JournalType.ChargeToOwner_Adjustment;
            Entity.AccountingCompanyId = accountingCompanyId;

            RaisePropertyChanged(() => LineDetail);
        }

        /// <summary>
        /// Leaves the line list null, which is why AddLineDetailsWithoutIsDirty creates it on
        /// demand.
        /// </summary>
        public GeneralLedgerVoucherHeaderViewModel() : base(NavigationContext.DesignContext())
        {

        }

        /// <summary>
        /// Only the view-model list grows: the entity's details, the dirty flag and PropertyChanged
        /// are left untouched.
        /// </summary>
        public void AddLineDetailsWithoutIsDirty(List<GeneralLedgerVoucherDetailViewModel> lines)
        {
            if (_lineDetail == null)
            {
                _lineDetail = new List<GeneralLedgerVoucherDetailViewModel>();
            }
            _lineDetail.AddRange(lines);
        }
    }
}
