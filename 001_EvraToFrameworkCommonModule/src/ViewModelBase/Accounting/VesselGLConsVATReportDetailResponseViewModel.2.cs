using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Wraps one VesselGLConsVATReportDetailResponse. An account-level row holds its transactions
    /// in TransactionList, and those rows have no list of their own. Entity-backed setters do
    /// nothing while Entity is null, mark the row dirty only on a real change, and always raise
    /// PropertyChanged.
    /// </summary>
    public class VesselGLConsVATReportDetailResponseViewModel : BaseEntityWrapper<VesselGLConsVATReportDetailResponse>
    {
        public string CoyId
        {
            get => Entity == null ? default(string) : Entity.CoyId;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string CoyName
        {
            get => Entity == null ? default(string) : Entity.CoyName;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CoyName, value))
                    {
                        Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyName);
                }
            }
        }
        public string GltId
        {
            get => Entity == null ? default(string) : Entity.GltId;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.GltId, value))
                    {
                        Entity.GltId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltId);
                }
            }
        }
        public string AccountId
        {
            get => Entity == null ? default(string) : Entity.AccountId;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
        public string AccountIdDesc
        {
            get => Entity == null ? default(string) : Entity.AccountIdDesc;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.AccountIdDesc, value))
                    {
                        Entity.AccountIdDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountIdDesc);
                }
            }
        }
        public DateTime? GltDateTran
        {
            get => Entity == null ? default(DateTime?) : Entity.GltDateTran;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.GltDateTran, value))
                    {
                        Entity.GltDateTran = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltDateTran);
                }
            }
        }
        public string GltVoucher
        {
            get => Entity == null ? default(string) : Entity.GltVoucher;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.GltVoucher, value))
                    {
                        Entity.GltVoucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltVoucher);
                }
            }
        }
        public string GltPayrunno
        {
            get => Entity == null ? default(string) : Entity.GltPayrunno;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.GltPayrunno, value))
                    {
                        Entity.GltPayrunno = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltPayrunno);
                }
            }
        }
        public string CurId
        {
            get => Entity == null ? default(string) : Entity.CurId;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }
        public string GltRef
        {
            get => Entity == null ? default(string) : Entity.GltRef;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.GltRef, value))
                    {
                        Entity.GltRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltRef);
                }
            }
        }
        public string GltText
        {
            get => Entity == null ? default(string) : Entity.GltText;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.GltText, value))
                    {
                        Entity.GltText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltText);
                }
            }
        }
        /// <summary>
        /// The amounts are nullable decimals. They read as null when Entity is null as well as when
        /// the entity has no value.
        /// </summary>
        public decimal? GltAmountOrig
        {
            get => Entity == null ? default(decimal?) : Entity.GltAmountOrig;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.GltAmountOrig, value))
                    {
                        Entity.GltAmountOrig = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountOrig);
                }
            }
        }
        public decimal? GltAmountBase
        {
            get => Entity == null ? default(decimal?) : Entity.GltAmountBase;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.GltAmountBase, value))
                    {
                        Entity.GltAmountBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountBase);
                }
            }
        }
        public int? GltOpen
        {
            get => Entity == null ? default(int?) : Entity.GltOpen;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.GltOpen, value))
                    {
                        Entity.GltOpen = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltOpen);
                }
            }
        }
        public string JrnType
        {
            get => Entity == null ? default(string) : Entity.JrnType;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.JrnType, value))
                    {
                        Entity.JrnType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JrnType);
                }
            }
        }
        public string JrnShortDesc
        {
            get => Entity == null ? default(string) : Entity.JrnShortDesc;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.JrnShortDesc, value))
                    {
                        Entity.JrnShortDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JrnShortDesc);
                }
            }
        }
        public string JrnDesc
        {
            get => Entity == null ? default(string) : Entity.JrnDesc;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.JrnDesc, value))
                    {
                        Entity.JrnDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JrnDesc);
                }
            }
        }
        /// <summary>
        /// This is read from the entity directly, not through GltOpen. Only a value above zero
        /// counts as open; null, 0 and negative values give false.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                if (Entity != null && Entity.GltOpen.HasValue && (Entity.GltOpen.Value > 0))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Account id and description joined with " - ", for example "4000" and "VAT" give "4000 -
        /// VAT". A null or empty AccountId, or a null Entity, gives an empty string. A null
        /// description gives "4000 - ".
        /// </summary>
        public string AccWithDesc => !string.IsNullOrEmpty(Entity?.AccountId) ? Entity.AccountId + " - " + Entity.AccountIdDesc : "";

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);
        }
        
        /// <summary>
        /// The exclusion flag lives only on this view model and is never written to the entity, so
        /// changing it does not mark the row dirty.
        /// </summary>
        private bool _isExcludeTransaction;
        /// <summary>
        /// The same flag as IsExcludeTransaction, as "Yes" or "No" text. It is read-only and has no
        /// change notification of its own.
        /// </summary>
        public string IsExcludeTransactionFilter
        {
            get
            {
                if (_isExcludeTransaction)
                {
                    return "Yes";
                }
                return "No";
            }
        }
        public bool IsExcludeTransaction
        {
            get => _isExcludeTransaction;
            set
            {
                // Set returns true only when the value actually changes, so the callback runs once
                // per real toggle, not on repeated assignments of the same value.
                if (Set(() => IsExcludeTransaction, ref _isExcludeTransaction, value))
                {
                    // Only the four-argument constructor assigns this callback, and Cleanup clears
                    // it. Rows built any other way have none to invoke here.
                    _raiseCommandChanges();
                } 
            }
        }

        private SpecialisedObservableCollection<VesselGLConsVATReportDetailResponseViewModel> _transactionList;
        public SpecialisedObservableCollection<VesselGLConsVATReportDetailResponseViewModel> TransactionList
        {
            get => _transactionList;
            set => Set(() => TransactionList, ref _transactionList, value);
        }
        private RelayCommand<VesselGLConsVATReportDetailResponseViewModel> _showAccIdTranListCommand;
        public RelayCommand<VesselGLConsVATReportDetailResponseViewModel> ShowAccIdTranListCommand => _showAccIdTranListCommand ??
            (_showAccIdTranListCommand = new RelayCommand<VesselGLConsVATReportDetailResponseViewModel>(ShowAccIdTranList));
        private RelayCommand<VesselGLConsVATReportDetailResponseViewModel> _hideAccIdTranListCommand;
        public RelayCommand<VesselGLConsVATReportDetailResponseViewModel> HideAccIdTranListCommand => _hideAccIdTranListCommand ??
            (_hideAccIdTranListCommand = new RelayCommand<VesselGLConsVATReportDetailResponseViewModel>(HideAccIdTranList));

        public VesselGLConsVATReportDetailResponseViewModel(VesselGLConsVATReportDetailResponse entity, INavigationContext context) :
            this(entity, context, true)
        { 
        }
        public VesselGLConsVATReportDetailResponseViewModel(VesselGLConsVATReportDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public VesselGLConsVATReportDetailResponseViewModel(INavigationContext context) :
            this(context, true)
        {
        }
        public VesselGLConsVATReportDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new VesselGLConsVATReportDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }
        public VesselGLConsVATReportDetailResponseViewModel()
        {
        }
        /// <summary>
        /// Holds the callback from the four-argument constructor. The same delegate is handed to
        /// every child row.
        /// </summary>
        private Action _raiseCommandChanges;
        /// <summary>
        /// Child rows get the same callback and a null list. A null or empty transactionList leaves
        /// TransactionList null rather than empty. This constructor passes four arguments to the
        /// base, unlike the others, which pass five.
        /// </summary>
        public VesselGLConsVATReportDetailResponseViewModel(VesselGLConsVATReportDetailResponse entity, INavigationContext context, List<VesselGLConsVATReportDetailResponse> transactionList, Action RaiseCommandChanges) : base(entity, context, false, true)
        {
            if (transactionList != null && transactionList.Any())
            {
                TransactionList = new SpecialisedObservableCollection<VesselGLConsVATReportDetailResponseViewModel>(transactionList.Select(y =>
                                                new VesselGLConsVATReportDetailResponseViewModel(y, NavigationContext, null, RaiseCommandChanges)));
            }
            // The order relative to building the children does not matter, because each child
            // receives the callback through its constructor argument, not from this field.
            _raiseCommandChanges = RaiseCommandChanges;
        }

        /// <summary>
        /// This acts on the row passed in, not on this instance, and ignores null.
        /// RaiseCommandChanges is called either way.
        /// </summary>
        private void HideAccIdTranList(VesselGLConsVATReportDetailResponseViewModel selectedAccount)
        {
            if (selectedAccount != null)
            {
                selectedAccount.IsSelected = false;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// This mirrors HideAccIdTranList: it expands the row passed in, ignores null, and always
        /// calls RaiseCommandChanges.
        /// </summary>
        private void ShowAccIdTranList(VesselGLConsVATReportDetailResponseViewModel selectedAccount)
        {
            if (selectedAccount != null)
            {
                selectedAccount.IsSelected = true;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The child rows are cleaned up before the reference is dropped. The callback is cleared
        /// so this row no longer holds the delegate. Base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_transactionList != null)
            {
                _transactionList.Cleanup();
                _transactionList = null;
            }
            _showAccIdTranListCommand = null;
            _hideAccIdTranListCommand = null;
            _raiseCommandChanges = null;
            base.Cleanup();
        }
    }
}
