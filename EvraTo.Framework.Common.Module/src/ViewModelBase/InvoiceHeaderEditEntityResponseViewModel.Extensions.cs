/*
 * Passes the change hooks of the invoice header edit response wrapper on to empty protected
 * virtual methods, and adds three entity-backed properties. Those properties drop a write when
 * there is no Entity, mark the record dirty only on a real change, and raise PropertyChanged
 * either way. Changing hooks pass the incoming value by ref to a Before method, so an override can
 * replace it. Changed hooks call an After method with no arguments, so an override reads the new
 * state from the wrapper. The constructor calls OnInitialised only after the base constructor has
 * returned.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Framework.Common.Services;

    /// <summary>
    /// Partial to the InvoiceHeaderEditEntityResponseViewModel: the changing and changed hooks of
    /// the generated setters are handed on to overridable Before/After methods, so a subclass can
    /// normalise a value before it is stored and react once it has changed.
    /// </summary>
    public partial class InvoiceHeaderEditEntityResponseViewModel
    {
        /// <summary>
        /// Wraps an existing invoice header; isStartMarkingDirty is passed on to the base class.
        /// </summary>
        public InvoiceHeaderEditEntityResponseViewModel(InvoiceHeaderEditEntityResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called last, after the base constructor has received entity and context, so
            // initialisation code runs against a wrapper that is already constructed.
            OnInitialised();
        }

        #region Entity Properties

        public string InvoiceType
        {
            // With no Entity this reads as null, the same as an entity whose InvoiceType is null,
            // so the two cases look alike to a screen.
            get => Entity != null ? Entity.InvoiceType : null;
            set
            {
                if (Entity != null)
                {
                    // String Equals is ordinal and case-sensitive, so a change in letter case
                    // alone marks the record dirty, and so does a switch between null and an empty
                    // string.
                    if (!Equals(Entity.InvoiceType, value))
                    {
                        Entity.InvoiceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceType);
                }
            }
        }

        public string ProjectCode
        {
            get => Entity != null ? Entity.ProjectCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectCode, value))
                    {
                        Entity.ProjectCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectCode);
                }
            }
        }

        public int? CrDays
        {
            // Null means either no Entity or no credit days recorded.
            get => Entity != null ? Entity.CrDays : null;
            set
            {
                if (Entity != null)
                {
                    // Boxed int? comparison: null against null is equal, but null against 0 counts
                    // as a change.
                    if (!Equals(Entity.CrDays, value))
                    {
                        Entity.CrDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrDays);
                }
            }
        }

        #endregion

        #region Extensibility methods.

        /// <summary>
        /// A new, empty header has been attached.
        /// </summary>
        protected override void OnCreated()
        {
            // The base runs first, so AfterCreation sees whatever the base has prepared for the
            // new header.
            base.OnCreated();
            AfterCreation();
        }

        /// <summary>
        /// Company ids get only a changed hook here, so an override can react to the new value but
        /// cannot rewrite it on the way in.
        /// </summary>
        partial void OnCoyIdChanged()
        {
            AfterCoyIdChanged();
        }

        partial void OnCmpIdChanged()
        {
            AfterCmpIdChanged();
        }

        partial void OnInhDateSupInvChanging(ref DateTime? value)
        {
            // The value is forwarded by ref, so whatever an override assigns is what the caller
            // holds once this returns.
            BeforeInhDateSupInvChanging(ref value);
        }

        partial void OnInhDateSupInvChanged()
        {
            AfterInhDateSupInvChanged();
        }

        partial void OnInhDateSupPayChanging(ref DateTime? value)
        {
            BeforeInhDateSupPayChanging(ref value);
        }

        partial void OnInhDateSupPayChanged()
        {
            AfterInhDateSupPayChanged();
        }

        partial void OnCurIdChanging(ref string value)
        {
            BeforeCurIdChanging(ref value);
        }

        partial void OnCurIdChanged()
        {
            AfterCurIdChanged();
        }

        /// <summary>
        /// InhTotalCurr has only a changed hook, unlike CurId, which also has a Before method.
        /// </summary>
        partial void OnInhTotalCurrChanged()
        {
            AfterInhTotalCurrChanged();
        }

        /// <summary>
        /// Every virtual below is empty, so a hook with no override does nothing and an override
        /// need not call base.
        /// </summary>
        protected virtual void AfterCreation()
        {
        }

        protected virtual void AfterCoyIdChanged()
        {
        }

        protected virtual void AfterCmpIdChanged()
        {
        }

        protected virtual void BeforeInhDateSupInvChanging(ref DateTime? value)
        {
        }

        protected virtual void AfterInhDateSupInvChanged()
        {
        }

        protected virtual void BeforeInhDateSupPayChanging(ref DateTime? value)
        {
        }

        protected virtual void AfterInhDateSupPayChanged()
        {
        }

        protected virtual void BeforeCurIdChanging(ref string value)
        {
        }

        protected virtual void AfterCurIdChanged()
        {
        }

        protected virtual void AfterInhTotalCurrChanged()
        {
        }

        #endregion
    }
}
