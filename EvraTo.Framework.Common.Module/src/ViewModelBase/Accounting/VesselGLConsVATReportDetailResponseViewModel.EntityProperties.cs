/*
 * Wraps a VAT report detail entity as a bindable row for account and transaction grids. The string
 * properties read and write straight through to Entity. IsSelected, IsExcludeTransaction and
 * TransactionList are view state held in fields of the class, and none of them touches the entity.
 * The constructors differ in whether they wrap a given entity or create a new one, and the
 * two-argument forms pass true for isStartMarkingDirty. The private show and hide handlers flip
 * IsSelected on the row they are given, then refresh command state on the instance that owns the
 * command.
 */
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
    public partial class VesselGLConsVATReportDetailResponseViewModel : BaseEntityWrapper<VesselGLConsVATReportDetailResponse>
    {
        public string CoyId
        {
            // A null Entity reads as null, so bindings show an empty cell rather than throwing.
            get => Entity == null ? default(string) : Entity.CoyId;
            set
            {
                if (Entity != null)
                {
                    // This is the static object.Equals, which defers to string equality. An equal
                    // string from a different instance, or null replacing null, counts as no
                    // change and leaves the dirty state alone.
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
        /// <summary>
        /// Only AccountIdDesc is announced here. AccWithDesc is built from this value and
        /// AccountId, but this setter raises no change event for it.
        /// </summary>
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
        /// <summary>
        /// GltVoucher and the string properties after it follow the CoyId pattern exactly: a
        /// null-Entity guard, a change check, conditional dirty marking, then a change event.
        /// </summary>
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
        /// MvvmLight's Set raises PropertyChanged only when the value differs. Being view state, it
        /// never marks the row dirty. ShowAccIdTranList and HideAccIdTranList drive it to expand or
        /// collapse a row.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);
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
                    _raiseCommandChanges?.Invoke();
                } 
            }
        }
        /// <summary>
        /// The four-argument constructor fills this only for rows built with a non-empty
        /// transaction list. Cleanup cleans up whatever collection is held at that time.
        /// </summary>
        public SpecialisedObservableCollection<VesselGLConsVATReportDetailResponseViewModel> TransactionList
        {
            get => _transactionList;
            set => Set(() => TransactionList, ref _transactionList, value);
        }

        /// <summary>
        /// Passes true for isStartMarkingDirty, so edits made through the setters take part in
        /// dirty tracking from the start.
        /// </summary>
        public VesselGLConsVATReportDetailResponseViewModel(VesselGLConsVATReportDetailResponse entity, INavigationContext context) :
            this(entity, context, true)
        { 
        }
        /// <summary>
        /// Wraps the caller's entity and passes false as the third base argument. The context-only
        /// constructors pass true there because they create the entity themselves.
        /// </summary>
        public VesselGLConsVATReportDetailResponseViewModel(VesselGLConsVATReportDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public VesselGLConsVATReportDetailResponseViewModel(INavigationContext context) :
            this(context, true)
        {
        }
        /// <summary>
        /// A new empty entity is created, so Entity is never null for rows built this way, and
        /// every setter writes through.
        /// </summary>
        public VesselGLConsVATReportDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new VesselGLConsVATReportDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Sets nothing in this class. _raiseCommandChanges and TransactionList stay null, and
        /// IsExcludeTransaction has no callback to invoke.
        /// </summary>
        public VesselGLConsVATReportDetailResponseViewModel()
        {
        }

        /// <summary>
        /// This acts on the row passed in, not on this instance, and ignores null.
        /// RaiseCommandChanges is called either way.
        /// </summary>
        private void HideAccIdTranList(VesselGLConsVATReportDetailResponseViewModel selectedAccount)
        {
            if (selectedAccount != null)
            {
                // Because the assignment goes through the Set call in IsSelected, collapsing a row
                // that is already collapsed raises no event.
                selectedAccount.IsSelected = false;
            }
            // This runs on the instance that handles the command, not on selectedAccount, so the
            // owner's command states refresh whichever row was collapsed.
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
                // As with hide, the assignment goes through the Set call in IsSelected, so showing
                // a row that is already expanded raises no event.
                selectedAccount.IsSelected = true;
            }
            RaiseCommandChanges();
        }
    }
}
