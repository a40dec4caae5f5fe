using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// The view model of a toolbar button that drops down a tree of check box filters; applying the filter calls
    /// <see cref="ApplyFilterAction"/>.
    /// </summary>
    public class PathButtonTreeDropDownFilterViewModel : BaseViewModel
    {
        private readonly ObservableCollection<TreeViewFilterItem> _filterItemsSource = new ObservableCollection<TreeViewFilterItem>();
        private string _filterIcon;
        private bool _canToggle;
        private bool _isAllSelected;
        private bool _isZeroItemsSelected;
        private bool _isUpdatingAll;
        private RelayCommand _applyFilterCommand;

        /// <summary>
        /// Creates the filter button.
        /// </summary>
        /// <param name="navigationContext">The context of the view.</param>
        /// <param name="label">The text of the button.</param>
        /// <param name="filterIcon">The resource key of the icon of the button.</param>
        /// <param name="canToggle">Whether the button stays pressed while a filter applies.</param>
        public PathButtonTreeDropDownFilterViewModel(INavigationContext navigationContext, string label, string filterIcon, bool canToggle = false)
            : base(navigationContext)
        {
            Title = label;
            _filterIcon = filterIcon;
            _canToggle = canToggle;
        }

        /// <summary>
        /// Called when the user applies the filter.
        /// </summary>
        public Action ApplyFilterAction { get; set; }

        /// <summary>
        /// Gets the top nodes of the filter tree.
        /// </summary>
        public ObservableCollection<TreeViewFilterItem> FilterItemsSource
        {
            get { return _filterItemsSource; }
        }

        /// <summary>
        /// Gets the resource key of the icon of the button.
        /// </summary>
        public string FilterIcon
        {
            get { return _filterIcon; }
        }

        /// <summary>
        /// Gets whether the button stays pressed while a filter applies.
        /// </summary>
        public bool CanToggle
        {
            get { return _canToggle; }
        }

        /// <summary>
        /// Gets or sets whether every node is checked; setting it checks or unchecks all.
        /// </summary>
        public bool IsAllSelected
        {
            get
            {
                return _isAllSelected;
            }

            set
            {
                if (!Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    return;
                }

                _isUpdatingAll = true;
                foreach (var item in _filterItemsSource)
                {
                    item.IsChecked = value;
                }

                _isUpdatingAll = false;
                UpdateSelectionState();
            }
        }

        /// <summary>
        /// Gets or sets whether no node is checked.
        /// </summary>
        public bool IsZeroItemsSelected
        {
            get { return _isZeroItemsSelected; }
            set { Set(() => IsZeroItemsSelected, ref _isZeroItemsSelected, value); }
        }

        /// <summary>
        /// Gets the command that applies the filter.
        /// </summary>
        public RelayCommand ApplyFilterCommand
        {
            get { return _applyFilterCommand ?? (_applyFilterCommand = new RelayCommand(() => ApplyFilterAction?.Invoke())); }
        }

        /// <summary>
        /// Replaces the filter tree.
        /// </summary>
        public void CreateFilter(List<TreeViewFilterItem> items)
        {
            foreach (var item in _filterItemsSource.SelectMany(i => i.Flatten()))
            {
                item.PropertyChanged -= OnItemPropertyChanged;
            }

            _filterItemsSource.Clear();
            if (items != null)
            {
                foreach (var item in items)
                {
                    _filterItemsSource.Add(item);
                }
            }

            foreach (var item in _filterItemsSource.SelectMany(i => i.Flatten()))
            {
                item.PropertyChanged += OnItemPropertyChanged;
            }

            UpdateSelectionState();
        }

        /// <summary>
        /// Gets the checked nodes; without parents only the checked leaves are returned.
        /// </summary>
        public List<TreeViewFilterItem> GetSelectedFilterItems(bool includeParents = false)
        {
            return _filterItemsSource.SelectMany(i => i.Flatten())
                .Where(i => i.IsChecked != false && (includeParents || i.ChildItems.Count == 0))
                .Where(i => i.IsChecked == true || includeParents)
                .ToList();
        }

        /// <summary>
        /// Gets the identifiers of the checked leaves.
        /// </summary>
        public List<string> GetSelectedFilterIds()
        {
            return GetSelectedFilterItems().Select(i => i.Identifier).ToList();
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            CreateFilter(null);
            ApplyFilterAction = null;
            base.Cleanup();
        }

        private void OnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(TreeViewFilterItem.IsChecked) && !_isUpdatingAll)
            {
                UpdateSelectionState();
            }
        }

        private void UpdateSelectionState()
        {
            var leaves = _filterItemsSource.SelectMany(i => i.Flatten()).Where(i => i.ChildItems.Count == 0).ToList();
            var all = leaves.Count > 0 && leaves.All(i => i.IsChecked == true);
            if (_isAllSelected != all)
            {
                _isAllSelected = all;
                RaisePropertyChanged(() => IsAllSelected);
            }

            IsZeroItemsSelected = leaves.All(i => i.IsChecked != true);
        }
    }
}
