/*
 * Wraps a LubeOilGradeConsumptionSummary entity so that a view can bind to its fields, passing
 * every read and write through to the entity. Each setter follows one pattern: it does nothing
 * without an entity, calls a Changing hook that may replace the value, and writes, calls
 * AddConditionalIsDirty and then the Changed hook only when the value differs. It raises property
 * change in either case. The constructors choose whether the entity is new or existing and whether
 * dirty tracking starts at once. As written here, the partial hooks have empty bodies.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    public partial class LubeOilGradeConsumptionSummaryViewModel : BaseEntityWrapper<LubeOilGradeConsumptionSummary>
    {
		public string losId
        {
            // Reads null when Entity is null, so bindings get an empty value instead of an
            // exception.
            get { return Entity==null ? null : Entity.losId; }
            set
            {
                // Without an entity, the assignment is dropped silently and no change notice is
                // raised.
                if (Entity!=null) {
                    // The hook takes the value by ref and runs before the comparison, so it can
                    // replace both what is compared and what is stored.
                    OnlosIdChanging(ref value);
                    // object.Equals handles null on either side, so setting null over null skips
                    // the write, the dirty call and the Changed hook.
                    if (!object.Equals(Entity.losId, value))
                    {
                        Entity.losId = value;
                        // Runs only on a real change, so assigning the same id again leaves the
                        // dirty state untouched.
                        AddConditionalIsDirty();
                        OnlosIdChanged();
                    }
                    // Raised even when the value is unchanged, because it sits outside the
                    // equality check.
                    RaisePropertyChanged(()=>losId);
                 }
            }
        }
        public string vesId
        {
            get { return Entity==null ? null : Entity.vesId; }
            set
            {
                if (Entity!=null) {
                    OnvesIdChanging(ref value);
                    if (!object.Equals(Entity.vesId, value))
                    {
                        Entity.vesId = value;
                        AddConditionalIsDirty();
                        OnvesIdChanged();
                    }
                    RaisePropertyChanged(()=>vesId);
                 }
            }
        }
        public Nullable<System.DateTime> fromDate
        {
            // object.Equals compares the boxed nullable values, so an equal DateTime counts as
            // unchanged, and null is returned when there is no entity.
            get { return Entity==null ? default(Nullable<System.DateTime>) : Entity.fromDate; }
            set
            {
                if (Entity!=null) {
                    OnfromDateChanging(ref value);
                    if (!object.Equals(Entity.fromDate, value))
                    {
                        Entity.fromDate = value;
                        AddConditionalIsDirty();
                        OnfromDateChanged();
                    }
                    RaisePropertyChanged(()=>fromDate);
                 }
            }
        }
        /// <summary>
        /// Nothing here keeps toDate after fromDate; each setter compares only against its own old
        /// value.
        /// </summary>
        public Nullable<System.DateTime> toDate
        {
            get { return Entity==null ? default(Nullable<System.DateTime>) : Entity.toDate; }
            set
            {
                if (Entity!=null) {
                    OntoDateChanging(ref value);
                    if (!object.Equals(Entity.toDate, value))
                    {
                        Entity.toDate = value;
                        AddConditionalIsDirty();
                        OntoDateChanged();
                    }
                    RaisePropertyChanged(()=>toDate);
                 }
            }
        }
        public string statusId
        {
            get { return Entity==null ? null : Entity.statusId; }
            set
            {
                if (Entity!=null) {
                    OnstatusIdChanging(ref value);
                    if (!object.Equals(Entity.statusId, value))
                    {
                        Entity.statusId = value;
                        AddConditionalIsDirty();
                        OnstatusIdChanged();
                    }
                    RaisePropertyChanged(()=>statusId);
                 }
            }
        }
        public string statusName
        {
            get { return Entity==null ? null : Entity.statusName; }
            set
            {
                if (Entity!=null) {
                    OnstatusNameChanging(ref value);
                    if (!object.Equals(Entity.statusName, value))
                    {
                        Entity.statusName = value;
                        AddConditionalIsDirty();
                        OnstatusNameChanged();
                    }
                    RaisePropertyChanged(()=>statusName);
                 }
            }
        }
        /// <summary>
        /// closingDate is a string, unlike fromDate and toDate, so this wrapper does no date
        /// parsing or comparison on it.
        /// </summary>
        public string closingDate
        {
            get { return Entity==null ? null : Entity.closingDate; }
            set
            {
                if (Entity!=null) {
                    OnclosingDateChanging(ref value);
                    if (!object.Equals(Entity.closingDate, value))
                    {
                        Entity.closingDate = value;
                        AddConditionalIsDirty();
                        OnclosingDateChanged();
                    }
                    RaisePropertyChanged(()=>closingDate);
                 }
            }
        }
        public bool isDeleted
        {
            // Reads false, the bool default, when there is no entity, so that case cannot be told
            // apart from a real false.
            get { return Entity==null ? default(bool) : Entity.isDeleted; }
            set
            {
                if (Entity!=null) {
                    OnisDeletedChanging(ref value);
                    if (!object.Equals(Entity.isDeleted, value))
                    {
                        Entity.isDeleted = value;
                        AddConditionalIsDirty();
                        OnisDeletedChanged();
                    }
                    RaisePropertyChanged(()=>isDeleted);
                 }
            }
        }

        #region Constructors
        /// <summary>
        /// Wraps an existing entity with dirty tracking started, by chaining with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public LubeOilGradeConsumptionSummaryViewModel(LubeOilGradeConsumptionSummary entity, INavigationContext context)
            : this(entity, context, true)
        { }
        
        /// <summary>
        /// isNew is fixed at false because the caller supplies the entity, and validation runs on
        /// each property change; OnInitialised runs after the base constructor.
        /// </summary>
        public LubeOilGradeConsumptionSummaryViewModel(LubeOilGradeConsumptionSummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity:entity, context: context, isNew: false, isStartMarkingDirty:isStartMarkingDirty, validateOnPropertyChanged:true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the next constructor with dirty tracking started.
        /// </summary>
        public LubeOilGradeConsumptionSummaryViewModel(INavigationContext context) : this(context, true) { }
        
        /// <summary>
        /// Creates a blank entity and marks the wrapper as new; OnCreated runs before
        /// OnInitialised, so creation defaults exist before initialisation logic runs.
        /// </summary>
        public LubeOilGradeConsumptionSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(entity: new LubeOilGradeConsumptionSummary(), context: context, isNew: true, isStartMarkingDirty:isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Leaves setup to the base parameterless constructor and calls neither OnCreated nor
        /// OnInitialised.
        /// </summary>
        public LubeOilGradeConsumptionSummaryViewModel() { }
        #endregion

        #region Partial Functions
        /// <summary>
        /// Each hook is declared and implemented here with an empty body, so calls to it have no
        /// effect until that body is changed.
        /// </summary>
        partial void OnCreated();
        partial void OnCreated() { }
        partial void OnInitialised();
        partial void OnInitialised() { }
        /// <summary>
        /// The Changing hooks take ref parameters so they can rewrite incoming values; the Changed
        /// hooks take no arguments.
        /// </summary>
        partial void OnlosIdChanging(ref string value);
        partial void OnlosIdChanging(ref string value) { }
        partial void OnlosIdChanged();
        partial void OnlosIdChanged() { }
        partial void OnvesIdChanging(ref string value);
        partial void OnvesIdChanging(ref string value) { }
        partial void OnvesIdChanged();
        partial void OnvesIdChanged() { }
        partial void OnfromDateChanging(ref Nullable<System.DateTime> value);
        partial void OnfromDateChanging(ref Nullable<System.DateTime> value) { }
        partial void OnfromDateChanged();
        partial void OnfromDateChanged() { }
        partial void OntoDateChanging(ref Nullable<System.DateTime> value);
        partial void OntoDateChanging(ref Nullable<System.DateTime> value) { }
        partial void OntoDateChanged();
        partial void OntoDateChanged() { }
        partial void OnstatusIdChanging(ref string value);
        partial void OnstatusIdChanging(ref string value) { }
        partial void OnstatusIdChanged();
        partial void OnstatusIdChanged() { }
        partial void OnstatusNameChanging(ref string value);
        partial void OnstatusNameChanging(ref string value) { }
        partial void OnstatusNameChanged();
        partial void OnstatusNameChanged() { }
        partial void OnclosingDateChanging(ref string value);
        partial void OnclosingDateChanging(ref string value) { }
        partial void OnclosingDateChanged();
        partial void OnclosingDateChanged() { }
        partial void OnisDeletedChanging(ref bool value);
        partial void OnisDeletedChanging(ref bool value) { }
        partial void OnisDeletedChanged();
        partial void OnisDeletedChanged() { }
        #endregion
    }
}
