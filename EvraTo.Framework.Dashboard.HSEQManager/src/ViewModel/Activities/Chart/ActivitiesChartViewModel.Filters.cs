/*
 * Builds the fixed set of filter items for the activities chart view model, one per
 * InspectionActivityType. The constructor stores the result in _allFilters and shows its values as
 * FilterItems, while SelectFilter by type looks an item up in the same dictionary. Each item is
 * enabled, and its navigation delegates are bound to this instance: the overdue-inspections action
 * opens inspections, and both findings actions open findings. Because the delegates run against
 * this view model, they read SelectedActivity at click time, not when the filters are built. None
 * of the loader delegates that FilterData checks is assigned here.
 */
using System.Collections.Generic;
using Sdcontracts.Enums.Inspections;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Chart
{
    internal partial class ActivitiesChartViewModel
    {
        /// <summary>
        /// Creates one filter per inspection type the overview counts, keyed by that type. Each
        /// filter opens the selected row through this view model's navigation for the current
        /// category; the caption may later be replaced by the overview's label.
        /// </summary>
        /// <returns>the filters by inspection type</returns>
        private Dictionary<InspectionActivityType, FilterItemViewModel> CreateAllFilters()
        {
            // A new dictionary is built on each call, with thirteen entries. The collection
            // initializer calls Add, so listing the same key twice would throw ArgumentException.
            // FilterItems is later taken from Values, so the order of these entries decides which
            // item SelectFilter falls back to as FilterItems[0]. Eight captions match the Label
            // values that UpdateFilterCounts gives its chart rows, for example "PSC" and "Env.
            // Compliance". COC ("CoC"), CargoAudit, CyberSecurityAudit, Other and Total ("All")
            // have no chart row. Every entry wires the same three navigation actions, so only the
            // key, the FilterItemType and the caption differ between them.
            return new Dictionary<InspectionActivityType, FilterItemViewModel>
            {
                {InspectionActivityType.InternalAudit, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.InternalAudit,
                    IsEnabled = true,
                    Text = "Internal Audit",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.ExternalAudit, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.ExternalAudit,
                    IsEnabled = true,
                    Text = "External Audit",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.Flag, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.Flag,
                    IsEnabled = true,
                    Text = "Flag",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.EnvironmentalCompliance, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.EnvironmentalCompliance,
                    IsEnabled = true,
                    Text = "Env. Compliance",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.Navigation, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.Navigation,
                    IsEnabled = true,
                    Text = "Navigation",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.PortStateControl, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.PortStateControl,
                    IsEnabled = true,
                    Text = "PSC",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.OilMajorVetting, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.OilMajorVetting,
                    IsEnabled = true,
                    Text = "OMV",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.CDI, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.CDI,
                    IsEnabled = true,
                    Text = "CDI",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.COC, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.COC,
                    IsEnabled = true,
                    Text = "CoC",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.CargoAudit, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.CargoAudit,
                    IsEnabled = true,
                    Text = "CargoAudit",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.CyberSecurityAudit, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.CyberSecurityAudit,
                    IsEnabled = true,
                    Text = "CyberSecurity",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.Other, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.Other,
                    IsEnabled = true,
                    Text = "Other",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
                {InspectionActivityType.Total, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.Total,
                    IsEnabled = true,
                    Text = "All",
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                }},
            };
        }
    }
}
