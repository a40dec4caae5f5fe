/*
 * Fills the report-work-done job description step from the shared wizard data and later tears it
 * down. GetStepDetails waits for the view data, then derives the timeline and associated-job
 * flags, builds the man-hours collection from the shared work order and copies its total back into
 * SharedData. The hours collection receives RaiseValuesChanged as its change callback, so edits in
 * it reach this step. Cleanup releases child view models, lists and commands before handing over
 * to the base cleanup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Resources.Culture;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;

public partial class JobDescriptionWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
{
    #region Get

    /// <summary>
    /// Does nothing while SharedData is null, so every property set below keeps its previous value
    /// in that case.
    /// </summary>
    private async Task GetStepDetails()
    {
        if (SharedData != null)
        {
            await GetViewDataAsync();

            // A timeline change is asked for only on a new, non-CBM report; editing or a CBM task
            // turns it off.
            IsChangeInTimelineRequired = !SharedData.IsCbmTask 
                                         && !IsEdit;

            // True only when PstId is blank and PorId is filled: PstId empty with PorId set gives
            // true, while any non-blank PstId gives false.
            IsAssociatedJobAvailable = string.IsNullOrWhiteSpace(SharedData.PstId)
                                       && !string.IsNullOrWhiteSpace(SharedData.PorId);

            if (IsEdit)
            {
                WorkDoneDate = SharedData.WorkDoneDate;
            }

            if (SharedData.Entity != null)
            {
                HoursDetailCollection = new JobHoursDetailCollectionViewModel(NavigationContext, () => RaiseValuesChanged(), SharedData.Entity);
                // Sums the man hours of rows backed by an entity; ranks of 3 and 4 hours give 7,
                // and a responsibility rank added by the collection contributes 0.
                SharedData.TotalManHours = HoursDetailCollection.Where(x => x.Entity != null).Sum(x => x.Entity!.ManHours);
            }
            else
            {
                // The cast picks the work-order constructor overload, since a bare null would
                // match both it and the list overload.
                HoursDetailCollection = new JobHoursDetailCollectionViewModel(NavigationContext, () => RaiseValuesChanged(), (ReportWorkOrder?)null);
            }

            // String concatenation treats a null part as empty, so a missing guideline leaves the
            // text starting with the newline.
            OfficeJobDescription = SharedData.JobGuidelineText + Environment.NewLine + SharedData.JobDescription;
        }
    }

    #endregion

    /// <summary>
    /// Each child view model gets its own Cleanup before its reference is dropped, and the base
    /// cleanup runs last, after this step's resources are released.
    /// </summary>
    public override void Cleanup()
    {
        _viewHistoryOfRemarksAndFindingsCommand = null;

        // Removes the copy-remarks handler registered for this instance and the ID token, so
        // messages stop reaching a released step.
        Messenger.Default.Unregister<WorkOrderHistoryLogViewModel>(this, ID, OnCopyRemarksAndFindings);

        if (HoursList != null)
        {
            HoursList.Cleanup();
            HoursList = null;
        }

        if (RevolutionList != null)
        {
            RevolutionList.Cleanup();
            RevolutionList = null;
        }

        if (EventsList != null)
        {
            EventsList.Cleanup();
            EventsList = null;
        }

        if (DetailsView != null)
        {
            DetailsView.Cleanup();
            DetailsView = null;
        }

        if (SelectedVessel != null)
        {
            SelectedVessel = null;
        }

        if (ConditionsList != null)
        {
            ConditionsList.Clear();
            ConditionsList = null;
        }

        if (SymptomsList != null)
        {
            SymptomsList.Clear();
            SymptomsList = null;
        }

        if (ReasonsList != null)
        {
            ReasonsList.Clear();
            ReasonsList = null;
        }

        if (HoursDetailCollection != null)
        {
            HoursDetailCollection.Cleanup();
            HoursDetailCollection = null;
        }

        if (ComponentHierarchy != null)
        {
            ComponentHierarchy.Clear();
            ComponentHierarchy = null;
        }

        if (ComponentDetail != null)
        {
            ComponentDetail.Cleanup();
            ComponentDetail = null;
        }

        if (Symptoms != null)
        {
            Symptoms.Cleanup();
            Symptoms = null;
        }

        if (SelectedSymptoms != null)
        {
            SelectedSymptoms.Cleanup();
            SelectedSymptoms = null;
        }   

        if (_updateOfficeJobDescriptionCommand != null)
        {
            _updateOfficeJobDescriptionCommand = null;
        }

        if (VesselHeaderDetail != null)
        {
            VesselHeaderDetail.Cleanup();
            VesselHeaderDetail = null;
        }

        if (_navigateComponentDetailCommand != null)
        {
            _navigateComponentDetailCommand = null;
        }

        if (_workPlanningHeaderDetail != null)
        {
            _workPlanningHeaderDetail = null;
        }

        _viewWorkPlanningJobDetailsCommand = null;
        _mapJsaCommand = null;
        _toggleRunningHoursCommand = null;
        _toggleRevolutionCommand = null;
        _toggleEventsCommand = null;

        base.Cleanup();
    }
}
