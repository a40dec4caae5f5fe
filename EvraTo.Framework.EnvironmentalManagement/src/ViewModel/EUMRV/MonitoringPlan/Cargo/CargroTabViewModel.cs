/*
 * Backs the cargo tab of the monitoring plan, showing and saving a vessel's cargo procedure
 * entries. Refresh takes the vessel id as its parameter, builds a
 * ProceduresDetailsEditableCollection for three cargo attributes, refreshes it and routes its
 * value changes to RaiseCommandChanges so Save and Cancel re-evaluate. Save sends every entry's
 * entity to the EU MRV service, shows a success or failure dialog and navigates to refresh with
 * the same parameter; Cancel clears the dirty flags and does the same refresh.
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

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.Cargo
{
    public  class CargroTabViewModel : TabItemViewModel
    {
        #region Private Members
        /// <summary>
        /// Vessel id from the last non-null Refresh parameter; SaveProcedures saves against this
        /// id.
        /// </summary>
        private string _vesselId;
        private ProceduresDetailsEditableCollection _proceduresForCargoList;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand; 
        #endregion

        #region Properties

        /// <summary>
        /// List of procedure view models for cargo
        /// </summary>
        public ProceduresDetailsEditableCollection ProceduresForCargoList
        {
            get { return _proceduresForCargoList; }
            set
            {
                Set(() => ProceduresForCargoList, ref _proceduresForCargoList, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read; after Cleanup nulls the field, the next read builds a new
                // command.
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
        public CargroTabViewModel(INavigationContext context) : base(context, "CARGO") 
        {
        }

        /// <summary>
        /// Design-time constructor: uses a design navigation context and, only in the designer,
        /// fills the list with sample rows.
        /// </summary>
        public CargroTabViewModel() : base(NavigationContext.DesignContext(), "CARGO", true)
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
            // Save is enabled only when a list exists and at least one entry reports IsDirty, so
            // an empty list keeps it disabled.
            return ProceduresForCargoList != null && ProceduresForCargoList.Any(x => x.IsDirty);
        }

        private void Save()
        {
             // The returned task is not awaited, so the command returns at once and the save
             // finishes asynchronously.
             var a = SaveProcedures();
        }

        private async Task SaveProcedures()
        {
            UpdateResponse<bool> result = null;

            List<ProcedureAnnexure> procedures = new List<ProcedureAnnexure>();

            // Sends every entry's entity, dirty or not; the list must be non-null, which CanSave
            // ensures before the command can run.
            procedures.AddRange(ProceduresForCargoList.Select(x => x.Entity).ToList());

            // Reset cancellation token
            ReleaseCurrentCancelationToken();
            var canceltoken = CreateCurrentCancelationToken();

            // Trigger busy notification
            AddIsBusy();

            try
            {
                // On cancellation result stays null, and any other exception also sets it to null,
                // so both end in the failure alert below.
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

            // Success needs a response whose Result is true; a response carrying false counts as a
            // failure.
            if (result != null && result.Result)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Cargo saved successfully.");
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Cargo procedures save failed.");
            }
            // Runs after success and failure alike, reloading the tab with the parameter it was
            // opened with.
            NavigateRefresh(this.Parameter);
        }



        private void LoadDummyData(INavigationContext context)
        {
            // Sample collection for the designer; the rows added with AddRange below are display
            // data only.
            ProceduresForCargoList = new ProceduresDetailsEditableCollection(context, "GLAS00003224", new List<EumrvAttributeEnum>() { EumrvAttributeEnum.AnnexII });

            ProceduresForCargoList.AddRange(new List<Common.Module.ViewModelBase.ProcedureAnnexureViewModel>()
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
            // Cancel is available whenever a navigation context exists, whatever the dirty state.
            return this.NavigationContext != null;
        }


        public void Cancel()
        {
            if (this.NavigationContext != null)
            {
                // The context's dirty flag is cleared first, then this view model's dirty and busy
                // flags, before the reload.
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
            // A null parameter makes the whole refresh a no-op, leaving the current list and flags
            // untouched.
            if (parameter != null)
            {
                // Pending edits are discarded: a dirty context and this view model are both marked
                // clean before the list is rebuilt.
                if (this.NavigationContext != null && this.NavigationContext.IsDirty)
                {
                    this.ClearIsDirty();
                    this.NavigationContext.ClearIsDirty();
                }
                // A non-string parameter yields null here; the id is still overwritten while any
                // earlier list is kept and refreshed below.
                _vesselId = parameter as string;

                if (!string.IsNullOrEmpty(_vesselId))
                {
                    // get procedures for cargo
                    ProceduresForCargoList = new ProceduresDetailsEditableCollection(
                        this.NavigationContext, _vesselId, new List<EumrvAttributeEnum>() { EumrvAttributeEnum.CargoQtyFlashUndetected, EumrvAttributeEnum.CargoQtyFlashAuditor, EumrvAttributeEnum.CargoTonnageWhenBunkered});
                }

                // No collection exists yet when no valid vessel id has been passed so far, and
                // then there is nothing to refresh.
                if (ProceduresForCargoList != null)
                {
                    ProceduresForCargoList.Refresh();

                    // Assigned with = rather than +=, so repeated refreshes leave a single
                    // handler, and each edit in the list updates Save's enabled state.
                    ProceduresForCargoList.ValueChanged = RaiseCommandChanges;
                }

                // Called even when no list exists, so both buttons re-evaluate after every
                // non-null refresh.
                RaiseCommandChanges();
            }
        }

        public override void Cleanup()
        {
            if (_proceduresForCargoList != null)
            {
                // The collection is cleaned before the field is nulled; the property setter is
                // bypassed, so no change notification is raised.
                _proceduresForCargoList.Cleanup();
                _proceduresForCargoList = null;
            }

            // Later reads of SaveCommand or CancelCommand create fresh commands after these are
            // dropped.
            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        } 
        #endregion
    }
}
