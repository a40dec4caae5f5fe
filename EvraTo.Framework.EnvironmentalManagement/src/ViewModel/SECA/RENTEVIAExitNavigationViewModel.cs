/*
 * Edits the exit position of one RENTEVIA detail: a date, a time and a latitude/longitude record
 * held in ExitLatLongDetail. Refresh reads the vessel, detail, stage IDs and a reference date from
 * its parameter, then starts an asynchronous load that builds a fresh detail from the record whose
 * stage is the exit-start stage. The _initialLoad flag is set in Refresh and cleared only at the
 * end of the load, so the date and time setters do not mark anything dirty while data is being
 * filled in. Saving needs a dirty navigation context and passing validation; it joins the date and
 * time into one EndDate, sends one record to the service, broadcasts the result, clears dirty
 * flags and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.VesselDetails;
using System.ComponentModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    public class RENTEVIAExitNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Choices for the latitude indicator picker, filled with "N" and "S" in the constructor
        /// and emptied in Cleanup.
        /// </summary>
        private List<string> _latitudeDirectionList;
        private List<string> _longitudeDirectionList;
        /// <summary>
        /// Null until the first load builds it (or design mode fills it); every load replaces it
        /// with a new instance.
        /// </summary>
        private RENTEVIALatitudeLongitudeDetailViewModel _exitLatLongDetail;
        /// <summary>
        /// Only the date part of this value and only the time of day of EndTimeOnly are used;
        /// SaveDetails joins the two into one EndDate.
        /// </summary>
        private DateTime? _endDateOnly;
        private DateTime? _endTimeOnly;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Reference moment from the previous stage, read from the Refresh parameter; both
        /// validation rules compare against it and are skipped when it has no value.
        /// </summary>
        public DateTime? _dateToValidate { get; set; }
        public string _vesselID { get; set; }
        public string _renteviaDetailID { get; set; }
        /// <summary>
        /// Sent to the service as the StageIds filter when the change-over records are loaded.
        /// </summary>
        public List<string> ChangeOverStageIDs { get; set; }
        public List<string> LatitudeDirectionList
        {
            get => _latitudeDirectionList;
            set => Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
        }


        public List<string> LongitudeDirectionList
        {
            get => _longitudeDirectionList;
            set => Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value);
        }

        public RENTEVIALatitudeLongitudeDetailViewModel ExitLatLongDetail
        {
            get => _exitLatLongDetail;
            set => Set(() => ExitLatLongDetail, ref _exitLatLongDetail, value);
        }

        public DateTime? EndDateOnly
        {
            get => _endDateOnly;
            set
            {
                // Set returns true only when the value really changes, so assigning the same date
                // does nothing; during the initial load a change is stored but marks nothing
                // dirty.
                if (Set(() => EndDateOnly, ref _endDateOnly, value) && !_initialLoad)
                {
                    // The detail is marked dirty once; an already dirty detail is left alone.
                    if (ExitLatLongDetail != null && !ExitLatLongDetail.IsDirty)
                    {
                        ExitLatLongDetail.AddIsDirty();
                    }
                    // Makes the save command query CanSave again.
                    RaiseCommandChanges();
                }
            }
        }
        public DateTime? EndTimeOnly
        {
            get => _endTimeOnly;
            set
            {
                if (Set(() => EndTimeOnly, ref _endTimeOnly, value) && !_initialLoad)
                {
                    if (ExitLatLongDetail != null && !ExitLatLongDetail.IsDirty)
                    {
                        ExitLatLongDetail.AddIsDirty();
                    }
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Created on first access; Cleanup sets the field to null, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(SaveDetails, CanSave));
        #endregion
        #region Constructor
        public RENTEVIAExitNavigationViewModel( )
            : base("RENTEVIA Exit", "RENTEVIA Exit", new ResourceIcon("SECAGeometry"))
        {
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W"};
            #region Dummydata
            if (IsInDesignMode)
            {
                FillDummyData();
            }
            #endregion
        }
        #endregion

        #region Methods
         /// <summary>
         /// Starts true, so the setters called from FillDummyData in the constructor do not mark
         /// the detail dirty either.
         /// </summary>
         bool _initialLoad = true;
        /// <summary>
        /// The parameter is cast to RENTEVIAParameter on each read; the four values stored here are
        /// what the load and the save use afterwards.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _initialLoad = true; ////Setting initial load as true addresses the issue of getting marked from child.
            _vesselID = ((RENTEVIAParameter)parameter).VesselId;
            _renteviaDetailID = (((RENTEVIAParameter)parameter).RENTEVIADetailId);
            ChangeOverStageIDs = (((RENTEVIAParameter)parameter).ListOfStageIds);
            _dateToValidate = (((RENTEVIAParameter)parameter).DateToValidateOn);
            // The token from any earlier call is released before a new one is created for this
            // load.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // The load is started and not awaited, so Refresh returns before data arrives and
            // _initialLoad stays true until GetTankLatitudeLongitudeDetailsAsync reaches its end.
            Task t = Task.WhenAll(
                GetTankLatitudeLongitudeDetailsAsync(cancelToken)
                );

        }

        /// <summary>
        /// Registers the two date/time validation rules.
        /// </summary>
        protected override void Initialise()
        {
            AddValidations();
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                // Lets a bound save control re-evaluate CanSave before the base raises its own
                // command changes.
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Both checks run regardless of each other, and the result is true only when the base
        /// validation and the detail validation both pass; a null detail alone makes it false.
        /// </summary>
        public override bool Validate()
        {
            bool isValidNavigation = false;
            bool isValidDetail = false;
            if (base.Validate())
            {
                isValidNavigation = true;
            }
            // Fails if the detail has not been created yet, as happens before the first load
            // completes.
            if (ExitLatLongDetail != null && ExitLatLongDetail.Validate())
            {
                isValidDetail = true;
            }

            if (isValidNavigation && isValidDetail)
            {
                return true;
            }

            return false;
        }
        private void FillDummyData()
        {
            // Design-time sample values only; it runs when IsInDesignMode is true.
            ExitLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext);
            //First Row dummy Values
            ExitLatLongDetail.LatitudeLongitudeId = null;
            ExitLatLongDetail.StageId = "GLAS00000009";
            ExitLatLongDetail.EquipmentTypeId = null;
            ExitLatLongDetail.EquipmentDetailId = null;
            ExitLatLongDetail.StartDate = null;
            ExitLatLongDetail.EndDate = new DateTime(2018, 5, 28, 5, 10, 0);
            ExitLatLongDetail.LatitudeDegree = 15.00M;
            ExitLatLongDetail.LatitudeMinute = 16.00M;
            ExitLatLongDetail.LatitudeIndicator = "S";
            ExitLatLongDetail.LongitudeDegree = 17.00M;
            ExitLatLongDetail.LongitudeMinute = 18.00M;
            ExitLatLongDetail.LongitudeIndicator = "W";
            // Set while _initialLoad is still true, so these assignments mark nothing dirty.
            EndDateOnly = DateTime.Now;
            EndTimeOnly = DateTime.Now;

        }
        
        public void AddValidations()
        {
            #region Date Time Validations
            // Blank date fails; a date on an earlier calendar day than the reference fails; the
            // same day passes this rule. Example: reference on day D at 14:00, end date D-1 fails,
            // D passes.
            AddPropertyValidation(() => EndDateOnly, () =>
            {
                return (!EndDateOnly.HasValue) ? "End Date cannot be blank."
                    : (_dateToValidate.HasValue && _dateToValidate.Value.Date > EndDateOnly.Value.Date) ? "Date cannot be less than previous stage date fields."
                    : null;
            });

            // Applies only when the end date falls on the reference's calendar day; then the time
            // must be strictly later. With the reference at 14:00 on day D, 14:00 on D fails,
            // 14:01 passes, and any time on D+1 passes. Only TimeOfDay is compared, so the date
            // part of EndTimeOnly is ignored.
            AddPropertyValidation(() => EndTimeOnly, () =>
            {
                return (!EndTimeOnly.HasValue) ? "End Time cannot be blank."
                                    : (
                                       _dateToValidate.HasValue && 
                                       EndDateOnly.HasValue && EndDateOnly.Value.Date == _dateToValidate.Value.Date && 
                                       EndTimeOnly.Value.TimeOfDay <= _dateToValidate.Value.TimeOfDay
                                       ) ? "Time cannot be less than or equal to previous stage time fields."
                                    : null;
            });
            #endregion
        }

        private async void SaveDetails()
        {
            
            // Nothing is built or sent unless both the navigation and detail validations pass.
            if (Validate())
            {
                base.AddIsBusy();
                base.ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken cancelToken = base.CreateCurrentCancelationToken();
                // The exit save always goes out with IsExitChangeOverStageDataExists and
                // IsFromChangeOver set to false.
                RENTEVIAChangeOverDetail renteviaChangeOverDetail = new RENTEVIAChangeOverDetail();
                renteviaChangeOverDetail.RENTEVIADetailID = _renteviaDetailID;
                renteviaChangeOverDetail.IsExitChangeOverStageDataExists = false;
                renteviaChangeOverDetail.VesselId = _vesselID;

                // Holds at most one entry, the exit position, and stays empty when there is no
                // detail.
                List<RENTEVIALatitudeLongitudeDetail> lstRENTEVIALatitudeLongitudeDetail = new List<RENTEVIALatitudeLongitudeDetail>();
                //Exit Geographical Detail
                if (ExitLatLongDetail != null)
                {
                    // StageId is always the exit-start key, not the detail's stored StageId.
                    // EndDate takes the day from EndDateOnly and the hour and minute from
                    // EndTimeOnly with seconds at 0: a time of 05:10:42 becomes 05:10:00 on the
                    // chosen day.
                    lstRENTEVIALatitudeLongitudeDetail.Add(new RENTEVIALatitudeLongitudeDetail()
                    {
                        LatitudeLongitudeId = ExitLatLongDetail.LatitudeLongitudeId,
                        StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RenteviaExitStart),
                        EquipmentTypeId = ExitLatLongDetail.EquipmentTypeId,
                        EquipmentDetailId = ExitLatLongDetail.EquipmentDetailId,
                        StartDate = null,
                        EndDate =
                        new DateTime(EndDateOnly.Value.Year, EndDateOnly.Value.Month, EndDateOnly.Value.Day, EndTimeOnly.Value.Hour, EndTimeOnly.Value.Minute, 00),
                        LatitudeDegree = ExitLatLongDetail.LatitudeDegree,
                        LatitudeMinute = ExitLatLongDetail.LatitudeMinute,
                        LatitudeIndicator = ExitLatLongDetail.LatitudeIndicator,
                        LongitudeDegree = ExitLatLongDetail.LongitudeDegree,
                        LongitudeMinute = ExitLatLongDetail.LongitudeMinute,
                        LongitudeIndicator = ExitLatLongDetail.LongitudeIndicator

                    });
                }

                renteviaChangeOverDetail.ListOfRENTEVIALatitudeLongitudeDetail = lstRENTEVIALatitudeLongitudeDetail;
                renteviaChangeOverDetail.IsFromChangeOver = false;
                renteviaChangeOverDetail.VesselId = _vesselID;

                // Stays null when the call is cancelled, which leads into the failure branch
                // below.
                UpdateResponse<string> response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveStageWiseChangeOverDetail(renteviaChangeOverDetail, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // In finally, so the busy count is lowered whether the call returns or is
                    // cancelled.
                    base.RemoveIsBusy();
                }

                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "RENTEVIA exit saved successfully.");
                    // Other screens listen on the "RENTEVIAUpdated" token and receive the service
                    // result.
                    Messenger.Default.Send<string>(response.Result, "RENTEVIAUpdated");
                }
                else
                {
                    // Returning here skips clearing dirty flags and closing, so the screen stays
                    // open with its values.
                    VMService.DialogService.AlertOnUI(MessageType.Fail, "Failed to save.");
                    return;
                }
                // Dirty flags are cleared and the screen is closed only after a successful save,
                // so after a failure the entered values are kept.
                ClearAllIsDirty();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Clears the detail, the navigation context and this view model; called after a successful
        /// save and at the start of Cleanup.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (ExitLatLongDetail != null)
            {
                ExitLatLongDetail.ClearIsDirty();
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            ClearIsDirty();
        }

        /// <summary>
        /// Depends only on the navigation context being dirty; validation is checked later, inside
        /// SaveDetails.
        /// </summary>
        public bool CanSave()
        {
            return ((NavigationContext != null) && NavigationContext.IsDirty);
        }

        /// <summary>
        /// Fetches the records for the detail and the stage IDs, rebuilds ExitLatLongDetail from
        /// the exit-start record, and then clears _initialLoad.
        /// </summary>
        private async Task GetTankLatitudeLongitudeDetailsAsync(CancellationToken cancelToken)
        {
            List<RENTEVIAFuelChangeOver> ListOfRENTEVIAFuelChangeOver = new List<RENTEVIAFuelChangeOver>();
            
            base.AddIsBusy();
            try
            {
                ListOfRENTEVIAFuelChangeOver = await VMService.DataService.VesselServiceCoreAPI.GetRENTEVIAFuelChangeOverDetail(new GetRENTEVIAFuelChangeOverDetailRequest()
                {
                    RenteviaDetailId = _renteviaDetailID,
                    StageIds = ChangeOverStageIDs
                }, cancelToken);

                // A new detail on every load, so values from an earlier load do not carry over;
                // the date and time are reset to null while _initialLoad is still true.
                ExitLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext, false);
                EndDateOnly = null;
                EndTimeOnly = null;
                //Filling the data.
                if (ListOfRENTEVIAFuelChangeOver != null && ListOfRENTEVIAFuelChangeOver.Any())
                {
                    RENTEVIAFuelChangeOver anotherChangeOver = ListOfRENTEVIAFuelChangeOver.FirstOrDefault();
                    RENTEVIAFuelChangeOver renteviaFuelChangeOver = ListOfRENTEVIAFuelChangeOver.Where(x => x.LatLongStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.MainEngineStoppedEntry)).FirstOrDefault();
                    // The exit record is the first one whose LatLongStageId matches the exit-start
                    // key; with no match the new detail stays empty and both date and time stay
                    // null.
                    RENTEVIAFuelChangeOver renteviaExitLatLong = ListOfRENTEVIAFuelChangeOver.Where(x => x.LatLongStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RenteviaExitStart)).FirstOrDefault();

                    if (renteviaExitLatLong != null)
                    {
                        ExitLatLongDetail.LatitudeLongitudeId = renteviaExitLatLong.LatitudeLongitudeId;
                        ExitLatLongDetail.StageId = renteviaExitLatLong.LatLongStageId;
                        ExitLatLongDetail.EquipmentTypeId = renteviaExitLatLong.EquipmentTypeId;
                        ExitLatLongDetail.EquipmentDetailId = renteviaExitLatLong.EquipmentDetailId;
                        ExitLatLongDetail.StartDate = renteviaExitLatLong.StartDate;
                        ExitLatLongDetail.EndDate = renteviaExitLatLong.EndDate;
                        ExitLatLongDetail.LatitudeDegree = renteviaExitLatLong.LatitudeDegree;
                        ExitLatLongDetail.LatitudeMinute = renteviaExitLatLong.LatitudeMinute;
                        ExitLatLongDetail.LatitudeIndicator = renteviaExitLatLong.LatitudeIndicator;
                        ExitLatLongDetail.LongitudeDegree = renteviaExitLatLong.LongitudeDegree;
                        ExitLatLongDetail.LongitudeMinute = renteviaExitLatLong.LongitudeMinute;
                        ExitLatLongDetail.LongitudeIndicator = renteviaExitLatLong.LogitudeIndicator;
                        
                        // Keeps only the calendar day of the stored end date, at midnight.
                        EndDateOnly =  new DateTime(renteviaExitLatLong.EndDate.Year, renteviaExitLatLong.EndDate.Month, renteviaExitLatLong.EndDate.Day,0,0,0);
                        var dt = DateTime.Now;
                        // Built on today's date with the stored hour and minute and seconds at 0;
                        // only its time of day is used later, by validation and by the save.
                        EndTimeOnly = new DateTime(dt.Year, dt.Month, dt.Day, renteviaExitLatLong.EndDate.Hour, renteviaExitLatLong.EndDate.Minute, 0);

                        //Set sate property as clean
                        ExitLatLongDetail.SetStartMarkDirty();
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // Any non-cancellation failure shows an alert; ExitLatLongDetail keeps whatever
                // was assigned before the failure.
                VMService.DialogService.AlertOnUI(MessageType.Fail, "Failed to load.");
            }
            finally
            {
                base.RemoveIsBusy();
            }
            // The handler goes on the instance created by this load, so any property change on it
            // re-evaluates the save command.
            if (ExitLatLongDetail != null)
            {
                ExitLatLongDetail.PropertyChanged += new PropertyChangedEventHandler(FuelChangeOverDetail_PropertyChanged);
            }
            // Runs after success, cancellation or failure alike; from here on, date and time edits
            // mark the detail dirty.
            _initialLoad = false;

        }
        private void FuelChangeOverDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Dirty flags are cleared first, then the detail is cleaned up and dropped, the direction
        /// lists are emptied, and the command is discarded.
        /// </summary>
        public override void Cleanup()
        {
            ClearAllIsDirty();
            if (ExitLatLongDetail != null)
            {
                ExitLatLongDetail.Cleanup();
                ExitLatLongDetail = null;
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
