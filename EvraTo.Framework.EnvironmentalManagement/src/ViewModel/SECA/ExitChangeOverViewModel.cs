/*
 * Runs the exit change-over screen for one RENTEVIA detail. Refresh copies the vessel, detail,
 * stage list and validation limits out of the navigation parameter and starts a load. The load
 * rebuilds the tank and position child view models and fills them from stored stage data, or else
 * from the detail's tank grades, and then looks up tank capacities by grade specification.
 * Property changes in either child re-query SaveCommand, which is enabled only while the
 * navigation context is dirty. SaveDetails validates this model and both children, maps their
 * values into one change-over record keyed to the exit stage, sends it, and on success broadcasts
 * the result, clears dirty state and closes the screen.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Contracts.Custom.EnvironmentalManagement;


namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    /// <summary>
    /// Screen model for the exit-from-RENTEVIA fuel change-over. Refresh loads the tank, position and
    /// capacity data, and SaveCommand sends a single exit-stage record to the vessel service.
    /// </summary>
    public class ExitChangeOverViewModel : BaseNavigationViewModel
    {

        private RENTEVIATankDetailViewModel _tankDetail;
        private RENTEVIALatitudeLongitudeDetailViewModel _latLongDetail;
        private List<string> _latitudeDirectionList;
        private List<string> _longitudeDirectionList;
        private RelayCommand _saveCommand;

        /// <summary>
        /// Copied from the navigation parameter in Refresh and pushed onto the freshly built
        /// TankDetail only after loading finishes, because the load replaces the children.
        /// </summary>
        public decimal? FromCapacityToValidate { get; set; }
        public decimal? ToCapacityToValidate { get; set; }
        /// <summary>
        /// Handed to LatLongDetail.DateToValidate at the end of the load, after the position child
        /// has been recreated.
        /// </summary>
        public DateTime? _dateToValidate { get; set; }
        public string _vesselID { get; set; }
        public string _renteviaDetailID { get; set; }
        /// <summary>
        /// Sent as StageIds in the fetch request; even if several stages return rows, only the
        /// first row is used.
        /// </summary>
        public List<string> ChangeOverStageIDs { get; set; }
        public RENTEVIATankDetailViewModel TankDetail
        {
            get
            {
                return _tankDetail;
            }
            set
            {
                Set(() => TankDetail, ref _tankDetail, value);
            }
        }
        public RENTEVIALatitudeLongitudeDetailViewModel LatLongDetail
        {
            get
            {
                return _latLongDetail;
            }
            set
            {
                Set(() => LatLongDetail, ref _latLongDetail, value);
            }
        }
        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }
        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }
        public RelayCommand SaveCommand
        {
            get
            {
                // Built on first access and cached; Cleanup drops the cache, so the next access
                // creates a new command bound to the same handlers.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveDetails, CanSave));
            }
        }
        public ExitChangeOverViewModel() : base(
            "Exit Change Over",
            "Exit Change Over",
            new ResourceIcon("SECAGeometry"))
        {
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
            // In design mode the sample children are filled in place of any service call, and no
            // PropertyChanged handlers are attached to them.
            if (IsInDesignMode)
            {
                FillDummyData();
            }
        }

        private void FillDummyData()
        {
            // Uses the two-argument child constructors, unlike the load, which passes false as a
            // third argument.
            TankDetail = new RENTEVIATankDetailViewModel(new RENTEVIATankDetail(), NavigationContext)
            {
                TankDetailId = "VGRP00000004",
                StageId = "GLAS00000006",
                FromQuantity = 10.05M,
                FromTank = "HSFO",
                ToQuantity = 0.5M,
                ToTank = "LSFO"
            };

            LatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext)
            {
                LatitudeLongitudeId = "VGRP00000008",
                StageId = "GLAS00000006",
                EquipmentTypeId = "GLAS00000003",
                EquipmentDetailId = "VGRP00000004",
                StartDate = null,
                EndDate = new DateTime(2018, 05, 28, 05, 10, 00),
                LatitudeDegree = 15.00M,
                LatitudeMinute = 16.00M,
                LatitudeIndicator = "S",
                LongitudeDegree = 17.00M,
                LongitudeMinute = 18.00M,
                LongitudeIndicator = "W",
            };

        }

        private bool CanSave()
        {
            // Re-evaluated whenever RaiseCommandChanges runs, which each child PropertyChanged
            // triggers. With no navigation context the command stays disabled.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async void SaveDetails()
        {
            // If any of the three validations fails, nothing is sent and no busy mark is taken.
            if (Validate())
            {
                // This busy mark must be balanced on both exits below: the failure branch removes
                // it before returning, and the success path removes it after closing.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                RENTEVIAChangeOverDetail objRENTEVIAChangeOverDetail = new RENTEVIAChangeOverDetail();

                objRENTEVIAChangeOverDetail.RENTEVIADetailID = _renteviaDetailID;
                // The record is sent as an exit stage with no existing exit data and no answer on
                // whether another change-over is needed.
                objRENTEVIAChangeOverDetail.IsExitChangeOverStageDataExists = false;
                objRENTEVIAChangeOverDetail.IsAnotherChangeOverRequired = null;
                objRENTEVIAChangeOverDetail.AnotherChangeOverRemark = null;
                // Only the tank id and both quantities are carried over. The stage is forced to
                // the exit key whatever TankDetail.StageId was loaded as.
                objRENTEVIAChangeOverDetail.RENTEVIATankDetail = new RENTEVIATankDetail
                {
                    TankDetailId = TankDetail.TankDetailId,
                    FromQuantity = TankDetail.FromQuantity,
                    ToQuantity = TankDetail.ToQuantity,
                    StageId = RENTEVIAChangeOverStage.ExitChangeOver.GetKeyValue()
                };
                var lstRENTEVIALatitudeLongitudeDetail = new List<RENTEVIALatitudeLongitudeDetail>();
                // Exactly one position entry is sent. StartDate and EquipmentDetailId go out null
                // even when the load filled them, so only EndDate carries the time.
                lstRENTEVIALatitudeLongitudeDetail.Add(new RENTEVIALatitudeLongitudeDetail()
                {
                    StageId = RENTEVIAChangeOverStage.ExitChangeOver.GetKeyValue(),
                    LatitudeLongitudeId = LatLongDetail.LatitudeLongitudeId,
                    StartDate = null,
                    EndDate = LatLongDetail.EndDate,
                    EquipmentDetailId = null,
                    LatitudeDegree = LatLongDetail.LatitudeDegree,
                    LatitudeMinute = LatLongDetail.LatitudeMinute,
                    LatitudeIndicator = LatLongDetail.LatitudeIndicator,
                    LongitudeDegree = LatLongDetail.LongitudeDegree,
                    LongitudeMinute = LatLongDetail.LongitudeMinute,
                    LongitudeIndicator = LatLongDetail.LongitudeIndicator,
                });
                objRENTEVIAChangeOverDetail.ListOfRENTEVIALatitudeLongitudeDetail = lstRENTEVIALatitudeLongitudeDetail;
                objRENTEVIAChangeOverDetail.IsFromChangeOver = true;
                objRENTEVIAChangeOverDetail.VesselId = _vesselID;

                // A cancelled call is swallowed and leaves response null, which falls into the
                // failure branch and shows the error alert.
                DataServices.Shared.Contracts.UpdateResponse<string> response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveStageWiseChangeOverDetail(objRENTEVIAChangeOverDetail, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Exit change over saved successfully.");
                    // Other screens subscribe to the "RENTEVIAUpdated" token. The payload is the
                    // service result string.
                    Messenger.Default.Send<string>(response.Result, "RENTEVIAUpdated");
                }
                else
                {
                    // Returning here skips every dirty-clearing step, so the context stays dirty
                    // and Save stays enabled for another attempt.
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Failed to save.");
                    RemoveIsBusy();
                    return;
                }
                // Reached only after a successful save, so dirty state is cleared and the screen
                // closes only then; after a failure the edits stay on the screen.
                ClearAllIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                // Closing comes after the dirty flags are cleared.
                CloseAfterSave();
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// The children are null-checked because Cleanup sets them to null. Both children are
        /// cleared before this model's own flag.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (TankDetail != null)
            {
                TankDetail.ClearIsDirty();
            }
            if (LatLongDetail != null)
            {
                LatLongDetail.ClearIsDirty();
            }

            ClearIsDirty();
        }
        /// <summary>
        /// Order matters: fetch stored rows, rebuild both children, attach handlers, fill values,
        /// look up capacities, copy the limits, and only then start dirty marking.
        /// </summary>
        private async Task GetTankLatitudeLongitudeDetailsAsync()
        {
            var cancelToken = CreateCurrentCancelationToken();
            // Starts empty, so a cancelled fetch leaves it empty and control takes the tank-type
            // fallback branch.
            List<RENTEVIAFuelChangeOver> ListOfRENTEVIAFuelChangeOver = new List<RENTEVIAFuelChangeOver>();

            AddIsBusy();
            try
            {
                ListOfRENTEVIAFuelChangeOver = await VMService.DataService.VesselServiceCoreAPI.GetRENTEVIAFuelChangeOverDetail(new GetRENTEVIAFuelChangeOverDetailRequest() { RenteviaDetailId = _renteviaDetailID, StageIds = ChangeOverStageIDs }, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Every load replaces both children with new instances. The handlers below are
            // attached to these new instances.
            TankDetail = new RENTEVIATankDetailViewModel(new RENTEVIATankDetail(), NavigationContext, false);
            LatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext, false);

            // Set before filling and not touched by the stored-data branch, so the position child
            // always carries the exit stage key.
            LatLongDetail.StageId = RENTEVIAChangeOverStage.ExitChangeOver.GetKeyValue();

            TankDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;
            LatLongDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;
            // Stored data for these stages takes precedence. Only when none exists are the tank
            // grades taken from the RENTEVIA detail, and then quantities and position stay empty.
            if (ListOfRENTEVIAFuelChangeOver != null && ListOfRENTEVIAFuelChangeOver.Any())
            {
                // Only the first returned record is mapped, even when the request named several
                // stages.
                var renteviaFuelChangeOver = ListOfRENTEVIAFuelChangeOver.FirstOrDefault();
                if (renteviaFuelChangeOver != null)
                {
                    TankDetail.TankDetailId = renteviaFuelChangeOver.TankDetailId;
                    TankDetail.StageId = renteviaFuelChangeOver.TankStageId;
                    TankDetail.FromQuantity = renteviaFuelChangeOver.FromQuantity;
                    TankDetail.FromTank = renteviaFuelChangeOver.GrdFromType;
                    TankDetail.ToQuantity = renteviaFuelChangeOver.ToQuantity;
                    TankDetail.ToTank = renteviaFuelChangeOver.GrdToType; 
                    TankDetail.GRDFromCategory = renteviaFuelChangeOver.GrdFromCategory;
                    TankDetail.GRDToCategory = renteviaFuelChangeOver.GrdToCategory;
                    TankDetail.FromGrdSpec = renteviaFuelChangeOver.GrdFromSpecification;
                    TankDetail.ToGrdSpec = renteviaFuelChangeOver.GrdToSpecification;

                    LatLongDetail.LatitudeLongitudeId = renteviaFuelChangeOver.LatitudeLongitudeId;
                    LatLongDetail.EquipmentTypeId = renteviaFuelChangeOver.EquipmentTypeId;
                    // The equipment detail id is taken from the record's RENTEVIADetailId field.
                    LatLongDetail.EquipmentDetailId = renteviaFuelChangeOver.RENTEVIADetailId;
                    LatLongDetail.StartDate = renteviaFuelChangeOver.StartDate;
                    LatLongDetail.EndDate = renteviaFuelChangeOver.EndDate;
                    LatLongDetail.LatitudeDegree = renteviaFuelChangeOver.LatitudeDegree;
                    LatLongDetail.LatitudeMinute = renteviaFuelChangeOver.LatitudeMinute;
                    LatLongDetail.LatitudeIndicator = renteviaFuelChangeOver.LatitudeIndicator;
                    LatLongDetail.LongitudeDegree = renteviaFuelChangeOver.LongitudeDegree;
                    LatLongDetail.LongitudeMinute = renteviaFuelChangeOver.LongitudeMinute;
                    LatLongDetail.LongitudeIndicator = renteviaFuelChangeOver.LogitudeIndicator;
                    if (LatLongDetail.StartDate.HasValue && LatLongDetail.StartDate.HasValue)
                    {
                        // Splits the stored value for separate date and time inputs. A stored
                        // start of 14:30 on some day gives StartDateOnly of that day at 00:00 and
                        // StartTime of today at 14:30.
                        LatLongDetail.StartDateOnly = LatLongDetail.StartDate.Value.Date;
                        LatLongDetail.StartTime = DateTime.Today + LatLongDetail.StartDate.Value.TimeOfDay;

                    }
                    if (LatLongDetail.EndDate.HasValue && LatLongDetail.EndDate.HasValue)
                    {
                        // Same split for the end. A stored end of 05:10 gives EndDateOnly of that
                        // day at midnight and EndTime of today at 05:10.
                        LatLongDetail.EndDateOnly = LatLongDetail.EndDate.Value.Date;
                        LatLongDetail.EndTime = DateTime.Today + LatLongDetail.EndDate.Value.TimeOfDay;
                    }
                }
            }
            else
            {
                AddIsBusy();
                try
                {
                    // Only grade types, categories and specifications are filled here. Quantities,
                    // ids and position keep the defaults of the new children.
                    var tankDetail = await VMService.DataService.VesselServiceCoreAPI.GetTankTypeByRENTEVIADetailId(_renteviaDetailID, cancelToken);
                    if (tankDetail != null)
                    {
                        TankDetail.FromTank = tankDetail.GrdIdFromTank;
                        TankDetail.ToTank = tankDetail.GrdIdToTank;
                        TankDetail.GRDFromCategory = tankDetail.GrdFromCategoryID;
                        TankDetail.GRDToCategory = tankDetail.GrdToCategoryID;
                        TankDetail.FromGrdSpec = tankDetail.GrdIdFromSpec;
                        TankDetail.ToGrdSpec = tankDetail.GrdIdToSpec;
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Runs after either branch because it matches on FromGrdSpec and ToGrdSpec, which
            // those branches set.
            await GetTankCapacityList(cancelToken);

            LatLongDetail.DateToValidate = _dateToValidate;
            TankDetail.FromCapacityToValidate = FromCapacityToValidate;
            TankDetail.ToCapacityToValidate = ToCapacityToValidate;

            // Called only after every loaded value and limit has been assigned, so all assignments
            // above precede the marking.
            TankDetail.SetStartMarkDirty();
            LatLongDetail.SetStartMarkDirty();

        }
        /// <summary>
        /// Shares the load's cancellation token. A cancelled or null result leaves both capacities
        /// unchanged.
        /// </summary>
        private async Task GetTankCapacityList(System.Threading.CancellationToken cancelToken)
        {
            List<RenteviaTankCapacityDetail> tempList = null;
            AddIsBusy();
            try
            {
                tempList = await VMService.DataService.VesselServiceCoreAPI.GetRenteviaTankCapacityDetail(_vesselID, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (tempList != null && TankDetail != null)
            {
                // The from-specification feeds the HSFO capacity and the to-specification feeds
                // the LSFO capacity. For example, with FromGrdSpec A and two rows of GrdType A,
                // the first row's Capacity is taken; a null spec or no matching row gives null.
                TankDetail.TankHSFOCapacity = TankDetail.FromGrdSpec == null || !tempList.Any(x => x.GrdType == TankDetail.FromGrdSpec) ? null : tempList.Where(x => x.GrdType == TankDetail.FromGrdSpec).FirstOrDefault().Capacity;
                TankDetail.TankLSFOCapacity = TankDetail.ToGrdSpec == null || !tempList.Any(x => x.GrdType == TankDetail.ToGrdSpec) ? null : tempList.Where(x => x.GrdType == TankDetail.ToGrdSpec).FirstOrDefault().Capacity;
            }
        }
        /// <summary>
        /// Any property change on either child re-queries every command, so Save enablement follows
        /// edits.
        /// </summary>
        private void FuleChangeOverDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        protected override void Refresh(object parameter)
        {
            // The parameter must be an RENTEVIAParameter. Any other type, or null, throws a
            // NullReferenceException here.
            _vesselID = (parameter as RENTEVIAParameter).VesselId;
            _renteviaDetailID = (parameter as RENTEVIAParameter).RENTEVIADetailId;
            ChangeOverStageIDs = (parameter as RENTEVIAParameter).ListOfStageIds;
            _dateToValidate = (parameter as RENTEVIAParameter).DateToValidateOn;
            FromCapacityToValidate = (parameter as RENTEVIAParameter).FromCapacityToValidate;
            ToCapacityToValidate = (parameter as RENTEVIAParameter).ToCapacityToValidate;

            // This busy pair brackets only the synchronous part of Refresh: the load returns its
            // task at its first await, and that task is stored but not awaited. The load adds and
            // removes its own busy marks around each service call.
            AddIsBusy();
            // Releases the previous token before the load creates a new one, so a fresh Refresh
            // starts with its own token.
            ReleaseCurrentCancelationToken();
            Task task = GetTankLatitudeLongitudeDetailsAsync();
            RemoveIsBusy();
        }
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                // Makes the command call CanSave again, so the enabled state reflects the current
                // dirty flag.
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// All three validations run even when an earlier one fails, so each part produces its own
        /// errors. For example, base false, tank true and position true return false.
        /// </summary>
        public override bool Validate()
        {
            var baseViewModelValidated = false;
            bool tankDetailValidated = false;
            bool latLongDetailValidated = false;
            if (base.Validate())
            {
                baseViewModelValidated = true;
            }
            if (TankDetail.Validate())
            {
                tankDetailValidated = true;
            }
            if (LatLongDetail.Validate())
            {
                latLongDetailValidated = true;
            }
            if (baseViewModelValidated && tankDetailValidated && latLongDetailValidated)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both children are cleaned up and nulled, the lists are emptied and dropped, and the
        /// command cache is cleared.
        /// </summary>
        public override void Cleanup()
        {
            if (LatLongDetail != null)
            {
                LatLongDetail.Cleanup();
                LatLongDetail = null;
            }
            if (LongitudeDirectionList != null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }
            if (LatitudeDirectionList != null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }
            if (ChangeOverStageIDs != null)
            {
                ChangeOverStageIDs.Clear();
                ChangeOverStageIDs = null;
            }
            if (TankDetail != null)
            {
                TankDetail.Cleanup();
                TankDetail = null;
            }
            _saveCommand = null;
        }
    }
}
