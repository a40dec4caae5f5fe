/*
 * Wraps a maintainer risk assessment entity for binding, exposing its fields as change-tracked
 * properties and deriving a risk summary from the entity's hazard list. Every constructor ends in
 * OnInitialised, which builds RiskNumber, wraps each hazard, accumulates Sum and the highest
 * active RiskCount, divides for the average and then calls SetWorkActivity. SetWorkActivity builds
 * one extra hazard view model as a summary row, gives it the same hazard wrappers split into
 * active and inactive lists, and renumbers those wrappers in place. RiskColor follows MaxRiskCount
 * through GetRiskColor. OnInitialised dereferences Entity without a null check, so it depends on
 * the base constructor having stored a non-null entity.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMaintainerRA
{
    public partial class MaintainerRiskAssessmentDetailViewModel : BaseEntityWrapper<MaintainerRiskAssessmentDetail>
    {
        #region Fields

        /// <summary>
        /// Traffic-light colour of the highest active hazard risk; set from MaxRiskCount through
        /// GetRiskColor once the hazards are read.
        /// </summary>
        KPI _riskColor;
        /// <summary>
        /// Summary row built by SetWorkActivity; it holds references to the same hazard wrappers as
        /// _hazardList rather than copies.
        /// </summary>
        MaintainerHazardDetailViewModel _workActivity;
        /// <summary>
        /// One wrapper per entity hazard, in the entity's list order, which is also the order the
        /// active and inactive numbering follows.
        /// </summary>
        SpecialisedObservableCollection<MaintainerHazardDetailViewModel> _hazardList;
        /// <summary>
        /// Built once in OnInitialised and copied into each hazard's ParentId and into the summary
        /// row's RiskArea, so those copies do not follow later changes.
        /// </summary>
        string _riskNumber;
        /// <summary>
        /// Running total of RiskCount over all hazards; it is added to and never reset, so it is
        /// only meaningful after a single OnInitialised.
        /// </summary>
        double _sum;
        /// <summary>
        /// Becomes true whenever the entity has a hazard list, even an empty one, and stays false
        /// when the list is null.
        /// </summary>
        bool isExpandable;

        #endregion



        #region Properties

        /// <summary>
        /// The entity-backed properties below share one pattern: a null Entity makes the getter
        /// return the type default and the setter do nothing. The Changing hook may rewrite the
        /// value before comparison, and dirty marking and the Changed hook run only on a real
        /// change, while PropertyChanged is raised in both cases.
        /// </summary>
        public string MraId
        {
            get
            {
                return this.Entity != null ? this.Entity.MraId : null;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnMraIdChanging(ref value);
                    if (!object.Equals(Entity.MraId, value))
                    {
                        this.Entity.MraId = value;
                        this.AddConditionalIsDirty();
                        this.OnMraIdChanged();
                    }
                    this.RaisePropertyChanged(() => MraId);
                }
            }
        }

        public string VlkIdSource
        {
            get
            {
                return this.Entity != null ? this.Entity.VlkIdSource : null;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnVlkIdSourceChanging(ref value);
                    if (!object.Equals(Entity.VlkIdSource, value))
                    {
                        this.Entity.VlkIdSource = value;
                        this.AddConditionalIsDirty();
                        this.OnVlkIdSourceChanged();
                    }
                    this.RaisePropertyChanged(() => VlkIdSource);
                }
            }
        }

        public string SourceId
        {
            get
            {
                return this.Entity != null ? this.Entity.SourceId : null;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnSourceIdChanging(ref value);
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        this.Entity.SourceId = value;
                        this.AddConditionalIsDirty();
                        this.OnSourceIdChanged();
                    }
                    this.RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string RagId
        {
            get
            {
                return this.Entity != null ? this.Entity.RagId : null;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnRagIdChanging(ref value);
                    if (!object.Equals(Entity.RagId, value))
                    {
                        this.Entity.RagId = value;
                        this.AddConditionalIsDirty();
                        this.OnRagIdChanged();
                    }
                    this.RaisePropertyChanged(() => RagId);
                }
            }
        }

        public string WorkActivityId
        {
            get
            {
                return this.Entity != null ? this.Entity.WorkActivityId : null;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnWorkActivityIdChanging(ref value);
                    if (!object.Equals(Entity.WorkActivityId, value))
                    {
                        this.Entity.WorkActivityId = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkActivityIdChanged();
                    }
                    this.RaisePropertyChanged(() => WorkActivityId);
                }
            }
        }

        public string WorkActivityDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.WorkActivityDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnWorkActivityDescriptionChanging(ref value);
                    if (!object.Equals(Entity.WorkActivityDescription, value))
                    {
                        this.Entity.WorkActivityDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnWorkActivityDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => WorkActivityDescription);
                }
            }
        }

        public string SystemAreaId
        {
            get
            {
                return this.Entity != null ? this.Entity.SystemAreaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnSystemAreaIdChanging(ref value);
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        this.Entity.SystemAreaId = value;
                        this.AddConditionalIsDirty();
                        this.OnSystemAreaIdChanged();
                    }
                    this.RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.SystemAreaDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnSystemAreaDescriptionChanging(ref value);
                    if (!object.Equals(Entity.SystemAreaDescription, value))
                    {
                        this.Entity.SystemAreaDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnSystemAreaDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }

        /// <summary>
        /// This setter does not rebuild RiskNumber, so a RefNumber change after initialisation
        /// leaves the "originator \ ref" text and the hazards' ParentId as they were.
        /// </summary>
        public int RefNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.RefNumber : 0;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnRefNumberChanging(ref value);
                    // For value types object.Equals boxes both sides and compares by value, so
                    // setting the same number again counts as no change and skips dirty marking.
                    if (!object.Equals(Entity.RefNumber, value))
                    {
                        this.Entity.RefNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnRefNumberChanged();
                    }
                    this.RaisePropertyChanged(() => RefNumber);
                }
            }
        }

        public string Originator
        {
            get
            {
                return this.Entity != null ? this.Entity.Originator : null;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnOriginatorChanging(ref value);
                    if (!object.Equals(Entity.Originator, value))
                    {
                        this.Entity.Originator = value;
                        this.AddConditionalIsDirty();
                        this.OnOriginatorChanged();
                    }
                    this.RaisePropertyChanged(() => Originator);
                }
            }
        }

        public int Interval
        {
            get
            {
                return this.Entity != null ? this.Entity.Interval : 0;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnIntervalChanging(ref value);
                    if (!object.Equals(Entity.Interval, value))
                    {
                        this.Entity.Interval = value;
                        this.AddConditionalIsDirty();
                        this.OnIntervalChanged();
                    }
                    this.RaisePropertyChanged(() => Interval);
                }
            }
        }

        /// <summary>
        /// Copied onto the summary row only when SetWorkActivity runs; later changes here are not
        /// pushed to it by this setter.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.Entity != null ? this.Entity.IsDeleted : false;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                        this.OnIsDeletedChanged();
                    }
                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// OnInitialised overwrites this with the description of the first active hazard holding
        /// the highest count, and leaves the entity's value when no active hazard beats the
        /// starting MaxRiskCount.
        /// </summary>
        public string MaxRiskFactorDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.MaxRiskFactorDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnMaxRiskFactorDescriptionChanging(ref value);
                    if (!object.Equals(Entity.MaxRiskFactorDescription, value))
                    {
                        this.Entity.MaxRiskFactorDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnMaxRiskFactorDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => MaxRiskFactorDescription);
                }
            }
        }

        /// <summary>
        /// Highest RiskCount among active hazards only, filled in by OnInitialised. It stays at
        /// whatever the entity held if no active hazard exceeds it.
        /// </summary>
        public int MaxRiskCount
        {
            get
            {
                return this.Entity != null ? this.Entity.MaxRiskCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnMaxRiskCountChanging(ref value);
                    if (!object.Equals(Entity.MaxRiskCount, value))
                    {
                        this.Entity.MaxRiskCount = value;
                        this.AddConditionalIsDirty();
                        this.OnMaxRiskCountChanged();
                    }
                    this.RaisePropertyChanged(() => MaxRiskCount);
                }
            }
        }

        /// <summary>
        /// OnInitialised never sets this one, so it always shows the value stored on the entity.
        /// </summary>
        public string AverageRiskFactorDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.AverageRiskFactorDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnAverageRiskFactorDescriptionChanging(ref value);
                    if (!object.Equals(Entity.AverageRiskFactorDescription, value))
                    {
                        this.Entity.AverageRiskFactorDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnAverageRiskFactorDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => AverageRiskFactorDescription);
                }
            }
        }

        /// <summary>
        /// Mean over all hazards, active and inactive, for example risks 2, 4 and 6 give 4.
        /// </summary>
        public double AverageRiskCount
        {
            get
            {
                return this.Entity != null ? this.Entity.AverageRiskCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnAverageRiskCountChanging(ref value);
                    // Double.Equals treats NaN as equal to NaN, so assigning NaN when the entity
                    // already holds NaN counts as no change.
                    if (!object.Equals(Entity.AverageRiskCount, value))
                    {
                        this.Entity.AverageRiskCount = value;
                        this.AddConditionalIsDirty();
                        this.OnAverageRiskCountChanged();
                    }
                    this.RaisePropertyChanged(() => AverageRiskCount);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The wrapper is always built over a new, empty entity, so OnInitialised sees the entity's
        /// defaults at construction time.
        /// </summary>
        public MaintainerRiskAssessmentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
                                                : base(new MaintainerRiskAssessmentDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it puts on the new entity is
            // visible to the summary build.
            OnCreated();
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Builds the summary from Entity.HazardList. Sum and MaxRiskCount only accumulate, so
        /// running this twice on one instance would double Sum and keep the old maximum.
        /// </summary>
        private void OnInitialised()
        {
            // RiskNumber is built before any hazard wrapper is created because each wrapper copies
            // it as ParentId. For example originator "AB" with ref 12 gives "AB \ 12".
            RiskNumber = Originator + " \\ " + RefNumber.ToString();
            // Created even when the entity has no hazard list, so HazardList is non-null after
            // initialisation and SetWorkActivity's null check passes when called from here.
            HazardList = new SpecialisedObservableCollection<MaintainerHazardDetailViewModel>();
            // When the list is null, IsExpandable stays false, no summary row is built and
            // AverageRiskCount keeps the entity's value.
            if (Entity.HazardList != null)
            {
                IsExpandable = true;
                // Example with MaxRiskCount starting at 0: active 3, inactive 5, active 4 gives
                // Sum 12, maximum 3 then 4, average 12 / 3 = 4 and colour Amber; the inactive 5 is
                // counted in the sum but never becomes the maximum.
                foreach (var item in Entity.HazardList)
                {
                    // Inactive hazards still count toward Sum and toward the divisor below, but
                    // they never set the maximum.
                    Sum += item.RiskCount;
                    // The strict less-than keeps the first hazard that reaches the highest count,
                    // so its description wins on a tie.
                    if (item.IsActive && MaxRiskCount < item.RiskCount)
                    {
                        // These writes go through the entity-backed setters, so they store onto
                        // the entity itself; the SetStartMarkDirty call at the end of this method
                        // comes after them.
                        MaxRiskCount = item.RiskCount;
                        MaxRiskFactorDescription = item.RiskFactorDescription;
                        RiskColor = GetRiskColor(MaxRiskCount);
                    }
                    // Each hazard wrapper shares this view model's NavigationContext, and ParentId
                    // is assigned by the initializer once the wrapper's constructor has returned.
                    HazardList.Add(new MaintainerHazardDetailViewModel(item, NavigationContext, false)
                    {
                        ParentId = RiskNumber
                    });
                }
                // With an empty list this is a double divided by zero, so the average becomes NaN
                // rather than an exception.
                AverageRiskCount = Sum / Entity.HazardList.Count;
                // This must come after the loop because the work-activity row copies
                // MaxRiskFactorDescription, RiskColor and the average.
                SetWorkActivity();
            }
            // Runs again outside the null check so the colour is set even when there are no
            // hazards. Counts outside 1–6, including 0, fall to Green.
            RiskColor = GetRiskColor(MaxRiskCount);
            // Runs last, after every derived value has been written, so those writes are in place
            // before the start-dirty baseline is set.
            SetStartMarkDirty();
        }

        /// <summary>
        /// Maps a risk count to a traffic light: 1–2 Green, 3–4 Amber, 5–6 Red, anything else
        /// Green.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Green;
                case 3:
                case 4:
                    return KPI.Amber;
                case 5:
                case 6:
                    return KPI.Red;
                // If the stored maximum starts at 0 and every hazard is inactive, the count stays
                // 0 and lands here, so inactive hazards alone never turn the light Amber or Red.
                default:
                    return KPI.Green;
            }
        }

        /// <summary>
        /// Builds a summary row for the whole work activity that carries the parent's identifiers,
        /// the colour and the hazards split into active and inactive.
        /// </summary>
        private void SetWorkActivity()
        {
            // Each call replaces the summary row with a fresh hazard view model built without an
            // entity; the setter notifies as soon as the empty row is assigned, and the fields
            // filled below notify through the row itself.
            WorkActivity = new MaintainerHazardDetailViewModel(NavigationContext, false);
            if (HazardList != null)
            {
                // String concatenation treats a null description as empty, so RiskNumber "AB \ 12"
                // with no description gives "AB \ 12 " with a trailing space.
                WorkActivity.RiskArea = RiskNumber + " " + WorkActivityDescription;
                WorkActivity.ParentRiskFactorDescription = MaxRiskFactorDescription;
                WorkActivity.ParentRiskColor = RiskColor;
                WorkActivity.SystemAreaDescription = SystemAreaDescription;

                // With an empty hazard list, Hazards, ActiveHazards and DeActiveHazards are not
                // assigned here and keep whatever the new row starts with.
                if (HazardList != null && HazardList.Any())
                {
                    // This assigns the same collection instance as HazardList, and the active and
                    // inactive lists hold the same item objects, so HazardNumber set below is
                    // visible through HazardList too.
                    WorkActivity.Hazards = HazardList;
                    WorkActivity.ActiveHazards = new SpecialisedObservableCollection<MaintainerHazardDetailViewModel>();
                    WorkActivity.DeActiveHazards = new SpecialisedObservableCollection<MaintainerHazardDetailViewModel>();
                    // Active and inactive hazards are numbered separately, each from 1 in list
                    // order, and the number is written back onto the shared hazard view models.
                    // For example active, inactive, active gives 1, 1, 2.
                    int i = 0;
                    // Separate counter so inactive hazards restart at 1 instead of continuing
                    // after the active ones.
                    int deacitveInNumber = 0;

                    foreach (var item in HazardList)
                    {
                        if (item.IsActive)
                        {
                            i++;
                            item.HazardNumber = i;
                            WorkActivity.ActiveHazards.Add(item);
                        }
                        else if (!item.IsActive)
                        {
                            deacitveInNumber++;
                            item.HazardNumber = deacitveInNumber;
                            WorkActivity.DeActiveHazards.Add(item);
                        }
                    }
                }

                // The average is shown as text. A string longer than four characters keeps only
                // its first three, so 3.33333 shows as "3.3", while "3.25" is four characters and
                // stays whole.
                WorkActivity.AvgCount = AverageRiskCount.ToString();
                // ToString follows the current culture, so a comma-decimal culture gives "3,3" the
                // same way. The cut truncates rather than rounds, so 2.96 shows as "2.9". NaN from
                // an empty list prints as the culture's NaN symbol, "NaN" in the invariant
                // culture, which is short enough to stay whole.
                if (WorkActivity != null && WorkActivity.AvgCount != null && WorkActivity.AvgCount.Length > 4)
                {
                    WorkActivity.AvgCount = WorkActivity.AvgCount.Substring(0, 3);
                }
                // The identifying fields are copied once; later changes to this view model's
                // properties are not sent to the summary row by the setters in this class.
                WorkActivity.RagId = RagId;
                WorkActivity.RefNum = RefNumber;
                WorkActivity.WorkActivityDescription = WorkActivityDescription;
                WorkActivity.WorkActivityId = WorkActivityId;
                WorkActivity.SystemAreaId = SystemAreaId;
                WorkActivity.MraId = MraId;
                WorkActivity.IsDeleted = IsDeleted;
            }
            // The start-dirty baseline is set only after every field is copied, so the copying
            // itself does not count as a user change.
            WorkActivity.SetStartMarkDirty();
        }

        /// <summary>
        /// The work-activity row is cleaned up before the hazard collection, and base cleanup comes
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            // The summary row is cleaned before the hazard collection it shares items with, and
            // the row reference is dropped afterwards.
            if (_workActivity != null)
            {
                _workActivity.Cleanup();
                // The backing field is cleared directly instead of through the property, so no
                // PropertyChanged is raised during cleanup.
                _workActivity = null;
            }
            if (_hazardList != null)
            {
                _hazardList.Cleanup();
                _hazardList = null;
            }
            // Base cleanup comes after the owned view models are released.
            base.Cleanup();


        }
        /// <summary>
        /// In C#, a partial method like these that gets no body leaves its calls with no effect;
        /// the Changing hooks take the value by ref so a body can replace the value before the
        /// equality check.
        /// </summary>
        partial void OnMraIdChanging(ref string value);
        partial void OnMraIdChanged();
        partial void OnVlkIdSourceChanging(ref string value);
        partial void OnVlkIdSourceChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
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
        partial void OnRefNumberChanging(ref int value);
        partial void OnRefNumberChanged();
        partial void OnOriginatorChanging(ref string value);
        partial void OnOriginatorChanged();
        partial void OnIntervalChanging(ref int value);
        partial void OnIntervalChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnMaxRiskFactorDescriptionChanging(ref string value);
        partial void OnMaxRiskFactorDescriptionChanged();
        partial void OnMaxRiskCountChanging(ref int value);
        partial void OnMaxRiskCountChanged();
        partial void OnAverageRiskFactorDescriptionChanging(ref string value);
        partial void OnAverageRiskFactorDescriptionChanged();
        partial void OnAverageRiskCountChanging(ref double value);
        partial void OnAverageRiskCountChanged();

        /// <summary>
        /// Not entity-backed and with no equality check, so every assignment raises
        /// PropertyChanged, including the repeated one at the end of OnInitialised, and none of
        /// them marks the entity dirty.
        /// </summary>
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
        /// Assigning a new row through this setter does not clean up the previous one; only Cleanup
        /// does that.
        /// </summary>
        public MaintainerHazardDetailViewModel WorkActivity
        {
            get { return _workActivity; }
            set
            {
                _workActivity = value;
                RaisePropertyChanged(() => WorkActivity);
            }
        }

        /// <summary>
        /// Replacing the collection here does not update the summary row's Hazards, which keeps a
        /// reference to the collection it was given.
        /// </summary>
        public SpecialisedObservableCollection<MaintainerHazardDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set
            {
                _hazardList = value;
                RaisePropertyChanged(() => HazardList);
            }
        }

        /// <summary>
        /// Changing this later does not rewrite the ParentId or RiskArea values already copied from
        /// it.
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

        /// <summary>
        /// OnInitialised adds to the current value, so a Sum set beforehand is included in the
        /// average; for example a preset 3 with hazards 2 and 4 gives (3 + 6) / 2 = 4.5.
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
        /// Only OnInitialised sets this, and only to true; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsExpandable
        {
            get { return isExpandable; }
            set
            {
                isExpandable = value;
                RaisePropertyChanged(() => IsExpandable);
            }
        }
        /// <summary>
        /// Wraps an existing entity, passing false where the new-entity constructor passes true,
        /// and does not call OnCreated.
        /// </summary>
        public MaintainerRiskAssessmentDetailViewModel(MaintainerRiskAssessmentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The summary is built from the hazards already on the supplied entity, and
            // MaxRiskCount starts from the entity's stored maximum rather than 0.
            OnInitialised();
        }

        /// <summary>
        /// Same as the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public MaintainerRiskAssessmentDetailViewModel(MaintainerRiskAssessmentDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
    }
}
