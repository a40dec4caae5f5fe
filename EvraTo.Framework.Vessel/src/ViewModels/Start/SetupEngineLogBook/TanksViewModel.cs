/*
 * Implements the tanks step of the engine logbook setup wizard. Nearly every property passes
 * through to a field on the shared `SetupEngineLogBookDataViewModel`. When `SharedData` is null,
 * getters return 0, false or a new empty collection, and setters only raise the change
 * notification. Setting the fresh-water or marpol tank count rebuilds the matching list of
 * tank-name entries. `OnSelected` seeds tank counts from earlier steps each time the step is
 * shown, and `GoNext` asks the shared data to apply the tank fields.
 */
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public class TanksViewModel : WizardStepViewModel
    {
        private Action<bool> _isBusyRaised;

        #region Properties

        public int TCDrainTanksCount
        {
            // `SharedData` is expected to be a `SetupEngineLogBookDataViewModel`. Every property
            // in this class reads or writes through that cast.
            get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).TCDrainTanksCount : 0;

            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).TCDrainTanksCount = value;
                }

                // The notification is raised even without `SharedData`. Bindings then re-read the
                // getter, which returns 0.
                this.RaisePropertyChanged(() => this.TCDrainTanksCount);
            }
        }

        public int SternTubeDrainTanksCount
        {
            get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).SternTubeDrainTanksCount : 0;

            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).SternTubeDrainTanksCount = value;
                }

                this.RaisePropertyChanged(() => this.SternTubeDrainTanksCount);
            }
        }

        public int FVCoolingTanksCount
        {
            get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).FVCoolingTanksCount : 0;

            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).FVCoolingTanksCount = value;
                }

                this.RaisePropertyChanged(() => this.FVCoolingTanksCount);
            }
        }

        public int FWTankCount
        {
            get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).FWTankCount : 0;

            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).FWTankCount = value;
                }

                this.RaisePropertyChanged(() => this.FWTankCount);

                // Every assignment replaces the list with fresh blank entries, even when the same
                // count is set again, so names typed earlier are lost. For example, a value of 3
                // gives entries labelled "Name of F.W. Tank No. 1" to "Name of F.W. Tank No. 3".
                // Zero or a negative value gives an empty list.
                if (value > 0)
                {
                    this.WaterTankList = new SpecialisedObservableCollection<TankDataViewModel>();

                    for (int i = 0; i < value; i++)
                    {
                        // `i + 1` makes the numbering start at 1 rather than 0.
                        this.WaterTankList.Add(new TankDataViewModel(this.NavigationContext, false, null, i + 1));
                    }
                }
                else
                {
                    this.WaterTankList = new SpecialisedObservableCollection<TankDataViewModel>();
                }
            }
        }

        /// <summary>
        /// This property is stored in the shared `MECamShaftLubOilSumpTankCount`, which
        /// `OnSelected` resets to 1.
        /// </summary>
        public int MECamshaftTank
        {
            get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).MECamShaftLubOilSumpTankCount : 0;

            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).MECamShaftLubOilSumpTankCount = value;
                }

                this.RaisePropertyChanged(() => this.MECamshaftTank);
            }

        }

        /// <summary>
        /// `OnSelected` resets this shared count to 1 each time the step is shown.
        /// </summary>
        public int FuelOilSettlingTank
        {
            get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).FuelOilSettlingTankCount : 0;

            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).FuelOilSettlingTankCount = value;
                }

                this.RaisePropertyChanged(() => this.FuelOilSettlingTank);
            }
        }

        /// <summary>
        /// `OnSelected` also resets this shared count to 1 each time the step is shown.
        /// </summary>
        public int FuelOilServiceTank { get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).FuelOilServiceTankCount : 0;

            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).FuelOilServiceTankCount = value;
                }

                this.RaisePropertyChanged(() => this.FuelOilServiceTank);
            }
        }

        public SpecialisedObservableCollection<TankDataViewModel> WaterTankList
        {
            // Without `SharedData`, each read returns a new empty collection, so anything added to
            // it is not kept.
            get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).WaterTankList : new SpecialisedObservableCollection<TankDataViewModel>();
            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).WaterTankList = value;
                }

                this.RaisePropertyChanged(() => this.WaterTankList);
            }
        }

        public int MarpolTankCount
        {
            get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).MarpolTankCount : 0;
            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).MarpolTankCount = value;
                }

                this.RaisePropertyChanged(() => this.MarpolTankCount);

                // This rebuilds the marpol list the same way as `FWTankCount`. For example, a
                // value of 2 gives "Name of Marpol Tank No. 1" and "Name of Marpol Tank No. 2",
                // and earlier entries are discarded.
                if (value > 0)
                {
                    this.MarpolTankList = new SpecialisedObservableCollection<TankDataViewModel>();

                    for (int i = 0; i < value; i++)
                    {
                        this.MarpolTankList.Add(new TankDataViewModel(this.NavigationContext, true, null, i + 1));
                    }
                }
                else
                {
                    this.MarpolTankList = new SpecialisedObservableCollection<TankDataViewModel>();
                }
            }
        }
        public SpecialisedObservableCollection<TankDataViewModel> MarpolTankList
        {
            get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).MarpolTankList : new SpecialisedObservableCollection<TankDataViewModel>();
            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).MarpolTankList = value;
                }

                this.RaisePropertyChanged(() => this.MarpolTankList);
            }
        }

        /// <summary>
        /// `OnSelected` sets this flag to lock the ME sump tank count when it comes from the main
        /// engine count.
        /// </summary>
        public bool IsMESumpTankReadOnly
        {
            get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).IsMESumpTankReadOnly : false;
            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).IsMESumpTankReadOnly = value;
                }
                this.RaisePropertyChanged(() => this.IsMESumpTankReadOnly);
            }
        }
        public int MESumpTankCount
        {
            get => this.SharedData != null ? (this.SharedData as SetupEngineLogBookDataViewModel).MESumpTankCount : 0;
            set
            {
                if (this.SharedData != null)
                {
                    (this.SharedData as SetupEngineLogBookDataViewModel).MESumpTankCount = value;
                }
                this.RaisePropertyChanged(() => this.MESumpTankCount);
            }
        }
        #endregion

        /// <summary>
        /// The step name comes from `AppPages.Tanks`, and the busy callback from the wizard is
        /// stored.
        /// </summary>
        public TanksViewModel(INavigationContext context, Action raiseCommandChanges, object sharedData, Action<bool> isBusyRaised)
            : base(context, AppPages.Tanks.ToString(), raiseCommandChanges, sharedData)
        {
            this._isBusyRaised = isBusyRaised;
        }

        /// <summary>
        /// The design-time constructor passes null as the shared data. It assigns water and marpol
        /// lists of four entries each, numbered 1 to 4, matching what the count setters would
        /// build.
        /// </summary>
        public TanksViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), AppPages.Tanks.ToString(), null, null)
        {
            var context = Framework.Common.Services.Default.NavigationContext.DesignContext();
            this.FWTankCount = 4;
            SpecialisedObservableCollection<TankDataViewModel> waterTankListData = new SpecialisedObservableCollection<TankDataViewModel>();
            waterTankListData.Add(new TankDataViewModel(context, false, null, 1));
            waterTankListData.Add(new TankDataViewModel(context, false, null, 2));
            waterTankListData.Add(new TankDataViewModel(context, false, null, 3));
            waterTankListData.Add(new TankDataViewModel(context, false, null, 4));
            this.WaterTankList = waterTankListData;
            SpecialisedObservableCollection<TankDataViewModel> marpolTankListData = new SpecialisedObservableCollection<TankDataViewModel>();
            marpolTankListData.Add(new TankDataViewModel(context, true, null, 1));
            marpolTankListData.Add(new TankDataViewModel(context, true, null, 2));
            marpolTankListData.Add(new TankDataViewModel(context, true, null, 3));
            marpolTankListData.Add(new TankDataViewModel(context, true, null, 4));
            this.MarpolTankList = marpolTankListData;
        }

        protected override void OnSelected()
        {
            // Reset first, so any propulsion other than motor or motor-turbine leaves the ME sump
            // count editable.
            this.IsMESumpTankReadOnly = false;

            //Initialise the tank count and show in the fields
            if (this.SharedData != null)
            {
                // For motor or motor-turbine propulsion with a propulsion view model selected, the
                // ME sump count is copied from `MainEngineCount` and locked. For example, 2 main
                // engines give an ME sump count of 2, which the user cannot edit.
                if ((this.SharedData as SetupEngineLogBookDataViewModel).PropulsionType == EngineType.MotorPropulsion ||
                    (this.SharedData as SetupEngineLogBookDataViewModel).PropulsionType == EngineType.MotorTurbinePropulsion)
                {
                    if ((this.SharedData as SetupEngineLogBookDataViewModel).SelectedPropulsionViewModel != null)
                    {
                        this.IsMESumpTankReadOnly = true;
                        this.MESumpTankCount = ((this.SharedData as SetupEngineLogBookDataViewModel).SelectedPropulsionViewModel as MotorEngineViewModel).MainEngineCount;
                    }
                }

                (this.SharedData as SetupEngineLogBookDataViewModel).DGSumpTankCount = (this.SharedData as SetupEngineLogBookDataViewModel).GeneratorCount;
                (this.SharedData as SetupEngineLogBookDataViewModel).MECamShaftLubOilSumpTankCount = 1;
                (this.SharedData as SetupEngineLogBookDataViewModel).FuelOilServiceTankCount = 1;
                (this.SharedData as SetupEngineLogBookDataViewModel).FuelOilSettlingTankCount = 1;
                (this.SharedData as SetupEngineLogBookDataViewModel).MEExpansionTankCount = 1;
                (this.SharedData as SetupEngineLogBookDataViewModel).DGExpansionTankCount = 1;
            }
            // Base selection logic runs only after the defaults are in place.
            base.OnSelected();
        }

        /// <summary>
        /// The step never blocks moving forward. There is no validation of the counts.
        /// </summary>
        public override bool CanGoNext() => true;

        /// <summary>
        /// Moving forward hands control to the shared data, which applies the tank-related fields.
        /// </summary>
        public override void GoNext()
        {
            //Set the New Tank Related Fields
            (this.SharedData as SetupEngineLogBookDataViewModel).SetTanksFields();
        }

        public override bool CanGoBack() => true;

        /// <summary>
        /// Going back keeps the entered counts and lists as they are.
        /// </summary>
        public override void GoBack()
        {

        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
