/*
 * Backs the measuring-equipment tab of a vessel's monitoring plan with three editable collections:
 * procedures for recording, procedures for ensuring quality, and measuring equipment. Refresh
 * takes a vessel id as its parameter, rebuilds the three collections for it and hooks their change
 * notifications to RaiseCommandChanges. Edited equipment arrives through the default Messenger and
 * replaces or extends the equipment list. SaveCommand sends every dirty or unsaved item, together
 * with all procedures, in one request and then reloads the tab. CancelCommand drops all changes.
 * Cleanup must run to unregister the messenger handler and release the collections.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;


namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.MeasuringEquipment
{
    /// <summary>
    /// Tab view model whose Save and Cancel commands are enabled from the dirty flags of the items
    /// in its three collections.
    /// </summary>
    public class MeasuringEquipmentTabViewModel : TabItemViewModel
    {
        #region Private Variable

        // For common 
        private String _vesselId = null;

        // For Procedures for recording.
        private ProceduresDetailsEditableCollection _proceduresForRecordingList;

        // For Ensuring quality.
        private ProceduresDetailsEditableCollection _ensuringQualityList;

        // Add or Update measurinng equipement list.
        private MeasuringEquipmentsDetailsCollection _measuringEquipmentList;

        // Required common.
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        #endregion


        #region Properies & Events

        /// <summary>
        /// Reassigned by Refresh whenever the vessel id is non-empty, so a binding sees a new
        /// collection instance on each such refresh.
        /// </summary>
        public ProceduresDetailsEditableCollection ProceduresForRecordingList
        {
            get
            {
                return _proceduresForRecordingList;
            }

            set
            {
                Set(() => ProceduresForRecordingList, ref _proceduresForRecordingList, value);
            }
        }

        public ProceduresDetailsEditableCollection EnsuringQualityList
        {
            get
            {
                return _ensuringQualityList;
            }

            set
            {
                Set(() => EnsuringQualityList, ref _ensuringQualityList, value);
            }
        }

        public MeasuringEquipmentsDetailsCollection MeasuringEquipmentList
        {
            get
            {
                return _measuringEquipmentList;
            }

            set
            {
                Set(() => MeasuringEquipmentList, ref _measuringEquipmentList, value);
            }
        }

        /// <summary>
        /// Counts only items not flagged IsDeleted, so a list of three items with one deleted gives
        /// 2; it is re-raised from MeasuringEquipmentList_CollectionChanged.
        /// </summary>
        public int MeasuringEquipmentListCount
        {
            get
            {
                return MeasuringEquipmentList != null
                      ? MeasuringEquipmentList.Count(x => !x.IsDeleted)
                      : 0;
            }
        }


        /// <summary>
        /// Created once on first access and reused; its enabled state is re-queried only when
        /// RaiseCommandChanges is called.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The registration uses the "AddEditEquipementDetails" token, so only
        /// MeasuringEquipmentViewModel messages sent with that same token reach
        /// AddEditEquipementDetails; Cleanup removes it with the same token and handler.
        /// </summary>
        public MeasuringEquipmentTabViewModel(INavigationContext context)
             : base(context, "MEASURING EQUIPMENT", false, false)
        {
            Messenger.Default.Register<MeasuringEquipmentViewModel>(this, "AddEditEquipementDetails", AddEditEquipementDetails);
        }

        /// <summary>
        /// Used by the designer; sample data is loaded only when IsInDesignMode is true, and this
        /// constructor registers no messenger handler.
        /// </summary>
        public MeasuringEquipmentTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MEASURING EQUIPMENT", true, false)
        {
            if (IsInDesignMode)
            {
                LoadDummyData(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles an equipment item sent from the edit view. Messages arriving before Refresh has
        /// built the list, or without an entity, are ignored.
        /// </summary>
        private void AddEditEquipementDetails(MeasuringEquipmentViewModel equipment)
        {
            if (MeasuringEquipmentList != null && equipment != null && equipment.Entity != null)
            {
                // Builds a fresh view model instead of keeping the received one. EmeId falls back
                // to ID when it is null, so an item with EmeId null and ID "A1" is stored with
                // EmeId "A1".
                var edit = new MeasuringEquipmentViewModel(
                    new global::EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.MeasuringEquipment
                    {
                        AppliedToFactor = equipment.AppliedToFactor,
                        AppliedToSource = equipment.Entity.AppliedToSource,
                        EmeId = equipment.EmeId == null ? equipment.ID : equipment.EmeId,
                        IsDeleted = equipment.Entity.IsDeleted,
                        OtherAppliedToSource = equipment.OtherAppliedToSource,
                        TechnicalDescription = equipment.TechnicalDescription,
                        EquipmentName = equipment.Entity.EquipmentName,
                        VesId = equipment.VesId
                    },
                    NavigationContext);

                // Make it dirty so that it will get update during save because its new instances.
                edit.AddIsDirty();
                // The flag is copied separately because it lives on the view model, not on the
                // entity.
                edit.IsExistingRecord = equipment.IsExistingRecord;

                // Remove from the same list if exist before added.
                if (MeasuringEquipmentList.Any(x => x.EmeId == equipment.EmeId))
                {
                    //  Cleanup
                    MeasuringEquipmentList.FirstOrDefault(x => x.EmeId == equipment.EmeId).Cleanup();

                    //  Refresh the list
                    MeasuringEquipmentList.Remove(MeasuringEquipmentList.FirstOrDefault(x => x.EmeId == equipment.EmeId));
                    // The replacement is appended at the end, so an edited item moves to the
                    // bottom of the list rather than keeping its position.
                    MeasuringEquipmentList.Add(edit);
                }
                else
                {
                    // New Entry added.
                    MeasuringEquipmentList.Add(edit);
                }

                // The new item is dirty, so this normally enables Save.
                RaiseCommandChanges();
            }
        }

        #region Measuring Equipment and Qulity Save

        /// <summary>
        /// True as soon as any item in any of the three lists is dirty; null lists count as clean,
        /// so before the first Refresh Save stays disabled.
        /// </summary>
        private bool CanSave()
        {
            return (ProceduresForRecordingList != null && ProceduresForRecordingList.Any(x => x.IsDirty)) ||
                (EnsuringQualityList != null && EnsuringQualityList.Any(x => x.IsDirty)) ||
                (MeasuringEquipmentList != null && MeasuringEquipmentList.Any(x => x.IsDirty));
        }

        /// <summary>
        /// The command runs this as async void, so the catch below is the only place an exception
        /// from the save reaches.
        /// </summary>
        private async void Save()
        {
            // The task is awaited, and an exception from it is reported to the user and the
            // lists are reloaded.
            try
            {
                await SaveMeasuringEquipment();
            }
            catch (Exception)
            {
                NavigateRefresh(Parameter);
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Measuring equipment saved failed.");
            }
        }

        /// <summary>
        /// Requires all three lists to be non-null; otherwise the list operations throw before any
        /// request is sent, and Save's catch reports the failure.
        /// </summary>
        private async Task SaveMeasuringEquipment()
        {
            var result = default(DataServices.Shared.Contracts.UpdateResponse<bool>);

            // Remove EmeId of newly added record.
            MeasuringEquipmentList.ToList().Where(x => x.IsExistingRecord == true).ToList()
                                        .ForEach(x => x.Entity.EmeId = null);
      
            // Only equipment that is dirty or has a blank EmeId is sent.
            var equipmentDetails = new MeasuringEquipmentRequest
            {
                MeasuringEquipment = MeasuringEquipmentList.Where(x => x.IsDirty || String.IsNullOrWhiteSpace(x.EmeId)).Select(x => x.Entity).ToList(),
                VesselId = _vesselId
            };

            // Unlike equipment, every procedure of both lists is sent, whether dirty or not,
            // recording procedures first.
            equipmentDetails.Procedures = new List<ProcedureAnnexure>();

            equipmentDetails.Procedures.AddRange(ProceduresForRecordingList.Select(x => x.Entity).ToList());
            equipmentDetails.Procedures.AddRange(EnsuringQualityList.Select(x => x.Entity).ToList());

            // Any earlier pending token is released before a new one is created, so a repeated
            // save uses its own token.
            ReleaseCurrentCancelationToken();
            var canceltoken = CreateCurrentCancelationToken();

            // Busy is added before the call and removed in finally, so the indicator clears even
            // when the call throws or is cancelled.
            AddIsBusy();
            try
            {
                // Exceptions other than cancellation escape the finally block and reach Save's
                // catch.
                result = await VMService.DataService.VesselEUMRVService.SaveMeasuringEquipment(equipmentDetails, canceltoken);
            }
            catch (OperationCanceledException)
            {
                //Need to make call for cancelation of task. so empty exception.
            }
            finally
            {
                RemoveIsBusy();
            }

            // After a cancellation result is still null, so a cancelled save takes the failure
            // branch and shows the error alert.
            if (result != null && result.Result)
            {
                //This will cause data in the data collections to be refreshed
                //and it should be cleared of dirty flags.
                NavigateRefresh(Parameter);
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Measuring equipment saved successfully.");
            }
            else
            {
                // The tab is reloaded in both branches, so unsaved edits are discarded even when
                // the save fails.
                NavigateRefresh(Parameter);
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Measuring equipment saved failed.");
            }
        }

        #endregion

        #region Load Dummy Data

        /// <summary>
        /// Design-time only: fills each list with fixed sample items so the view can be laid out
        /// without a data service.
        /// </summary>
        private void LoadDummyData(INavigationContext context)
        {
            // If required down the line add the dummy code for each individual lists. Now not necessary
            ProceduresForRecordingList = new ProceduresDetailsEditableCollection(context, "GLAS00003224", new List<EumrvAttributeEnum> { EumrvAttributeEnum.ProceduresForRecording });
            ProceduresForRecordingList.AddRange(new List<ProcedureAnnexureViewModel>
            {
                new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="procedureAnnexITableC25",
                    ProcedureValue="Procedure Annexl"
                },context),
                 new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="Chapter 4 of the MRV Procedures in the Environmental Manual",
                    ProcedureValue="Reference to Existing procedure"
                },context),
                 new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="5.0",
                    ProcedureValue="Version of existing procedure"
                },context),
                 new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="0",
                    ProcedureValue="Description of EU MRV procedures if not already  existing outside the MP"
                },context),
                  new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="Chief Engineer",
                    ProcedureValue="Name of person or position responsible for this procedure"
                },context),
                  new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="Shipsure Position List",
                    ProcedureValue="Location where records are kept"
                },context),
                   new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="Shipsure VL1",
                    ProcedureValue="Name of IT system used (where applicable)"
                },context)
            });

            // If required down the line add the dummy code for each individual lists. Now not necessary
            EnsuringQualityList = new ProceduresDetailsEditableCollection(context, "GLAS00003224", new List<EumrvAttributeEnum> { EumrvAttributeEnum.EnsuringQuality });
            EnsuringQualityList.AddRange(new List<ProcedureAnnexureViewModel>
            {
                new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="procedureAnnexITableC28",
                    ProcedureValue="Procedure Annexl"
                },context),
                 new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="Chapter 5 of the MRV Procedures in the Environmental Manual",
                    ProcedureValue="Reference to Existing procedure"
                },context),
                 new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="5.0",
                    ProcedureValue="Version of existing procedure"
                },context),
                 new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="0",
                    ProcedureValue="Description of EU MRV procedures if not already  existing outside the MP"
                },context),
                  new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="Chief Engineer",
                    ProcedureValue="Name of person or position responsible for this procedure"
                },context),
                  new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="0",
                    ProcedureValue="Location where records are kept"
                },context),
                   new ProcedureAnnexureViewModel(new ProcedureAnnexure()
                {
                    ProcedureName="0",
                    ProcedureValue="Name of IT system used (where applicable)"
                },context)
            });

            // Unlike the procedure entries above, this item is built with the NavigationContext
            // property rather than the context argument.
            MeasuringEquipmentList = new MeasuringEquipmentsDetailsCollection(context, "GLAS00003224");
            MeasuringEquipmentList.Add(new MeasuringEquipmentViewModel(
                new global::EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.MeasuringEquipment()
                {
                    AppliedToSource = new List<string>() { "Emission Sources", "Exhaust Gas", "Duct Fuel Line" },
                    EquipmentName = "Sounding Tape",
                    TechnicalDescription = "Test"
                }, NavigationContext)
            );
        }
        #endregion


        #region Common

        /// <summary>
        /// Enabled whenever a navigation context exists, regardless of dirty state.
        /// </summary>
        public bool CanCancel()
        {
            return NavigationContext != null;
        }

        //Call this when the data that was being edited should be reversed
        public void Cancel()
        {
            // The context's dirty flag is cleared before the local one; Refresh also checks the
            // context flag.
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            ClearIsDirty();
            ClearIsBusy();
            // Reloading through the current Parameter rebuilds the collections, which replaces the
            // edited items with the stored data.
            NavigateRefresh(Parameter);
        }

        /// <summary>
        /// Makes bound controls re-query CanSave and CanCancel; it is passed to the procedure lists
        /// as ValueChanged and is called after equipment changes.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if(SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            if (CancelCommand != null)
                CancelCommand.RaiseCanExecuteChanged();
        }
        #endregion


        #endregion


        #region Events

        /// <summary>
        /// Only re-evaluates the command states.
        /// </summary>
        private void ProceduresForRecording_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Adding, removing or replacing equipment changes the visible count and may change
        /// CanSave, so both are re-raised.
        /// </summary>
        private void MeasuringEquipmentList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgse)
        {
            RaisePropertyChanged(() => MeasuringEquipmentListCount);
            RaiseCommandChanges();
        }

        #endregion


        #region Overrides

        //This gets called when the tab is displayed or selected after being activated before this
        public override void Refresh(Object parameter)
        {
            // A null parameter leaves the tab unchanged.
            if (parameter != null)
            {
                //If the navigation context has been changed (saved at a higher level),
                //then the local data source needs to be notified to get new data.
                //This prevents the local data fron getting reset every time the user
                //switches tabs back and forth.
                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    ClearIsDirty();
                    NavigationContext.ClearIsDirty();
                }

                // A non-string parameter yields null here, so the collections are not rebuilt.
                _vesselId = parameter as string;

                // With a null or empty vessel id the existing collections are kept. On the first
                // visit they are still null, and then there is nothing to refresh.
                if (!String.IsNullOrEmpty(_vesselId))
                {
                    ProceduresForRecordingList = new ProceduresDetailsEditableCollection(NavigationContext, _vesselId, new List<EumrvAttributeEnum> { EumrvAttributeEnum.ProceduresForRecording });
                }

                if (!String.IsNullOrEmpty(_vesselId))
                {
                    EnsuringQualityList = new ProceduresDetailsEditableCollection(NavigationContext, _vesselId, new List<EumrvAttributeEnum> { EumrvAttributeEnum.EnsuringQuality });
                }

                if (!String.IsNullOrEmpty(_vesselId))
                {
                    MeasuringEquipmentList = new MeasuringEquipmentsDetailsCollection(NavigationContext, _vesselId);
                }

                // The three collections are refreshed and hooked only when all of them exist; on a
                // first visit with no vessel id none of them do.
                if (ProceduresForRecordingList != null && EnsuringQualityList != null && MeasuringEquipmentList != null)
                {
                    ProceduresForRecordingList.Refresh();
                    EnsuringQualityList.Refresh();
                    MeasuringEquipmentList.Refresh();

                    // ValueChanged is assigned, so each procedure list holds only this one
                    // callback, whereas the equipment handler below is added with +=.
                    ProceduresForRecordingList.ValueChanged = RaiseCommandChanges;
                    EnsuringQualityList.ValueChanged = RaiseCommandChanges;
                    MeasuringEquipmentList.CollectionChanged += MeasuringEquipmentList_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Must be called when the tab is disposed of: it unregisters the messenger handler,
        /// detaches the collection handler and cleans up each collection before dropping the
        /// references.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<MeasuringEquipmentViewModel>(this, "AddEditEquipementDetails", AddEditEquipementDetails);
            if (_proceduresForRecordingList != null)
            {
                // Cleanup.
                _proceduresForRecordingList.Cleanup();
                _proceduresForRecordingList = null;
            }

            if (_ensuringQualityList != null)
            {
                // Cleanup.
                _ensuringQualityList.Cleanup();
                _ensuringQualityList = null;
            }

            if (_measuringEquipmentList != null)
            {
                // Detached before the collection's own Cleanup so that no further collection
                // change calls back into this tab.
                _measuringEquipmentList.CollectionChanged -= MeasuringEquipmentList_CollectionChanged;
                
                // Cleanup.
                _measuringEquipmentList.Cleanup();
                _measuringEquipmentList = null;
            }

            // The commands are dropped so that the next access to a command property would create
            // a new instance.
            _saveCommand = null;
            _cancelCommand = null;
            base.Cleanup();

        }
        #endregion
    }
}
