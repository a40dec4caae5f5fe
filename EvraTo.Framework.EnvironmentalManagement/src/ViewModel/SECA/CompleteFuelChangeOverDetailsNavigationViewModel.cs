/*
 * Drives a screen that completes a fuel change-over for one RENTEVIA detail. Refresh copies ids
 * and validation limits from the navigation parameter and starts an async load. The load fetches
 * the recorded change-over, or else the default fuel grades, and then the tank capacities. From
 * these it builds a tank child view model and a latitude/longitude child view model. Any edit on
 * either child re-evaluates the save command, which is enabled while the navigation context is
 * dirty. Saving validates this model and both children, sends one change-over detail to the vessel
 * service and, on success, notifies listeners, clears dirty state and closes; Cleanup unhooks and
 * releases everything.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    public class CompleteFuelChangeOverDetailsNavigationViewModel : BaseNavigationViewModel
    {

        #region Public Properties

        /// <summary>
        /// Set only by Refresh from the navigation parameter. Handed to TankDetail after loading as
        /// the limit it validates the from quantity against.
        /// </summary>
        public decimal? FromCapacityToValidate { get; set; }
        /// <summary>
        /// Set by Refresh and handed to LatLongDetail.MaxHours at the end of the load, together
        /// with the date to validate.
        /// </summary>
        public decimal? MaxHours { get; set; }
        public decimal? ToCapacityToValidate { get; set; }
        /// <summary>
        /// Copied from the parameter's DateToValidateOn and passed on to
        /// LatLongDetail.DateToValidate once the details are built.
        /// </summary>
        public DateTime? _dateToValidate { get; set; }
        public string _vesselID { get; set; }
        public string _renteviaDetailID { get; set; }
        /// <summary>
        /// Stage ids sent with the fetch request, so the service returns change-over records only
        /// for these stages.
        /// </summary>
        public List<string> ChangeOverStageIDs { get; set; }

        /// <summary>
        /// Stays null until the async load has built it, except in design mode. Validate and
        /// SaveDetails read it without a null check, so they need the load to have finished.
        /// </summary>
        RENTEVIATankDetailViewModel _tankDetail;
        /// <summary>       
        /// Sets and gets TankDetail summary
        /// </summary>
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

        /// <summary>
        /// Built by the async load in the same step as TankDetail and replaced on every Refresh.
        /// Cleanup sets it back to null.
        /// </summary>
        RENTEVIALatitudeLongitudeDetailViewModel _latLongDetail;
        /// <summary>       
        /// Sets and gets LatLongDetail summary
        /// </summary>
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

        /// <summary>
        /// Holds the "N"/"S" choices set in the constructor for the latitude indicator.
        /// </summary>
        List<string> _latitudeDirectionList;
        public List<string> LatitudeDirectionList
        {
            get
            {
                return _latitudeDirectionList;
            }
            set
            {
                Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
            }
        }
        /// <summary>
        /// Holds the "E"/"W" choices set in the constructor for the longitude indicator.
        /// </summary>
        List<string> _longitudeDirectionList;
        public List<string> LongitudeDirectionList
        {
            get
            {
                return _longitudeDirectionList;
            }
            set
            {
                Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value);
            }
        }


        #endregion

        #region Commands

        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created on first access and cached. Cleanup drops the cached command, so a later
            // access builds a new one. Its CanExecute only checks dirtiness; the full validation
            // runs inside SaveDetails.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveDetails, CanSave)); }

        }

        #endregion

        #region constructor

        /// <summary>
        /// Both direction lists are filled before the design-mode check, so they exist at runtime
        /// as well as in the designer.
        /// </summary>
        public CompleteFuelChangeOverDetailsNavigationViewModel() : base("Complete Change Over", "RENTEVIA", new ResourceIcon("SECAGeometry"))
        {
            LatitudeDirectionList = new List<string> { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };

            if (IsInDesignMode)
            {
                //Fill Dummy Data when using blend or disgner
                FillDummyData();
            }
        }

        protected override void Refresh(object parameter)
        {
            // The parameter must be an RENTEVIAParameter; any other type throws here. Every limit and
            // id used by loading and validation is taken from it.
            RENTEVIAParameter _param = (RENTEVIAParameter)parameter;
            // All of these must be set before the load starts, because the request, the capacity
            // lookup and the validation limits read them.
            _vesselID = _param.VesselId;
            _renteviaDetailID = _param.RENTEVIADetailId;
            ChangeOverStageIDs = _param.ListOfStageIds;
            _dateToValidate = _param.DateToValidateOn;
            FromCapacityToValidate = _param.FromCapacityToValidate;
            ToCapacityToValidate = _param.ToCapacityToValidate;
            MaxHours = _param.maxHours;

            AddIsBusy();
            // Drops the previous token before the load's synchronous start creates a new one, so
            // an earlier load still running no longer shares the current token.
            ReleaseCurrentCancelationToken();
            // The load is started but not awaited, so Refresh returns while it is still running.
            // The busy pair around this call therefore covers only the synchronous start; the load
            // adds and removes its own busy state around each service call.
            Task task = GetTankLatitudeLongitudeDetailsAsync();
            RemoveIsBusy();
        }

        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates the command if it does not exist yet. Its CanExecute is
            // then re-queried, so the button follows the navigation context's dirty state.
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Results are kept in separate flags, so all three Validate calls run even when an earlier
        /// one fails. Both TankDetail and LatLongDetail must already be loaded.
        /// </summary>
        public override bool Validate()
        {
            bool BaseOk = false;
            bool TankDetailOk = false;
            bool LatLongDetailOk = false;

            if (base.Validate()) BaseOk = true;
            if (TankDetail.Validate()) TankDetailOk = true;
            if (LatLongDetail.Validate()) LatLongDetailOk = true;

            if (BaseOk && TankDetailOk && LatLongDetailOk)
                return true;
            else
                return false;
        }

        #endregion

        #region private actions

        /// <summary>
        /// Called only from the constructor in design mode. It builds fixed sample values without
        /// any service calls.
        /// </summary>
        private void FillDummyData()
        {
            //dummy data for blend or designer
            TankDetail = new RENTEVIATankDetailViewModel(new RENTEVIATankDetail(), NavigationContext);
            TankDetail.TankDetailId = "VGRP00000004";
            TankDetail.StageId = "GLAS00000006";
            TankDetail.FromQuantity = 10.05M;
            TankDetail.FromTank = "HSFO";
            TankDetail.ToQuantity = 0.5M;
            TankDetail.ToTank = "LSFO";

            LatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext);
            LatLongDetail.LatitudeLongitudeId = "VGRP00000008";
            LatLongDetail.StageId = "GLAS00000006";
            LatLongDetail.EquipmentTypeId = "GLAS00000003";
            LatLongDetail.EquipmentDetailId = "VGRP00000004";
            LatLongDetail.StartDate = null;
            LatLongDetail.EndDate = new DateTime(2018, 5, 28, 5, 10, 0);
            LatLongDetail.LatitudeDegree = 15.00M;
            LatLongDetail.LatitudeMinute = 16.00M;
            LatLongDetail.LatitudeIndicator = "S";
            LatLongDetail.LongitudeDegree = 17.00M;
            LatLongDetail.LongitudeMinute = 18.00M;
            LatLongDetail.LongitudeIndicator = "W";
        }

        /// <summary>
        /// Ordering matters here. The change-over or default grades come first, because the
        /// capacity lookup matches on the grade specs they set. The limits are assigned next, then
        /// the dirty start mark, and only after that are the change handlers attached.
        /// </summary>
        private async Task GetTankLatitudeLongitudeDetailsAsync()
        {
            // Created before the first await, so it picks up the token state left by Refresh's
            // release call.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // Starts as an empty list rather than null. If the fetch is cancelled, the list stays
            // empty and the code below takes the default branch.
            List<RENTEVIAFuelChangeOver> ListOfRENTEVIAFuelChangeOver = new List<RENTEVIAFuelChangeOver>();
            AddIsBusy();
            try
            {
                var _request = new GetRENTEVIAFuelChangeOverDetailRequest();
                _request.RenteviaDetailId = _renteviaDetailID;
                _request.StageIds = ChangeOverStageIDs;

                ListOfRENTEVIAFuelChangeOver = await VMService.DataService.VesselServiceCoreAPI.GetRENTEVIAFuelChangeOverDetail(_request, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //view model disposed, screen closed
            }
            finally
            {
                RemoveIsBusy();
            }


            // New child view models replace any earlier ones on every load. The vessel id is
            // placed on the tank detail up front.
            TankDetail = new RENTEVIATankDetailViewModel(new RENTEVIATankDetail(), NavigationContext, false) { VesselId = _vesselID };
            LatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext, false);

            // A null or empty result means no change-over is recorded yet for these stages; the
            // screen then starts at the RENTEVIA stage with default fuel grades taken from the RENTEVIA
            // detail.
            if (ListOfRENTEVIAFuelChangeOver != null &&  ListOfRENTEVIAFuelChangeOver.Any())
            {
                // Only the first record is used, even when several stages return data.
                RENTEVIAFuelChangeOver temp = ListOfRENTEVIAFuelChangeOver.FirstOrDefault();
                if (temp != null)
                {
                    // Every field is copied as returned, including the stage ids of the record.
                    // Note the source property spelled LogitudeIndicator below.
                    TankDetail.TankDetailId = temp.TankDetailId;
                    TankDetail.StageId = temp.TankStageId;
                    TankDetail.FromQuantity = temp.FromQuantity;
                    TankDetail.FromTank = temp.GrdFromType;
                    TankDetail.ToQuantity = temp.ToQuantity;
                    TankDetail.ToTank = temp.GrdToType;
                    TankDetail.GRDFromCategory = temp.GrdFromCategory;
                    TankDetail.GRDToCategory = temp.GrdToCategory;
                    TankDetail.FromGrdSpec = temp.GrdFromSpecification;
                    TankDetail.ToGrdSpec = temp.GrdToSpecification;

                    LatLongDetail.LatitudeLongitudeId = temp.LatitudeLongitudeId;
                    LatLongDetail.StageId = temp.LatLongStageId;
                    LatLongDetail.EquipmentTypeId = temp.EquipmentTypeId;
                    // The equipment detail id is filled from the RENTEVIA detail id of the record.
                    LatLongDetail.EquipmentDetailId = temp.RENTEVIADetailId;
                    LatLongDetail.StartDate = temp.StartDate;
                    LatLongDetail.EndDate = temp.EndDate;
                    LatLongDetail.LatitudeDegree = temp.LatitudeDegree;
                    LatLongDetail.LatitudeMinute = temp.LatitudeMinute;
                    LatLongDetail.LatitudeIndicator = temp.LatitudeIndicator;
                    LatLongDetail.LongitudeDegree = temp.LongitudeDegree;
                    LatLongDetail.LongitudeMinute = temp.LongitudeMinute;
                    LatLongDetail.LongitudeIndicator = temp.LogitudeIndicator;
                    if (LatLongDetail.StartDate.HasValue && LatLongDetail.StartDate.HasValue)
                    {
                        // The stored moment is split for the separate date and time editors. A
                        // start at 05:10 on some day gives StartDateOnly as that day at midnight,
                        // and StartTime as today at 05:10.
                        LatLongDetail.StartDateOnly = LatLongDetail.StartDate.Value.Date;
                        LatLongDetail.StartTime = DateTime.Today.Add(LatLongDetail.StartDate.Value.TimeOfDay);
                    }
                    if (LatLongDetail.EndDate.HasValue && LatLongDetail.EndDate.HasValue)
                    {
                        // The end moment is split the same way as the start, into a date part and
                        // today's date plus the time of day.
                        LatLongDetail.EndDateOnly = LatLongDetail.EndDate.Value.Date;
                        LatLongDetail.EndTime = DateTime.Today.Add(LatLongDetail.EndDate.Value.TimeOfDay);
                    }
                }
            }
            else
            {
                // With nothing recorded, both details are put on the RENTEVIA stage, the same stage
                // that SaveDetails always writes.
                TankDetail.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAStage);
                LatLongDetail.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAStage);

                AddIsBusy();
                try
                {
                    // Supplies only the default from/to grades, categories and specs for the
                    // default branch. Quantities and position stay empty, and if the call returns
                    // null or is cancelled the grades stay empty too.
                    RENTEVIADetail renteviaDetail = await VMService.DataService.VesselServiceCoreAPI.GetTankTypeByRENTEVIADetailId(_renteviaDetailID, cancelToken);
                    if (renteviaDetail != null)
                    {
                        TankDetail.FromTank = renteviaDetail.GrdIdFromTank;
                        TankDetail.ToTank = renteviaDetail.GrdIdToTank;
                        TankDetail.GRDFromCategory = renteviaDetail.GrdFromCategoryID;
                        TankDetail.GRDToCategory = renteviaDetail.GrdToCategoryID;
                        TankDetail.FromGrdSpec = renteviaDetail.GrdIdFromSpec;
                        TankDetail.ToGrdSpec = renteviaDetail.GrdIdToSpec;
                    }

                }
                catch (OperationCanceledException)
                {
                    //view model disposed, screen closed
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Runs after either branch has set FromGrdSpec and ToGrdSpec, because the capacities
            // are looked up by those specs.
            await GetTankCapacityList(cancelToken);

            // The limits from Refresh are assigned only now, onto the freshly built children.
            // Children created by an earlier load never receive them.
            LatLongDetail.DateToValidate = _dateToValidate;
            LatLongDetail.MaxHours = MaxHours;
            TankDetail.FromCapacityToValidate = FromCapacityToValidate;
            TankDetail.ToCapacityToValidate = ToCapacityToValidate;
          

            // Called after every loaded value and limit has been assigned, so none of those
            // assignments happen after the mark.
            TankDetail.SetStartMarkDirty();
            LatLongDetail.SetStartMarkDirty();

            // Handlers are attached last, so the property sets made during loading do not trigger
            // RaiseCommandChanges.
            TankDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;
            LatLongDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;



        }

        /// <summary>
        /// Fetches the capacity rows for the current vessel and sets the HSFO and LSFO capacities
        /// on TankDetail. If the call is cancelled, tempList stays null and both capacities are
        /// left as they were.
        /// </summary>
        private async Task GetTankCapacityList(CancellationToken cancelToken)
        {
            List<RenteviaTankCapacityDetail> tempList = null;
            AddIsBusy();
            try
            {
                tempList = await VMService.DataService.VesselServiceCoreAPI.GetRenteviaTankCapacityDetail(_vesselID, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //view model disposed, screen closed
            }
            finally
            {
                RemoveIsBusy();
            }



            if (tempList != null && TankDetail != null)
            {
                // Each capacity comes from the first row whose GrdType equals the matching spec,
                // and is null when the spec is null or has no match. For rows (A, 500) and (B,
                // 300), a FromGrdSpec of B gives 300, while a ToGrdSpec of C gives null.
                TankDetail.TankHSFOCapacity = TankDetail.FromGrdSpec == null || !tempList.Any(x => x.GrdType == TankDetail.FromGrdSpec)
                    ? default(decimal?)
                    : tempList.Where(x => x.GrdType == TankDetail.FromGrdSpec).FirstOrDefault().Capacity;
                TankDetail.TankLSFOCapacity = TankDetail.ToGrdSpec == null || !tempList.Any(x => x.GrdType == TankDetail.ToGrdSpec)
                    ? default(decimal?)
                    : tempList.Where(x => x.GrdType == TankDetail.ToGrdSpec).FirstOrDefault().Capacity;
            }
        }

        /// <summary>
        /// Any property change on either child re-queries whether Save can run.
        /// </summary>
        private void FuleChangeOverDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Save always writes the RENTEVIA stage, with no start date and no equipment detail. Only the
        /// quantities and the end position and time are taken from the screen.
        /// </summary>
        private async void SaveDetails()
        {
            // If validation fails, the method returns without a message, busy state or service
            // call.
            if (Validate())
            {
                AddIsBusy();
                // Replaces the current token, so a load still running from Refresh shares no token
                // with this save.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                RENTEVIAChangeOverDetail renteviaChangeOverDetail = new RENTEVIAChangeOverDetail();
                renteviaChangeOverDetail.RENTEVIADetailID = _renteviaDetailID;
                // These flags are fixed for every save from this screen. Only the ids, quantities
                // and end position come from the child view models.
                renteviaChangeOverDetail.IsExitChangeOverStageDataExists = false;
                renteviaChangeOverDetail.IsAnotherChangeOverRequired = null;
                renteviaChangeOverDetail.AnotherChangeOverRemark = null;
                renteviaChangeOverDetail.RENTEVIATankDetail = new RENTEVIATankDetail
                {
                    TankDetailId = TankDetail.TankDetailId,
                    FromQuantity = TankDetail.FromQuantity,
                    ToQuantity = TankDetail.ToQuantity,
                    StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAStage)
                };

                List<RENTEVIALatitudeLongitudeDetail> lstRENTEVIALatitudeLongitudeDetail = new List<RENTEVIALatitudeLongitudeDetail>();
                lstRENTEVIALatitudeLongitudeDetail.Add(new RENTEVIALatitudeLongitudeDetail
                {
                    StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAStage),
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
                renteviaChangeOverDetail.ListOfRENTEVIALatitudeLongitudeDetail = lstRENTEVIALatitudeLongitudeDetail;
                renteviaChangeOverDetail.IsFromChangeOver = true;
                renteviaChangeOverDetail.VesselId = _vesselID;
                // Stays null if the save is cancelled, which leads to the "Failed to save." alert
                // below.
                UpdateResponse<string> response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveStageWiseChangeOverDetail(renteviaChangeOverDetail, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    //view model disposed, screen closed
                }


                // Success requires a non-null response with OperationSuccess set. Any other
                // outcome shows the error alert.
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Fuel change over completed successfully.");
                    // Other screens listening on the "RENTEVIAUpdated" token receive the result string
                    // from the save.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(response.Result, "RENTEVIAUpdated");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save.");
                }

                // Dirty flags are cleared and the screen closes only when the save succeeded, so
                // after a failure the entered values are kept on this screen.
                if (response != null && response.OperationSuccess)
                {
                    // Clears dirty state on both children, this model and the navigation context
                    // before closing, so closing does not find pending changes here.
                    ClearAllIsDirty();
                    if (NavigationContext != null)
                        NavigationContext.ClearIsDirty();

                    CloseAfterSave();
                }
                // Runs for both outcomes, balancing the AddIsBusy at the start of the save. It is
                // skipped only if an exception other than cancellation escapes.
                RemoveIsBusy();
            }
        }
        #endregion

        #region other public actions
        /// <summary>
        /// Null checks let this run even when the children were never loaded or were already
        /// released.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (TankDetail != null)
                TankDetail.ClearIsDirty();
            if (LatLongDetail != null)
                LatLongDetail.ClearIsDirty();

            ClearIsDirty();
        }
        /// <summary>
        /// Depends only on the navigation context's dirty flag. It returns false when there is no
        /// navigation context, even if the children hold edits.
        /// </summary>
        public bool CanSave()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Handlers are detached before the children are cleaned up and nulled, because the
        /// references are gone afterwards. The lists are cleared and nulled, and the cached command
        /// is dropped, so nothing from this screen is held after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (TankDetail != null)
                TankDetail.PropertyChanged -= FuleChangeOverDetail_PropertyChanged;
            if (LatLongDetail != null)
                LatLongDetail.PropertyChanged -= FuleChangeOverDetail_PropertyChanged;
            if (TankDetail != null)
            {
                TankDetail.Cleanup();
                TankDetail = null;
            }
            if (LatLongDetail != null)
            {
                LatLongDetail.Cleanup();
                LatLongDetail = null;
            }
            if (ChangeOverStageIDs != null)
            {
                ChangeOverStageIDs.Clear();
                ChangeOverStageIDs = null;
            }
            if (LatitudeDirectionList != null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }
            if (LongitudeDirectionList != null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }
            _saveCommand = null;
        }
        #endregion

    }

}
