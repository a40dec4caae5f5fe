/*
 * Wraps a risk-assessment detail entity for binding. Each entity field is passed through a
 * change-tracked property, and display values are derived from the entity's hazards. The
 * constructor supplies a new entity, then runs OnCreated and OnInitialised in that order.
 * OnInitialised formats RiskNumber, wraps every hazard in a child view model, works out the
 * maximum and average risk and the color, and then calls SetWorkActivity. SetWorkActivity copies
 * these values into a separate summary view model and splits the hazards into active and inactive
 * lists. Cleanup releases the selected hazard, the summary and the hazard list before handing over
 * to the base class.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.MOCLibrary;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChangeLibrary
{
    public partial class MOCLibraryRiskAssessmentDetailViewModel : BaseEntityWrapper<MOCLibraryRiskAssessmentDetail>
    {
        /// <summary>
        /// Color band for the highest active hazard risk, set through GetRiskColor during
        /// OnInitialised.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _riskColor;
        private string _riskNumber;
        /// <summary>
        /// Stays null until OnInitialised assigns a new collection, and Cleanup sets it back to
        /// null.
        /// </summary>
        private SpecialisedObservableCollection<MOCLibraryHazardDetailResponseViewModel> _hazardList = default;
        /// <summary>
        /// Summary view model rebuilt by SetWorkActivity, which also writes to it through this
        /// field directly.
        /// </summary>
        private MOCLibraryHazardDetailResponseViewModel workActivity;
        private string _parentId;
        private MOCLibraryHazardDetailResponseViewModel _selectedHazard;
        private int _hzNum = 0;
        /// <summary>
        /// Running total of all hazard risk counts. OnInitialised adds to it without resetting it
        /// first, so the average depends on it starting at 0.
        /// </summary>
        private double _sum;
        private bool isExpandable;

        #region Properties

        /// <summary>
        /// Every entity-backed property follows this pattern. The getter returns the type's default
        /// (null, 0 or false) when there is no Entity, and the setter then ignores the value.
        /// Otherwise the Changing hook may replace the value through ref. The entity write,
        /// AddConditionalIsDirty and the Changed hook happen only when the value differs, but
        /// PropertyChanged is raised even when it does not.
        /// </summary>
        public string MrkId
        {
            get { return Entity != null ? Entity.MrkId : default; }
            set
            {
                if (Entity != null)
                {
                    OnMrkIdChanging(ref value);

                    if (!object.Equals(Entity.MrkId, value))
                    {
                        Entity.MrkId = value;
                        AddConditionalIsDirty();
                        OnMrkIdChanged();
                    }
                    RaisePropertyChanged(() => MrkId);
                }
            }
        }

        public string ModId
        {
            get { return Entity != null ? Entity.ModId : default; }
            set
            {
                if (Entity != null)
                {
                    OnModIdChanging(ref value);

                    if (!object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                        OnModIdChanged();
                    }
                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string RavId
        {
            get { return Entity != null ? Entity.RavId : default; }
            set
            {
                if (Entity != null)
                {
                    OnRavIdChanging(ref value);

                    if (!object.Equals(Entity.RavId, value))
                    {
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                        OnRavIdChanged();
                    }
                    RaisePropertyChanged(() => RavId);
                }
            }
        }

        public string RagId
        {
            get { return Entity != null ? Entity.RagId : default; }
            set
            {
                if (Entity != null)
                {
                    OnRagIdChanging(ref value);

                    if (!object.Equals(Entity.RagId, value))
                    {
                        Entity.RagId = value;
                        AddConditionalIsDirty();
                        OnRagIdChanged();
                    }
                    RaisePropertyChanged(() => RagId);
                }
            }
        }

        public string WorkActivityId
        {
            get { return Entity != null ? Entity.WorkActivityId : default; }
            set
            {
                if (Entity != null)
                {
                    OnWorkActivityIdChanging(ref value);

                    if (!object.Equals(Entity.WorkActivityId, value))
                    {
                        Entity.WorkActivityId = value;
                        AddConditionalIsDirty();
                        OnWorkActivityIdChanged();
                    }
                    RaisePropertyChanged(() => WorkActivityId);
                }
            }
        }

        public string WorkActivityDescription
        {
            get { return Entity != null ? Entity.WorkActivityDescription : default; }
            set
            {
                if (Entity != null)
                {
                    OnWorkActivityDescriptionChanging(ref value);

                    if (!object.Equals(Entity.WorkActivityDescription, value))
                    {
                        Entity.WorkActivityDescription = value;
                        AddConditionalIsDirty();
                        OnWorkActivityDescriptionChanged();
                    }
                    RaisePropertyChanged(() => WorkActivityDescription);
                }
            }
        }

        public string SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : default; }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaIdChanging(ref value);

                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                        OnSystemAreaIdChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaDescription
        {
            get { return Entity != null ? Entity.SystemAreaDescription : default; }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaDescriptionChanging(ref value);

                    if (!object.Equals(Entity.SystemAreaDescription, value))
                    {
                        Entity.SystemAreaDescription = value;
                        AddConditionalIsDirty();
                        OnSystemAreaDescriptionChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }

        public string Originator
        {
            get { return Entity != null ? Entity.Originator : default; }
            set
            {
                if (Entity != null)
                {
                    OnOriginatorChanging(ref value);

                    if (!object.Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        AddConditionalIsDirty();
                        OnOriginatorChanged();
                    }
                    RaisePropertyChanged(() => Originator);
                }
            }
        }

        /// <summary>
        /// For value-typed fields such as this int, object.Equals boxes both sides and compares
        /// their values. Assigning the same number therefore leaves the entity untouched and skips
        /// AddConditionalIsDirty.
        /// </summary>
        public int RefNumber
        {
            get { return Entity != null ? Entity.RefNumber : default; }
            set
            {
                if (Entity != null)
                {
                    OnRefNumberChanging(ref value);

                    if (!object.Equals(Entity.RefNumber, value))
                    {
                        Entity.RefNumber = value;
                        AddConditionalIsDirty();
                        OnRefNumberChanged();
                    }
                    RaisePropertyChanged(() => RefNumber);
                }
            }
        }

        public int Interval
        {
            get { return Entity != null ? Entity.Interval : default; }
            set
            {
                if (Entity != null)
                {
                    OnIntervalChanging(ref value);

                    if (!object.Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                        OnIntervalChanged();
                    }
                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        public DateTime? LastAssessment
        {
            get { return Entity != null ? Entity.LastAssessment : default; }
            set
            {
                if (Entity != null)
                {
                    OnLastAssessmentChanging(ref value);

                    if (!object.Equals(Entity.LastAssessment, value))
                    {
                        Entity.LastAssessment = value;
                        AddConditionalIsDirty();
                        OnLastAssessmentChanged();
                    }
                    RaisePropertyChanged(() => LastAssessment);
                }
            }
        }

        public DateTime? NextAssessment
        {
            get { return Entity != null ? Entity.NextAssessment : default; }
            set
            {
                if (Entity != null)
                {
                    OnNextAssessmentChanging(ref value);

                    if (!object.Equals(Entity.NextAssessment, value))
                    {
                        Entity.NextAssessment = value;
                        AddConditionalIsDirty();
                        OnNextAssessmentChanged();
                    }
                    RaisePropertyChanged(() => NextAssessment);
                }
            }
        }

        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : default; }
            set
            {
                if (Entity != null)
                {
                    OnIsActiveChanging(ref value);

                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                        OnIsActiveChanged();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string MaxRiskFactorDescription
        {
            get { return Entity != null ? Entity.MaxRiskFactorDescription : default; }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorDescriptionChanging(ref value);

                    if (!object.Equals(Entity.MaxRiskFactorDescription, value))
                    {
                        Entity.MaxRiskFactorDescription = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorDescriptionChanged();
                    }
                    RaisePropertyChanged(() => MaxRiskFactorDescription);
                }
            }
        }

        /// <summary>
        /// OnInitialised writes the running maximum through this setter. The comparison starts from
        /// whatever value the entity already holds, and each new maximum passes through the
        /// Changing hook and AddConditionalIsDirty.
        /// </summary>
        public int MaxRiskCount
        {
            get { return Entity != null ? Entity.MaxRiskCount : default; }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskCountChanging(ref value);

                    if (!object.Equals(Entity.MaxRiskCount, value))
                    {
                        Entity.MaxRiskCount = value;
                        AddConditionalIsDirty();
                        OnMaxRiskCountChanged();
                    }
                    RaisePropertyChanged(() => MaxRiskCount);
                }
            }
        }

        public string AverageRiskFactorDescription
        {
            get { return Entity != null ? Entity.AverageRiskFactorDescription : default; }
            set
            {
                if (Entity != null)
                {
                    OnAverageRiskFactorDescriptionChanging(ref value);

                    if (!object.Equals(Entity.AverageRiskFactorDescription, value))
                    {
                        Entity.AverageRiskFactorDescription = value;
                        AddConditionalIsDirty();
                        OnAverageRiskFactorDescriptionChanged();
                    }
                    RaisePropertyChanged(() => AverageRiskFactorDescription);
                }
            }
        }

        /// <summary>
        /// Holds Sum divided by the hazard count. SetWorkActivity turns it into text and shortens
        /// it for display.
        /// </summary>
        public double AverageRiskCount
        {
            get { return Entity != null ? Entity.AverageRiskCount : default; }
            set
            {
                if (Entity != null)
                {
                    OnAverageRiskCountChanging(ref value);

                    if (!object.Equals(Entity.AverageRiskCount, value))
                    {
                        Entity.AverageRiskCount = value;
                        AddConditionalIsDirty();
                        OnAverageRiskCountChanged();
                    }
                    RaisePropertyChanged(() => AverageRiskCount);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);

                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : default; }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);

                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        //--> View Properties
        public EvraTo.Framework.Common.Model.KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }
        /// <summary>
        /// Built in OnInitialised as Originator, a spaced backslash and RefNumber. For Originator
        /// "AB" and RefNumber 12 it reads "AB \ 12". A null Originator leaves just " \ 12", because
        /// string concatenation treats null as empty.
        /// </summary>
        public string RiskNumber
        {
            get { return _riskNumber; }
            set { Set(() => RiskNumber, ref _riskNumber, value); }
        }

        public SpecialisedObservableCollection<MOCLibraryHazardDetailResponseViewModel> HazardList
        {
            get { return _hazardList; }
            set { Set(() => HazardList, ref _hazardList, value); }
        }

        public MOCLibraryHazardDetailResponseViewModel WorkActivity
        {
            get { return workActivity; }
            set { Set(() => WorkActivity, ref workActivity, value); }
        }

        public string ParentId
        {
            get { return _parentId; }
            set { Set(() => ParentId, ref _parentId, value); }
        }
        public MOCLibraryHazardDetailResponseViewModel SelectedHazard
        {
            get { return _selectedHazard; }
            set { Set(() => SelectedHazard, ref _selectedHazard, value); }
        }

        public int HzNum
        {
            get { return _hzNum; }
            set { Set(() => HzNum, ref _hzNum, value); }
        }

        public double Sum
        {
            get { return _sum; }
            set { Set(() => Sum, ref _sum, value); }
        }
        /// <summary>
        /// True whenever the entity has a hazard list, even an empty one; otherwise it stays false.
        /// </summary>
        public bool IsExpandable
        {
            get { return isExpandable; }
            set { Set(() => IsExpandable, ref isExpandable, value); }
        }


        #endregion

        #region Constructors
        /// <summary>
        /// The base class always wraps a newly created entity here, so OnInitialised computes from
        /// that entity's own field values.
        /// </summary>
        public MOCLibraryRiskAssessmentDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MOCLibraryRiskAssessmentDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion



        /// <summary>
        /// Maps a risk count to a color band: 1 or 2 gives orange, 3 or 4 yellow, and 5 or 6 red.
        /// Every other value, including 0, negatives and 7 or more, falls to the final branch and
        /// also gives orange.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI GetRiskColor(int riskCount)
        {
            if (riskCount > 0 && riskCount < 3)
            {
                return EvraTo.Framework.Common.Model.KPI.KpiOrange;
            }
            else if (riskCount >= 3 && riskCount < 5)
            {
                return EvraTo.Framework.Common.Model.KPI.KPIYellow;
            }
            else if (riskCount >= 5 && riskCount < 7)
            {
                return EvraTo.Framework.Common.Model.KPI.KpiRed;
            }
            else
            {
                return EvraTo.Framework.Common.Model.KPI.KpiOrange;
            }
        }

        /// <summary>
        /// Creates a new summary view model on every call and, when HazardList is set, copies the
        /// header values and derived risk figures into it. When called from OnInitialised,
        /// HazardList has already been assigned and RiskNumber, MaxRiskFactorDescription and
        /// AverageRiskCount are already worked out, so the copies reflect the finished calculation.
        /// </summary>
        private void SetWorkActivity()
        {
            WorkActivity = new MOCLibraryHazardDetailResponseViewModel(NavigationContext, false);
            if (HazardList != null)
            {
                WorkActivity.RiskArea = RiskNumber + " " + WorkActivityDescription;
                WorkActivity.ParentriskFactorDescription = MaxRiskFactorDescription;
                WorkActivity.ParentRiskColor = RiskColor;
                WorkActivity.NextAssessment = NextAssessment;
                WorkActivity.SystemAreaDescription = SystemAreaDescription;
                if (HazardList != null && HazardList.Any())
                {
                    // This field refers to the instance just assigned to WorkActivity. Hazards
                    // then shares the same collection object as HazardList, not a copy.
                    workActivity.Hazards = HazardList;

                    // Active and inactive hazards are numbered separately, each starting at 1. The
                    // number is written onto the shared hazard view models themselves, so hazards
                    // that are active, inactive, active get HazardNumber 1, 1, 2.
                    WorkActivity.ActiveHazards = new SpecialisedObservableCollection<MOCLibraryHazardDetailResponseViewModel>();
                    WorkActivity.DeActiveHazards = new SpecialisedObservableCollection<MOCLibraryHazardDetailResponseViewModel>();
                    int indexactive = 0;
                    int indexDeActive = 0;
                    foreach (MOCLibraryHazardDetailResponseViewModel activityNode in HazardList)
                    {
                        // The second test is the complement of the first, so each node lands in
                        // exactly one of the two lists.
                        if (activityNode.HazardActive)
                        {
                            indexactive = indexactive + 1;
                            activityNode.HazardNumber = indexactive;
                            WorkActivity.ActiveHazards.Add(activityNode);
                        }
                        else if (!activityNode.HazardActive)
                        {
                            indexDeActive = indexDeActive + 1;
                            activityNode.HazardNumber = indexDeActive;
                            WorkActivity.DeActiveHazards.Add(activityNode);
                        }
                    }
                }
                // ToString uses the current culture, so the decimal separator may be a comma. Text
                // longer than four characters is cut to its first three: 3.6666666666666665
                // becomes "3.6" and 12.75 becomes "12.". Values such as 12.5 or 2.25 are exactly
                // four long and stay as they are.
                WorkActivity.AvgCount = AverageRiskCount.ToString();

                if (WorkActivity.AvgCount.Length > 4)
                {
                    WorkActivity.AvgCount = WorkActivity.AvgCount.Substring(0, 3);
                }

                // Both RAGId and RagId receive the same value, because the RagId getter reads
                // Entity.RagId while Entity is set.
                WorkActivity.RAGId = Entity.RagId;
                WorkActivity.RagId = RagId;
                WorkActivity.RefNum = RefNumber;

                WorkActivity.WorkActivityDescription = WorkActivityDescription;
                WorkActivity.WorkActivityId = WorkActivityId;
                WorkActivity.SystemAreaId = SystemAreaId;

                WorkActivity.MRkId = MrkId;

            }
            // Runs on the new summary in both branches, after every value has been copied into it.
            WorkActivity.SetStartMarkDirty();
        }

        /// <summary>
        /// The order here matters. RiskNumber must be set before the hazards are wrapped, because
        /// each child takes it as ParentId and SetWorkActivity uses it in RiskArea. The maximum and
        /// average must be finished before SetWorkActivity copies them.
        /// </summary>
        private void OnInitialised()
        {
            RiskNumber = Originator + " \\ " + RefNumber.ToString();
            HazardList = new SpecialisedObservableCollection<MOCLibraryHazardDetailResponseViewModel>();
            if (Entity.HazardList != null)
            {
                IsExpandable = true;
                // Worked example with hazards of risk 2 (active), 6 (inactive) and 4 (active), and
                // an entity maximum starting at 0. Sum becomes 12 and the average 4. The maximum
                // moves 0, 2, 4 because the inactive 6 is skipped, so the 4-risk hazard supplies
                // the description and GetRiskColor(4) gives yellow.
                foreach (var hazard in Entity.HazardList)
                {
                    // Every hazard adds to the total, active or not, while the maximum below
                    // considers only active ones.
                    Sum = Sum + hazard.RiskCount;     // Total of Average risk
                    // The strict comparison means a later active hazard whose risk equals the
                    // current maximum does not replace its description.
                    if (MaxRiskCount < hazard.RiskCount && hazard.HazardActive)    // Max risk
                    {
                        MaxRiskCount = hazard.RiskCount;
                        MaxRiskFactorDescription = hazard.RiskFactorDescription;
                        RiskColor = GetRiskColor(MaxRiskCount);
                    }
                    // Each child wraps its entity and takes RiskNumber as ParentId. These same
                    // child objects are later shared with the summary's hazard lists.
                    HazardList.Add(new MOCLibraryHazardDetailResponseViewModel(hazard, NavigationContext, false) { ParentId = RiskNumber });
                }
                // A non-null but empty hazard list gives an average of 0.
                AverageRiskCount = Entity.HazardList.Count > 0 ? Sum / Entity.HazardList.Count : 0;
                // Reached only when the entity has a hazard list. Without one, WorkActivity stays
                // null, since nothing else here assigns it.
                SetWorkActivity();
            }

            // Sets the color in every case, including when there is no hazard list. The summary's
            // ParentRiskColor was copied earlier and keeps whatever RiskColor held at that time.
            RiskColor = GetRiskColor(MaxRiskCount);
            // Called last, after every derived property has been written.
            SetStartMarkDirty();

        }

        /// <summary>
        /// Releases the child view models before base.Cleanup. The work activity is cleaned up
        /// before HazardList, even though its Hazards refers to the same collection.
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
                // Reset runs before Cleanup on the collection, and only then is the reference
                // cleared.
                HazardList.Reset();
                HazardList.Cleanup();
                HazardList = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// These hooks are partial methods: where no part of the class gives a body, C# removes the
        /// calls, and the setters behave exactly as the pattern shows. Changing hooks take the
        /// value by ref and can alter it before the equality test. Changed hooks run only after the
        /// entity has actually changed.
        /// </summary>
        partial void OnMrkIdChanging(ref string value);
        partial void OnMrkIdChanged();
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnRavIdChanging(ref string value);
        partial void OnRavIdChanged();
        partial void OnRagIdChanging(ref string value);
        partial void OnRagIdChanged();
        partial void OnWorkActivityIdChanging(ref string value);
        partial void OnWorkActivityIdChanged();
        partial void OnWorkActivityDescriptionChanging(ref string value);
        partial void OnWorkActivityDescriptionChanged();
        partial void OnSystemAreaIdChanging(ref string value);
        partial void OnSystemAreaIdChanged();
        partial void OnSystemAreaDescriptionChanging(ref string value);
        partial void OnSystemAreaDescriptionChanged();
        partial void OnOriginatorChanging(ref string value);
        partial void OnOriginatorChanged();
        partial void OnRefNumberChanging(ref int value);
        partial void OnRefNumberChanged();
        partial void OnIntervalChanging(ref int value);
        partial void OnIntervalChanged();
        partial void OnLastAssessmentChanging(ref DateTime? value);
        partial void OnLastAssessmentChanged();
        partial void OnNextAssessmentChanging(ref DateTime? value);
        partial void OnNextAssessmentChanged();
        partial void OnIsActiveChanging(ref bool value);
        partial void OnIsActiveChanged();
        partial void OnMaxRiskFactorDescriptionChanging(ref string value);
        partial void OnMaxRiskFactorDescriptionChanged();
        partial void OnMaxRiskCountChanging(ref int value);
        partial void OnMaxRiskCountChanged();
        partial void OnAverageRiskFactorDescriptionChanging(ref string value);
        partial void OnAverageRiskFactorDescriptionChanged();
        partial void OnAverageRiskCountChanging(ref double value);
        partial void OnAverageRiskCountChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
    }
}
