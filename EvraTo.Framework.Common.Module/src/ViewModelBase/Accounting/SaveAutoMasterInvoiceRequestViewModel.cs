/*
 * Exposes the fields of a SaveAutoMasterInvoiceRequest as bindable properties. Every getter reads
 * straight from the wrapped entity and falls back to null or 0 when there is none. Each setter
 * writes through only when the value differs, calls AddConditionalIsDirty and then raises the
 * change notification. The currency id is the only property with a follow-up step: a real change
 * runs OnCurIdChanged, which calls the virtual AfterCurrencyIdChanged so a derived class can react
 * to the new currency.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public class SaveAutoMasterInvoiceRequestViewModel : BaseEntityWrapper<SaveAutoMasterInvoiceRequest>
    {
        public string HMIId
        {
            // Null when no entity is wrapped; the setter then discards the value without
            // notifying.
            get => Entity?.HMIId;
            set
            {
                if (Entity != null)
                {
                    // Value comparison means setting the same id twice writes nothing and leaves
                    // the dirty state alone.
                    if (!Equals(Entity.HMIId, value))
                    {
                        Entity.HMIId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even for an unchanged value, as long as an entity exists.
                    RaisePropertyChanged(() => HMIId);
                }
            }
        }
        public string FNLLineAttribute
        {
            get => Entity?.FNLLineAttribute;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FNLLineAttribute, value))
                    {
                        Entity.FNLLineAttribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FNLLineAttribute);
                }
            }
        }
        public string SrcCoyId
        {
            get => Entity?.SrcCoyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SrcCoyId, value))
                    {
                        Entity.SrcCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SrcCoyId);
                }
            }
        }
        public string SrcCmpId
        {
            get => Entity?.SrcCmpId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SrcCmpId, value))
                    {
                        Entity.SrcCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SrcCmpId);
                }
            }
        }
        public string CurId
        {
            get => Entity?.CurId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change, after the dirty mark and before the CurId
                        // notification. An AfterCurrencyIdChanged override therefore sees the new
                        // value on the entity, but CurId listeners have not yet been told.
                        OnCurIdChanged();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }
        public string BADId
        {
            get => Entity?.BADId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BADId, value))
                    {
                        Entity.BADId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BADId);
                }
            }
        }
        public string ITLId
        {
            get => Entity?.ITLId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ITLId, value))
                    {
                        Entity.ITLId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ITLId);
                }
            }
        }
        public string DepId
        {
            get => Entity?.DepId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }
        public int HMIPaymentTerm
        {
            // Value-type properties report 0 when there is no entity, so reading 0 alone does not
            // show whether a term was set.
            get => Entity != null ? Entity.HMIPaymentTerm : 0;
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints and compares them by value. Setting a term of 30 to
                    // 30 again skips the write and the dirty mark, while setting 30 to 45 stores
                    // 45 and marks the wrapper dirty; both cases notify HMIPaymentTerm.
                    if (!Equals(Entity.HMIPaymentTerm, value))
                    {
                        Entity.HMIPaymentTerm = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HMIPaymentTerm);
                }
            }
        }
        public string HMIDesc
        {
            get => Entity?.HMIDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HMIDesc, value))
                    {
                        Entity.HMIDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HMIDesc);
                }
            }
        }
        public int HMIAttribute
        {
            // Uses the same zero fallback as HMIPaymentTerm when no entity is wrapped.
            get => Entity != null ? Entity.HMIAttribute : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HMIAttribute, value))
                    {
                        Entity.HMIAttribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HMIAttribute);
                }
            }
        }
        public string HMIMasterName
        {
            get => Entity?.HMIMasterName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HMIMasterName, value))
                    {
                        Entity.HMIMasterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HMIMasterName);
                }
            }
        }
        public string HMIPeriodDesc
        {
            get => Entity?.HMIPeriodDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HMIPeriodDesc, value))
                    {
                        Entity.HMIPeriodDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HMIPeriodDesc);
                }
            }
        }
        #region Constructor

        public SaveAutoMasterInvoiceRequestViewModel(SaveAutoMasterInvoiceRequest entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Passes an existing request to the base with isStartMarkingDirty forwarded unchanged; no
        /// further set-up runs in this constructor.
        /// </summary>
        public SaveAutoMasterInvoiceRequestViewModel(SaveAutoMasterInvoiceRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public SaveAutoMasterInvoiceRequestViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Wraps a newly created, empty SaveAutoMasterInvoiceRequest; the third base argument is
        /// true here and false when an existing request is supplied.
        /// </summary>
        public SaveAutoMasterInvoiceRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SaveAutoMasterInvoiceRequest(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Uses the base parameterless constructor, so neither an entity nor a context is passed in
        /// here.
        /// </summary>
        public SaveAutoMasterInvoiceRequestViewModel()
        {

        }

        #endregion Constructor

        /// <summary>
        /// Private bridge from the CurId setter to the overridable hook, so derived classes can
        /// change the follow-up without overriding the setter.
        /// </summary>
        private void OnCurIdChanged()
        {
            AfterCurrencyIdChanged();
        }

        /// <summary>
        /// Empty by default. An override runs synchronously inside the CurId setter each time the
        /// currency id actually changes, before the CurId notification.
        /// </summary>
        protected virtual void AfterCurrencyIdChanged()
        {

        }
    }
}
