/*
 * Two kinds of appraisal comment field: TextBox (0) and TextBoxComment (1).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum AppraisalCommentType
    {
        TextBox,
        TextBoxComment,
    }
}
