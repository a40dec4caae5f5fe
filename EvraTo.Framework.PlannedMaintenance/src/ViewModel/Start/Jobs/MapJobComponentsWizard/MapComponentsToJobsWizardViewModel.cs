/*
 * Runs a two-step wizard that maps components to planned-maintenance jobs, with one
 * JobsComponentSharedData instance carrying the state between the steps. Refresh reads the
 * navigation parameter and creates the shared data once, using the selected vessel's identifier.
 * It then rebuilds the steps: job selection first and component mapping second. Both steps hold
 * the same shared-data reference, so the jobs picked in the first step are what the second step
 * works on. Finish saves through the shared data, reports the outcome and, on success, clears
 * every dirty flag before closing. Cleanup releases the shared data and the parameter.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs.MapJobComponentsWizard
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.PlannedMaintenance;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using System;
    using System.Linq;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;

    public class MapComponentsToJobsWizardViewModel : WizardViewModel<JobsComponentSharedData>
    {
        /// <summary>
        /// Keeps the last PMSNavigationParameter received; a later Refresh with another parameter
        /// type leaves it unchanged.
        /// </summary>
        private PMSNavigationParameter _parameter = null;
        /// <summary>
        /// Built by InitialiseSharedData and handed by reference to every step that CreateItems
        /// builds.
        /// </summary>
        private JobsComponentSharedData _sharedData = null;

        public JobsComponentSharedData SharedData
        {
            get => this._sharedData;

            set => this.Set(() => this.SharedData, ref this._sharedData, value);
        }

        public MapComponentsToJobsWizardViewModel() : base("Map Components", "Map Components", new ResourceIcon("MapGeometry"))
        {
            // In the designer, sample shared data is built from a design-time navigation context
            // and a fixed identifier, in place of the data Refresh would load.
            if (this.IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.SharedData = new JobsComponentSharedData(navigationContext, "D90200019732");

                if (this.Steps != null)
                {
                    this.Steps.AddRange(this.CreateItems(navigationContext));
                    this.CurrentStep = this.Steps.FirstOrDefault();
                    this.CurrentStep.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// The order matters: the parameter must be read before the shared data is created, because
        /// the vessel identifier comes from it, and before the steps are rebuilt, because
        /// CreateItems checks it.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            this.ExtractParameters(parameter);
            this.InitialiseSharedData();
            this.ClearAndInsertSteps();
        }

        /// <summary>
        /// Returns no steps while no parameter has been read. Each step receives
        /// RaiseCommandChanges so that changes inside a step re-evaluate the wizard's commands, and
        /// the steps are numbered 1 and 2 through their base constructors.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<JobsComponentSharedData>> CreateItems(INavigationContext navigationContext)
        {
            List<WizardStepViewModel<JobsComponentSharedData>> items = new List<WizardStepViewModel<JobsComponentSharedData>>();

            if (this._parameter != null)
            {
                // The selected vessel goes only to the selection step, which uses it to scope the
                // job list.
                items.Add(new SelectJobsWizardStepViewModel(NavigationContext, RaiseCommandChanges, _sharedData, _parameter.SelectedVessel));
                items.Add(new MapComponentsWizardStepViewModel(NavigationContext, RaiseCommandChanges, _sharedData));
            }

            return items;
        }

        protected override async Task Finish()
        {
            this.AddIsBusy();

            // Stays null when there is no shared data, which sends the flow to the failure alert.
            UpdateResponse<List<JobComponentMappingDetail>> result = null;

            if (this.SharedData != null)
            {
                result = await this.SharedData.SaveAsync();
            }

            // The busy indicator is removed before either alert is shown.
            this.RemoveIsBusy();

            // Success needs both a response and OperationSuccess; a null response or a false flag
            // shows the error and leaves the wizard open.
            if (result != null && result.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Components mapped to jobs sucessfully.");

                // Dirty flags are cleared on the shared data, the wizard and the navigation
                // context, so none of them still reports unsaved changes when CloseAfterSave runs.
                if (this.SharedData != null)
                {
                    this.SharedData.ClearIsDirty();
                }

                this.ClearIsDirty();
                this.NavigationContext?.ClearIsDirty();
                this.CloseAfterSave();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Mapping components to jobs failed.");
            }
        }

        protected override void Next()
        {
            base.Next();
        }

        /// <summary>
        /// Discards pending changes by clearing the same three dirty flags as a successful save,
        /// without saving or closing.
        /// </summary>
        public override void PrepareCancel()
        {
            if (this.SharedData != null)
            {
                this.SharedData.ClearIsDirty();
            }

            this.ClearIsDirty();
            this.NavigationContext?.ClearIsDirty();
        }

        /// <summary>
        /// Closing is refused while the shared data is busy, such as during SaveAsync, and before
        /// Refresh has created it.
        /// </summary>
        public override bool CanClose()
        {
            return SharedData != null && !SharedData.IsBusy;
        }

        /// <summary>
        /// Created only once, so a second Refresh keeps the existing instance and its edits; the
        /// vessel identifier is null when there is no parameter or no selected vessel.
        /// </summary>
        private void InitialiseSharedData()
        {
            if (this._sharedData == null)
            {
                this.SharedData = new JobsComponentSharedData(NavigationContext, _parameter != null && _parameter.SelectedVessel != null ? _parameter.SelectedVessel.Identifier : null);
            }
        }

        /// <summary>
        /// The old steps are cleaned up before they are removed, then rebuilt from the current
        /// parameter and shared data, and the first step is selected.
        /// </summary>
        private void ClearAndInsertSteps()
        {
            if (this.Steps != null)
            {
                this.Steps.Cleanup();
                this.Steps.Clear();
                this.Steps.AddRange(this.CreateItems(NavigationContext));
                this.RaisePropertyChanged(() => this.Steps);

                this.CurrentStep = this.Steps.FirstOrDefault();
                this.CurrentStep.IsSelected = true;
            }
        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter)
            {
                this._parameter = parameter as PMSNavigationParameter;
            }
        }

        /// <summary>
        /// Nulling the shared data makes the next Refresh build a fresh instance.
        /// </summary>
        public override void Cleanup()
        {
            if (this._sharedData != null)
            {
                this._sharedData.Cleanup();
                this._sharedData = null;
            }

            this._parameter = null;

            base.Cleanup();
        }
    }
}
