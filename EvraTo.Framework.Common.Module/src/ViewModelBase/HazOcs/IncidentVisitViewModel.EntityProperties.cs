/*
 * Wraps an IncidentVisit for the presentation layer, with ImrId and ImvId read from and written
 * through to the entity. Each setter passes the value through its Changing hook and writes it,
 * marking the wrapper dirty only on a real change. It then raises PropertyChanged whenever an
 * entity is wrapped. The constructors either wrap a given entity or create one, and then run their
 * set-up hooks.
 */
#nullable disable
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HazOcs
{
    ///<summary>
    ///A wrapper around the IncidentVisit entity that can be used in the presentation layer.
    ///</summary>
    public partial class IncidentVisitViewModel : BaseEntityWrapper<IncidentVisit>
    {

        #region Public Properties

        public String ImrId
        {
            get
            {
                // Without an entity this reads null, the same as a wrapped visit whose ImrId is
                // null.
                return this.Entity != null ? this.Entity.ImrId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnImrIdChanging(ref value);
                    if (!Object.Equals(this.Entity.ImrId, value))
                    {
                        this.Entity.ImrId = value;
                        AddConditionalIsDirty();
                        OnImrIdChanged();
                    }
                    RaisePropertyChanged(() => this.ImrId);
                }
            }
        }

        public String ImvId
        {
            get
            {
                return this.Entity != null ? this.Entity.ImvId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnImvIdChanging(ref value);
                    // Object.Equals on two strings compares them ordinally and case-sensitively.
                    // Changing "a1" to "A1" counts as a change and marks the wrapper dirty, while
                    // assigning the same text only raises PropertyChanged.
                    if (!Object.Equals(this.Entity.ImvId, value))
                    {
                        this.Entity.ImvId = value;
                        AddConditionalIsDirty();
                        OnImvIdChanged();
                    }
                    RaisePropertyChanged(() => this.ImvId);
                }
            }
        }

        #endregion // Public Properties

        #region Constructors

        /// <summary>
        /// Wraps an existing entity, with dirty marking enabled by default.
        /// </summary>
        public IncidentVisitViewModel(IncidentVisit entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity constructor passes true;
        /// the other flags are the same on both paths.
        /// </summary>
        public IncidentVisitViewModel(IncidentVisit entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised has an empty body, so a wrapped visit gets no set-up beyond the base
            // constructor.
            OnInitialised();
        }

        public IncidentVisitViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Wraps a newly created IncidentVisit. OnCreated runs before OnInitialised.
        /// </summary>
        public IncidentVisitViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new IncidentVisit(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated is a partial method declared without a body; unless another part of the
            // class implements it, this call has no effect.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// No entity: every getter returns null and every setter does nothing.
        /// </summary>
        public IncidentVisitViewModel() : base() { }

        private void OnInitialised()
        {
        }

        #endregion // Constructors

        #region Partial Methods

        partial void OnCreated();

        partial void OnVisitOnChanging(ref Nullable<DateTime> value);

        partial void OnVisitOnChanged();

        partial void OnVisitNoChanging(ref Nullable<Int16> value);

        partial void OnVisitNoChanged();

        /// <summary>
        /// Each Changing hook takes its value by ref, so an implementation could adjust it before
        /// the setter compares and stores it. Each Changed hook is reached only after a real
        /// change.
        /// </summary>
        partial void OnImvIdChanging(ref String value);

        partial void OnImvIdChanged();

        partial void OnImrIdChanging(ref String value);

        partial void OnImrIdChanged();

        partial void OnDeletedChanging(ref Nullable<Boolean> value);

        partial void OnDeletedChanged();

        #endregion // Partial Methods


    }
}
