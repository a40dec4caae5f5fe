/*
 * Internal subclass that adds nothing to BaseSummaryViewModel and inherits its members unchanged.
 */
namespace EvraTo.Framework.Dashboard.TechnicalManager.Model
{
    internal class HazzOcsSummaryViewModel : BaseSummaryViewModel
    {
    }
}
