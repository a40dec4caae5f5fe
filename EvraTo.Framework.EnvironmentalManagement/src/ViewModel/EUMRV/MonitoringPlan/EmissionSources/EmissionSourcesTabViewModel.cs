/*
 * Drives the emission-sources tab of a vessel's monitoring plan, which holds a procedures list and
 * an emission-source list for one vessel. Refresh takes a string vessel id, builds both
 * collections, refreshes them and hooks their change signals to the Save and Cancel command
 * states. Edited sources arrive as "AddEditEmissionSourceDetails" messages; each is copied into a
 * new dirty view model that replaces the entry with the same EasId or is appended. Save sends the
 * dirty or id-less sources and every procedure to the EU MRV service, then reloads the tab through
 * NavigateRefresh. Cleanup unregisters the message and releases both collections and commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.EmissionSources
{
    /// <summary>
    /// EmissionSourcesTabViewModel
    /// </summary>
    public class EmissionSourcesTabViewModel : TabItemViewModel
    {
        #region Private Fields
        /// <summary>
        /// Set by Refresh from its parameter and sent as VesselId in the save request; null when
        /// the parameter is not a string.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Replaced with a new collection on each Refresh that has a non-empty vessel id.
        /// </summary>
        private ProceduresDetailsEditableCollection _proceduresList;
        private EmissionSourceDetailsCollection _emissionSourceList;
        /// <summary>
        /// Created lazily by the command properties and nulled in Cleanup, so the next read builds
        /// a new command.
        /// </summary>
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        #endregion
        #region Public Properties
        /// <summary>
        /// ProceduresList
        /// </summary>
        public ProceduresDetailsEditableCollection ProceduresList
        {
            get => _proceduresList;
            // MvvmLight's Set assigns and raises PropertyChanged only when the new value differs
            // from the current one.
            set => Set(() => ProceduresList, ref _proceduresList, value);
        }
        /// <summary>
        /// EmissionSourceList
        /// </summary>
        public EmissionSourceDetailsCollection EmissionSourceList
        {
            get => _emissionSourceList;
            set => Set(() => EmissionSourceList, ref _emissionSourceList, value);
        }
        /// <summary>
        /// EmissionSourceListCount
        /// </summary>
        public int EmissionSourceListCount => EmissionSourceList != null ? EmissionSourceList.Count(x => !x.IsDeleted) : 0;
        #endregion

        #region Constructor
        /// <summary>
        /// EmissionSourcesTabViewModel
        /// </summary>
        public EmissionSourcesTabViewModel(INavigationContext context) : base(context, "EMISSION SOURCES", false)
        {
            // Only the runtime constructor registers; Cleanup unregisters with the same token and
            // handler.
            Messenger.Default.Register<EmissionSourceDetailsViewModel>(this, "AddEditEmissionSourceDetails", AddEditEmissionSourceDetails);
        }
        /// <summary>
        /// EmissionSourcesTabViewModel
        /// </summary>
        public EmissionSourcesTabViewModel() : base(NavigationContext.DesignContext(), "EMISSION SOURCES", isDesignMode: true)
        {
            // Design-time constructor: fills both lists with fixed sample rows so the designer has
            // something to render.
            if (IsInDesignMode)
            {
                LoadDummyData(NavigationContext.DesignContext());
            }
        }

        /// <summary>
        /// Builds sample collections bound to the design context; nothing here is saved or sent to
        /// the service.
        /// </summary>
        private void LoadDummyData(INavigationContext context)
        {
            ProceduresList = new ProceduresDetailsEditableCollection(context, "GLAS00003224", new System.Collections.Generic.List<EumrvAttributeEnum> { EumrvAttributeEnum.Monitoring_Plan_Details });
            ProceduresList.AddRange(new System.Collections.Generic.List<ProcedureAnnexureViewModel>
                    {
                new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure() { ProcedureName="procedureAnnexITableB5", ProcedureValue="Procedure Annexl"}, context),
                new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure() { ProcedureName="Chapter 1 of the MRV Procedures in the Environmental Manual", ProcedureValue="Reference to Existing procedure"}, context),
                new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure() { ProcedureName="5.0", ProcedureValue="Version of existing procedure"}, context),
                new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure() { ProcedureName="0", ProcedureValue="Description of EU MRV procedures if not already  existing outside the MP"}, context),
                new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure() { ProcedureName="Fleet Superintendent", ProcedureValue="Name of person or position responsible for this procedure"}, context),
                new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure() { ProcedureName="EU MRV Monitoring Plan in Office Technical Department Files", ProcedureValue="Location where records are kept"}, context),
                new ProcedureAnnexureViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.ProcedureAnnexure() { ProcedureName="0", ProcedureValue="Name of IT system used (where applicable)"}, context)});

            // One sample emission source with one measuring equipment, three monitoring methods
            // and three fuel types.
            EmissionSourceList = new EmissionSourceDetailsCollection(context, "GLAS00003224");
            EmissionSourceList.Add(new EmissionSourceDetailsViewModel(
                new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.EmissionSourceDetails()
                {
                    SourceTypeDescription = "Tanks",
                    LevelOfUncertainitySource = "Ship Specific Estimate",
                    MeasuringEquipment = new System.Collections.Generic.List<MeasuringEquipmentSource> { new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.MeasuringEquipmentSource { MeasuringEquipment = "Sounding Tape" } },
                    MonitoringMethods = new System.Collections.Generic.List<string>
                    {
                        "Method A: BDN and period stock takes of fuel tanks ",
                        "Method B: BDN and period stock takes of fuel tanks",
                        "Method C: Flow meters for applicable combustion processes"
                    },
                    PotentialFuleTypes = new System.Collections.Generic.List<string>
                    {
                        "Diesel Oil (MDO)",
                        "Ethanol(ETHANOL)",
                        "Gas Oil(MGO)"
                    },
                    SourceName = "Sounding Tape"
                }, context));
        }

        #endregion

        #region Public Commands
        /// <summary>
        /// SaveCommand
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        /// <summary>
        /// CancelCommand
        /// </summary>
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
        #endregion

        #region Commands Methods
        /// <summary>
        /// Save is enabled when any procedure is dirty, or any emission source is dirty or has a
        /// blank EasId. Rows flagged IsDeleted still count when dirty. This is re-evaluated only
        /// when RaiseCommandChanges runs.
        /// </summary>
        private bool CanSave()
        {
            return (ProceduresList != null && ProceduresList.Any(x => x.IsDirty)) ||
                (EmissionSourceList != null && (EmissionSourceList.Any(x => x.IsDirty || string.IsNullOrWhiteSpace(x.EasId))));
        }

        /// <summary>
        /// async void, so the try/catch is the only place an exception from the save can be
        /// handled; it shows the same error text as a failed result.
        /// </summary>
        private async void Save()
        {
            // The task is awaited. Exceptions other than cancellation thrown inside
            // SaveEmissionSourceDetails are reported to the user as a failed save.
            try
            {
                await SaveEmissionSourceDetails();
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Emission source saved failed.");
            }
        }

        /// <summary>
        /// SaveEmissionSourceDetails
        /// </summary>
        /// <returns></returns>
        private async Task SaveEmissionSourceDetails()
        {
            // Stays null if the call is cancelled, which sends control to the error branch below.
            UpdateResponse<bool> result = null;
            // Clears the entity EasId on every row flagged IsExistingRecord before the request is
            // built. It changes the live entities, so the cleared ids stay in the list until it is
            // replaced.
            EmissionSourceList.ToList().Where(x => x.IsExistingRecord).ToList().ForEach(x => x.Entity.EasId = null);
            // The request carries only sources that pass the same dirty-or-blank-id test CanSave
            // uses; unchanged sources are not sent.
            var equipmentDetails = new EmissionSourceRequest()
            {
                EmissionSourceDetails = EmissionSourceList.Where(x => x.IsDirty || string.IsNullOrWhiteSpace(x.EasId)).Select(x => x.Entity).ToList(),
                VesselId = _vesselId
            };
            // All procedures are sent, dirty or not.
            equipmentDetails.ProcedureAnnexure = new System.Collections.Generic.List<ProcedureAnnexure>();
            equipmentDetails.ProcedureAnnexure.AddRange(ProceduresList.Select(x => x.Entity).ToList());
            // The current token is released before a new one is created for this request.
            ReleaseCurrentCancelationToken();
            var canceltoken = CreateCurrentCancelationToken();
            // Paired with RemoveIsBusy in the finally block, so the busy state is cleared whether
            // the call succeeds, is cancelled or throws.
            AddIsBusy();
            try
            {
                // OperationCanceledException is swallowed here; any other exception propagates to
                // Save's catch.
                result = await VMService.DataService.VesselEUMRVService.SaveEmissionSources(equipmentDetails, canceltoken);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Both branches reload the tab with the same Parameter; only the alert differs.
            // Example: a cancelled call leaves result null, so the error alert is shown.
            if (result != null && result.Result)
            {
                NavigateRefresh(Parameter);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Emission source saved successfully.");
            }
            else
            {
                NavigateRefresh(Parameter);
                VMService.DialogService.AlertOnUI(MessageType.Error, "Emission source saved failed.");
            }
        }

        /// <summary>
        /// CanCancel
        /// </summary>
        /// <returns></returns>
        public bool CanCancel()
        {
            // Depends only on the navigation context's dirty flag, not on the lists' own dirty
            // rows.
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        /// <summary>
        /// Cancel
        /// </summary>
        public void Cancel()
        {
            // Clears the dirty flags on the context and on this view model and the busy state,
            // then reloads with the same Parameter, replacing the lists and dropping edits not yet
            // saved.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }
            ClearIsDirty();
            ClearIsBusy();
            NavigateRefresh(Parameter);
        }
        /// <summary>
        /// RaiseCommandChanges
        /// </summary>
        public void RaiseCommandChanges()
        {
            // Reading these properties creates the commands when needed, so both checks pass and
            // calling this also creates any missing command.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region EventNotifications
        /// <summary>
        /// Handler for the "AddEditEmissionSourceDetails" message; nothing happens until Refresh
        /// has created the list.
        /// </summary>
        private void AddEditEmissionSourceDetails(EmissionSourceDetailsViewModel emissionSource)
        {
            if (EmissionSourceList != null && emissionSource != null)
            {
                // The copy is bound to this tab's NavigationContext. Its EasId falls back to the
                // sender's ID when EasId is null.
                var equipmentViewmodel = new EmissionSourceDetailsViewModel(
                    new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.EmissionSourceDetails()
                    {
                        EasId = emissionSource.EasId ?? emissionSource.ID,
                        IdentificationNumber = emissionSource.IdentificationNumber,
                        IsDeleted = emissionSource.IsDeleted,
                        LevelOfUncertainitySource = emissionSource.LevelOfUncertainitySource,
                        LevelOfUncertainitySourceId = emissionSource.LevelOfUncertainitySourceId,
                        LevelOfUncertainityValue = emissionSource.LevelOfUncertainityValue,
                        MeasuringEquipment = emissionSource.Entity.MeasuringEquipment,
                        MonitoringMethods = emissionSource.Entity.MonitoringMethods,
                        MonitoringMethodsFactor = emissionSource.MonitoringMethodsFactor,
                        PotentialFuleTypeFactor = emissionSource.PotentialFuleTypeFactor,
                        PotentialFuleTypes = emissionSource.Entity.PotentialFuleTypes,
                        RatingPower = emissionSource.RatingPower,
                        Sfoc = emissionSource.Sfoc,
                        SourceName = emissionSource.SourceName,
                        SourceTypeDescription = emissionSource.SourceTypeDescription,
                        SourceTypeId = emissionSource.SourceTypeId,
                        TechnicalDescription = emissionSource.TechnicalDescription,
                        VesId = emissionSource.VesId,
                        YearOfInstallation = emissionSource.YearOfInstallation,
                    }, NavigationContext);
                // Marked dirty so CanSave sees it and the save request includes it.
                equipmentViewmodel.AddIsDirty();
                // Set after construction because the entity initializer has no such field.
                equipmentViewmodel.IsExistingRecord = emissionSource.IsExistingRecord;
                // Matches on the sender's own EasId, not the fallback id. A null EasId matches any
                // row whose entity EasId is null.
                if (EmissionSourceList.Any(x => x.Entity.EasId == emissionSource.EasId))
                {
                    // The old entry is cleaned up before removal.
                    EmissionSourceList.FirstOrDefault(x => x.Entity.EasId == emissionSource.EasId).Cleanup();
                    EmissionSourceList.Remove(EmissionSourceList.FirstOrDefault(x => x.EasId == emissionSource.EasId));
                    // The replacement is appended, so an edited row moves to the end. Example:
                    // [A(id1), B(id2)] edited at id1 becomes [B, A'].
                    EmissionSourceList.Add(equipmentViewmodel);
                    // MvvmLight takes the name from the last member of the expression, so this
                    // raises PropertyChanged for "MeasuringEquipment" on this view model.
                    RaisePropertyChanged(() => EmissionSourceList.FirstOrDefault(x => x.Entity.EasId == emissionSource.EasId).Entity.MeasuringEquipment);
                }
                else
                {
                    EmissionSourceList.Add(equipmentViewmodel);
                }
                // Add and Remove also fire CollectionChanged, which calls this again once Refresh
                // has attached the handler.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Attached in Refresh; keeps the non-deleted count and both command states current as rows
        /// are added or removed.
        /// </summary>
        private void EmissionSourceList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArg)
        {
            RaisePropertyChanged(() => EmissionSourceListCount);
            RaiseCommandChanges();
        }
        #endregion

        #region Interface Impelementation
        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        public override void Refresh(object parameter)
        {
            // A null parameter leaves the tab unchanged, dirty flags included.
            if (parameter != null)
            {
                // Dirty flags on this view model and the context are cleared only when the context
                // is dirty.
                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    ClearIsDirty();
                    NavigationContext.ClearIsDirty();
                }
                // A parameter that is not a string sets _vesselId to null. In that case no lists
                // are created, and if the lists were never set before there is nothing to
                // refresh.
                _vesselId = parameter as string;
                if (!string.IsNullOrEmpty(_vesselId))
                {
                    ProceduresList = new ProceduresDetailsEditableCollection(NavigationContext, _vesselId, new System.Collections.Generic.List<EumrvAttributeEnum> { EumrvAttributeEnum.Monitoring_Plan_Details });
                }
                if (!string.IsNullOrEmpty(_vesselId))
                {
                    EmissionSourceList = new EmissionSourceDetailsCollection(NavigationContext, _vesselId);
                }
                if (ProceduresList != null && EmissionSourceList != null)
                {
                    ProceduresList.Refresh();
                    EmissionSourceList.Refresh();
                    // Assignment replaces any earlier delegate, so procedure edits re-check the
                    // commands through one callback.
                    ProceduresList.ValueChanged = RaiseCommandChanges;
                    // Attached to the collection built above; Cleanup detaches it.
                    EmissionSourceList.CollectionChanged += EmissionSourceList_CollectionChanged;
                }
            }
        }
        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Same message type, token and handler as the runtime constructor's registration.
            Messenger.Default.Unregister<EmissionSourceDetailsViewModel>(this, "AddEditEmissionSourceDetails", AddEditEmissionSourceDetails);
            //Disposing Collections
            if(_proceduresList != null)
            {
                // The backing fields are used so the property setters raise no change
                // notifications during teardown.
                _proceduresList.Cleanup();
                _proceduresList = null;
            }
            if(_emissionSourceList != null)
            {
                // Detached before Cleanup so the collection no longer holds a reference to this
                // view model.
                _emissionSourceList.CollectionChanged -= EmissionSourceList_CollectionChanged;
                _emissionSourceList.Cleanup();
                _emissionSourceList = null;
            }
            //Disposing Commands
            this._saveCommand = null;
            this._cancelCommand = null;
            // Base cleanup runs last, after this class has released its own collections and
            // commands.
            base.Cleanup();
        }
        #endregion
    }
}
