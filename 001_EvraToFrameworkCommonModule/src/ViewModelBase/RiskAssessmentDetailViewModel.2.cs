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
    public class RiskAssessmentDetailViewModel : BaseEntityWrapper<RiskAssessmentDetail>
    {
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
                    if (!object.Equals(base.Entity.RefNumber, value))
                    {
                        base.Entity.RefNumber = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RefNumber);
                }
            }
        }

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

        public Double AverageRiskCount
        {
            get
            {
                if (base.Entity != null)
                    return base.Entity.AverageRiskCount;
                return default(Double);
            }
            set
            {
                if (base.Entity != null)
                {
                    // object.Equals on boxed Doubles treats NaN as equal to NaN, so writing NaN
                    // again does not mark dirty a second time.
                    if (!object.Equals(base.Entity.AverageRiskCount, value))
                    {
                        base.Entity.AverageRiskCount = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageRiskCount);
                }
            }
        }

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
            OnInitialised();
        }

        public RiskAssessmentDetailViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        public RiskAssessmentDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new RiskAssessmentDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised, so HazardList, RiskNumber, WorkActivity and
        /// RiskColor keep their defaults.
        /// </summary>
        public RiskAssessmentDetailViewModel()
        {

        }

        private void OnInitialised()
        {
            // This is built once here and is not refreshed when Originator or RefNumber change
            // later. For example, "AB" and 12 give "AB \ 12", and a null Originator gives " \ 12".
            // It must be set before the loop, because each hazard's ParentId and the summary's
            // RiskArea copy it.
            RiskNumber = Originator + " \\ " + RefNumber.ToString();

            HazardList = new SpecialisedObservableCollection<HazardDetailViewModel>();
            // Without a hazard list, IsExpandable stays false, AverageRiskCount keeps the entity's
            // value and WorkActivity stays null.
            if (base.Entity.HazardList != null)
            {
                IsExpandable = true;
                foreach (var i in base.Entity.HazardList)
                {
                    // Sum is never reset. OnInitialised runs once per constructed instance, so it
                    // starts at 0.
                    Sum = Sum + i.RiskCount;
                    // Only active hazards can raise the maximum. The strict < keeps the first
                    // hazard's description when counts tie. The comparison starts from the
                    // entity's stored MaxRiskCount, not from zero, so a stored value higher than
                    // every hazard is never lowered here.
                    if (i.IsActive && MaxRiskCount < i.RiskCount)
                    {
                        MaxRiskCount = i.RiskCount;
                        MaxRiskFactorDescription = i.RiskFactorDescription;

                        RiskColor = GetRiskColor(MaxRiskCount);


                    }
                    // Each hazard gets one wrapper. The same instances are later shared with the
                    // summary's Hazards, ActiveHazards and DeActiveHazards.
                    var vai = new HazardDetailViewModel(i, base.NavigationContext, false);
                    vai.ParentId = RiskNumber;
                    HazardList.Add(vai);
                }

                // Sum includes inactive hazards, but only active ones feed the maximum, so the
                // average spans every hazard. With counts 2, 3 and 5 it is 10 / 3 = 3.333…. Sum is
                // a Double, so this is floating division. An empty list gives 0 / 0 = NaN rather
                // than an exception.
                AverageRiskCount = Sum / base.Entity.HazardList.Count;

                SetWorkActivity();
            }
            // This runs whether or not hazards exist, so RiskColor always reflects the final
            // MaxRiskCount.
            RiskColor = GetRiskColor(MaxRiskCount);
            // This comes after every property write above, including MaxRiskCount,
            // MaxRiskFactorDescription and AverageRiskCount, each of which went through
            // AddConditionalIsDirty.
            base.SetStartMarkDirty();
        }
        private SpecialisedObservableCollection<HazardDetailViewModel> _hazardList;
        public SpecialisedObservableCollection<HazardDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set { Set(() => HazardList, ref _hazardList, value); }
        }

        private String _riskNumber;
        public String RiskNumber
        {
            get { return _riskNumber; }
            set { Set(() => RiskNumber, ref _riskNumber, value); }
        }

        private Boolean isExpandable;
        public Boolean IsExpandable
        {
            get { return isExpandable; }
            set { Set(() => IsExpandable, ref isExpandable, value); }
        }

        HazardDetailViewModel workActivity;
        public HazardDetailViewModel WorkActivity
        {
            get { return workActivity; }
            set { Set(() => WorkActivity, ref workActivity, value); }
        }

        private Double _sum;
        public Double Sum
        {
            get { return _sum; }
            set { Set(() => Sum, ref _sum, value); }
        }
        private KPI _riskColor;
        public KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        private KPI GetRiskColor(int riskCount)
        {
            // 1–2 is low, 3–4 medium and 5–6 high. Any other value, including 0 from an assessment
            // with no active hazards, falls to LowRisk.
            switch (riskCount) { case 1: case 2: return KPI.LowRisk; case 3: case 4: return KPI.MediumRisk; case 5: case 6: return KPI.HighRisk; default: return KPI.LowRisk; }
        }

        /// <summary>
        /// Builds a separate summary HazardDetailViewModel, not one of the listed hazards. It
        /// carries the header fields plus the active and inactive hazards.
        /// </summary>
        private void SetWorkActivity()
        {
            WorkActivity = new HazardDetailViewModel(NavigationContext, false);

            if (HazardList != null)
            {
                // RiskNumber and the work activity are joined by one space. A null description
                // leaves a trailing space.
                WorkActivity.RiskArea = RiskNumber + " " + WorkActivityDescription;

                WorkActivity.ParentRiskFactorDescription = MaxRiskFactorDescription;
                // RiskColor must already be final here. SetWorkActivity is called after the loop
                // that sets it.
                WorkActivity.ParentRiskColor = RiskColor;
                WorkActivity.SystemAreaDescription = SystemAreaDescription;

                // When there are no hazards, Hazards, ActiveHazards and DeActiveHazards are not
                // assigned. AvgCount then comes from a 0 / 0 average.
                if (HazardList != null && HazardList.Any())
                {
                    // workActivity is the backing field of the WorkActivity just assigned, so this
                    // is the same object.
                    workActivity.Hazards = HazardList;
                    // Fresh collections are made each call, so a hazard sits in exactly one of the
                    // two groups.
                    WorkActivity.ActiveHazards = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.HazardDetailViewModel>();
                    WorkActivity.DeActiveHazards = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.HazardDetailViewModel>();
                    int activeHazardCount = 0;
                    int deactiveHazardCount = 0;
                    // Numbering restarts in each group. Hazards that are active, inactive, active
                    // are numbered 1, 2 among the active and 1 among the inactive. These are the
                    // same wrapper instances held in HazardList, so their HazardNumber changes
                    // there too.
                    foreach (var v in HazardList)
                    {
                        if (v.IsActive)
                        {
                            activeHazardCount = activeHazardCount + 1;
                            v.HazardNumber = activeHazardCount;
                            WorkActivity.ActiveHazards.Add(v);
                        }
                        else if (!v.IsActive)
                        {
                            deactiveHazardCount = deactiveHazardCount + 1;
                            v.HazardNumber = deactiveHazardCount;
                            WorkActivity.DeActiveHazards.Add(v);
                        }
                    }
                }

                // ToString follows the current culture, so the decimal separator can vary.
                WorkActivity.AvgCount = AverageRiskCount.ToString();
                // This truncates and does not round. Strings of up to four characters are kept
                // whole, such as "3.25" or "NaN". Longer ones keep their first three characters:
                // 3.3333333333333335 becomes "3.3", 2.999 becomes "2.9" and 10.25 becomes "10.".
                if (WorkActivity.AvgCount.Length > 4)
                {
                    WorkActivity.AvgCount = WorkActivity.AvgCount.Substring(0, 3);
                }
                WorkActivity.RagId = RagId;
                WorkActivity.RefNum = RefNumber;
                WorkActivity.WorkActivityDescription = WorkActivityDescription;
                WorkActivity.WorkActivityId = WorkActivityId;
                WorkActivity.SystemAreaId = SystemAreaId;
                WorkActivity.RraId = this.RraId;
            }

            // This runs after all summary fields are assigned, mirroring the order in
            // OnInitialised.
            WorkActivity.SetStartMarkDirty();
        }
    }
}
