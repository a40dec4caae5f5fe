/*
 * Categories of crew cloud documents; members number from 0 in declared order,
 * ContractOfEmployment first.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewCloudDocumentCategory
    {
        ContractOfEmployment,
        CrewCOSSASSCuttEmbedDocument,
        PAUDMedical,
        PaudMarineDocument,
        PhotographsIDCard,
    }
}
