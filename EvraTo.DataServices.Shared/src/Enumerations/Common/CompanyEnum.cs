/*
 * Three company members numbered 0 to 2, each with a key value; the display text comes from the
 * attribute's Name, which differs from the member identifier.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum CompanyEnum
    {
        [DataAttributes.EnumValueData(Name = "Northwind Marine Operations Co.", KeyValue = ("GLAS00036244"))]
        ZALVEROShipManagementShanghai = 0,

        [DataAttributes.EnumValueData(Name = "Contoso Finance Centre", KeyValue = ("GLAS00045703"))]
        EvraToMumbaiAccountsHub = 1,

        [DataAttributes.EnumValueData(Name = "Fabrikam", KeyValue = ("HOSC00000001"))]
        Sollatro = 2
    }
}
