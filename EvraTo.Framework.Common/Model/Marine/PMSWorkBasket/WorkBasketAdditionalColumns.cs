/*
 * Lists optional extra work basket columns; with no explicit values, members number 0 to 6 in
 * declaration order.
 */
namespace EvraTo.Framework.Common.Model.Marine.PMSWorkBasket
{
    public enum WorkBasketAdditionalColumns
    {
        JobSurveyCode,
        AlternativeNumber,
        ClassCode,
        ComponentCode,
        EquipmentCategory,
        TenantDescription,
        TenantIdentifier,
    }
}
