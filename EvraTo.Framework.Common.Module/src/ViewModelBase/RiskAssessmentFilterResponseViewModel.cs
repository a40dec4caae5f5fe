/*
 * Wraps one risk-assessment filter result for display. The entity's reference, site, activity,
 * system-area, risk count and residual-risk fields are exposed as properties that write through to
 * the entity and mark it dirty only on change. Construction runs OnInitialised. It builds a
 * RiskNumber label from the updated site and the reference number, sets up an empty hazard list,
 * and maps RiskCount to a green, amber or red RiskColor through GetRiskColor. RiskColor,
 * RiskNumber and HazardList are kept only on the view model, while IsExpandable is stored on the
 * entity.
 */
using System.Linq;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RiskAssessmentFilterResponseViewModel:BaseEntityWrapper<RiskAssessmentFilterResponse>
    {
        /// <summary>
        /// Passes isStartMarkingDirty to the base wrapper unchanged. OnInitialised then runs once
        /// the entity is in place, so its derived values read real entity data.
        /// </summary>
        public RiskAssessmentFilterResponseViewModel(RiskAssessmentFilterResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region Private fields

        private SpecialisedObservableCollection<GenericHazardsDetailViewModel> _hazardList;
        private KPI _riskColor;
        private string _riskNumber;
        private bool isExpandable;
        #endregion
        #region Private Methods
        /// <summary>
        /// Maps a risk count to a traffic-light value. 1 or 2 gives Green, 3 or 4 gives Amber, and
        /// 5 or 6 gives Red. Any other count, including 0, negatives and anything above 6, falls to
        /// the default and gives Green, so a result with no count shows as Green.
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
                default:
                    return KPI.Green;
            }
        }

        #endregion
        /// <summary>
        /// The hazard list is cleaned up and released before base.Cleanup, matching the teardown
        /// order of the other wrappers.
        /// </summary>
        public override void Cleanup()
        {
            if (_hazardList != null)
            {
                _hazardList.Cleanup();
                _hazardList = null;
            }
            base.Cleanup();
        }
        public string RagId
        {
            get { return Entity == null ? null : Entity.RagId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RagId, value))
                    {
                        Entity.RagId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagId);
                }
            }
        }

        /// <summary>
        /// Reads 0 when there is no entity, which OnInitialised then prints into RiskNumber.
        /// </summary>
        public int RagRef
        {
            get { return Entity == null ? 0 : Entity.RagRef; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RagRef, value))
                    {
                        Entity.RagRef = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagRef);
                }
            }
        }

        public string RagUpdatedSite
        {
            get { return Entity == null ? null : Entity.RagUpdatedSite; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RagUpdatedSite, value))
                    {
                        Entity.RagUpdatedSite = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagUpdatedSite);
                }
            }
        }

        public string RagActivity
        {
            get { return Entity == null ? null : Entity.RagActivity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RagActivity, value))
                    {
                        Entity.RagActivity = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagActivity);
                }
            }
        }

        public string SystemAreaId
        {
            get { return Entity == null ? null : Entity.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaDescription
        {
            get { return Entity == null ? null : Entity.SystemAreaDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaDescription, value))
                    {
                        Entity.SystemAreaDescription = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }

        /// <summary>
        /// The count that drives RiskColor. Changing it through this setter does not recompute the
        /// colour, and only OnInitialised calls GetRiskColor.
        /// </summary>
        public int RiskCount
        {
            get { return Entity == null ? 0 : Entity.RiskCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskCount, value))
                    {
                        Entity.RiskCount = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskCount);
                }
            }
        }

        public string RagResidualRisk
        {
            get { return Entity == null ? null : Entity.RagResidualRisk; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RagResidualRisk, value))
                    {
                        Entity.RagResidualRisk = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagResidualRisk);
                }
            }
        }


        private void OnInitialised()
        {
            // The label is the site text, a spaced backslash, then the reference. For example,
            // site "ABC" and reference 12 give "ABC \ 12". A null site concatenates as empty,
            // giving " \ 12".
            RiskNumber = RagUpdatedSite + " \\ " + RagRef.ToString();
            HazardList = new SpecialisedObservableCollection<GenericHazardsDetailViewModel>();
            if (HazardList != null && HazardList.Any())
            {
                IsExpandable = true;
                foreach (var item in HazardList)
                {
                    if (item.RghActive && RiskCount < item.RghRiskCount)
                    {
                        RiskCount = item.RghRiskCount;
                        RagResidualRisk = item.RghRiskFactor;
                        RiskColor = GetRiskColor(RiskCount);
                    }
                }
            }
            // Computed after the hazard block, so RiskColor always reflects the RiskCount that
            // stands at the end of initialisation. For example, a count of 4 gives Amber.
            RiskColor = GetRiskColor(RiskCount);
            // Called last, after every initial value has been written through the setters.
            SetStartMarkDirty();
        }

        public SpecialisedObservableCollection<GenericHazardsDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set
            {
                _hazardList = value;
                RaisePropertyChanged(() => HazardList);
            }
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
        /// Unlike RiskColor and RiskNumber, this value is stored on the entity. Changing it goes
        /// through the same conditional-dirty path as the other entity-backed properties, and it
        /// reads false when there is no entity.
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
    }
}
