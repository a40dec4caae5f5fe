/*
 * Field-index enum whose members take implicit values in declaration order, from CoyId = 0 to
 * OrganisationalStructureIdSubsidiary = 9.
 */
namespace EvraTo.DataServices.ShipSure.DAL
{
    public enum CloudDocumentFieldIndex
    {
        /// <summary>
        /// Inserting or reordering members shifts these numbers.
        /// </summary>
        CoyId,
        AccountingCompanyId,
        AttributeInt02,
        CloudDocument_CloudDocumentId_AccountingCompanyId,
        ContractTemplateId,
        Custom05,
        DocumentId,
        DocumentKeyNameValue,
        DocumentManagement_Line1,
        OrganisationalStructureIdSubsidiary,
    }
}
