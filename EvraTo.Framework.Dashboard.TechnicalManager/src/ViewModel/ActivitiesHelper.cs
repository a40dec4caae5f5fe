/*
 * Helper for activity view models that keeps tab-item selection flags in step with a chosen item
 * or set of items, and maps a view model type back to its ActivityType.
 */
using Sdcontracts.Enums.Activities;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Dashboard.TechnicalManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    internal class ActivitiesHelper
    {
        /// <summary>
        /// Maps each ActivityType to a view model type; it is built once in the constructor and
        /// only read afterwards.
        /// </summary>
        private readonly Dictionary<ActivityType, Type> _activityTypeMap;

        public ActivitiesHelper()
        {
            _activityTypeMap = CreateActivityTypeMap();
        }


        /// <summary>
        /// Each item in the collection ends up selected only if newSelections contains it; items in
        /// newSelections that are not in the collection are ignored.
        /// </summary>
        public void UpdateCollectionSelectionStates<T>(IList<T> collection, IList<T> newSelections) where T : TabItemViewModel
        {
            foreach (T tile in collection)
            {
                if (newSelections.Contains(tile))
                {
                    tile.IsSelected = true;
                }
                else
                {
                    tile.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// The == operator on a class-constrained T compares references, so only that exact
        /// instance is selected and every other item is cleared.
        /// </summary>
        public void UpdateCollectionSelectionStates<T>(IList<T> collection, T newSelection) where T : TabItemViewModel
        {
            foreach (T x in collection)
            {
                if (newSelection == x)
                {
                    x.IsSelected = true;

                }
                else
                {
                    x.IsSelected = false;
                }
            }

        }
        /// <summary>
        /// The lookup searches by value and takes the first match. When nothing matches,
        /// FirstOrDefault gives a default pair whose Value is null, so the method returns Unknown.
        /// With the empty map that CreateActivityTypeMap returns, every lookup yields Unknown.
        /// </summary>
        public ActivityType GetActivityTypeByType(Type type)
        {
            var returnValue = ActivityType.Unknown;
            var matchingMapping = _activityTypeMap.FirstOrDefault(typePair => typePair.Value == type);

            if (matchingMapping.Value != default(Type))
            {
                returnValue = matchingMapping.Key;
            }

            return returnValue;
        }

        private Dictionary<ActivityType, Type> CreateActivityTypeMap()
        {
            return new Dictionary<ActivityType, Type>();
        }
    }
}
