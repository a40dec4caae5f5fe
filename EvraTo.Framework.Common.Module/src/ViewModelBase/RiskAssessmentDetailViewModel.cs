/*
 * Builds a risk-assessment summary from the entity's hazard list. Initialisation composes a
 * reference label and wraps each hazard in a child view model. It sums all risk counts and tracks
 * the highest count among active hazards with its description. It averages over every hazard and
 * maps the highest count to a KPI colour. SetWorkActivity then assembles one extra
 * HazardDetailViewModel for the whole activity, sharing the child list and splitting it into
 * separately numbered active and inactive groups.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper for <see cref="RiskAssessmentDetail"/> entity
    /// </summary>
    public partial class RiskAssessmentDetailViewModel : BaseEntityWrapper<RiskAssessmentDetail>
    {
        private SpecialisedObservableCollection<HazardDetailViewModel> _hazardList;
        private string _riskNumber;
        private bool isExpandable;
        private HazardDetailViewModel workActivity;
        private double _sum;
        private KPI _riskColor;

        /// <summary>
        /// Gets or sets AverageRiskCount value of the entity
        /// </summary>
        public double AverageRiskCount
        {
            get { return Entity?.AverageRiskCount ?? 0; }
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
        private void OnInitialised()
        {
            // Example: Originator "AB" and RefNumber 12 give "AB \ 12", since the literal "\\" is
            // a single backslash.
            RiskNumber = (Originator + " \\ " + RefNumber.ToString());
            HazardList = new SpecialisedObservableCollection<HazardDetailViewModel>();
            // Entity is dereferenced directly here, so an entity must be attached. With no hazard
            // list, Sum, the average, IsExpandable and WorkActivity are left unset.
            if (Entity.HazardList != null)
            {
                IsExpandable = true;
                foreach (HazardDetail hazardDetail in Entity.HazardList)
                {
                    // Sum counts inactive hazards too, but only active ones compete for the
                    // maximum. The strict < keeps the first hazard on a tie. Example: active
                    // counts 3, 5, 5 take the description of the first 5.
                    Sum += hazardDetail.RiskCount;
                    if (hazardDetail.IsActive && MaxRiskCount < hazardDetail.RiskCount)
                    {
                        MaxRiskCount = hazardDetail.RiskCount;
                        MaxRiskFactorDescription = hazardDetail.RiskFactorDescription;
                        RiskColor = GetRiskColor(MaxRiskCount);
                    }
                    // Every child carries the composed risk number as ParentId.
                    HazardList.Add(new HazardDetailViewModel(hazardDetail, NavigationContext, false) { ParentId = RiskNumber });
                }
                // The average divides by all hazards. Example: counts 2, 4 and 6 give 4. An empty
                // list gives an average of 0.
                AverageRiskCount = Entity.HazardList.Count > 0 ? (Sum / Entity.HazardList.Count) : 0;
                SetWorkActivity();
            }
            // Recomputed after the loop so RiskColor is set even with no hazard list or no active
            // hazard above the starting MaxRiskCount.
            RiskColor = GetRiskColor(MaxRiskCount);
            SetStartMarkDirty();
        }
        private KPI GetRiskColor(int riskCount)
        {
            // Counts 1 and 2 map to Good, 3 and 4 to Fair, and 5 and 6 to Critical. Anything else,
            // including 0 or a value above 6, falls through to Good.
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Good;
                case 3:
                case 4:
                    return KPI.Fair;
                case 5:
                case 6:
                    return KPI.Critical;
                default:
                    return KPI.Good;
            }
        }
        private void SetWorkActivity()
        {
            WorkActivity = new HazardDetailViewModel(NavigationContext, false);
            // OnInitialised assigns HazardList before calling this, so the branch runs on that
            // path.
            if (HazardList != null)
            {
                WorkActivity.RiskArea = RiskNumber + " " + WorkActivityDescription;
                WorkActivity.ParentRiskFactorDescription = MaxRiskFactorDescription;
                WorkActivity.ParentRiskColor = RiskColor;
                WorkActivity.SystemAreaDescription = SystemAreaDescription;
                if (HazardList != null && HazardList.Any())
                {
                    workActivity.Hazards = HazardList;
                    WorkActivity.ActiveHazards = new SpecialisedObservableCollection<HazardDetailViewModel>();
                    WorkActivity.DeActiveHazards = new SpecialisedObservableCollection<HazardDetailViewModel>();
                    int activeNumber = 0;
                    int deActiveNumber = 0;
                    // The child view models are renumbered in place, with active and inactive
                    // hazards each counted from 1. Example: active, inactive, active get 1, 1 and
                    // 2.
                    foreach (HazardDetailViewModel hazard in HazardList)
                    {
                        if (hazard.IsActive)
                        {
                            activeNumber++;
                            hazard.HazardNumber = activeNumber;
                            WorkActivity.ActiveHazards.Add(hazard);
                        }
                        else if (!hazard.IsActive)
                        {
                            deActiveNumber++;
                            hazard.HazardNumber = deActiveNumber;
                            WorkActivity.DeActiveHazards.Add(hazard);
                        }
                    }
                }
                // The text is cut to three characters only when it is longer than four. For
                // example, 4.333333 shows as "4.3", while 12.5 has exactly four characters and
                // stays "12.5".
                WorkActivity.AvgCount = AverageRiskCount.ToString().Length > 4 ? AverageRiskCount.ToString().Substring(0, 3) : AverageRiskCount.ToString();
                WorkActivity.RagId = RagId;
                WorkActivity.RefNum = RefNumber;
                WorkActivity.WorkActivityDescription = WorkActivityDescription;
                WorkActivity.WorkActivityId = WorkActivityId;
                WorkActivity.SystemAreaId = SystemAreaId;
                WorkActivity.RraId = RraId;
            }
            WorkActivity.SetStartMarkDirty();
        }
    }
}
