/*
 * Drives a lookup screen that lists services for one vessel. Refresh stores the vessel id and the
 * selection callback from the caller's dictionary, and Initialise creates ServiceList.
 * SearchCommand copies the vessel id and SearchText into the list and refreshes it. SelectCommand
 * passes the list's selected item to the callback and closes the screen, and Cleanup drops the
 * callback, cleans up the list and releases the commands.
 */
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class VesselServiceLookupViewModel : BaseNavigationViewModel
    {
        private Action<PartSearchResponseViewModel> _onSelectedServiceChange;
        private string _vesselId;

        private VesselServiceLookupPreviewViewModel _serviceList;
        public VesselServiceLookupPreviewViewModel ServiceList
        {
            get { return _serviceList; }
            set
            {
                Set(() => ServiceList, ref _serviceList, value);
            }
        }

        private string _searchText;
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if (Set(() => SearchText, ref _searchText, value))
                    RaiseCommandChanges();
            }
        }

        #region Search Command
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }
        #endregion

        #region Select Command
        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        private void OnSelected()
        {
            if (CanSelect())
            {
               // Called without a null check, so Refresh must have stored the callback before a
               // row can be selected.
               _onSelectedServiceChange(ServiceList.SelectedItem);
            }
            RaiseCommandChanges();
            Close();
        }

        private bool CanSelect()
        {
            return ServiceList != null && ServiceList.SelectedItem != null;
        }
        #endregion
        private bool CanSearch()
        {
            // True as soon as Initialise has created the list, so a search may run with an empty
            // SearchText.
            return ServiceList != null;
        }


        private void Search()
        {
            // The first search clears IsInitialLoad; later searches leave it false.
            if (ServiceList.IsInitialLoad)
                ServiceList.IsInitialLoad = false;

            // The vessel id and text are copied into the list on each search, so edits to
            // SearchText take effect only when the command runs.
            ServiceList.VesselId = _vesselId;
            ServiceList.SearchText = SearchText;
            ServiceList.Refresh();
            RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            ServiceList = new VesselServiceLookupPreviewViewModel(NavigationContext);
            ServiceList.OnSelectedItemChange += OnSelectedItemChanged;

            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                // Both keys are read by indexer and must be present. A non-null value of any other
                // type makes its cast throw. Refresh starts no search; that waits for
                // SearchCommand.
                _vesselId = (string)parameters["VesselId"];
                _onSelectedServiceChange = (Action<PartSearchResponseViewModel>)parameters["selectedServiceChange"];
            }
        }

        public override void RaiseCommandChanges()
        {
            // Only SelectCommand is re-evaluated here. SearchCommand's state depends only on
            // ServiceList existing.
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (_onSelectedServiceChange != null)
                _onSelectedServiceChange = null;

            if (ServiceList != null)
            {
                ServiceList.Cleanup();
                ServiceList = null;
            }

            if (_searchCommand != null)
                _searchCommand = null;

            if (_selectCommand != null)
                _selectCommand = null;

            base.Cleanup();
        }
    }
}
