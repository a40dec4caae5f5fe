/*
 * Drives a dialog that assigns ports to a company. Ports of the chosen country appear as
 * available, two commands move selected ports between the available and mapped lists, and Save
 * sends the mapped port ids for the company. Refresh expects an object array holding the company
 * id and a callback to run after a successful save, and it starts loading the countries.
 * Initialise creates both port collections and the country list, and Cleanup tears them down.
 * Command availability depends on selections and dirty flags, so RaiseCommandChanges is called
 * after each move.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CoveredPorts
{
    public partial class MapPortsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Supplied by the caller through Refresh, invoked only when a save succeeds, and nulled in
        /// Cleanup.
        /// </summary>
        private Action _refreshParentAfterSave;
        private string _companyId;

        private List<LookupViewModel> _countryList;
        private LookupViewModel _selectedCountry;
        private CommonCompanyPortsDragDropCollectionViewModel _availablePorts;
        private CommonCompanyPortsDragDropCollectionViewModel _mappedPorts;

        /// <summary>
        /// The commands are created lazily on first get. RaiseCommandChanges re-evaluates only
        /// those that already exist.
        /// </summary>
        private RelayCommand<IEnumerable> _mapPortsCommand;
        public RelayCommand<IEnumerable> MapPortsCommand
        {
            get
            {
                return _mapPortsCommand ?? (_mapPortsCommand = new RelayCommand<IEnumerable>(MapCompanyPorts, CanMapCompanyPorts));
            }
        }


        private RelayCommand<IEnumerable> _unMapPortsCommand;
        public RelayCommand<IEnumerable> UnMapPortsCommand
        {
            get
            {
                return _unMapPortsCommand ?? (_unMapPortsCommand = new RelayCommand<IEnumerable>(UnMapCompanyPorts, CanUnCompanyPorts));
            }
        }
        
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public MapPortsViewModel() : base("Map Ports", "Map Ports")
        {
            if (IsInDesignMode)
            {
                Refresh("Company001");
            }
        }

        /// <summary>
        /// The company's covered ports open the dialog with the company and what refreshes them after a
        /// save; the countries to pick ports from are loaded here.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Element 0 is the company id and element 1 is the callback. The as casts turn values
            // of the wrong type into null, and an array shorter than two elements throws on the
            // index.
            var parameters = parameter as object[];
            if (parameters != null)
            {
                CompanyId = parameters[0] as string;
                _refreshParentAfterSave = parameters[1] as Action;
                // The task is not awaited, so Refresh returns while the countries are still
                // loading and CountryList fills in later.
                var task = GetCountriesForDropDown();
            }
        }

        /// <summary>
        /// The selected country's Identifier, or an empty string when it is null, becomes the port
        /// filter. Existing items are cleared before the reload, so only the new country's ports
        /// remain. With no country selected the list is just emptied.
        /// </summary>
        private async void RaiseCountryChanged()
        {
            if (SelectedCountry != null)
            {
                AvailablePorts.SetPortIdParameter(SelectedCountry.Identifier ?? string.Empty);
                if (AvailablePorts != null && AvailablePorts.Any())
                {
                    AvailablePorts.Clear();
                }
                await AvailablePorts.GetAvailablePortsListAsync();
            }
            else
            {
                if (AvailablePorts != null)
                {
                    AvailablePorts.Clear();
                }
            }
        }

        private void MapCompanyPorts(IEnumerable companyPorts)
        {
            if (MappedPorts != null)
            {
                // Hands the command argument to MappedPorts.MapItems, then re-evaluates the
                // commands so Save and the move buttons reflect the new state.
                MappedPorts.MapItems(companyPorts);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Enabled only when at least one selected item in MappedPorts is a CompanyPortsViewModel.
        /// Selected items of other types are ignored by OfType.
        /// </summary>
        private bool CanUnCompanyPorts(IEnumerable arg)
        {
            return MappedPorts != null &&
                   MappedPorts.SelectedItems != null &&
                   MappedPorts.SelectedItems.OfType<CompanyPortsViewModel>().Any();
        }
        
        private void UnMapCompanyPorts(IEnumerable companyPorts)
        {
            if (AvailablePorts != null)
            {
                AvailablePorts.MapItems(companyPorts);
            }

            RaiseCommandChanges();
        }

        private bool CanMapCompanyPorts(IEnumerable arg)
        {
            return AvailablePorts != null &&
                   AvailablePorts.SelectedItems != null &&
                   AvailablePorts.SelectedItems.OfType<CompanyPortsViewModel>().Any();
        }
        
        /// <summary>
        /// Both lists must exist and at least one of them must be dirty, so Save stays disabled
        /// until a port is moved.
        /// </summary>
        private bool CanSave()
        {
            return MappedPorts != null &&
                   AvailablePorts != null &&
                   (MappedPorts.IsDirty || AvailablePorts.IsDirty);
        }

        private void Save()
        {
            // Rechecks the same condition the command uses before starting the save.
            if (CanSave())
            {
                // Not awaited. The save, its alert and the closing of the dialog finish after Save
                // returns.
                var t = SaveCompanyPorts();
            }
        }

        private async Task SaveCompanyPorts()
        {
            bool result = false;
            // Stays null when MappedPorts is empty, so the request then carries null rather than
            // an empty list.
            List<string> portIds = null;
            if (MappedPorts != null &&
                MappedPorts.Any())
            {
                portIds = new List<string>();
                portIds.AddRange(MappedPorts.Select(x => x.Entity.PrtId).ToList());
            }

            AddIsBusy();
            // Releases the current token before taking one for this call, the same sequence
            // GetCountriesForDropDown uses.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                SaveCompanyPortsRequest request = new SaveCompanyPortsRequest() { CompanyId = _companyId, PostIds = portIds };
                result = await VMService.DataService.PurchasingDataserviceAPI.SaveCompanyPorts(request, token);
            }
            catch (OperationCanceledException opcex) { }
            finally
            {
                // Sits in finally, so the busy count is lowered even when the service throws
                // something other than cancellation.
                RemoveIsBusy();
            }

            // A cancelled save leaves result false, so it is reported with the error alert.
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Port(s) mapped successfully.");
                if (_refreshParentAfterSave != null)
                {
                    _refreshParentAfterSave();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Could not map port(s).");
            }

            // Runs whatever the outcome, so after a failed save the dialog still closes and the
            // unsaved mapping is discarded.
            ClearIsDirty();
            CloseAfterSave();
        }

        /// <summary>
        /// Resets the dirty flags of this view model and of both port lists.
        /// </summary>
        private void MapCompanyPortsViewModel_Closed(object sender, EventArgs e)
        {
            ClearIsDirty();
            if (AvailablePorts != null)
            {
                AvailablePorts.ClearIsDirty();
            }

            if (MappedPorts != null)
            {
                MappedPorts.ClearIsDirty();
            }
        }

        /// <summary>
        /// Removes from AvailablePorts every port whose PrtId already appears in MappedPorts, so no
        /// port is offered twice. For example, with A and B mapped and A, C and D loaded, C and D
        /// remain available. Each mapped port removes the first matching entry.
        /// </summary>
        private void AvailablePorts_DataLoadComplete()
        {
            if (MappedPorts != null &&
                MappedPorts.Any())
            {
                foreach (var port in MappedPorts)
                {
                    if (AvailablePorts != null && AvailablePorts.Any(x => x.Entity.PrtId == port.Entity.PrtId))
                    {
                        AvailablePorts.Remove(AvailablePorts.Select(z => z).Where(x => x.Entity.PrtId == port.Entity.PrtId).FirstOrDefault());
                    }
                }
            }
        }

        /// <summary>
        /// Appends the fetched countries to the existing CountryList rather than replacing it. Only
        /// cancellation is caught.
        /// </summary>
        public async Task GetCountriesForDropDown()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            CancellationToken token = GetCurrentCancellationToken();
            List<Lookup> result = null;
            try
            {
                result = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, true, token);
            }
            catch (OperationCanceledException opcex) { }
            // A null or empty result leaves CountryList unchanged.
            if (result != null && result.Any())
            {
                CountryList.AddRange(result.Select(x => new LookupViewModel(x, NavigationContext)));
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Creates the two port collections and the empty country list that the commands, Save and
        /// Refresh operate on.
        /// </summary>
        protected override void Initialise()
        {
            AvailablePorts = new CommonCompanyPortsDragDropCollectionViewModel(NavigationContext);
            MappedPorts = new CommonCompanyPortsDragDropCollectionViewModel(NavigationContext);
            CountryList = new List<LookupViewModel>();
        }

        public override bool CanClose()
        {
            // Blocks closing while any load or save still holds the busy count.
            return !IsBusy;
        }

        public override void RaiseCommandChanges()
        {
            if (_mapPortsCommand != null)
            {
                _mapPortsCommand.RaiseCanExecuteChanged();
            }
            if (_unMapPortsCommand != null)
            {
                _unMapPortsCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Each child collection is cleaned and nulled, so code running after Cleanup sees null,
        /// and the null checks elsewhere then skip it.
        /// </summary>
        public override void Cleanup()
        {
            _refreshParentAfterSave = null;
            if (_mapPortsCommand != null)
            {
                _mapPortsCommand = null;
            }
            if (_unMapPortsCommand != null)
            {
                _unMapPortsCommand = null;
            }
            if (CountryList != null)
            {
                CountryList.Clear();
                CountryList = null;
            }
            if (SelectedCountry != null)
            {
                SelectedCountry.Cleanup();
                SelectedCountry = null;
            }
            if (MappedPorts != null)
            {
                MappedPorts.Cleanup();
                MappedPorts = null;
            }
            if (AvailablePorts != null)
            {
                AvailablePorts.Cleanup();
                AvailablePorts = null;
            }
            base.Cleanup();
        }

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public List<LookupViewModel> CountryList
        {
            get { return _countryList; }
            set
            {
                _countryList = value;
                RaisePropertyChanged(() => CountryList);
            }
        }

        /// <summary>
        /// Setting it only raises PropertyChanged. RaiseCountryChanged is what reloads the ports
        /// for a country.
        /// </summary>
        public LookupViewModel SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                _selectedCountry = value;
                RaisePropertyChanged(() => SelectedCountry);
            }
        }

        public CommonCompanyPortsDragDropCollectionViewModel AvailablePorts
        {
            get { return _availablePorts; }
            set
            {
                _availablePorts = value;
                RaisePropertyChanged(() => AvailablePorts);
            }
        }

        public CommonCompanyPortsDragDropCollectionViewModel MappedPorts
        {
            get { return _mappedPorts; }
            set
            {
                _mappedPorts = value;
                RaisePropertyChanged(() => MappedPorts);
            }
        }
    }
}
