/*
 * Exposes a RiskAssessmentDetail entity's stored fields as bindable properties and adds view-only
 * state for a grid row: the hazard rows, a display risk number, expandability, a summary work
 * activity, a sum and a colour. The two constructors that take a navigation context let the base
 * constructor attach the entity, then run OnInitialised, which reads Originator, RefNumber and the
 * entity's hazard list through these properties and writes MaxRiskCount, MaxRiskFactorDescription,
 * AverageRiskCount and the view-only values back through setters. The work-activity wrapper then
 * copies many of the string fields below, so those copies reflect the values at the moment it was
 * built.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a RiskAssessmentDetail. Each property setter writes through to the entity and marks
    /// dirty only when the value differs. It raises PropertyChanged even when the value is
    /// unchanged. With a null entity, getters return the type's default and setters do nothing,
    /// without notifying.
    /// </summary>
    public partial class RiskAssessmentDetailViewModel : BaseEntityWrapper<RiskAssessmentDetail>
    {
        /// <summary>
        /// SetWorkActivity copies this identifier into WorkActivity.RraId; this setter does not
        /// touch that copy, so a later change here leaves the work activity's value as it was.
        /// </summary>
        public String RraId
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.RraId;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.RraId, value))
                    {
                        base.Entity.RraId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RraId);
                }
            }
        }

        /// <summary>
        /// Only forwarded to the entity; none of the initialisation steps read it.
        /// </summary>
        public String VesId
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.VesId;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VesId, value))
                    {
                        base.Entity.VesId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public String MlaIdSource
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.MlaIdSource;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.MlaIdSource, value))
                    {
                        base.Entity.MlaIdSource = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }

        public String SourceId
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.SourceId;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SourceId, value))
                    {
                        base.Entity.SourceId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        /// <summary>
        /// Copied into WorkActivity.RagId when the work activity is built, and not updated
        /// afterwards by this setter.
        /// </summary>
        public String RagId
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.RagId;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.RagId, value))
                    {
                        base.Entity.RagId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagId);
                }
            }
        }

        /// <summary>
        /// Copied into WorkActivity.WorkActivityId when the work activity is built.
        /// </summary>
        public String WorkActivityId
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.WorkActivityId;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WorkActivityId, value))
                    {
                        base.Entity.WorkActivityId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkActivityId);
                }
            }
        }

        /// <summary>
        /// Appended after RiskNumber and a space to form WorkActivity.RiskArea, for example "ABC \
        /// 12" and "Pump overhaul" give "ABC \ 12 Pump overhaul".
        /// </summary>
        public String WorkActivityDescription
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.WorkActivityDescription;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WorkActivityDescription, value))
                    {
                        base.Entity.WorkActivityDescription = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkActivityDescription);
                }
            }
        }

        public String SystemAreaId
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.SystemAreaId;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SystemAreaId, value))
                    {
                        base.Entity.SystemAreaId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        /// <summary>
        /// Copied into WorkActivity.SystemAreaDescription when the work activity is built.
        /// </summary>
        public String SystemAreaDescription
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.SystemAreaDescription;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SystemAreaDescription, value))
                    {
                        base.Entity.SystemAreaDescription = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }

        /// <summary>
        /// Forms the first part of RiskNumber. A null Originator concatenates as empty, giving " \
        /// 12" for RefNumber 12, and changing it later does not rebuild RiskNumber or the hazard
        /// rows' ParentId.
        /// </summary>
        public String Originator
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.Originator;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Originator, value))
                    {
                        base.Entity.Originator = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Originator);
                }
            }
        }

        /// <summary>
        /// Forms the second part of RiskNumber and is copied to WorkActivity.RefNum. With no entity
        /// the getter gives 0.
        /// </summary>
        public Int32 RefNumber
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.RefNumber;
                return default(Int32);
            }
            set
            {
                if (base.Entity != null)
                {
                    // object.Equals boxes both Int32 values and compares them by value, so
                    // assigning the current number is not an edit.
                    if (!object.Equals(base.Entity.RefNumber, value))
                    {
                        base.Entity.RefNumber = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RefNumber);
                }
            }
        }

        /// <summary>
        /// Only forwarded; the initialisation logic does not use it.
        /// </summary>
        public Int32 Interval
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.Interval;
                return default(Int32);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Interval, value))
                    {
                        base.Entity.Interval = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        public String UpdatedSite
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.UpdatedSite;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.UpdatedSite, value))
                    {
                        base.Entity.UpdatedSite = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }

        /// <summary>
        /// OnInitialised overwrites this with the description of the hazard that raised
        /// MaxRiskCount. If no active hazard exceeds the loaded count, the value from the entity
        /// stays.
        /// </summary>
        public String MaxRiskFactorDescription
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.MaxRiskFactorDescription;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.MaxRiskFactorDescription, value))
                    {
                        base.Entity.MaxRiskFactorDescription = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxRiskFactorDescription);
                }
            }
        }

        /// <summary>
        /// OnInitialised compares hazard counts against the value already in the entity, not
        /// against 0, so a loaded count of 5 is kept and a hazard with count 4 does not replace it.
        /// The result feeds GetRiskColor, where values outside 1 to 6 map to Good.
        /// </summary>
        public Int32 MaxRiskCount
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.MaxRiskCount;
                return default(Int32);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.MaxRiskCount, value))
                    {
                        base.Entity.MaxRiskCount = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxRiskCount);
                }
            }
        }

        /// <summary>
        /// Unlike AverageRiskCount, this description is not recomputed from the hazards during
        /// initialisation; it keeps the entity's value.
        /// </summary>
        public String AverageRiskFactorDescription
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.AverageRiskFactorDescription;
                return default(String);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.AverageRiskFactorDescription, value))
                    {
                        base.Entity.AverageRiskFactorDescription = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageRiskFactorDescription);
                }
            }
        }

        /// <summary>
        /// The setter only flags the entity and marks it dirty; it does not remove this row or its
        /// hazards from any collection here.
        /// </summary>
        public Boolean IsDeleted
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.IsDeleted;
                return default(Boolean);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.IsDeleted, value))
                    {
                        base.Entity.IsDeleted = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Only forwarded to the entity; initialisation does not read it.
        /// </summary>
        public Boolean IsDefaultRA
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.IsDefaultRA;
                return default(Boolean);
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.IsDefaultRA, value))
                    {
                        base.Entity.IsDefaultRA = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefaultRA);
                }
            }
        }

        /// <summary>
        /// isStartMarkingDirty defaults to true.
        /// </summary>
        public RiskAssessmentDetailViewModel(RiskAssessmentDetail entity, INavigationContext context)
            : this(entity, context, true)
        {


        }
        /// <summary>
        /// For an existing entity, false is passed as the third base argument. The new-entity
        /// constructor below passes true.
        /// </summary>
        public RiskAssessmentDetailViewModel(RiskAssessmentDetail entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised reads Entity.HazardList and Entity properties directly, so it must run
            // after the base constructor has attached a non-null entity.
            OnInitialised();
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true, which then runs OnInitialised through
        /// the constructor below.
        /// </summary>
        public RiskAssessmentDetailViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// The freshly created entity still goes through OnInitialised, so RiskNumber is built from
        /// its starting Originator and RefNumber, for example " \ 0" when both are unset.
        /// </summary>
        public RiskAssessmentDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new RiskAssessmentDetail(), context, true, isStartMarkingDirty, true)
        {
            // Same initialisation as for an existing entity; whether hazards and a work activity
            // appear depends only on the new entity's HazardList being non-null.
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised, so HazardList, RiskNumber, WorkActivity and
        /// RiskColor keep their defaults.
        /// </summary>
        public RiskAssessmentDetailViewModel()
        {

        }
        /// <summary>
        /// Held only in the view model. OnInitialised replaces it with a new collection, and the
        /// same wrapper instances are shared with WorkActivity.Hazards and split into its active
        /// and inactive lists, so assigning a new list here does not update the work activity.
        /// </summary>
        public SpecialisedObservableCollection<HazardDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set { Set(() => HazardList, ref _hazardList, value); }
        }
        /// <summary>
        /// Used as ParentId for each hazard row and as the prefix of WorkActivity.RiskArea. Those
        /// copies are made once, so setting a new value later does not propagate to them.
        /// </summary>
        public String RiskNumber
        {
            get { return _riskNumber; }
            set { Set(() => RiskNumber, ref _riskNumber, value); }
        }
        /// <summary>
        /// Becomes true whenever the entity's HazardList is non-null, even when that list is empty;
        /// otherwise it keeps its default of false.
        /// </summary>
        public Boolean IsExpandable
        {
            get { return isExpandable; }
            set { Set(() => IsExpandable, ref isExpandable, value); }
        }
        /// <summary>
        /// Stays null unless the entity had a non-null HazardList when OnInitialised ran, so
        /// bindings must allow a missing work activity.
        /// </summary>
        public HazardDetailViewModel WorkActivity
        {
            get { return workActivity; }
            set { Set(() => WorkActivity, ref workActivity, value); }
        }
        /// <summary>
        /// Not stored on the entity. OnInitialised adds each hazard's RiskCount with +=, so the
        /// total relies on the field starting at 0 in a new instance; calling the initialisation
        /// twice would double it.
        /// </summary>
        public Double Sum
        {
            get { return _sum; }
            set { Set(() => Sum, ref _sum, value); }
        }
        /// <summary>
        /// SetWorkActivity copies RiskColor into WorkActivity.ParentRiskColor before the final
        /// recompute in OnInitialised, so when no active hazard raised the maximum, the work
        /// activity can hold the earlier value while this property gets GetRiskColor(MaxRiskCount).
        /// </summary>
        public KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }
    }
}
