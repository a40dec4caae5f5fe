/*
 * Drives the full site lookup screen: the user enters text, picks a site type or both, Search
 * pushes those filters into SitesList and refreshes it, and Select hands the highlighted site to
 * OnSelectedSiteChange and closes the screen. Refresh takes the starting text and the callback
 * from a navigation parameter dictionary. Changing the text or the type re-evaluates both
 * commands, so Search is enabled only while a filter is set and Select only while SitesList has a
 * selection. In design mode the constructor fills in sample filters and a preview list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class SiteLookupViewModel : BaseNavigationViewModel
    {
        #region Fields

        private string _searchText;
        private SiteLookupPreviewViewModel _sitesList;
        private List<GlobalSiteType> _siteTypeList;
        private GlobalSiteType? _selectedSiteType;
        private bool _isInitialLoad;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        /// <summary>
        /// Called by OnSelected with the chosen site; if it is left null the screen still closes
        /// but no site is reported.
        /// </summary>
        public Action<BaseScrollItem<SiteInfoViewModel>> OnSelectedSiteChange;
        #endregion

        #region Properties

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                // Set returns true only when the value actually changes, so the commands are
                // re-evaluated only then.
                if (Set(() => SearchText, ref _searchText, value))
                    RaiseCommandChanges();
            }
        }

        public SiteLookupPreviewViewModel SitesList
        {
            get { return _sitesList; }
            set { Set(() => SitesList, ref _sitesList, value); }
        }

        public List<GlobalSiteType> SiteTypeList
        {
            get { return _siteTypeList; }
            set { Set(() => SiteTypeList, ref _siteTypeList, value); }
        }

        public GlobalSiteType? SelectedSiteType
        {
            get { return _selectedSiteType; }
            set
            {
                if (Set(() => SelectedSiteType, ref _selectedSiteType, value))
                    RaiseCommandChanges();
            }
        }

        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }

        /// <summary>
        /// Created on first read and reused afterwards.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));

        public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
        #endregion

        #region Constructor
        public SiteLookupViewModel()
            : base("Site Lookup", "Site Lookup")
        {
            // Design-time sample data: a one-letter search, the fixed type list, OnLand selected,
            // and a preview list refreshed with those filters.
            if (IsInDesignMode)
            {
                SearchText = "c";
                GetSiteTypeList();
                SelectedSiteType = GlobalSiteType.OnLand;

                SitesList = new SiteLookupPreviewViewModel();
                SitesList.SetFilters(SearchText, SelectedSiteType);
                SitesList.Refresh();
            }
        }
        #endregion

        #region Overrides
        protected override void Refresh(object parameter)
        {
            // Expects the keys "SearchText" and "Action"; a missing key throws
            // KeyNotFoundException and a value of another type throws InvalidCastException, while
            // any other parameter leaves the state untouched.
            if (parameter is Dictionary<string, object> parameters)
            {
                SearchText = (string)parameters["SearchText"];
                OnSelectedSiteChange = (Action<BaseScrollItem<SiteInfoViewModel>>)parameters["Action"];
            }
        }

        public override void RaiseCommandChanges()
        {
            // Reading these properties creates the commands if needed, so both null checks pass
            // and both commands are re-evaluated.
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();

            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        private void GetSiteTypeList()
        {
            SiteTypeList = new List<GlobalSiteType>()
            {
                GlobalSiteType.OnLand,
                GlobalSiteType.OffShore,
                GlobalSiteType.Marine,
                GlobalSiteType.Repair,
                GlobalSiteType.Offshore_Onland
            };
        }

        private bool CanSearch()
        {
            // Either filter is enough: empty text with OffShore selected enables Search, while
            // empty text with no type disables it.
            return !string.IsNullOrEmpty(SearchText) || SelectedSiteType != null;
        }

        private void Search()
        {
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }
            // With no SitesList attached, a search does nothing beyond clearing IsInitialLoad.
            if (SitesList != null)
            {
                SitesList.SetFilters(SearchText, SelectedSiteType);
                SitesList.Refresh();
            }
        }

        private bool CanSelect()
        {
            return SitesList != null && SitesList.SelectedItem != null;
        }

        /// <summary>
        /// Closes the screen even when nothing is selected or no callback is set; in that case no
        /// site is reported.
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {
                OnSelectedSiteChange?.Invoke(SitesList.SelectedItem);
            }

            Close();
        }

        #endregion
    }

}
