/*
 * Lets the user pick several vessels from a lookup and hand them back to the caller. Refresh takes
 * the vessel filter, the callback to run on selection and the ids of already chosen vessels from a
 * parameter dictionary. Search copies the typed company id and vessel name into the filter and
 * reloads VesselList, where already chosen vessels appear disabled. Select All ticks every enabled
 * vessel, and Select passes the selected wrappers to the callback and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.VesLookupMultiSelect
{
    public partial class VesLookupMultiSelectViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Callback from the "ActionToBePerformed" parameter. It receives the selected wrappers
        /// when Select runs.
        /// </summary>
        private Action<List<VesselLookupWrapper>> _actionOnSelect;
        /// <summary>
        /// Filter sent to the vessel service. It is non-null after Refresh, and its id and name are
        /// overwritten on each search.
        /// </summary>
        private ManagementVesselFilter _vesselFilter;
        /// <summary>
        /// Accounting company ids from the "SelectedVessel" parameter. Vessels with a matching id
        /// are listed disabled.
        /// </summary>
        private List<string> _selectedVessels;
        private string _accountingCompanyId;
        private string _vesselName;

        private SpecialisedObservableCollection<VesselLookupWrapper> _vesselList;

        #endregion

        #region Properties & Fields

        /// <summary>
        /// The commands are re-evaluated only when the value actually changes, since Set returns
        /// false for an equal value.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                if (Set(() => AccountingCompanyId, ref _accountingCompanyId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                if(Set(() => VesselName , ref _vesselName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public SpecialisedObservableCollection<VesselLookupWrapper> VesselList
        {
            get { return _vesselList; }
            set
            {
                Set(() => VesselList, ref _vesselList, value);
            }
        }

        private RelayCommand _searchCommand;
        /// <summary>
        /// Command will search the vessels.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Created once on first access. CanSearch decides whether the search can run.
                return _searchCommand = _searchCommand ?? new RelayCommand(Search, CanSearch);
            }
        }

        private RelayCommand _selectCommand;
        /// <summary>
        /// Command used to trigger the Action and Close the VM.
        /// </summary>
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand = _selectCommand ?? new RelayCommand(OnSelected, CanSelect);
            }
        }
        #endregion

        #region RelayCommands

        private RelayCommand _selectAllCommand;
        public RelayCommand SelectAllCommand
        {
            get
            {
                return _selectAllCommand = _selectAllCommand ?? new RelayCommand(OnAllSelected);
            }
        }

        #endregion

        #region Methods

        #region Protected

        protected override void Initialise()
        {
            // Created here so a search can clear and fill it.
            VesselList = new SpecialisedObservableCollection<VesselLookupWrapper>(NavigationContext);
        }

        /// <summary>
        /// Each key is read only when present, so a key left out keeps the value from an earlier
        /// refresh. Each value is cast directly and throws InvalidCastException if it has another
        /// type.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var rankLookupVmParameters = parameter as Dictionary<string, object>;
                if (rankLookupVmParameters != null)
                {
                    if (rankLookupVmParameters.ContainsKey("VesselFilter"))
                    {
                        _vesselFilter = (ManagementVesselFilter)(rankLookupVmParameters["VesselFilter"]);
                    }
                    if (rankLookupVmParameters.ContainsKey("ActionToBePerformed"))
                    {
                        _actionOnSelect = (Action<List<VesselLookupWrapper>>)(rankLookupVmParameters["ActionToBePerformed"]);
                    }
                    if (rankLookupVmParameters.ContainsKey("SelectedVessel"))
                    {
                        _selectedVessels = (List<string>)(rankLookupVmParameters["SelectedVessel"]);
                    }
                }
            }

            // Ensures Search and GetVesselList always have a filter, even when none was passed.
            if (_vesselFilter == null)
            {
                _vesselFilter = new ManagementVesselFilter();
            }
        }

        #endregion

        #region Public
        /// <summary>
        /// Only commands that have already been created are notified. Select All has no CanExecute
        /// check and needs no notice.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_selectCommand != null)
            {
                _selectCommand.RaiseCanExecuteChanged();
            }
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Private

        /// <summary>
        /// Ticks every listed vessel that can still be picked.
        /// </summary>
        private void OnAllSelected()
        {
            if (VesselList != null)
            {
                // Disabled vessels are skipped and keep their current state.
                foreach (var vessel in VesselList.Where(x => !x.IsDisabled))
                {
                    vessel.IsSelected = true;
                }
            }
            RaiseCommandChanges();
        }

        private async Task GetVesselList()
        {
            List<ManagementVesselDetail> response = null;

            // Releases the previous token and creates a fresh one for this search.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(_vesselFilter, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
           
            // The list is cleared after the call returns, so a cancelled search or an empty
            // response leaves it empty.
            VesselList.Clear();

            if (response != null && response.Any())
            {
                // Vessels whose AccountingCompanyId appears in the list passed in as
                // "SelectedVessel" are shown disabled. If that key was never supplied, no vessel is
                // disabled.
                VesselList.AddRange(response.Select(x=> new VesselLookupWrapper(x) { IsDisabled = _selectedVessels != null && _selectedVessels.Contains(x.AccountingCompanyId)}));
            }
        }

        /// <summary>
        /// True when either field has non-whitespace text. For example, vessel name "  " with an
        /// empty id gives false.
        /// </summary>
        private bool CanSearch()
        {
            return (!string.IsNullOrWhiteSpace(VesselName)
                    || !string.IsNullOrWhiteSpace(AccountingCompanyId))
                ;
        }
        private void Search()
        {
            if (CanSearch())
            {
                if (_vesselFilter == null)
                {
                    _vesselFilter = new ManagementVesselFilter();
                }
                // Both values are copied even if one is blank, replacing whatever the passed-in
                // filter held.
                _vesselFilter.AccountingCompanyId = AccountingCompanyId;
                _vesselFilter.VesselName = VesselName;
                // The fetch is started without being awaited, so RaiseCommandChanges below runs
                // before the list is filled.
                var searchTask = GetVesselList();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Select is enabled only when at least one vessel is in VesselList.SelectedItems.
        /// </summary>
        private bool CanSelect()
        {
            return VesselList != null
                   && VesselList.SelectedItems != null
                   && VesselList.SelectedItems.Any()
                ;
        }
        /// <summary>
        /// The callback gets a new list of the selected items. The view closes even when nothing
        /// was selected or no callback was given.
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {
                if (_actionOnSelect != null)
                {
                    _actionOnSelect.Invoke(VesselList.SelectedItems.ToList());
                }
            }

            Close();
        }
        #endregion

        #endregion
    }
}
