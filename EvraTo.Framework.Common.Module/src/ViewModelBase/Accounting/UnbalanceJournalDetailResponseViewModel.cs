/*
 * Wraps an unbalanced journal response whose constructor can turn a list of further responses into
 * one level of child rows. The view model exposes commands to show or hide the company's journal
 * list and to open a voucher ledger. Opening a voucher passes the voucher id, this row's company
 * and the journal type to the ledger navigation service. Cleanup releases the child collection and
 * clears the cached commands before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class UnbalanceJournalDetailResponseViewModel : BaseEntityWrapper<UnbalanceJournalDetailResponse>
    {
        /// <summary>
        /// BalanceDifference is a non-nullable double, so with no entity the getter returns 0.
        /// </summary>
        public double BalanceDifference
        {
            get
            {
                return this.Entity != null ? this.Entity.BalanceDifference : default(double);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.BalanceDifference, value))
                    {
                        this.Entity.BalanceDifference = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BalanceDifference);
                }
            }
        }

        private SpecialisedObservableCollection<UnbalanceJournalDetailResponseViewModel> _unbalanceJournalResponseList;
        private int _unbalanceJournalCoyCount;

        private bool _isSelected;

        public UnbalanceJournalDetailResponseViewModel(UnbalanceJournalDetailResponse entity, INavigationContext context, List<UnbalanceJournalDetailResponse> unbalanceJournalDetailList, bool isStartMarkingDirty = false)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Child rows are built only from a non-empty list and are given a null list
            // themselves, so nesting stops at one level. Otherwise the collection property is not
            // assigned.
            if (unbalanceJournalDetailList != null && unbalanceJournalDetailList.Any())
                this.UnbalanceJournalResponseList = new SpecialisedObservableCollection<UnbalanceJournalDetailResponseViewModel>(unbalanceJournalDetailList.Select(y => new UnbalanceJournalDetailResponseViewModel(y, this.NavigationContext, null)));
        }

        private RelayCommand<UnbalanceJournalDetailResponseViewModel> _showCoyUnbalanceJournalListCommand;
        public RelayCommand<UnbalanceJournalDetailResponseViewModel> ShowCoyUnbalanceJournalListCommand
        {
            get
            {
                // The command is cached, and Cleanup clears the cache.
                return this._showCoyUnbalanceJournalListCommand ?? (this._showCoyUnbalanceJournalListCommand = new RelayCommand<UnbalanceJournalDetailResponseViewModel>(this.ShowCoyUnbalanceJournalList));
            }
        }

        private RelayCommand<UnbalanceJournalDetailResponseViewModel> _hideCoyUnbalanceJournalListCommand;
        public RelayCommand<UnbalanceJournalDetailResponseViewModel> HideCoyUnbalanceJournalListCommand
        {
            get
            {
                return this._hideCoyUnbalanceJournalListCommand ?? (this._hideCoyUnbalanceJournalListCommand = new RelayCommand<UnbalanceJournalDetailResponseViewModel>(this.HideCoyUnbalanceJournalList));
            }
        }

        private RelayCommand<UnbalanceJournalDetailResponseViewModel> _navigateVoucherCommand;
        public RelayCommand<UnbalanceJournalDetailResponseViewModel> NavigateVoucherCommand
        {
            get
            {
                return this._navigateVoucherCommand ?? (this._navigateVoucherCommand = new RelayCommand<UnbalanceJournalDetailResponseViewModel>(this.NavigateToVoucher));
            }
        }

        /// <summary>
        /// The voucher id and journal type come from the selected row, but the company id comes
        /// from this row.
        /// </summary>
        private void NavigateToVoucher(UnbalanceJournalDetailResponseViewModel selectedVoucher)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("voucherId", selectedVoucher.GltVoucher);
            parameters.Add("accountingCompanyId", this.CoyId);
            parameters.Add("voucherType", selectedVoucher.JournalType);

            // The second argument is the voucher number followed directly by CoyId, so voucher
            // "V1" with company "C2" gives "V1C2".
            this.VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(parameters, selectedVoucher.GltVoucher + this.CoyId);
        }

        /// <summary>
        /// The child collection is cleaned and dropped first, then the commands are cleared, then
        /// base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (this._unbalanceJournalResponseList != null)
            {
                this._unbalanceJournalResponseList.Cleanup();
                this._unbalanceJournalResponseList = null;
            }

            this._showCoyUnbalanceJournalListCommand = null;
            this._hideCoyUnbalanceJournalListCommand = null;
            this._navigateVoucherCommand = null;

            base.Cleanup();
        }
    }
}
