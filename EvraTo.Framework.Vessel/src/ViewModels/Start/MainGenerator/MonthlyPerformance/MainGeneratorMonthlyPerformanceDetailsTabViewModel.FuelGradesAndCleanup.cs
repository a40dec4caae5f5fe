namespace EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
    using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// View model for main generator monthly performance details
    /// </summary>
    public partial class MainGeneratorMonthlyPerformanceDetailsTabViewModel : TabItemViewModel
    {
        #region Sob

        /// <summary>
        /// To get Applicable fuel details
        /// </summary>
        /// <param name="token">To be used for the cancellation of current task</param>  
        /// <returns>Nothing</returns>
        private async Task GetVesselApplicableFuelDetailsAsync(CancellationToken token)
        {
            List<VesselApplicableFuelDetailsResponse> result = null;
            // The busy indicator is counted, so each AddIsBusy is matched by a RemoveIsBusy in
            // finally. This keeps the count correct even when the call throws.
            AddIsBusy();

            var request = new VesselApplicableFuelDetailsRequest();
            request.VesselId = _vesselId;

            try
            {
                result = await VMService.DataService.SSMarineVoyageReportingAPI.GetVesselApplicableFuelDetails(request, token);
            }
            catch (OperationCanceledException)
            {
                // do nothig.
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or failed fetch leaves result null. FuelTypes is then set to an empty
            // list rather than null, so bindings always get a list.
            if (result != null)
            {
                // The result is copied into a new list so FuelTypes does not share the service's
                // list instance.
                FuelTypes = new List<VesselApplicableFuelDetailsResponse>(result);
            }
            else
            {
                FuelTypes = new List<VesselApplicableFuelDetailsResponse>();
            }
        }

        /// <summary>
        /// To get applicable grade types
        /// </summary>
        private void OnFuelTypeChanged()
        {
            if (SelectedFuelType != null)
            {
                _ = GetOilGradeTypesAsync(SelectedFuelType.PlkId, OnOilGradeSupplyTypesFetch);             
            }
        }

        /// <summary>
        /// Initiate the call to laod grade grade types
        /// </summary>
        /// <param name="robTypeId">Type Id</param>
        /// <param name="onCompleted">Call back for once fetched</param>
        /// <returns> Nothing</returns>
        private async Task GetOilGradeTypesAsync(string robTypeId, Action<string> onCompleted)
        {
            // A fuel type whose grades are already cached is served from the cache with no server
            // call. When the cache is null, neither branch runs and the callback is never invoked.
            if (_fuelGradeSupplyByFuelType != null && _fuelGradeSupplyByFuelType.ContainsKey(robTypeId) && onCompleted != null)
            {
                onCompleted(robTypeId);
            }
            else if (_fuelGradeSupplyByFuelType != null && !_fuelGradeSupplyByFuelType.ContainsKey(robTypeId))
            {
                // Any earlier grade fetch still running is cancelled before this one starts, so
                // switching fuel types quickly leaves only the latest request alive.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                await SetOilGradeTypesAsync(robTypeId, token);
                // This runs even when the fetch was cancelled or returned nothing.
                // OnOilGradeSupplyTypesFetch then finds no cache entry and leaves GradeTypes as it
                // was.
                onCompleted(robTypeId);
            }
        }

        /// <summary>
        /// Set list as per HFO LFO MGO
        /// </summary>
        /// <param name="robTypeId">Type Id</param>
        /// <param name="token">To be used for the cancellation of current task</param> 
        /// <returns> Nothing</returns>
        private async Task SetOilGradeTypesAsync(string robTypeId, CancellationToken token)
        {
            // The key is checked again because the cache may have been filled between the caller's
            // check and this call.
            if (this._fuelGradeSupplyByFuelType != null && !this._fuelGradeSupplyByFuelType.Keys.Contains(robTypeId))
            {
                AddIsBusy();

                List<Lookup> response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetOilGradeTypes(robTypeId, token);
                }
                catch (OperationCanceledException)
                {
                    // Do nothing already being handled
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    // The cache is checked again after the await, because Cleanup may have set it
                    // to null while the request was in flight.
                    if (_fuelGradeSupplyByFuelType != null)
                    {
                        // Only a non-null response is cached. A cancelled or failed fetch leaves
                        // no entry, so the next selection of this fuel type tries the server
                        // again.
                        _fuelGradeSupplyByFuelType[robTypeId] = response;
                    }
                }
            }
        }

        /// <summary>
        /// Method to be invoked on FuelDetails fetch complete from server
        /// </summary>
        /// <param name="robTypeId">Type Id</param>      
        private void OnOilGradeSupplyTypesFetch(string robTypeId)
        {
            // A fetch that finishes after another fuel type was picked is ignored, so it does not
            // replace the grades of the current selection.
            if (_fuelGradeSupplyByFuelType != null && _fuelGradeSupplyByFuelType.ContainsKey(robTypeId)
                && SelectedFuelType != null && SelectedFuelType.PlkId == robTypeId)
            {
                GradeTypes = _fuelGradeSupplyByFuelType[robTypeId];

                // When a fuel type has exactly one grade, that grade is picked automatically so
                // the user does not have to choose it.
                if (GradeTypes != null && GradeTypes.Count() == 1)
                {
                    SelectedGradeType = GradeTypes.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Set grade types
        /// </summary>
        /// <param name="robTypeId">Type Id</param> 
        private void SetGradeTypes(string robTypeId)
        {
            if (_fuelGradeSupplyByFuelType != null && _fuelGradeSupplyByFuelType.ContainsKey(robTypeId))
            {
                GradeTypes = _fuelGradeSupplyByFuelType[robTypeId];
            }
        }

        /// <summary>
        /// To calculate the SFOC for generator
        /// /// </summary>
        private void CalculateSFOC()
        {
            // A load that is null, zero or negative would make the division fail or give a
            // meaningless value, so SFOC is set to zero instead.
            if (CurrentMaxOperatingLoad.HasValue && CurrentMaxOperatingLoad.Value > 0)
            {
                // A missing start or end time counts as midnight (0 hours). A run that ends before
                // it starts, such as 22:00 to 02:00, is taken to cross midnight.
                var start = (StartTime.HasValue ? StartTime.Value.Hour : 0) +
                        ((StartTime.HasValue ? StartTime.Value.Minute : 0) / 60m);

                var end = (EndTime.HasValue ? EndTime.Value.Hour : 0) +
                        ((EndTime.HasValue ? EndTime.Value.Minute : 0) / 60m);

                if (end < start)
                {
                    end += 24;
                }

                // SFOC is fuel times hours times one million over the max operating load. With
                // fuel 2, start 08:00 and end 20:30 (12.5 hours) and load 500, that gives 2 * 12.5
                // * 1,000,000 / 500 = 50,000. Only the hour and minute of each time are used, so
                // the date part is dropped.
                var sfocValue = (FuelConsumption.GetValueOrDefault() * (end - start) * (1000 * 1000)) / CurrentMaxOperatingLoad;
                SFOC = Math.Round(Convert.ToDecimal(sfocValue), 4);
            }
            else
            {
                SFOC = 0;
            }
        }

        /// <summary>
        /// To validate cylinder, TC, and Air Cooler data before save 
        /// </summary>
        /// <param name="throwAlert">Throw alert if the collection data is invalid</param>
        /// <returns>Return true or false based on collection</returns>
        private bool IsCollectionValid(bool throwAlert = false)
        {
            var isCylinderMaxPressureValid = true;
            var isTCListValid = true;
            var isAirCoolerListValid = true;

            if (CylinderList != null && CylinderList.Any())
            {
                // A value that is null, zero or negative all count as blank. This means a genuine
                // zero reading also fails validation.
                isCylinderMaxPressureValid = !CylinderList.Any(x => x.MaxPressure.GetValueOrDefault() <= 0);

                if (!isCylinderMaxPressureValid && throwAlert)
                {
                    // Both checks run independently, so with throwAlert set, the user can see two
                    // alerts in a row.
                    VMService.DialogService.AlertOnUI(MessageType.CriticalError, string.Format("{0} cannot be blank.", "Max Pressure in Cylinders"));
                }
            }

            if (AirCoolerList != null && AirCoolerList.Any())
            {
                isAirCoolerListValid = !AirCoolerList.Any(x => x.ScavAirTempOutlet.GetValueOrDefault() <= 0);

                if (!isAirCoolerListValid && throwAlert)
                {
                    VMService.DialogService.AlertOnUI(MessageType.CriticalError, string.Format("{0} cannot be blank.", "Scav Air Temp Outlet in Air Coolers"));
                }
            }

            // isTCListValid is never set to false here, so turbocharger rows never affect the
            // result.
            return isCylinderMaxPressureValid && isTCListValid && isAirCoolerListValid;
        }

        /// <summary>
        /// To validate Cylinder, TC and Air Cooler data without Alert 
        /// </summary>      
        /// <returns>Return true or false based on data</returns>
        private bool ValidateCollectionWithoutAlert()
        {
            var isCylinderMaxPressureValid = true;
            if (CylinderList != null && CylinderList.Any())
            {
                isCylinderMaxPressureValid = !CylinderList.Any(x => x.MaxPressure.GetValueOrDefault() <= 0);
            }

            if (AirCoolerList != null && AirCoolerList.Any())
            {
                // This gives the same result as IsCollectionValid(false), but it reuses a single
                // flag for both lists.
                isCylinderMaxPressureValid = !AirCoolerList.Any(x => x.ScavAirTempOutlet.GetValueOrDefault() <= 0) && isCylinderMaxPressureValid;
            }

            return isCylinderMaxPressureValid;
        }       

        /// <summary>
        /// Rounds off the value to two places
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>rounded off value</returns>
        private decimal? DecimalRoundUp(decimal? value)
        {
            return value.HasValue ? Math.Round(value.Value, 2) : value;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// To refresh the control model
        /// /// </summary>
        /// <param name="parameter">Param of type object</param>
        public override void Refresh(object parameter)
        {
            // The flag is set before the shared object and dropdowns are loaded so that handlers
            // triggered while loading can see this is the first fill.
            _isFirstTimeSet = true;
            if (parameter is VesselPerformanceViewModel hr)
            {
                SharedObject = hr;
                // Dropdowns load without being awaited, so Refresh returns before fuel data
                // arrives.
                _ = GetDropdDown();
            }

            if (GeneratorCounterDetail == null)
            {
                // The side details view model is created only once and then kept across later
                // refreshes.
                GeneratorCounterDetail = new MainGeneratorMonthlyPerformanceSideDetailsViewModel(NavigationContext, false);
            }
        }

        /// <summary>
        /// Overridding the IsValid to invalidate when collection is invalid
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Reading IsValid always calls IsCollectionValid with alerts turned on, so every
                // read can pop up a dialog. The collection check runs first, which means its
                // alerts appear even when base validation also fails.
                return IsCollectionValid(true) && base.IsValid; 
            }
        }

        /// <summary>
        /// Overridding the validate to invalidate when collection is invalid
        /// </summary>
        public override bool Validate()
        {
            // IsCollectionValid is evaluated before base.Validate() so that both run. If they were
            // joined with && in the other order, the collection check could be skipped.
            var isCollectionValid = IsCollectionValid();
            return base.Validate() && isCollectionValid;
        }

        /// <summary>
        /// To release the resources from memory
        /// </summary>
        public override void Cleanup()
        {
            if (_previousSelectedGeneratorDetails != null)
            {
                _previousSelectedGeneratorDetails = null;
            }

            if (SharedObject != null)
            {
                // Child view models are cleaned up before the references are dropped so that their
                // own resources get released too.
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (ValuesChanged != null)
            {
                ValuesChanged = null;
            }

            if (GeneratorCounterDetail != null)
            {
                GeneratorCounterDetail.Cleanup();
                GeneratorCounterDetail = null;
            }
            if (AirCoolerList != null)
            {
                // Each list's items are cleaned up before the list is cleared, since clearing only
                // removes the references.
                AirCoolerList.CleanupItems();
                AirCoolerList.Clear();
                AirCoolerList = null;
            }

            if (TurboChargerList != null)
            {
                TurboChargerList.CleanupItems();
                TurboChargerList.Clear();
                TurboChargerList = null;
            }

            if (CylinderList != null)
            {
                CylinderList.CleanupItems();
                CylinderList.Clear();
                CylinderList = null;
            }

            if (GeneratorList != null)
            {
                GeneratorList.CleanupItems();
                GeneratorList.Clear();
                GeneratorList = null;
            }

            if (GeneratorDetailsList != null)
            {
                GeneratorDetailsList.Clear();
                GeneratorDetailsList = null;
            }

            if (SelectedGenerator != null)
            {
                SelectedGenerator = null;
            }

            if (_fuelGradeSupplyByFuelType != null)
            {
                _fuelGradeSupplyByFuelType = null;
            }

            if (_fuelTypes != null)
            {
                _fuelTypes = null;
            }

            if (_selectedFuelType != null)
            {
                _selectedFuelType = null;
            }

            if (_selectedGradeType != null)
            {
                _selectedGradeType = null;
            }

            if (_gradeTypes != null)
            {
                _gradeTypes = null;
            }

            // The base cleanup runs last, after every field this class owns has been released.
            base.Cleanup();
        }
        #endregion
    }
}
