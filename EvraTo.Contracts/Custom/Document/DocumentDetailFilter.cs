/*
 * Enum with two members, named after DocumentDetail's DatId and IsDeleted properties.
 */
namespace EvraTo.Contracts.Custom.Document
{
    public enum DocumentDetailFilter
    {
        DatId,
        IsDeleted,
    }
}
