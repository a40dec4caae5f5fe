/*
 * Loads the lookup lists for the job description step: reasons, conditions and symptoms.
 * GetDropDownsValues starts the three loads together under one new cancellation token and keeps
 * the view busy until they finish. Conditions and symptoms load only when SharedData exists and
 * IsCbmTask is false, while reasons load in every case. Symptoms are wrapped as selectable items,
 * and in edit mode the ones saved on the work order are preselected. Each load catches its own
 * cancellation and ignores it, so a cancelled load leaves its list as it was.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public partial class JobDescriptionWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        #region Private
        private async Task GetDropDownsValues()
        {
            // Busy is added here and removed in finally, so the indicator clears even if a load
            // throws something other than a cancellation.
            this.AddIsBusy();
            // Any earlier token is ended before the one shared by all three loads is created.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            try
            {
                // The loads run at the same time and do not depend on each other's results.
                await Task.WhenAll(this.GetWorkOrderConditions(token),
                                   this.GetWorkOrderSymptoms(token),
                                   this.GetWorkOrderReasons(token));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private async Task GetWorkOrderReasons(System.Threading.CancellationToken token)
        {
            try
            {
                // Reasons have no SharedData or CBM check, unlike conditions and symptoms.
                this.ReasonsList = await this.VMService.DataService.VesselServiceCoreAPI.GetWorkOrderReasons(false, token);
            }
            catch (OperationCanceledException)
            {

            }
        }

        private async Task GetWorkOrderSymptoms(System.Threading.CancellationToken token)
        {

            // For a CBM task the symptom lookup and restoring are skipped, and Symptoms is left as
            // it was.
            if (this.SharedData != null && !this.SharedData.IsCbmTask)
            {
                try
                {
                    this.SymptomsList = await this.VMService.DataService.VesselServiceCoreAPI.GetWorkOrderSymptoms(token);
                }
                catch (OperationCanceledException)
                {

                }

                if (this.SymptomsList != null)
                {
                    // Every wrapper starts unselected and gets SetNumberOfSymptomsSelected as its
                    // OnSelected callback.
                    Symptoms = new SpecialisedObservableCollection<SymptomsWrapper<Lookup>>(this.NavigationContext, SymptomsList.Select(x => new SymptomsWrapper<Lookup>
                    {
                        IsSelected = false,
                        Symptom = x,
                        OnSelected = new Action(SetNumberOfSymptomsSelected)
                    }));
                }

                // Saved selections are restored only when editing a work order that already has
                // symptoms.
                if (IsEdit && this.SharedData != null && this.SharedData.Entity != null && this.SharedData.Entity.WorkOrderSymptoms != null && this.SharedData.Entity.WorkOrderSymptoms.Any())
                {
                    foreach (var symptom in this.SharedData.Entity.WorkOrderSymptoms)
                    {
                        // A saved symptom matches a lookup when its PwsId equals the lookup's
                        // Identifier, and a saved id with no matching lookup selects nothing.
                        var matchingSymptom = this.Symptoms.Where(x => x.Symptom.Identifier == symptom.PwsId).FirstOrDefault();
                        if (matchingSymptom != null)
                        {
                            matchingSymptom.IsSelected = true;
                        }

                        // The None symptom carries free text: a saved None entry turns on
                        // ShowOtherSymptoms and copies its SymptomComment into OtherSymptoms.
                        if (symptom.PwsId == EnumsHelper.GetKeyValue(WorkOrderSymptom.None))
                        {
                            this.ShowOtherSymptoms = true;
                            this.OtherSymptoms = symptom.SymptomComment;
                        }
                    }
                }
            }
        }

        private async Task GetWorkOrderConditions(System.Threading.CancellationToken token)
        {
            // Without SharedData, or for a CBM task, ConditionsList is not touched.
            if (this.SharedData != null && !this.SharedData.IsCbmTask)
            {

                try
                {
                    this.ConditionsList = await this.VMService.DataService.VesselServiceCoreAPI.GetWorkOrderConditions(token);
                }
                catch (OperationCanceledException)
                {

                }
            }

        }
        #endregion
    }
}
