/*
 * An internal enum of KPI categories, numbered 0 to 2 in declared order.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI.Enumerations
{
    enum KPICategoryType
    {
        Safety = 0,
        CultureAndCompliance,
        ThirdPartyInspections
    }
}
