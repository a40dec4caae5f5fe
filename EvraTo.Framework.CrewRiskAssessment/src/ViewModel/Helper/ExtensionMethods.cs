/*
 * Extension helpers for crew hazard risk: filling a crew answer's id, likelihood and severity from
 * crew details and the hazard's answer lists, finding a hazard's answer type from its first
 * answer, and turning the highest risk count across activities into a risk factor key.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.Helper
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// When checkForAnswerType is given, only the branch whose type matches it may run; for
        /// example, answerType "Hours" with checkForAnswerType "Number of airports" leaves
        /// crewAnswer unchanged.
        /// </summary>
        public static void UpdateAnswerDetails(this TorvalixHazardAnswerDetail crewAnswer,
            TorvalixHazardDetailViewModel hazard, TorvalixCrewDetailViewModel crewDetails, string answerType,
            string checkForAnswerType = null)
        {
            var updateDetails = false;
            if ((checkForAnswerType == null || (checkForAnswerType == "Number of airports")) &&
                answerType == "Number of airports" && crewDetails != null &&
                !string.IsNullOrWhiteSpace(crewDetails.NoOfAirportRhtId))
            {
                crewAnswer.RhtId = crewDetails.NoOfAirportRhtId;
                updateDetails = true;
            }
            // answerType cannot equal both strings, so at most one of the two branches assigns
            // RhtId.
            if ((checkForAnswerType == null || (checkForAnswerType == "Hours")) &&
                answerType == "Hours" && crewDetails != null &&
                !string.IsNullOrWhiteSpace(crewDetails.TravelTimeRhtId))
            {
                crewAnswer.RhtId = crewDetails.TravelTimeRhtId;
                updateDetails = true;
            }
            // Values are copied only when this call set the id; generic answers take priority over
            // additional ones, and the first answer with a matching id wins.
            if (updateDetails && !string.IsNullOrWhiteSpace(crewAnswer.RhtId) && hazard != null && hazard.Entity != null &&
                hazard.Entity.GenericHazardAnswerDetails != null &&
                hazard.Entity.GenericHazardAnswerDetails.Any(x => x.RhtId == crewAnswer.RhtId))
            {
                var hazardAnswer = hazard.Entity.GenericHazardAnswerDetails.First(x => x.RhtId == crewAnswer.RhtId);
                crewAnswer.JchLikelihood = hazardAnswer.RhaLikelihood;
                crewAnswer.JchSeverity = hazardAnswer.RhaSeverity;
            }
            else if (updateDetails && !string.IsNullOrWhiteSpace(crewAnswer.RhtId) && hazard != null && hazard.Entity != null &&
                hazard.Entity.AdditionalHazardAnswerDetails != null &&
                hazard.Entity.AdditionalHazardAnswerDetails.Any(x => x.RhtId == crewAnswer.RhtId))
            {
                var hazardAnswer = hazard.Entity.AdditionalHazardAnswerDetails.First(x => x.RhtId == crewAnswer.RhtId);
                crewAnswer.JchLikelihood = hazardAnswer.JarLikelihood;
                crewAnswer.JchSeverity = hazardAnswer.JarSeverity;
            }
        }

        /// <summary>
        /// The answer id comes from the first generic answer if there is one, otherwise from the
        /// first additional answer; it is then matched against the given answer types.
        /// </summary>
        public static string GetHazardAnswerType(this TorvalixHazardDetail torvalixHazardDetail,
            List<GenericHazardAnswerType> answerTypes)
        {
            var isAdditionalHazard = torvalixHazardDetail != null && torvalixHazardDetail.IsAdditionalHazard;
            var isGenericHazard = torvalixHazardDetail != null && torvalixHazardDetail.GenericHazardAnswerDetails != null &&
                                  torvalixHazardDetail.GenericHazardAnswerDetails.Any();
            var isAdditionalAnswerPresent = torvalixHazardDetail != null && torvalixHazardDetail.AdditionalHazardAnswerDetails != null &&
                                            torvalixHazardDetail.AdditionalHazardAnswerDetails.Any();
            var answerValueId = isGenericHazard
                ? torvalixHazardDetail.GenericHazardAnswerDetails.First().RhtId
                : isAdditionalAnswerPresent
                    ? torvalixHazardDetail.AdditionalHazardAnswerDetails.First().RhtId
                    : null;
            // First throws InvalidOperationException when no answer type carries that id, so the
            // result is null only for missing input or a missing id.
            return torvalixHazardDetail != null && answerTypes != null && answerTypes.Any() && !string.IsNullOrWhiteSpace(answerValueId)
                ? answerTypes.First(answer => answer.RhtId == answerValueId).RhtType
                : null;
        }

        /// <summary>
        /// Null ActiveHazards on an entry count as an empty collection. For example, a crew hazard
        /// whose answers have risk counts 2 and 5 gives 5, and a hazard with RiskCount 3 gives 3,
        /// so the maximum is 5.
        /// </summary>
        public static string GetMaxHazardRiskFactorId(
            this SpecialisedObservableCollection<TorvalixHazardDetailViewModel> workActivityList)
        {
            if (workActivityList == null)
            {
                return null;
            }
            var maxRiskFactor =
                workActivityList.SelectMany(risk => risk.ActiveHazards ?? new SpecialisedObservableCollection<TorvalixHazardDetailViewModel>())
                    .Max(hazard =>
                    {
                        // A crew hazard with no positive answer count contributes 0, so it cannot
                        // raise the maximum above the other hazards.
                        if (hazard.ShowCrewHazardsDetails && hazard.Entity != null &&
                        hazard.Entity.HazardAnswerDetails != null && hazard.Entity.HazardAnswerDetails.Any(x => x.JchRiskCount > 0))
                            return hazard.Entity.HazardAnswerDetails.Max(x => x.JchRiskCount);
                        else
                            return hazard.ShowCrewHazardsDetails ? 0 : hazard.RiskCount;
                    });
            // A maximum of zero or less gives null; a positive value is cast to RiskFactorKeyValue
            // and converted to its key through EnumsHelper.GetKeyValue.
            return maxRiskFactor > 0 ? EnumsHelper.GetKeyValue((RiskFactorKeyValue)maxRiskFactor) : null;
        }
    }
}
