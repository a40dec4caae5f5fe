/*
 * Drives the control activities tab of the monitoring plan, listing and saving a vessel's
 * procedure entries for six EU MRV attributes. A non-null Refresh parameter is read as the vessel
 * id; a non-empty id rebuilds the ProceduresDetailsEditableCollection, which is then refreshed and
 * wired to RaiseCommandChanges. Save is enabled only while some entry is dirty; it posts all
 * entries to the EU MRV service, alerts the outcome and navigates to refresh. Cancel clears dirty
 * and busy state and refreshes the same way, and Cleanup releases the list and both commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts;
using GalaSoft.MvvmLight.Command;


namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.ControlActivities
{
    public class ControlActivitiesTabViewModel : TabItemViewModel
    {
        #region Private Members
        /// <summary>
        /// Set by Refresh from its parameter and passed to SaveProcedures as the vessel to save
        /// against; null when the parameter was not a string.
        /// </summary>
        private string _vesselId;
        private ProceduresDetailsEditableCollection _proceduresForControlActivitiesList;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand; 
        #endregion

        #region Properties

        /// <summary>
        /// List of procedure view models for control activities
        /// </summary>
        public ProceduresDetailsEditableCollection ProceduresForControlActivitiesList
        {
            get { return _proceduresForControlActivitiesList; }
            set
            {
                Set(() => ProceduresForControlActivitiesList, ref _proceduresForControlActivitiesList, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Built lazily with Save as the action and CanSave as its guard; a null field
                // after Cleanup leads to a new command on the next read.
                return _saveCommand ??
                       (_saveCommand =
                           new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ??
                       (_cancelCommand =
                           new RelayCommand(Cancel, CanCancel));
            }
        }

        #endregion

        #region Constructor
        public ControlActivitiesTabViewModel(INavigationContext context) : base(context, "CONTROL ACTIVITIES") 
        {
        }

        /// <summary>
        /// Used by the designer: builds on a design navigation context and, only when
        /// IsInDesignMode holds, loads sample rows so the tab shows content.
        /// </summary>
        public ControlActivitiesTabViewModel() : base(NavigationContext.DesignContext(), "CONTROL ACTIVITIES", true)
        {
            if (IsInDesignMode)
            {
                LoadDummyData(NavigationContext.DesignContext());
            }
        } 
        #endregion

        #region save 

        private bool CanSave()
        {
            // With no list, or a list whose entries all report IsDirty false, this returns false
            // and the Save button stays disabled.
            return ProceduresForControlActivitiesList != null && ProceduresForControlActivitiesList.Any(x => x.IsDirty);
        }

        private void Save()
        {
             // The save task is started but not awaited; its dialogs and the refresh happen when
             // it completes.
             var a = SaveProcedures();
        }

        private async Task SaveProcedures()
        {
            UpdateResponse<bool> result = null;

            List<ProcedureAnnexure> procedures = new List<ProcedureAnnexure>();

            // All entries are collected, not only changed ones, so the service receives the full
            // set for the vessel; CanSave has already ensured the list is non-null.
            procedures.AddRange(ProceduresForControlActivitiesList.Select(x => x.Entity).ToList());

            // Reset cancellation token
            ReleaseCurrentCancelationToken();
            var canceltoken = CreateCurrentCancelationToken();

            // Trigger busy notification
            AddIsBusy();

            try
            {
                // Cancellation is swallowed with result still null, and other exceptions reset it
                // to null, so the user sees the failure message in both cases.
                result = await this.VMService.DataService.VesselEUMRVService.SaveProcedures(_vesselId, procedures, canceltoken);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                result = null;
            }
            finally
            {
                RemoveIsBusy();
            }

            // For example, a response with Result false, a thrown exception or a cancelled call
            // all take the error branch.
            if (result != null && result.Result)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Control activities procedures saved successfully.");
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Control activities procedures save failed.");
            }
            // Happens after either dialog, so the tab reloads with the parameter it was opened
            // with whether or not the save worked.
            NavigateRefresh(this.Parameter);
        }



        private void LoadDummyData(INavigationContext context)
        {
            // Design-time collection; the sample entries below are appended to it with AddRange.
            ProceduresForControlActivitiesList = new ProceduresDetailsEditableCollection(context, "GLAS00003224", new List<EumrvAttributeEnum>() { EumrvAttributeEnum.AnnexII });

            ProceduresForControlActivitiesList.AddRange(new List<Common.Module.ViewModelBase.ProcedureAnnexureViewModel>()
            {
                new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ProcedureName = "procedureAnnexITableC5", ProcedureValue = "Procedure Annexl"}, context),
                new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ProcedureName ="Chapter 4 of the MRV Procedures in the Environmental Manual", ProcedureValue ="Reference to Existing procedure"}, context),
                new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ProcedureName ="5.0", ProcedureValue ="Version of existing procedure"}, context),
                new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ProcedureName ="0", ProcedureValue ="Description of EU MRV procedures if not already  existing outside the MP"}, context),
                new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ProcedureName ="Chief Engineer", ProcedureValue ="Name of person or position responsible for this procedure"}, context),
                new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ProcedureName ="Shipsure Position List", ProcedureValue ="Location where records are kept"}, context),
                new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ProcedureName ="Shipsure VL1", ProcedureValue ="Name of IT system used (where applicable)"}, context)
            });

        } 

        #endregion

        #region cancel

        public bool CanCancel()
        {
            // Only requires a navigation context, so Cancel stays enabled even when nothing has
            // been edited.
            return this.NavigationContext != null;
        }


        public void Cancel()
        {
            if (this.NavigationContext != null)
            {
                // Clears the context's dirty flag before this view model's own dirty and busy
                // state, then reloads the tab.
                this.NavigationContext.ClearIsDirty();
            }

            this.ClearIsDirty();
            this.ClearIsBusy();

            NavigateRefresh(this.Parameter);
        }
        #endregion

        #region refresh and cleanup methods
        public void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Refresh(object parameter)
        {
            // Nothing happens for a null parameter; the existing list, id and flags stay as they
            // are.
            if (parameter != null)
            {
                // Any unsaved edits are dropped here: both the context and this view model are
                // marked clean before the list is replaced.
                if (this.NavigationContext != null && this.NavigationContext.IsDirty)
                {
                    this.ClearIsDirty();
                    this.NavigationContext.ClearIsDirty();
                }
                // An empty or non-string parameter skips the rebuild below, yet still overwrites
                // the stored id, and any previous list is refreshed as is.
                _vesselId = parameter as string;

                if (!string.IsNullOrEmpty(_vesselId))
                {
                    // get procedures for control activities
                    ProceduresForControlActivitiesList = new ProceduresDetailsEditableCollection(
                        this.NavigationContext, _vesselId, new List<EumrvAttributeEnum>() { EumrvAttributeEnum.AnnexIIII, EumrvAttributeEnum.CommitmentAddOccasional, EumrvAttributeEnum.CommitmentVoyageStart, EumrvAttributeEnum.CommitmentVoyageEnd, EumrvAttributeEnum.CO2PerFuelType, EumrvAttributeEnum.FuelConsumptionOfStorage});
                }

                // If no collection was ever built, because the first parameter was not a non-empty
                // string, there is nothing to refresh.
                if (ProceduresForControlActivitiesList != null)
                {
                    ProceduresForControlActivitiesList.Refresh();

                    // Plain assignment keeps exactly one handler however often Refresh runs; value
                    // changes in the list then re-evaluate both commands.
                    ProceduresForControlActivitiesList.ValueChanged = RaiseCommandChanges;
                }

                // Runs whether or not a list exists, so button states are updated after each
                // non-null refresh.
                RaiseCommandChanges();
            }
        }

        public override void Cleanup()
        {
            if (_proceduresForControlActivitiesList != null)
            {
                // The list is cleaned up and the field cleared directly, without going through the
                // setter, so no change notification fires.
                _proceduresForControlActivitiesList.Cleanup();
                _proceduresForControlActivitiesList = null;
            }

            // The commands are dropped so that any later read recreates them, before the base
            // class finishes its own cleanup.
            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        } 
        #endregion

    }
}
