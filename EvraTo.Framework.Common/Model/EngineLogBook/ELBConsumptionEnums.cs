/*
 * Seven consumption kinds, numbered 0 to 6 by position, so reordering shifts their values.
 */
namespace EvraTo.Framework.Common.Model.EngineLogBook
{
    public enum ELBConsumptionEnums
    {
        PrevRemainCon,
        TotalInHandCon,
        BunkeringCon,
        RemainCon,
        Total,
        TotalCon,
        Lubricating,
    }
}
