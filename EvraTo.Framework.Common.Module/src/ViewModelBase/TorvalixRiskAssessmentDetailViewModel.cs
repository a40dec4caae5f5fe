/*
 * Wraps a TorvalixRiskAssessmentDetail entity for binding and, on construction, builds child
 * hazard view models from the entity's HazardList plus a summary WorkActivity row. The
 * entity-backed properties share one pattern: they read from Entity, write only when an entity
 * exists and the value differs, call AddConditionalIsDirty on a change, and raise PropertyChanged
 * on every set. OnInitialised chains steps that depend on each other. It builds RiskNumber, hands
 * it to each child as ParentId, feeds the children to WorkActivity, takes MaxRiskCount back from
 * WorkActivity and maps it to RiskColor. Cleanup tears down the children before the base class.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TorvalixRiskAssessmentDetailViewModel : BaseEntityWrapper<TorvalixRiskAssessmentDetail>
    {
        /// <summary>
        /// The parameterless constructor skips OnInitialised, so HazardList, WorkActivity,
        /// RiskNumber and RiskColor stay at their defaults until set from outside.
        /// </summary>
        public TorvalixRiskAssessmentDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public TorvalixRiskAssessmentDetailViewModel(TorvalixRiskAssessmentDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public TorvalixRiskAssessmentDetailViewModel(TorvalixRiskAssessmentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the entity, since every step reads
            // Entity or properties backed by it. The shorter constructors forward true for
            // isStartMarkingDirty.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public TorvalixRiskAssessmentDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public TorvalixRiskAssessmentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TorvalixRiskAssessmentDetail(), context, true, isStartMarkingDirty, true)
        {
            // The new-entity path passes true as the base constructor's third argument, where the
            // existing-entity path passes false. Both then run the same initialisation, so a fresh
            // entity with a null Originator and RefNumber 0 gets " \ 0" as its RiskNumber.
            OnInitialised();
        }

        private KPI _riskColor;
        private string _riskNumber;
        /// <summary>
        /// Child view models built from Entity.HazardList during initialisation, and the source for
        /// WorkActivity.Hazards.
        /// </summary>
        private SpecialisedObservableCollection<TorvalixHazardDetailViewModel> _hazardList;
        /// <summary>
        /// Summary row for this assessment, built by SetWorkActivity rather than taken from the
        /// entity.
        /// </summary>
        private TorvalixHazardDetailViewModel workActivity;
        private string _parentId;
        private TorvalixHazardDetailViewModel _selectedHazard;
        /// <summary>
        /// Backing field for IsExpandable, which OnInitialised sets to true only when the entity
        /// supplied a hazard list.
        /// </summary>
        private bool _isExpandable;
        private bool isExpandable;
        /// <summary>
        /// A reference to the encapsulated JraId object
        /// </summary>
        public string JraId
        {
            get
            {
                return Entity != null ? Entity.JraId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Setters in this class have no Changing or Changed hooks: an unequal value is
                    // written and AddConditionalIsDirty is called, and the notification fires
                    // regardless.
                    if (!object.Equals(Entity.JraId, value))
                    {
                        Entity.JraId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JraId);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated JobId object
        /// </summary>
        public string JobId
        {
            get
            {
                return Entity != null ? Entity.JobId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobId);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated RavId object
        /// </summary>
        public string RavId
        {
            get
            {
                return Entity != null ? Entity.RavId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RavId, value))
                    {
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RavId);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated RagId object
        /// </summary>
        public string RagId
        {
            get
            {
                return Entity != null ? Entity.RagId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RagId, value))
                    {
                        // SetWorkActivity copies this value into both RAGId and RagId on the
                        // summary row.
                        Entity.RagId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RagId);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated WorkActivityId object
        /// </summary>
        public string WorkActivityId
        {
            get
            {
                return Entity != null ? Entity.WorkActivityId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkActivityId, value))
                    {
                        Entity.WorkActivityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkActivityId);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated WorkActivityDescription object
        /// </summary>
        public string WorkActivityDescription
        {
            get
            {
                return Entity != null ? Entity.WorkActivityDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkActivityDescription, value))
                    {
                        Entity.WorkActivityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkActivityDescription);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated SystemAreaId object
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return Entity != null ? Entity.SystemAreaId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated SystemAreaDescription object
        /// </summary>
        public string SystemAreaDescription
        {
            get
            {
                return Entity != null ? Entity.SystemAreaDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaDescription, value))
                    {
                        Entity.SystemAreaDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SystemAreaDescription);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated Originator object
        /// </summary>
        public string Originator
        {
            get
            {
                return Entity != null ? Entity.Originator : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Originator);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated RefNumber object
        /// </summary>
        public int RefNumber
        {
            get
            {
                // A missing entity reads as 0, which then appears after the separator in
                // RiskNumber.
                return Entity != null ? Entity.RefNumber : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value through object.Equals, so setting the same
                    // number again only raises the notification.
                    if (!object.Equals(Entity.RefNumber, value))
                    {
                        Entity.RefNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RefNumber);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated Interval object
        /// </summary>
        public int Interval
        {
            get
            {
                return Entity != null ? Entity.Interval : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Interval);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated LastAssessment object
        /// </summary>
        public System.DateTime? LastAssessment
        {
            get
            {
                return Entity == null ? default(System.DateTime?) : Entity.LastAssessment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastAssessment, value))
                    {
                        Entity.LastAssessment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastAssessment);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated NextAssessment object
        /// </summary>
        public System.DateTime? NextAssessment
        {
            get
            {
                return Entity == null ? default(System.DateTime?) : Entity.NextAssessment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextAssessment, value))
                    {
                        Entity.NextAssessment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextAssessment);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated MaxRiskFactorDescription object
        /// </summary>
        public string MaxRiskFactorDescription
        {
            get
            {
                return Entity != null ? Entity.MaxRiskFactorDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxRiskFactorDescription, value))
                    {
                        Entity.MaxRiskFactorDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MaxRiskFactorDescription);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated MaxRiskCount object
        /// </summary>
        public int MaxRiskCount
        {
            get
            {
                // MaxRiskCount feeds RiskColor once, in OnInitialised, and later writes here do
                // not recompute the color.
                return Entity != null ? Entity.MaxRiskCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxRiskCount, value))
                    {
                        // SetWorkActivity writes this during initialisation, so a count that
                        // differs from the entity's stored one calls AddConditionalIsDirty before
                        // SetStartMarkDirty runs.
                        Entity.MaxRiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MaxRiskCount);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated AverageRiskFactorDescription object
        /// </summary>
        public string AverageRiskFactorDescription
        {
            get
            {
                return Entity != null ? Entity.AverageRiskFactorDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AverageRiskFactorDescription, value))
                    {
                        Entity.AverageRiskFactorDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AverageRiskFactorDescription);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated AverageRiskCount object
        /// </summary>
        public double AverageRiskCount
        {
            get
            {
                return Entity != null ? Entity.AverageRiskCount : default(double);
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed doubles compare exactly, so 2.5 and 2.5000001 differ and trigger a
                    // write, while NaN equals NaN under Equals, so NaN over NaN does not.
                    if (!object.Equals(Entity.AverageRiskCount, value))
                    {
                        Entity.AverageRiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AverageRiskCount);
                }
            }
        }
        /// <summary>
        /// A reference to the encapsulated IsDeleted object
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        private void OnInitialised()
        {
            // Originator "ENG" and RefNumber 7 give "ENG \ 7", since the doubled backslash in the
            // literal yields one backslash. This must be set before the children are built,
            // because each one takes it as its ParentId.
            this.RiskNumber = this.Originator + " \\ " + RefNumber.ToString();
            // A fresh empty collection is created even when the entity has no hazards, so
            // HazardList is non-null after initialisation.
            HazardList = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>();
            // Without an entity hazard list, the row stays non-expandable, WorkActivity remains
            // unset and MaxRiskCount keeps the entity's stored value.
            if (Entity.HazardList != null)
            {
                this.IsExpandable = true;
                // Each child is built with false as its third constructor argument and gets this
                // row's RiskNumber as its ParentId.
                this.HazardList.AddRange(Entity.HazardList.Select(hazard => new TorvalixHazardDetailViewModel(hazard, NavigationContext, false) { ParentId = RiskNumber }));
                // This must follow the AddRange, since SetWorkActivity builds the summary hazards
                // from HazardList and updates MaxRiskCount from them.
                this.SetWorkActivity();
            }
            // Uses MaxRiskCount after SetWorkActivity may have replaced it, so a resulting count
            // of 4 gives Yellow.
            this.RiskColor = GetRiskColor(this.MaxRiskCount);
            // Called last, after every initial assignment above has gone through the setters.
            SetStartMarkDirty();
        }
        /// <summary>
        /// Maps 1–2 to Red, 3–4 to Yellow and 5–6 to Blue, and any other value, including 0 from a
        /// missing entity or a negative number, falls to Red.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Red;
                case 3:
                case 4:
                    return KPI.Yellow;
                case 5:
                case 6:
                    return KPI.Blue;
                default:
                    return KPI.Red;
            }
        }
        private void SetWorkActivity()
        {
            // A new summary row is created on every call, replacing any earlier one.
            WorkActivity = new TorvalixHazardDetailViewModel(this.NavigationContext, false);
            // HazardList is always non-null when this is called from OnInitialised, so the summary
            // is always filled there.
            if (this.HazardList != null)
            {
                // The label joins the risk number and the activity, so "ENG \ 7" and "Painting"
                // give "ENG \ 7 Painting".
                this.WorkActivity.RiskArea = RiskNumber + " " + WorkActivityDescription;
                this.WorkActivity.NextAssessment = NextAssessment;
                this.WorkActivity.SystemAreaDescription = SystemAreaDescription;
                // RAGId reads the entity field directly and RagId the wrapper property, and both
                // give the same value here because Entity is non-null.
                this.WorkActivity.RAGId = Entity.RagId;
                this.WorkActivity.RagId = RagId;
                this.WorkActivity.RefNum = RefNumber;
                this.WorkActivity.WorkActivityDescription = WorkActivityDescription;
                this.WorkActivity.WorkActivityId = WorkActivityId;
                this.WorkActivity.SystemAreaId = SystemAreaId;
                this.WorkActivity.JRaId = JraId;
                // WorkActivity gets its own collection object built from HazardList, and
                // ActiveHazards then points to that same collection object.
                this.WorkActivity.Hazards = new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>(HazardList);
                this.WorkActivity.ActiveHazards = this.WorkActivity.Hazards;
                // Runs on the hazards just assigned, and RiskCount is read only after it, so
                // MaxRiskCount takes the summary row's value as this call leaves it.
                this.WorkActivity.UpdateAvgCountAndMaxRiskByActiveHazards();
                this.MaxRiskCount = WorkActivity.RiskCount;
            }
        }
        /// <summary>
        /// Cleans up the selected hazard, the summary row and the hazard list in that order and
        /// clears each reference before calling base.Cleanup. Each assignment to null goes through
        /// the setters and so raises PropertyChanged.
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
                HazardList.Cleanup();
                HazardList = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// RiskColor, RiskNumber, HazardList, WorkActivity, ParentId, SelectedHazard and
        /// IsExpandable live only on the wrapper, so setting them never touches the entity or the
        /// dirty state and always raises a notification.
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

        public string RiskNumber
        {
            get { return _riskNumber; }
            set
            {
                _riskNumber = value;
                RaisePropertyChanged(() => RiskNumber);
            }
        }

        public SpecialisedObservableCollection<TorvalixHazardDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set
            {
                _hazardList = value;
                RaisePropertyChanged(() => HazardList);
            }
        }

        public TorvalixHazardDetailViewModel WorkActivity
        {
            get { return workActivity; }
            set
            {
                workActivity = value;
                RaisePropertyChanged(() => WorkActivity);
            }
        }

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        public TorvalixHazardDetailViewModel SelectedHazard
        {
            get { return _selectedHazard; }
            set
            {
                _selectedHazard = value;
                RaisePropertyChanged(() => SelectedHazard);
            }
        }

        /// <summary>
        /// OnInitialised sets this to true when hazards exist, and nothing in this class sets it
        /// back to false.
        /// </summary>
        public bool IsExpandable
        {
            get
            {
                return _isExpandable;
            }
            set
            {
                _isExpandable = value;
                RaisePropertyChanged(() => IsExpandable);
            }
        }
    }
}
