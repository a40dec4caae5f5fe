/*
 * Keeps a fixed map from inspection activity kinds to their activity model classes, built once in
 * the constructor, and looks a kind up from a class. It also sets IsSelected across a collection
 * of tab items so that chosen items read true and all others false. Selections can be given as a
 * list or as a single item.
 */
using Sdcontracts.Enums.Inspections;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Model;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities
{
    class ActivitiesHelper
    {
        /// <summary>
        /// One entry per kind; Add in CreateActivityTypeMap throws if the same kind is added twice,
        /// so each kind can map to one class only.
        /// </summary>
        private readonly Dictionary<InspectionActivityType, Type> _activityTypeMap;

        public ActivitiesHelper()
        {
            _activityTypeMap = CreateActivityTypeMap();
        }

        public void UpdateCollectionSelectionStates<T>(IList<T> collection, IList<T> newSelections) where T : TabItemViewModel
        {
            foreach (T oldSelection in collection)
            {
                // Contains uses the element type's equality, while the single-item overload below
                // compares references only.
                if (newSelections.Contains(oldSelection))
                {
                    oldSelection.IsSelected = true;
                }
                else
                {
                    oldSelection.IsSelected = false;
                }
            }
        }

        public void UpdateCollectionSelectionStates<T>(IList<T> collection, T newSelection) where T : TabItemViewModel
        {
            foreach (T oldSelection in collection)
            {
                // A null newSelection matches nothing, so every item is deselected.
                if (ReferenceEquals(newSelection, oldSelection))
                {
                    oldSelection.IsSelected = true;
                }
                else
                {
                    oldSelection.IsSelected = false;
                }
            }
        }

        public InspectionActivityType GetActivityTypeByType(Type type)
        {
            // Unmapped types fall back to Maintenance, which is also the real kind of
            // MaintenanceActivity, so callers cannot tell the two cases apart.
            InspectionActivityType result = InspectionActivityType.Maintenance;
            // Matching is on the exact Type, so a subclass of a mapped activity is not found;
            // FirstOrDefault on a dictionary yields a default pair with a null Value when nothing
            // matches.
            var match = _activityTypeMap.FirstOrDefault(typePair => typePair.Value == type);
            // Example: typeof(DefectActivity) finds the Defect pair and returns Defect;
            // typeof(string) yields the default pair, so Maintenance is kept.
            if (match.Value != null)
            {
                result = match.Key;
            }

            return result;
        }

        private Dictionary<InspectionActivityType, Type> CreateActivityTypeMap()
        {
            Dictionary<InspectionActivityType, Type> activityTypeMap = new Dictionary<InspectionActivityType, Type>();

            activityTypeMap.Add(InspectionActivityType.Maintenance, typeof(MaintenanceActivity));
            activityTypeMap.Add(InspectionActivityType.CriticalMaintenance, typeof(CriticalMaintenanceActivity));
            activityTypeMap.Add(InspectionActivityType.Certification, typeof(CertificationActivity));
            activityTypeMap.Add(InspectionActivityType.Defect, typeof(DefectActivity));
            activityTypeMap.Add(InspectionActivityType.Inspection, typeof(InspectionActivity));
            activityTypeMap.Add(InspectionActivityType.InspectionFinding, typeof(InspectionFindingActivity));
            activityTypeMap.Add(InspectionActivityType.JobSafety, typeof(JobSafetyActivity));
            activityTypeMap.Add(InspectionActivityType.PerformanceReport, typeof(PerformanceReportActivity));
            activityTypeMap.Add(InspectionActivityType.RiskAssessment, typeof(RiskAssessmentActivity));

            return activityTypeMap;
        }
    }
}
