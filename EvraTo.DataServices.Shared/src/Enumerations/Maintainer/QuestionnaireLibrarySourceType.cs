/*
 * Questionnaire library sources; Alert and Alerts are distinct members, 0 and 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Maintainer
{
    public enum QuestionnaireLibrarySourceType
    {
        Alert,
        Alerts,
        Rules,
    }
}
