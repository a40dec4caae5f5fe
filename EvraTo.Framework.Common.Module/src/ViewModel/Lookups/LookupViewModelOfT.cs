using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// A titled lookup over a list the subclass loads; picking an item raises ItemSelected.
    /// </summary>
    public abstract class LookupViewModel<T> : BaseViewModel where T : class
    {
        private string _title;
        private ObservableCollection<T> _items;
        private T _selectedItem;

        /// <summary>
        /// Raised when an item is picked; clearing the selection raises nothing.
        /// </summary>
        public event EventHandler<EventArgs<T>> ItemSelected;

        protected LookupViewModel(INavigationContext navigationContext, string title)
            : base(navigationContext)
        {
            _title = title;
        }

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        public ObservableCollection<T> Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public T SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (Set(() => SelectedItem, ref _selectedItem, value) && value != null)
                {
                    ItemSelected?.Invoke(this, new EventArgs<T>(value));
                }
            }
        }

        /// <summary>
        /// Loads the items again; a load still running is cancelled first, so only the latest
        /// result is kept.
        /// </summary>
        public async void RefreshItems()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            IEnumerable<T> items = await GetItems(token);
            if (!token.IsCancellationRequested)
            {
                Items = new ObservableCollection<T>(items ?? Enumerable.Empty<T>());
            }
        }

        protected abstract Task<IEnumerable<T>> GetItems(CancellationToken cancellationToken);

        public override void Cleanup()
        {
            ItemSelected = null;
            base.Cleanup();
        }
    }
}
