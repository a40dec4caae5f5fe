/*
 * Runs one wizard step, titled "AUX Machinery", where the user records which machinery is fitted,
 * how many units of each kind there are, and which planned maintenance component each unit row
 * links to. Nearly every value is read and written straight through the wizard's shared
 * SetupEngineLogBookDataViewModel, and each count setter rebuilds that kind's numbered rows there.
 * For the FWG and RO plants, the common-meter flags, meter counts and plant counts are derived
 * from one another. OnSelected recomputes meter availability each time the step is shown. On the
 * first visit it also fetches components through a cancellable service call, bracketed by a busy
 * callback. GoNext asks the shared data to take the machinery fields, and Cleanup releases the
 * fetched lists.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    /// <summary>
    /// State is split in two: values kept on SharedData outlive this step instance, while the
    /// availability flags and the component lists are held in fields and belong to this instance
    /// only.
    /// </summary>
    public class AUXMachineryViewModel : WizardStepViewModel
    {

        /// <summary>
        /// Busy callback passed to the constructor; OnSelected invokes it with true before the
        /// component search and with false after it.
        /// </summary>
        private Action<bool> _isBusyRaised;
        /// <summary>
        /// Backing fields for the two common-meter availability flags. Unlike most state here, they
        /// are not stored in shared data.
        /// </summary>
        private bool _isFWGCommonFlowMeterAvailable;
        private bool _isROCommonFlowMeterAvailable;
        /// <summary>
        /// Backing fields for the ten component lists. _fwgComponentList also tells OnSelected
        /// whether the search has already run.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponse> _fwgComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _roComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _foPurifierComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _loPurifierComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _doPurifierComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _mainAirCompressorComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _refCompressorComponentList;
        private SpecialisedObservableCollection<ComponentDetailViewModel> _refCompartmentMappingCollection;
        private SpecialisedObservableCollection<SearchComponentsResponse> _refCompartmentComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _acCompressorComponentList;
        private SpecialisedObservableCollection<SearchComponentsResponse> _accomodationBlowerComponentList;
        /// <summary>
        /// Most properties pass straight through to the wizard's shared data object, so every step
        /// sees the same values. With no shared data, getters return false, 0 or a new empty
        /// collection, and setters only raise change notification.
        /// </summary>
        public bool IsFWGFitted
        {
            get
            {
                // The as cast requires SharedData, when it is not null, to be a
                // SetupEngineLogBookDataViewModel. Any other type makes the cast null and the
                // member access throw. Every shared-data member below relies on the same cast.
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).IsFWGFitted;
                // A step built without shared data reads false here. The design-time constructor
                // avoids this by assigning SharedData before setting any property.
                return false;
            }

            // Storing this flag does not change IsFWGCommonFlowMeterAvailable. OnSelected combines
            // the flag with FWGPlantCount the next time the step is shown.
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).IsFWGFitted = value; }
                // RaisePropertyChanged fires unconditionally, unlike the Set helper used by the
                // field-backed properties. Bindings are therefore told of a change even when the
                // value is the same or nothing was stored.
                RaisePropertyChanged(() => IsFWGFitted);
            }
        }

        /// <summary>
        /// The number of FWG plants. Its setter is the entry point for three dependent values: the
        /// FWG mapping rows, IsFWGCommonFlowMeterAvailable, and FWGFlowMeterCount, which it sets
        /// either directly or through IsFWGCommonFlowMeterFitted.
        /// </summary>
        public int FWGPlantCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).FWGPlantCount;
                return 0;
            }

            // Changing the plant count throws away the existing per-plant mapping rows and builds
            // new ones numbered from 1. Any equipment already linked is lost, even if the count is
            // set to the value it already has.
            set
            {
                // The count is stored before the rows are rebuilt, so the FWGPlantCount read in
                // the branch below already returns the new value.
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).FWGPlantCount = value; }
                RaisePropertyChanged(() => IsFWGFitted);
                // The new collection is assigned through the FWGMappingCollection property. It
                // therefore replaces the one held in shared data, and bindings get one
                // notification for the swap. The loop then adds rows by reading that same instance
                // back.
                FWGMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    // Rows are numbered i + 1 and share one label, so a value of 3 creates rows 1,
                    // 2 and 3. A negative value skips the loop and leaves the collection empty.
                    FWGMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "FWG Equipment"));
                }

                // The flow-meter count follows the plant count. For example, 3 plants with a
                // common meter give 1 meter, and 3 plants without one give 3 meters. With 0 or 1
                // plant the common-meter option is turned off and forced to fitted, which sets the
                // meter count to 1.
                if (value > 1)
                {
                    IsFWGCommonFlowMeterAvailable = true;
                    if (IsFWGCommonFlowMeterFitted)
                    {
                        FWGFlowMeterCount = 1;
                    }
                    else
                    {
                        // The plant count is read back through the getter, which returns the value
                        // stored above. With no shared data it would read 0.
                        FWGFlowMeterCount = FWGPlantCount;
                    }
                }
                else
                {
                    IsFWGCommonFlowMeterAvailable = false;
                    // Assigning true runs the IsFWGCommonFlowMeterFitted setter, so the meter
                    // count is updated there rather than in this branch. Availability is cleared
                    // first.
                    IsFWGCommonFlowMeterFitted = true;
                }
            }
        }

        /// <summary>
        /// This flag is kept on this step, not in the shared data, and is recomputed on selection
        /// and whenever the plant count changes.
        /// </summary>
        public bool IsFWGCommonFlowMeterAvailable
        {
            // A plain field, so a new step instance starts at false until OnSelected or a plant
            // count change sets it. Set raises change notification only when the value actually
            // changes.
            get { return _isFWGCommonFlowMeterAvailable; }
            set
            {
                Set(() => IsFWGCommonFlowMeterAvailable, ref _isFWGCommonFlowMeterAvailable, value);
            }
        }


        /// <summary>
        /// Whether one meter serves all FWG plants. The plant count setter both reads and writes
        /// this flag, and every write rewrites FWGFlowMeterCount.
        /// </summary>
        public bool IsFWGCommonFlowMeterFitted
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).IsFWGCommonFlowMeterFitted;
                return false;
            }

            // Setting this flag also sets the meter count: true gives 1 meter, false gives one
            // meter per plant. The plant count setter depends on this, because it assigns the flag
            // in its single-plant branch.
            set
            {
                // The flag is stored and announced before the meter count is rewritten, so shared
                // data holds the flag and its matching count together.
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).IsFWGCommonFlowMeterFitted = value; }
                RaisePropertyChanged(() => IsFWGCommonFlowMeterFitted);

                if (value)
                {
                    FWGFlowMeterCount = 1;
                }
                else
                {
                    // With 4 plants this gives 4 meters, and with 0 plants it gives 0. The value
                    // is read through FWGPlantCount, so it follows whatever count shared data
                    // holds at this moment.
                    FWGFlowMeterCount = FWGPlantCount;
                }
            }
        }

        /// <summary>
        /// Written by the two setters above. It can also be set directly, which changes no rows and
        /// no flags, so the next plant count or common-meter change overwrites a value entered
        /// here.
        /// </summary>
        public int FWGFlowMeterCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).FWGFlowMeterCount;
                return 0;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).FWGFlowMeterCount = value; }
                // Notification is raised for this property only. Nothing else in this class reacts
                // to it.
                RaisePropertyChanged(() => FWGFlowMeterCount);

            }
        }

        /// <summary>
        /// Stored only. OnSelected derives IsROCommonFlowMeterAvailable from this flag and
        /// ROPlantCount the next time the step is shown.
        /// </summary>
        public bool IsROFitted
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).IsROFitted;
                return false;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).IsROFitted = value; }
                RaisePropertyChanged(() => IsROFitted);
            }
        }

        /// <summary>
        /// The number of RO plants. It drives the RO rows, IsROCommonFlowMeterAvailable and
        /// ROFlowMeterCount.
        /// </summary>
        public int ROPlantCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).ROPlantCount;
                return 0;
            }

            // This mirrors FWGPlantCount. The RO mapping rows are rebuilt from 1, and the
            // flow-meter availability and count are derived the same way.
            set
            {
                // Stored first so that the ROPlantCount read in the branch below returns the new
                // count.
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).ROPlantCount = value; }
                RaisePropertyChanged(() => ROPlantCount);
                ROMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    // Each row gets the number i + 1 and the RO label, so 2 plants give rows 1 and
                    // 2.
                    ROMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "RO Equipment"));
                }

                if (value > 1)
                {
                    IsROCommonFlowMeterAvailable = true;
                    if (IsROCommonFlowMeterFitted)
                    {
                        ROFlowMeterCount = 1;
                    }
                    else
                    {
                        // For example, 3 RO plants without a common meter give ROFlowMeterCount 3.
                        ROFlowMeterCount = ROPlantCount;
                    }
                }
                else
                {
                    IsROCommonFlowMeterAvailable = false;
                    // Runs the IsROCommonFlowMeterFitted setter, which sets ROFlowMeterCount to 1.
                    // Zero or one RO plant therefore ends with one meter.
                    IsROCommonFlowMeterFitted = true;
                }
            }
        }
        /// <summary>
        /// Backed by a field like its FWG counterpart, so it starts at false in each new step
        /// instance.
        /// </summary>
        public bool IsROCommonFlowMeterAvailable
        {
            get { return _isROCommonFlowMeterAvailable; }
            set
            {
                Set(() => IsROCommonFlowMeterAvailable, ref _isROCommonFlowMeterAvailable, value);
            }
        }


        /// <summary>
        /// The ROPlantCount setter reads this flag when there is more than one plant and forces it
        /// to true otherwise.
        /// </summary>
        public bool IsROCommonFlowMeterFitted
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).IsROCommonFlowMeterFitted;
                return false;
            }

            // True gives a single RO flow meter; false gives one meter per RO plant.
            set
            {
                // The flag is stored and announced before ROFlowMeterCount is recalculated below.
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).IsROCommonFlowMeterFitted = value; }
                RaisePropertyChanged(() => IsROCommonFlowMeterFitted);

                if (value)
                {
                    ROFlowMeterCount = 1;
                }
                else
                {
                    // Here 0 plants give 0 meters and 5 plants give 5.
                    ROFlowMeterCount = ROPlantCount;
                }
            }
        }

        /// <summary>
        /// Derived by the two setters above. A direct assignment is overwritten by the next change
        /// to either of them.
        /// </summary>
        public int ROFlowMeterCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).ROFlowMeterCount;
                return 0;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).ROFlowMeterCount = value; }
                RaisePropertyChanged(() => ROFlowMeterCount);

            }
        }

        /// <summary>
        /// The public name of this count's rows differs from their shared data name:
        /// FOPurifierMappingCollection is stored as FuelPurifierMappingCollection there.
        /// </summary>
        public int FuelPurifiersCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).FuelPurifiersCount;
                return 0;
            }

            // Setting any unit count below this point replaces the matching mapping collection
            // with one fresh row per unit, numbered from 1. A count of 0 or less leaves it empty.
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).FuelPurifiersCount = value; }
                RaisePropertyChanged(() => FuelPurifiersCount);
                // Assigning a fresh collection drops every row and any component picked on it,
                // even when the count has not changed.
                FOPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    // With 4 purifiers the loop adds rows numbered 1 to 4, each with the FO
                    // purifier label.
                    FOPurifierMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "FO Purifier"));
                }
            }
        }

        /// <summary>
        /// Backed in shared data by LubOilPurifiersCount, with its rows kept in
        /// LubPurifierMappingCollection.
        /// </summary>
        public int LubOilPurifiersCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).LubOilPurifiersCount;
                return 0;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).LubOilPurifiersCount = value; }
                RaisePropertyChanged(() => LubOilPurifiersCount);
                LOPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    // A count of 2 gives rows 1 and 2.
                    LOPurifierMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "LO Purifier"));

                }
            }
        }

        /// <summary>
        /// The rows for this count are stored in shared data as DieselPurifierMappingCollection.
        /// </summary>
        public int DieselOilPurifiersCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).DieselOilPurifiersCount;
                return 0;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).DieselOilPurifiersCount = value; }
                RaisePropertyChanged(() => DieselOilPurifiersCount);
                DOPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    DOPurifierMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "DO Purifier"));
                }
            }
        }

        /// <summary>
        /// Stored only. MainCompressorCount builds rows whether or not this flag is true, and this
        /// class never checks the two against each other.
        /// </summary>
        public bool IsMainCompressorAvailable
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).IsMainCompressorAvailable;
                return false;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).IsMainCompressorAvailable = value; }
                RaisePropertyChanged(() => IsMainCompressorAvailable);
            }
        }

        /// <summary>
        /// Its rows are kept in shared data under MainCompressorMappingCollection.
        /// </summary>
        public int MainCompressorCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).MainCompressorCount;
                return 0;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).MainCompressorCount = value; }
                RaisePropertyChanged(() => MainCompressorCount);
                MainAirCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    // Two compressors give rows 1 and 2.
                    MainAirCompressorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Main Air Compressor"));
                }
            }
        }

        /// <summary>
        /// Like the other availability flags, it has no effect on the count or the rows.
        /// </summary>
        public bool IsRefCompressorAvailable
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).IsRefCompressorAvailable;
                return false;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).IsRefCompressorAvailable = value; }
                RaisePropertyChanged(() => IsRefCompressorAvailable);
            }
        }

        public int RefCompressorCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).RefCompressorCount;
                return 0;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).RefCompressorCount = value; }
                RaisePropertyChanged(() => RefCompressorCount);
                // The rows are replaced even when the count is unchanged.
                RefCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    RefCompressorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Ref Compressor"));
                }

            }
        }
        /// <summary>
        /// Stored only. RefCompartmentCount still builds both of its collections when this flag is
        /// false.
        /// </summary>
        public bool IsRefCompartmentAvailable
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).IsRefCompartmentAvailable;
                return false;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).IsRefCompartmentAvailable = value; }
                RaisePropertyChanged(() => IsRefCompartmentAvailable);
            }
        }

        /// <summary>
        /// The only count that drives two collections. Both are rebuilt in the same setter, which
        /// keeps them the same length.
        /// </summary>
        public int RefCompartmentCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).RefCompartmentCount;
                return 0;
            }

            // A new compartment count rebuilds two collections with the same length: one row per
            // compartment to link to equipment, and one name row per compartment. Names entered
            // earlier are discarded.
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).RefCompartmentCount = value; }
                RaisePropertyChanged(() => RefCompartmentCount);
                // The mapping rows are rebuilt first, then the name rows, and both loops run value
                // times.
                RefCompartmentMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    RefCompartmentMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Ref Compartment"));
                }

                // Assigned through RefCompartments, so the new list replaces the one in shared
                // data.
                RefCompartments = new SpecialisedObservableCollection<TankDataViewModel>();
                for (int i = 0; i < value; i++)
                {
                    // Each name row is numbered i + 1 and carries the same label. A count of 2
                    // yields two rows with no name set here.
                    RefCompartments.Add(new TankDataViewModel(NavigationContext, false, "Name of Compartment", (i + 1)));
                }
            }
        }
        /// <summary>
        /// With no shared data, each read returns a new empty collection, so items added to it are
        /// not kept.
        /// </summary>
        public SpecialisedObservableCollection<TankDataViewModel> RefCompartments
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).RefCompartments;
                return new SpecialisedObservableCollection<TankDataViewModel>();
            }
            // Assigning a whole collection replaces the one in shared data. Both the count setter
            // and the design-time constructor put names in place this way.
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).RefCompartments = value; }
                RaisePropertyChanged(() => RefCompartments);
            }
        }

        public bool IsAirConditionAvailable
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).IsAirConditionAvailable;
                return false;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).IsAirConditionAvailable = value; }
                RaisePropertyChanged(() => IsAirConditionAvailable);
            }
        }

        /// <summary>
        /// Drives the AC compressor rows, which are stored in shared data as
        /// AirConditionMappingCollection.
        /// </summary>
        public int AirConditionCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).AirConditionCount;
                return 0;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).AirConditionCount = value; }
                RaisePropertyChanged(() => AirConditionCount);
                ACCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    // A count of 2 gives rows 1 and 2 with the AC compressor label.
                    ACCompressorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "AC Compressor"));
                }
            }
        }

        public bool IsAccomodationBlowerAvailable
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).IsAccomodationBlowerAvailable;
                return false;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).IsAccomodationBlowerAvailable = value; }
                RaisePropertyChanged(() => IsAccomodationBlowerAvailable);
            }
        }

        /// <summary>
        /// The number of blowers. Its rows are kept in AccomodationBlowerMappingCollection in
        /// shared data.
        /// </summary>
        public int AccomodationBlowerCount
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).AccomodationBlowerCount;
                return 0;
            }

            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).AccomodationBlowerCount = value; }
                RaisePropertyChanged(() => AccomodationBlowerCount);
                // Any component linked to a blower row is dropped here together with the row.
                AccomodationBlowerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                for (int i = 0; i < value; i++)
                {
                    AccomodationBlowerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Accomodation Blower"));
                }
            }
        }

        /// <summary>
        /// The mapping collections live in the shared data, so the one-row-per-unit layout built by
        /// the count setters is still there when the wizard moves between steps.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> FWGMappingCollection
        {
            // Without shared data, the count setters write rows into throwaway collections. For
            // FWGPlantCount = 2, the assignment is lost and each Add goes to a fresh empty
            // collection returned here, so a later read still gives 0 rows.
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).FWGMappingCollection;
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).FWGMappingCollection = value; }
                // Notification is raised even without shared data, so bindings re-read the
                // property and receive a new empty collection.
                RaisePropertyChanged(() => FWGMappingCollection);
            }
        }

        /// <summary>
        /// The component lists are held only by this step. They are filled from the search in
        /// OnSelected and released in Cleanup.
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponse> FWGComponentList
        {
            get
            {
                // Null until OnSelected assigns it. OnSelected tests this value to decide whether
                // to search.
                return _fwgComponentList;
            }
            set
            {
                // Set compares the old and new references and raises notification only when they
                // differ.
                Set(() => FWGComponentList, ref _fwgComponentList, value);
            }
        }
        /// <summary>
        /// The same pass-through pattern as FWGMappingCollection, applied to the RO rows.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> ROMappingCollection
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).ROMappingCollection;
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).ROMappingCollection = value; }
                RaisePropertyChanged(() => ROMappingCollection);
            }
        }

        /// <summary>
        /// Filled in the same OnSelected pass as FWGComponentList. Unlike that list it is never
        /// tested, so after a failed first search it stays null.
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponse> ROComponentList
        {
            get
            {
                return _roComponentList;
            }
            set
            {
                Set(() => ROComponentList, ref _roComponentList, value);
            }
        }

        public SpecialisedObservableCollection<ComponentDetailViewModel> FOPurifierMappingCollection
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).FuelPurifierMappingCollection;
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).FuelPurifierMappingCollection = value; }
                RaisePropertyChanged(() => FOPurifierMappingCollection);
            }
        }

        /// <summary>
        /// Built from the same search result as every other component list.
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponse> FOPurifierComponentList
        {
            get
            {
                return _foPurifierComponentList;
            }
            set
            {
                Set(() => FOPurifierComponentList, ref _foPurifierComponentList, value);
            }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> LOPurifierMappingCollection
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).LubPurifierMappingCollection;
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).LubPurifierMappingCollection = value; }
                RaisePropertyChanged(() => LOPurifierMappingCollection);
            }
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> LOPurifierComponentList
        {
            get
            {
                return _loPurifierComponentList;
            }
            set
            {
                Set(() => LOPurifierComponentList, ref _loPurifierComponentList, value);
            }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> DOPurifierMappingCollection
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).DieselPurifierMappingCollection;
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).DieselPurifierMappingCollection = value; }
                RaisePropertyChanged(() => DOPurifierMappingCollection);
            }
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> DOPurifierComponentList
        {
            get
            {
                return _doPurifierComponentList;
            }
            set
            {
                Set(() => DOPurifierComponentList, ref _doPurifierComponentList, value);
            }
        }
        /// <summary>
        /// Backed by MainCompressorMappingCollection in shared data. Its rows come from the
        /// MainCompressorCount setter.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> MainAirCompressorMappingCollection
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).MainCompressorMappingCollection;
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).MainCompressorMappingCollection = value; }
                RaisePropertyChanged(() => MainAirCompressorMappingCollection);
            }
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> MainAirCompressorComponentList
        {
            get
            {
                return _mainAirCompressorComponentList;
            }
            set
            {
                Set(() => MainAirCompressorComponentList, ref _mainAirCompressorComponentList, value);
            }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> RefCompressorMappingCollection
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).RefCompressorMappingCollection;
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).RefCompressorMappingCollection = value; }
                RaisePropertyChanged(() => RefCompressorMappingCollection);
            }
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> RefCompressorComponentList
        {
            get
            {
                return _refCompressorComponentList;
            }
            set
            {
                Set(() => RefCompressorComponentList, ref _refCompressorComponentList, value);
            }
        }
        /// <summary>
        /// Filled by RefCompartmentCount together with RefCompartments, so both hold one row per
        /// compartment until one of them is replaced on its own.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> RefCompartmentMappingCollection
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).RefCompartmentMappingCollection;
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).RefCompartmentMappingCollection = value; }
                RaisePropertyChanged(() => RefCompartmentMappingCollection);
            }
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> RefCompartmentComponentList
        {
            get
            {
                return _refCompartmentComponentList;
            }
            set
            {
                Set(() => RefCompartmentComponentList, ref _refCompartmentComponentList, value);
            }
        }
        /// <summary>
        /// Backed by AirConditionMappingCollection in shared data.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> ACCompressorMappingCollection
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).AirConditionMappingCollection;
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).AirConditionMappingCollection = value; }
                RaisePropertyChanged(() => ACCompressorMappingCollection);
            }
        }

        public SpecialisedObservableCollection<SearchComponentsResponse> ACCompressorComponentList
        {
            get
            {
                return _acCompressorComponentList;
            }
            set
            {
                Set(() => ACCompressorComponentList, ref _acCompressorComponentList, value);
            }
        }
        public SpecialisedObservableCollection<ComponentDetailViewModel> AccomodationBlowerMappingCollection
        {
            get
            {
                if (SharedData != null) return (SharedData as SetupEngineLogBookDataViewModel).AccomodationBlowerMappingCollection;
                return new SpecialisedObservableCollection<ComponentDetailViewModel>();
            }
            set
            {
                if (SharedData != null) { (SharedData as SetupEngineLogBookDataViewModel).AccomodationBlowerMappingCollection = value; }
                RaisePropertyChanged(() => AccomodationBlowerMappingCollection);
            }
        }

        /// <summary>
        /// The last of the ten component lists that OnSelected fills and Cleanup releases.
        /// </summary>
        public SpecialisedObservableCollection<SearchComponentsResponse> AccomodationBlowerComponentList
        {
            get
            {
                return _accomodationBlowerComponentList;
            }
            set
            {
                Set(() => AccomodationBlowerComponentList, ref _accomodationBlowerComponentList, value);
            }
        }
        /// <summary>
        /// Initializes a new instance of the AUXMachineryViewModel class.
        /// </summary>
        public AUXMachineryViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData, Action<bool> isBusyRaised)
            : base(context, "AUX Machinery", raiseCommandChangesAction, sharedData)
        {
            // Kept for OnSelected, which reports the start and end of the component search through
            // it.
            _isBusyRaised = isBusyRaised;
        }

        /// <summary>
        /// Design-time constructor. It creates its own shared data so the bindings have sample
        /// values. Counts are set before RefCompartments because the RefCompartmentCount setter
        /// replaces that collection.
        /// </summary>
        public AUXMachineryViewModel()
            : base(NavigationContext.DesignContext(), "AUX Machinery", null, null)
        {
            // Assigned before any property, because every setter below writes through SharedData.
            // Without it, the values and rows set here would be discarded.
            SharedData = new SetupEngineLogBookDataViewModel();
            this.IsFWGFitted = true;
            // Two plants take the greater-than-one branch, so the common-meter choice is offered.
            // The meter count is then set from the common-meter flag already held in the new
            // shared data.
            this.FWGPlantCount = 2;
            this.IsROFitted = true;
            // The same applies to RO: with two plants, the common-meter choice is offered.
            this.ROPlantCount = 2;
            // Each count of 4 builds four numbered rows for that purifier type.
            this.FuelPurifiersCount = 4;
            this.LubOilPurifiersCount = 4;
            this.DieselOilPurifiersCount = 4;
            this.IsMainCompressorAvailable = true;
            this.MainCompressorCount = 2;
            this.IsRefCompressorAvailable = true;
            this.RefCompressorCount = 2;
            this.IsRefCompartmentAvailable = true;
            // Creates two compartment mapping rows and two unnamed name rows. The name rows are
            // replaced by the sample list below.
            this.RefCompartmentCount = 2;
            this.IsAirConditionAvailable = true;
            this.AirConditionCount = 2;
            this.IsAccomodationBlowerAvailable = true;
            this.AccomodationBlowerCount = 2;
            // The sample compartment names are assigned after RefCompartmentCount, so these four
            // rows replace the two blank rows that setter created.
            var refCompartments = new SpecialisedObservableCollection<TankDataViewModel>();
            // Each sample row uses the design context and a number from 1 to 4.
            refCompartments.Add(new TankDataViewModel(NavigationContext.DesignContext(), false, "Name of Compartment", 1) { TankName = "Fish" });
            refCompartments.Add(new TankDataViewModel(NavigationContext.DesignContext(), false, "Name of Compartment", 2) { TankName = "Meat" });
            refCompartments.Add(new TankDataViewModel(NavigationContext.DesignContext(), false, "Name of Compartment", 3) { TankName = "Dairy" });
            refCompartments.Add(new TankDataViewModel(NavigationContext.DesignContext(), false, "Name of Compartment", 4) { TankName = "Fruits" });
            // Goes through the RefCompartments setter, so the list is stored in shared data and
            // bindings are notified. RefCompartmentCount is not changed here and stays 2.
            this.RefCompartments=refCompartments;
        }
        /// <summary>
        /// Runs each time the step is shown. The flow-meter availability flags are recomputed every
        /// time, but the component search only runs while FWGComponentList is still null, so it
        /// happens once per instance unless Cleanup has cleared the lists.
        /// </summary>
        protected async override void OnSelected()
        {

            // Offering one shared flow meter makes sense only when fresh water generation is
            // fitted and there is more than one plant. With a single plant, or none fitted, the
            // choice is hidden.
            if (this.IsFWGFitted && this.FWGPlantCount > 1)
            {
                IsFWGCommonFlowMeterAvailable = true;
            }
            else
            {
                IsFWGCommonFlowMeterAvailable = false;
            }

            // The same rule applies to RO. For example, fitted with 1 plant gives false, fitted
            // with 3 gives true, and not fitted gives false whatever the count.
            if (this.IsROFitted && this.ROPlantCount > 1)
            {
                IsROCommonFlowMeterAvailable = true;
            }
            else
            {
                IsROCommonFlowMeterAvailable = false;
            }

            // FWGComponentList works as the "already loaded" marker for every component list. It
            // is set to an empty collection before the await so that selecting the step again
            // while the search is still running does not start a second search.
            if (FWGComponentList == null)
            {
                FWGComponentList=new SpecialisedObservableCollection<SearchComponentsResponse>();
                // The search asks for components of this vessel in the planned maintenance module.
                // The -1 values are passed for the assigned and critical filters.
                SearchComponentsRequest searchRequest = new SearchComponentsRequest
                {
                    VesselId = (SharedData as SetupEngineLogBookDataViewModel).VesselId,
                    SyatemAreaId = "GLAS00000096",
                    IsAssigned = -1,
                    IsCritical = -1,
                    ModuleId = EnumsHelper.GetKeyValue(VesselModules.PlannedMain)
                };
                // Only the first page of results is requested.
                PagedRequest pagerequest = new PagedRequest();
                // Only the page number is set. Other paging values keep whatever PagedRequest
                // starts with.
                pagerequest.PageNumber = 1;
                // Stays null unless the call returns a non-empty result. The code after the try
                // block uses this null to choose the failure path.
                List<SearchComponentsResponse> componentsResponseList = null;
                // Any earlier token is released before a new one is taken, so a search left over
                // from a previous selection can be cancelled rather than run alongside this one.
                ReleaseCurrentCancelationToken();
                // The token is passed to GetComponentsSearch. If the call throws on cancellation,
                // the OperationCanceledException handler below takes it.
                var token = GetCurrentCancellationToken();
                // The busy callback is optional. The design-time constructor never sets it, so
                // every call on it checks for null.
                if (_isBusyRaised != null)
                {
                    // Raised before the await, so the busy state covers the whole wait for the
                    // service.
                    _isBusyRaised.Invoke(true);
                }

                // Cancellation and service errors are caught here. In that case componentsResponseList stays
                // null, the lists keep their current values, FWGComponentList is reset so the next
                // visit searches again, and the busy flag is still cleared below.
                try
                {
                    // Wraps the paging settings and the search filters into one request for the
                    // core API.
                    var corePagedRequest = new CorePagedRequest<SearchComponentsRequest>(pagerequest, searchRequest);
                    // OnSelected is async void, so its caller cannot await it and carries on while
                    // this search is pending. The code after this line runs once the search
                    // completes or throws.
                    var result = await VMService.DataService.VesselServiceCoreAPI.GetComponentsSearch(corePagedRequest, token);
                    // A null result, a null payload or an empty payload all leave
                    // componentsResponseList null, so the lists below are not replaced.
                    if (result != null && result.Result != null && result.Result.Any())
                    {
                        componentsResponseList = result.Result;
                    }
                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception)
                {

                }
                // Each equipment type gets its own collection built from the same filtered search
                // result. A selection list for one type can then change without affecting the
                // others.
                if (componentsResponseList != null && componentsResponseList.Any())
                {
                    // Replacing FWGComponentList with a non-null list keeps the loaded marker set,
                    // so later selections skip the search. Each of the ten lists gets its own
                    // collection object, built by a separate Where pass over the same result.
                    FWGComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == ""));
                    ROComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == ""));
                    FOPurifierComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == ""));
                    LOPurifierComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == ""));
                    DOPurifierComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == ""));
                    MainAirCompressorComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == ""));
                    RefCompressorComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == ""));
                    RefCompartmentComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == ""));
                    ACCompressorComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == ""));
                    AccomodationBlowerComponentList = new SpecialisedObservableCollection<SearchComponentsResponse>(componentsResponseList.Where(x => x.SystemAreaId == ""));
                    // These loops run only when there is at least one unit and a mapping
                    // collection. Rows with no component or an empty ComponentId are left as they
                    // are.
                    if (this.FWGPlantCount > 0 && this.FWGMappingCollection != null)
                    {
                        foreach (var fwg in FWGMappingCollection)
                        {
                            if (fwg.ComponentDetail != null)
                            {
                                if (!string.IsNullOrEmpty(fwg.ComponentDetail.ComponentId))
                                {
                                    // Finds the first row in the same collection whose component
                                    // has the same ComponentId and gives that row's detail to the
                                    // current row. If rows 1 and 3 both hold components with
                                    // ComponentId "A", row 1 finds itself and row 3 receives row
                                    // 1's ComponentDetail object. A row with a unique id gets its
                                    // own detail back.
                                    var selectedComponent = FWGMappingCollection.Where(x => (x.ComponentDetail != null && x.ComponentDetail.ComponentId == fwg.ComponentDetail.ComponentId)).FirstOrDefault();
                                    if (selectedComponent != null)
                                    {
                                        // Only a property of the item changes, not the collection,
                                        // so the foreach enumeration stays valid.
                                        fwg.ComponentDetail = selectedComponent.ComponentDetail;
                                    }
                                }
                            }
                        }
                    }

                    // The same lookup over the RO rows, guarded by ROPlantCount.
                    if (this.ROPlantCount > 0 && this.ROMappingCollection != null)
                    {
                        foreach (var ro in ROMappingCollection)
                        {
                            if (ro.ComponentDetail != null)
                            {
                                if (!string.IsNullOrEmpty(ro.ComponentDetail.ComponentId))
                                {
                                    var selectedComponent = ROMappingCollection.Where(x => (x.ComponentDetail != null && x.ComponentDetail.ComponentId == ro.ComponentDetail.ComponentId)).FirstOrDefault();
                                    if (selectedComponent != null)
                                    {
                                        ro.ComponentDetail = selectedComponent.ComponentDetail;
                                    }
                                }
                            }
                        }
                    }
                    // The FO purifier rows, guarded by FuelPurifiersCount.
                    if (this.FuelPurifiersCount > 0 && this.FOPurifierMappingCollection != null)
                    {
                        foreach (var foPurifier in FOPurifierMappingCollection)
                        {
                            if (foPurifier.ComponentDetail != null)
                            {
                                if (!string.IsNullOrEmpty(foPurifier.ComponentDetail.ComponentId))
                                {
                                    var selectedComponent = FOPurifierMappingCollection.Where(x => (x.ComponentDetail != null && x.ComponentDetail.ComponentId == foPurifier.ComponentDetail.ComponentId)).FirstOrDefault();
                                    if (selectedComponent != null)
                                    {
                                        foPurifier.ComponentDetail = selectedComponent.ComponentDetail;
                                    }
                                }
                            }
                        }
                    }

                    // The LO purifier rows, guarded by LubOilPurifiersCount.
                    if (this.LubOilPurifiersCount > 0 && this.LOPurifierMappingCollection != null)
                    {
                        foreach (var loPurifier in LOPurifierMappingCollection)
                        {
                            if (loPurifier.ComponentDetail != null)
                            {
                                if (!string.IsNullOrEmpty(loPurifier.ComponentDetail.ComponentId))
                                {
                                    var selectedComponent = LOPurifierMappingCollection.Where(x => (x.ComponentDetail != null && x.ComponentDetail.ComponentId == loPurifier.ComponentDetail.ComponentId)).FirstOrDefault();
                                    if (selectedComponent != null)
                                    {
                                        loPurifier.ComponentDetail = selectedComponent.ComponentDetail;
                                    }
                                }
                            }
                        }
                    }

                    // The DO purifier rows, guarded by DieselOilPurifiersCount.
                    if (this.DieselOilPurifiersCount > 0 && this.DOPurifierMappingCollection != null)
                    {
                        foreach (var doPurifier in DOPurifierMappingCollection)
                        {
                            if (doPurifier.ComponentDetail != null)
                            {
                                if (!string.IsNullOrEmpty(doPurifier.ComponentDetail.ComponentId))
                                {
                                    var selectedComponent = DOPurifierMappingCollection.Where(x => (x.ComponentDetail != null && x.ComponentDetail.ComponentId == doPurifier.ComponentDetail.ComponentId)).FirstOrDefault();
                                    if (selectedComponent != null)
                                    {
                                        doPurifier.ComponentDetail = selectedComponent.ComponentDetail;
                                    }
                                }
                            }
                        }
                    }

                    // The main air compressor rows, guarded by MainCompressorCount.
                    if (this.MainCompressorCount > 0 && this.MainAirCompressorMappingCollection != null)
                    {
                        foreach (var mainCompressor in MainAirCompressorMappingCollection)
                        {
                            if (mainCompressor.ComponentDetail != null)
                            {
                                if (!string.IsNullOrEmpty(mainCompressor.ComponentDetail.ComponentId))
                                {
                                    var selectedComponent = MainAirCompressorMappingCollection.Where(x => (x.ComponentDetail != null && x.ComponentDetail.ComponentId == mainCompressor.ComponentDetail.ComponentId)).FirstOrDefault();
                                    if (selectedComponent != null)
                                    {
                                        mainCompressor.ComponentDetail = selectedComponent.ComponentDetail;
                                    }
                                }
                            }
                        }
                    }

                    // The ref compressor rows, guarded by RefCompressorCount.
                    if (this.RefCompressorCount > 0 && this.RefCompressorMappingCollection != null)
                    {
                        foreach (var refCompressor in RefCompressorMappingCollection)
                        {
                            if (refCompressor.ComponentDetail != null)
                            {
                                if (!string.IsNullOrEmpty(refCompressor.ComponentDetail.ComponentId))
                                {
                                    var selectedComponent = RefCompressorMappingCollection.Where(x => (x.ComponentDetail != null && x.ComponentDetail.ComponentId == refCompressor.ComponentDetail.ComponentId)).FirstOrDefault();
                                    if (selectedComponent != null)
                                    {
                                        refCompressor.ComponentDetail = selectedComponent.ComponentDetail;
                                    }
                                }
                            }
                        }
                    }

                    // Only the ref compartment mapping rows are covered here. The RefCompartments
                    // name rows are not touched by this pass.
                    if (this.RefCompartmentCount > 0 && this.RefCompartmentMappingCollection != null)
                    {
                        foreach (var refCompartment in RefCompartmentMappingCollection)
                        {
                            if (refCompartment.ComponentDetail != null)
                            {
                                if (!string.IsNullOrEmpty(refCompartment.ComponentDetail.ComponentId))
                                {
                                    var selectedComponent = RefCompartmentMappingCollection.Where(x => (x.ComponentDetail != null && x.ComponentDetail.ComponentId == refCompartment.ComponentDetail.ComponentId)).FirstOrDefault();
                                    if (selectedComponent != null)
                                    {
                                        refCompartment.ComponentDetail = selectedComponent.ComponentDetail;
                                    }
                                }
                            }
                        }
                    }

                    // The AC compressor rows, guarded by AirConditionCount.
                    if (this.AirConditionCount > 0 && this.ACCompressorMappingCollection != null)
                    {
                        foreach (var acCompressor in ACCompressorMappingCollection)
                        {
                            if (acCompressor.ComponentDetail != null)
                            {
                                if (!string.IsNullOrEmpty(acCompressor.ComponentDetail.ComponentId))
                                {
                                    var selectedComponent = ACCompressorMappingCollection.Where(x => (x.ComponentDetail != null && x.ComponentDetail.ComponentId == acCompressor.ComponentDetail.ComponentId)).FirstOrDefault();
                                    if (selectedComponent != null)
                                    {
                                        acCompressor.ComponentDetail = selectedComponent.ComponentDetail;
                                    }
                                }
                            }
                        }
                    }

                    // The blower rows, guarded by AccomodationBlowerCount. This is the last of the
                    // ten passes.
                    if (this.AccomodationBlowerCount > 0 && this.AccomodationBlowerMappingCollection != null)
                    {
                        foreach (var blower in AccomodationBlowerMappingCollection)
                        {
                            if (blower.ComponentDetail != null)
                            {
                                if (!string.IsNullOrEmpty(blower.ComponentDetail.ComponentId))
                                {
                                    var selectedComponent = AccomodationBlowerMappingCollection.Where(x => (x.ComponentDetail != null && x.ComponentDetail.ComponentId == blower.ComponentDetail.ComponentId)).FirstOrDefault();
                                    if (selectedComponent != null)
                                    {
                                        blower.ComponentDetail = selectedComponent.ComponentDetail;
                                    }
                                }
                            }
                        }
                    }
                    
                }
                else
                {
                    // Nothing was loaded, so the next visit searches again.
                    FWGComponentList = null;
                }

                // Both handlers above swallow their exceptions, so a failed or cancelled search
                // still reaches this point and clears the busy state.
                if (_isBusyRaised != null)
                {
                    _isBusyRaised.Invoke(false);
                }
            }

            // The base selection logic runs after the search has finished or been cancelled,
            // because this method awaits the search before reaching this call.
            base.OnSelected();
        }

        /// <summary>
        /// This step has no required inputs, so both navigation directions are always allowed.
        /// </summary>
        public override bool CanGoNext()
        {
            // Returning true means the wizard never holds the user on this step, even when every
            // count is 0 or the component search failed.
            return true;
        }

        /// <summary>
        /// Moving forward copies this step's values into the shared data's auxiliary machinery
        /// fields. Going back does not copy anything.
        /// </summary>
        public override void GoNext()
        {
            (SharedData as SetupEngineLogBookDataViewModel).SetAuxMachineryFields();
        }
        /// <summary>
        /// Always true, matching CanGoNext.
        /// </summary>
        public override bool CanGoBack()
        {
            return true;
        }

        /// <summary>
        /// Going back copies and undoes nothing. The setters have already written every count, flag
        /// and row into shared data, so those values remain when the user returns to an earlier
        /// step; only the SetAuxMachineryFields call made by GoNext is skipped.
        /// </summary>
        public override void GoBack()
        {

        }
        /// <summary>
        /// Only the component lists owned by this step are cleaned up. The mapping collections
        /// belong to the shared data and are left alone. Setting the fields to null makes the next
        /// OnSelected run the search again.
        /// </summary>
        public override void Cleanup()
        {
            // Each list has its items cleaned, then the collection itself, and then the field is
            // cleared. The fields are nulled directly rather than through the properties, so no
            // change notification is raised for them.
            if (_fwgComponentList != null)
            {
                _fwgComponentList.CleanupItems();
                _fwgComponentList.Cleanup();
                _fwgComponentList = null;
            }
            // The same three steps are applied to the RO list and to each list below.
            if (_roComponentList != null)
            {
                _roComponentList.CleanupItems();
                _roComponentList.Cleanup();
                _roComponentList = null;
            }
            if (_foPurifierComponentList != null)
            {
                _foPurifierComponentList.CleanupItems();
                _foPurifierComponentList.Cleanup();
                _foPurifierComponentList = null;
            }
            if (_loPurifierComponentList != null)
            {
                _loPurifierComponentList.CleanupItems();
                _loPurifierComponentList.Cleanup();
                _loPurifierComponentList = null;
            }
            if (_doPurifierComponentList != null)
            {
                _doPurifierComponentList.CleanupItems();
                _doPurifierComponentList.Cleanup();
                _doPurifierComponentList = null;
            }
            if (_mainAirCompressorComponentList != null)
            {
                _mainAirCompressorComponentList.CleanupItems();
                _mainAirCompressorComponentList.Cleanup();
                _mainAirCompressorComponentList = null;
            }
            if (_refCompressorComponentList != null)
            {
                _refCompressorComponentList.CleanupItems();
                _refCompressorComponentList.Cleanup();
                _refCompressorComponentList = null;
            }
            if (_refCompartmentComponentList != null)
            {
                _refCompartmentComponentList.CleanupItems();
                _refCompartmentComponentList.Cleanup();
                _refCompartmentComponentList = null;
            }

            if (_acCompressorComponentList != null)
            {
                _acCompressorComponentList.CleanupItems();
                _acCompressorComponentList.Cleanup();
                _acCompressorComponentList = null;
            }

            if (_accomodationBlowerComponentList != null)
            {
                _accomodationBlowerComponentList.CleanupItems();
                _accomodationBlowerComponentList.Cleanup();
                _accomodationBlowerComponentList = null;
            }
            // The base cleanup runs last, after this step's own lists have been released.
            base.Cleanup();
        }
    }
}
