/*
 * Crew document kinds; the Passport and SeamansBook variants are separate members with their own
 * numbers.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewDocumentType
    {
        Passport,
        SeamansBook,
        CrewPassport,
        CrewSeamanBook,
        PassportNumber,
        SeamansBookNumber
    }
}
