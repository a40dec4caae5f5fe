/*
 * Extends the tab entry view model with display state for content tabs: highlight, separator
 * visibility, the tab's type and an item count. Each raises change notification when set.
 */
using EvraTo.Framework.Dashboard.TechnicalManager.Enumerations;
using EvraTo.Framework.Dashboard.TechnicalManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.Activities
{
    public class ContentTabItemViewModel : TabItemViewModel
    {
        private bool _isHighlighted;
        private bool _isSeparatorVisible;
        private Enumeration.TabItemType _tabItemType;
        private int _count;

        public bool IsHighlighted
        {
            get
            {
                return _isHighlighted;
            }
            set
            {
                // The expression-based Set overload takes the property name from the lambda, which
                // keeps notification in step with renames. Count passes a string name instead.
                Set(() => IsHighlighted, ref _isHighlighted, value);
            }
        }


        public bool IsSeparatorVisible
        {
            get
            {
                return _isSeparatorVisible;
            }
            set
            {
                Set(() => IsSeparatorVisible, ref _isSeparatorVisible, value);
            }
        }

        public Enumeration.TabItemType TabItemType
        {
            get
            {
                return _tabItemType;
            }
            set
            {
                Set(() => TabItemType, ref _tabItemType, value);
            }
        }

        public int Count
        {
            get { return _count; }
            set { Set(ref _count, value, "Count"); }
        }
    }
}
