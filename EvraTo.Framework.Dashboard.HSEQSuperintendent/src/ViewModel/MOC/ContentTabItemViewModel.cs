/*
 * Holds the bindable state of one MOC status tab: the status it stands for, how many items it has
 * and the tooltip text. Each setter goes through the inherited Set with the property name, so the
 * view is told whenever one of the three values changes.
 */
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.MOC.Enumerations;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.MOC
{
    /// <summary>
    /// Tab item for an MOC status, carrying the item count and tooltip shown on the tab.
    /// </summary>
    internal class ContentTabItemViewModel : TabItemViewModel
    {
        #region Fields
        private int _count;
        private string _tooltip;
        private DashboardMOCStatus _contentType;
        #endregion Fields
        #region Properties
        public DashboardMOCStatus ContentType
        {
            get { return _contentType; }
            set { Set(ref _contentType, value, nameof(ContentType)); }
        }
        public int Count
        {
            get { return _count; }
            set { Set(ref _count, value, nameof(Count)); }
        }
        public string Tooltip
        {
            get { return _tooltip; }
            set { Set(ref _tooltip, value, nameof(Tooltip)); }
        }
        #endregion Properties
    }
}
