/*
 * Provides one extension method that applies a master report rule's on/off state to a vessel's
 * report rules. It looks first in VesselReportRules by master rule id and, on a match, only sets
 * IsActive. Otherwise, when turning a rule on, it either moves a matching entry out of
 * UnMappedVesselRules and re-adds it with its HobReportRuleId, or adds a new rule without one.
 * Turning off a rule the vessel does not yet hold changes nothing.
 */
using System.Linq;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.Helper
{
    public static class ExtensionMethods
    {
        #region ReportRules

        /// <summary>
        /// IsActive param has been sent extra just in case there is any flow later which doesnt
        /// directly have isActive property inside.
        /// </summary>
        public static void UpdateVesselReportRuleDetails(this CrewVesselDetailViewModel vesselDetails, HobReportMasterRuleDetailsViewModel masterRulesDetails, string hobGroupId, bool isActive, INavigationContext navigationContext)
        {
            // The rule list is created on first use, so callers need not initialise it.
            if (vesselDetails.VesselReportRules == null)
            {
                vesselDetails.VesselReportRules = new SpecialisedObservableCollection<HobGroupReportRuleDetailsViewModel>(navigationContext);
            }

            // Rules are matched by ReportRuleMasterId against the master rule's HMRId; with
            // duplicates, only the first match is updated.
            if(vesselDetails.VesselReportRules.Any(x => x.ReportRuleMasterId == masterRulesDetails.HMRId))
            {
                var ruleDetails = vesselDetails.VesselReportRules.FirstOrDefault(x => x.ReportRuleMasterId == masterRulesDetails.HMRId);
                // This branch handles both switching on and switching off, and keeps the existing
                // entry instead of adding another.
                ruleDetails.IsActive = isActive;
            }
            else
            {
                //Check if its mapped before in backend and we are turning it on again
                if (isActive)
                {
                    // Example: HMRId "R1" is absent from VesselReportRules but present in
                    // UnMappedVesselRules with isActive true, so the unmapped entry is removed and
                    // re-added as an active rule carrying its existing HobReportRuleId.
                    if (vesselDetails.UnMappedVesselRules != null && vesselDetails.UnMappedVesselRules.Any(x => x.ReportRuleMasterId == masterRulesDetails.HMRId))
                    {
                        var matchedUnMappedRule = vesselDetails.UnMappedVesselRules.FirstOrDefault(x => x.ReportRuleMasterId == masterRulesDetails.HMRId);

                        if(matchedUnMappedRule != null)
                        {
                            // Removing the entry first keeps the same master rule from sitting in
                            // both lists.
                            vesselDetails.UnMappedVesselRules.Remove(matchedUnMappedRule);

                            // Carrying HobReportRuleId over ties the re-added rule to the id the
                            // unmapped entry held, rather than producing a rule with no id as in
                            // the other add below.
                            vesselDetails.VesselReportRules.Add(new HobGroupReportRuleDetailsViewModel(new HobGroupReportRuleDetails()
                            {
                                IsActive = isActive,
                                ReportRuleMasterId = masterRulesDetails.HMRId,
                                VesselId = vesselDetails.VesselId,
                                CrewPoolId = hobGroupId,
                                ReportMasterRuleName = masterRulesDetails.HMRName,
                                ReportMasterRuleDescription = masterRulesDetails.HMRDescriprion,
                                HobReportRuleId = matchedUnMappedRule.HobReportRuleId
                            }, navigationContext));
                        }                       
                    }
                    else
                    {
                        //it means its definitely a fresh add which hasnt been mapped to backend
                        vesselDetails.VesselReportRules.Add(new HobGroupReportRuleDetailsViewModel(new HobGroupReportRuleDetails()
                        {
                            IsActive = isActive,
                            ReportRuleMasterId = masterRulesDetails.HMRId,
                            VesselId = vesselDetails.VesselId,
                            CrewPoolId = hobGroupId,
                            ReportMasterRuleName = masterRulesDetails.HMRName,
                            ReportMasterRuleDescription = masterRulesDetails.HMRDescriprion                            
                        }, navigationContext));
                    }
                }
                          
            }
        }

        #endregion
    }
}
