/*
 * Runs the create-report flow by swapping SelectedVm between a picker screen and an
 * UpdateIncidentViewModel editor that share one IncidentLightViewModel. Refresh reads the vessel
 * id from the navigation parameter, creates a new incident, fetches severity stat codes and shows
 * the question screen, or the plain type list when the service returns null. Choosing a type, or a
 * type and class, writes those ids onto the incident and opens the editor. The editor's save
 * callback saves the incident and, if it is valid, opens the existing-reports view filtered by
 * vessel or by the new report id, then closes. Cleanup tears down the child view models and the
 * incident.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs.ViewModel.Data;
using static EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.CreateReport
{
    [Obsolete]
    public class CreateReportViewModel : BaseNavigationViewModel
    {
        private IncidentLightViewModel _incident;
        private BaseViewModel _selectTypeViewModel;
        private UpdateIncidentViewModel _updateIncidentViewModel;
        private BaseViewModel _selectedVm;
        private string _vesselId;

        public BaseViewModel SelectedVm
        {
            get { return _selectedVm; }
            set
            {
                Set(() => SelectedVm, ref _selectedVm, value);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// Passes the title, description and icon of this navigation entry to the base.
        /// </summary>
        public CreateReportViewModel() : base("Create HazOcc Report", "Creates a Report", new ResourceIcon("AlertGeometry"))
        {
        }

        protected override async void Refresh(object parameter)
        {
            try
            {
                // Reset first so that a refresh without parameters does not keep an earlier vessel
                // id.
                _vesselId = "";
                var p = parameter as Dictionary<string, object>;
                if (p != null)
                {
                    // The dictionary indexer needs the "VesselId" key to be present; a value that
                    // is not a string gives null.
                    _vesselId = p["VesselId"] as string;
                }
                _incident = new IncidentLightViewModel(NavigationContext, _vesselId);
                // The new token is handed to the stat-code request, and a cancellation ends the
                // refresh quietly through the catch below.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                var questions = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.Severity), token);
                // A null result selects the plain incident-type list instead of the question
                // screen.
                if (questions == null)
                {
                    _selectTypeViewModel = new SelectIncidentTypeViewModel(NavigationContext, SelectType, GoBackMain);
                }
                else
                {
                    // Argument order matters: GoReportSelection is the fallback for unmapped
                    // answers, SelectTypeAndClass receives mapped answers, and GoBackMain closes
                    // the flow.
                    _selectTypeViewModel = new CreateReportQuestionsViewModel(NavigationContext, GoReportSelection, SelectTypeAndClass, GoBackMain, questions);
                }
                // The editor gets GoBack and Save as callbacks, so its back and save actions come
                // back into this class.
                _updateIncidentViewModel = new UpdateIncidentViewModel(NavigationContext, GoBack, Save);
                SelectedVm = _selectTypeViewModel;
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async void Save()
        {
            var queryParameters = new HazOcsParameter();
            if (_incident != null)
            {
                await _incident.Save();
                // Navigation and closing happen only when the incident is still valid after
                // saving; otherwise the editor stays open.
                if (_incident.IsValid)
                {
                    // With a vessel id the target view filters by that vessel and menu item;
                    // without one it filters to the newly saved report's ImrId.
                    if (!String.IsNullOrWhiteSpace(_vesselId))
                    {
                        queryParameters.IncidentFilter.VesselIds = new List<string> { _vesselId };
                        queryParameters.IncidentFilter.UserMenuItem = new UserMenuItem { UserMenuItemType = UserMenuItemType.VesselHazOccs, Identifier = _vesselId };
                    }
                    else
                    {
                        queryParameters.IncidentFilter.IncidentIds = new List<string> { _incident.ImrId };
                    }
                    VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(queryParameters);

                    CloseAfterSave();
                }
            }
        }

        private void GoBack()
        {
            // Going back discards the edited incident and replaces it with a new one for the same
            // vessel.
            _incident = new IncidentLightViewModel(NavigationContext, _vesselId);
            SelectedVm = _selectTypeViewModel;
        }

        private void GoReportSelection()
        {
            // Swaps the question screen for the full type list, where a choice sets only the type.
            _selectTypeViewModel = new SelectIncidentTypeViewModel(NavigationContext, SelectType, GoBackMain);
            SelectedVm = _selectTypeViewModel;
        }

        private void GoBackMain()
        {
            // Sends a null string under the "HazOccNewReport" token, then clears the incident's
            // dirty flag before closing.
            Messenger.Default.Send<String>(null, "HazOccNewReport");
            if (_incident != null) _incident.ClearIsDirty();
            CloseAfterSave();
        }

        private void SelectType(ReportTypes vm)
        {
            if (_incident != null)
            {
                _incident.ReportTypeId = vm.TypeId;
                SelectedVm = _updateIncidentViewModel;
                // The editor is refreshed with the current incident, so it always edits the same
                // object that Save later stores.
                _updateIncidentViewModel.Refresh(_incident);
            }
        }

        private void SelectTypeAndClass(ReportTypes vm)
        {
            if (_incident != null)
            {
                _incident.ReportTypeId = vm.TypeId;
                // Mapped question answers set the classification as well as the type.
                _incident.ClassificationId = vm.ClassId;
                SelectedVm = _updateIncidentViewModel;
                _updateIncidentViewModel.Refresh(_incident);
            }
        }

        public override void Cleanup()
        {
            if (_selectTypeViewModel != null)
            {
                _selectTypeViewModel.Cleanup();
                _selectTypeViewModel = null;
            }
            if (_updateIncidentViewModel != null)
            {
                _updateIncidentViewModel.Cleanup();
                _updateIncidentViewModel = null;
            }
            if (_incident != null)
            {
                _incident.Cleanup();
                _incident = null;
            }
            base.Cleanup();
        }
    }
}
