using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Chat;
using EvraTo.Framework.Common.ViewModel.Chat;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.Patterns.Tabs
{
    public partial class TabCollectionViewModel : SpecialisedObservableCollection<TabItemViewModel>, INavigationChildCollection
    {
        private TabItemViewModel _selectedItem;
        private bool _canChangeTabOnDirty;

        /// <summary>
        /// Creates the tabs with canChangeTabOnDirty false.
        /// </summary>
        public TabCollectionViewModel(INavigationContext context, params TabItemViewModel[] items) : this(context, false, items)
        {
        }

        /// <summary>
        /// Creates the tabs of a tab within another tab, with canChangeTabOnDirty false; the nullable
        /// flag keeps a positional bool argument on the constructor below.
        /// </summary>
        public TabCollectionViewModel(INavigationContext context, bool? isSubTab, params TabItemViewModel[] items) : this(context, false, items)
        {
            IsSubTab = isSubTab == true;
        }

        /// <summary>
        /// Whether the tabs stand within another tab.
        /// </summary>
        public bool IsSubTab { get; }

        /// <summary>
        /// canChangeTabOnDirty is stored after the selection is set, so any setter logic that runs
        /// during construction sees it as false.
        /// </summary>
        public TabCollectionViewModel(INavigationContext context, bool canChangeTabOnDirty, params TabItemViewModel[] items) : base(context)
        {
            foreach (var item in items)
            {
                Add(item);
            }

            if (items.Any())
            {
                // Starts on the first visible tab; First throws if every tab passed in is hidden.
                SelectedItem = items.Where(x => x.IsVisible).First();
            }

            _canChangeTabOnDirty = canChangeTabOnDirty;
        }

        /// <summary>
        /// Choosing a tab deselects the one shown and selects the chosen one, which loads it; a dirty tab
        /// is kept unless the tabs may change on dirty.
        /// </summary>
        public override TabItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem == value)
                {
                    return;
                }

                if (_selectedItem != null && _selectedItem.IsDirty && !_canChangeTabOnDirty)
                {
                    RaisePropertyChanged(nameof(SelectedItem));
                    return;
                }

                if (_selectedItem != null)
                {
                    _selectedItem.IsSelected = false;
                }

                _selectedItem = value;
                if (_selectedItem != null)
                {
                    _selectedItem.IsSelected = true;
                }

                RaisePropertyChanged(nameof(SelectedItem));
                OnSelectedItemChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// Each tab added tells the collection when it is hidden or shown.
        /// </summary>
        protected override void InsertItem(int index, TabItemViewModel item)
        {
            item.VisiblityChanged += ItemOnVisiblityChanged;
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Each tab added tells the collection when it is hidden or shown.
        /// </summary>
        public override void AddRange(IEnumerable<TabItemViewModel> items)
        {
            var tabs = items?.ToList();
            tabs?.ForEach(x => x.VisiblityChanged += ItemOnVisiblityChanged);
            base.AddRange(tabs);
        }

        /// <summary>
        /// Each tab initialises itself when it is first selected, so there is nothing to do up front.
        /// </summary>
        public virtual void Initialise()
        {
        }

        /// <summary>
        /// Every tab receives the parameter, including hidden and unselected ones; each tab decides
        /// for itself whether to reload now or later.
        /// </summary>
        public virtual void Refresh(object parameter)
        {
            foreach (var item in this)
            {
                item.NavigateRefresh(parameter);
            }
        }

        void INavigationChildCollection.BeginNavigation(object parameter)
        {
            Refresh(parameter);
        }

        /// <summary>
        /// Appends the tabs of another collection; items that are not tabs are skipped.
        /// </summary>
        void INavigationChildCollection.AddRange(System.Collections.IEnumerable items)
        {
            AddRange(items.OfType<TabItemViewModel>());
        }

        /// <summary>
        /// When the selected tab becomes hidden, selection moves to the first other visible tab. If
        /// none is visible, no tab stays selected.
        /// </summary>
        private void ItemOnVisiblityChanged(object sender, EventArgs e)
        {
            var tab = (TabItemViewModel)sender;

            if (tab.IsSelected && !tab.IsVisible)
            {
                var next = this.FirstOrDefault(x => !x.IsSelected && x.IsVisible);

                tab.IsSelected = false;

                if (next != null)
                {
                    next.IsSelected = true;
                }
            }
        }
    }
}
