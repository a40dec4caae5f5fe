/*
 * Wraps a VesselPrimaryCharterDetailResponse entity so its charter fields can be bound and edited,
 * with a pair of hooks around every write. A setter first passes the incoming value by reference
 * to its Changing hook, then compares the possibly adjusted value with the entity's. Only on a
 * real difference does it write the value, call AddConditionalIsDirty and then the Changed hook,
 * and RaisePropertyChanged follows on every assignment. Getters read the entity directly and
 * return null when there is none. Constructors run OnCreated only for a new entity, before
 * OnInitialised.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    /// <summary>
    /// Entity wrapper class for the <see cref="VesselPrimaryCharterDetailResponse" />  class. Notifies when properties are changed and tracks when changes happen.
    /// 
    /// These methods are called and can be used when extending the class:
    /// *	OnCreated / this method is called after the class is created.
    /// *	OnInitialised / this method is called when the class is being initialised from an existing entity.
    /// 
    /// These methods are for the "change" events for all public properties in the class (when the property value changes), right 
    /// before the actual value changes:
    /// * 	On&lt;PropertyName&gt;Changing  / this method is called before the primitive property gets the new value.
    /// * 	On&lt;PropertyName&gt;Changed / this method is called after the primitive property gets the new value.
    /// </summary>

    public partial class VesselPrimaryCharterDetailResponseViewModel : BaseEntityWrapper<VesselPrimaryCharterDetailResponse>
    {
        /// <summary>
        /// Every property below repeats this body. The same order of hook, comparison, write, dirty
        /// call, Changed hook and notification holds for each of them.
        /// </summary>
        public System.String PrimaryCharterDetailId
        {
            // Returns null both when no entity is set and when the entity's identifier is null.
            get { return Entity == null ? null : Entity.PrimaryCharterDetailId; }
            set {
                    // Without an entity nothing runs, not even the Changing hook, so assignments
                    // are dropped silently.
                    if (Entity != null)
                    {
                        // The hook runs before the comparison and receives the value by ref, so
                        // whatever it assigns is what gets compared and stored. The hooks here
                        // have empty bodies, so the value currently passes through unchanged.
                        OnPrimaryCharterDetailIdChanging(ref value);
                        // Strings are compared by value and by case. "ABC" replacing "abc" is a
                        // change, and so is "" replacing null.
                        if (!object.Equals(Entity.PrimaryCharterDetailId, value))
                        {
                            Entity.PrimaryCharterDetailId = value;
                            AddConditionalIsDirty();
                            // Runs after the entity holds the new value and after the dirty call,
                            // and only when the value differed, so a repeated assignment never
                            // reaches it.
                            OnPrimaryCharterDetailIdChanged();
                        }
                        // Fires even when the comparison found no change and the Changed hook was
                        // skipped.
                        RaisePropertyChanged(()=>PrimaryCharterDetailId);
                    }
            }
        }
        public System.String TimeCharterClientId
        {
            get { return Entity == null ? null : Entity.TimeCharterClientId; }
            set {
                    if (Entity != null)
                    {
                        OnTimeCharterClientIdChanging(ref value);
                        if (!object.Equals(Entity.TimeCharterClientId, value))
                        {
                            Entity.TimeCharterClientId = value;
                            AddConditionalIsDirty();
                            OnTimeCharterClientIdChanged();
                        }
                        RaisePropertyChanged(()=>TimeCharterClientId);
                    }
            }
        }
        public System.String TimeCharterClientName
        {
            get { return Entity == null ? null : Entity.TimeCharterClientName; }
            set {
                    if (Entity != null)
                    {
                        OnTimeCharterClientNameChanging(ref value);
                        if (!object.Equals(Entity.TimeCharterClientName, value))
                        {
                            Entity.TimeCharterClientName = value;
                            AddConditionalIsDirty();
                            OnTimeCharterClientNameChanged();
                        }
                        RaisePropertyChanged(()=>TimeCharterClientName);
                    }
            }
        }
        public System.String TimeCharterDocHoldingOfficeName
        {
            get { return Entity == null ? null : Entity.TimeCharterDocHoldingOfficeName; }
            set {
                    if (Entity != null)
                    {
                        OnTimeCharterDocHoldingOfficeNameChanging(ref value);
                        if (!object.Equals(Entity.TimeCharterDocHoldingOfficeName, value))
                        {
                            Entity.TimeCharterDocHoldingOfficeName = value;
                            AddConditionalIsDirty();
                            OnTimeCharterDocHoldingOfficeNameChanged();
                        }
                        RaisePropertyChanged(()=>TimeCharterDocHoldingOfficeName);
                    }
            }
        }
        /// <summary>
        /// An empty date boxes to null, so clearing an already empty CommenceDate is no change. Two
        /// dates with equal ticks but a different DateTimeKind also compare equal, and the write is
        /// skipped.
        /// </summary>
        public System.Nullable<System.DateTime> CommenceDate
        {
            get { return Entity == null ? null : Entity.CommenceDate; }
            set {
                    if (Entity != null)
                    {
                        // The hook receives the Nullable<DateTime> by ref, so it can fill in or
                        // clear the date before the comparison decides whether anything changed.
                        OnCommenceDateChanging(ref value);
                        if (!object.Equals(Entity.CommenceDate, value))
                        {
                            Entity.CommenceDate = value;
                            AddConditionalIsDirty();
                            OnCommenceDateChanged();
                        }
                        RaisePropertyChanged(()=>CommenceDate);
                    }
            }
        }
        /// <summary>
        /// No rule here ties ExpiryDate to CommenceDate, so an expiry earlier than the commencement
        /// is stored as given.
        /// </summary>
        public System.Nullable<System.DateTime> ExpiryDate
        {
            get { return Entity == null ? null : Entity.ExpiryDate; }
            set {
                    if (Entity != null)
                    {
                        OnExpiryDateChanging(ref value);
                        if (!object.Equals(Entity.ExpiryDate, value))
                        {
                            Entity.ExpiryDate = value;
                            AddConditionalIsDirty();
                            OnExpiryDateChanged();
                        }
                        RaisePropertyChanged(()=>ExpiryDate);
                    }
            }
        }
        /// <summary>
        /// TimeCharterTermTypeId and TimeCharterTermType are separate fields. Setting one does not
        /// update the other, so callers must keep the pair consistent.
        /// </summary>
        public System.String TimeCharterTermTypeId
        {
            get { return Entity == null ? null : Entity.TimeCharterTermTypeId; }
            set {
                    if (Entity != null)
                    {
                        OnTimeCharterTermTypeIdChanging(ref value);
                        if (!object.Equals(Entity.TimeCharterTermTypeId, value))
                        {
                            Entity.TimeCharterTermTypeId = value;
                            AddConditionalIsDirty();
                            OnTimeCharterTermTypeIdChanged();
                        }
                        RaisePropertyChanged(()=>TimeCharterTermTypeId);
                    }
            }
        }
        public System.String TimeCharterTermType
        {
            get { return Entity == null ? null : Entity.TimeCharterTermType; }
            set {
                    if (Entity != null)
                    {
                        OnTimeCharterTermTypeChanging(ref value);
                        if (!object.Equals(Entity.TimeCharterTermType, value))
                        {
                            Entity.TimeCharterTermType = value;
                            AddConditionalIsDirty();
                            OnTimeCharterTermTypeChanged();
                        }
                        RaisePropertyChanged(()=>TimeCharterTermType);
                    }
            }
        }
        /// <summary>
        /// Stored independently of TimeCharterDocHoldingOfficeName, so changing the identifier
        /// leaves the name as it was.
        /// </summary>
        public System.String TimeCharterDocHoldingOfficeId
        {
            get { return Entity == null ? null : Entity.TimeCharterDocHoldingOfficeId; }
            set {
                    if (Entity != null)
                    {
                        OnTimeCharterDocHoldingOfficeIdChanging(ref value);
                        if (!object.Equals(Entity.TimeCharterDocHoldingOfficeId, value))
                        {
                            Entity.TimeCharterDocHoldingOfficeId = value;
                            AddConditionalIsDirty();
                            OnTimeCharterDocHoldingOfficeIdChanged();
                        }
                        RaisePropertyChanged(()=>TimeCharterDocHoldingOfficeId);
                    }
            }
        }
        /// <summary>
        /// TimeCharterEnergyMajorId and TimeCharterEnergyMajorName are likewise set separately,
        /// with no link between them in this class.
        /// </summary>
        public System.String TimeCharterEnergyMajorId
        {
            get { return Entity == null ? null : Entity.TimeCharterEnergyMajorId; }
            set {
                    if (Entity != null)
                    {
                        OnTimeCharterEnergyMajorIdChanging(ref value);
                        if (!object.Equals(Entity.TimeCharterEnergyMajorId, value))
                        {
                            Entity.TimeCharterEnergyMajorId = value;
                            AddConditionalIsDirty();
                            OnTimeCharterEnergyMajorIdChanged();
                        }
                        RaisePropertyChanged(()=>TimeCharterEnergyMajorId);
                    }
            }
        }
        public System.String TimeCharterEnergyMajorName
        {
            get { return Entity == null ? null : Entity.TimeCharterEnergyMajorName; }
            set {
                    if (Entity != null)
                    {
                        OnTimeCharterEnergyMajorNameChanging(ref value);
                        if (!object.Equals(Entity.TimeCharterEnergyMajorName, value))
                        {
                            Entity.TimeCharterEnergyMajorName = value;
                            AddConditionalIsDirty();
                            OnTimeCharterEnergyMajorNameChanged();
                        }
                        RaisePropertyChanged(()=>TimeCharterEnergyMajorName);
                    }
            }
        }
        #region Constructors
        /// <summary>
        /// Wraps an existing entity and delegates to the three-argument constructor with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public VesselPrimaryCharterDetailResponseViewModel(VesselPrimaryCharterDetailResponse entity, INavigationContext context) : this(entity,context,true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for an existing entity, where the new-entity
        /// constructor passes true.
        /// </summary>
        public VesselPrimaryCharterDetailResponseViewModel(VesselPrimaryCharterDetailResponse entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity,context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor, so it sees the wrapped entity.
            // OnCreated is not called on this path because the entity already exists.
            this.OnInitialised();
        }

        public VesselPrimaryCharterDetailResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates its own VesselPrimaryCharterDetailResponse, so view models built this way never
        /// share an entity.
        /// </summary>
        public VesselPrimaryCharterDetailResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new VesselPrimaryCharterDetailResponse(),context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so setup for a new entity is in place before
            // the common initialisation step.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Calls neither OnCreated nor OnInitialised and sets no entity itself.
        /// </summary>
        public VesselPrimaryCharterDetailResponseViewModel()
        {
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Called only from the constructor that creates a new entity, and currently does nothing.
        /// </summary>
        private void OnCreated()
        {
        }
        /// <summary>
        /// Called from both entity constructors but not from the parameterless one, and currently
        /// does nothing.
        /// </summary>
        private void OnInitialised()
        {
        }
        #endregion // Methods

        #region Event caller methods
        /// <summary>
        /// Each Changing hook may replace the value through its ref parameter before the setter
        /// compares it. Each Changed hook runs only after a real write, and all of them are empty
        /// now.
        /// </summary>
        private void OnTimeCharterTermTypeChanging(ref System.String value)
        {
        }
        private void OnTimeCharterTermTypeChanged()
        {
        }
        private void OnTimeCharterTermTypeIdChanging(ref System.String value)
        {
        }
        private void OnTimeCharterTermTypeIdChanged()
        {
        }
        /// <summary>
        /// Any date this hook assigns replaces the incoming ExpiryDate before the equality test.
        /// </summary>
        private void OnExpiryDateChanging(ref System.Nullable<System.DateTime> value)
        {
        }
        private void OnExpiryDateChanged()
        {
        }
        private void OnCommenceDateChanging(ref System.Nullable<System.DateTime> value)
        {
        }
        private void OnCommenceDateChanged()
        {
        }
        private void OnTimeCharterDocHoldingOfficeNameChanging(ref System.String value)
        {
        }
        private void OnTimeCharterDocHoldingOfficeNameChanged()
        {
        }
        private void OnTimeCharterClientNameChanging(ref System.String value)
        {
        }
        private void OnTimeCharterClientNameChanged()
        {
        }
        private void OnTimeCharterClientIdChanging(ref System.String value)
        {
        }
        private void OnTimeCharterClientIdChanged()
        {
        }
        private void OnPrimaryCharterDetailIdChanging(ref System.String value)
        {
        }
        private void OnPrimaryCharterDetailIdChanged()
        {
        }
        private void OnTimeCharterEnergyMajorNameChanging(ref System.String value)
        {
        }
        private void OnTimeCharterEnergyMajorNameChanged()
        {
        }
        private void OnTimeCharterEnergyMajorIdChanging(ref System.String value)
        {
        }
        private void OnTimeCharterEnergyMajorIdChanged()
        {
        }
        /// <summary>
        /// Any value this hook assigns is what TimeCharterDocHoldingOfficeId is compared against
        /// and, if different, stores.
        /// </summary>
        private void OnTimeCharterDocHoldingOfficeIdChanging(ref System.String value)
        {
        }
        private void OnTimeCharterDocHoldingOfficeIdChanged()
        {
        }
        #endregion // Event caller methods

    }
}
