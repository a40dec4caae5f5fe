/*
 * Drives the six-step engine logbook setup wizard. The constructor creates one
 * `SetupEngineLogBookDataViewModel` as `SharedData`. `CreateItems` hands that object to every
 * step, so all steps read and write the same state. `Refresh` takes the propulsion type and vessel
 * id from the navigation parameter, loads the vessel's existing setup entries, stores them sorted
 * in the shared data, then refreshes the steps and selects the first one. `Finish` saves only the
 * changed, answered entries, reports the outcome and closes. The busy indicator is counted with
 * `AddIsBusy`/`RemoveIsBusy`, and steps reach it through `IsBusyIndicatorRequired`.
 */
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public class SetupEngineLogBookViewModel : WizardViewModel
    {
        public SetupEngineLogBookViewModel() : base("Setup Engine Logbook", "Setup Engine Logbook", new ResourceIcon("VesselGeometry"))
        {
            // In the designer, the wizard first navigates with a design context. `SharedData` is
            // then built in every case, starting with an empty entry collection.
            if (this.IsInDesignMode)
            {
                this.NavigateTo(new NavigationInfo(NavigationContext.DesignContext()), null);
            }
            this.SharedData = new SetupEngineLogBookDataViewModel(new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>(), null, this.NavigationContext);
        }

        /// <summary>
        /// This is `async void`, so callers cannot await it. Step selection and `base.Refresh` run
        /// only after the load below finishes, or after the alert path returns early.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // A null parameter skips loading completely and only reselects the first step.
            if (parameter != null)
            {
                Dictionary<string, object> navigationParameter = parameter as Dictionary<string, object>;
                bool result = false;
                string vesselId = "";
                EngineType? propulsionType = new EngineType?();
                if (navigationParameter != null)
                {
                    object propulsionTypeObject;
                    result = navigationParameter.TryGetValue("PropulsionType", out propulsionTypeObject);

                    if (result && propulsionTypeObject != null)
                    {
                        // The value goes through `ToString` and `Enum.Parse`, so either an
                        // `EngineType` value or its name string works. An unknown name makes
                        // `Enum.Parse` throw `ArgumentException`.
                        propulsionType = (EngineType)Enum.Parse(typeof(EngineType), propulsionTypeObject.ToString());

                        object vesselIdObject;
                        // From here on, `result` only records whether the "VesId" key exists.
                        // `vesselId` stays empty when the stored value is null.
                        result = navigationParameter.TryGetValue("VesId", out vesselIdObject);
                        if (vesselIdObject != null)
                        {
                            vesselId = vesselIdObject.ToString();
                        }
                    }
                }

                // Loading needs both keys present and a non-empty vessel id. A non-dictionary
                // parameter, or a dictionary missing either key, falls to the alert-and-close
                // branch.
                if (result && propulsionType != null && !string.IsNullOrEmpty(vesselId))
                {
                    List<EngineLogBookVesselSetupViewModel> logBookSetupDetails = null;

                    // The current cancellation token is released before a fresh one is taken for
                    // this load.
                    base.ReleaseCurrentCancelationToken();
                    System.Threading.CancellationToken token = base.GetCurrentCancellationToken();

                    this.AddIsBusy();
                    try
                    {
                        var setupDetails = await this.VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookSetupDetail(vesselId, token);
                        if (setupDetails != null && setupDetails.Any())
                        {
                            logBookSetupDetails = setupDetails.Select(x => new EngineLogBookVesselSetupViewModel(x, this.NavigationContext)).ToList();
                        }
                    }
                    catch (OperationCanceledException) { }
                    // This runs after the awaited call both when it returns and when a
                    // cancellation is swallowed. After a cancellation, `logBookSetupDetails` stays
                    // null and an empty collection is stored below.
                    this.RemoveIsBusy();


                    (this.SharedData as SetupEngineLogBookDataViewModel).VesselId = vesselId;
                    (this.SharedData as SetupEngineLogBookDataViewModel).PropulsionType = propulsionType.Value;

                    // Entries are ordered by ascending `EngineLogBookSetupId`. For example, ids 7,
                    // 2, 5 become 2, 5, 7. A null or empty response still produces an empty
                    // collection, never null, so the steps always have a collection to bind to.
                    if (logBookSetupDetails != null)
                    {
                        logBookSetupDetails = logBookSetupDetails.OrderBy(x => x.EngineLogBookSetupId).ToList();
                        (this.SharedData as SetupEngineLogBookDataViewModel).EntityCollection = new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>(logBookSetupDetails);
                    }
                    else
                    {
                        (this.SharedData as SetupEngineLogBookDataViewModel).EntityCollection = new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>();
                    }

                    // Steps are refreshed only after vessel id, propulsion type and entities are
                    // in place, so they see the new data.
                    this.Steps.Refresh();
                }
                else
                {
                    this.VMService.DialogService.Alert("Propulsion type not selected");
                    // The wizard is closed and the method returns, so no step gets selected.
                    this.Close();
                    return;
                }
            }

            // `FirstOrDefault` gives null if there are no steps.
            this.CurrentStep = this.Steps.FirstOrDefault();
            base.Refresh(parameter);
        }

        protected override IEnumerable<WizardStepViewModel> CreateItems(INavigationContext navigationContext)
        {
            // The array order is the wizard's page order. The first five steps get the busy
            // callback; `ReviewConfirmViewModel` does not.
            WizardStepViewModel[] steps = new WizardStepViewModel[]{
                new PropulsionViewModel(navigationContext, this.RaiseCommandChanges, this.SharedData, IsBusyIndicatorRequired),
                new GeneratorViewModel(navigationContext, this.RaiseCommandChanges, this.SharedData, IsBusyIndicatorRequired),
                new AUXBoilerViewModel(navigationContext, this.RaiseCommandChanges, this.SharedData, IsBusyIndicatorRequired),
                new AUXMachineryViewModel(navigationContext, this.RaiseCommandChanges, this.SharedData, IsBusyIndicatorRequired),
                new TanksViewModel(navigationContext, this.RaiseCommandChanges, this.SharedData, IsBusyIndicatorRequired),
                new ReviewConfirmViewModel(navigationContext, this.RaiseCommandChanges, this.SharedData),
            };
            return steps;
        }

        protected override async Task Finish()
        {
            var entityCollection = (this.SharedData as SetupEngineLogBookDataViewModel).GetCollectionToSave();

            // Only entries with an `Entity`, a non-null `SetupAnswer` and `IsDirty` set are sent.
            // For example, 10 entries of which 3 are dirty and answered send 3 responses. If none
            // qualify, an empty list is still sent.
            var entityCollectionToSave = new List<EngineLogBookVesselSetupResponse>(entityCollection.Where(x => x.Entity != null && x.Entity.SetupAnswer != null && x.IsDirty).Select(item => item.Entity));

            base.ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = base.GetCurrentCancellationToken();
            bool result = false;
            this.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.VesselServiceCoreAPI.SaveEngineLogBookSetup(entityCollectionToSave, token);
            }
            catch (OperationCanceledException) { }
            this.RemoveIsBusy();

            // `result` stays false when the save is cancelled, so a cancelled save shows the error
            // message.
            if (result)
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Engine LogBook Setup Saved Successfully");
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Engine LogBook Setup Not Saved");
            }
            // The wizard closes whether or not the save succeeded.
            base.Close();
        }

        /// <summary>
        /// Steps call this with true to add one busy count and with false to remove one. The
        /// indicator clears only when every true call has a matching false.
        /// </summary>
        private void IsBusyIndicatorRequired(bool isBusyRaised)
        {
            if (isBusyRaised)
                this.AddIsBusy();
            else
                this.RemoveIsBusy();
        }
    }
}
