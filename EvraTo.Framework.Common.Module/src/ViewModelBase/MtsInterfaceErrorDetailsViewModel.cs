/*
 * Exposes one MtsInterfaceErrorDetails record to data binding. Each entity field becomes a
 * property that reads through to the entity and writes back only when an entity is present. A
 * write asks the base class to record a change when the value differs, then raises
 * PropertyChanged. Alongside these sit view-only values held in this class rather than the entity:
 * four flags that choose which correction buttons are visible, and a copy of the customer/supplier
 * code at load time. That extra state is filled only by the constructor taking a context and an
 * entity, which first chains to the three-argument constructor so the base holds the entity before
 * the flags are derived from its validity fields. None of the view-only setters call
 * AddConditionalIsDirty, so changing them never affects dirty tracking.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MtsInterfaceErrorDetailsViewModel : BaseEntityWrapper<MtsInterfaceErrorDetails>
    {
        /// <summary>
        /// Holds the customer/supplier code as it was when the view model was built, so a later
        /// edit to CusSupp can be compared against it. Set only by the constructor that receives an
        /// entity.
        /// </summary>
        private string _oldCusSupEntity;
        /// <summary>
        /// Every wrapped property follows one pattern: with no entity, reads return null and writes
        /// are dropped without raising any notification. Dirty marking happens only when the value
        /// actually changes, but PropertyChanged is raised on every write, so bindings refresh even
        /// when the same value is written again.
        /// </summary>
        public string RowId
        {
            // The null-conditional read gives null whenever no entity is wrapped, so a binding
            // shows an empty value instead of throwing.
            get => Entity?.RowId;
            set
            {
                // Guards against a null entity, such as one passed to the three-argument
                // constructor. Without it, the assignment below would throw
                // NullReferenceException.
                if (Entity is not null)
                {
                    // Equals is the static object overload, so two nulls count as equal and a
                    // null-to-value write counts as a change. Nullable values are boxed before
                    // comparison, e.g. 10.0m against 10.00m is equal for decimal and does not mark
                    // dirty.
                    if (!Equals(Entity.RowId, value))
                    {
                        // The assignment comes before AddConditionalIsDirty, so the entity already
                        // holds the new value when the base is asked to record the change.
                        Entity.RowId = value;
                        // The base class decides whether a change is recorded, depending on the
                        // isStartMarkingDirty flag passed at construction.
                        AddConditionalIsDirty();
                    }
                    // The property is named through a lambda rather than a string literal, so
                    // renaming the property with refactoring tools also updates this call.
                    RaisePropertyChanged(() => RowId);
                }
            }
        }
        public string PostingEntity
        {
            // Nothing is cached here; each get reads the entity. A change made directly on the
            // entity shows on the next read, but no notification is raised for it.
            get => Entity?.PostingEntity;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PostingEntity, value))
                    {
                        Entity.PostingEntity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostingEntity);
                }
            }
        }
        public string PostingCmpId
        {
            get => Entity?.PostingCmpId;
            set
            {
                if (Entity is not null)
                {
                    // Strings compare with ordinal, case-sensitive equality, so writing "abc" over
                    // "ABC" is a change and marks dirty.
                    if (!Equals(Entity.PostingCmpId, value))
                    {
                        Entity.PostingCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostingCmpId);
                }
            }
        }
        public string PostingAccount
        {
            get => Entity?.PostingAccount;
            set
            {
                if (Entity is not null)
                {
                    // Writing "" over a null account, or null over "", is a change under Equals
                    // and marks dirty, although both may look empty on screen.
                    if (!Equals(Entity.PostingAccount, value))
                    {
                        Entity.PostingAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostingAccount);
                }
            }
        }
        public string CusSupp
        {
            get => Entity?.CusSupp;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.CusSupp, value))
                    {
                        // This setter leaves OldCusSupEntity untouched, so it keeps the code as
                        // loaded rather than the previous one. For example, loading "A" and then
                        // setting "B" and "C" leaves OldCusSupEntity at "A".
                        Entity.CusSupp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CusSupp);
                }
            }
        }
        public string CusSuppCmpId
        {
            get => Entity?.CusSuppCmpId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.CusSuppCmpId, value))
                    {
                        Entity.CusSuppCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CusSuppCmpId);
                }
            }
        }
        public string CusSuppAccount
        {
            get => Entity?.CusSuppAccount;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.CusSuppAccount, value))
                    {
                        Entity.CusSuppAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CusSuppAccount);
                }
            }
        }
        public string InvoiceNo
        {
            get => Entity?.InvoiceNo;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.InvoiceNo, value))
                    {
                        // The string is stored exactly as given, with no trimming, padding or
                        // format check, so " 123" and "123" are different invoice numbers.
                        Entity.InvoiceNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNo);
                }
            }
        }
        /// <summary>
        /// OrderNo is held separately from SupOrderNo further down; neither is ever copied into the
        /// other here.
        /// </summary>
        public string OrderNo
        {
            get => Entity?.OrderNo;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }
        /// <summary>
        /// Nullable so that a missing date in the record stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get => Entity?.InvoiceDate;
            set
            {
                if (Entity is not null)
                {
                    // DateTime equality compares ticks only and ignores Kind. A UTC value with the
                    // same ticks as a stored local value is therefore not a change, and the stored
                    // Kind stays in place.
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        /// <summary>
        /// TotalValue, LineValue and VatValue are stored independently; nothing here keeps them
        /// consistent, e.g. no check that line plus VAT equals total.
        /// </summary>
        public decimal? TotalValue
        {
            get => Entity?.TotalValue;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.TotalValue, value))
                    {
                        // Because assignment happens only on inequality, writing 10.00m over a
                        // stored 10.0m leaves 10.0m in the entity, yet PropertyChanged still
                        // fires.
                        Entity.TotalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalValue);
                }
            }
        }
        public decimal? LineValue
        {
            get => Entity?.LineValue;
            set
            {
                if (Entity is not null)
                {
                    // Null and 0m are distinct values here. Writing 0m over null marks dirty, and
                    // writing null over 0m clears the stored amount.
                    if (!Equals(Entity.LineValue, value))
                    {
                        Entity.LineValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineValue);
                }
            }
        }
        public decimal? VatValue
        {
            get => Entity?.VatValue;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.VatValue, value))
                    {
                        // No rounding is applied before storing, so 1.005m stays 1.005m in the
                        // entity.
                        Entity.VatValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VatValue);
                }
            }
        }
        /// <summary>
        /// The four Aux fields are independent strings. Setting one neither clears nor checks any
        /// of the others.
        /// </summary>
        public string DepartmentAux1
        {
            get => Entity?.DepartmentAux1;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DepartmentAux1, value))
                    {
                        Entity.DepartmentAux1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentAux1);
                }
            }
        }
        public string TaskTypeAux2
        {
            get => Entity?.TaskTypeAux2;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.TaskTypeAux2, value))
                    {
                        Entity.TaskTypeAux2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskTypeAux2);
                }
            }
        }
        public string AreaAux3
        {
            get => Entity?.AreaAux3;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AreaAux3, value))
                    {
                        Entity.AreaAux3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AreaAux3);
                }
            }
        }
        public string TaskCodeAux
        {
            get => Entity?.TaskCodeAux;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.TaskCodeAux, value))
                    {
                        Entity.TaskCodeAux = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskCodeAux);
                }
            }
        }
        public string InvType
        {
            get => Entity?.InvType;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.InvType, value))
                    {
                        Entity.InvType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvType);
                }
            }
        }
        public string SupOrderNo
        {
            get => Entity?.SupOrderNo;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.SupOrderNo, value))
                    {
                        Entity.SupOrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupOrderNo);
                }
            }
        }
        public DateTime? DueDate
        {
            get => Entity?.DueDate;
            set
            {
                if (Entity is not null)
                {
                    // No ordering against InvoiceDate is enforced, so a due date earlier than the
                    // invoice date is accepted and stored.
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public DateTime? ServiceDate
        {
            get => Entity?.ServiceDate;
            set
            {
                if (Entity is not null)
                {
                    // The same ticks-only comparison applies as for InvoiceDate, so a change of
                    // Kind alone is not recorded.
                    if (!Equals(Entity.ServiceDate, value))
                    {
                        Entity.ServiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceDate);
                }
            }
        }
        public bool? IsFreight
        {
            get => Entity?.IsFreight;
            set
            {
                if (Entity is not null)
                {
                    // IsFreight has three states. Writing false over null is a change and marks
                    // dirty, because Equals(null, false) is false. Writing false over false only
                    // raises PropertyChanged.
                    if (!Equals(Entity.IsFreight, value))
                    {
                        Entity.IsFreight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFreight);
                }
            }
        }
        public string LineText
        {
            get => Entity?.LineText;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.LineText, value))
                    {
                        Entity.LineText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineText);
                }
            }
        }
        public string InvText
        {
            get => Entity?.InvText;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.InvText, value))
                    {
                        Entity.InvText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvText);
                }
            }
        }
        public string Currency
        {
            get => Entity?.Currency;
            set
            {
                if (Entity is not null)
                {
                    // The value is stored as given, so writing "EUR" over "eur" is a change and
                    // marks dirty; no case folding happens here.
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
        /// The four Valid flags are nullable; the entity constructor treats null the same as false,
        /// so an unknown validity still shows its correction button.
        /// </summary>
        public bool? PostingEntityValid
        {
            get => Entity?.PostingEntityValid;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PostingEntityValid, value))
                    {
                        // Changing this flag after load does not update ShowPostingEntityButton.
                        // The button flags are derived once in the entity constructor, so
                        // visibility stays as loaded unless the button property is set directly.
                        Entity.PostingEntityValid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostingEntityValid);
                }
            }
        }
        public bool? PostingAccountValid
        {
            get => Entity?.PostingAccountValid;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PostingAccountValid, value))
                    {
                        // Likewise, this leaves ShowPostingAccountButton unchanged; only the
                        // entity constructor reads this flag into it.
                        Entity.PostingAccountValid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostingAccountValid);
                }
            }
        }
        public bool? CusSupEntityValid
        {
            get => Entity?.CusSupEntityValid;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.CusSupEntityValid, value))
                    {
                        // Feeds ShowCussupEntityButton only at construction; later writes leave
                        // that flag as it was.
                        Entity.CusSupEntityValid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CusSupEntityValid);
                }
            }
        }
        public bool? CusSupAccountValid
        {
            get => Entity?.CusSupAccountValid;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.CusSupAccountValid, value))
                    {
                        // Feeds ShowCussupAccountButton only at construction, so a later write
                        // does not hide or show that button.
                        Entity.CusSupAccountValid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CusSupAccountValid);
                }
            }
        }
        /// <summary>
        /// Property names such as PostingEnityError and CusssupAccountError must match the contract
        /// members and the XAML bindings exactly, so renaming one side alone breaks the binding
        /// silently.
        /// </summary>
        public string PostingEnityError
        {
            get => Entity?.PostingEnityError;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PostingEnityError, value))
                    {
                        // Error texts are stored like any other field, so writing one marks the
                        // record dirty when tracking is on. They are not cleared when the matching
                        // Valid flag turns true.
                        Entity.PostingEnityError = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostingEnityError);
                }
            }
        }
        public string CussupEnityError
        {
            get => Entity?.CussupEnityError;
            set
            {
                if (Entity is not null)
                {
                    // This text is independent of CusSupEntityValid: setting it changes neither
                    // that flag nor the button visibility.
                    if (!Equals(Entity.CussupEnityError, value))
                    {
                        Entity.CussupEnityError = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CussupEnityError);
                }
            }
        }
        public string PostingAccountError
        {
            get => Entity?.PostingAccountError;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PostingAccountError, value))
                    {
                        Entity.PostingAccountError = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostingAccountError);
                }
            }
        }
        public string CusssupAccountError
        {
            get => Entity?.CusssupAccountError;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.CusssupAccountError, value))
                    {
                        Entity.CusssupAccountError = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CusssupAccountError);
                }
            }
        }
        public int? CusSupEntityErrorNo
        {
            get => Entity?.CusSupEntityErrorNo;
            set
            {
                if (Entity is not null)
                {
                    // The nullable int is compared after boxing. Writing 0 over null is a change,
                    // while writing 5 over 5 only raises PropertyChanged.
                    if (!Equals(Entity.CusSupEntityErrorNo, value))
                    {
                        Entity.CusSupEntityErrorNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CusSupEntityErrorNo);
                }
            }
        }
        /// <summary>
        /// APType is stored as a free string, with no check against InvType or any other field.
        /// </summary>
        public string APType
        {
            get => Entity?.APType;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.APType, value))
                    {
                        Entity.APType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => APType);
                }
            }
        }
        /// <summary>
        /// All four correction buttons start hidden; only the constructor that receives an entity
        /// turns them on.
        /// </summary>
        private bool _showPostingEntityButton = false;
        /// <summary>
        /// These button fields are never written to the entity. A view model built later over the
        /// same record recomputes them from the Valid flags, but only when it is built with the
        /// entity constructor.
        /// </summary>
        private bool _showCussupEntityButton = false;
        private bool _showPostingAccountButton = false;
        private bool _showCussupAccountButton = false;

        #region Constructor
        /// <summary>
        /// Wraps an existing record. The third base argument is false here and true when a fresh
        /// entity is created, so the base can tell loaded records from new ones.
        /// </summary>
        public MtsInterfaceErrorDetailsViewModel(MtsInterfaceErrorDetails entity, INavigationContext context, bool isStartMarkingDirty)
       : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a blank record to fill in; the base is told it is new.
        /// </summary>
        public MtsInterfaceErrorDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MtsInterfaceErrorDetails(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Parameterless form, needed for design-time or XAML construction; it leaves Entity to
        /// whatever the base default is, so every property reads null until one is supplied.
        /// </summary>
        public MtsInterfaceErrorDetailsViewModel()
            : base()
        {

        }

        /// <summary>
        /// Passes true for isStartMarkingDirty, so edits made after loading are tracked.
        /// </summary>
        public MtsInterfaceErrorDetailsViewModel(INavigationContext context, MtsInterfaceErrorDetails entity)
          : this(entity, context, true)
        {
            // The base receives a null entity without complaint, but the button and old-value
            // setup is skipped, leaving all buttons hidden.
            if (entity is not null)
            {
                // A button is shown when its lookup is not known to be valid: false or null gives
                // true, e.g. PostingEntityValid = null shows the posting entity button.
                ShowPostingEntityButton = !entity.PostingEntityValid.GetValueOrDefault();
                // Each flag reads its own Valid field. For example, CusSupEntityValid = true gives
                // false and hides the customer/supplier entity button.
                ShowCussupEntityButton = !entity.CusSupEntityValid.GetValueOrDefault();
                // The flags are set through the properties rather than the fields, so
                // PropertyChanged is raised for each one during construction.
                ShowPostingAccountButton = !entity.PostingAccountValid.GetValueOrDefault();
                ShowCussupAccountButton = !entity.CusSupAccountValid.GetValueOrDefault();
                // Taken from the entity before any edit, so it records the loaded
                // customer/supplier value.
                OldCusSupEntity = entity.CusSupp;
            }
        }
        #endregion

        /// <summary>
        /// The public setter lets a caller move the baseline. The setter neither compares values
        /// nor touches dirty tracking.
        /// </summary>
        public string OldCusSupEntity
        {
            get { return _oldCusSupEntity; }
            set
            {
                _oldCusSupEntity = value;
                // Raised on every write, even when the same value is assigned again.
                RaisePropertyChanged(() => OldCusSupEntity);
            }
        }

        /// <summary>
        /// Starts false, and becomes true in the entity constructor only when PostingEntityValid is
        /// false or null. The public setter lets other code change it afterwards.
        /// </summary>
        public bool ShowPostingEntityButton
        {
            get { return _showPostingEntityButton; }
            set
            {
                _showPostingEntityButton = value;
                RaisePropertyChanged(() => ShowPostingEntityButton);
            }
        }

        /// <summary>
        /// Derived from CusSupEntityValid in the entity constructor, not from CusSupp or
        /// OldCusSupEntity.
        /// </summary>
        public bool ShowCussupEntityButton
        {
            get { return _showCussupEntityButton; }
            set
            {
                _showCussupEntityButton = value;
                RaisePropertyChanged(() => ShowCussupEntityButton);
            }
        }

        /// <summary>
        /// Derived from PostingAccountValid at construction; writing PostingAccountValid later does
        /// not reach this flag.
        /// </summary>
        public bool ShowPostingAccountButton
        {
            get { return _showPostingAccountButton; }
            set
            {
                _showPostingAccountButton = value;
                RaisePropertyChanged(() => ShowPostingAccountButton);
            }
        }

        /// <summary>
        /// Derived from CusSupAccountValid at construction, and from nothing else in this class.
        /// </summary>
        public bool ShowCussupAccountButton
        {
            get { return _showCussupAccountButton; }
            set
            {
                _showCussupAccountButton = value;
                // There is no equality check before this call, so assigning the current value
                // still notifies the view.
                RaisePropertyChanged(() => ShowCussupAccountButton);
            }
        }
    }
}
