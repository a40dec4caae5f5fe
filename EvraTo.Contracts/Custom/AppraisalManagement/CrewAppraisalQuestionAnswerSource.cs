/*
 * Question, the only member, has value 0, which is also the enum's default.
 */
namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    public enum CrewAppraisalQuestionAnswerSource
    {
        Question,
    }
}
