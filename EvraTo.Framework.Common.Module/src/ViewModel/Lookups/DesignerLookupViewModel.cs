/*
 * Runs the full designer search dialog that DesignerLookupControlViewModel opens. Refresh takes
 * the selection callback and the system area from the navigation parameter and builds DesignerList
 * for that area with the current DesignerName. Search pushes the typed name into DesignerList and
 * reloads it. Select passes DesignerList's selected item to the callback and then closes the
 * dialog. Cleanup detaches from DesignerList and empties it before releasing it.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class DesignerLookupViewModel : BaseNavigationViewModel
    {

        #region Properties
        /// <summary>
        /// Holds the SystemAreaId from the navigation parameter and is passed to the preview list
        /// when Refresh builds it.
        /// </summary>
        private string _componentCategoryId;
        /// <summary>
        /// Callback supplied by the opener; it receives the selected scroll item in
        /// RaiseSelectedItemChanged.
        /// </summary>
        public Action<BaseScrollItem<Lookup>> SelectedItemChanged;
        /// <summary>
        /// When this is set, Search turns it off the first time it runs.
        /// </summary>
        private bool _isInitialLoad;
        public bool IsInitialLoad
        {
            get
            {
                return _isInitialLoad;
            }
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }
        private DesignerLookupPreviewViewModel _designerList;
        public DesignerLookupPreviewViewModel DesignerList
        {
            get
            {
                return _designerList;
            }
            set
            {
                Set(() => DesignerList, ref _designerList, value);
            }
        }
        private string _designerName;
        public string DesignerName
        {
            get
            {
                return _designerName;
            }
            set
            {
                // Search is enabled only by a non-blank name, so commands are re-evaluated when
                // the name changes.
                if (Set(() => DesignerName, ref _designerName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        #endregion
        public DesignerLookupViewModel()
            : base("Designer Lookup", "Designer Lookup", null)
        {
            // Sample data for the designer surface only.
            if (IsInDesignMode)
            {
                DesignerName = "a";
                DesignerList = new DesignerLookupPreviewViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ABC", "GLAS00000093");
                DesignerList.Refresh();

            }
        }

        #region Base Nav
        protected override void Refresh(object parameter)
        {
            // Parameters must be read first because the preview list is built with the extracted
            // system area.
            ExtractParameters(parameter);
            DesignerList = new DesignerLookupPreviewViewModel(NavigationContext, DesignerName, _componentCategoryId);
            DesignerList.OnSelectedItemChange += OnSelectedItemChanged;

        }

        /// <summary>
        /// Re-queries both select and search before the base class does its own update.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type leaves the previous callback and area in place.
            if (parameter is CommonViewNavigationParameter)
            {
                CommonViewNavigationParameter navigationParameters = parameter as CommonViewNavigationParameter;
                if (navigationParameters != null)
                {
                    SelectedItemChanged = navigationParameters.OnSelectedItemChanged;
                    _componentCategoryId = navigationParameters.SystemAreaId;
                }
            }
        }
        #endregion

        #region Search
        RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(DesignerName);
        }

        private void Search()
        {
            // The busy indicator is raised around the list reload.
            AddIsBusy();
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }
            DesignerList.DesignerName = DesignerName;
            DesignerList.Refresh();

            RemoveIsBusy();

            RaiseCommandChanges();
        }

        #endregion

        #region Select

        RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        private bool CanSelect()
        {
            return DesignerList != null && DesignerList.SelectedItem != null;
        }
        private void OnSelected()
        {
            // The callback fires only when an item is selected, but the dialog closes either way.
            if (CanSelect())
            {
                RaiseSelectedItemChanged();
            }
            RaiseCommandChanges();
            Close();
        }

        /// <summary>
        /// Select Designer Logic
        /// </summary>
        private void RaiseSelectedItemChanged()
        {
            // Both the callback and the list are checked, since Cleanup can set either to null.
            if (SelectedItemChanged != null && _designerList != null)
            {
                SelectedItemChanged(_designerList.SelectedItem);
            }
        }

        #endregion

        #region Clean Up
        public override void Cleanup()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }
            if (DesignerList != null)
            {
                // The handler is removed first, then the items are cleaned, the list is emptied
                // and the list itself is cleaned before the reference is dropped.
                DesignerList.OnSelectedItemChange -= OnSelectedItemChanged;
                DesignerList.CleanupItems();
                DesignerList.Clear();
                DesignerList.Cleanup();
                DesignerList = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_selectCommand != null)
            {
                _selectCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
