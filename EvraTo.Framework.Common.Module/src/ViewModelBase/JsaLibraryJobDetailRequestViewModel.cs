/*
 * Wraps several job-safety-analysis contract objects in view models whose properties read from and
 * write to the wrapped Entity. While no Entity is set, they return null, zero or false and ignore
 * writes. Each setter stores a differing value on the Entity and calls AddConditionalIsDirty, and
 * it raises a change notification whenever an Entity exists, even when the value did not change.
 * JSARiskAssessmentDetailViewModel adds derived state: on construction, OnInitialised wraps the
 * entity's hazards, totals and averages their risk counts, and finds the highest active risk and
 * its colour. SetWorkActivity then builds a summary row that groups and numbers those hazards, and
 * Cleanup releases that derived state before the base cleanup runs.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region JobSafetyAnalysis

    #region JsaLibraryJobDetailRequestViewModel

    /// <summary>
    /// Request wrapper carrying a risk assessment filter, a vessel id and an active flag, each
    /// mapped straight onto the entity.
    /// </summary>
    public class JsaLibraryJobDetailRequestViewModel : BaseEntityWrapper<JsaLibraryJobDetailRequest>
    {
        public RiskAssessment? RiskAssessmentFilter
        {
            get
            {
                // Null-conditional access makes the result null both when the entity is missing
                // and when its filter is unset.
                return Entity?.RiskAssessmentFilter;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the nullable values by value, so assigning the same
                    // filter twice leaves the dirty state alone.
                    if (!object.Equals(Entity.RiskAssessmentFilter, value))
                    {
                        Entity.RiskAssessmentFilter = value;
                        // Only a real change reaches AddConditionalIsDirty; whatever condition it
                        // applies is decided in the base class.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so bindings are notified on every write
                    // while an entity exists, changed or not.
                    RaisePropertyChanged(() => RiskAssessmentFilter);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public bool? IsActive
        {
            get
            {
                return Entity?.IsActive;
            }
            set
            {
                // With no entity the write is dropped silently, and no change notification is
                // raised either.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
    }

    #endregion

    #region JSANavigationParameterRequestViewModel
    /// <summary>
    /// Request wrapper holding the JjdId and VesselId used for navigation; both follow the same
    /// guarded write-and-notify pattern.
    /// </summary>
    public class JSANavigationParameterRequestViewModel : BaseEntityWrapper<JSANavigationParameterRequest>
    {
        public string JjdId
        {
            get
            {
                return Entity?.JjdId;
            }
            set
            {
                if (Entity != null)
                {
                    // For strings, object.Equals uses ordinal text equality, so a different string
                    // instance with the same text is not treated as a change.
                    if (!object.Equals(Entity.JjdId, value))
                    {
                        Entity.JjdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JjdId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
    }
    #endregion

    #region JSANavigationParameterResponseViewModel

    /// <summary>
    /// Response wrapper for the same navigation, adding vessel name, site, reference number, status
    /// id and a deleted flag to the two ids.
    /// </summary>
    public class JSANavigationParameterResponseViewModel : BaseEntityWrapper<JSANavigationParameterResponse>
    {
        public string JjdId
        {
            get
            {
                return Entity?.JjdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JjdId, value))
                    {
                        Entity.JjdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JjdId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string UpdatedSite
        {
            get
            {
                return Entity?.UpdatedSite;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }

        public int ReferenceNumber
        {
            get
            {
                // Value-type properties cannot be null, so a missing entity reads as 0 here rather
                // than null.
                return Entity != null ? Entity.ReferenceNumber : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }

        public string JsaStatusId
        {
            get
            {
                return Entity?.JsaStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JsaStatusId, value))
                    {
                        Entity.JsaStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaStatusId);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                // The short-circuit means a missing entity reads as not deleted.
                return Entity != null && Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value; clearing an already clear flag
                    // does not mark the wrapper dirty.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
    }

    #endregion

    #region JSARiskAssessmentDetailViewModel

    public partial class JSARiskAssessmentDetailViewModel : BaseEntityWrapper<JSARiskAssessmentDetail>
    {
        /// <summary>
        /// Entity-backed properties run from here to IsDeleted; the derived state further down
        /// lives in fields on the view model instead.
        /// </summary>
        public string JraId
        {
            get
            {
                return Entity?.JraId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JraId, value))
                    {
                        Entity.JraId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JraId);
                }
            }
        }

        public string JobId
        {
            get
            {
                return Entity?.JobId;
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
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string RavId
        {
            get
            {
                return Entity?.RavId;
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
                    RaisePropertyChanged(() => RavId);
                }
            }
        }

        public string RagId
        {
            get
            {
                return Entity?.RagId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RagId, value))
                    {
                        Entity.RagId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagId);
                }
            }
        }

        public string WorkActivityId
        {
            get
            {
                return Entity?.WorkActivityId;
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
                    RaisePropertyChanged(() => WorkActivityId);
                }
            }
        }

        public string WorkActivityDescription
        {
            get
            {
                return Entity?.WorkActivityDescription;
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
                    RaisePropertyChanged(() => WorkActivityDescription);
                }
            }
        }

        public string SystemAreaId
        {
            get
            {
                return Entity?.SystemAreaId;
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
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaDescription
        {
            get
            {
                return Entity?.SystemAreaDescription;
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
                    RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }

        public string Originator
        {
            get
            {
                // Originator forms the first half of RiskNumber in OnInitialised.
                return Entity?.Originator;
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
                    RaisePropertyChanged(() => Originator);
                }
            }
        }

        public int RefNumber
        {
            get
            {
                // RefNumber forms the second half of RiskNumber and is copied to the work activity
                // row as RefNum.
                return Entity != null ? Entity.RefNumber : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RefNumber, value))
                    {
                        Entity.RefNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RefNumber);
                }
            }
        }
        /// <summary>
        /// Backing fields kept on the view model rather than on the entity; their values are
        /// produced by OnInitialised and SetWorkActivity, not read from the contract.
        /// </summary>
        private KPI _riskColor;
        private string _riskNumber;
        private SpecialisedObservableCollection<JSAHazardDetailViewModel> _hazardList;
        /// <summary>
        /// Backs WorkActivity; SetWorkActivity reaches the same object both through this field and
        /// through the WorkActivity property.
        /// </summary>
        private JSAHazardDetailViewModel workActivity;
        private string _parentId;
        private JSAHazardDetailViewModel _selectedHazard;
        private int _hzNum;
        /// <summary>
        /// Running total of every hazard's RiskCount, active or not, filled in by OnInitialised and
        /// then divided by the hazard count to give AverageRiskCount.
        /// </summary>
        private double _sum;
        public int Interval
        {
            get
            {
                return Entity != null ? Entity.Interval : 0;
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
                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        public DateTime? LastAssessment
        {
            get
            {
                return Entity?.LastAssessment;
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
                    RaisePropertyChanged(() => LastAssessment);
                }
            }
        }

        public DateTime? NextAssessment
        {
            get
            {
                return Entity?.NextAssessment;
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
                    RaisePropertyChanged(() => NextAssessment);
                }
            }
        }

        public string MaxRiskFactorDescription
        {
            get
            {
                return Entity?.MaxRiskFactorDescription;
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
                    RaisePropertyChanged(() => MaxRiskFactorDescription);
                }
            }
        }

        public int MaxRiskCount
        {
            get
            {
                // Starts from the entity's stored value, and OnInitialised only ever raises it, so
                // a stored maximum above every active hazard's count is kept.
                return Entity != null ? Entity.MaxRiskCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxRiskCount, value))
                    {
                        Entity.MaxRiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxRiskCount);
                }
            }
        }

        public string AverageRiskFactorDescription
        {
            get
            {
                return Entity?.AverageRiskFactorDescription;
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
                    RaisePropertyChanged(() => AverageRiskFactorDescription);
                }
            }
        }

        public double AverageRiskCount
        {
            get
            {
                // Set by OnInitialised as Sum divided by the number of hazards; the work activity
                // row shows it as shortened text.
                return Entity != null ? Entity.AverageRiskCount : 0.0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AverageRiskCount, value))
                    {
                        Entity.AverageRiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageRiskCount);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity != null && Entity.IsDeleted;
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
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Runs from every constructor after the base has been constructed. It derives RiskNumber,
        /// wraps each hazard, accumulates Sum, and tracks the highest RiskCount among active
        /// hazards together with that hazard's RiskFactorDescription. Inactive hazards still count
        /// toward Sum and the average, but never toward the maximum.
        /// </summary>
        private void OnInitialised()
        {
            // The C# literal "\\" is a single backslash, so Originator "AB" with RefNumber 12
            // gives "AB \ 12".
            RiskNumber = Originator + " \\ " + RefNumber.ToString();
            // A new empty collection is created even when the entity has no hazards, so HazardList
            // is non-null after construction.
            HazardList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();
            // Without a hazard list, IsExpandable stays false, AverageRiskCount keeps its stored
            // value and SetWorkActivity is not called, leaving WorkActivity unset.
            if (Entity.HazardList != null)
            {
                IsExpandable = true;
                foreach (JSAHazardDetail item in Entity.HazardList)
                {
                    // Example: hazards with RiskCount 2, 5 and 3 give Sum 10, whatever their
                    // active flags.
                    Sum += item.RiskCount;
                    if (item.HazardActive)
                    {
                        // The strict comparison keeps the first hazard that reaches a maximum.
                        // Example: active counts 4, 6, 6 with a starting MaxRiskCount of 0 take 4,
                        // then 6, and the description comes from the second hazard, not the third.
                        if (MaxRiskCount < item.RiskCount)
                        {
                            MaxRiskCount = item.RiskCount;
                            MaxRiskFactorDescription = item.RiskFactorDescription;
                            RiskColor = GetRiskColor(MaxRiskCount);
                        }
                    }
                    // Each hazard wrapper receives this assessment's RiskNumber as its ParentId,
                    // so RiskNumber must be computed before the loop.
                    HazardList.Add(new JSAHazardDetailViewModel(item, NavigationContext, false)
                    {
                        ParentId = RiskNumber
                    });
                }
                // Sum is a double, so the division is floating point: 10 over 3 hazards gives
                // 3.333…, while an empty but non-null list gives 0.0 / 0, which is NaN.
                AverageRiskCount = Sum / Entity.HazardList.Count;
                // GetRiskColor depends only on its argument, so the repeated calls here and below
                // agree with the value set inside the loop.
                RiskColor = GetRiskColor(MaxRiskCount);
                // Runs after AverageRiskCount, MaxRiskFactorDescription and RiskColor are final,
                // because SetWorkActivity copies those values into the row.
                SetWorkActivity();
            }
            RiskColor = GetRiskColor(MaxRiskCount);
            // Called last, after every derived value above has been written through the property
            // setters.
            SetStartMarkDirty();
        }

        /// <summary>
        /// Maps a risk count to a KPI band: 1–2 Low, 3–4 Medium, 5–6 High. Anything else falls to
        /// Low, including 0 (when no active hazard raised the maximum), negatives and values above
        /// 6.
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
                    return KPI.Medium;
                case 5:
                case 6:
                    return KPI.High;
                default:
                    return KPI.Low;
            }
        }

        /// <summary>
        /// Builds a new JSAHazardDetailViewModel as the summary row for this assessment, copying
        /// header values and splitting the hazard wrappers into active and inactive lists. The same
        /// wrapper instances appear in HazardList, in Hazards and in one of the two split lists, so
        /// a change to a hazard shows in all of them.
        /// </summary>
        private void SetWorkActivity()
        {
            WorkActivity = new JSAHazardDetailViewModel(NavigationContext, false);
            if (HazardList != null)
            {
                // Example: RiskNumber "AB \ 12" with description "Welding" gives RiskArea "AB \ 12
                // Welding".
                WorkActivity.RiskArea = RiskNumber + " " + WorkActivityDescription;
                WorkActivity.ParentriskFactorDescription = MaxRiskFactorDescription;
                WorkActivity.ParentRiskColor = RiskColor;
                WorkActivity.NextAssessment = NextAssessment;
                WorkActivity.SystemAreaDescription = SystemAreaDescription;
                if (HazardList != null && HazardList.Any())
                {
                    // Hazards receives the HazardList collection itself rather than a copy.
                    workActivity.Hazards = HazardList;
                    WorkActivity.ActiveHazards = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();
                    WorkActivity.DeActiveHazards = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();
                    // Active and inactive hazards are numbered separately from 1, in list order:
                    // the sequence active, inactive, active gets numbers 1, 1, 2.
                    int hazAct = 0;
                    int hazDe = 0;
                    foreach (JSAHazardDetailViewModel hzrItem in HazardList)
                    {
                        if (hzrItem.HazardActive)
                        {
                            hazAct++;
                            // HazardNumber is written onto the shared wrapper, so the numbering
                            // also shows on the same item inside HazardList.
                            hzrItem.HazardNumber = hazAct;
                            workActivity.ActiveHazards.Add(hzrItem);
                        }
                        else
                        {
                            if (!hzrItem.HazardActive)
                            {
                                hazDe++;
                                hzrItem.HazardNumber = hazDe;
                                workActivity.DeActiveHazards.Add(hzrItem);
                            }
                        }
                    }
                }
                // AvgCount is text, and values longer than four characters are cut to their first
                // three. Example: 3.333… becomes "3.3", while "2.25" (exactly four characters) and
                // "NaN" are kept whole.
                WorkActivity.AvgCount = AverageRiskCount.ToString();
                if (WorkActivity.AvgCount.Length > 4)
                {
                    WorkActivity.AvgCount = WorkActivity.AvgCount.Substring(0, 3);
                }
                // RAGId and RagId both receive the same id, one read from the entity directly and
                // one through the property that returns it.
                WorkActivity.RAGId = Entity.RagId;
                WorkActivity.RagId = RagId;
                WorkActivity.RefNum = RefNumber;
                WorkActivity.WorkActivityDescription = WorkActivityDescription;
                WorkActivity.WorkActivityId = WorkActivityId;
                WorkActivity.SystemAreaId = SystemAreaId;
                WorkActivity.JRaId = JraId;
            }
            // Called whether or not the row was filled in, and only after all its values are set.
            WorkActivity.SetStartMarkDirty();
        }

        /// <summary>
        /// Releases derived state in order: the selected hazard, then the work activity row, then
        /// the hazard list, and finally the base cleanup. Each reference is nulled after its
        /// cleanup, so a second call skips what is already gone.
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
                // Reset runs before Cleanup on the collection; the wrappers it holds are the same
                // instances the work activity row referenced.
                HazardList.Reset();
                HazardList.Cleanup();
                HazardList = null;
            }
            base.Cleanup();
        }
        private bool isExpandable;

        private bool _isExpandable;
        /// <summary>
        /// Becomes true in OnInitialised only when the entity carries a non-null hazard list.
        /// </summary>
        public bool IsExpandable
        {
            get { return _isExpandable; }
            set { Set(() => IsExpandable, ref _isExpandable, value); }
        }

        /// <summary>
        /// The work activity row shown above the hazards; SetWorkActivity rebuilds it.
        /// </summary>
        public JSAHazardDetailViewModel WorkActivity
        {
            get { return workActivity; }
            set { Set(() => WorkActivity, ref workActivity, value); }
        }

        /// <summary>
        /// Not stored on the entity; OnInitialised builds it from Entity.HazardList.
        /// </summary>
        public SpecialisedObservableCollection<JSAHazardDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set { Set(() => HazardList, ref _hazardList, value); }
        }

        public KPI RiskColor
        {
            get { return _riskColor; }
            // Set from GetRiskColor(MaxRiskCount) and copied into the work activity row as
            // ParentRiskColor.
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        public string RiskNumber
        {
            get { return _riskNumber; }
            set { Set(() => RiskNumber, ref _riskNumber, value); }
        }

        /// <summary>
        /// Cleanup releases it before the work activity row and the hazard list.
        /// </summary>
        public JSAHazardDetailViewModel SelectedHazard
        {
            get { return _selectedHazard; }
            set { Set(() => SelectedHazard, ref _selectedHazard, value); }
        }

        public double Sum
        {
            // Writing Sum after construction changes neither AverageRiskCount nor the row, because
            // both read it only during OnInitialised.
            get { return _sum; }
            set { Set(() => Sum, ref _sum, value); }
        }

        public JSARiskAssessmentDetailViewModel()
        {
            // Like the other constructors, it ends by running OnInitialised.
            OnInitialised();
        }

        public JSARiskAssessmentDetailViewModel(JSARiskAssessmentDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Passes isStartMarkingDirty to the base along with fixed false and true arguments, then
        /// derives state in the same way as the other constructors.
        /// </summary>
        public JSARiskAssessmentDetailViewModel(JSARiskAssessmentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
    #endregion

    #region JSASimultaneousJobRequestViewModel

    /// <summary>
    /// Request wrapper for simultaneous jobs, with a vessel id, a nullable date range and a job id.
    /// </summary>
    public class JSASimultaneousJobRequestViewModel : BaseEntityWrapper<JSASimultaneousJobRequest>
    {
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public DateTime? StartDate
        {
            get
            {
                return Entity?.StartDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Nullable DateTime compares by value through object.Equals; null against null
                    // counts as equal and causes no dirty mark.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return Entity?.EndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string JobId
        {
            get
            {
                return Entity?.JobId;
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
                    RaisePropertyChanged(() => JobId);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Single-property request wrapper; base.Entity is the same Entity that the other wrappers read
    /// unqualified.
    /// </summary>
    public class RiskAssessmentFilterRequestViewModel : BaseEntityWrapper<RiskAssessmentFilterRequest>
    {
        public string WorkActivityName
        {
            get
            {
                return base.Entity?.WorkActivityName;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WorkActivityName, value))
                    {
                        base.Entity.WorkActivityName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkActivityName);
                }
            }
        }
    }

    #endregion
}
