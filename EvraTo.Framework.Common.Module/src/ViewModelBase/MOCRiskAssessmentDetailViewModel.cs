/*
 * Wraps a risk assessment detail entity for binding. Most properties read and write straight
 * through to the entity, mark the wrapper dirty only when a value changes, and raise change
 * notification either way. The constructor runs OnInitialised, which builds a hazard view model
 * for each hazard on the entity, totals their risk counts into Sum and an average, and raises the
 * maximum count from active hazards. It then maps that maximum to a KPI colour. SetWorkActivity
 * then builds one extra hazard view model that summarises the assessment and splits the hazard
 * list into active and inactive sets, each numbered on its own. Cleanup releases the selected
 * hazard, the summary and the list before handing over to the base class.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCRiskAssessmentDetailViewModel : BaseEntityWrapper<MOCRiskAssessmentDetail>
    {
        #region private fields

        /// <summary>
        /// Set from the highest risk count via GetRiskColor and held here rather than on the
        /// entity, so changing it never marks the wrapper dirty.
        /// </summary>
        private KPI _riskColor;
        /// <summary>
        /// Built once in OnInitialised and also handed to each hazard view model as its ParentId.
        /// </summary>
        private string _riskNumber;
        /// <summary>
        /// Holds one hazard view model per entity hazard, in entity order, and is also assigned to
        /// the summary's Hazards by SetWorkActivity.
        /// </summary>
        private SpecialisedObservableCollection<MOCHazardDetailViewModel> _hazardList;
        /// <summary>
        /// Backing field of WorkActivity; SetWorkActivity writes through both this field and the
        /// property, which refer to the same object.
        /// </summary>
        private MOCHazardDetailViewModel workActivity;
        private string _parentId;
        private MOCHazardDetailViewModel _selectedHazard;
        private int _hzNum;
        /// <summary>
        /// Running total of every hazard's risk count, active or not; it is never reset, so it
        /// relies on OnInitialised running once per instance.
        /// </summary>
        private double _sum;
        private bool isExpandable;

        #endregion

    
        #region Props

        /// <summary>
        /// Pattern shared by the entity properties below: with no entity the getter returns null
        /// and the setter does nothing. Otherwise the value is written and the wrapper marked dirty
        /// only when it differs, yet PropertyChanged is raised on every set, so assigning the same
        /// value still refreshes the view.
        /// </summary>
        public string MrkId
        {
            get => Entity?.MrkId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MrkId, value))
                    {
                        Entity.MrkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MrkId);
                }
            }
        }
      
        public string ModId
        {
            get => Entity?.ModId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string RavId
        {
            get => Entity?.RavId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RavId, value))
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
            get => Entity?.RagId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RagId, value))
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
            get => Entity?.WorkActivityId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkActivityId, value))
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
            get => Entity?.WorkActivityDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkActivityDescription, value))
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
            get => Entity?.SystemAreaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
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
            get => Entity?.SystemAreaDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaDescription, value))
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
            get => Entity?.Originator;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Originator);
                }
            }
        }

        /// <summary>
        /// Returns 0 when there is no entity; the number forms the suffix of RiskNumber.
        /// </summary>
        public int RefNumber
        {
            get => Entity?.RefNumber ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RefNumber, value))
                    {
                        Entity.RefNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RefNumber);
                }
            }
        }

        public int Interval
        {
            get => Entity?.Interval ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        /// <summary>
        /// Nullable, so Equals treats two nulls as equal and clearing an already empty date does
        /// not mark the wrapper dirty.
        /// </summary>
        public DateTime? LastAssessment
        {
            get => Entity?.LastAssessment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastAssessment, value))
                    {
                        Entity.LastAssessment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAssessment);
                }
            }
        }

        /// <summary>
        /// Copied once onto the summary WorkActivity by SetWorkActivity during initialisation.
        /// </summary>
        public DateTime? NextAssessment
        {
            get => Entity?.NextAssessment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextAssessment, value))
                    {
                        Entity.NextAssessment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NextAssessment);
                }
            }
        }

        public bool IsActive
        {
            get => Entity?.IsActive ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string MaxRiskFactorDescription
        {
            get => Entity?.MaxRiskFactorDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxRiskFactorDescription, value))
                    {
                        Entity.MaxRiskFactorDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxRiskFactorDescription);
                }
            }
        }

        /// <summary>
        /// Starts from the entity's stored value; OnInitialised only raises it when an active
        /// hazard has a higher count, so a stored value above every hazard survives.
        /// </summary>
        public int MaxRiskCount
        {
            get => Entity?.MaxRiskCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxRiskCount, value))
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
            get => Entity?.AverageRiskFactorDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AverageRiskFactorDescription, value))
                    {
                        Entity.AverageRiskFactorDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AverageRiskFactorDescription);
                }
            }
        }

        /// <summary>
        /// Computed over all hazards, active and inactive, by OnInitialised; its string form
        /// becomes the summary's AvgCount.
        /// </summary>
        public double AverageRiskCount
        {
            get => Entity?.AverageRiskCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AverageRiskCount, value))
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
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string EtdId
        {
            get => Entity?.EtdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EtdId, value))
                    {
                        Entity.EtdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EtdId);
                }
            }
        }
        #endregion


        #region Initialize

        /// <summary>
        /// Called once from the constructor and needs a non-null Entity, since Entity.HazardList is
        /// read without a check. When the entity has no hazard list, HazardList stays empty, no
        /// summary WorkActivity is built and IsExpandable keeps its stored value.
        /// </summary>
        private void OnInitialised()
        {
            // The C# literal escapes the backslash, so one backslash sits between spaces:
            // Originator AB and RefNumber 7 give AB \ 7. A null Originator leaves the text
            // starting with the separator.
            RiskNumber = Originator + " \\ " + RefNumber;
            // Created even when the entity has no hazards, so bindings and SetWorkActivity see an
            // empty collection rather than null.
            HazardList = new SpecialisedObservableCollection<MOCHazardDetailViewModel>();
            if (Entity.HazardList != null)
            {
                // A non-null list marks the row expandable even when it is empty; because
                // IsExpandable lives on the entity, a change here also adds dirtiness.
                IsExpandable = true;
                foreach (var hazard in Entity.HazardList)
                {
                    // Every hazard adds to the total, whatever its HazardActive flag.
                    Sum = Sum + hazard.RiskCount;
                    // Only active hazards can raise the maximum, and the strict comparison keeps
                    // the first hazard on ties. With active counts 4, 5, 5 the maximum becomes 5
                    // and its description comes from the first 5; counts at or below the stored
                    // MaxRiskCount change nothing.
                    if (MaxRiskCount < hazard.RiskCount && hazard.HazardActive)
                    {
                        MaxRiskCount = hazard.RiskCount;
                        MaxRiskFactorDescription = hazard.RiskFactorDescription;
                        RiskColor = GetRiskColor(MaxRiskCount);
                    }
                    // Each hazard view model is built with false as its third argument and tagged
                    // with this assessment's RiskNumber as ParentId.
                    HazardList.Add(new MOCHazardDetailViewModel(hazard,NavigationContext,false) { ParentId = RiskNumber});
                }
                // Integer sum over integer count would truncate, but Sum is a double, so hazards
                // scoring 3 and 4 give 3.5. An empty list gives an average of 0.
                AverageRiskCount = Entity.HazardList.Count > 0 ? Sum / Entity.HazardList.Count : 0;
                // Runs after the loop so the summary sees the finished HazardList,
                // MaxRiskFactorDescription and AverageRiskCount, along with the RiskColor current
                // at this point.
                SetWorkActivity();
            }
            // Recomputed here so the colour also follows the entity's stored MaxRiskCount when
            // there is no hazard list or no active hazard raised it.
            RiskColor = GetRiskColor(MaxRiskCount);
            // Called only after every setter above, each of which may have called
            // AddConditionalIsDirty.
            SetStartMarkDirty();
        }
        /// <summary>
        /// Maps counts 1 to 2 to NoIssues, 3 to 4 to Warning and 5 to 6 to CriticalWarning. Zero,
        /// negatives and anything above 6 fall to NoIssues, so a count of 7 gets the same colour as
        /// 1.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.NoIssues;
                case 3:
                case 4:
                    return KPI.Warning;
                case 5:
                case 6:
                    return KPI.CriticalWarning;
                default:
                    return KPI.NoIssues;
            }
         
        }
        /// <summary>
        /// Builds a hazard view model with no entity that summarises the whole assessment. It reads
        /// HazardList, RiskColor, MaxRiskFactorDescription and AverageRiskCount, so it must run
        /// after OnInitialised has filled them.
        /// </summary>
        private void SetWorkActivity()
        {
            WorkActivity = new MOCHazardDetailViewModel(NavigationContext, false);
            if( HazardList != null)
            {
            // Label is RiskNumber and the work activity description joined by a space, such as AB
            // \ 7 followed by the description.
            WorkActivity.RiskArea = RiskNumber + " " + WorkActivityDescription;
            WorkActivity.ParentriskFactorDescription = MaxRiskFactorDescription;
            WorkActivity.ParentRiskColor = RiskColor;
            WorkActivity.NextAssessment = NextAssessment;
            WorkActivity.SystemAreaDescription = SystemAreaDescription;
                if (HazardList != null)
                {
                    // With an empty list the summary's Hazards, ActiveHazards and DeActiveHazards
                    // are left unassigned.
                    if (HazardList.Any())
                    {
                        workActivity.Hazards = HazardList;
                        WorkActivity.ActiveHazards = new SpecialisedObservableCollection<MOCHazardDetailViewModel>();
                        WorkActivity.DeActiveHazards = new SpecialisedObservableCollection<MOCHazardDetailViewModel>();
                        // Active and inactive hazards are numbered separately from 1 in list
                        // order, so flags active, inactive, active give numbers 1, 1, 2. The
                        // numbers are written onto the hazard view models themselves and replace
                        // any earlier HazardNumber.
                        int activeHazardNumber = 0;
                        int deActiveHazardNumber = 0;
                        foreach (var hazards in HazardList)
                    {
                            if (hazards.HazardActive)
                            {
                                activeHazardNumber++;
                                hazards.HazardNumber = activeHazardNumber;
                                workActivity.ActiveHazards.Add(hazards);
                            }
                            else if (!hazards.HazardActive)
                            {
                                deActiveHazardNumber++;
                                hazards.HazardNumber = deActiveHazardNumber;
                                workActivity.DeActiveHazards.Add(hazards);
                            }
                        }

                    }
                }
            
           
            // Text form of the average, cut to its first three characters when longer than four:
            // 3.5 and 3.75 stay as they are, while 10 / 3 prints as 3.3333333333333335 and becomes
            // 3.3. ToString follows the current culture, so the decimal separator can differ.
            WorkActivity.AvgCount = AverageRiskCount.ToString();
                if (WorkActivity.AvgCount.Length > 4)
                {
                    WorkActivity.AvgCount = WorkActivity.AvgCount.Substring(0, 3);
                }
                // Both RAGId and RagId receive the same value, one read from the entity directly
                // and one through the wrapper property.
                WorkActivity.RAGId = Entity.RagId;
                WorkActivity.RagId = RagId;
                WorkActivity.RefNum = RefNumber;
                WorkActivity.WorkActivityDescription = WorkActivityDescription;
                WorkActivity.WorkActivityId = WorkActivityId;
                WorkActivity.SystemAreaId = SystemAreaId;
                WorkActivity.MRkId = MrkId;
            }
          
            // Called after all the summary's setters have run, matching the order used at the end
            // of OnInitialised.
            WorkActivity.SetStartMarkDirty();
        }
        /// <summary>
        /// Flags every hazard view model as deleted but leaves each one in HazardList; a null or
        /// empty list does nothing. ToList takes a snapshot, so the loop runs over a copy of the
        /// item references.
        /// </summary>
        public void DeleteHazards()
        {
            if(_hazardList != null)
            {
                if(_hazardList.Any())
                {
                    _hazardList.ToList().ForEach(h => h.IsDeleted = true);
                }
            } 
        }

        #endregion Initialize 

        #region Cleanup



        /// <summary>
        /// Releases child view models before calling base.Cleanup and clears each reference
        /// afterwards, so a second call finds them null and skips them.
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
            //Delete the hazard list objects
            if (HazardList != null)
            {
                HazardList.Reset();
                HazardList.Cleanup();
                HazardList = null;
            }
            base.Cleanup();
        }

        #endregion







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

        public SpecialisedObservableCollection<MOCHazardDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set
            {
                _hazardList = value;
                RaisePropertyChanged(() => HazardList);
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

        public MOCHazardDetailViewModel SelectedHazard
        {
            get { return _selectedHazard; }
            set
            {
                _selectedHazard = value;
                RaisePropertyChanged(() => SelectedHazard);
            }
        }

        /// <summary>
        /// Raises notification on every addition made during OnInitialised.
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
        /// Unlike the neighbouring view-only properties, this one is stored on the entity, so a
        /// change marks the wrapper dirty.
        /// </summary>
        public bool IsExpandable
        {
            get { return Entity != null ? Entity.IsExpandable : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExpandable, value))
                    {
                        Entity.IsExpandable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsExpandable);
                }
            }
        }

        /// <summary>
        /// Null until SetWorkActivity runs, which happens only when the entity has a hazard list,
        /// and null again after Cleanup.
        /// </summary>
        public MOCHazardDetailViewModel WorkActivity
        {
            get { return workActivity; }
            set
            {
                workActivity = value;
                RaisePropertyChanged(() => WorkActivity);
            }
        }

        /// <summary>
        /// Passes fixed false and true arguments to the base alongside isStartMarkingDirty, then
        /// runs OnInitialised, so all derived values are ready once construction returns.
        /// </summary>
        public MOCRiskAssessmentDetailViewModel(MOCRiskAssessmentDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
