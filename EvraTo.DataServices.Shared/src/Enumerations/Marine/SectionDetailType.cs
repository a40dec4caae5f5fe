/*
 * Section detail kinds; Image is 0, the default, and Document is 3.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Marine
{
    public enum SectionDetailType
    {
        Image,
        SystemArea,
        Photograph,
        Document,
    }
}
