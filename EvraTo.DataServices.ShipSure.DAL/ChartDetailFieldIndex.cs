/*
 * Single-member enum; ChdSeq takes the implicit value 0.
 */
namespace EvraTo.DataServices.ShipSure.DAL
{
    public enum ChartDetailFieldIndex
    {
        ChdSeq,
    }
}
