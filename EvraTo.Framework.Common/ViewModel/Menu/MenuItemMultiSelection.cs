using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace EvraTo.Framework.Common.ViewModel.Menu
{
    /// <summary>
    /// A filter menu of check box items plus "multi-select" items (such as "All") that check several items at once.
    /// The callback hears every change of a checked state among the items.
    /// </summary>
    public class MenuItemMultiSelection : MenuItem
    {
        private readonly SpecialisedObservableCollection<MenuItem> _multiSelectItems = new SpecialisedObservableCollection<MenuItem>();
        private Action<MenuItemMultiSelection> _onSelectionChanged;
        private bool _isZeroItemsSelected;

        /// <summary>
        /// Creates a multi-selection menu.
        /// </summary>
        /// <param name="label">The text shown.</param>
        /// <param name="onSelectionChanged">Called when the checked state of an item changes.</param>
        /// <param name="multiSelectItems">The items that select several items at once.</param>
        public MenuItemMultiSelection(string label, Action<MenuItemMultiSelection> onSelectionChanged, params MenuItemCheckbox[] multiSelectItems)
            : base(label)
        {
            _onSelectionChanged = onSelectionChanged;
            Items.CollectionChanged += OnItemsCollectionChanged;
            if (multiSelectItems != null)
            {
                _multiSelectItems.AddRange(multiSelectItems.Where(item => item != null));
            }
        }

        /// <summary>
        /// Gets the items that select several items at once.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> MultiSelectItems
        {
            get { return _multiSelectItems; }
        }

        /// <summary>
        /// Gets or sets whether no item is selected.
        /// </summary>
        public bool IsZeroItemsSelected
        {
            get { return _isZeroItemsSelected; }
            set { Set(() => IsZeroItemsSelected, ref _isZeroItemsSelected, value); }
        }

        /// <summary>
        /// Unchecks every multi-select item.
        /// </summary>
        public void UnSelectMulti()
        {
            foreach (var item in _multiSelectItems.ToList())
            {
                item.UnCheck();
            }
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            Items.CollectionChanged -= OnItemsCollectionChanged;
            foreach (var item in Items)
            {
                item.PropertyChanged -= OnItemPropertyChanged;
            }

            _onSelectionChanged = null;
            _multiSelectItems.Cleanup();
            base.Cleanup();
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var item in Items)
                {
                    item.PropertyChanged -= OnItemPropertyChanged;
                    item.PropertyChanged += OnItemPropertyChanged;
                }

                return;
            }

            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems.OfType<MenuItem>())
                {
                    item.PropertyChanged -= OnItemPropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems.OfType<MenuItem>())
                {
                    item.PropertyChanged += OnItemPropertyChanged;
                }
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsChecked))
            {
                _onSelectionChanged?.Invoke(this);
            }
        }
    }
}
