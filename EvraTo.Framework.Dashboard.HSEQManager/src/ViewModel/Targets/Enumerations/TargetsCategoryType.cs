/*
 * Lists target categories 0 to 5. Each base category at n has its Max form at n plus 3, so Safety
 * 0 pairs with SafetyMax 3.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets.Enumerations
{
    enum TargetsCategoryType
    {
        Safety = 0,
        CultureAndCompliance,
        ThirdPartyInspections,
        SafetyMax,
        CultureAndComplianceMax,
        ThirdPartyInspectionsMax
    }

}
