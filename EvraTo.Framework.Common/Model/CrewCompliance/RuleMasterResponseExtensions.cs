namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    /// <summary>
    /// Turns a compliance rule into the compliance items the template mapping and substitution
    /// grids list: the rule's id as the item id, its short code as the value shown in a cell, its
    /// colour and its description.
    /// </summary>
    public static class RuleMasterResponseExtensions
    {
        public static TrainingMatrixComplianceItem ConvertToTrainingMatrixComplianceItem(this RuleMasterResponse rule)
        {
            if (rule == null)
            {
                return null;
            }

            return new TrainingMatrixComplianceItem
            {
                TmcId = rule.Id.ToString(),
                TmcValue = rule.RuleShortCode,
                TmcColour = rule.Color
            };
        }

        public static CrewTrainingMatrixComplianceDetailsResponse ConvertToCrewTrainingMatrixComplianceDetailsResponse(this RuleMasterResponse rule)
        {
            if (rule == null)
            {
                return null;
            }

            return new CrewTrainingMatrixComplianceDetailsResponse
            {
                TmcId = rule.Id.ToString(),
                TmcDescription = rule.RuleDescription
            };
        }
    }
}
