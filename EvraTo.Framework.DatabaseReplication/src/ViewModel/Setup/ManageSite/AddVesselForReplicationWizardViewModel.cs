/*
 * Runs a two-step wizard that adds a vessel for replication. A service-selection step and a
 * vessel-detail step share one ManageSiteDetailViewModel, which Initialise creates and CreateItems
 * hands to both steps. Refresh takes a callback from the navigation parameter. Finish checks all
 * steps and the shared entity, stamps the current user's id, saves the entity through the
 * replication API, reports the outcome and, on success, runs the callback and closes. Cleanup
 * drops the callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts.Custom.Replication;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite
{
    public class AddVesselForReplicationWizardViewModel : WizardViewModel<ManageSiteDetailViewModel>
    {
        #region Fields
        /// <summary>
        /// Callback supplied through Refresh and invoked after a successful save; null means
        /// nothing is notified.
        /// </summary>
        private Action _refreshParentAfterSave;
        #endregion

        #region Constructor

        public AddVesselForReplicationWizardViewModel()
            : base("Add Vessel", "Add Vessel", null)
        {
        }
        #endregion

        #region Event Overrides
        protected override void Initialise()
        {
            // SharedData is assigned before base.Initialise, and CreateItems passes this same
            // instance to every step, so all steps edit one entity.
            SharedData = new ManageSiteDetailViewModel(NavigationContext, false);
            base.Initialise();
        }
        #endregion
        #region Support Methods

        protected override IEnumerable<WizardStepViewModel<ManageSiteDetailViewModel>> CreateItems(INavigationContext navigationContext)
        {
            List<WizardStepViewModel<ManageSiteDetailViewModel>> stepCol = new List<WizardStepViewModel<ManageSiteDetailViewModel>>();
            // Each step gets its WizardPageStep value cast to uint as its step id, plus
            // RaiseCommandChanges so it can refresh the wizard's commands.
            stepCol.Add(new SelectVesselServiceWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, (uint)WizardPageStep.ServiceSelect));
            stepCol.Add(new ChangeVesselDetailServiceWizardViewModel(NavigationContext, RaiseCommandChanges, SharedData, (uint)WizardPageStep.ChangeVesselDetail));
            // The first step added, service selection, becomes the starting step.
            this.CurrentStep = stepCol.FirstOrDefault<WizardStepViewModel<ManageSiteDetailViewModel>>();
            return stepCol;
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                if (parameter is Dictionary<string, object> data)
                {
                    // Expects a dictionary with an "Action" key; indexing a missing key throws
                    // KeyNotFoundException, and a value that is not an Action yields null.
                    _refreshParentAfterSave = data["Action"] as Action;
                }
            }
        }

        public override bool Validate()
        {
            bool stepsValidation = false;
            Steps.ToList().ForEach(x => { stepsValidation = x.Validate(); });
            // Besides the step results, the shared model and its entity must exist and SharedData
            // must pass its own validation.
            return (stepsValidation && SharedData != null && SharedData.Entity != null && SharedData.Validate());
        }
        protected override async Task Finish()
        {
            if (Validate())
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                ReplicationUpdateResponse<bool> result = null;
                AddIsBusy();
                try
                {
                    var User = await VMService.UserSessionData.GetCurrentUser();
                    // With no current user the id is set to an empty string rather than null.
                    SharedData.UserId = User != null ? User.UserId : "";

                    result = await VMService.DataService.ReplicationCoreAPI.SaveSiteDetail(SharedData.Entity, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                RemoveIsBusy();
                // Result stays null when the save was cancelled, so nothing is shown and the
                // wizard stays open.
                if (result != null)
                {
                    // Status 1 is treated as success.
                    if (result.Status == 1)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Vessel saved successfully.");
                        if (_refreshParentAfterSave != null)
                            _refreshParentAfterSave.Invoke();

                        ClearAllIsDirty();
                        CloseAfterSave();
                    }
                    else if (!string.IsNullOrWhiteSpace(result.Message))
                    {
                        // A server message is shown as-is, and the wizard stays open with its
                        // dirty state kept.
                        VMService.DialogService.Alert(result.Message);
                    }
                    else
                    {
                        // With no message, a generic error is shown and the wizard closes just as
                        // on success.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Vessel save failed!");

                        ClearAllIsDirty();
                        CloseAfterSave();
                    }
                }
            }
        }

		public override void Cleanup()
		{
			_refreshParentAfterSave = null;
			base.Cleanup();
		}

		#endregion
    }
}
