/*
 * Single-member enum; Active is 0, so default(AlertStatus) equals Active.
 */
namespace EvraTo.Framework.Common.Model.Marine.Enumerations
{
    public enum AlertStatus
    {
        Active,
    }
}
