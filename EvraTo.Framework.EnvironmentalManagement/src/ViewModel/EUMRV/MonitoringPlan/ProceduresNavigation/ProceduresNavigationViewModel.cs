/*
 * Shows a vessel's EU MRV procedure entries as an editable collection and saves them. Refresh
 * takes the vessel id as a string, clears dirty state and builds the collection for a fixed set of
 * attribute kinds. It then refreshes the collection and points its ValueChanged at
 * RaiseCommandChanges, so Save and Cancel re-evaluate as entries change. Save sends every entry's
 * entity to the vessel EU MRV service, then reloads and reports success or failure. Cancel clears
 * dirty and busy state and reloads the same way, and Cleanup releases the collection and commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.ProceduresNavigation
{
    /// <summary>
    /// ProceduresNavigation View Model.
    /// </summary>
    public class ProceduresNavigationViewModel : TabItemViewModel
    {
        #region Private Members

        /// <summary>
        /// Set by Refresh from its parameter and used as the target vessel when saving.
        /// </summary>
        private string _vesselId;
        private ProceduresDetailsEditableCollection _proceduresForRecordingList;
        #endregion
        #region Properties

        /// <summary>
        /// Rebuilt on every refresh that receives a non-empty vessel id.
        /// </summary>
        public ProceduresDetailsEditableCollection ProceduresForRecordingList
        {
            get { return this._proceduresForRecordingList; }
            set { Set(() => this.ProceduresForRecordingList, ref _proceduresForRecordingList, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _cancelCommand;

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }
        #endregion

        #region Constructor
        public ProceduresNavigationViewModel(INavigationContext context) : base(context, "NAVIGATION", false, false)
        {
        }

        /// <summary>
        /// Parameterless constructor for the designer, which fills the list with sample rows.
        /// </summary>
        public ProceduresNavigationViewModel() : base(NavigationContext.DesignContext(), "NAVIGATION", true, false)
        {
            if (this.IsInDesignMode)
            {               
                LoadDummyData(NavigationContext.DesignContext());

            }
        }
        #endregion
        /// <summary>
        /// Enabled once any one entry is dirty, e.g. seven rows with one edited enables Save.
        /// </summary>
        private bool CanSave()
        {
            return ProceduresForRecordingList != null && ProceduresForRecordingList.Any(x => x.IsDirty);
        }
        private void Save()
        {
            // Fire-and-forget: the task is not awaited; SaveProcedures catches service errors
            // and reports them itself.
            Task saveProcedures = SaveProcedures();
        }

        private async Task SaveProcedures()
        {
            DataServices.Shared.Contracts.UpdateResponse<bool> result = null;
            var procedures = new System.Collections.Generic.List<ProcedureAnnexure>();
            // Every entry is sent, not only the dirty ones.
            procedures.AddRange(ProceduresForRecordingList.Select(x => x.Entity).ToList());
            // A fresh cancellation token is created for this save after releasing the previous
            // one.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            this.AddIsBusy();
            try
            {
                // Both cancellation and any other exception are caught and logged here, so result
                // stays null after a failed call.
                result = await this.VMService.DataService.VesselEUMRVService.SaveProcedures(_vesselId, procedures, cancelToken);
            }
            catch (System.OperationCanceledException oex)
            {
                System.Diagnostics.Debug.WriteLine(oex);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled or failed call leaves result null and so is reported as a failure; both branches
            // reload from the vessel id so the screen drops local edits.
            if (result != null && result.Result)
            {                
                NavigateRefresh(Parameter);
                VMService.DialogService.AlertOnUI(MessageType.Message, "Procedures saved successfully.");
            }
            else
            {               
                NavigateRefresh(Parameter);
                VMService.DialogService.AlertOnUI(MessageType.Error, "Procedure save failed.");
            }
        }

        #region private methods
        /// <summary>
        /// Sample rows for the designer; the collection is built with a single attribute kind
        /// instead of the full set used in Refresh.
        /// </summary>
        private void LoadDummyData(INavigationContext context)
        {
            this.ProceduresForRecordingList = new ProceduresDetailsEditableCollection(context, "GLAS00003224", new System.Collections.Generic.List<EumrvAttributeEnum>() { EumrvAttributeEnum.ProceduresForRecordingName });
            this.ProceduresForRecordingList.AddRange(new System.Collections.Generic.List<ProcedureAnnexureViewModel>()        {
                 new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ ProcedureName="procedureAnnexITableC25", ProcedureValue="Procedure Annexl"}, context),
                  new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ ProcedureName="Chapter 4 of the MRV Procedures in the Environmental Manual", ProcedureValue="Reference to Existing procedure"}, context),
                   new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ ProcedureName="5.0", ProcedureValue="Version of existing procedure"}, context),
                    new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ ProcedureName="0", ProcedureValue="Description of EU MRV procedures if not already  existing outside the MP"}, context),
                     new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ ProcedureName="Chief Engineer", ProcedureValue="Name of person or position responsible for this procedure"}, context),
                      new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ ProcedureName="Shipsure Position List", ProcedureValue="Location where records are kept"}, context),
                       new ProcedureAnnexureViewModel(new ProcedureAnnexure(){ ProcedureName="Shipsure VL1", ProcedureValue="Name of IT system used (where applicable)"}, context),
            });
        }

        #endregion
        #region Page Overrides

        /// <summary>
        /// Only requires a navigation context; it does not depend on any entry being dirty.
        /// </summary>
        public bool CanCancel()
        {
            return NavigationContext != null;
        }

        /// <summary>
        /// Clears the context's dirty flag, then this tab's dirty and busy state, then reloads
        /// through NavigateRefresh so local edits are dropped.
        /// </summary>
        public void Cancel()
        {
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            this.ClearIsDirty();
            this.ClearIsBusy();
            NavigateRefresh(Parameter);
        }

        /// <summary>
        /// Called from the collection's ValueChanged and at the end of Refresh, so the Save and
        /// Cancel buttons re-query their can-execute state.
        /// </summary>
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

        /// <summary>
        /// Refreshes the specified param.
        /// </summary>
        /// <param name="parameter">The param.</param>
        public override void Refresh(object parameter)
        {
            // A null parameter makes Refresh do nothing at all.
            if (parameter != null)
            {
                // Unsaved state on the context is cleared before loading, since the list is about
                // to be replaced.
                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    this.ClearIsDirty();
                    NavigationContext.ClearIsDirty();
                }

                // A non-string parameter yields a null id; the list is then not rebuilt, and if
                // none was built before, there is nothing to refresh.
                _vesselId = parameter as string;
                if (!string.IsNullOrEmpty(_vesselId))
                {
                    // Eight attribute kinds are requested for the procedures list.
                    ProceduresForRecordingList = new ProceduresDetailsEditableCollection(NavigationContext, _vesselId,
                         new System.Collections.Generic.List<EumrvAttributeEnum>()
                         {
                            EumrvAttributeEnum.ProceduresForRecordingName,
                            EumrvAttributeEnum.LocationWhereRecordKeptHeader,
                            EumrvAttributeEnum.NameOfItUsed,
                            EumrvAttributeEnum.ResponsiblePerson,
                            EumrvAttributeEnum.VersionOfExistingProcedure,
                            EumrvAttributeEnum.DescriptionofEUMRVProcedure,
                            EumrvAttributeEnum.ProcedureforRecordingFormName,
                            EumrvAttributeEnum.ReferenceToExistingProcedure
                         });
                }
                if (ProceduresForRecordingList != null)
                {
                    ProceduresForRecordingList.Refresh();
                    // Plain assignment replaces any earlier callback rather than adding another
                    // one.
                    ProceduresForRecordingList.ValueChanged = RaiseCommandChanges;
                }
                // Runs even when no list exists, so the buttons reflect the reloaded state.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// The collection is cleaned up before being released; nulling the commands means they are
        /// rebuilt on next access.
        /// </summary>
        public override void Cleanup()
        {
            if (ProceduresForRecordingList != null)
            {
                ProceduresForRecordingList.Cleanup();
                ProceduresForRecordingList = null;
            }
            _saveCommand = null;
            _cancelCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
