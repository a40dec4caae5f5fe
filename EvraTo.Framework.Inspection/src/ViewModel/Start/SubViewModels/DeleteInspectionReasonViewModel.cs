/*
 * Collects a written reason for deleting an inspection, asks the user to confirm, and then deletes
 * the inspection through the vessel core API. RefreshAsync first reads the callback and the
 * inspection from an InspectionNavigationParameter, then loads the vessel header for that
 * inspection's vessel. The delete command is enabled only while the reason is non-blank. Each real
 * change to the reason marks the view dirty and re-evaluates the command. For inspections flagged
 * IsOVMType, a matching SIRE import log for the same vessel is rolled back before the delete call.
 * When at least one record is affected, the view clears its dirty state, invokes the callback and
 * closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Common.Model.VesselDetails;
using System.Collections.Generic;
using System.Threading;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels
{
    public class DeleteInspectionReasonViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the navigation parameter and invoked with an empty string after a successful
        /// delete; Cleanup sets it to null so the caller is not kept reachable.
        /// </summary>
        public Action<string> OnInspectionDeleted;
        string _deleteInspectionReason;
        public string DeleteInspectionReason
        {
            get => _deleteInspectionReason;
            set
            {
                // Set returns true only when the value actually changes, so retyping the same text
                // neither marks the view dirty nor re-evaluates the command.
                if (Set(() => DeleteInspectionReason, ref _deleteInspectionReason, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        InspectionLiteViewModel _inspection;
        public InspectionLiteViewModel Inspection
        {
            get => _inspection;
            set => Set(() => Inspection, ref _inspection, value);
        }
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
        RelayCommand _deleteInspectionCommand;
        /// <summary>
        /// Created on first access and reused; CanDeleteInspection decides whether it can run.
        /// </summary>
        public RelayCommand DeleteInspectionCommand => _deleteInspectionCommand ?? (_deleteInspectionCommand = new RelayCommand(DeleteInspection, CanDeleteInspection));
        #region Constructors

        public DeleteInspectionReasonViewModel() : base("Delete Inspection", "Delete Inspection")
        {
        }
        #endregion

        #region Commands and Methods
        public override async Task RefreshAsync(object parameter)
        {
            // Must run before GetVesselHeader, which reads the vessel id from the Inspection set
            // here.
            ExtractNavigationParameter(parameter);
            await GetVesselHeader();
        }
        public override void RaiseCommandChanges()
        {
            if (DeleteInspectionCommand != null)
            {
                DeleteInspectionCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        private void ExtractNavigationParameter(object parameter)
        {
            // Any other parameter type leaves the callback and Inspection as they were from an
            // earlier refresh.
            if (parameter is InspectionNavigationParameter)
            {
                InspectionNavigationParameter navigationParameter = parameter as InspectionNavigationParameter;
                if (navigationParameter != null)
                {
                    OnInspectionDeleted = navigationParameter.OnInspectionDeleted;
                    // The `as` cast yields null when SharedObject is not an
                    // InspectionLiteViewModel, which later makes DeleteInspectionDetail return
                    // early.
                    Inspection = navigationParameter.SharedObject as InspectionLiteViewModel;
                }
            }
        }
        private async Task GetVesselHeader()
        {
            if (VesselHeaderDetail == null)
            {
                // Created once and then reused, so later refreshes only change its VesselId.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            // Without an inspection or entity the header is refreshed with a null vessel id.
            VesselHeaderDetail.VesselId = Inspection != null && Inspection.Entity != null ? Inspection.Entity.VesselId : null;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        private bool CanDeleteInspection()
        {
            // A reason made only of spaces, such as "   ", keeps the command disabled.
            return !string.IsNullOrWhiteSpace(_deleteInspectionReason);
        }
        private void DeleteInspection()
        {
            // Deletion continues only on an explicit true; a dismissed dialog (null) or a false
            // answer does nothing.
            VMService.DialogService.Confirm("Are you sure you want to delete the inspection?", result =>
            {
                if (result.HasValue && result.Value)
                {
                    // The task is not awaited, so the dialog callback returns at once while the
                    // delete runs.
                    _ = DeleteInspectionDetail();
                }
            });
        }
        private async Task DeleteInspectionDetail()
        {
            if (Inspection == null) return;
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = new CancellationToken();
            if (Inspection != null)
            {
                // The reason is written onto the entity so it travels with the DeleteInspection
                // request.
                Inspection.Entity.DeleteInspectionReason = DeleteInspectionReason;
            }
            UpdateResponse<Contracts.DtoClasses.Inspection> response = null;
            try
            {
                if (Inspection.IsOVMType)
                {
                    SireInspectionSaveParameters inspection = new SireInspectionSaveParameters();
                    // The search window runs from the entity's FromDate to its EndDate, and a
                    // missing date falls back to the current time.
                    List<SireImportLogLight> sireInspections = await VMService.DataService.VesselServiceCoreAPI.RetrieveSireInspectionImportLogs(new RetrieveSireInspectionImportLogsRequest { EndDate = Inspection.Entity.EndDate ?? DateTime.Now, StartDate = Inspection.Entity.FromDate ?? DateTime.Now }, token);
                    if (sireInspections != null && sireInspections.Exists(x => x.VesId == Inspection.Entity.VesselId))
                    {
                        // Only the first log whose VesId matches the inspection's vessel is rolled
                        // back.
                        SireImportLogLight _sire = sireInspections.Find(x => x.VesId == Inspection.Entity.VesselId);
                        if (_sire != null)
                        {
                            inspection.VesselId = Inspection.Entity.VesselId;
                            inspection.DocumentKey = _sire.DocumentKey;
                            inspection.DocumentType = "4401";
                            inspection.FromDate = Inspection.Entity.FromDate ?? DateTime.Now;
                            await VMService.DataService.VesselServiceCoreAPI.RollBackSireInspection(inspection, token);
                        }
                    }
                }
                // Runs for every inspection, after the SIRE rollback when one applied.
                response = await VMService.DataService.VesselServiceCoreAPI.DeleteInspection(Inspection.Entity, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs even after a cancellation or another exception, so the busy count is always
                // lowered.
                RemoveIsBusy();
            }
            // A null response, for example after a swallowed cancellation, or zero affected
            // records both lead to the failure alert.
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "Inspection deleted successfully.");
                ClearIsDirty();

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                if (OnInspectionDeleted != null)
                {
                    OnInspectionDeleted("");
                }
                // Closes only on success, so after a failure the user stays on the view with the
                // reason still entered.
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Inspection failed to delete.");
            }
        }
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            _deleteInspectionCommand = null;
            OnInspectionDeleted = null;
            base.Cleanup();
        }
        #endregion
    }
}
