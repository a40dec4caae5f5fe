/*
 * Read-only dialog that lists the ports of one country, optionally narrowed to a given set of port
 * identifiers. RefreshAsync reads the country and the identifiers from a dictionary parameter,
 * then pages through the port search service under a fresh cancellation token. Once every page is
 * read, it fills PortList with either the matching ports or all of them. Unlike the selection
 * dialog, nothing is ticked or sent back.
 */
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
    public class ViewSelectedPortsViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        #region Declarations

        private string _parentId;
        private List<string> _selectedPortList;
        private string _countryId;
        private string _countryName;
        private SpecialisedObservableCollection<Common.Module.ViewModelBase.PortDetailViewModel> _portList;

        #endregion

        #region Constructor
        public ViewSelectedPortsViewModel() : base("View ports", "View ports Dialog", null)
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
            await GetPortsAsync();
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
            // A new empty collection replaces the old one on each load, so the view is empty until
            // all pages arrive.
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

            // Any exception during paging is swallowed, and because ports are added only after the
            // loop, a failure on any page leaves PortList empty.
            try
            {
                // Paging stops once PageNumber passes the TotalPages reported by the first
                // response, when a response or its Result is null (totalPages becomes 0), or when
                // the token is cancelled. Ports from pages already read are kept.
                while ((totalPages == null || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                {
                    if (searchPortRequest != null)
                    {
                        var result = await VMService.DataService.VesselServiceCoreAPI.SearchPortsPaged(new CorePagedRequest<SearchPortRequest>(pageRequest, searchPortRequest), token);
                        if (result != null && result.Result != null)
                        {
                            portList.AddRange(result.Result);
                            if (totalPages == null)
                            {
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
                if (portList != null && portList.Any())
                {
                    // With identifiers given, only ports whose PortIdentifier is in the list are
                    // shown. For example, ["A","X"] against ports A, B and C shows A alone;
                    // identifiers with no matching port are ignored.
                    if (_selectedPortList != null && _selectedPortList.Any())
                    {
                        foreach (PortDetail port in portList)
                        {
                            if (_selectedPortList.Any(sp => sp == port.PortIdentifier))
                            {
                                PortList.Add(new Common.Module.ViewModelBase.PortDetailViewModel(port, NavigationContext));
                            }
                        }
                    }
                    else
                    {
                        // A null or empty identifier list shows every port of the country.
                        _portList.AddRange(portList.Select(x => new Common.Module.ViewModelBase.PortDetailViewModel(x, NavigationContext)));
                    }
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

        #region To Move To Base Layer
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var parameterDictionary = parameter as Dictionary<string, object>;
                if (parameterDictionary != null)
                {
                    // The indexer throws if any of the four keys is missing. A SelectedPorts value
                    // that is not a List<string> becomes null, which shows all ports.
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
        #endregion

        #region Cleanup
        /// <summary>
        /// The collection's own Cleanup runs before the field is nulled, so a later refresh starts
        /// with a new collection.
        /// </summary>
        public override void Cleanup()
        {
            if (_portList != null)
            {
                _portList.Cleanup();
                _portList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
