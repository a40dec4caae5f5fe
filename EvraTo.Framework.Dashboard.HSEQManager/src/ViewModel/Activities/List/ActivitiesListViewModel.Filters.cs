/*
 * Builds the set of activity-type filters that this list view model works with, keyed by
 * InspectionActivityType, including a Total entry captioned "All". Every entry starts enabled with
 * a short caption, and all of them share the same navigation targets on this view model. Because
 * method groups become delegates bound to this instance, each filter keeps the view model
 * reachable until the filter's Cleanup drops its callbacks. The method returns a new dictionary
 * with new filter objects on every call.
 */
using System.Collections.Generic;
using Sdcontracts.Enums.Inspections;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.List
{
    internal partial class ActivitiesListViewModel
    {
        /// <summary>
        /// Creates one filter per inspection type the overview counts, keyed by that type. Each
        /// filter opens the selected row through this view model's navigation for the current
        /// category; the caption may later be replaced by the overview's label.
        /// </summary>
        /// <returns>the filters by inspection type</returns>
        private Dictionary<InspectionActivityType, FilterItemViewModel> CreateAllFilters()
        {
            // The collection initializer calls Add for each pair, so a repeated key would throw
            // ArgumentException when the dictionary is built. Each key equals the FilterItemType
            // of its entry, which gives 13 entries in all. Open and overdue findings both go to
            // NavigateToFindings, while overdue inspections go to NavigateToInspections and open
            // inspections go to NavigateToOpenInspection. No refresh delegate is assigned here, so
            // all of them stay null, and Count stays at its default of 0. A new activity type
            // needs its own entry with the same five navigation assignments.
            return new Dictionary<InspectionActivityType, FilterItemViewModel>
            {
                {InspectionActivityType.InternalAudit, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.InternalAudit,
                    IsEnabled = true,
                    Text = "Internal Audit",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.ExternalAudit, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.ExternalAudit,
                    IsEnabled = true,
                    Text = "External Audit",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.Flag, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.Flag,
                    IsEnabled = true,
                    Text = "Flag",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.EnvironmentalCompliance, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.EnvironmentalCompliance,
                    IsEnabled = true,
                    Text = "Env. Compliance",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.Navigation, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.Navigation,
                    IsEnabled = true,
                    Text = "Navigation",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.PortStateControl, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.PortStateControl,
                    IsEnabled = true,
                    Text = "PSC",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.OilMajorVetting, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.OilMajorVetting,
                    IsEnabled = true,
                    Text = "OMV",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.CDI, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.CDI,
                    IsEnabled = true,
                    Text = "CDI",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.COC, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.COC,
                    IsEnabled = true,
                    Text = "CoC",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.CargoAudit, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.CargoAudit,
                    IsEnabled = true,
                    Text = "CargoAudit",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.CyberSecurityAudit, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.CyberSecurityAudit,
                    IsEnabled = true,
                    Text = "CyberSecurity",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.Other, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.Other,
                    IsEnabled = true,
                    Text = "Other",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
                {InspectionActivityType.Total, new FilterItemViewModel
                {
                    FilterItemType = InspectionActivityType.Total,
                    IsEnabled = true,
                    Text = "All",
                    NavigateOpenInspections = NavigateToOpenInspection,
                    NavigateOverdueInspections = NavigateToInspections,
                    NavigateOpenFindings = NavigateToFindings,
                    NavigateOverdueFindings = NavigateToFindings,
                    NavigateDueInspections = NavigateToDueInspections,
                }},
            };
        }
    }
}
