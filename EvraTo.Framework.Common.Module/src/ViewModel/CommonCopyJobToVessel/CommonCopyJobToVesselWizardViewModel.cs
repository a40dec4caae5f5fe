/*
 * A four-step wizard that copies a PMS library job to one or more vessels. RefreshAsync reads the
 * navigation parameter, builds a new shared data object, and then rebuilds the steps. Every step
 * gets that same SharedData instance and the RaiseCommandChanges callback. The details step also
 * gets the job id. Finish asks SharedData for the request list and sends it with the job id
 * through the PMS library service, then reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    public class CommonCopyJobToVesselWizardViewModel : WizardViewModel<CommonJobCopyToVesselViewModel>
    {
        #region Fields

        /// <summary>
        /// Holds the last PMSLibraryNavigationParameter passed to RefreshAsync. A parameter of any
        /// other type leaves the earlier value in place, and Cleanup sets it back to null.
        /// </summary>
        private PMSLibraryNavigationParameter _parameter;

        #endregion

        #region Constructor

        public CommonCopyJobToVesselWizardViewModel()
            : base("Copy Job to Vessel", "Copy Job to Vessel", new ResourceIcon("ComponentGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Public & Internal Methods

        public override async Task RefreshAsync(object parameter)
        {
            // Order matters here: GetDetails replaces SharedData before CreateItems runs, so the
            // new steps are built around the new shared instance.
            ExtractParameters(parameter);
            await GetDetails();
            if (Steps is not null)
            {
                Steps.Cleanup();
                Steps.AddRange(CreateItems(NavigationContext));
                // The change notice lets bound views pick up the rebuilt step list.
                RaisePropertyChanged(() => Steps);
            }

            // The first step, job details, becomes current and is marked selected.
            CurrentStep = Steps.FirstOrDefault();

            CurrentStep.IsSelected = true;
        }

        #endregion

        #region Overrides

        protected override IEnumerable<WizardStepViewModel<CommonJobCopyToVesselViewModel>> CreateItems(INavigationContext navigationContext)
        {
            List<WizardStepViewModel<CommonJobCopyToVesselViewModel>> output = new List<WizardStepViewModel<CommonJobCopyToVesselViewModel>>();

            // Only the details step gets the job id. The null-conditional passes null when no
            // parameter has been extracted.
            output.Add(new CommonJobDetailsStepViewModel(navigationContext, RaiseCommandChanges, SharedData, _parameter?.JobId));
            output.Add(new CommonJobVesselStepViewModel(navigationContext, RaiseCommandChanges, SharedData));
            output.Add(new CommonJobVesselMappingStepViewModel(navigationContext, RaiseCommandChanges, SharedData));
            output.Add(new CommonJobSummaryStepViewModel(navigationContext, RaiseCommandChanges, SharedData));

            return output;
        }

        protected override async Task Finish()
        {
            AddIsBusy();
            // Any earlier token is released so this submission runs under its own new token.
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();

            List<CopyToVesselRequest> request = GetRequest();
            // The result stays null when the call is skipped or canceled, and a null result leads
            // to the error alert.
            List<string> result = null;
            try
            {
                // The service is not called when there is no request, no parameter, or a blank job
                // id.
                if (request is not null && _parameter is not null && !string.IsNullOrWhiteSpace(_parameter.JobId))
                {
                    result = await VMService.DataService.PMSLibraryService.InitiateCopyToVesselJob(_parameter.JobId, request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Success needs a non-empty list, so an empty result is reported as a failure.
            if (result is not null && result.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Copy job to vessel(s) request created successfully.");

                // The dirty flags on the wizard and on the navigation context are cleared before
                // closing.
                ClearIsDirty();

                if (NavigationContext is not null)
                {
                    NavigationContext.ClearIsDirty();
                }
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to create a request for copying job to vessel(s).");
            }
        }
        private List<CopyToVesselRequest> GetRequest()
        {
            if (SharedData is not null)
            {
                return SharedData.GetRequestForSave();
            }
            else return null;
        }

        /// <summary>
        /// Clears the dirty flags on the shared data, the wizard and the context, so nothing stays
        /// marked as unsaved after a cancel.
        /// </summary>
        public override void PrepareCancel()
        {
            if (SharedData is not null)
            {
                SharedData.ClearIsDirty();
            }
            ClearIsDirty();

            if (NavigationContext is not null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        private async Task GetDetails()
        {
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();

            // Waits for the loading tasks, which share the token created above.
            await Task.WhenAll(new Task[]
            {
                GetComponentHierarchyPath(token)
            });

            SharedData = new CommonJobCopyToVesselViewModel(NavigationContext);
        }

        private async Task GetComponentHierarchyPath(CancellationToken token)
        {

        }

        private void ExtractParameters(object parameter)
        {
            // Only this parameter type is accepted.
            if (parameter is PMSLibraryNavigationParameter)
            {
                _parameter = parameter as PMSLibraryNavigationParameter;
            }
        }

        public override void Cleanup()
        {
            if (_parameter is not null)
            {
                _parameter = null;
            }

            // The base cleanup runs after the parameter reference is dropped.
            base.Cleanup();
        }

        #endregion
    }
}
