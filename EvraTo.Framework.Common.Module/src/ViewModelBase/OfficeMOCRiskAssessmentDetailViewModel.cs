/*
 * Wraps one stored risk assessment as a bindable view model and derives display data from its
 * hazards. Each entity-backed property reads from and writes to Entity. The constructor runs
 * OnInitialised once, and OnInitialised does the following in order: it builds RiskNumber, wraps
 * every hazard in its own view model, and computes the sum, the maximum and the average of the
 * risk counts. It then builds the WorkActivity summary row and finally calls SetStartMarkDirty.
 * The collections and child view models made here are owned by this object, and Cleanup releases
 * them in a fixed order.
 */
using System.Linq;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using System;
using OfficeMOCRiskAssessmentDetail = EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCRiskAssessmentDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeMOCRiskAssessmentDetailViewModel : BaseEntityWrapper<OfficeMOCRiskAssessmentDetail>
    {
        /// <summary>
        /// Every entity-backed property follows this pattern. Without an entity, the getter returns
        /// null, 0 or false and the setter does nothing, raising no notification. With an entity,
        /// the value is written and AddConditionalIsDirty called only when it differs, but the
        /// change notification is raised on every set, including an unchanged one.
        /// </summary>
        public string MrkId
        {
            get
            {
                return Entity == null ? null : Entity.MrkId;
            }
            set
            {
                if (Entity != null)
                {
                    // The static Equals(object, object) lets either side be null without throwing,
                    // so two nulls compare equal and mark nothing dirty.
                    if (!Equals(Entity.MrkId, value))
                    {
                        Entity.MrkId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MrkId);
                }
            }
        }

        public string ModId
        {
            get
            {
                return Entity == null ? null : Entity.ModId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string RavId
        {
            get
            {
                return Entity == null ? null : Entity.RavId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RavId, value))
                    {
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RavId);
                }
            }
        }

        public string RagId
        {
            get
            {
                return Entity == null ? null : Entity.RagId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RagId, value))
                    {
                        Entity.RagId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RagId);
                }
            }
        }

        public string WorkActivityId
        {
            get
            {
                return Entity == null ? null : Entity.WorkActivityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkActivityId, value))
                    {
                        Entity.WorkActivityId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WorkActivityId);
                }
            }
        }

        public string WorkActivityDescription
        {
            get
            {
                return Entity == null ? null : Entity.WorkActivityDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkActivityDescription, value))
                    {
                        Entity.WorkActivityDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WorkActivityDescription);
                }
            }
        }

        public string SystemAreaId
        {
            get
            {
                return Entity == null ? null : Entity.SystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaDescription
        {
            get
            {
                return Entity == null ? null : Entity.SystemAreaDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaDescription, value))
                    {
                        Entity.SystemAreaDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }

        public string Originator
        {
            get
            {
                return Entity == null ? null : Entity.Originator;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Originator);
                }
            }
        }
        /// <summary>
        /// Value types compare through their own Equals, which needs no null check because an int
        /// cannot be null. RiskNumber is built from RefNumber only once, in OnInitialised, so
        /// setting RefNumber later does not rebuild it.
        /// </summary>
        public int RefNumber
        {
            get
            {
                return Entity == null ? 0 : Entity.RefNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.RefNumber.Equals(value))
                    {
                        Entity.RefNumber = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RefNumber);
                }
            }
        }
        public int Interval
        {
            get
            {
                return Entity == null ? 0 : Entity.Interval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.Interval.Equals(value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Interval);
                }
            }
        }
        /// <summary>
        /// Nullable Equals treats two nulls as equal, so clearing an already empty date marks
        /// nothing dirty; without an entity the getter returns an empty DateTime?.
        /// </summary>
        public DateTime? LastAssessment
        {
            get
            {
                return Entity == null ? new DateTime?() : Entity.LastAssessment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.LastAssessment.Equals(value))
                    {
                        Entity.LastAssessment = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LastAssessment);
                }
            }
        }
        public DateTime? NextAssessment
        {
            get
            {
                return Entity == null ? new DateTime?() : Entity.NextAssessment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.NextAssessment.Equals(value))
                    {
                        Entity.NextAssessment = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => NextAssessment);
                }
            }
        }
        public bool IsActive
        {
            get
            {
                return Entity == null ? false : Entity.IsActive;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsActive.Equals(value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsActive);
                }
            }
        }
        public string MaxRiskFactorDescription
        {
            get
            {
                return Entity == null ? null : Entity.MaxRiskFactorDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxRiskFactorDescription, value))
                    {
                        Entity.MaxRiskFactorDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MaxRiskFactorDescription);
                }
            }
        }
        /// <summary>
        /// OnInitialised starts from this stored value and only ever raises it, so a hazard
        /// replaces it only when its RiskCount is strictly greater and the hazard is active.
        /// </summary>
        public int MaxRiskCount
        {
            get
            {
                return Entity == null ? 0 : Entity.MaxRiskCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.MaxRiskCount.Equals(value))
                    {
                        Entity.MaxRiskCount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MaxRiskCount);
                }
            }
        }
        public string AverageRiskFactorDescription
        {
            get
            {
                return Entity == null ? null : Entity.AverageRiskFactorDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AverageRiskFactorDescription, value))
                    {
                        Entity.AverageRiskFactorDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AverageRiskFactorDescription);
                }
            }
        }
         

        /// <summary>
        /// Computed once in OnInitialised over all hazards, then copied by SetWorkActivity as a
        /// shortened string into WorkActivity.AvgCount; setting it later does not refresh that
        /// copy.
        /// </summary>
        public double AverageRiskCount
        {
            get
            {
                return Entity == null ? 0 : Entity.AverageRiskCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.AverageRiskCount.Equals(value))
                    {
                        Entity.AverageRiskCount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AverageRiskCount);
                }
            }
        }
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsDeleted.Equals(value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string StatusId
        {
            get
            {
                return Entity == null ? null : Entity.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StatusId);
                }
            }
        }
         
        public string EtdId
        {
            get
            {
                return Entity == null ? null : Entity.EtdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EtdId, value))
                    {
                        Entity.EtdId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EtdId);
                }
            }
        }

        /// <summary>
        /// Backing fields for the view-only properties further down; these values are not stored on
        /// the entity, and their setters neither compare nor mark dirty.
        /// </summary>
        private KPI _riskColor;
        private string _riskNumber;
        private SpecialisedObservableCollection<OfficeMOCHazardDetailViewModel> _hazardList;
        private OfficeMOCHazardDetailViewModel workActivity;
        private string _parentId;
        private OfficeMOCHazardDetailViewModel _selectedHazard;
        private int _hzNum;
        /// <summary>
        /// Running total of RiskCount over every hazard, active or inactive, built up during
        /// OnInitialised.
        /// </summary>
        private double _sum;
        private bool isExpandable;

        /// <summary>
        /// The entity must not be null: OnInitialised reads Entity.HazardList directly, unlike the
        /// guarded property getters, and would throw on a null entity.
        /// </summary>
        public OfficeMOCRiskAssessmentDetailViewModel(OfficeMOCRiskAssessmentDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {

            // Concatenation turns a null Originator into an empty string, so Originator "AB" with
            // RefNumber 12 gives "AB \ 12", and a null Originator gives " \ 12".
            RiskNumber = Originator + " \\ " + RefNumber;
            // The collection is created even when the entity has no hazards, so HazardList stays
            // non-null from construction until Cleanup.
            HazardList = new SpecialisedObservableCollection<OfficeMOCHazardDetailViewModel>();
            if (Entity.HazardList != null)
            {
                // Becomes true whenever the entity's list exists, even if it is empty; with a null
                // list it keeps its default of false.
                IsExpandable = true;
                foreach (var hz in Entity.HazardList)
                {
                    // Inactive hazards still count towards Sum and the average, but only active
                    // ones can set the maximum. Example: active 2, inactive 5 and active 4 with a
                    // stored MaxRiskCount of 0 give Sum 11, average 11/3, and MaxRiskCount 4 with
                    // its description.
                    Sum = Sum + hz.RiskCount;
                    if (MaxRiskCount < hz.RiskCount && hz.HazardActive)
                    {
                        MaxRiskCount = hz.RiskCount;
                        MaxRiskFactorDescription = hz.RiskFactorDescription;
                        RiskColor = GetRiskColor(MaxRiskCount);
                    }

                    // Each hazard gets its own view model sharing this NavigationContext, and
                    // RiskNumber is stored as its ParentId.
                    var vm = new OfficeMOCHazardDetailViewModel(hz, NavigationContext, false);
                    vm.ParentId = RiskNumber;
                    HazardList.Add(vm);
                }
                // An empty but non-null list gives an average of zero.
                AverageRiskCount = Entity.HazardList.Count == 0 ? 0 : Sum / Entity.HazardList.Count;
                // SetWorkActivity reads MaxRiskFactorDescription, RiskColor and AverageRiskCount,
                // so it must run after the loop and the average; it runs only when the entity has
                // a hazard list.
                SetWorkActivity();
            }

            // Recomputed from the final MaxRiskCount so the colour is also set when the list is
            // null or no hazard raised the maximum. WorkActivity keeps the colour it copied
            // earlier, inside SetWorkActivity.
            RiskColor = GetRiskColor(MaxRiskCount);
            // Comes last, after every setter used during initialisation has already called
            // AddConditionalIsDirty.
            SetStartMarkDirty();
        }
        /// <summary>
        /// Maps a risk count to a colour: 1 or 2 give Low, 3 or 4 give MediumLow, and 5 or 6 give
        /// High. Any other count, including 0, negatives and values above 6, falls to Low.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Low;

                case 3:
                case 4:
                    return KPI.MediumLow;

                case 5:
                case 6:
                    return KPI.High;


                default:
                    return KPI.Low;


            }

        }



        /// <summary>
        /// Builds a fresh hazard view model that summarises the whole assessment rather than one
        /// hazard. It copies the derived values, splits the hazard view models into active and
        /// inactive lists and numbers them, and copies the identifiers.
        /// </summary>
        private void SetWorkActivity()
        {
            WorkActivity = new OfficeMOCHazardDetailViewModel(NavigationContext, false);
            if (HazardList != null)
            {
                // For example, RiskNumber "AB \ 12" and description "Pump check" give "AB \ 12
                // Pump check".
                WorkActivity.RiskArea = RiskNumber + " " + WorkActivityDescription;
                WorkActivity.ParentriskFactorDescription = MaxRiskFactorDescription;
                WorkActivity.ParentRiskColor = RiskColor;
                WorkActivity.NextAssessment = NextAssessment;
                WorkActivity.SystemAreaDescription = SystemAreaDescription;
                if (HazardList != null && HazardList.Any())
                {
                    // Hazards is the same collection instance as HazardList, and the active and
                    // inactive lists hold the same item view models, so a change to an item shows
                    // in all three.
                    workActivity.Hazards = HazardList;
                    WorkActivity.ActiveHazards = new SpecialisedObservableCollection<OfficeMOCHazardDetailViewModel>();
                    WorkActivity.DeActiveHazards = new SpecialisedObservableCollection<OfficeMOCHazardDetailViewModel>();
                    // Active and inactive hazards are numbered separately from 1 in list order, so
                    // active, inactive, active get HazardNumber 1, 1 and 2.
                    int i = 0;
                    int j = 0;
                    foreach (var item in HazardList)
                    {
                        if (item.HazardActive)
                        {
                            i = i + 1;
                            item.HazardNumber = i;
                            workActivity.ActiveHazards.Add(item);
                        }
                        else if (!item.HazardActive)
                        {
                            j = j + 1;
                            item.HazardNumber = j;
                            workActivity.DeActiveHazards.Add(item);
                        }


                    }                   




                }
                // Strings longer than four characters are cut to their first three, so an average
                // of 7/3 becomes "2.3". A value such as "12.5" is exactly four characters and
                // stays whole.
                WorkActivity.AvgCount = AverageRiskCount.ToString();
                if (WorkActivity.AvgCount.Length > 4)
                {
                    WorkActivity.AvgCount = WorkActivity.AvgCount.Substring(0, 3);
                }
                // Both RAGId and RagId receive the same value, once read straight from the entity
                // and once through the property.
                WorkActivity.RAGId = Entity.RagId;
                WorkActivity.RagId = RagId;
                WorkActivity.RefNum = RefNumber;
                WorkActivity.WorkActivityDescription = WorkActivityDescription;
                WorkActivity.WorkActivityId = WorkActivityId;
                WorkActivity.SystemAreaId = SystemAreaId;
                WorkActivity.MRkId = MrkId;
            }
            // Runs on the new WorkActivity whether or not the block above ran.
            WorkActivity.SetStartMarkDirty();
        }
      
        /// <summary>
        /// Releases the child view models and the hazard collection before base.Cleanup, and nulls
        /// each reference so that a repeated call skips those blocks.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedHazard != null)
            {
                SelectedHazard.Cleanup();
                SelectedHazard = null;
            }
            if (WorkActivity != null)
            {
                WorkActivity.Cleanup();
                WorkActivity = null;
            }
            if (HazardList != null)
            {
                // The list is reset first, then cleaned up, then dropped; the order of these three
                // calls is kept as shown.
                HazardList.Reset();
                HazardList.Cleanup();
                HazardList = null;

            }

            base.Cleanup();
        }

        public KPI RiskColor
        {
            get { return _riskColor; }
            set
            {
                _riskColor = value;
                RaisePropertyChanged(() => RiskColor);
            }
        }

        /// <summary>
        /// Also copied into each hazard's ParentId and into WorkActivity.RiskArea during
        /// initialisation; assigning a new value here updates neither copy.
        /// </summary>
        public string RiskNumber
        {
            get { return _riskNumber; }
            set
            {
                _riskNumber = value;
                RaisePropertyChanged(() => RiskNumber);
            }
        }

        public SpecialisedObservableCollection<OfficeMOCHazardDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set
            {
                _hazardList = value;
                RaisePropertyChanged(() => HazardList);
            }
        }

        public OfficeMOCHazardDetailViewModel SelectedHazard
        {
            get { return _selectedHazard; }
            set
            {
                _selectedHazard = value;
                RaisePropertyChanged(() => SelectedHazard);
            }
        }

        /// <summary>
        /// Public and settable, but OnInitialised adds to the current value rather than starting
        /// from zero.
        /// </summary>
        public double Sum
        {
            get { return _sum; }
            set
            {
                _sum = value;
                RaisePropertyChanged(() => Sum);
            }
        }

        /// <summary>
        /// Backed by workActivity, which SetWorkActivity also writes through directly; it holds the
        /// summary row, not one of the hazards.
        /// </summary>
        public OfficeMOCHazardDetailViewModel WorkActivity
        {
            get { return workActivity; }
            set
            {
                workActivity = value;
                RaisePropertyChanged(() => WorkActivity);
            }
        }

        public bool IsExpandable
        {
            get { return isExpandable; }
            set
            {
                isExpandable = value;
                RaisePropertyChanged(() => IsExpandable);
            }
        }
    }
}
