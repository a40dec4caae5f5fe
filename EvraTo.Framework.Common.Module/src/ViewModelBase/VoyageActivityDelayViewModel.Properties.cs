/*
 * Presents a VoyageActivityDelay entity to bound views by passing each field's get and set
 * straight through to the wrapped Entity. Each entity-backed setter compares the incoming value
 * with the stored one. It writes the value and calls AddConditionalIsDirty only when they differ,
 * then raises PropertyChanged either way. ImrId, ImrShipRefNo, SpbId and JobName also pass the
 * value through a Changing hook before that comparison and call a Changed hook after a real write;
 * those hooks are empty here. The constructors hand either a given entity or a new one to
 * BaseEntityWrapper and then call OnInitialised, while the Extra Properties region keeps view-only
 * state in private fields through MVVM Light's Set rather than in the entity.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This wraps a VoyageActivityDelay for display. It exposes the entity's fields with dirty
    /// tracking, plus the link state and navigation to the related work order, defect or incident
    /// for the vessel in the month when the delay started.
    /// </summary>
    public partial class VoyageActivityDelayViewModel : BaseEntityWrapper<VoyageActivityDelay>
    {

        /// <summary>
        /// The getter reads Entity.ActivityId live on every call, so it shows whatever the entity
        /// holds even if the entity was changed without going through this setter, though no
        /// notification is raised in that case.
        /// </summary>
        public string ActivityId
        {
            get
            {
                // Without this guard, reading Entity.ActivityId while Entity is null would throw
                // NullReferenceException as soon as a binding asks for the value.
                if (Entity == null) return null;
                return Entity.ActivityId;
            }
            // Every wrapped property follows this pattern. With no Entity, the getter returns the
            // type's default and the setter is ignored. Dirty marking happens only on a real
            // change, but PropertyChanged is raised even when the value is unchanged.
            set
            {
                // Returning here also skips RaisePropertyChanged, so with no Entity a write
                // produces no notification of any kind.
                if (Entity == null) return;
                // The static Equals treats two nulls as equal and compares strings by value, so
                // setting "A1" over "A1" marks nothing dirty, while null to an empty string counts
                // as a change and does.
                if (!Equals(Entity.ActivityId, value))
                {
                    Entity.ActivityId = value;
                    AddConditionalIsDirty();
                }
                // The lambda form lets MVVM Light take the property name from the expression, so
                // renaming the property keeps the notification name in step.
                RaisePropertyChanged(() => ActivityId);
            }
        }

        public string ActivityDescription
        {
            get
            {
                if (Entity == null) return null;
                return Entity.ActivityDescription;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActivityDescription, value))
                {
                    Entity.ActivityDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActivityDescription);
            }
        }

        /// <summary>
        /// With no entity this reads as false, so a binding cannot tell a missing entity from a
        /// real false value.
        /// </summary>
        public bool IsSeaPassageEvent
        {
            get
            {
                if (Entity == null) return false;
                return Entity.IsSeaPassageEvent;
            }
            set
            {
                if (Entity == null) return;
                // Equals boxes both bools and compares them by value, so setting true over true is
                // no change and does not mark the wrapper dirty.
                if (!Equals(Entity.IsSeaPassageEvent, value))
                {
                    Entity.IsSeaPassageEvent = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsSeaPassageEvent);
            }
        }

        /// <summary>
        /// VesselId and VesselName are stored separately, and neither setter touches the other, so
        /// a caller that changes the vessel has to set both.
        /// </summary>
        public string VesselId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.VesselId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string VesselName
        {
            get
            {
                if (Entity == null) return null;
                return Entity.VesselName;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// VoyageId is stored as given, with no check against VesselId in this setter.
        /// </summary>
        public string VoyageId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.VoyageId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VoyageId, value))
                {
                    Entity.VoyageId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VoyageId);
            }
        }

        public string EventDescription
        {
            get
            {
                if (Entity == null) return null;
                return Entity.EventDescription;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EventDescription, value))
                {
                    Entity.EventDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EventDescription);
            }
        }

        public string EventId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.EventId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EventId, value))
                {
                    Entity.EventId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EventId);
            }
        }

        /// <summary>
        /// IsOffHire, OffHireTypeId and OffHireType are independent fields here, so clearing
        /// IsOffHire leaves both type values on the entity unchanged.
        /// </summary>
        public bool IsOffHire
        {
            get
            {
                if (Entity == null) return false;
                return Entity.IsOffHire;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsOffHire, value))
                {
                    Entity.IsOffHire = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsOffHire);
            }
        }

        public string OffHireTypeId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.OffHireTypeId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OffHireTypeId, value))
                {
                    Entity.OffHireTypeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OffHireTypeId);
            }
        }

        public string OffHireType
        {
            get
            {
                if (Entity == null) return null;
                return Entity.OffHireType;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OffHireType, value))
                {
                    Entity.OffHireType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OffHireType);
            }
        }

        /// <summary>
        /// The text is stored exactly as given, with no trimming or length check, so "note " over
        /// "note" counts as a change and marks the wrapper dirty.
        /// </summary>
        public string Comment
        {
            get
            {
                if (Entity == null) return null;
                return Entity.Comment;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Comment, value))
                {
                    Entity.Comment = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Comment);
            }
        }

        /// <summary>
        /// WorkOrderId and WorkOrderName are written independently, as are JobId and JobName, so
        /// setting an id leaves its matching name as it was.
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.WorkOrderId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.WorkOrderId, value))
                {
                    Entity.WorkOrderId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WorkOrderId);
            }
        }

        public string WorkOrderName
        {
            get
            {
                if (Entity == null) return null;
                return Entity.WorkOrderName;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.WorkOrderName, value))
                {
                    Entity.WorkOrderName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WorkOrderName);
            }
        }

        /// <summary>
        /// PstId, PgrId and PtrId follow the same pass-through pattern, with no cross-checks
        /// between them or against WorkOrderId.
        /// </summary>
        public string PstId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.PstId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PstId, value))
                {
                    Entity.PstId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PstId);
            }
        }

        public string PgrId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.PgrId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PgrId, value))
                {
                    Entity.PgrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PgrId);
            }
        }

        public string PtrId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.PtrId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PtrId, value))
                {
                    Entity.PtrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PtrId);
            }
        }

        public string JobId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.JobId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JobId, value))
                {
                    Entity.JobId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobId);
            }
        }

        public string DwoId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.DwoId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DwoId, value))
                {
                    Entity.DwoId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DwoId);
            }
        }

        /// <summary>
        /// DefectNumber is compared as text, so "007" and "7" count as different values and
        /// switching between them marks the wrapper dirty.
        /// </summary>
        public string DefectNumber
        {
            get
            {
                if (Entity == null) return null;
                return Entity.DefectNumber;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DefectNumber, value))
                {
                    Entity.DefectNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DefectNumber);
            }
        }

        public string EquipmentName
        {
            get
            {
                if (Entity == null) return null;
                return Entity.EquipmentName;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EquipmentName, value))
                {
                    Entity.EquipmentName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EquipmentName);
            }
        }

        public string WorkOrderHistoryId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.WorkOrderHistoryId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.WorkOrderHistoryId, value))
                {
                    Entity.WorkOrderHistoryId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WorkOrderHistoryId);
            }
        }

        public string WorkOrderStatusId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.WorkOrderStatusId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.WorkOrderStatusId, value))
                {
                    Entity.WorkOrderStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WorkOrderStatusId);
            }
        }

        /// <summary>
        /// The property keeps the entity's spelling DefectStatusID, and the name passed to
        /// RaisePropertyChanged is taken from that same member.
        /// </summary>
        public string DefectStatusID
        {
            get
            {
                if (Entity == null) return null;
                return Entity.DefectStatusID;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DefectStatusID, value))
                {
                    Entity.DefectStatusID = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DefectStatusID);
            }
        }

        /// <summary>
        /// BreakTime is kept as a string, so this setter does no time parsing or range check;
        /// whatever text arrives is compared and stored as it is.
        /// </summary>
        public string BreakTime
        {
            get
            {
                if (Entity == null) return null;
                return Entity.BreakTime;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.BreakTime, value))
                {
                    Entity.BreakTime = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BreakTime);
            }
        }

        public string ImrId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.ImrId;
            }
            set
            {
                if (Entity == null) return;
                // The Changing hook runs before the comparison and gets value by ref, so any value
                // it substitutes is the one compared and stored; with the empty hook below, the
                // value passes through unchanged.
                OnImrIdChanging(ref value);
                if (!Equals(Entity.ImrId, value))
                {
                    Entity.ImrId = value;
                    AddConditionalIsDirty();
                    // This runs only after the write and the dirty mark, so the hook sees the new
                    // Entity.ImrId and never runs when the same value is set again.
                    OnImrIdChanged();
                }
                RaisePropertyChanged(() => ImrId);
            }
        }

        public string ImrShipRefNo
        {
            get
            {
                if (Entity == null) return null;
                return Entity.ImrShipRefNo;
            }
            set
            {
                if (Entity == null) return;
                // This uses the same order as ImrId: the hook may adjust the value first, then the
                // comparison decides whether OnImrShipRefNoChanged runs.
                OnImrShipRefNoChanging(ref value);
                if (!Equals(Entity.ImrShipRefNo, value))
                {
                    Entity.ImrShipRefNo = value;
                    AddConditionalIsDirty();
                    OnImrShipRefNoChanged();
                }
                RaisePropertyChanged(() => ImrShipRefNo);
            }
        }

        public string SpbId
        {
            get
            {
                if (Entity == null) return null;
                return Entity.SpbId;
            }
            set
            {
                if (Entity == null) return;
                // If the hook rewrote value to equal the stored SpbId, the comparison would fail
                // and neither the dirty mark nor OnSpbIdChanged would run, though PropertyChanged
                // still would.
                OnSpbIdChanging(ref value);
                if (!Equals(Entity.SpbId, value))
                {
                    Entity.SpbId = value;
                    AddConditionalIsDirty();
                    OnSpbIdChanged();
                }
                RaisePropertyChanged(() => SpbId);
            }
        }

        public string JobName
        {
            get
            {
                if (Entity == null) return null;
                return Entity.JobName;
            }
            set
            {
                if (Entity == null) return;
                // JobName goes through the hook pair while JobId does not, so only JobName writes
                // can be intercepted or reacted to here.
                OnJobNameChanging(ref value);
                if (!Equals(Entity.JobName, value))
                {
                    Entity.JobName = value;
                    AddConditionalIsDirty();
                    OnJobNameChanged();
                }
                RaisePropertyChanged(() => JobName);
            }
        }

        /// <summary>
        /// This defaults isStartMarkingDirty to true for callers that wrap an existing entity.
        /// </summary>
        public VoyageActivityDelayViewModel(
            VoyageActivityDelay entity,
            INavigationContext context) : this(entity, context, true)
        { }

        /// <summary>
        /// This wraps an existing entity. isStartMarkingDirty is passed straight to the base, and
        /// the two-argument overload passes true.
        /// </summary>
        public VoyageActivityDelayViewModel(
            VoyageActivityDelay entity,
            INavigationContext context,
            bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This is called after the base constructor has finished, so by this point the entity
            // passed in has already been handed to the base.
            OnInitialised();
        }

        /// <summary>
        /// This starts a new entity with isStartMarkingDirty defaulted to true.
        /// </summary>
        public VoyageActivityDelayViewModel(
            INavigationContext context): this(context, true) { }

        /// <summary>
        /// This creates a fresh VoyageActivityDelay. The only other difference from the entity
        /// constructor is the third base argument, which is true here.
        /// </summary>
        public VoyageActivityDelayViewModel(
            INavigationContext context,
            bool isStartMarkingDirty) : base(new VoyageActivityDelay(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs here too, so a newly created entity gets the same setup as a
            // wrapped one.
            OnInitialised();
        }

        /// <summary>
        /// This constructor has no entity and does not run OnInitialised, so the link flags and
        /// duration fields keep their defaults.
        /// </summary>
        public VoyageActivityDelayViewModel()
        {

        }

        /// <summary>
        /// Both PsfDelayDuration hooks have empty bodies, so they change nothing; the Changing form
        /// takes a nullable decimal by ref, matching the shape of the other Changing hooks.
        /// </summary>
        private void OnPsfDelayDurationChanged()
        {
        }

        private void OnPsfDelayDurationChanging(ref decimal? value)
        {
        }

        /// <summary>
        /// Code added here runs only after ImrId has really changed and the wrapper has been marked
        /// dirty.
        /// </summary>
        private void OnImrIdChanged()
        {
        }

        /// <summary>
        /// Assigning to value here would change what the ImrId setter compares and stores,
        /// including turning a change into a no-op.
        /// </summary>
        private void OnImrIdChanging(ref string value)
        {
        }

        private void OnImrShipRefNoChanged()
        {
        }

        /// <summary>
        /// As with ImrId, an assignment here would replace the ImrShipRefNo value before it is
        /// compared with the entity.
        /// </summary>
        private void OnImrShipRefNoChanging(ref string value)
        {
        }

        private void OnSpbIdChanged()
        {
        }

        private void OnSpbIdChanging(ref string value)
        {
        }

        /// <summary>
        /// Code added here runs only when the stored JobName actually changes, not on every write.
        /// </summary>
        private void OnJobNameChanged()
        {
        }

        /// <summary>
        /// This hook sees each incoming JobName before comparison, including null and values equal
        /// to the stored one.
        /// </summary>
        private void OnJobNameChanging(ref string value)
        {
        }

        #region Extra Properties

        /// <summary>
        /// The setter writes only _posId, not the entity, so changing it neither edits
        /// VoyageActivityDelay nor calls AddConditionalIsDirty.
        /// </summary>
        public string PosId
        {
            get => _posId;
            // MVVM Light's Set compares with EqualityComparer<T>.Default and returns without
            // raising when the value is equal, unlike the entity-backed setters above, which
            // notify on every write.
            set => Set(() => PosId, ref _posId, value);
        }

        /// <summary>
        /// This is filled from DelayDuration only at construction. Writing it, or
        /// DelayDurationMinutes, does not change the entity or mark it dirty.
        /// </summary>
        public int DelayDurationTotalHours
        {
            get => _delayDurationTotalHours;
            set => Set(() => DelayDurationTotalHours, ref _delayDurationTotalHours, value);
        }

        /// <summary>
        /// Hours and minutes are separate fields, and setting one does not adjust the other, so
        /// writing 90 minutes here is not carried into the hours value.
        /// </summary>
        public int DelayDurationMinutes
        {
            get => _delayDurationMinutes;
            set => Set(() => DelayDurationMinutes, ref _delayDurationMinutes, value);
        }

        /// <summary>
        /// This is read fresh from DelayDuration on each get and has no backing field.
        /// </summary>
        public bool IsTimeElapsedVisible => DelayDuration.HasValue;

        /// <summary>
        /// The value is nullable so that "not yet initialised" (null) can be told apart from "no
        /// work order or defect" (false).
        /// </summary>
        public bool? IsLinkVisible
        {
            get => _islinkVisible;
            // Set compares the nullable values directly, so a move from null to false counts as a
            // change and raises PropertyChanged, while false to false raises nothing.
            set => Set(() => IsLinkVisible, ref _islinkVisible, value);
        }

        /// <summary>
        /// This is a plain bool kept apart from IsLinkVisible, so the incident link and the other
        /// link can both be visible at the same time.
        /// </summary>
        public bool IsIncidentLinkVisible
        {
            get => _isIncidentLinkVisible;
            set => Set(() => IsIncidentLinkVisible, ref _isIncidentLinkVisible, value);
        }

        /// <summary>
        /// LinkText, LinkTypeText and LinkTypeColor are set one at a time, so setting the text
        /// leaves the type label and colour as they were.
        /// </summary>
        public string LinkText
        {
            get => _linkText;
            set => Set(() => LinkText, ref _linkText, value);
        }

        public string LinkTypeText
        {
            get => _linkTypeText;
            set => Set(() => LinkTypeText, ref _linkTypeText, value);
        }

        /// <summary>
        /// This is kept apart from LinkText, so the incident link can carry its own label while the
        /// other link is also shown.
        /// </summary>
        public string IncidentLinkText
        {
            get => _incidentLinkText;
            set => Set(() => IncidentLinkText, ref _incidentLinkText, value);
        }

        /// <summary>
        /// The type is written with its full namespace, so it resolves to the Model KPI type
        /// whatever the using directives at the top bring in.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI LinkTypeColor
        {
            get => _linkTypeColor;
            set => Set(() => LinkTypeColor, ref _linkTypeColor, value);
        }
        #endregion
    }
}
