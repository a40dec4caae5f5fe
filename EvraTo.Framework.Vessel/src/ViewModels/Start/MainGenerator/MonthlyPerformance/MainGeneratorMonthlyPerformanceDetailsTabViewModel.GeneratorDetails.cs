/*
 * Loads the generator and fuel dropdown data for the monthly performance details tab, checks
 * through the vessel performance API whether a chosen generator has the engine parameters
 * performance needs, and loads that generator's details. CheckValidGenerator handles a new
 * selection: when the result is valid it starts SetGeneratorDetails and clears the reading fields;
 * when it is invalid it opens the invalid-engine-details navigation and restores the earlier
 * generator. SetGeneratorDetails publishes the matching details through the default Messenger and
 * sets the predefined RPM. Every request carries _vesselId and a token from
 * GetCurrentCancellationToken, and a cancelled request leaves its result null instead of throwing.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance
{
    public partial class MainGeneratorMonthlyPerformanceDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Only the validity request is wrapped by the busy counter; if it is cancelled, result
        /// stays null and the method ends without touching the selection or the fields.
        /// </summary>
        private async Task CheckValidGenerator(string generatorId)
        {
            // RemoveIsBusy sits in the finally block, so the busy indicator is cleared whether the
            // call succeeds, is cancelled or throws another exception, which still propagates
            // after it.
            AddIsBusy();
            EngineParameterValidityCheck result = null;
            CancellationToken token = GetCurrentCancellationToken();
            ComponentParameterValueRequest request = new ComponentParameterValueRequest
            {
                VesselId = this._vesselId,
                ComponentId = generatorId,
                IsGenerator = true
            };
            try
            {
                result = await VMService.DataService.SSMarineVesselPerformanceAPI.CheckSysAreaParamValForPerf(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                if (result.IsValid == true)
                {
                    // The task is not awaited, so SetGeneratorDetails runs only up to its first
                    // pending await before ResetDetails clears the readings, and the details
                    // request finishes later on its own.
                    Task setDetailsTask = SetGeneratorDetails(generatorId);
                    ResetDetails();
                }
                else
                {
                    // An invalid result with no engine details neither navigates nor restores
                    // anything, so the new selection is kept and recorded below as the previous
                    // one.
                    if (result.EngineDetails != null && result.EngineDetails.Any())
                    {
                        //show the invalid notification and then call navigation to fill engine parameters
                        this.VMService.ModuleNavigationService.Vessel.VesselNavigateInvalidEngineDetails(this.NavigationContext, result.EngineDetails);

                        if (_previousSelectedGeneratorDetails != null)
                        {
                            // Writes the backing field and raises the notification itself instead
                            // of going through the SelectedGenerator setter, so the view shows the
                            // restored generator.
                            this._selectedGenerator = _previousSelectedGeneratorDetails;
                            this.RaisePropertyChanged(() => this.SelectedGenerator);
                        }
                        else
                        {
                            this._selectedGenerator = null;
                            this.RaisePropertyChanged(() => this.SelectedGenerator);
                            this._isFirstTimeSet = true;
                        }
                    }
                }

                // Whatever generator is selected now becomes the fallback for the next invalid
                // pick; e.g. pick A (valid), then B (invalid with engine details): selection
                // returns to A and A stays the previous one.
                if (SelectedGenerator != null)
                {
                    _previousSelectedGeneratorDetails = SelectedGenerator;
                    GeneratorName = SelectedGenerator.VesselParticularName;
                    this._generatorId = SelectedGenerator.VesselParticularId;
                    RaiseValuesChanged();
                }
                return;
            }
        }

        /// <summary>
        /// reset the values once another generator has been selected
        /// </summary>
        private void ResetDetails()
        {

            // Engine readings; the groups below clear fuel values, electrical load values, and gas
            // and pilot fuel values.
            this.RPMEngine = null;
            this.StartTime = null;
            this.EndTime = null;
            this.ScavAirPressure = null;
            this.LoInletTemperature = null;
            this.LoOutletTemperature = null;
            this.FWPressure = null;
            this.FWInletTemperature = null;
            this.GovernorOutput = null;
            this.EngineGeneratorRoomTemp = null;
            this.SeaWaterTemp = null;
            this.LoPressureBar = null;

            this.FuelConsumption = null;
            this.SelectedFuelType = null;
            this.SelectedGradeType = null;
            this.FuelTemp = null;
            this.FuelViscosity = null;
            this.SulphurContentofFuel = null;
            this.LOCons = null;
            this.SFOC = null;
            this.LCVofFuel = null;

            this.ReactiveLoad = null;
            this.Current = null;
            this.MaxDesignLoadofGeneratorSet = null;
            this.CurrentMaxOperatingLoad = null;
            this.Frequency = null;

            this.FuelOilPressure = null;
            this.TotalRunningHours = null;
            this.GasPressureInlet = null;
            this.GVUGasPressure = null;
            this.GlobalMFIDemand = null;
            this.MainGasPositionControl = null;
            this.PilotMGOPressure = null;
            this.PilotMGOTemperature = null;
            this.PilotMGOPumpOutPressure = null;
            this.PilotMGOPressureControl = null;
        }

        /// <summary>
        /// The list starts empty rather than null; if the request is cancelled it stays empty, so
        /// no SelectionMessage is sent and SelectedGeneratorDetails keeps its earlier value.
        /// </summary>
        private async Task SetGeneratorDetails(string generatorId)
        {
            if (GeneratorDetailsList == null)
            {
                GeneratorDetailsList = new List<VesselEngineDetailResponse>();
            }
            ComponentParameterValueRequest request = new ComponentParameterValueRequest()
            {
                VesselId = _vesselId,
                IsGenerator = true,
                ComponentId = generatorId,
            };
            CancellationToken token = GetCurrentCancellationToken();

            try
            {
                GeneratorDetailsList = await VMService.DataService.SSMarineVesselPerformanceAPI.GetVesselSystemAreaParamDetl(request, token);
            }
            catch (OperationCanceledException)
            { }

            if (GeneratorDetailsList != null && GeneratorDetailsList.Any())
            {
                // Only the entry whose VesselParticularId equals the requested id is used; with no
                // match a SelectionMessage carrying null is sent.
                SelectedGeneratorDetails = GeneratorDetailsList.Where(x => x.VesselParticularId == generatorId).FirstOrDefault();
                if (SelectedGeneratorDetails != null)
                {
                    Messenger.Default.Send(new SelectionMessage<VesselEngineDetailResponse>(SelectedGeneratorDetails,
                    this.NavigationContext.ID, null));
                }
                else
                {
                    Messenger.Default.Send(new SelectionMessage<VesselEngineDetailResponse>(null,
                   this.NavigationContext.ID, null));
                }
            }
            // Sent on the named token channel on every call, even when SelectedGeneratorDetails is
            // null or was not updated.
            Messenger.Default.Send(SelectedGeneratorDetails, "MainGeneratorMonthlyPerformanceDetailsToken");
            if (SelectedGeneratorDetails != null)
            {
                // The generator's RPM is turned into a whole number here; with no details the
                // predefined RPM falls back to zero.
                this.RPMPredefined = Convert.ToInt32(SelectedGeneratorDetails.GeneratorRPM);
            }
            else
            {
                this.RPMPredefined = default(decimal);
            }
            // Grids are rebuilt only outside edit mode, so values being edited are not
            // overwritten.
            if (!IsInEditMode)
            {
                SetGrids();
            }
        }

        /// <summary>
        /// Both requests share one fresh token and run one after the other; if the first is
        /// cancelled the second never starts and both lists stay null.
        /// </summary>
        private async Task GetDropdDown()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            List<VesselEngineDetailResponse> generatorList = null;
            List<VesselApplicableFuelDetailsResponse> fuelList = null;
            VesselApplicableFuelDetailsRequest fuelRequest = new VesselApplicableFuelDetailsRequest()
            {
                VesselId = _vesselId
            };
            ComponentParameterValueRequest request = new ComponentParameterValueRequest
            {
                VesselId = this._vesselId,
                IsGenerator = true
            };
            try
            {
                generatorList = await VMService.DataService.SSMarineVesselPerformanceAPI.GetVesComponentBySysAreaId(request, token);
                fuelList = await VMService.DataService.SSMarineVoyageReportingAPI.GetVesselApplicableFuelDetails(fuelRequest, token);
            }
            catch (OperationCanceledException)
            { }

            // The collection is created only once; later calls append to it with AddRange instead
            // of replacing its contents.
            if (GeneratorList == null)
            {
                GeneratorList = new SpecialisedObservableCollection<VesselEngineDetailResponse>();
            }
            if (generatorList != null && generatorList.Any())
            {
                GeneratorList.AddRange(generatorList);
            }

            if (fuelList != null)
            {
                // FuelTypes always gets a new list, empty when the fuel request returned null or
                // was cancelled, so it is never null afterwards.
                FuelTypes = new List<VesselApplicableFuelDetailsResponse>(fuelList);
            }
            else
            {
                FuelTypes = new List<VesselApplicableFuelDetailsResponse>();
            }

            // The turbocharger, air cooler and cylinder collections are created empty when
            // missing, so they exist before SetMainGeneratorDetails runs.
            if (TurboChargerList == null)
            {
                TurboChargerList = new SpecialisedObservableCollection<VesPerformanceTurboChargerViewModel>();
            }
            if (AirCoolerList == null)
            {
                AirCoolerList = new SpecialisedObservableCollection<VesPerformanceAirCoolerViewModel>();
            }
            if (CylinderList == null)
            {
                CylinderList = new SpecialisedObservableCollection<VesPerformanceCylinderViewModel>();
            }
            await SetMainGeneratorDetails();

            // Set only after SetMainGeneratorDetails has completed.
            isMarkDirty = true;
        }

        /// <summary>
        /// Returns the reading's value, or null when the reading itself is null.
        /// </summary>
        private decimal? SetMainGeneratorParameter(VesPerformanceEngineReading vesPerformanceEngineReading)
        {
            return vesPerformanceEngineReading?.ReadingValue;
        }
    }
}
