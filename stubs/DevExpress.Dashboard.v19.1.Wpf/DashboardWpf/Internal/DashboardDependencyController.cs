// Stand-in for the DevExpress WPF dashboard's loading controller: which items need their data loaded again, and with which master filters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWpf.Internal
{
    public class DashboardDependencyController
    {
        private readonly DashboardCommon.Dashboard _dashboard;
        private readonly IDashboardInteractivityItemProvider _provider;
        private readonly HashSet<string> _invalidItems = new HashSet<string>();
        private bool _allInvalid = true;

        public DashboardDependencyController(DashboardCommon.Dashboard dashboard, IDashboardInteractivityItemProvider provider)
        {
            if (provider == null)
                throw new ArgumentNullException(nameof(provider));
            _dashboard = dashboard;
            _provider = provider;
        }

        /// <summary>
        /// Raised with the item as the sender after an item's data was loaded.
        /// </summary>
        public event EventHandler OnItemUpdated;

        /// <summary>
        /// Raised when items were marked for loading.
        /// </summary>
        public event EventHandler OnLoadData;

        public void InvalidateItems()
        {
            _allInvalid = true;
            OnLoadData?.Invoke(this, EventArgs.Empty);
        }

        public void InvalidateItems(IEnumerable<string> items)
        {
            foreach (string item in items)
                _invalidItems.Add(item);
            OnLoadData?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Loads the item now.
        /// </summary>
        public void ForceInvalidateItem(string itemName)
        {
            _invalidItems.Remove(itemName);
            LoadItem(itemName);
        }

        /// <summary>
        /// Loads every item marked for loading; the first error is kept in the error view model and
        /// the other items still load.
        /// </summary>
        public void LoadData(DashboardErrorViewModel error)
        {
            List<string> items = _allInvalid ? _provider.GetItems().ToList() : _provider.GetItems().Where(_invalidItems.Contains).ToList();
            _allInvalid = false;
            _invalidItems.Clear();
            if (error != null)
                error.Error = null;
            foreach (string item in items)
            {
                try
                {
                    LoadItem(item);
                }
                catch (Exception ex)
                {
                    if (error != null && error.Error == null)
                        error.Error = ex;
                }
            }
        }

        /// <summary>
        /// The non-empty states of the master filter items that filter the item: every other item
        /// set as a master filter, unless the item ignores master filters.
        /// </summary>
        public List<DashboardItemState> GetMasterItemsState(string itemName)
        {
            List<DashboardItemState> result = new List<DashboardItemState>();
            DashboardItem target = FindItem(itemName);
            if (target != null && target.InteractivityOptions.IgnoreMasterFilters)
                return result;
            foreach (string name in _provider.GetItems())
            {
                if (name == itemName)
                    continue;
                DashboardItem master = FindItem(name);
                if (master == null || !master.InteractivityOptions.IsMasterFilter)
                    continue;
                IDashboardInteractivityItem masterItem = _provider.GetMasterItem(name);
                if (masterItem != null && masterItem.ItemState != null && !masterItem.ItemState.IsEmpty())
                    result.Add(masterItem.ItemState);
            }
            return result;
        }

        private void LoadItem(string itemName)
        {
            _provider.GetItemData(itemName, GetMasterItemsState(itemName), CancellationToken.None);
            OnItemUpdated?.Invoke(_provider.GetItem(itemName), EventArgs.Empty);
        }

        private DashboardItem FindItem(string componentName)
        {
            if (_dashboard == null)
                return null;
            return _dashboard.Items.FirstOrDefault(i => i.ComponentName == componentName) ?? _dashboard.TabPages[componentName];
        }
    }
}
