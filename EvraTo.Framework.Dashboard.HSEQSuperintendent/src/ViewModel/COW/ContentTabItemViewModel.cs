/*
 * Bindable tab entry for the control-of-work dashboard that adds a record category, a record count
 * and a tooltip to the base tab item, with each setter going through Set so that bound views are
 * notified of changes.
 */
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.COW.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.COW
{
    internal class ContentTabItemViewModel : TabItemViewModel
    {
        private int _count;
        private string _tooltip;
        private ControlOfWorkType _contentType;

        public ControlOfWorkType ContentType
        {
            get { return _contentType; }
            set { Set(ref _contentType, value, nameof(ContentType)); }
        }

        /// <summary>
        /// Filled from the dashboard counts on each accepted refresh, and set to zero when no
        /// counts were passed.
        /// </summary>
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
    }
}
