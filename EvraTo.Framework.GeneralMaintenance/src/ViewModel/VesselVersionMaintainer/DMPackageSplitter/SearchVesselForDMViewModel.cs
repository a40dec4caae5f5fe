/*
 * Holds the filter state for a vessel search: a name, a transport type and a
 * download-manager-installed choice, each choice picked from a list of Lookup items, plus a
 * VesselList for results. The constructor fills none of the lists, so they stay null until a
 * caller assigns them. SearchCommand and SelectCommand are created lazily, and their CanExecute
 * checks return true, so both stay enabled whatever the filters hold. OnSelectedVesselChange is a
 * public delegate through which a caller can receive a list of strings.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.VesselVersionMaintainer.DMPackageSplitter
{
    public class SearchVesselForDMViewModel : BaseNavigationViewModel
    {
        #region Properties
        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        /// <summary>
        /// Assigning a new list raises change notification through Set. Changes to the list's
        /// contents do not, because it is a plain List.
        /// </summary>
        private List<Lookup> _transportTypeList;

        public List<Lookup> TransportTypeList
        {
            get { return _transportTypeList; }
            set { Set(() => TransportTypeList, ref _transportTypeList, value); }
        }

        private Lookup _selectedTransportType;

        public Lookup SelectedTransportType
        {
            get { return _selectedTransportType; }
            set
            {
                Set(() => SelectedTransportType, ref _selectedTransportType, value);
            }
        }

        private List<Lookup> _downloadManagerInstalledList;

        public List<Lookup> DownloadManagerInstalledList
        {
            get { return _downloadManagerInstalledList; }
            set { Set(() => DownloadManagerInstalledList, ref _downloadManagerInstalledList, value); }
        }

        private Lookup _selectedDownloadManagerInstalled;

        public Lookup SelectedDownloadManagerInstalled
        {
            get { return _selectedDownloadManagerInstalled; }
            set
            {
                Set(() => SelectedDownloadManagerInstalled, ref _selectedDownloadManagerInstalled, value);
            }
        }


        /// <summary>
        /// Set raises change notification only when the whole collection is replaced. Changes to
        /// its items are left to the collection type itself.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _vesselList;

        public SpecialisedObservableCollection<Lookup> VesselList
        {
            get { return _vesselList; }
            set
            {
                Set(() => VesselList, ref _vesselList, value);
            }
        }


        private RelayCommand _searchCommand;

        /// <summary>
        /// Built on first access and reused afterwards, so the CanSearch check is bound once.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        private RelayCommand _selectCommand;

        public RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect)); }
        }

        #endregion

        #region Constructor

        public SearchVesselForDMViewModel()
            : base("Search Vessel", "Search Vessel")
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// This is a plain delegate field, not an event. Assigning it replaces any earlier handler,
        /// and it is null until a caller sets it.
        /// </summary>
        public Action<List<string>> OnSelectedVesselChange;
        private void Search()
        {
        }

        private bool CanSearch()
        {
            return true;

        }

        private void OnSelected()
        {
        }

        private bool CanSelect()
        {
            return true;
        }
        #endregion


    }
}
