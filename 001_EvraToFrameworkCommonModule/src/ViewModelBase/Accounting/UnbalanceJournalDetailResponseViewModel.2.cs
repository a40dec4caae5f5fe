using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Wraps one UnbalanceJournalDetailResponse. A company-level row holds its journal rows in
    /// UnbalanceJournalResponseList. The child rows are built with no list of their own, so the
    /// nesting is only one level deep.
    /// </summary>
    public class UnbalanceJournalDetailResponseViewModel : BaseEntityWrapper<UnbalanceJournalDetailResponse>
    {
        private SpecialisedObservableCollection<UnbalanceJournalDetailResponseViewModel> _unbalanceJournalResponseList;
        private int _unbalanceJournalCoyCount;
        private bool _isSelected;
        private RelayCommand<UnbalanceJournalDetailResponseViewModel> _showCoyUnbalanceJournalListCommand;
        public RelayCommand<UnbalanceJournalDetailResponseViewModel> ShowCoyUnbalanceJournalListCommand => _showCoyUnbalanceJournalListCommand ??
            (_showCoyUnbalanceJournalListCommand = new RelayCommand<UnbalanceJournalDetailResponseViewModel>(ShowCoyUnbalanceJournalList));
        private RelayCommand<UnbalanceJournalDetailResponseViewModel> _hideCoyUnbalanceJournalListCommand;
        public RelayCommand<UnbalanceJournalDetailResponseViewModel> HideCoyUnbalanceJournalListCommand => _hideCoyUnbalanceJournalListCommand ??
            (_hideCoyUnbalanceJournalListCommand = new RelayCommand<UnbalanceJournalDetailResponseViewModel>(HideCoyUnbalanceJournalList));
        private RelayCommand<UnbalanceJournalDetailResponseViewModel> _navigateVoucherCommand;
        public RelayCommand<UnbalanceJournalDetailResponseViewModel> NavigateVoucherCommand => _navigateVoucherCommand ??
            (_navigateVoucherCommand = new RelayCommand<UnbalanceJournalDetailResponseViewModel>(NavigateToVoucher));
        /// <summary>
        /// Every entity-backed setter follows the same rule. It does nothing while Entity is null.
        /// It writes to the entity and marks the row dirty only when the value differs. It raises
        /// PropertyChanged even when the value is unchanged.
        /// </summary>
        public string CoyId
        {
            get => Entity == null ? default(string) : Entity.COY_ID;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.COY_ID, value))
                    {
                        Entity.COY_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string GltVoucher
        {
            get => Entity == null ? default(string) : Entity.Glt_Voucher;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.Glt_Voucher, value))
                    {
                        Entity.Glt_Voucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltVoucher);
                }
            }
        }
        public double BalanceDifference
        {
            get => Entity == null ? default(double) : Entity.BalanceDifference;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.BalanceDifference, value))
                    {
                        Entity.BalanceDifference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BalanceDifference);
                }
            }
        }

        public string JournalType
        {
            get => Entity == null ? default(string) : Entity.JRN_TYPE;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.JRN_TYPE, value))
                    {
                        Entity.JRN_TYPE = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }

        public string CoyCurrency
        {
            get => Entity == null ? default(string) : Entity.CoyCurrency;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CoyCurrency, value))
                    {
                        Entity.CoyCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyCurrency);
                }
            }
        }

        public SpecialisedObservableCollection<UnbalanceJournalDetailResponseViewModel> UnbalanceJournalResponseList
        {
            get => _unbalanceJournalResponseList;
            set => Set(() => UnbalanceJournalResponseList, ref _unbalanceJournalResponseList, value);
        }

        public int UnbalanceJournalCoyCount
        {
            get => _unbalanceJournalCoyCount;
            set => Set(() => UnbalanceJournalCoyCount, ref _unbalanceJournalCoyCount, value);
        }
        /// <summary>
        /// This is view state only. It is not stored on the entity, so toggling it never marks the
        /// row dirty.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);
        }

        /// <summary>
        /// Children get a null list and isStartMarkingDirty false, and share this row's
        /// NavigationContext. A null or empty list leaves UnbalanceJournalResponseList null rather
        /// than empty, so bindings must allow null.
        /// </summary>
        public UnbalanceJournalDetailResponseViewModel(UnbalanceJournalDetailResponse entity, INavigationContext context, List<UnbalanceJournalDetailResponse> unbalanceJournalDetailList, bool isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true)
        {
            if (unbalanceJournalDetailList != null && unbalanceJournalDetailList.Any())
            {
                UnbalanceJournalResponseList = new SpecialisedObservableCollection<UnbalanceJournalDetailResponseViewModel>(unbalanceJournalDetailList.Select(y =>
                                                new UnbalanceJournalDetailResponseViewModel(y, NavigationContext, null, false)));
            }
        }

        /// <summary>
        /// The command acts on its argument, not on this instance, so one parent command can expand
        /// any child row. A null argument is ignored.
        /// </summary>
        private void ShowCoyUnbalanceJournalList(UnbalanceJournalDetailResponseViewModel selectedCoy)
        {
            if (selectedCoy != null)
            {
                selectedCoy.IsSelected = true;
            }
        }

        /// <summary>
        /// This mirrors ShowCoyUnbalanceJournalList: it collapses the row passed in and ignores
        /// null.
        /// </summary>
        private void HideCoyUnbalanceJournalList(UnbalanceJournalDetailResponseViewModel selectedCoy)
        {
            if (selectedCoy != null)
            {
                selectedCoy.IsSelected = false;
            }
        }

        /// <summary>
        /// Unlike the show and hide handlers, this requires a non-null argument. The voucher and
        /// journal type come from the selected row, but the company id comes from this instance, so
        /// the command must be bound on the company-level row.
        /// </summary>
        private void NavigateToVoucher(UnbalanceJournalDetailResponseViewModel selectedVoucher)
        {
            var param = new Dictionary<string, object>
            {
                {"voucherId", selectedVoucher.GltVoucher},
                {"accountingCompanyId", this.CoyId},
                {"voucherType", selectedVoucher.JournalType }
            };
            // The second argument is the voucher id followed directly by the company id. For
            // example, voucher "V100" and company "C01" give "V100C01".
            VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(param, selectedVoucher.GltVoucher+this.CoyId);
        }

        /// <summary>
        /// The child rows are cleaned up before the reference is dropped. The lazy command getters
        /// would build new commands if read after this. Base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_unbalanceJournalResponseList != null)
            {
                _unbalanceJournalResponseList.Cleanup();
                _unbalanceJournalResponseList = null;
            }
            _showCoyUnbalanceJournalListCommand = null;
            _hideCoyUnbalanceJournalListCommand = null;
            _navigateVoucherCommand = null;
            base.Cleanup();
        }
    }
}
