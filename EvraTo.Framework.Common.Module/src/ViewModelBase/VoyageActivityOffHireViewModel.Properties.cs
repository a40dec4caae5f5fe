/*
 * Wraps a VoyageActivityOffHire record for editing and keeps two kinds of state. Entity-backed
 * properties pass every read and write through to the record and call AddConditionalIsDirty only
 * on a real change. Display state such as link flags, captions, colour and the hour/minute split
 * lives in private fields set through Set, and never touches Entity or the dirty mark.
 * Constructors wrap either a supplied record or a fresh one, pass isStartMarkingDirty to the base,
 * and then call OnInitialised once. Four string properties also route their writes through
 * Changing and Changed hooks.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using EvraTo.Contracts.Custom.VoyageReporting;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.ShipSure.DAL;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;

    /// <summary>
    /// Edit wrapper over a VoyageActivityOffHire record. Every entity-backed property reads and
    /// writes straight through to Entity. When Entity is null, getters return null or false and
    /// setters drop the value without raising any notification. A setter marks the record dirty
    /// only when the value really differs, but it raises PropertyChanged on every assignment.
    /// </summary>
    public partial class VoyageActivityOffHireViewModel : BaseEntityWrapper<VoyageActivityOffHire>
    {
        /// <summary>
        /// PosId lives only on this wrapper. It is not stored on Entity and never marks the record
        /// dirty.
        /// </summary>
        public string PosId { get { return this._posId; } set { this.Set(() => this.PosId, ref this._posId, value); } }
        /// <summary>
        /// Existing-record constructor that starts with dirty marking enabled.
        /// </summary>
        public VoyageActivityOffHireViewModel(VoyageActivityOffHire entity, INavigationContext context) : this(entity, context, true)
        {

        }

        /// <summary>
        /// Differs from the new-record constructor only in the third base argument: false here,
        /// true there. OnInitialised must run after base construction because it reads the entity
        /// fields.
        /// </summary>
        public VoyageActivityOffHireViewModel(VoyageActivityOffHire entity, INavigationContext context, bool isStartMarkingDirty) 
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs only here and in the new-record constructor, and no setter in
            // this class calls it again, so whatever it derives reflects the entity as it was at
            // construction.
            this.OnInitialised();
        }

        /// <summary>
        /// New-record constructor that starts with dirty marking enabled.
        /// </summary>
        public VoyageActivityOffHireViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// Wraps a freshly created, empty VoyageActivityOffHire. With no ids set, OnInitialised
        /// leaves both links hidden and builds no captions.
        /// </summary>
        public VoyageActivityOffHireViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VoyageActivityOffHire(), context, true, isStartMarkingDirty, true)
        {
            // The record is created inline, so callers that need it afterwards must reach it
            // through Entity.
            this.OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised. Link flags, captions and the hour/minute split keep their defaults:
        /// IsLinkVisible is null and the two ints are 0.
        /// </summary>
        public VoyageActivityOffHireViewModel()
        {

        }

        /// <summary>
        /// Every string property below repeats this get/set shape with only the field name changed,
        /// so a change to the pattern must be made in each of them.
        /// </summary>
        public string ActivityId
        {
            // Reads Entity on every call instead of caching, so a value written to the record
            // directly shows on the next read, though no notification is raised for it.
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.ActivityId;
                }
                else
                {
                    // A missing entity reads as null, the same as an entity whose ActivityId is
                    // unset, so callers cannot tell the two apart from this value.
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    // object.Equals handles null on either side, so clearing or setting a null
                    // field still counts as a change.
                    if (!object.Equals(base.Entity.ActivityId, value))
                    {
                        // Written before the dirty call, so the record already holds the new value
                        // when the dirty mark is added.
                        base.Entity.ActivityId = value;
                        // Reached only on a real change: assigning "A" over "A" skips it, while
                        // assigning "" over null reaches it, because object.Equals(null, "") is
                        // false.
                        this.AddConditionalIsDirty();
                    }
                    // The lambda form keeps the notification name in step with the property if it
                    // is renamed.
                    this.RaisePropertyChanged(() => this.ActivityId);
                }
            }
        }
        /// <summary>
        /// String equality here is ordinal and case-sensitive, so changing "Delay" to "delay" marks
        /// the record dirty, and so does adding a trailing space.
        /// </summary>
        public string ActivityDescription
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.ActivityDescription;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ActivityDescription, value))
                    {
                        base.Entity.ActivityDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityDescription);
                }
            }
        }
        /// <summary>
        /// Unlike the string properties, a missing entity reads as false rather than null, so a
        /// view cannot tell an unwrapped record from one flagged false.
        /// </summary>
        public bool IsSeaPassageEvent
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.IsSeaPassageEvent;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    // The two bools are boxed for object.Equals, which compares them by value, not
                    // by reference.
                    if (!object.Equals(base.Entity.IsSeaPassageEvent, value))
                    {
                        base.Entity.IsSeaPassageEvent = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsSeaPassageEvent);
                }
            }
        }
        /// <summary>
        /// Stored only on Entity, and nothing here checks it against VesselName, so the two can be
        /// set independently and may disagree until both are assigned.
        /// </summary>
        public string VesselId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.VesselId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VesselId, value))
                    {
                        base.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// Setting VesselId and VesselName together gives two separate notifications, and a dirty
        /// call for each one whose value really differs.
        /// </summary>
        public string VesselName
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.VesselName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VesselName, value))
                    {
                        base.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        /// <summary>
        /// Assigning null over a stored VoyageId counts as a change and marks the record dirty, so
        /// clearing is not treated as a no-op.
        /// </summary>
        public string VoyageId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.VoyageId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VoyageId, value))
                    {
                        base.Entity.VoyageId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoyageId);
                }
            }
        }
        public string EventDescription
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.EventDescription;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EventDescription, value))
                    {
                        base.Entity.EventDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EventDescription);
                }
            }
        }
        public string EventId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.EventId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EventId, value))
                    {
                        base.Entity.EventId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EventId);
                }
            }
        }
        /// <summary>
        /// Id and display text are separate fields with separate setters; changing OffHireTypeId
        /// leaves OffHireType as it was, so callers must set both to keep them consistent.
        /// </summary>
        public string OffHireTypeId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.OffHireTypeId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OffHireTypeId, value))
                    {
                        base.Entity.OffHireTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OffHireTypeId);
                }
            }
        }
        public string OffHireType
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.OffHireType;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OffHireType, value))
                    {
                        base.Entity.OffHireType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OffHireType);
                }
            }
        }
        /// <summary>
        /// Free text is stored unchanged: there is no trimming or length check here, so an edit
        /// that adds only whitespace still counts as a change.
        /// </summary>
        public string Comment
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.Comment;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Comment, value))
                    {
                        base.Entity.Comment = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Comment);
                }
            }
        }
        /// <summary>
        /// Changing it after construction leaves IsLinkVisible, LinkText and LinkTypeText as they
        /// were, because this setter updates only the record and raises only its own notification.
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.WorkOrderId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WorkOrderId, value))
                    {
                        base.Entity.WorkOrderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WorkOrderId);
                }
            }
        }
        public string WorkOrderName
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.WorkOrderName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WorkOrderName, value))
                    {
                        base.Entity.WorkOrderName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WorkOrderName);
                }
            }
        }
        /// <summary>
        /// PstId, PgrId, PtrId and JobId below are plain pass-throughs with no hooks, and none of
        /// them raises a notification for any other property.
        /// </summary>
        public string PstId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.PstId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PstId, value))
                    {
                        base.Entity.PstId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PstId);
                }
            }
        }
        public string PgrId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.PgrId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PgrId, value))
                    {
                        base.Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PgrId);
                }
            }
        }
        public string PtrId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.PtrId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PtrId, value))
                    {
                        base.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
        public string JobId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.JobId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.JobId, value))
                    {
                        base.Entity.JobId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.JobId);
                }
            }
        }
        /// <summary>
        /// As with WorkOrderId, a later change here does not refresh the link flags or captions
        /// held on the wrapper.
        /// </summary>
        public string DwoId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.DwoId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DwoId, value))
                    {
                        base.Entity.DwoId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DwoId);
                }
            }
        }
        public string DefectNumber
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.DefectNumber;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DefectNumber, value))
                    {
                        base.Entity.DefectNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DefectNumber);
                }
            }
        }
        public string EquipmentName
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.EquipmentName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EquipmentName, value))
                    {
                        base.Entity.EquipmentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EquipmentName);
                }
            }
        }
        public string WorkOrderHistoryId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.WorkOrderHistoryId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WorkOrderHistoryId, value))
                    {
                        base.Entity.WorkOrderHistoryId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WorkOrderHistoryId);
                }
            }
        }
        /// <summary>
        /// Stored as text with exact equality, so "5" and " 5" are different values and switching
        /// between them marks the record dirty.
        /// </summary>
        public string WorkOrderStatusId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.WorkOrderStatusId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WorkOrderStatusId, value))
                    {
                        base.Entity.WorkOrderStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.WorkOrderStatusId);
                }
            }
        }
        /// <summary>
        /// Spelled with a capital ID, unlike the Id of its neighbours, so bindings and callers must
        /// use DefectStatusID exactly.
        /// </summary>
        public string DefectStatusID
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.DefectStatusID;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DefectStatusID, value))
                    {
                        base.Entity.DefectStatusID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DefectStatusID);
                }
            }
        }
        /// <summary>
        /// From here on, each setter calls a Changing hook first and a Changed hook on a real
        /// change. All four hooks are empty, so for now these behave like the plain properties
        /// above.
        /// </summary>
        public string ImrId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.ImrId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    // The Changing hook gets the value by ref before the comparison. Whatever it
                    // leaves in value is what gets compared, stored and announced.
                    this.OnImrIdChanging(ref value);
                    
                    if (!object.Equals(base.Entity.ImrId, value))
                    {
                        base.Entity.ImrId = value;
                        this.AddConditionalIsDirty();
                        // The Changed hook runs only after a real change and after the dirty mark.
                        this.OnImrIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ImrId);
                }
            }
        }
        /// <summary>
        /// Same order as ImrId: Changing hook, compare, store, dirty mark, Changed hook, and the
        /// notification last.
        /// </summary>
        public string ImrShipRefNo
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.ImrShipRefNo;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnImrShipRefNoChanging(ref value);
                    
                    if (!object.Equals(base.Entity.ImrShipRefNo, value))
                    {
                        base.Entity.ImrShipRefNo = value;
                        this.AddConditionalIsDirty();
                        // Runs before RaisePropertyChanged, so the hook sees the new value on
                        // Entity before the view hears of the change.
                        this.OnImrShipRefNoChanged();
                    }
                    this.RaisePropertyChanged(() => this.ImrShipRefNo);
                }
            }
        }
        public string SpbId
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.SpbId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnSpbIdChanging(ref value);
                    
                    if (!object.Equals(base.Entity.SpbId, value))
                    {
                        base.Entity.SpbId = value;
                        this.AddConditionalIsDirty();
                        this.OnSpbIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.SpbId);
                }
            }
        }
        /// <summary>
        /// LinkText is not touched here, so a caption that holds the old job name keeps it after
        /// JobName changes.
        /// </summary>
        public string JobName
        {
            get
            {
                if (base.Entity != null)
                {
                    return base.Entity.JobName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (base.Entity != null)
                {
                    this.OnJobNameChanging(ref value);
                    
                    if (!object.Equals(base.Entity.JobName, value))
                    {
                        base.Entity.JobName = value;
                        this.AddConditionalIsDirty();
                        this.OnJobNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.JobName);
                }
            }
        }

        #region Extensible method definition
        
        /// <summary>
        /// Empty per-property hooks, called from the ImrId, ImrShipRefNo, SpbId and JobName
        /// setters. Code added here runs on every assignment of those properties.
        /// </summary>
        private void OnImrIdChanged()
        {
        }
        /// <summary>
        /// Assigning to value here replaces the caller's input. For example, trimming " A1 " to
        /// "A1" would make a write of " A1 " over a stored "A1" a no-change with no dirty mark.
        /// </summary>
        private void OnImrIdChanging(ref string value)
        {
        }

        /// <summary>
        /// Entity already holds the new number when this runs, so reading ImrShipRefNo here returns
        /// it, although the view has not yet been notified.
        /// </summary>
        private void OnImrShipRefNoChanged()
        {
        }
        /// <summary>
        /// While value is left alone, as now, the setter stores exactly what it was given,
        /// including null or an empty string.
        /// </summary>
        private void OnImrShipRefNoChanging(ref string value)
        {
        }

        /// <summary>
        /// Runs at most once per assignment, and not at all when the value is unchanged or Entity
        /// is null.
        /// </summary>
        private void OnSpbIdChanged()
        {
        }
        /// <summary>
        /// Setting value to the stored SpbId here would turn the assignment into a no-op that still
        /// raises a notification.
        /// </summary>
        private void OnSpbIdChanging(ref string value)
        {
        }

        /// <summary>
        /// Runs after the dirty mark, so an exception thrown here would leave the record changed
        /// and dirty but skip the JobName notification.
        /// </summary>
        private void OnJobNameChanged()
        {
        }
        private void OnJobNameChanging(ref string value)
        {
        }

        #endregion
        /// <summary>
        /// Nothing in this class writes these two back into DelayDuration. They only mirror its
        /// value at initialisation.
        /// </summary>
        public int DelayDurationTotalHours { get { return this._delayDurationTotalHours; } set { this.Set(() => this.DelayDurationTotalHours, ref this._delayDurationTotalHours, value); } }
        /// <summary>
        /// Like the hours value, this is a field on the wrapper: setting it never calls
        /// AddConditionalIsDirty or changes the record, and nothing here keeps it within 0 to 59.
        /// </summary>
        public int DelayDurationMinutes { get { return this._delayDurationMinutes; } set { this.Set(() => this.DelayDurationMinutes, ref this._delayDurationMinutes, value); } }
        /// <summary>
        /// Computed from DelayDuration on each read. No change notification is raised for it.
        /// </summary>
        public bool IsTimeElapsedVisible => this.DelayDuration.HasValue;
        /// <summary>
        /// Tri-state. Only true enables LinkNavigation; null behaves as false.
        /// </summary>
        public Nullable<bool> IsLinkVisible { get { return this._islinkVisible; } set { this.Set(() => this.IsLinkVisible, ref this._islinkVisible, value); } }
        /// <summary>
        /// A plain bool, unlike IsLinkVisible, so it starts as false rather than null when no
        /// initialisation has run.
        /// </summary>
        public bool IsIncidentLinkVisible { get { return this._isIncidentLinkVisible; } set { this.Set(() => this.IsIncidentLinkVisible, ref this._isIncidentLinkVisible, value); } }
        /// <summary>
        /// This and the captions below live only on the wrapper, so they are not saved with the
        /// record and changing them never marks it dirty.
        /// </summary>
        public string LinkText { get { return this._linkText; } set { this.Set(() => this.LinkText, ref this._linkText, value); } }
        public string IncidentLinkText { get { return this._incidentLinkText; } set { this.Set(() => this.IncidentLinkText, ref this._incidentLinkText, value); } }
        public string LinkTypeText { get { return this._linkTypeText; } set { this.Set(() => this.LinkTypeText, ref this._linkTypeText, value); } }
        /// <summary>
        /// Holds the default value of KPI until it is assigned.
        /// </summary>
        public KPI LinkTypeColor { get { return this._linkTypeColor; } set { this.Set(() => this.LinkTypeColor, ref this._linkTypeColor, value); } }
    }
}
