namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum CrewAppraisalQuestionAnswerSource
    {
        Question,
    }
}
