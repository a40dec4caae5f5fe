/*
 * Keeps the IsSelected flags of tab item view models in step with a chosen item or set of items,
 * and defines a tab item that carries an activity category and a count. Each
 * UpdateCollectionSelectionStates call rewrites IsSelected on every item in the collection, so
 * earlier selections never survive a call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign
{
    using Enumerations;

    internal class ActivitiesHelper
    {
        private readonly Dictionary<DrillAndCampaignActivitySubType, Type> _activityTypeMap;

        /// <summary>
        /// The type map is built once per instance here and never replaced, since the field is
        /// readonly.
        /// </summary>
        public ActivitiesHelper()
        {
            _activityTypeMap = CreateActivityTypeMap();
        }

        private Dictionary<DrillAndCampaignActivitySubType, Type> CreateActivityTypeMap()
        {
            return new Dictionary<DrillAndCampaignActivitySubType, Type>
            {

            };
        }


        /// <summary>
        /// Membership is tested with newSelections.Contains, scanning it once per item; entries of
        /// newSelections that are not in collection are ignored, and an empty newSelections clears
        /// every flag.
        /// </summary>
        public void UpdateCollectionSelectionStates<T>(IList<T> collection, IList<T> newSelections) where T : TabItemViewModel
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
        /// A null newSelection matches no item, so every flag is cleared.
        /// </summary>
        public void UpdateCollectionSelectionStates<T>(IList<T> collection, T newSelection) where T : TabItemViewModel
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
    }

    /// <summary>
    /// ContentType and Count go through the inherited Set helper, which is given the property name.
    /// </summary>
    internal class ContentTabItemViewModel : TabItemViewModel
    {
        private int _count;
        private bool _isHighlighted;
        private DrillCampaignActivityCategoryType _contentType;
        public DrillCampaignActivityCategoryType ContentType { get => _contentType; set => Set(ref _contentType, value, nameof(ContentType)); }
        public int Count { get => _count; set => Set(ref _count, value, nameof(Count)); }
        
    }
}
