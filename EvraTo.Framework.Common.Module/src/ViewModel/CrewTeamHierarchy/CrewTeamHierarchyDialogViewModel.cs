/*
 * Backs a dialog for picking a crew team on a vessel. On refresh, it reads the vessel ID and a
 * parent ID from the navigation parameter, loads the vessel header and the team hierarchy
 * concurrently, and builds a tree with one non-selectable vessel root that holds the teams.
 * Selecting a team enables SelectCommand, which sends the chosen team's entity through the MVVM
 * Light messenger under the parent ID token and then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CrewTeamHierarchy
{
    public partial class CrewTeamHierarchyDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private String _vesselId;
        /// <summary>
        /// Used as the messenger token, so only recipients registered with the same ID receive the
        /// chosen team.
        /// </summary>
        private String _parentId;
        private VesselPreview _vesselDetails;
        private List<VesselCrewTeamHierarchyResponse> _teams = null;

        private SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel> _crewTeamLists = null;

        private RelayCommand _selectCommand;
        #endregion Fields

        #region Public Properties
        public RelayCommand SelectCommand
        {
            // Created on first access; CanSelect is checked again whenever
            // RaiseSelectCommandChanges fires.
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect)); }
        }
        #endregion Public Properties
        #region Constructor
        public CrewTeamHierarchyDialogViewModel()
            : base("Select Team", "Select Team", null)
        {
        }
        #endregion Constructor

        public async override Task RefreshAsync(object parameter)
        {
            // A parameter of any other type leaves the previous vessel and parent IDs in place.
            ExtractParameters(parameter);
            #region portFolio
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = GetCurrentCancellationToken();
                // Both loads share the new token and run concurrently; each one swallows
                // cancellation, so a cancelled load leaves its field unchanged.
                await Task.WhenAll(GetVesselHeaderDetail(cancelToken), GetCrewTeamHierarchy(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the busy indicator is cleared; if a load threw anything other than a
            // cancellation, this step is skipped and the exception propagates.
            SetTeamHierarchy();
        }
        #endregion portFolio

        private void ExtractParameters(object parameter)
        {
            var parameterModel = parameter as CommonViewNavigationParameter;
            if (parameterModel != null)
            {
                _vesselId = parameterModel.VesselId;
                _parentId = parameterModel.ParentId;
            }
        }
        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            try
            {
                // If cancelled, _vesselDetails keeps its previous value, possibly null, which
                // SetTeamHierarchy handles by leaving the root name null.
                _vesselDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
            }
            catch (OperationCanceledException) { }
        }
        private async Task GetCrewTeamHierarchy(CancellationToken token)
        {
            var request = new VesselCrewTeamHierarchyRequest()
            {
                VesselId = _vesselId
            };
            try
            {
                _teams = await VMService.DataService.VesselOnboardCrewService.GetVesselCrewTeamHierarchy(request, token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// With teams, CrewTeamList becomes a single root node named after the vessel, whose
        /// children are the teams; with no teams, it becomes an empty collection.
        /// </summary>
        private void SetTeamHierarchy()
        {
            if (_teams != null && _teams.Any())
            {
                CrewTeamList = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>();
                var tempTeamList = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>(base.NavigationContext, _teams.Select(x => new VesselCrewTeamHierarchyResponseViewModel(x, NavigationContext, false) { TeamName = x.TeamName }));

                var tempVesselTeam = new VesselCrewTeamHierarchyResponseViewModel(new VesselCrewTeamHierarchyResponse()
                {
                    TeamName = _vesselDetails != null ? _vesselDetails.Name : null
                }, NavigationContext, false)
                {
                    // The root has selection disabled, so CanSelect stays false while it is
                    // selected and only team nodes can be chosen.
                    ChildDetail = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>(base.NavigationContext, tempTeamList),
                    IsSelectionEnable = false
                };
                CrewTeamList.Add(tempVesselTeam);
            }
            else
            {
                CrewTeamList = new SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel>(base.NavigationContext);
            }

            // The selection callback is attached only when the list has items, that is, when teams
            // were loaded.
            if (CrewTeamList != null && CrewTeamList.Any())
            {
                CrewTeamList.OnSelectedItemChanged = RaiseSelectCommandChanges;
            }
        }

        void RaiseSelectCommandChanges(VesselCrewTeamHierarchyResponseViewModel selectedTeam)
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanSelect()
        {
            // All three checks must pass; an empty list, no selection or a selected root node
            // keeps the command disabled.
            return CrewTeamList != null && CrewTeamList.SelectedItem != null && CrewTeamList.SelectedItem.IsSelectionEnable;
        }
        private void Select()
        {
            if (CrewTeamList != null && CrewTeamList.SelectedItem != null)
            {
                // Sends the underlying response entity rather than its view model.
                Messenger.Default.Send(CrewTeamList.SelectedItem.Entity, _parentId);
                Close();
            }
        }
        /// <summary>
        /// Releases the command, the loaded teams and the vessel details before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            _selectCommand = null;
            if(_teams != null)
            {
                _teams.Clear();
                _teams = null;
            }
            if (_vesselDetails != null)
            {
                _vesselDetails = null;
            }
            if (_crewTeamLists != null)
            {
                _crewTeamLists.Cleanup();
                _crewTeamLists = null;
            }

            base.Cleanup();
        }

        public String VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Setting through Set raises change notification, so bound views pick up the tree rebuilt
        /// by SetTeamHierarchy.
        /// </summary>
        private SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel> _crewTeamList;
        public SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel> CrewTeamList
        {
            get { return _crewTeamList; }
            set { Set(() => CrewTeamList, ref _crewTeamList, value); }
        }
    }
}
