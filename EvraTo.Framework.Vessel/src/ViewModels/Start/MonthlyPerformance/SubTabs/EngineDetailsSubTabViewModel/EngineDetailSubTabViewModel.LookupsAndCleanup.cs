/*
 * Loads and caches the lookup lists for the engine detail tab and keeps the dependent drop-downs
 * in step. InitialiseAsync first loads the fuel types, cylinder oil brands and tier standards in
 * parallel. It then either restores the saved selections for an existing report or sets up a new
 * one. When a fuel type or oil brand is selected, its grade list is taken from a per-key
 * dictionary cache, or fetched and stored there, and then handed to a callback that fills the
 * grade list. Engine readings are written back into the shared performance entity through
 * SetParameterSave. Cleanup unregisters the messenger handlers and releases child view models,
 * lists and caches.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel 
{ 
    public partial class EngineDetailSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {

        #region Private Methods
        /// <summary>
        /// A reading is matched on both the parameter id and this engine's VesselParticularId, so
        /// each engine keeps its own value for the same parameter.
        /// </summary>
        private void SetParameterSave(decimal? performanceEngineParameter, string performanceEngineEnum)
        {
            if (MonthlyPerformance.Entity.VesPerformanceEngineReadings != null &&
                MonthlyPerformance.Entity.VesPerformanceEngineReadings
                .Any(x => x.EngineParameterId == performanceEngineEnum && x.PtrId == EngineDetail.Entity.VesselParticularId))
            {
                var parameterItem = MonthlyPerformance.Entity.VesPerformanceEngineReadings
                        .FirstOrDefault(x => x.EngineParameterId == performanceEngineEnum && x.PtrId == EngineDetail.Entity.VesselParticularId);
                if (parameterItem != null)
                {
                    // An existing reading is always overwritten, even with null or zero, so
                    // clearing a field clears the stored value.
                    parameterItem.ReadingValue = performanceEngineParameter;
                }
            }
            else
            {
                // A new reading is added only for a positive value. For example, 0 or null adds
                // nothing, while 3.5 adds one reading that is not marked deleted.
                if (performanceEngineParameter != null && performanceEngineParameter > 0)
                {
                    MonthlyPerformance.Entity.VesPerformanceEngineReadings.Add(new VesPerformanceEngineReading()
                    {
                        Deleted = false,
                        PtrId = EngineDetail.Entity.VesselParticularId,
                        EngineParameterId = performanceEngineEnum,
                        ReadingValue = performanceEngineParameter
                    });

                }
            }
        }
        private async Task InitialiseDropDowns(CancellationToken token)
        {
            try
            {
                // The three lookups run at the same time. Each one catches its own cancellation,
                // and this catch covers any cancellation that still reaches the combined task.
                await Task.WhenAll(GetVesselApplicableFuelDetailsAsync(token)
                            , GetVesselApplicableCylinderOilBrandsAsync(token)
                            , InitialiseLookup(token));
            }
            catch (OperationCanceledException) { }
        }

        private async Task GetVesselApplicableFuelDetailsAsync(CancellationToken token)
        {
            List<VesselApplicableFuelDetailsResponse> result = null;
            AddIsBusy();

            VesselApplicableFuelDetailsRequest request = new VesselApplicableFuelDetailsRequest()
            {
                VesselId = _vesselId
            };
            try
            {
                result = await VMService.DataService.SSMarineVoyageReportingAPI.GetVesselApplicableFuelDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                // The result is copied into a new list. A cancelled or null fetch leaves an empty
                // list instead of null, so the drop-down always has a source.
                FuelTypes = new List<VesselApplicableFuelDetailsResponse>(result);
            }
            else
            {
                FuelTypes = new List<VesselApplicableFuelDetailsResponse>();
            }
        }

        private async Task InitialiseLookup(CancellationToken token)
        {
            // Cleared before the request, so a cancelled fetch leaves the list null rather than
            // showing stale values.
            TierStandards = null;
            MaintenanceAttributeDetailRequest request = new MaintenanceAttributeDetailRequest()
            {
                LookupCodes = new List<string>
                {
                    EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.TIE)
                }
            };
            AddIsBusy();
            try
            {
                if (request != null && request.LookupCodes != null && request.LookupCodes.Any())
                {
                    // Only the TIE lookup code is requested here.
                    TierStandards = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, token);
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
        private async Task GetVesselApplicableCylinderOilBrandsAsync(CancellationToken token)
        {
            // Cleared first for the same reason as TierStandards: cancellation leaves null.
            CylinderOilBrandTypes = null;
            AddIsBusy();
            try
            {
                CylinderOilBrandTypes = await VMService.DataService.SSMarineVesselPerformanceAPI.GetOilBrandType(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void OnFuelTypeChanged()
        {
            if (SelectedFuelType != null)
            {
                // The fetch is not awaited. The callback sets the grade list whenever the fetch
                // completes.
                _ = GetOilGradeTypesAsync(SelectedFuelType.PlkId, OnOilGradeSupplyTypesFetch);
            }
            else
            {
                // Only the selected grade is cleared when the fuel type is cleared. The GradeTypes
                // list is left as it is.
                SelectedGradeType = null;
            }
        }
        private async Task GetOilGradeTypesAsync(string robTypeId, Action<string> onCompleted)
        {
            // A cache hit runs the callback straight away without any service call. Nothing
            // happens at all if the cache is null, as it is after Cleanup.
            if (_fuelGradeSupplyByFuelType != null && _fuelGradeSupplyByFuelType.ContainsKey(robTypeId) && onCompleted != null)
            {
                onCompleted(robTypeId);
            }
            else if (_fuelGradeSupplyByFuelType != null && !_fuelGradeSupplyByFuelType.ContainsKey(robTypeId))
            {
                // Uses the tab's current token rather than creating a new one, so cancelling the
                // tab also stops this fetch.
                var token = GetCurrentCancellationToken();
                await SetOilGradeTypesAsync(robTypeId, token);
                onCompleted(robTypeId);
            }
        }
        private async Task SetOilGradeTypesAsync(string robTypeId, CancellationToken token)
        {
            // Blank ids and ids already in the cache are skipped, so each fuel type is fetched at
            // most once while the cache holds it.
            if (!string.IsNullOrWhiteSpace(robTypeId) && _fuelGradeSupplyByFuelType != null && !_fuelGradeSupplyByFuelType.Keys.Contains(robTypeId))
            {
                AddIsBusy();
                List<Lookup> response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetOilGradeTypes(robTypeId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Only a non-null response is cached. A cancelled fetch leaves no entry, so
                // selecting the same fuel type again retries the fetch.
                if (response != null)
                {
                    // Checked again after the await because Cleanup may have set the cache to null
                    // in the meantime.
                    if (_fuelGradeSupplyByFuelType != null)
                    {
                        _fuelGradeSupplyByFuelType[robTypeId] = response;
                    }
                }
            }
        }

        private void OnOilGradeSupplyTypesFetch(string robTypeId)
        {
            // A fetch that finishes after another fuel type was picked is ignored, so it does not
            // replace the grades of the current selection.
            if (_fuelGradeSupplyByFuelType != null && _fuelGradeSupplyByFuelType.ContainsKey(robTypeId)
                && SelectedFuelType != null && SelectedFuelType.PlkId == robTypeId)
            {
                GradeTypes = _fuelGradeSupplyByFuelType[robTypeId];
                // A single available grade is selected automatically. With two or more grades the
                // current selection is left for the user to change.
                if (GradeTypes != null && GradeTypes.Count() == 1)
                {
                    SelectedGradeType = GradeTypes.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Cylinder Oil Related Lkoup
        /// </summary>
        private void OnSelectedCylinderOilBrandTypeChanged()
        {
            if (SelectedCylinderOilBrandType != null)
            {
                _ = GetCylinderOilTypesAsync(SelectedCylinderOilBrandType.BrandId, OnCylinderOilSupplyTypesFetch);
            }
            else
            {
                SelectedCylinderOilGradeType = null;
            }
        }

        private async Task GetCylinderOilTypesAsync(int brandId, Action<int> onCompleted)
        {
            // Works like GetOilGradeTypesAsync, but the cache is keyed by the integer brand id.
            if (_oilTypeApplicableByOilBrand != null && _oilTypeApplicableByOilBrand.ContainsKey(brandId) && onCompleted != null)
            {
                onCompleted(brandId);
            }
            else if (_oilTypeApplicableByOilBrand != null && !_oilTypeApplicableByOilBrand.ContainsKey(brandId))
            {
                var token = GetCurrentCancellationToken();
                await SetCylinderOilTypesAsync(brandId, token);
                onCompleted(brandId);
            }
        }
        private async Task SetCylinderOilTypesAsync(int brandId, CancellationToken token)
        {
            // An id that is already cached is not fetched again. Only a non-null response is
            // stored, so a cancelled fetch is retried on the next selection.
            if (_oilTypeApplicableByOilBrand != null && !_oilTypeApplicableByOilBrand.Keys.Contains(brandId))
            {
                AddIsBusy();
                List<Lookup> response = null;
                try
                {
                    response = await VMService.DataService.SSMarineVesselPerformanceAPI.GetOilGradeByBrandId(brandId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (response != null)
                {
                    if (_oilTypeApplicableByOilBrand != null)
                    {
                        _oilTypeApplicableByOilBrand[brandId] = response;
                    }
                }
            }
        }

        private void OnCylinderOilSupplyTypesFetch(int brandId)
        {
            // Fills the grade list whenever the brand is in the cache, and auto-selects the grade
            // when there is exactly one.
            if (_oilTypeApplicableByOilBrand != null && _oilTypeApplicableByOilBrand.ContainsKey(brandId))
            {
                CylinderOilGradeTypes = _oilTypeApplicableByOilBrand[brandId];
                if (CylinderOilGradeTypes != null && CylinderOilGradeTypes.Count() == 1)
                {
                    SelectedCylinderOilGradeType = CylinderOilGradeTypes.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Sets the grade list from the cache without fetching and without auto-selecting, and does
        /// nothing if the brand is not cached.
        /// </summary>
        private void SetCylinderOilTypes(int brandId)
        {
            if (_oilTypeApplicableByOilBrand != null && _oilTypeApplicableByOilBrand.ContainsKey(brandId))
            {
                CylinderOilGradeTypes = _oilTypeApplicableByOilBrand[brandId];
            }
        }

        /// <summary>
        /// The fuel counterpart of SetCylinderOilTypes: cache only, no fetch and no auto-selection.
        /// </summary>
        private void SetGradeTypes(string robTypeId)
        {
            if (_fuelGradeSupplyByFuelType != null && _fuelGradeSupplyByFuelType.ContainsKey(robTypeId))
            {
                GradeTypes = _fuelGradeSupplyByFuelType[robTypeId];
            }
        }
        private void UpdateCylindersList()
        {
            if (CylinderList != null && CylinderList.Any())
            {
                CylinderList.ForEach(x =>
                {
                    // Copies the tab-level flag to every cylinder row, treating null as false.
                    x.IsCalculateIndicativePressure = IsCalculateIndicativePressure.GetValueOrDefault();
                });
            }
        }

        private decimal? DecimalRoundUp(decimal? value)
        {
            // Math.Round uses banker's rounding by default, so 2.345 becomes 2.34 and 2.355
            // becomes 2.36. A null value is returned unchanged.
            return value != null ? Math.Round(value.Value, 2) : value;
        }


        #endregion

        #region Public methods

        public override async Task InitialiseAsync()
        {
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // The drop-down lists are loaded before any saved selection is assigned, so the
                // edit path can match selections against loaded lists.
                await InitialiseDropDowns(token);
                if (MonthlyPerformance != null && MonthlyPerformance.PerformanceId != null && MonthlyPerformance.Entity != null)//on View
                {
                    // The flag is true only while the saved drop-down values and engine details
                    // are being applied.
                    _isFirstTimeEdit = true;
                    await AssignDropDownsOnEdit();
                    SetEngineDetails();
                    _isFirstTimeEdit = false;
                }
                else //on create
                {
                    // The backing field is set directly and the change is raised by hand before
                    // the revolution counter validation is created for a new report.
                    _isRevolutionCounter = true;
                    RaisePropertyChanged(() => IsRevolutionCounter);
                    CreateRevolutionCounterValidation();
                    SetGridLists();
                }

                // Runs after both the view path and the create path, so the engine-enabled state
                // reflects whatever was just loaded.
                if (UpdateIsEngineEnabledAction != null)
                {
                    UpdateIsEngineEnabledAction();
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

        public override bool Validate()
        {
            bool baseValidationResult = base.Validate();
            // Until validation has been switched on, the tab counts as valid. After that, both the
            // property group and the grid values must pass. The return value is still only the
            // base result.
            IsTabValid = !IsValidated || (IsValidPropertyGroup(PropertiesToValidate) && ValidateGridValues(false));
            return baseValidationResult;
        }

        public override void Refresh(VesselPerformanceViewModel parameter)
        {
            // The parameter is ignored, and only the graph details are refreshed.
            RefreshGraphDetails();
        }

        #endregion
        #region Cleanup Method
        public override void Cleanup()
        {

            // The tokens must match the ones used when registering, or the handlers stay
            // subscribed.
            Messenger.Default.Unregister<Dictionary<string, object>>(this, "CalculateEngineDistance", SetEngineDistanceParameter);
            Messenger.Default.Unregister<Dictionary<string, object>>(this, "RefreshMeasuringPeriod", RefreshMeasuringPeriod);

            if (EngineDetail != null)
            {
                EngineDetail.Cleanup();
                EngineDetail = null;
            }

            if (_airCoolerList != null)
            {
                _airCoolerList.Cleanup();
                _airCoolerList = null;
            }

            if (_cylinderList != null)
            {
                _cylinderList.Cleanup();
                _cylinderList = null;
            }

            if (_turboChargerList != null)
            {
                _turboChargerList.Cleanup();
                _turboChargerList = null;
            }

            if (_fuelTypes != null)
            {
                _fuelTypes = null;
            }

            // Cleared through the property rather than the field, unlike the other selections
            // below, which are cleared without change notifications.
            if (SelectedFuelType != null)
            {
                SelectedFuelType = null;
            }

            if (_selectedGradeType != null)
            {
                _selectedGradeType = null;
            }

            if (_gradeTypes != null)
            {
                _gradeTypes = null;
            }

            if (_cylinderOilBrandTypes != null)
            {
                _cylinderOilBrandTypes = null;
            }

            if (_selectedCylinderOilBrandType != null)
            {
                _selectedCylinderOilBrandType = null;
            }

            if (_selectedCylinderOilGradeType != null)
            {
                _selectedCylinderOilGradeType = null;
            }

            if (_cylinderOilGradeTypes != null)
            {
                _cylinderOilGradeTypes = null;
            }

            if (_fuelGradeSupplyByFuelType != null)
            {
                // The caches are emptied and set to null, so the null checks in the Set methods
                // stop late fetches from writing into them.
                _fuelGradeSupplyByFuelType.Clear();
                _fuelGradeSupplyByFuelType = null;
            }

            if (_oilTypeApplicableByOilBrand != null)
            {
                _oilTypeApplicableByOilBrand.Clear();
                _oilTypeApplicableByOilBrand = null;
            }

            if (_selectedTierStandard != null)
            {
                _selectedTierStandard = null;
            }

            if (_tierStandards != null)
            {
                _tierStandards.Clear();
                _tierStandards = null;
            }
            // Runs last, after this tab's own resources have been released.
            base.Cleanup();
        }
        #endregion
    }
}
