/*
 * Wraps a VesselInspectionSummaries entity for binding. The vessel details and the inspection,
 * finding and action counts are read from and written to Entity. Each of their setters uses the
 * same null guard, change check, dirty mark and notification. Alongside these sits view-model-only
 * state that never reaches the entity: LandingPageDetails holders, a set of selection flags,
 * VesselMasterName and ChiefEnggName. None of that state touches dirty tracking. VesselPosition
 * derives a KPI from IsNextPositionAvailable on each read. Construction either takes a supplied
 * entity or creates a new one, then runs OnInitialised.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselInspectionSummariesViewModel : BaseEntityWrapper<VesselInspectionSummaries>
    {

        #region Fields and Properties
        /// <summary>
        /// Plain auto-property: replacing it raises no PropertyChanged, unlike the Set-based
        /// properties below.
        /// </summary>
        public LandingPageDetails InspectionsOverdueCount { get; set; }
        /// <summary>
        /// Computed on every read: a true IsNextPositionAvailable gives MultiViewEFlightVessel,
        /// while false or no entity gives AvemFocusVessel. It has no change notification of its
        /// own.
        /// </summary>
        public KPI VesselPosition => IsNextPositionAvailable ? KPI.MultiViewEFlightVessel : KPI.AvemFocusVessel;
        /// <summary>
        /// Like InspectionsOverdueCount, this is held only on the view model and is not written
        /// into Entity.
        /// </summary>
        public LandingPageDetails AllOutStandingCount { get; set; }
        public LandingPageDetails AllOverDueCount { get; set; }

        #region Extra properties
        /// <summary>
        /// Selection flags live in view-model fields, not on Entity. Set stores the value and
        /// notifies, but nothing here calls AddConditionalIsDirty, so toggling a flag never marks
        /// the summary dirty.
        /// </summary>
        public bool IsTotalSelected
        {
            get => _isTotalSelected;
            set => Set(() => IsTotalSelected, ref _isTotalSelected, value);
        }
        /// <summary>
        /// Each flag is independent in this code: setting IsDueSelected to true leaves
        /// IsTotalSelected and the other flags as they were.
        /// </summary>
        public bool IsDueSelected
        {
            get => _isDueSelected;
            set => Set(() => IsDueSelected, ref _isDueSelected, value);
        }
        public bool IsOverDueSelected
        {
            get => _isOverDueSelected;
            set => Set(() => IsOverDueSelected, ref _isOverDueSelected, value);
        }
        public bool IsOutStandingSelected
        {
            get => _isOutStandingSelected;
            set => Set(() => IsOutStandingSelected, ref _isOutStandingSelected, value);
        }
        public bool IsOverDueWithFindingSelected
        {
            get => _isOverDueWithFindingSelected;
            set => Set(() => IsOverDueWithFindingSelected, ref _isOverDueWithFindingSelected, value);
        }
        public bool IsTotalFindingSelected
        {
            get => _isTotalFindingSelected;
            set => Set(() => IsTotalFindingSelected, ref _isTotalFindingSelected, value);
        }
        public bool IsOutstandingFindingSelected
        {
            get => _isOutstandingFindingSelected;
            set => Set(() => IsOutstandingFindingSelected, ref _isOutstandingFindingSelected, value);
        }
        public bool IsOverDueFindingSelected
        {
            get => _isOverDueFindingSelected;
            set => Set(() => IsOverDueFindingSelected, ref _isOverDueFindingSelected, value);
        }
        public bool IsTotalActionSelected
        {
            get => _istotalActionSelected;
            set => Set(() => IsTotalActionSelected, ref _istotalActionSelected, value);
        }
        public bool IsNewActionSelected
        {
            get => _isNewActionSelected;
            set => Set(() => IsNewActionSelected, ref _isNewActionSelected, value);
        }

        #endregion
        #endregion
        #region Native Methods
        #region Second Fleet
        /// <summary>
        /// Separate from the entity's ShipMaster: writing one never updates the other.
        /// </summary>
        public string VesselMasterName
        {
            get => _vesselMasterName;
            set => Set(() => VesselMasterName, ref _vesselMasterName, value);
        }
        /// <summary>
        /// Held beside VesselMasterName as view-model state; setting it leaves Entity and the dirty
        /// state untouched.
        /// </summary>
        public string ChiefEnggName
        {
            get => _chiefEnggName;
            set => Set(() => ChiefEnggName, ref _chiefEnggName, value);
        }

        #endregion
        #endregion
        #region Extra Methods

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing summary with dirty tracking started, by forwarding true for
        /// isStartMarkingDirty.
        /// </summary>
        public VesselInspectionSummariesViewModel(VesselInspectionSummaries entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// A supplied entity goes to the base with false as the third argument, while the
        /// context-only path sends true with a new entity. Both paths then run OnInitialised.
        /// </summary>
        public VesselInspectionSummariesViewModel(VesselInspectionSummaries entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public VesselInspectionSummariesViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// A new VesselInspectionSummaries is created here, so Entity is set and every entity
        /// setter below takes effect.
        /// </summary>
        public VesselInspectionSummariesViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselInspectionSummaries(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so anything it prepares is absent on instances made this way.
        /// </summary>
        public VesselInspectionSummariesViewModel()
        {
        }

        #region OnInitialised
        #endregion

        #region Entity wrapper

        #region VesselId

        /// <summary>
        /// Sets and gets the Vessel Id
        /// </summary>
        public string VesselId
        {
            get
            {
                // Returns null when no entity is wrapped.
                return this.Entity?.VesselId;
            }
            set
            {
                // Without an entity the value is discarded and no notification is raised, so a
                // later read still returns null.
                if (this.Entity != null)
                {
                    // object.Equals handles nulls on both sides. Going from null to "V1" writes
                    // the value and marks dirty; going from "V1" to "V1" does neither.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment that reaches an entity, whether or not the value
                    // changed.
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        #endregion


        #region VesselName

        /// <summary>
        /// Sets and gets the Vessel name
        /// </summary>
        public string VesselName
        {
            get
            {
                return this.Entity?.VesselName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        #endregion

        #region VesselType

        /// <summary>
        /// Sets and gets the Vessel type
        /// </summary>
        public string VesselType
        {
            get
            {
                return this.Entity?.VesselType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselType, value))
                    {
                        this.Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselType);
                }
            }
        }

        #endregion
        #region VesselBuilt

        #endregion

        #region VesselAge

        /// <summary>
        /// Sets and gets the Vessel age
        /// </summary>
        public string VesselAge
        {
            get
            {
                // VesselAge is a string, so the setter's check compares text: "12" and "12.0"
                // count as different and would mark dirty.
                return this.Entity?.VesselAge;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselAge, value))
                    {
                        this.Entity.VesselAge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselAge);
                }
            }
        }

        #endregion

        #region RiskProfile

        /// <summary>
        /// Sets and gets the Risk profile
        /// </summary>
        public int RiskProfile
        {
            get
            {
                // Entity?.RiskProfile yields a nullable int, and ?? 0 maps the no-entity case to
                // 0, so a missing entity and a real zero read the same.
                return this.Entity?.RiskProfile ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both sides are boxed ints, so this compares values: 3 to 3 is no change,
                    // while 3 to 4 writes the value and marks dirty.
                    if (!object.Equals(this.Entity.RiskProfile, value))
                    {
                        this.Entity.RiskProfile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RiskProfile);
                }
            }
        }

        #endregion

        #region TotalInspections

        /// <summary>
        /// Sets and gets the Total inspections
        /// </summary>
        public int TotalInspections
        {
            get
            {
                return this.Entity?.TotalInspections ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Setting 0 on an entity that already holds 0 marks nothing dirty, but the
                    // notification below still fires.
                    if (!object.Equals(this.Entity.TotalInspections, value))
                    {
                        this.Entity.TotalInspections = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalInspections);
                }
            }
        }

        #endregion

        #region InspectionsDue

        /// <summary>
        /// Sets and gets the Inspections due
        /// </summary>
        public int InspectionsDue
        {
            get
            {
                return this.Entity?.InspectionsDue ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Written straight through to Entity; IsDueSelected is not touched when this
                    // count changes.
                    if (!object.Equals(this.Entity.InspectionsDue, value))
                    {
                        this.Entity.InspectionsDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspectionsDue);
                }
            }
        }

        #endregion

        #region InspectionsOverdue

        /// <summary>
        /// Sets and gets the Inspections overdue
        /// </summary>
        public int InspectionsOverdue
        {
            get
            {
                return this.Entity?.InspectionsOverdue ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionsOverdue, value))
                    {
                        // No relation to the other counts is enforced here, and any int is
                        // accepted: InspectionsOverdue may exceed TotalInspections.
                        this.Entity.InspectionsOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspectionsOverdue);
                }
            }
        }

        #endregion

        #region InspectionsWithFindingsOutstanding

        /// <summary>
        /// Sets and gets the Inspections with findings outstanding
        /// </summary>
        public int InspectionsWithFindingsOutstanding
        {
            get
            {
                // Read through the entity on each access; nothing is cached on the view model.
                return this.Entity?.InspectionsWithFindingsOutstanding ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionsWithFindingsOutstanding, value))
                    {
                        this.Entity.InspectionsWithFindingsOutstanding = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspectionsWithFindingsOutstanding);
                }
            }
        }
        #endregion

        #region InspectionsWithFindingsOverdue

        /// <summary>
        /// Sets and gets the Inspections with findings overdue
        /// </summary>
        public int InspectionsWithFindingsOverdue
        {
            get
            {
                return this.Entity?.InspectionsWithFindingsOverdue ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionsWithFindingsOverdue, value))
                    {
                        this.Entity.InspectionsWithFindingsOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspectionsWithFindingsOverdue);
                }
            }
        }
        #endregion

        #region TotalFindings

        /// <summary>
        /// Sets and gets the Total findings
        /// </summary>
        public int TotalFindings
        {
            get
            {
                return this.Entity?.TotalFindings ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalFindings, value))
                    {
                        // The value is stored on Entity before AddConditionalIsDirty runs, so
                        // anything it inspects already holds the new value.
                        this.Entity.TotalFindings = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalFindings);
                }
            }
        }

        #endregion

        #region FindingsOutstanding

        /// <summary>
        /// Sets and gets the Findings outstanding
        /// </summary>
        public int FindingsOutstanding
        {
            get
            {
                return this.Entity?.FindingsOutstanding ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingsOutstanding, value))
                    {
                        this.Entity.FindingsOutstanding = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FindingsOutstanding);
                }
            }
        }

        #endregion

        #region FindingsOverdue

        /// <summary>
        /// Sets and gets the Findings overdue
        /// </summary>
        public int FindingsOverdue
        {
            get
            {
                return this.Entity?.FindingsOverdue ?? 0;
            }
            set
            {
                // While Entity is null, setting FindingsOverdue is ignored and the getter keeps
                // returning 0.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingsOverdue, value))
                    {
                        this.Entity.FindingsOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FindingsOverdue);
                }
            }
        }

        #endregion

        #region TotalActions

        /// <summary>
        /// Sets and gets the Total actions
        /// </summary>
        public int TotalActions
        {
            get
            {
                // Falls back to 0 when no entity is wrapped, like the other counts.
                return this.Entity?.TotalActions ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalActions, value))
                    {
                        this.Entity.TotalActions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalActions);
                }
            }
        }

        #endregion

        #region ShipMaster

        /// <summary>
        /// Sets and gets the Ship master
        /// </summary>
        public string ShipMaster
        {
            get
            {
                // Null when no entity is wrapped. This is separate from VesselMasterName, which is
                // never read from Entity.
                return this.Entity?.ShipMaster;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShipMaster, value))
                    {
                        this.Entity.ShipMaster = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipMaster);
                }
            }
        }

        #endregion

        #region IsNextPositionAvailable

        /// <summary>
        /// Sets and gets the IsNextPositionAvailable
        /// </summary>
        public bool IsNextPositionAvailable
        {
            get
            {
                // Falls back to false with no entity, which makes VesselPosition report
                // AvemFocusVessel.
                return this.Entity?.IsNextPositionAvailable ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed bools compare by value, so only a real flip from false to true, or
                    // back, marks dirty.
                    if (!object.Equals(this.Entity.IsNextPositionAvailable, value))
                    {
                        this.Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }
                    // Only this property is announced here. VesselPosition, which reads it, gets
                    // no notification from this setter.
                    RaisePropertyChanged(() => this.IsNextPositionAvailable);
                }
            }
        }

        #endregion
        #endregion
        #endregion
    }

}
