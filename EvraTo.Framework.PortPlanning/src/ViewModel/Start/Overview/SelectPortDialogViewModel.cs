/*
 * Dialog that lists every port of one country and lets the user tick ports. The chosen port
 * identifiers are sent back through the MvvmLight Messenger, using the parent id as the token.
 * RefreshAsync reads the parent id, country and preselected identifiers from a dictionary. It then
 * pages through the port search service under a fresh cancellation token, fills PortList once all
 * pages are read, and marks the preselected ports. SelectPortCommand publishes the ticked
 * identifiers and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Overview
{
    public class SelectPortDialogViewModel : Framework.Common.ViewModel.BaseNavigationViewModel
    {
        #region Declarations

        private string _parentId;
        private List<string> _selectedPortList;
        private string _countryId;
        private string _countryName;
        private SpecialisedObservableCollection<Common.Module.ViewModelBase.PortDetailViewModel> _portList;
        private RelayCommand _selectPortCommand;

        #endregion

        #region Constructor

        public SelectPortDialogViewModel() : base("Select ports", "Select ports Dialog", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Public Methods

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            // Preselection must wait until the ports are loaded, since SelectPorts looks for
            // matches in PortList.
            await GetPortsAsync();
            SelectPorts();
        }
        #endregion

        #region Private Methods

        private async Task GetPortsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var portList = new List<PortDetail>();
            int? totalPages = null;
            // PortList is replaced by a new empty collection on each load, so the view shows no
            // ports until every page has been fetched.
            PortList = new SpecialisedObservableCollection<Common.Module.ViewModelBase.PortDetailViewModel>(NavigationContext);
            SearchPortRequest searchPortRequest = new SearchPortRequest
            {
                CountryId = _countryId
            };
            PagedRequest pageRequest = new PagedRequest()
            {
                PageNumber = 1,
                PageSize = 4000
            };

            // Any exception while paging is swallowed. Because ports are only added after the loop
            // finishes, a failure on any page leaves PortList empty.
            try
            {
                // A null totalPages means the first page has not been read yet. If the first
                // response reports TotalPages 3, pages 1 to 3 are requested and the loop stops
                // when PageNumber reaches 4. A null response sets totalPages to 0, which ends the
                // loop because PageNumber is at least 1. On cancellation the loop exits and the
                // pages already fetched are still shown.
                while ((totalPages == null || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                {
                    if (searchPortRequest != null)
                    {
                        var result = await VMService.DataService.VesselServiceCoreAPI.SearchPortsPaged(new CorePagedRequest<SearchPortRequest>(pageRequest, searchPortRequest), token);
                        if (result != null && result.Result != null)
                        {
                            portList.AddRange(result.Result);
                            // Totals are taken from the first response only; later pages do not
                            // change the loop bound.
                            if (totalPages == null){ 
                                totalPages = result.TotalPages;
                                pageRequest.TotalRecords = result.TotalRecords;
                            }
                        }
                        else
                        {
                            totalPages = 0;
                        }
                        pageRequest.PageNumber++;
                    }
                }
                if (portList!=null && portList.Any())
                {
                    _portList.AddRange(portList.Select(x => new Common.Module.ViewModelBase.PortDetailViewModel(x, NavigationContext)));
                }                
            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }            
        }       
        #endregion

        #region Can Execute
        /// <summary>
        /// Always returns true, so the command is always enabled.
        /// </summary>
        private bool CanSelectPort()
        {
            return true;
        }
        #endregion

        #region Execute Methods
        private void SelectPort()
        {
            // Only recipients registered for List<string> messages with this parent id as token
            // receive the identifiers of the ticked ports.
            Messenger.Default.Send<List<string>>(_portList.Where(port => port.IsSelected).Select(port => port.Entity.PortIdentifier).ToList(), _parentId);
            CloseAfterSave();
        }

        private void SelectPorts()
        {
            // If a preselection list is given and at least one of its ids exists among the ports,
            // only the matching ports are ticked. For example, ["A","X"] with ports A and B ticks
            // only A. A null list ticks every port. A list that is empty or has no matches ticks
            // nothing.
            if (_selectedPortList != null && _selectedPortList.Any() && this._portList != null && _portList.Any(port => _selectedPortList.Any(selectedPort => selectedPort == port.PortIdentifier)))
            {
                foreach (string selectedport in _selectedPortList)
                {
                    var matchingPort = PortList.FirstOrDefault(port => port.PortIdentifier == selectedport);
                    if (matchingPort != null)
                    {
                        matchingPort.SelectPort();
                    }
                }

            }
            else if (_selectedPortList == null && _portList != null && _portList.Any())
            {
                PortList.ToList().ForEach(port => port.SelectPort());
            }
        }

        #endregion

        #region To Move To Base Layer
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var parameterDictionary = parameter as Dictionary<string, object>;
                if (parameterDictionary != null)
                {
                    // The dictionary indexer throws if a key is absent, so callers must supply all
                    // four keys. A SelectedPorts value that is not a List<string> becomes null,
                    // which later ticks every port.
                    _parentId = Convert.ToString(parameterDictionary["ParentId"]);
                    CountryId = Convert.ToString(parameterDictionary["CountryId"]);
                    CountryName = Convert.ToString(parameterDictionary["CountryName"]);
                    _selectedPortList = parameterDictionary["SelectedPorts"] as List<string>;
                }
            }
        }
        #endregion

        #region Properties

        public string CountryId
        {
            get { return _countryId; }
            set { Set(() => CountryId, ref _countryId, value); }
        }
        public string CountryName
        {
            get { return _countryName; }
            set { Set(() => CountryName, ref _countryName, value); }
        }
        public SpecialisedObservableCollection<Common.Module.ViewModelBase.PortDetailViewModel> PortList
        {
            get { return _portList; }
            set
            {
                Set(() => PortList, ref _portList, value);
            }
        }
        public RelayCommand SelectPortCommand
        {
            get { return _selectPortCommand ?? (_selectPortCommand = new RelayCommand(SelectPort, CanSelectPort)); }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            _selectPortCommand = null;
            if(_portList != null)
            {
                _portList.Cleanup();
                _portList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
