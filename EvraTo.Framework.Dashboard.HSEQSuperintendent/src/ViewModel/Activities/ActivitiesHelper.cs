/*
 * Keeps tab item view models' IsSelected flags in step with a chosen item or set of items, and
 * maps inspection activity enum values to and from their activity model types. The map is built
 * once in the constructor and is only read afterwards, by the reverse lookup in
 * GetActivityTypeByType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using Sdcontracts.Enums.Inspections;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities
{
    class ActivitiesHelper
    {
        private readonly Dictionary<InspectionActivityType, Type> _activityTypeMap;

        public ActivitiesHelper()
        {
            _activityTypeMap = CreateActivityTypeMap();
        }

        /// <summary>
        /// Every item in the collection ends up selected exactly when newSelections contains it,
        /// using Contains' default equality. Entries in newSelections that are not in the
        /// collection are ignored.
        /// </summary>
        public void UpdateCollectionSelectionStates<T>(IList<T> collection, IList<T> newSelections) where T : TabItemViewModel
        {
            foreach (T item in collection)
            {
                if(newSelections.Contains(item))
                {
                    item.IsSelected = true;
                }
                else
                {
                    item.IsSelected = false;
                }
            }
        }
        /// <summary>
        /// Compares with ==, so at most the matching item is selected and all others are cleared.
        /// Passing null clears every non-null item.
        /// </summary>
        public void UpdateCollectionSelectionStates<T>(IList<T> collection, T newSelection) where T : TabItemViewModel
        {
            foreach (T item in collection)
            {
                if (newSelection == item)
                {
                    item.IsSelected = true;
                }
                else
                {
                    item.IsSelected = false;
                }
            }
        }
        /// <summary>
        /// Reverse lookup that scans the map for the entry whose value is the given type. When
        /// nothing matches, FirstOrDefault returns a default pair with a null Value, and the result
        /// stays Maintenance. An unknown or null type therefore gives the same answer as
        /// typeof(MaintenanceActivity).
        /// </summary>
        public InspectionActivityType GetActivityTypeByType(Type type)
        {
            InspectionActivityType activityType = InspectionActivityType.Maintenance;

            var typePair = _activityTypeMap.FirstOrDefault(x => x.Value == type);

            if (typePair.Value != null)
            {
                activityType = typePair.Key;
            }

            return activityType;
        }
        /// <summary>
        /// Each enum value maps to its own type, which keeps the reverse lookup unambiguous. Adding
        /// a duplicate key makes the initializer throw when the helper is constructed.
        /// </summary>
        private Dictionary<InspectionActivityType, Type> CreateActivityTypeMap()
        {
            return new Dictionary<InspectionActivityType, Type>()
            {
                { InspectionActivityType.Maintenance, typeof(MaintenanceActivity) },
                { InspectionActivityType.CriticalMaintenance, typeof(CriticalMaintenanceActivity) },
                { InspectionActivityType.Certification, typeof(CertificationActivity) },
                { InspectionActivityType.Defect, typeof(DefectActivity) },
                { InspectionActivityType.Inspection, typeof(InspectionActivity) },
                { InspectionActivityType.Finding, typeof(InspectionFindingActivity) },
                { InspectionActivityType.JobSafety, typeof(JobSafetyActivity) },
                { InspectionActivityType.PerformanceReport, typeof(PerformanceReportActivity) },
                { InspectionActivityType.RiskAssessment, typeof(RiskAssessmentActivity) }
            };
        }
    }
}
