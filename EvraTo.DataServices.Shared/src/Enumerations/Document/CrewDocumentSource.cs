/*
 * Sources of a crew document: Crew is 0, New 1, NewSystem 2, Old 3.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum CrewDocumentSource
    {
        Crew,
        New,
        NewSystem,
        Old,
    }
}
