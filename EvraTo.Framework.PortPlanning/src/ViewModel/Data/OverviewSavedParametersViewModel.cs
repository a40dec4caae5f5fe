/*
 * Holds the saved filter for the port planning overview and builds a PortPlanningOverviewRequest
 * from it. The saved filter is a date range, a mixed list of country and port entries, a vessel
 * id, an identifier, a menu type and a selected menu item. HasMultipleCountries and HasDisplayText
 * do not follow their inputs by themselves: callers must run SetCountriesVisibilities and
 * SetDisplayTextVisibilities after changing CountryList or VesselTreeText. SetViewPortMode
 * connects each country's callback to this instance's OnSelectionPortOpen, which GetRequest and
 * Cleanup then rely on being set up. Cleanup releases the list items, the menu item and the
 * callback.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class OverviewSavedParametersViewModel : BaseViewModel
    {
        /// <summary>
        /// Raised through RaiseOnSelectionPortOpen when a country in view mode invokes its
        /// callback; set to null in Cleanup.
        /// </summary>
        public Action OnSelectionPortOpen;
        private FilterItemTree<UserMenuItem> _selectedUserMenuItem;
        public FilterItemTree<UserMenuItem> SelectedUserMenuItem
        {
            get { return _selectedUserMenuItem; }
            set { Set(() => SelectedUserMenuItem, ref _selectedUserMenuItem, value); }
        }

        private string _vesselTreeText;
        public string VesselTreeText
        {
            get { return _vesselTreeText; }
            set { Set(() => VesselTreeText, ref _vesselTreeText, value); }
        }

        private DateTime _fromDate;
        public DateTime FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        private DateTime _toDate;
        public DateTime ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        private List<CountryListViewModel> _countryList;
        public List<CountryListViewModel> CountryList
        {
            get { return _countryList; }
            set { Set(() => CountryList, ref _countryList, value); }
        }

        private List<CountryListViewModel> _distinctCountries;
        public List<CountryListViewModel> DistinctCountries
        {
            get { return _distinctCountries; }
            set { Set(() => DistinctCountries, ref _distinctCountries, value); }
        }

        private string _identifier;
        public string Identifier
        {
            get { return _identifier; }
            set { Set(() => Identifier, ref _identifier, value); }
        }

        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        private bool _hasDisplayText;
        public bool HasDisplayText
        {
            get { return _hasDisplayText; }
            set { Set(() => HasDisplayText, ref _hasDisplayText, value); }
        }

        /// <summary>
        /// Only SetCountriesVisibilities recomputes this, and it is true for any non-empty list; a
        /// single country already gives true.
        /// </summary>
        private bool _hasMultipleCountries;
        public bool HasMultipleCountries => _hasMultipleCountries;

        private string _menuType;
        public string MenuType
        {
            get { return _menuType; }
            set { Set(() => MenuType, ref _menuType, value); }
        }

        public OverviewSavedParametersViewModel(INavigationContext context) : base(context)
        {
          
        }

        public void SetCountriesVisibilities()
        {
            _hasMultipleCountries = _countryList != null && _countryList.Any();
            RaisePropertyChanged(() => HasMultipleCountries);
        }

        public void AddDistinctCountries()
        {
            // Reset first, so a null or empty list leaves DistinctCountries null rather than
            // holding a stale result.
            DistinctCountries = null;
            if (_countryList != null && _countryList.Any())
            {
                // Keeps the first entry for each CountryId and sorts by id; for example, ids B, A,
                // B give A and the first B.
                DistinctCountries = _countryList.GroupBy(country => country.CountryId)
                       .Select(country => country.FirstOrDefault())
                       .OrderBy(country => country.CountryId).ToList();
            }
        }

        public void SetDisplayTextVisibilities()
        {
            _hasDisplayText = !string.IsNullOrWhiteSpace(VesselTreeText);
            RaisePropertyChanged(() => HasDisplayText);
        }
        public void SetViewPortMode()
        {
            if (_countryList != null && _countryList.Any())
            {
                // Only view mode sets the callback; edit mode clears IsInViewMode but leaves the
                // callback in place.
                _countryList.ForEach(country =>
                {
                    country.IsInViewMode = true;
                    country.OnSelectionPortOpen = RaiseOnSelectionPortOpen;
                });
            }
        }

        private void RaiseOnSelectionPortOpen()
        {
            if (OnSelectionPortOpen != null)
            {
                OnSelectionPortOpen();
            }
        }
        public void SetEditPortMode()
        {

            if (_countryList != null && _countryList.Any())
            {
                _countryList.ForEach(country =>
                {
                    country.IsInViewMode = false;
                });
            }
        }

        /// <summary>
        /// Both dates are cut to midnight. Countries without port ids go into CountryId, countries
        /// with port ids add their whole PortList, and port entries add their PortId only if it is
        /// not already there. For example, country X with ports p1 and p2, plus port entries p2 and
        /// p3, gives PortId p1, p2, p3.
        /// </summary>
        public PortPlanningOverviewRequest GetRequest()
        {
            var request = new PortPlanningOverviewRequest
            {
                FromDate = FromDate.Date,
                ToDate = ToDate.Date,
                PortId = new List<string>(),
                CountryId = new List<string>()
            };

            if (_countryList != null)
            {
                if (_countryList.Any(country => !country.IsPort && !country.HasPortIds()))
                {
                    // Replaces the empty list set in the initializer, so CountryId stays empty
                    // when no entry qualifies.
                    request.CountryId = CountryList.Where(country => !country.IsPort && !country.HasPortIds())
                        .Select(country => country.CountryId).ToList();
                }

                if (_countryList.Any(country => !country.IsPort && country.HasPortIds()))
                {
                    foreach (var country in CountryList.Where(c => !c.IsPort && c.HasPortIds()))
                    {
                        // AddRange does not remove duplicates, so a port listed under two
                        // countries appears twice.
                        request.PortId.AddRange(country.PortList);
                    }
                }

                if (_countryList.Any(country => country.IsPort))
                {
                    foreach (var port in _countryList.Where(country => country.IsPort))
                    {
                        // The duplicate check runs only here, against everything added so far.
                        if (!request.PortId.Any(id => id == port.PortId))
                        {
                            request.PortId.Add(port.PortId);
                        }
                    }
                }
            }

            request.VesselId = _vesselId;
            request.Identifier = _identifier;
            request.MenuType = _menuType;
            return request;
        }

        public override void Cleanup()
        {
            if(_countryList != null)
            {
                if (_countryList.Any())
                {
                    _countryList.ForEach(country => country.Cleanup());
                }
                // Clear empties the list object itself, which a caller that assigned it through
                // CountryList also sees.
                _countryList.Clear();
                _countryList = null;
            }

            if(_distinctCountries != null)
            {
                if (_distinctCountries.Any())
                {
                    _distinctCountries.ForEach(country => country.Cleanup());
                }
                _distinctCountries.Clear();
                _distinctCountries = null;
            }
            if (_selectedUserMenuItem != null)
            {
                _selectedUserMenuItem.Cleanup();
                _selectedUserMenuItem = null;
            }
            
            // Dropping the delegate releases whatever the caller attached.
            OnSelectionPortOpen = null;
            
            base.Cleanup();
        }
    }
}
