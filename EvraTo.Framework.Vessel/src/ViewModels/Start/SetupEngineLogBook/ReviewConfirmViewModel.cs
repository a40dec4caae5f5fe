/*
 * This is the final step of the engine log book setup wizard, showing the collected setup data for
 * review. At runtime the wizard supplies the shared data object. The parameterless constructor
 * instead builds a SetupEngineLogBookDataViewModel filled with sample values, so the review layout
 * has content at design time. When the step is selected, it raises change notices for the shared
 * data and its selected propulsion view model so that bindings re-read them. Moving back and
 * forward is always allowed and defers to the base wizard step.
 */
using CommonServiceLocator;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public class ReviewConfirmViewModel : WizardStepViewModel
    {
        /// <summary>
        /// This is the design-time constructor: the base gets a design context, an empty title, and
        /// no action or shared data; SharedData is assigned only at the end, once the sample object
        /// is complete.
        /// </summary>
        public ReviewConfirmViewModel() :base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", null, null)
        {
            // A separate design context is taken for the sample child view models created below.
            INavigationContext tempContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

            SetupEngineLogBookDataViewModel tempViewModel = new SetupEngineLogBookDataViewModel();
            tempViewModel.VesselName = "Sample Carrier";
            tempViewModel.VesselType = "Bulk Carrier";
            tempViewModel.FleetType = "Sample Fleet";
            tempViewModel.IsSteamPropulsionAvailable = false;
            tempViewModel.IsDieselElectricSelected = false;

            // The selection is created as a MotorEngineViewModel, which is why the later casts
            // with as succeed; it must be assigned before any line that sets properties through
            // it.
            tempViewModel.SelectedPropulsionViewModel = new MotorEngineViewModel();
            //Thruster details
            tempViewModel.SelectedPropulsionViewModel.IsThrusterAvailable = true;

            // The two thrusters numbered 1 and 2 match the ThrusterCount of 2 set right after.
            tempViewModel.SelectedPropulsionViewModel.SelectedThrusterTypeCollection = new SpecialisedObservableCollection<ThrusterDataViewModel>
            {
                new ThrusterDataViewModel(tempContext,1, null),
                new ThrusterDataViewModel(tempContext,2, null)
            };

            tempViewModel.SelectedPropulsionViewModel.ThrusterCount = 2;

            
            
            //Flow Meter Details
            tempViewModel.SelectedPropulsionViewModel.IsFlowMeterAvailable = true; ;
            tempViewModel.SelectedPropulsionViewModel.IsCommonFlowMeterAvailable = true;

            tempViewModel.SelectedPropulsionViewModel.FlowMeterCount = 1;

            //Propeller Details
            tempViewModel.SelectedPropulsionViewModel.IsPitchListVisible = true;
            
            // PropellerCount 2 lines up with the two propellers in the pitch list that follows,
            // each with a pitch of 3.44.
            tempViewModel.SelectedPropulsionViewModel.PropellerCount = 2;

            tempViewModel.SelectedPropulsionViewModel.PropellerPitchCollection = new SpecialisedObservableCollection<PropellerDataViewModel>
            {
                new PropellerDataViewModel(tempContext,1, null){Pitch = 3.44m},
                new PropellerDataViewModel(tempContext,2, null){Pitch = 3.44m}
            }; ;

            //Engine Details
            (tempViewModel.SelectedPropulsionViewModel as MotorEngineViewModel).SelectedPropulsionType = EvraTo.DataServices.Shared.Enumerations.Vessel.EngineType.MediumMotorPropulsion;

            (tempViewModel.SelectedPropulsionViewModel as MotorEngineViewModel).IsGearBoxAvailable = true;

            (tempViewModel.SelectedPropulsionViewModel as MotorEngineViewModel).GearBoxCount = 2;

            //Cam Shaft Details

            (tempViewModel.SelectedPropulsionViewModel as MotorEngineViewModel).IsCamshaftTankAvailable = true;

            //Crank Shaft Details

            (tempViewModel.SelectedPropulsionViewModel as MotorEngineViewModel).IsSelectedCrankpinBearingMotoringOnboardAvailable = true;

            (tempViewModel.SelectedPropulsionViewModel as MotorEngineViewModel).IsMainBearingMotoringOnboardAvailable = true;

            //Propeller Details
            (tempViewModel.SelectedPropulsionViewModel as MotorEngineViewModel).SelectedPropellerType = EvraTo.DataServices.Shared.Enumerations.Vessel.PropellerType.ControllablePitchPropeller;
           
            (tempViewModel.SelectedPropulsionViewModel as MotorEngineViewModel).IsRevolutionCounterAvailable = false;
            
            //Main Engine Details
            (tempViewModel.SelectedPropulsionViewModel as MotorEngineViewModel).MainEngineCount = 3;
            
            // MESumpTankCount is set on the shared data itself, not on the propulsion view model.
            // The MainEngineCount of 3 just above matches the three entries that the parameterless
            // MotorPropulsionMainEngineListViewModel created next adds.
            tempViewModel.MESumpTankCount = 3;
            
            (tempViewModel.SelectedPropulsionViewModel as MotorEngineViewModel).MotorPropulsionMainEngineList = new MotorPropulsionMainEngineListViewModel();

            //Generator Details
            tempViewModel.IsDieselGeneratorAvailable = true;
            tempViewModel.MECamShaftLubOilSumpTankCount = 2;
            
            // GeneratorCount 6 matches the six generators below, which are listed in the order 1,
            // 3, 4, 5, 6, 2 with a mix of medium and high speed types.
            tempViewModel.GeneratorCount = 6;
            
            tempViewModel.DGSumpTankCount = 8;

            tempViewModel.GeneratorList = new SpecialisedObservableCollection<GeneratorDataViewModel>
            {
                new GeneratorDataViewModel(tempContext, SpeedType.MediumSpeed, 1, null, null, null, null),

                new GeneratorDataViewModel(tempContext, SpeedType.MediumSpeed, 3, null, null, null, null),

                new GeneratorDataViewModel(tempContext, SpeedType.MediumSpeed, 4, null, null, null, null),

                new GeneratorDataViewModel(tempContext, SpeedType.HighSpeed, 5, null, null, null, null),
                new GeneratorDataViewModel(tempContext, SpeedType.HighSpeed, 6, null, null, null, null),
                new GeneratorDataViewModel(tempContext, SpeedType.MediumSpeed, 2, null, null, null, null)
            };

            //Small Turbo Details
            tempViewModel.IsTurboAvailable = true;
            tempViewModel.TurboAlternatorCount = 4;
            
            //Shaft Generator Details
            tempViewModel.IsShaftGeneratorAvailable = true;
            
            tempViewModel.ShaftGeneratorCount = 4;
            
            //Boiler Details
            tempViewModel.IsAuxiliaryBoilersAvailable = true;

            //Boiler common information
            tempViewModel.IsBoilerFlowMeterAvailable = true;
            // Boiler flow meters are set as present but not common, while the propulsion flow
            // meters above are set as both present and common.
            tempViewModel.IsBoilerCommonFlowMeterAvailable = false;

            tempViewModel.BoilerFlowMeterCount = 2;



            // The vessel type group is set here as an enumeration value, next to the VesselType
            // display text given near the top.
            tempViewModel.SelectedVesselType = EvraTo.DataServices.Shared.Enumerations.Crew.VesselTypeGroup.BULKCARRIER;
            tempViewModel.IsCargoAvailable = true;
            tempViewModel.CargoPumpsCount = 2;
            tempViewModel.IsCargoSelected = true;
            tempViewModel.StrippingPumpsCount = 2;
            tempViewModel.IsBoilerOnboard = true;
            tempViewModel.AuxiliaryBoilersCount = 4;
            tempViewModel.IsThermalBoilerAvailable = true;
            tempViewModel.ThermalBoilerCount = 2;
            tempViewModel.BallastPumpsCount = 4;

            //Fresh water Generator Details
            tempViewModel.IsFWGFitted = true;
            tempViewModel.FWGPlantCount = 4;

            //Reverse Osmosis plant Details
            tempViewModel.IsROFitted = true;
            tempViewModel.ROPlantCount = 4;

            //Purifier Details
            tempViewModel.FuelPurifiersCount = 2;
            tempViewModel.DieselOilPurifiersCount = 2;
            tempViewModel.LubOilPurifiersCount = 2;

            //Reefer compressor Details
            tempViewModel.IsRefCompressorAvailable = true;
            tempViewModel.RefCompressorCount = 2;

            //Reefer compartment Details
            tempViewModel.IsRefCompartmentAvailable = true;
            tempViewModel.RefCompartmentCount = 4;

            // Reefer compartments are built with the context-taking collection constructor and
            // filled by Add: four items numbered 1 to 4, matching RefCompartmentCount.
            tempViewModel.RefCompartments = new SpecialisedObservableCollection<TankDataViewModel>(tempContext);
            tempViewModel.RefCompartments.Add(new TankDataViewModel(tempContext, false, "Name of Comaprtment", 1));
            tempViewModel.RefCompartments.Add(new TankDataViewModel(tempContext, false, "Name of Comaprtment", 2));
            tempViewModel.RefCompartments.Add(new TankDataViewModel(tempContext, false, "Name of Comaprtment", 3));
            tempViewModel.RefCompartments.Add(new TankDataViewModel(tempContext, false, "Name of Comaprtment", 4));


            //Air Condition Plant Details
            tempViewModel.IsAirConditionAvailable = true;
            tempViewModel.AirConditionCount = 8;

            tempViewModel.IsAccomodationBlowerAvailable = true;

            tempViewModel.AccomodationBlowerCount = 4;

            //Tanks Details
            tempViewModel.TCDrainTanksCount = 4;

            (tempViewModel.SelectedPropulsionViewModel as MotorEngineViewModel).CamShaftTanksCount = 2;

            tempViewModel.FVCoolingTanksCount = 2;

            tempViewModel.SternTubeDrainTanksCount = 2;

            tempViewModel.FuelOilSettlingTankCount = 2;
            tempViewModel.FuelOilServiceTankCount = 2;

            //Water Tanks Details
            tempViewModel.FWTankCount = 6;

            // Six water tanks numbered 1 to 6 match FWTankCount; each gets its TankName in an
            // object initializer, with null passed as the third constructor argument.
            tempViewModel.WaterTankList = new SpecialisedObservableCollection<TankDataViewModel>
            {
                new TankDataViewModel(tempContext, false, null, 1){TankName = "Testing Water Name 1"},
                new TankDataViewModel(tempContext, false, null, 2){TankName = "Testing Water Name 2"},
                new TankDataViewModel(tempContext, false, null, 3){TankName = "Testing Water Name 3"},
                new TankDataViewModel(tempContext, false, null, 4){TankName = "Testing Water Name 4"},
                new TankDataViewModel(tempContext, false, null, 5){TankName = "Testing Water Name 5"},
                new TankDataViewModel(tempContext, false, null, 6){TankName = "Testing Water Name 6"}
            };

            //Marpol Tanks Details
            tempViewModel.MarpolTankCount = 6;

            // Marpol tanks follow the same pattern with six items to match MarpolTankCount, but
            // pass true as the second argument where the water tanks pass false.
            tempViewModel.MarpolTankList = new SpecialisedObservableCollection<TankDataViewModel>
            {
                new TankDataViewModel(tempContext, true, null, 1){TankName = "Testing Marpol Name 1"},
                new TankDataViewModel(tempContext, true, null, 2){TankName = "Testing Marpol Name 2"},
                new TankDataViewModel(tempContext, true, null, 3){TankName = "Testing Marpol Name 3"},
                new TankDataViewModel(tempContext, true, null, 4){TankName = "Testing Marpol Name 4"},
                new TankDataViewModel(tempContext, true, null, 5){TankName = "Testing Marpol Name 5"},
                new TankDataViewModel(tempContext, true, null, 6){TankName = "Testing Marpol Name 6"}
            };

            // SharedData is assigned last, so the step exposes the sample only once it is fully
            // populated.
            this.SharedData = tempViewModel;

        }

        /// <summary>
        /// This is the runtime constructor: the context, the title "Review &amp; Confirm", the
        /// action and the shared data all go to the base wizard step, and this class adds no state
        /// of its own.
        /// </summary>
        public ReviewConfirmViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData) : base(context, "Review & Confirm", raiseCommandChangesAction, sharedData)
        {
            
        }

        protected override void OnSelected()
        {
            // SharedData is announced again on each selection, so the review re-reads values
            // changed on earlier steps even when the object reference itself is unchanged.
            this.RaisePropertyChanged(() => this.SharedData);

            if(this.SharedData != null)
            {
                // The lambda only supplies the property name, so the notice for
                // SelectedPropulsionViewModel is raised on this step, not on the shared data; the
                // null check skips it when no shared data was given.
                this.RaisePropertyChanged(()=> (this.SharedData as SetupEngineLogBookDataViewModel).SelectedPropulsionViewModel);
            }

            // Base handling runs only after both notices have been raised.
            base.OnSelected();
        }

        public override bool CanGoBack()
        {
            // This is always true, so the review step never blocks moving back.
            return true;
        }

        public override void GoBack()
        {
            // This adds nothing to the base behaviour.
            base.GoBack();
        }

        public override bool CanGoNext()
        {
            // This is always true, so the review step never blocks moving forward.
            return true;
        }

        public override void GoNext()
        {
            // This adds nothing to the base behaviour.
            base.GoNext();
        }
    }
}
