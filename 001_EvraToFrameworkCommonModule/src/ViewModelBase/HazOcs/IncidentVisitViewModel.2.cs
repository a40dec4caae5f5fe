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

        /// <summary>
        /// Returns null both when there is no entity and when the entity's value is null. A caller
        /// cannot tell these apart.
        /// </summary>
        public Nullable<bool> Deleted
        {
            get
            {
                // The cast gives the conditional expression a nullable type so that null can be
                // returned.
                return this.Entity == null ? (Nullable<bool>)null : this.Entity.Deleted;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnDeletedChanging(ref value);
                    if (!Object.Equals(this.Entity.Deleted, value))
                    {
                        this.Entity.Deleted = value;
                        AddConditionalIsDirty();
                        OnDeletedChanged();
                    }
                    RaisePropertyChanged(() => this.Deleted);
                }
            }
        }

        public String ImrId
        {
            get
            {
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

        /// <summary>
        /// Int16 limits visit numbers to the range -32768 to 32767.
        /// </summary>
        public Nullable<Int16> VisitNo
        {
            get
            {
                return this.Entity == null ? (Nullable<Int16>)null : this.Entity.VisitNo;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnVisitNoChanging(ref value);
                    if (!Object.Equals(this.Entity.VisitNo, value))
                    {
                        this.Entity.VisitNo = value;
                        AddConditionalIsDirty();
                        OnVisitNoChanged();
                    }
                    RaisePropertyChanged(() => this.VisitNo);
                }
            }
        }

        public Nullable<DateTime> VisitOn
        {
            get
            {
                return this.Entity == null ? (Nullable<DateTime>)null : this.Entity.VisitOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnVisitOnChanging(ref value);
                    // Equality on DateTime compares ticks only. A value that differs only in Kind,
                    // Local versus Utc at the same ticks, is not treated as a change and is not
                    // marked dirty.
                    if (!Object.Equals(this.Entity.VisitOn, value))
                    {
                        this.Entity.VisitOn = value;
                        AddConditionalIsDirty();
                        OnVisitOnChanged();
                    }
                    RaisePropertyChanged(() => this.VisitOn);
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

        public IncidentVisitViewModel(IncidentVisit entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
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

        partial void OnImvIdChanging(ref String value);

        partial void OnImvIdChanged();

        partial void OnImrIdChanging(ref String value);

        partial void OnImrIdChanged();

        partial void OnDeletedChanging(ref Nullable<Boolean> value);

        partial void OnDeletedChanged();

        #endregion // Partial Methods


    }
}
