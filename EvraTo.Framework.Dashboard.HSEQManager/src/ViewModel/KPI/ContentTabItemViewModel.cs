/*
 * Holds the KPI category and the item count for a content tab on top of TabItemViewModel; both
 * setters go through the inherited Set helper, with the property name given as a string.
 */
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI
{
    internal class ContentTabItemViewModel : TabItemViewModel
    {
        private int _count;
        private bool _isHighlighted;
        private KPICategoryType _contentType;

        #region Properties
        public KPICategoryType ContentType
        {
            get { return _contentType; }
            set { Set(ref _contentType, value, "ContentType"); }
        }
        public int Count
        {
            get { return _count; }
            set { Set(ref _count, value, "Count"); }
        }
        #endregion

    }
}
