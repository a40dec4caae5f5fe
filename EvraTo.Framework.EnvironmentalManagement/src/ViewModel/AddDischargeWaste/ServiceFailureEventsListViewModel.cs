/*
 * Loads the failure events for a vessel and lets the user pick one to hand back to the screen that
 * opened this one. RefreshAsync unpacks the navigation parameter into the parent id, vessel id and
 * vessel name, then builds a request from the vessel id and a discharge code, and replaces
 * FailureEvents with the results or with an empty collection. Setting SelectedFailureEvent
 * re-evaluates SelectFailureCommand, which is enabled only while a selection exists. Running that
 * command sends the selection's EnhId through the default messenger and closes the screen. A
 * second command opens the defect editor for a given event's DwoId.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    /// <summary>
    /// Handles the select failure event view model.
    /// </summary>
    public class ServiceFailureEventsListViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the last accepted navigation parameter; GetDischargeType reads its DischargedType
        /// when the request is built.
        /// </summary>
        private EnvironmentalManagementParameter _param;

        /// <summary>
        /// Used as the prefix of the messenger token in SelectFailure, so the message goes to
        /// receivers registered with this parent id followed by "NavigateService".
        /// </summary>
        private string _parentId;

        private string _vesselId;
        private string _vesselName;

        #region Backing Object

        #region Primitve Type
        private SpecialisedObservableCollection<FailureEventDetailViewModel> _failureEvents;
        private FailureEventDetailViewModel _selectedFailureEvent;

        #endregion

        #region Complex Type
        RelayCommand _selectFailureCommand;
        RelayCommand<FailureEventDetailViewModel> _navigateDefectDetailsCommand;
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceFailureEventsListViewModel"/> class.
        /// </summary>
        public ServiceFailureEventsListViewModel()
            : base("Select Failure Events", "Select Failure Events", (BaseIconViewModel)null)
        {

        }
        #endregion

        #region Properties
        public SpecialisedObservableCollection<FailureEventDetailViewModel> FailureEvents
        {
            get
            {
                return _failureEvents;
            }
            set
            {
                Set(() => FailureEvents, ref _failureEvents, value);
            }
        }
        public FailureEventDetailViewModel SelectedFailureEvent
        {
            get
            {
                return _selectedFailureEvent;
            }
            set
            {
                Set(() => SelectedFailureEvent, ref _selectedFailureEvent, value);
                // Re-evaluating the command after every change keeps anything bound to
                // SelectFailureCommand enabled only while an event is selected.
                RaiseCommandChanges();
            }
        }
        #endregion

        #region Commands
        public RelayCommand SelectFailureCommand
        {
            get
            {
                // The command is created once on first access, and CanSelectFailure decides its
                // enabled state.
                return _selectFailureCommand ??
                    (_selectFailureCommand = new RelayCommand(SelectFailure, CanSelectFailure));
            }
        }
        public RelayCommand<FailureEventDetailViewModel> NavigateDefectDetailsCommand
        {
            get
            {
                return _navigateDefectDetailsCommand ??
                    (_navigateDefectDetailsCommand = new RelayCommand<FailureEventDetailViewModel>(NavigateDefectDetails));
            }
        }
        #endregion

        #region Public Methods
        public override async Task RefreshAsync(object parameter)
        {
            // Must run before the fetch because GetRequest reads the vessel id stored here.
            ExtractParameters(parameter);

            await GetFailureEventsAsync();

        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type, including null, leaves the fields as an earlier call
            // set them.
            if (parameter is EnvironmentalManagementParameter)
            {
                _param = parameter as EnvironmentalManagementParameter;

                if (_param != null)
                {
                    _parentId = _param.ParentId;

                    _vesselId = _param.VesselId;
                    _vesselName = _param.VesselName;
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SelectFailureCommand != null)
            {
                SelectFailureCommand.RaiseCanExecuteChanged();
            }
        }

        private void NavigateDefectDetails(FailureEventDetailViewModel selectedFailure)
        {
            // Uses the current vessel and the event's DwoId. The form name is the global
            // DefectFormName, or "Technical Defect" when the settings are missing or the name is
            // blank.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, base.ID,
            null, null, _vesselId, _vesselName, selectedFailure.DwoId,
            VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect",
            null, false, true, null, null, false, false, false);
        }

        private void SelectFailure()
        {
            // For a parent id of "A1" the token is "A1NavigateService". The command cannot run
            // without a selection, so SelectedFailureEvent is set here.
            Messenger.Default.Send(SelectedFailureEvent.EnhId, _parentId + "NavigateService");
            CloseAfterSave();
        }
        private bool CanSelectFailure()
        {
            return SelectedFailureEvent != null;
        }

        private async Task GetFailureEventsAsync()
        {
            AddIsBusy();

            // The previous token is released before a new one is created for this fetch.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var request = GetRequest();
            var response = default(List<FailureEventDetail>);

            // A cancelled fetch is swallowed, which leaves response null so the list is reset to
            // empty. Other exceptions propagate, but only after the finally block.
            try
            {
                // Without a vessel id there is no request, so the service is not called and the
                // list ends up empty.
                if (request != null)
                {
                    response = await VMService.DataService.VesselEnvManService.GetFailureEventDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs on success, cancellation and failure alike, so the busy state added above
                // is always removed.
                RemoveIsBusy();
            }

            // Each returned detail is wrapped in its own view model that shares this screen's
            // NavigationContext.
            if (response != null && response.Any())
            {
                FailureEvents = new SpecialisedObservableCollection<FailureEventDetailViewModel>(NavigationContext, response
                    .Select(x => new FailureEventDetailViewModel(x, NavigationContext, false)));
            }
            else
            {
                FailureEvents = new SpecialisedObservableCollection<FailureEventDetailViewModel>(NavigationContext);
            }
        }

        private FailureEventDetailRequest GetRequest()
        {

            // A null, empty or whitespace vessel id yields no request.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // DischargeCode is the key value of the mapped discharge type, converted to an
                // int.
                return new FailureEventDetailRequest()
                {
                    VesselId = _vesselId,
                    DischargeCode = Convert.ToInt32(GetDischargeType().GetKeyValue())
                };
            }
            else
                return null;
        }

        /// <summary>
        /// Maps the parameter's discharge type onto the type used for the lookup: RainWater gives
        /// BallastWater, AuxiliaryMachinery gives STPSanitaryWaste, and every other value gives
        /// GrayWater.
        /// </summary>
        private DischargeType GetDischargeType()
        {
            return _param != null && _param.DischargedType == DischargeType.RainWater ? DischargeType.BallastWater : _param.DischargedType == DischargeType.AuxiliaryMachinery ? DischargeType.STPSanitaryWaste : DischargeType.GrayWater;
        }

        #endregion


        /// <summary>
        /// Cleans up the list and the selection before the base cleanup. Clearing
        /// SelectedFailureEvent also re-evaluates SelectFailureCommand through the property setter.
        /// </summary>
        public override void Cleanup()
        {
            if (FailureEvents != null)
            {
                FailureEvents.Cleanup();
                FailureEvents = null;
            }

            if (SelectedFailureEvent != null)
            {
                SelectedFailureEvent.Cleanup();
                SelectedFailureEvent = null;
            }

            base.Cleanup();
        }
    }
}
