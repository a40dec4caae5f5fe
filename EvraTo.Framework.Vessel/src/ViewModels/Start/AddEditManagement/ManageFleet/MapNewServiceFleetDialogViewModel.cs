/*
 * Dialog view model that lets the user pick one fleet to map. RefreshAsync copies the navigation
 * parameter into fields, loads candidate fleets from the core API by _technicalOfficeId or
 * _welnerenId, then drops fleets whose ids are already mapped. Changing the selection re-evaluates
 * MapCommand. Running MapCommand sends the chosen fleet's entity through the default Messenger on
 * a token built from _parentId, then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement.ManageFleet
{
    public class MapNewServiceFleetDialogViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _technicalOfficeId;
        private string _parentId;
        private string _welnerenId;
        /// <summary>
        /// Ids of fleets already mapped. Available fleets with a matching FltId are removed after
        /// loading; if this is null or empty, the list is left unfiltered.
        /// </summary>
        private List<string> _mappedFleetIds;
        private SpecialisedObservableCollection<VesselManageFleetDetailViewModel> _availableFleets;
        private VesselManageFleetDetailViewModel _selectedFleet;
        private RelayCommand _mapCommand;
        
        #region Public Properties

        public SpecialisedObservableCollection<VesselManageFleetDetailViewModel> AvailableFleets
        {
            get { return _availableFleets; }
            set { Set(() => AvailableFleets, ref _availableFleets, value); }
        }

        public VesselManageFleetDetailViewModel SelectedFleet
        {
            get { return _selectedFleet; }
            set
            {
                // Set returns true only when the value actually changes, so selecting the same
                // fleet again does not re-evaluate the command.
                if (Set(() => SelectedFleet, ref _selectedFleet, value))
                {
                    OnSelectedFleetChanged();
                }
            }
        }

        /// <summary>
        /// Created on first access; CanMap keeps Map disabled until a fleet is selected.
        /// </summary>
        public RelayCommand MapCommand { get { return _mapCommand ?? ( _mapCommand = new RelayCommand(Map, CanMap)); } }

        #endregion

        #region Constructor

        public MapNewServiceFleetDialogViewModel()
            : base("Map New Fleet", "Map New Fleet", (BaseIconViewModel)null)
        {
            if (IsInDesignMode) return;
        }

        #endregion

        #region Methods

        public async override Task RefreshAsync(object parameter)
        {
            // Order matters: the ids must be extracted before loading because the query uses them,
            // and filtering must come after loading because GetAvailableFleets replaces
            // AvailableFleets.
            ExtractParameters(parameter);
            await GetAvailableFleets();
            RemoveMappedFleets();
        }

        public override void RaiseCommandChanges()
        {
            // Checks the backing field so that raising changes does not create the command early.
            if (_mapCommand != null) MapCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void OnSelectedFleetChanged()
        {
            RaiseCommandChanges();
        }

        private bool CanMap()
        {
            return _selectedFleet != null;
        }
        
        private void Map()
        {
            // The token is "MapNewServiceFleet" plus _parentId, so a parent id of "A1" gives
            // "MapNewServiceFleetA1" and only recipients registered on that token receive the
            // entity. The dialog closes even if nothing was sent.
            if (_selectedFleet != null) Messenger.Default.Send(_selectedFleet.Entity, "MapNewServiceFleet" + _parentId);
            CloseAfterSave();
        }

        #region Available fleets

        private async Task GetAvailableFleets()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            // A new token is created for each load and passed to the API call.
            var token = CreateCurrentCancelationToken();

            List<VesselManageFleetDetail> result = null;

            try
            {
                // _technicalOfficeId takes precedence: the _welnerenId query runs only when no
                // technical office id is set. If neither id is set, no call is made and result
                // stays null.
                if (!string.IsNullOrWhiteSpace(_welnerenId) && string.IsNullOrWhiteSpace(_technicalOfficeId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetAvailableFleetsForManagement(_welnerenId, token);
                }else if (!string.IsNullOrWhiteSpace(_technicalOfficeId))
                {
                    result =await VMService.DataService.VesselServiceCoreAPI.GetAvailableFleetsForTechnicalOffice(_technicalOfficeId, token);
                }
               
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                // Runs in finally, so the busy state is cleared after a cancellation or any other
                // exception.
                RemoveIsBusy();
            }

            // A cancelled or skipped request leaves result null. Like an empty result, this yields
            // an empty collection rather than null, so filtering and bindings always get a list.
            if (result != null && result.Any())
            {
                AvailableFleets = new SpecialisedObservableCollection<VesselManageFleetDetailViewModel>(NavigationContext, result.Select(r => new VesselManageFleetDetailViewModel(r, NavigationContext)));
            }
            else
            {
                AvailableFleets = new SpecialisedObservableCollection<VesselManageFleetDetailViewModel>(NavigationContext);
            }
        }

        private void RemoveMappedFleets()
        {
            // Matching is an exact string comparison of each FltId against the mapped ids.
            if (_mappedFleetIds != null && _mappedFleetIds.Any() && _availableFleets != null && _availableFleets.Any(f => _mappedFleetIds.Any(mf => mf == f.FltId)))
            {
                var toRemove = _availableFleets.Where(f =>_mappedFleetIds.Any(mf => mf == f.FltId)).ToList();
                if (toRemove != null && toRemove.Any())
                {
                    // Removes items from the existing collection in place instead of building a
                    // new one.
                    _availableFleets.RemoveRange(toRemove);
                }
            }
        }
        #endregion


        #endregion

        #region Parameter Extractions

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the values from the previous refresh unchanged.
            if (parameter is VesselListParameter)
            {
                var navParam = parameter as VesselListParameter;
                if (navParam != null)
                {
                    _vesselId = navParam.VesselId;
                    _parentId = navParam.ParentId;
                    _welnerenId = navParam.WelnerenId;
                    _technicalOfficeId = navParam.TechnicalOfficeId;
                    _mappedFleetIds = navParam.MappedFleetIds;
                }
            }
        }


        #endregion

        #region Cleanup

        /// <summary>
        /// Clears the collection and the selection and drops the command; if MapCommand is read
        /// again afterwards, it is recreated.
        /// </summary>
        public override void Cleanup()
        {
            if (_availableFleets != null)
            {
                _availableFleets.Cleanup();
                _availableFleets = null;
            }

            if (_selectedFleet != null)
            {
                _selectedFleet.Cleanup();
                _selectedFleet = null;
            }

            _mapCommand = null;

            base.Cleanup();
        }

        #endregion
        
    }
}
