/*
 * Sets the IsSelected flags across a collection of tab items from a single selection or a set of
 * selections, and looks up the InspectionActivityType that is mapped to a given Type.
 */
using Sdcontracts.Enums.Inspections;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets
{
    public class TargetsHelper
    {
        #region Private Fields
        private readonly Dictionary<InspectionActivityType, Type> _activityTypeMap;
        #endregion
        #region Constructor

        public TargetsHelper()
        {

        }

        #endregion
        #region Internal Methods
        /// <summary>
        /// Visits every item in the collection: an item is selected when newSelections contains it
        /// by Equals and deselected otherwise, so an empty newSelections clears them all.
        /// </summary>
        internal void UpdateCollectionSelectionStates<T>(IList<T> collection, IList<T> newSelections) where T : TabItemViewModel
        {
            foreach (var item in collection)
            {
                if (newSelections.Contains(item))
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
        /// Every item is written, and only items that are == to newSelection become selected; a
        /// null newSelection deselects the whole collection.
        /// </summary>
        internal void UpdateCollectionSelectionStates<T>(IList<T> collection, T newSelection) where T : TabItemViewModel
        {
            foreach (var item in collection)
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
        /// Returns the key of the first map entry whose value equals the type. When no entry
        /// matches, FirstOrDefault yields a default pair whose Value is null, and the method
        /// returns default(InspectionActivityType).
        /// </summary>
        public InspectionActivityType GetActivityTypeByType(Type type)
        {
            var activityType = default(InspectionActivityType);
            var mapping = _activityTypeMap.FirstOrDefault(typePair => typePair.Value == type);
            if (mapping.Value != null)
            {
                activityType = mapping.Key;
            }
            return activityType;
        }
        #endregion
    }
}
