using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// The sorts a list offers and the one selected; <see cref="SortChanged"/> tells when the selection or its
    /// direction changes.
    /// </summary>
    public class SortDefinitionCollection : ObservableCollection<SortDefinition>
    {
        private SortDefinition _selectedSort;

        /// <summary>
        /// Creates an empty collection.
        /// </summary>
        public SortDefinitionCollection()
        {
        }

        /// <summary>
        /// Creates a collection of sorts; the first with a direction is selected.
        /// </summary>
        public SortDefinitionCollection(params SortDefinition[] definitions)
            : base(definitions ?? new SortDefinition[0])
        {
            foreach (var definition in this)
            {
                if (definition.ListSortDirection != null)
                {
                    _selectedSort = definition;
                    break;
                }
            }
        }

        /// <summary>
        /// Raised when the selected sort or its direction changes.
        /// </summary>
        public event EventHandler SortChanged;

        /// <summary>
        /// Gets or sets the selected sort.
        /// </summary>
        public SortDefinition SelectedSort
        {
            get
            {
                return _selectedSort;
            }

            set
            {
                if (ReferenceEquals(_selectedSort, value))
                {
                    return;
                }

                _selectedSort = value;
                if (value != null && value.ListSortDirection == null)
                {
                    value.ListSortDirection = ListSortDirection.Ascending;
                }

                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectedSort)));
                SortChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the direction of the selected sort.
        /// </summary>
        public void SetDirection(ListSortDirection direction)
        {
            if (_selectedSort == null || _selectedSort.ListSortDirection == direction)
            {
                return;
            }

            _selectedSort.ListSortDirection = direction;
            SortChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
