/*
 * Exposes the tank counts and tank-name lists of the logbook setup as bindable properties over a
 * shared SetupEngineLogBookDataViewModel. Each property reads and writes the shared object and
 * raises its own change notice; with no shared data, getters return 0, false or a new empty
 * collection. Setting FWTankCount or MarpolTankCount rebuilds the matching list of
 * TankDataViewModel rows, and each row reports name edits through the shared data's
 * SetTanksChanges. The main constructor assigns the shared data and then applies default counts in
 * OnSelected, and Cleanup also cleans the shared object.
 */
namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    using System;
    using System.Collections.Generic;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;

    /// <summary>
    /// Tanks View Model
    /// </summary>
    public class TanksViewModel : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Private Memebers

        /// <summary>
        /// Shared Setup Data
        /// </summary>
        private SetupEngineLogBookDataViewModel _sharedData;

        /// <summary>
        /// View Title
        /// </summary>
        private string _title;

        /// <summary>
        /// Is View Visible
        /// </summary>
        private bool _isViewVisible;

        #endregion

        #region Public Properties

        /// <summary>
        /// Sets and gets Shared Setup Data. 
        /// </summary>
        public SetupEngineLogBookDataViewModel SharedData
        {
            get
            {
                return _sharedData;
            }
            set
            {
                // Set raises a change notice only for SharedData itself; the properties that read
                // through it are not re-notified when it is replaced.
                Set(() => SharedData, ref _sharedData, value);
            }
        }

        /// <summary>
        /// Sets and gets View Title. 
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                Set(() => Title, ref _title, value);
            }
        }

        /// <summary>
        /// Sets and gets Is View Visible. 
        /// </summary>
        public bool IsViewVisible
        {
            get
            {
                return _isViewVisible;
            }

            set
            {
                // The flag is only stored and notified here; nothing in this class reads it.
                Set(() => IsViewVisible, ref _isViewVisible, value);
            }
        }

        /// <summary>
        /// Sets and gets TC Jacket cooling fw TCDrainTanks Count. 
        /// </summary>
        public int TCDrainTanksCount
        {
            get
            {
                // Like the other count properties, this falls back to 0 without shared data, and a
                // set without shared data only raises the change notice.
                if (SharedData != null)
                {
                    return SharedData.TCDrainTanksCount;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (SharedData != null)
                {
                    SharedData.TCDrainTanksCount = value;
                }

                // The notice is raised even when no shared data stored the value, so the view
                // re-reads the getter and shows 0.
                RaisePropertyChanged(() => TCDrainTanksCount);
            }
        }

        /// <summary>
        /// Sets and gets StarboardSternTube / Portside SternTubeDrainTanks Count. 
        /// </summary>
        public int SternTubeDrainTanksCount
        {
            get
            {
                if (SharedData != null)
                {
                    return SharedData.SternTubeDrainTanksCount;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (SharedData != null)
                {
                    SharedData.SternTubeDrainTanksCount = value;
                }

                RaisePropertyChanged(() => SternTubeDrainTanksCount);
            }
        }

        /// <summary>
        /// Sets and gets FVCoolingTanks Count. 
        /// </summary>
        public int FVCoolingTanksCount
        {
            get
            {
                if (SharedData != null)
                {
                    return SharedData.FVCoolingTanksCount;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (SharedData != null)
                {
                    SharedData.FVCoolingTanksCount = value;
                }

                RaisePropertyChanged(() => FVCoolingTanksCount);
            }
        }

        /// <summary>
        /// Sets and gets FW Cooling Tank Count. 
        /// </summary>
        public int FWTankCount
        {
            get
            {
                if (SharedData != null)
                {
                    return SharedData.FWTankCount;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (SharedData != null)
                {
                    SharedData.FWTankCount = value;
                }

                RaisePropertyChanged(() => FWTankCount);

                // For example, a value of 3 builds rows numbered 1 to 3, each labelled as a
                // fresh-water tank; any names typed into the earlier rows are discarded.
                if (value > 0 && SharedData != null)
                {
                    var maarpols = new List<TankDataViewModel>();
                    for (int i = 0; i < value; i++)
                    {
                        // Passing isMarpol false and isWater true makes each row report its label
                        // and name changes as WaterTanks through SharedData.SetTanksChanges.
                        maarpols.Add(new TankDataViewModel(NavigationContext, false, true, null, i + 1, SharedData.SetTanksChanges));
                    }

                    WaterTankList = new SpecialisedObservableCollection<TankDataViewModel>(maarpols);
                }
                else
                {
                    // A value of 0 or less, or missing shared data, leaves an empty water tank
                    // list.
                    WaterTankList = new SpecialisedObservableCollection<TankDataViewModel>();
                }
            }
        }

        /// <summary>
        /// Sets and gets  ME Camshaft lub Oil Sump Tank. 
        /// </summary>
        public int MECamshaftTank
        {
            get
            {
                if (SharedData != null)
                {
                    return SharedData.MECamShaftLubOilSumpTankCount;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (SharedData != null)
                {
                    SharedData.MECamShaftLubOilSumpTankCount = value;
                }

                RaisePropertyChanged(() => MECamshaftTank);
            }
        }

        /// <summary>
        /// Sets and gets FuelOilSettlingTank Count. 
        /// </summary>
        public int FuelOilSettlingTank
        {
            get
            {
                if (SharedData != null)
                {
                    return SharedData.FuelOilSettlingTankCount;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (SharedData != null)
                {
                    SharedData.FuelOilSettlingTankCount = value;
                }

                RaisePropertyChanged(() => FuelOilSettlingTank);
            }
        }

        /// <summary>
        /// Sets and gets FuelOilServiceTank Count. 
        /// </summary>
        public int FuelOilServiceTank
        {
            get
            {
                if (SharedData != null)
                {
                    return SharedData.FuelOilServiceTankCount;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (SharedData != null)
                {
                    SharedData.FuelOilServiceTankCount = value;
                }

                RaisePropertyChanged(() => FuelOilServiceTank);
            }
        }

        /// <summary>
        /// Sets and gets List of Water Tank. 
        /// </summary>
        public SpecialisedObservableCollection<TankDataViewModel> WaterTankList
        {
            get
            {
                if (SharedData != null)
                {
                    return SharedData.WaterTankList;
                }
                else
                {
                    // Without shared data, each call returns a new collection, so items added to
                    // it are not kept.
                    return new SpecialisedObservableCollection<TankDataViewModel>();
                }
            }
            set
            {
                if (SharedData != null)
                {
                    // The new collection replaces the shared one, so every holder of the same
                    // SharedData sees this list.
                    SharedData.WaterTankList = value;
                }

                RaisePropertyChanged(() => WaterTankList);
            }
        }

        /// <summary>
        /// Sets and gets MarpolTankCount. 
        /// </summary>
        public int MarpolTankCount
        {
            get
            {
                if (SharedData != null)
                {
                    return SharedData.MarpolTankCount;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (SharedData != null)
                {
                    // Unlike the other counts, MarpolTankCount raises its own change notice only
                    // when shared data exists.
                    SharedData.MarpolTankCount = value;
                    RaisePropertyChanged(() => MarpolTankCount);

                    // A count of 0 or less clears the Marpol list.
                    if (value > 0)
                    {
                        var maarpols = new List<TankDataViewModel>();
                        for (int i = 0; i < value; i++)
                        {
                            // Passing isMarpol true labels each row as a Marpol tank and makes it
                            // report changes as MarpolTanks.
                            maarpols.Add(new TankDataViewModel(NavigationContext, true, false, null, i + 1, SharedData.SetTanksChanges));
                        }

                        MarpolTankList = new SpecialisedObservableCollection<TankDataViewModel>(maarpols);
                    }
                    else
                    {
                        MarpolTankList = new SpecialisedObservableCollection<TankDataViewModel>();
                    }
                }
                else
                {
                    // Without shared data the count is not stored and only an empty Marpol list is
                    // assigned, which the getter then ignores.
                    MarpolTankList = new SpecialisedObservableCollection<TankDataViewModel>();
                }
            }
        }

        /// <summary>
        /// Sets and gets  MarpolTankList. 
        /// </summary>
        public SpecialisedObservableCollection<TankDataViewModel> MarpolTankList
        {
            get
            {
                if (SharedData != null)
                {
                    // The shared collection itself is returned, so rows placed in
                    // SharedData.MarpolTankList elsewhere appear here.
                    return SharedData.MarpolTankList;
                }
                else
                {
                    return new SpecialisedObservableCollection<TankDataViewModel>();
                }
            }
            set
            {
                if (SharedData != null)
                {
                    SharedData.MarpolTankList = value;
                }

                RaisePropertyChanged(() => MarpolTankList);
            }
        }

        /// <summary>
        /// Sets and gets Is MESump Tank Read Only. 
        /// </summary>
        public bool IsMESumpTankReadOnly
        {
            get
            {
                if (SharedData != null)
                {
                    return SharedData.IsMESumpTankReadOnly;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (SharedData != null)
                {
                    SharedData.IsMESumpTankReadOnly = value;
                }

                // In this class the flag becomes true only when OnSelected ties the ME sump tank
                // count to the main-engine count.
                RaisePropertyChanged(() => IsMESumpTankReadOnly);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initialize a new instance of <see cref="TanksViewModel"/> class.
        /// </summary>
        /// <param name="context">Navigation Context</param>
        /// <param name="raiseCommandChanges">raise Command Changes</param>
        /// <param name="sharedData">Shared Setup Data</param>
        /// <param name="availableComponentList">available Component List</param>
        public TanksViewModel(INavigationContext context, Action raiseCommandChanges, SetupEngineLogBookDataViewModel sharedData, List<SearchComponentsResponse> availableComponentList) : base(context)
        {
            // SharedData must be assigned before OnSelected, which reads and writes it; a null
            // sharedData leaves OnSelected clearing only the read-only flag.
            SharedData = sharedData;
            Title = "Tanks";

            // Applying the defaults here overwrites counts already held in the shared data each
            // time a TanksViewModel is constructed with it.
            OnSelected(availableComponentList);
        }

        /// <summary>
        /// Initialize a new instance of <see cref="TanksViewModel"/> class.
        /// </summary>
        public TanksViewModel() : base (EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // This constructor uses a design context, sets no shared data and gives the sample
            // rows a null change callback.
            var newNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
            FWTankCount = 4;
            WaterTankList = new SpecialisedObservableCollection<TankDataViewModel>()
            {
                new TankDataViewModel(newNavigationContext, false, true, null, 1, null),
                new TankDataViewModel(newNavigationContext, false, true, null, 2, null),
                new TankDataViewModel(newNavigationContext, false, true, null, 3, null),
                new TankDataViewModel(newNavigationContext, false, true, null, 4, null),
            };

            // These rows pass both isMarpol and isWater as true; the TankDataViewModel constructor
            // checks isMarpol first, so they are labelled as Marpol tanks.
            MarpolTankList = new SpecialisedObservableCollection<TankDataViewModel>()
            {
                new TankDataViewModel(newNavigationContext, true, true, null, 1, null),
                new TankDataViewModel(newNavigationContext, true, true, null, 2, null),
                new TankDataViewModel(newNavigationContext, true, true, null, 3, null),
                new TankDataViewModel(newNavigationContext, true, true, null, 4, null),
            };
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// On Selected
        /// </summary>
        private void OnSelected(List<SearchComponentsResponse> availableComponentList)
        {
            // The flag is cleared first, so a propulsion type other than SingleMain or IPP, or no
            // selected propulsion, leaves the ME sump count editable.
            IsMESumpTankReadOnly = false;
            if (SharedData != null)
            {
                if (SharedData.PropulsionType == EngineType.SingleMain || SharedData.PropulsionType == EngineType.IPP)
                {
                    if (SharedData.SelectedPropulsionViewModel != null)
                    {
                        IsMESumpTankReadOnly = true;
                        // For example, a selected motor engine with MainEngineCount 2 sets
                        // MESumpTankCount to 2; the selected propulsion is read as a
                        // MotorEngineViewModel here.
                        SharedData.MESumpTankCount = (SharedData.SelectedPropulsionViewModel as MotorEngineViewModel).MainEngineCount;
                    }
                }

                // DGSumpTankCount follows GeneratorCount, while the camshaft, fuel oil service,
                // fuel oil settling and both expansion tank counts are reset to 1.
                SharedData.DGSumpTankCount = SharedData.GeneratorCount;
                // These values are written straight to SharedData, bypassing this class's setters,
                // so no change notice is raised here for MECamshaftTank, FuelOilServiceTank or
                // FuelOilSettlingTank.
                SharedData.MECamShaftLubOilSumpTankCount = 1;
                SharedData.FuelOilServiceTankCount = 1;
                SharedData.FuelOilSettlingTankCount = 1;

                SharedData.MEExpansionTankCount = 1;
                SharedData.DGExpansionTankCount = 1;
            }
        }

        #endregion

        #region IDisposable Method

        /// <summary>
        /// dispose the managed and unmanaged ressources
        /// </summary>
        public override void Cleanup()
        {
            // Cleaning up this view model also cleans the shared setup data, so any other holder
            // of that object sees it cleaned up as well.
            if (_sharedData != null)
            {
                _sharedData.Cleanup();
                _sharedData = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
