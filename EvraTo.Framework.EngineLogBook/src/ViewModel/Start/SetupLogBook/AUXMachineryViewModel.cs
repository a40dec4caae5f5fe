/*
 * Supports the auxiliary machinery step of the engine log book setup. It holds counts and yes/no
 * flags for fresh water generators, reverse osmosis plants, purifiers, compressors, refrigerated
 * compartments, air conditioning and accommodation blowers. Almost every property reads and writes
 * straight through to a SetupEngineLogBookDataViewModel passed in by the caller, so any other
 * holder of that instance sees the same values. Setting a count rebuilds that group's collection
 * of per-unit entries, and switching a flag off drives its count to zero, which empties the
 * collection in turn. The main constructor builds the selectable component lists once and points
 * stored selections at items in those lists. CreateValidationForDropdown then reports the first
 * entry left without a selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls.Input.Commands;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    /// <summary>
    /// Wraps the shared setup data for this step. When SharedData is null, getters fall back to
    /// false, zero or a new empty collection, and setters only raise change notification, so
    /// nothing is kept until SharedData is assigned.
    /// </summary>
    public class AUXMachineryViewModel : BaseViewModel
    {
        /// <summary>
        /// Vessel attribute entries passed to the constructor. FetchDynamicSystemAreaId searches
        /// them by Name to turn an EngineLogbookAuxMachineryTab value into a system area id, so
        /// this list must be set before OnSelected runs.
        /// </summary>
        private List<VesselAttributeSpecific> _componentList;
        /// <summary>
        /// Backing store for SharedData. Nearly every public property below reads and writes
        /// through this object rather than through fields of its own.
        /// </summary>
        private SetupEngineLogBookDataViewModel _sharedData;
        #region Private Members

        /// <summary>
        /// Title and IsViewVisible are kept locally and are never written to SharedData.
        /// </summary>
        private string _title;
        private bool _isViewVisible;
        /// <summary>
        /// Held here rather than in SharedData, so it is recomputed: by OnSelected at construction
        /// and by the FWGPlantCount setter on every change of the count.
        /// </summary>
        private bool _isFWGCommonFlowMeterAvailable;
        /// <summary>
        /// Local like its FWG counterpart, and recomputed by OnSelected and by the ROPlantCount
        /// setter.
        /// </summary>
        private bool _isROCommonFlowMeterAvailable;
        #endregion

        #region Public Properties

        /// <summary>
        /// Assigning a different instance raises change notification only for SharedData itself.
        /// The delegating properties read the new instance on their next get, but they are not
        /// notified here.
        /// </summary>
        public SetupEngineLogBookDataViewModel SharedData
        {
            get => _sharedData;
            set => Set(() => SharedData, ref _sharedData, value);
        }
        /// <summary>
        /// Set to AUX Machinery by the main constructor and left unset by the design-time one.
        /// </summary>
        public string Title
        {
            get => _title;
            set => Set(() => Title, ref _title, value);
        }
        public bool IsViewVisible
        {
            get => _isViewVisible;
            set => Set(() => IsViewVisible, ref _isViewVisible, value);
        }
        /// <summary>
        /// Switching this off sets FWGPlantCount to 0, which cascades. The FWG mapping collection
        /// is emptied, the common flow meter option is hidden and marked fitted, and
        /// FWGFlowMeterCount becomes 1. Switching it on changes no count.
        /// </summary>
        public bool IsFWGFitted
        {
            get => SharedData?.IsFWGFitted ?? false;
            set
            {
                // With no SharedData the value is dropped, yet notification still fires and the
                // getter keeps returning false.
                if (SharedData != null)
                {
                    SharedData.IsFWGFitted = value;
                }
                RaisePropertyChanged(() => IsFWGFitted);
                if (!value)
                {
                    FWGPlantCount = 0;
                }
            }
        }
        /// <summary>
        /// Number of fresh water generator plants. Each set rebuilds FWGMappingCollection from
        /// scratch and recomputes the flow meter fields. The value is written to SharedData first,
        /// so the later read of FWGPlantCount in this setter sees the new value.
        /// </summary>
        public int FWGPlantCount
        {
            get => SharedData?.FWGPlantCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.FWGPlantCount = value;
                }
                // Notification for the count goes out before the collection and flow meter fields
                // are replaced, so listeners that react to it still see the old entries.
                RaisePropertyChanged(() => FWGPlantCount);
                if (value > 0)
                {
                    // Entries are numbered from 1 to value, and each one receives
                    // SharedData.SetFWGEquipmentDetails as its callback, so SharedData must be
                    // non-null for any positive count. The new collection holds only new entries;
                    // this code does not copy selections from the previous collection.
                    var tmpCharList = new List<ComponentDetailViewModel>();
                    for (var i = 0; i < value; i++)
                        tmpCharList.Add(new ComponentDetailViewModel(NavigationContext, i + 1,
                            "FWG Equipment", SharedData.SetFWGEquipmentDetails));
                    FWGMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(tmpCharList);
                }
                else
                {
                    // A count of zero or less gives an empty collection rather than null, so the
                    // validation code can call Any on it.
                    FWGMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                }

                // Worked example: 3 plants with a common meter fitted gives FWGFlowMeterCount 1.
                // The same 3 plants without a common meter give FWGFlowMeterCount 3, one per
                // plant.
                if (value > 1)
                {
                    IsFWGCommonFlowMeterAvailable = true;
                    if (IsFWGCommonFlowMeterFitted)
                    {
                        FWGFlowMeterCount = 1;
                    }
                    else
                    {
                        // Reads the freshly stored plant count back through the getter. That read
                        // returns 0 when SharedData is null.
                        FWGFlowMeterCount = FWGPlantCount;
                    }
                }
                else
                {
                    // With 0 or 1 plant the common meter choice is hidden and forced to fitted.
                    // That setter in turn sets FWGFlowMeterCount to 1, including when the plant
                    // count is 0.
                    IsFWGCommonFlowMeterAvailable = false;
                    IsFWGCommonFlowMeterFitted = true;
                }
            }
        }
        /// <summary>
        /// Tells the view whether to offer the common flow meter choice. It becomes true only when
        /// more than one plant is set.
        /// </summary>
        public bool IsFWGCommonFlowMeterAvailable
        {
            get => _isFWGCommonFlowMeterAvailable;
            set => Set(() => IsFWGCommonFlowMeterAvailable, ref _isFWGCommonFlowMeterAvailable, value);
        }
        /// <summary>
        /// Setting true means one meter serves every plant, so FWGFlowMeterCount becomes 1. Setting
        /// false gives one meter per plant by copying FWGPlantCount. Example: with 4 plants,
        /// switching to false sets FWGFlowMeterCount to 4.
        /// </summary>
        public bool IsFWGCommonFlowMeterFitted
        {
            get => SharedData?.IsFWGCommonFlowMeterFitted ?? false;
            set
            {
                if (SharedData != null)
                {
                    SharedData.IsFWGCommonFlowMeterFitted = value;
                }
                // Notifies before FWGFlowMeterCount is recalculated, so listeners that read the
                // meter count at that moment still see the old value.
                RaisePropertyChanged(() => IsFWGCommonFlowMeterFitted);
                if (value)
                {
                    FWGFlowMeterCount = 1;
                }
                else
                {
                    FWGFlowMeterCount = FWGPlantCount;
                }
            }
        }
        /// <summary>
        /// Normally derived by the plant count and common meter setters. A direct set is written
        /// through without being checked against FWGPlantCount.
        /// </summary>
        public int FWGFlowMeterCount
        {
            get => SharedData?.FWGFlowMeterCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.FWGFlowMeterCount = value;
                }

                RaisePropertyChanged(() => FWGFlowMeterCount);
            }
        }
        /// <summary>
        /// Mirrors IsFWGFitted for reverse osmosis plants. Switching it off forces ROPlantCount to
        /// 0, which empties ROMappingCollection and, through the common meter setter, sets
        /// ROFlowMeterCount to 1.
        /// </summary>
        public bool IsROFitted
        {
            get => SharedData?.IsROFitted ?? false;
            set
            {
                if (SharedData != null)
                {
                    SharedData.IsROFitted = value;
                }
                RaisePropertyChanged(() => IsROFitted);
                if (!value)
                {
                    ROPlantCount = 0;
                }
            }
        }
        /// <summary>
        /// Follows the same cascade as FWGPlantCount, but uses the RO collection, the RO callback
        /// and the RO flow meter fields.
        /// </summary>
        public int ROPlantCount
        {
            get => SharedData?.ROPlantCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.ROPlantCount = value;
                }
                RaisePropertyChanged(() => ROPlantCount);
                if (value > 0)
                {
                    // A positive count needs a non-null SharedData, because SetROEquipmentDetails
                    // is taken from it. Entries are numbered 1 to value and replace any earlier
                    // ones.
                    var tmpCharList = new List<ComponentDetailViewModel>();
                    for (var i = 0; i < value; i++)
                        tmpCharList.Add(new ComponentDetailViewModel(NavigationContext, i + 1,
                            "RO Equipment", SharedData.SetROEquipmentDetails));
                    ROMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(tmpCharList);
                }
                else
                {
                    ROMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                }
                // Example: 2 plants without a common meter give ROFlowMeterCount 2; with a common
                // meter they give 1.
                if (value > 1)
                {
                    IsROCommonFlowMeterAvailable = true;
                    if (IsROCommonFlowMeterFitted)
                    {
                        ROFlowMeterCount = 1;
                    }
                    else
                    {
                        ROFlowMeterCount = ROPlantCount;
                    }
                }
                else
                {
                    IsROCommonFlowMeterAvailable = false;
                    // Forcing fitted to true also sets ROFlowMeterCount to 1 through that setter,
                    // including when the plant count is 0.
                    IsROCommonFlowMeterFitted = true;
                }
            }
        }
        public bool IsROCommonFlowMeterAvailable
        {
            get => _isROCommonFlowMeterAvailable;
            set => Set(() => IsROCommonFlowMeterAvailable, ref _isROCommonFlowMeterAvailable, value);
        }
        /// <summary>
        /// Setting true sets ROFlowMeterCount to 1. Setting false copies ROPlantCount into it, for
        /// example 3 plants give 3 meters.
        /// </summary>
        public bool IsROCommonFlowMeterFitted
        {
            get => SharedData?.IsROCommonFlowMeterFitted ?? false;
            set
            {
                if (SharedData != null)
                {
                    SharedData.IsROCommonFlowMeterFitted = value;
                }
                RaisePropertyChanged(() => IsROCommonFlowMeterFitted);
                if (value)
                {
                    ROFlowMeterCount = 1;
                }
                else
                {
                    ROFlowMeterCount = ROPlantCount;
                }
            }
        }
        /// <summary>
        /// A direct set is written through as given; the usual values come from the RO plant count
        /// and common meter setters.
        /// </summary>
        public int ROFlowMeterCount
        {
            get => SharedData?.ROFlowMeterCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.ROFlowMeterCount = value;
                }

                RaisePropertyChanged(() => ROFlowMeterCount);
            }
        }

        /// <summary>
        /// Purifier counts have no fitted flag, so the count alone decides the entries. Zero or a
        /// negative value leaves an empty FOPurifierMappingCollection.
        /// </summary>
        public int FuelPurifiersCount
        {
            get => SharedData?.FuelPurifiersCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.FuelPurifiersCount = value;
                }

                RaisePropertyChanged(() => FuelPurifiersCount);

                if (value > 0)
                {
                    // Entries are numbered from 1 and receive
                    // SharedData.SetFOPurifierEquipmentDetails as their callback, so a positive
                    // count needs SharedData set. Earlier entries are replaced, not merged.
                    var tmpCharList = new List<ComponentDetailViewModel>();
                    for (var i = 0; i < value; i++)
                        tmpCharList.Add(new ComponentDetailViewModel(NavigationContext, i + 1,
                            "FO Purifier Equipment", SharedData.SetFOPurifierEquipmentDetails));
                    FOPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(tmpCharList);
                }
                else
                {
                    FOPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as FuelPurifiersCount, filling LOPurifierMappingCollection with
        /// entries that report through SetLOPurifierEquipmentDetails.
        /// </summary>
        public int LubOilPurifiersCount
        {
            get => SharedData?.LubOilPurifiersCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.LubOilPurifiersCount = value;
                }

                RaisePropertyChanged(() => LubOilPurifiersCount);

                if (value > 0)
                {
                    var tmpCharList = new List<ComponentDetailViewModel>();
                    for (var i = 0; i < value; i++)
                        tmpCharList.Add(new ComponentDetailViewModel(NavigationContext, i + 1,
                            "LO Purifier Equipment", SharedData.SetLOPurifierEquipmentDetails));
                    LOPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(tmpCharList);
                }
                else
                {
                    LOPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                }
            }
        }
        /// <summary>
        /// Follows the same pattern again for DO purifiers, with SetDOPurifierEquipmentDetails as
        /// the callback.
        /// </summary>
        public int DieselOilPurifiersCount
        {
            get => SharedData?.DieselOilPurifiersCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.DieselOilPurifiersCount = value;
                }

                RaisePropertyChanged(() => DieselOilPurifiersCount);

                if (value > 0)
                {
                    var tmpCharList = new List<ComponentDetailViewModel>();
                    for (var i = 0; i < value; i++)
                        tmpCharList.Add(new ComponentDetailViewModel(NavigationContext, i + 1,
                            "DO Purifier Equipment", SharedData.SetDOPurifierEquipmentDetails));
                    DOPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(tmpCharList);
                }
                else
                {
                    DOPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                }
            }
        }
        /// <summary>
        /// Setting false sets MainCompressorCount to 0, which empties
        /// MainAirCompressorMappingCollection. Setting true leaves the count unchanged.
        /// </summary>
        public bool IsMainCompressorAvailable
        {
            get => SharedData?.IsMainCompressorAvailable ?? false;
            set
            {
                if (SharedData != null)
                {
                    SharedData.IsMainCompressorAvailable = value;
                }
                RaisePropertyChanged(() => IsMainCompressorAvailable);
                if (!value)
                {
                    MainCompressorCount = 0;
                }
            }
        }
        /// <summary>
        /// Rebuilds MainAirCompressorMappingCollection with value entries numbered from 1. Each
        /// entry reports through SharedData.SetMainAirCompressorsEquipmentDetails.
        /// </summary>
        public int MainCompressorCount
        {
            get => SharedData?.MainCompressorCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.MainCompressorCount = value;
                }
                RaisePropertyChanged(() => MainCompressorCount);
                if (value > 0)
                {
                    var tmpCharList = new List<ComponentDetailViewModel>();
                    for (var i = 0; i < value; i++)
                        tmpCharList.Add(new ComponentDetailViewModel(NavigationContext, i + 1,
                            "Main Air Compressor Equipment", SharedData.SetMainAirCompressorsEquipmentDetails));
                    MainAirCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(tmpCharList);
                }
                else
                {
                    MainAirCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                }
            }
        }

        /// <summary>
        /// Setting false zeroes RefCompressorCount, which in turn empties
        /// RefCompressorMappingCollection.
        /// </summary>
        public bool IsRefCompressorAvailable
        {
            get => SharedData?.IsRefCompressorAvailable ?? false;
            set
            {
                if (SharedData != null)
                {
                    SharedData.IsRefCompressorAvailable = value;
                }
                RaisePropertyChanged(() => IsRefCompressorAvailable);
                if (!value)
                {
                    RefCompressorCount = 0;
                }
            }
        }
        /// <summary>
        /// Rebuilds RefCompressorMappingCollection with one numbered entry per unit, each reporting
        /// through SetRefCompressorsEquipmentDetails. A positive count needs SharedData set.
        /// </summary>
        public int RefCompressorCount
        {
            get => SharedData?.RefCompressorCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.RefCompressorCount = value;
                }
                RaisePropertyChanged(() => RefCompressorCount);
                if (value > 0)
                {
                    var tmpCharList = new List<ComponentDetailViewModel>();
                    for (var i = 0; i < value; i++)
                        tmpCharList.Add(new ComponentDetailViewModel(NavigationContext, i + 1,
                            "Ref Compressor Equipment", SharedData.SetRefCompressorsEquipmentDetails));
                    RefCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(tmpCharList);
                }
                else
                {
                    RefCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                }
            }
        }
        /// <summary>
        /// Setting false sets RefCompartmentCount to 0, which replaces RefCompartments with an
        /// empty collection.
        /// </summary>
        public bool IsRefCompartmentAvailable
        {
            get => SharedData?.IsRefCompartmentAvailable ?? false;
            set
            {
                if (SharedData != null)
                {
                    SharedData.IsRefCompartmentAvailable = value;
                }
                RaisePropertyChanged(() => IsRefCompartmentAvailable);
                if (!value)
                {
                    RefCompartmentCount = 0;
                }
            }
        }
        /// <summary>
        /// Builds TankDataViewModel entries rather than component entries. Each has both flags
        /// false, the label Name of Compartment, index i + 1 and SharedData.SetTanksChanges as its
        /// callback. This code does not carry compartment names already typed into the new entries.
        /// </summary>
        public int RefCompartmentCount
        {
            get => SharedData?.RefCompartmentCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.RefCompartmentCount = value;
                }
                RaisePropertyChanged(() => RefCompartmentCount);
                if (value > 0)
                {
                    var tmpCharList = new List<TankDataViewModel>();
                    for (var i = 0; i < value; i++)
                        tmpCharList.Add(new TankDataViewModel(NavigationContext, false,
                            false, "Name of Compartment", i + 1, SharedData.SetTanksChanges));
                    RefCompartments = new SpecialisedObservableCollection<TankDataViewModel>(tmpCharList);
                }
                else
                {
                    RefCompartments = new SpecialisedObservableCollection<TankDataViewModel>();
                }
            }
        }
        /// <summary>
        /// When SharedData is null the getter returns a new empty collection on every read, so
        /// items added to that fallback are lost by the next read.
        /// </summary>
        public SpecialisedObservableCollection<TankDataViewModel> RefCompartments
        {
            get => SharedData?.RefCompartments ?? new SpecialisedObservableCollection<TankDataViewModel>();
            set
            {
                if (SharedData != null)
                {
                    SharedData.RefCompartments = value;
                }

                RaisePropertyChanged(() => RefCompartments);
            }
        }
        /// <summary>
        /// Setting false zeroes AirConditionCount, which empties ACCompressorMappingCollection.
        /// </summary>
        public bool IsAirConditionAvailable
        {
            get => SharedData?.IsAirConditionAvailable ?? false;
            set
            {
                if (SharedData != null)
                {
                    SharedData.IsAirConditionAvailable = value;
                }
                RaisePropertyChanged(() => IsAirConditionAvailable);
                if (!value)
                {
                    AirConditionCount = 0;
                }
            }
        }
        /// <summary>
        /// Rebuilds ACCompressorMappingCollection with one numbered entry per unit, each reporting
        /// through SetACCompressorsEquipmentDetails.
        /// </summary>
        public int AirConditionCount
        {
            get => SharedData?.AirConditionCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.AirConditionCount = value;
                }
                RaisePropertyChanged(() => AirConditionCount);
                if (value > 0)
                {
                    var tmpCharList = new List<ComponentDetailViewModel>();
                    for (var i = 0; i < value; i++)
                        tmpCharList.Add(new ComponentDetailViewModel(NavigationContext, i + 1,
                            "AC Compressor Equipment", SharedData.SetACCompressorsEquipmentDetails));
                    ACCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>(tmpCharList);
                }
                else
                {
                    ACCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                }
            }
        }
        /// <summary>
        /// Setting false zeroes AccomodationBlowerCount; no collection is involved.
        /// </summary>
        public bool IsAccomodationBlowerAvailable
        {
            get => SharedData?.IsAccomodationBlowerAvailable ?? false;
            set
            {
                if (SharedData != null)
                {
                    SharedData.IsAccomodationBlowerAvailable = value;
                }
                RaisePropertyChanged(() => IsAccomodationBlowerAvailable);
                if (!value)
                {
                    AccomodationBlowerCount = 0;
                }
            }
        }
        /// <summary>
        /// Only the count is stored. No per-unit collection is built, so
        /// CreateValidationForDropdown has nothing to check for blowers.
        /// </summary>
        public int AccomodationBlowerCount
        {
            get => SharedData?.AccomodationBlowerCount ?? 0;
            set
            {
                if (SharedData != null)
                {
                    SharedData.AccomodationBlowerCount = value;
                }

                RaisePropertyChanged(() => AccomodationBlowerCount);
            }
        }

        /// <summary>
        /// Stored in SharedData rather than here, so a view model built over the same SharedData
        /// reads the same entries. OnSelected relies on this to rebind earlier selections.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> FWGMappingCollection
        {
            get => SharedData?.FWGMappingCollection ?? new SpecialisedObservableCollection<ComponentDetailViewModel>();
            set
            {
                if (SharedData != null)
                {
                    SharedData.FWGMappingCollection = value;
                }

                RaisePropertyChanged(() => FWGMappingCollection);
            }
        }

        /// <summary>
        /// Selectable components for FWG entries. This list lives only in this view model, is
        /// filled once by OnSelected and, unlike the mapping collections, is never written to
        /// SharedData.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _fwgComponentList;
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> FWGComponentList
        {
            get => _fwgComponentList;
            set => Set(() => FWGComponentList, ref _fwgComponentList, value);
        }
        /// <summary>
        /// Stored in SharedData, like FWGMappingCollection; it falls back to a new empty collection
        /// when SharedData is null.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> ROMappingCollection
        {
            get => SharedData?.ROMappingCollection ?? new SpecialisedObservableCollection<ComponentDetailViewModel>();
            set
            {
                if (SharedData != null)
                {
                    SharedData.ROMappingCollection = value;
                }

                RaisePropertyChanged(() => ROMappingCollection);
            }
        }
        /// <summary>
        /// Built from the same FWGAndRO system area as FWGComponentList, but with its own wrapper
        /// instances.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _roComponentList;
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> ROComponentList
        {
            get => _roComponentList;
            set => Set(() => ROComponentList, ref _roComponentList, value);
        }


        /// <summary>
        /// Reads and writes SharedData.FuelPurifierMappingCollection, so the name differs on the
        /// SharedData side.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> FOPurifierMappingCollection
        {
            get => SharedData?.FuelPurifierMappingCollection ?? new SpecialisedObservableCollection<ComponentDetailViewModel>();
            set
            {
                if (SharedData != null)
                {
                    SharedData.FuelPurifierMappingCollection = value;
                }

                RaisePropertyChanged(() => FOPurifierMappingCollection);
            }
        }

        /// <summary>
        /// Holds components of the FuelOilPurifier system area, filled once by OnSelected and
        /// released in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _foPurifierComponentList;
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> FOPurifierComponentList
        {
            get => _foPurifierComponentList;
            set => Set(() => FOPurifierComponentList, ref _foPurifierComponentList, value);
        }
        /// <summary>
        /// Backed by SharedData.LubPurifierMappingCollection.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> LOPurifierMappingCollection
        {
            get => SharedData?.LubPurifierMappingCollection ?? new SpecialisedObservableCollection<ComponentDetailViewModel>();
            set
            {
                if (SharedData != null)
                {
                    SharedData.LubPurifierMappingCollection = value;
                }

                RaisePropertyChanged(() => LOPurifierMappingCollection);
            }
        }
        /// <summary>
        /// Holds components of the LubOilPurifier system area.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _loPurifierComponentList;
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> LOPurifierComponentList
        {
            get => _loPurifierComponentList;
            set => Set(() => LOPurifierComponentList, ref _loPurifierComponentList, value);
        }


        /// <summary>
        /// Backed by SharedData.DieselPurifierMappingCollection.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> DOPurifierMappingCollection
        {
            get => SharedData?.DieselPurifierMappingCollection ?? new SpecialisedObservableCollection<ComponentDetailViewModel>();
            set
            {
                if (SharedData != null)
                {
                    SharedData.DieselPurifierMappingCollection = value;
                }

                RaisePropertyChanged(() => DOPurifierMappingCollection);
            }
        }
        /// <summary>
        /// Holds components of the DieselOilPurifier system area.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _doPurifierComponentList;
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> DOPurifierComponentList
        {
            get => _doPurifierComponentList;
            set => Set(() => DOPurifierComponentList, ref _doPurifierComponentList, value);
        }

        /// <summary>
        /// Backed by SharedData.MainCompressorMappingCollection.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> MainAirCompressorMappingCollection
        {
            get => SharedData?.MainCompressorMappingCollection ?? new SpecialisedObservableCollection<ComponentDetailViewModel>();
            set
            {
                if (SharedData != null)
                {
                    SharedData.MainCompressorMappingCollection = value;
                }

                RaisePropertyChanged(() => MainAirCompressorMappingCollection);
            }
        }
        /// <summary>
        /// Holds components of the MainAirCompressor system area.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _mainAirCompressorComponentList;
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> MainAirCompressorComponentList
        {
            get => _mainAirCompressorComponentList;
            set => Set(() => MainAirCompressorComponentList, ref _mainAirCompressorComponentList, value);
        }

        /// <summary>
        /// Backed by SharedData.RefCompressorMappingCollection.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> RefCompressorMappingCollection
        {
            get => SharedData?.RefCompressorMappingCollection ?? new SpecialisedObservableCollection<ComponentDetailViewModel>();
            set
            {
                if (SharedData != null)
                {
                    SharedData.RefCompressorMappingCollection = value;
                }

                RaisePropertyChanged(() => RefCompressorMappingCollection);
            }
        }
        /// <summary>
        /// Holds components of the RefCompressor system area.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _refCompressorComponentList;
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> RefCompressorComponentList
        {
            get => _refCompressorComponentList;
            set => Set(() => RefCompressorComponentList, ref _refCompressorComponentList, value);
        }

        /// <summary>
        /// Backed by SharedData.AirConditionMappingCollection, which is the collection
        /// AirConditionCount rebuilds.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> ACCompressorMappingCollection
        {
            get => SharedData?.AirConditionMappingCollection ?? new SpecialisedObservableCollection<ComponentDetailViewModel>();
            set
            {
                if (SharedData != null)
                {
                    SharedData.AirConditionMappingCollection = value;
                }

                RaisePropertyChanged(() => ACCompressorMappingCollection);
            }
        }
        /// <summary>
        /// Holds components of the ACCompressor system area.
        /// </summary>
        private SpecialisedObservableCollection<SearchComponentsResponseViewModel> _acCompressorComponentList;
        public SpecialisedObservableCollection<SearchComponentsResponseViewModel> ACCompressorComponentList
        {
            get => _acCompressorComponentList;
            set => Set(() => ACCompressorComponentList, ref _acCompressorComponentList, value);
        }
        #endregion

        #region Public Commands


        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here. _componentList is stored before OnSelected, because its filters call
        /// FetchDynamicSystemAreaId against it. SharedData is also set before OnSelected, because
        /// OnSelected reads counts and mapping collections from it.
        /// </summary>
        public AUXMachineryViewModel(INavigationContext context, Action raiseCommandChangesAction,
            SetupEngineLogBookDataViewModel sharedData, List<SearchComponentsResponse> availableComponentList, List<VesselAttributeSpecific> componentList) : base(context)
        {
            _componentList = componentList;
            // Going through the property raises notification for SharedData. No count setter runs,
            // so the stored collections are kept as they are.
            SharedData = sharedData;
            Title = "AUX Machinery";
            OnSelected(availableComponentList);
        }

        /// <summary>
        /// Design-time constructor that fills in sample values. It never calls OnSelected, so every
        /// component list stays null. Each positive count builds its entries through the callbacks
        /// of the new SetupEngineLogBookDataViewModel.
        /// </summary>
        public AUXMachineryViewModel() : base(NavigationContext.DesignContext())
        {
            SharedData = new SetupEngineLogBookDataViewModel();
            IsFWGFitted = true;
            // Two plants make the common meter option available. The resulting flow meter count
            // depends on the new SharedData's default for IsFWGCommonFlowMeterFitted.
            FWGPlantCount = 2;
            IsROFitted = true;
            ROPlantCount = 2;
            FuelPurifiersCount = 4;
            LubOilPurifiersCount = 4;
            DieselOilPurifiersCount = 4;
            IsMainCompressorAvailable = true;
            MainCompressorCount = 2;
            IsRefCompressorAvailable = true;
            RefCompressorCount = 2;
            IsRefCompartmentAvailable = true;
            RefCompartmentCount = 2;
            IsAirConditionAvailable = true;
            AirConditionCount = 2;
            IsAccomodationBlowerAvailable = true;
            AccomodationBlowerCount = 2;
            // Replaces the two entries built by RefCompartmentCount = 2 with four named entries
            // that have no change callback. In this design data, RefCompartmentCount stays 2 while
            // RefCompartments holds 4 items.
            RefCompartments = new SpecialisedObservableCollection<TankDataViewModel>
            {
                new TankDataViewModel(NavigationContext.DesignContext(),
                    false, false, "Name of Compartment", 1, null){TankName = "Fish"},
                new TankDataViewModel(NavigationContext.DesignContext(),
                    false, false, "Name of Compartment", 2, null){TankName = "Meat"},
                new TankDataViewModel(NavigationContext.DesignContext(),
                    false, false, "Name of Compartment", 3, null){TankName = "Dairy"},
                new TankDataViewModel(NavigationContext.DesignContext(),
                    false, false, "Name of Compartment", 4, null){TankName = "Fruits"}
            };
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Checks the groups in a fixed order: FWG, RO, FO, LO and DO purifiers, main air
        /// compressors, ref compressors, ref compartments, then AC compressors. Each condition
        /// starts with isValidationPass, so once one group fails the rest are skipped and at most
        /// one alert is shown. Returns true when every checked entry has a detail.
        /// </summary>
        public bool CreateValidationForDropdown()
        {
            var isValidationPass = true;
            // FWG entries are checked only when the plant is fitted and has a positive count. An
            // entry whose detail is set but has an empty ComponentId passes this check.
            if (isValidationPass && IsFWGFitted && FWGPlantCount > 0 && FWGMappingCollection != null && FWGMappingCollection.Any())
            {
                foreach (var item in FWGMappingCollection)
                {
                    if (item.ComponentDetail == null)
                    {
                        // The alert is shown here, from inside the check, so a caller only
                        // receives the bool and does not need to show its own message.
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            "Fresh water generator detail cannot be blank.");
                        isValidationPass = false;
                        break;
                    }
                }
            }
            // RO follows the same rule as FWG; it is reached only if FWG passed.
            if (isValidationPass && IsROFitted && ROPlantCount > 0 && ROMappingCollection != null && ROMappingCollection.Any())
            {
                foreach (var item in ROMappingCollection)
                {
                    if (item.ComponentDetail == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            "Reverse osmosis detail cannot be blank.");
                        isValidationPass = false;
                        break;
                    }
                }
            }
            // Purifier groups have no fitted flag, so only the count and the collection decide
            // whether they are checked.
            if (isValidationPass && FuelPurifiersCount > 0 && FOPurifierMappingCollection != null && FOPurifierMappingCollection.Any())
            {
                foreach (var item in FOPurifierMappingCollection)
                {
                    if (item.ComponentDetail == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            "FO purifier detail in AUX Machinery cannot be blank.");
                        isValidationPass = false;
                        break;
                    }
                }
            }
            if (isValidationPass && LubOilPurifiersCount > 0 && LOPurifierMappingCollection != null && LOPurifierMappingCollection.Any())
            {
                foreach (var item in LOPurifierMappingCollection)
                {
                    if (item.ComponentDetail == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            "LO purifier detail in AUX Machinery cannot be blank.");
                        isValidationPass = false;
                        break;
                    }
                }
            }
            if (isValidationPass && DieselOilPurifiersCount > 0 && DOPurifierMappingCollection != null && DOPurifierMappingCollection.Any())
            {
                foreach (var item in DOPurifierMappingCollection)
                {
                    if (item.ComponentDetail == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            "DO purifier detail in AUX Machinery cannot be blank.");
                        isValidationPass = false;
                        break;
                    }
                }
            }
            // Compressor groups are gated by their availability flag as well as by their count.
            if (isValidationPass && IsMainCompressorAvailable && MainCompressorCount > 0 && MainAirCompressorMappingCollection != null && MainAirCompressorMappingCollection.Any())
            {
                foreach (var item in MainAirCompressorMappingCollection)
                {
                    if (item.ComponentDetail == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            "Main air compressor detail in AUX Machinery cannot be blank.");
                        isValidationPass = false;
                        break;
                    }
                }
            }
            if (isValidationPass && IsRefCompressorAvailable && RefCompressorCount > 0 && RefCompressorMappingCollection != null && RefCompressorMappingCollection.Any())
            {
                foreach (var item in RefCompressorMappingCollection)
                {
                    if (item.ComponentDetail == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            "Refrigeration compressor detail in AUX Machinery cannot be blank.");
                        isValidationPass = false;
                        break;
                    }
                }
            }
            // Compartments are checked by name instead of by component. A name made only of spaces
            // fails here, whereas the AddValidationRules check uses IsNullOrEmpty.
            if (isValidationPass && IsRefCompartmentAvailable && RefCompartmentCount > 0 && RefCompartments != null && RefCompartments.Any())
            {
                foreach (var item in RefCompartments)
                {
                    if (string.IsNullOrWhiteSpace(item.TankName))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            "Compartment name in AUX Machinery cannot be blank.");
                        isValidationPass = false;
                        break;
                    }
                }
            }
            // AC compressors are the last group checked and are reached only if every earlier
            // group passed.
            if (isValidationPass && IsAirConditionAvailable && AirConditionCount > 0 && ACCompressorMappingCollection != null && ACCompressorMappingCollection.Any())
            {
                foreach (var item in ACCompressorMappingCollection)
                {
                    if (item.ComponentDetail == null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            "AC compressor detail in AUX Machinery cannot be blank.");
                        isValidationPass = false;
                        break;
                    }
                }
            }
            return isValidationPass;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called once, from the main constructor. It first recomputes both common flow meter
        /// availability flags from the stored values without calling the count setters, so the
        /// mapping collections already in SharedData are kept. Then, only when FWGComponentList is
        /// still null and availableComponentList has items, it builds the eight selectable lists
        /// and rebinds stored selections to them.
        /// </summary>
        private void OnSelected(List<SearchComponentsResponse> availableComponentList)
        {
            // Example: FWG fitted with 2 plants gives true. Fitted with 1 plant, or not fitted
            // with 3 plants, gives false.
            if (IsFWGFitted && FWGPlantCount > 1)
            {
                IsFWGCommonFlowMeterAvailable = true;
            }
            else
            {
                IsFWGCommonFlowMeterAvailable = false;
            }
            if (IsROFitted && ROPlantCount > 1)
            {
                IsROCommonFlowMeterAvailable = true;
            }
            else
            {
                IsROCommonFlowMeterAvailable = false;
            }
            // FWGComponentList stands as the marker for all eight lists. When it is already set,
            // or when the input list is null or empty, none of the lists are built or rebound.
            if (FWGComponentList == null)
            {
                if (availableComponentList != null && availableComponentList.Any())
                {
                    // Each filter calls FetchDynamicSystemAreaId again for every component, which
                    // is a linear search of _componentList per item. Matching components are
                    // wrapped as SearchComponentsResponseViewModel with null and true as the last
                    // two arguments.
                    FWGComponentList =
                        new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList
                            .Where(x => x.SystemAreaId == FetchDynamicSystemAreaId(EngineLogbookAuxMachineryTab.FWGAndRO)).Select(
                                x => new SearchComponentsResponseViewModel(x, NavigationContext, null, true)));

                    // RO uses the same FWGAndRO area as FWG, so both lists hold the same
                    // components but as separate wrapper objects. Selections are therefore rebound
                    // against each list separately.
                    ROComponentList =
                        new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList
                            .Where(x => x.SystemAreaId == FetchDynamicSystemAreaId(EngineLogbookAuxMachineryTab.FWGAndRO)).Select(
                                x => new SearchComponentsResponseViewModel(x, NavigationContext, null, true)));

                    // Each purifier and compressor list filters on its own
                    // EngineLogbookAuxMachineryTab value, so a component appears only in the lists
                    // whose area id equals its SystemAreaId.
                    FOPurifierComponentList =
                        new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList
                            .Where(x => x.SystemAreaId == FetchDynamicSystemAreaId(EngineLogbookAuxMachineryTab.FuelOilPurifier))
                            .Select(x => new SearchComponentsResponseViewModel(x, NavigationContext, null, true)));

                    LOPurifierComponentList =
                        new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList
                            .Where(x => x.SystemAreaId == FetchDynamicSystemAreaId(EngineLogbookAuxMachineryTab.LubOilPurifier))
                            .Select(x => new SearchComponentsResponseViewModel(x, NavigationContext, null, true)));

                    DOPurifierComponentList =
                        new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList
                            .Where(x => x.SystemAreaId == FetchDynamicSystemAreaId(EngineLogbookAuxMachineryTab.DieselOilPurifier))
                            .Select(x => new SearchComponentsResponseViewModel(x, NavigationContext, null, true)));

                    MainAirCompressorComponentList =
                        new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList
                            .Where(x => x.SystemAreaId == FetchDynamicSystemAreaId(EngineLogbookAuxMachineryTab.MainAirCompressor))
                            .Select(x => new SearchComponentsResponseViewModel(x, NavigationContext, null, true)));

                    RefCompressorComponentList =
                        new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList
                            .Where(x => x.SystemAreaId == FetchDynamicSystemAreaId(EngineLogbookAuxMachineryTab.RefCompressor)).Select(
                                x => new SearchComponentsResponseViewModel(x, NavigationContext, null, true)));

                    ACCompressorComponentList =
                        new SpecialisedObservableCollection<SearchComponentsResponseViewModel>(availableComponentList
                            .Where(x => x.SystemAreaId == FetchDynamicSystemAreaId(EngineLogbookAuxMachineryTab.ACCompressor)).Select(
                                x => new SearchComponentsResponseViewModel(x, NavigationContext, null, true)));

                    // Replaces each stored FWG detail with the list item whose ComponentId
                    // matches, so the entry's detail becomes the same object as one in
                    // FWGComponentList. Entries with no detail, an empty ComponentId or no match
                    // keep what they had. If ids repeat, the first match wins.
                    if (FWGPlantCount > 0 && FWGComponentList != null)
                    {
                        foreach (var fwg in FWGMappingCollection)
                        {
                            if (fwg.ComponentDetail != null && !string.IsNullOrEmpty(fwg.ComponentDetail.ComponentId))
                            {
                                var component = FWGComponentList.Where(x => x.ComponentId == fwg.ComponentDetail.ComponentId).FirstOrDefault();
                                if(component != null)
                                {
                                    fwg.ComponentDetail = component;
                                }                                    
                            }
                        }
                    }
                    // Rebinds RO entries against ROComponentList in the same way, so they point at
                    // RO's own wrappers and not at FWG's.
                    if (ROPlantCount > 0 && ROComponentList != null)
                    {
                        foreach (var ro in ROMappingCollection)
                        {
                            if (ro.ComponentDetail != null && !string.IsNullOrEmpty(ro.ComponentDetail.ComponentId))
                            {
                                var component = ROComponentList.Where(x => x.ComponentId == ro.ComponentDetail.ComponentId).FirstOrDefault();
                                if (component != null)
                                {
                                    ro.ComponentDetail = component;
                                }
                            }
                        }
                    }
                    // Purifier rebinding uses the same steps, with each group matched only against
                    // its own list. Unmatched entries stay as they were.
                    if (FuelPurifiersCount > 0 && FOPurifierComponentList != null)
                    {
                        foreach (var foPurifier in FOPurifierMappingCollection)
                        {
                            if (foPurifier.ComponentDetail != null && !string.IsNullOrEmpty(foPurifier.ComponentDetail.ComponentId))
                            {
                                var component = FOPurifierComponentList.Where(x => x.ComponentId == foPurifier.ComponentDetail.ComponentId).FirstOrDefault();
                                if (component != null)
                                {
                                    foPurifier.ComponentDetail = component;
                                }
                            }
                        }
                    }
                    if (LubOilPurifiersCount > 0 && LOPurifierComponentList != null)
                    {
                        foreach (var loPurifier in LOPurifierMappingCollection)
                        {
                            if (loPurifier.ComponentDetail != null && !string.IsNullOrEmpty(loPurifier.ComponentDetail.ComponentId))
                            {
                                var component = LOPurifierComponentList.Where(x => x.ComponentId == loPurifier.ComponentDetail.ComponentId).FirstOrDefault();
                                if (component != null)
                                {
                                    loPurifier.ComponentDetail = component;
                                }
                            }
                        }
                    }
                    if (DieselOilPurifiersCount > 0 && DOPurifierComponentList != null)
                    {
                        foreach (var doPurifier in DOPurifierMappingCollection)
                        {
                            if (doPurifier.ComponentDetail != null && !string.IsNullOrEmpty(doPurifier.ComponentDetail.ComponentId))
                            {
                                var component = DOPurifierComponentList.Where(x => x.ComponentId == doPurifier.ComponentDetail.ComponentId).FirstOrDefault();
                                if (component != null)
                                {
                                    doPurifier.ComponentDetail = component;
                                }
                            }
                        }
                    }
                    // Compressor rebinding follows the same steps. Because it runs only inside
                    // this one-time build, selections made after construction are not rebound
                    // again here.
                    if (MainCompressorCount > 0 && MainAirCompressorComponentList != null)
                    {
                        foreach (var mainCompressor in MainAirCompressorMappingCollection)
                        {
                            if (mainCompressor.ComponentDetail != null && !string.IsNullOrEmpty(mainCompressor.ComponentDetail.ComponentId))
                            {
                                var component = MainAirCompressorComponentList.Where(x => x.ComponentId == mainCompressor.ComponentDetail.ComponentId).FirstOrDefault();
                                if (component != null)
                                {
                                    mainCompressor.ComponentDetail = component;
                                }
                            }
                        }
                    }
                    if (RefCompressorCount > 0 && RefCompressorComponentList != null)
                    {
                        foreach (var refCompressor in RefCompressorMappingCollection)
                        {
                            if (refCompressor.ComponentDetail != null && !string.IsNullOrEmpty(refCompressor.ComponentDetail.ComponentId))
                            {
                                var component = RefCompressorComponentList.Where(x => x.ComponentId == refCompressor.ComponentDetail.ComponentId).FirstOrDefault();
                                if (component != null)
                                {
                                    refCompressor.ComponentDetail = component;
                                }
                            }
                        }
                    }
                    if (AirConditionCount > 0 && ACCompressorComponentList != null)
                    {
                        foreach (var acCompressor in ACCompressorMappingCollection)
                        {
                            if (acCompressor.ComponentDetail != null && !string.IsNullOrEmpty(acCompressor.ComponentDetail.ComponentId))
                            {
                                var component = ACCompressorComponentList.Where(x => x.ComponentId == acCompressor.ComponentDetail.ComponentId).FirstOrDefault();
                                if (component != null)
                                {
                                    acCompressor.ComponentDetail = component;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds nothing to the base validation.
        /// </summary>
        public override bool Validate()
        {
            return base.Validate();
        }

        /// <summary>
        /// Registers one rule per count property, keyed by that property's name; each rule returns
        /// an error message or null. The FWG, RO, main air, ref compressor, ref compartment, AC and
        /// blower rules first require a positive count when their flag is set. All but the blower
        /// rule then fail when any entry is unmapped; the ref compartment rule tests for an empty
        /// TankName instead of a detail.
        /// </summary>
        void AddValidationRules()
        {

            ValidationRules.Add("FWGPlantCount", () =>
            {
                if (IsFWGFitted && FWGPlantCount <= 0)
                {
                    return "FWG Plant should be greater than 0.";
                }
                // Example: with 2 plants, if the second entry has a detail with an empty
                // ComponentId, the rule returns the not-mapped message. A null detail returns the
                // same message.
                if (FWGPlantCount > 0 && FWGMappingCollection.Any(x => x.ComponentDetail == null || (x.ComponentDetail != null && string.IsNullOrEmpty(x.ComponentDetail.ComponentId))))
                {
                    return "Some of FWG equipments are not mapped.";
                }
                return null;
            });

            ValidationRules.Add("ROPlantCount", () =>
            {
                if (IsROFitted && ROPlantCount <= 0)
                {
                    return "RO Plant should be greater than 0.";
                }
                if (ROPlantCount > 0 && ROMappingCollection.Any(x => x.ComponentDetail == null || (x.ComponentDetail != null && string.IsNullOrEmpty(x.ComponentDetail.ComponentId))))
                {
                    return "Some of RO equipments are not mapped.";
                }
                return null;
            });
            // No fitted flag applies here, so a purifier count of 0 always passes this rule.
            ValidationRules.Add("FuelPurifiersCount", () =>
            {
                if (FuelPurifiersCount > 0 && FOPurifierMappingCollection.Any(x => x.ComponentDetail == null || (x.ComponentDetail != null && string.IsNullOrEmpty(x.ComponentDetail.ComponentId))))
                {
                    return "Some of Fuel Purifier equipments are not mapped.";
                }
                return null;
            });
            ValidationRules.Add("LubOilPurifiersCount", () =>
            {
                if (LubOilPurifiersCount > 0 && LOPurifierMappingCollection.Any(x => x.ComponentDetail == null || (x.ComponentDetail != null && string.IsNullOrEmpty(x.ComponentDetail.ComponentId))))
                {
                    return "Some of Lub Oil Purifier equipments are not mapped.";
                }
                return null;
            });
            ValidationRules.Add("DieselOilPurifiersCount", () =>
            {
                if (DieselOilPurifiersCount > 0 && DOPurifierMappingCollection.Any(x => x.ComponentDetail == null || (x.ComponentDetail != null && string.IsNullOrEmpty(x.ComponentDetail.ComponentId))))
                {
                    return "Some of Diesel Oil Purifier equipments are not mapped.";
                }
                return null;
            });
            // The flag check comes first: with the flag on and a count of 0, only the count
            // message is returned, even though the collection is empty as well.
            ValidationRules.Add("MainCompressorCount", () =>
            {
                if (IsMainCompressorAvailable && MainCompressorCount <= 0)
                {
                    return "Main Air Compressor Count should be greater than 0.";
                }
                if (MainCompressorCount > 0 && MainAirCompressorMappingCollection.Any(x => x.ComponentDetail == null || (x.ComponentDetail != null && string.IsNullOrEmpty(x.ComponentDetail.ComponentId))))
                {
                    return "Some of Main Air Compressor equipments are not mapped.";
                }
                return null;
            });
            ValidationRules.Add("RefCompressorCount", () =>
            {
                if (IsRefCompressorAvailable && RefCompressorCount <= 0)
                {
                    return "Ref Air Compressor Count should be greater than 0.";
                }
                if (RefCompressorCount > 0 && RefCompressorMappingCollection.Any(x => x.ComponentDetail == null || (x.ComponentDetail != null && string.IsNullOrEmpty(x.ComponentDetail.ComponentId))))
                {
                    return "Some of Ref Air Compressor equipments are not mapped.";
                }
                return null;
            });
            ValidationRules.Add("RefCompartmentCount", () =>
            {
                if (IsRefCompartmentAvailable && RefCompartmentCount <= 0)
                {
                    return "Ref Compartment Count should be greater than 0.";
                }
                // A compartment entry counts as unmapped when its TankName is null or empty.
                if (RefCompartmentCount > 0 && RefCompartments.Any(x => string.IsNullOrEmpty(x.TankName)))
                {
                    return "Some of Ref Compartment equipments are not mapped.";
                }
                return null;
            });
            ValidationRules.Add("AirConditionCount", () =>
            {
                if (IsAirConditionAvailable && AirConditionCount <= 0)
                {
                    return "AC Compressor Count should be greater than 0.";
                }
                if (AirConditionCount > 0 && ACCompressorMappingCollection.Any(x => x.ComponentDetail == null || (x.ComponentDetail != null && string.IsNullOrEmpty(x.ComponentDetail.ComponentId))))
                {
                    return "Some of AC Compressor equipments are not mapped.";
                }
                return null;
            });
            // Blowers have no per-unit entries, so only the count is checked against the flag.
            ValidationRules.Add("AccomodationBlowerCount", () =>
            {
                if (IsAccomodationBlowerAvailable && AccomodationBlowerCount <= 0)
                {
                    return "Accomodation Blower Count should be greater than 0.";
                }
                return null;
            });            
        }
        /// <summary>
        /// Turns an enum value into a system area id. EnumsHelper.GetKeyValue gives the key that is
        /// compared with each VesselAttributeSpecific.Name, and the AttributeValue of the first
        /// match is returned. Returns null when _componentList is null or no name matches. On a
        /// hit, the key is computed and the list scanned twice.
        /// </summary>
        private string FetchDynamicSystemAreaId<T>(T systemAreaName) where T : struct, IConvertible
        {
            if (_componentList != null && _componentList.Any(x => x.Name == EnumsHelper.GetKeyValue(systemAreaName)))
                return _componentList.FirstOrDefault(x => x.Name == EnumsHelper.GetKeyValue(systemAreaName)).AttributeValue;
            else
                return null;
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Tears down the eight component lists this view model built, each by CleanupItems, then
        /// Cleanup, then null. The mapping collections are not touched directly here, because they
        /// are held in SharedData.
        /// </summary>
        public override void Cleanup()
        {
            if (_fwgComponentList != null)
            {
                _fwgComponentList.CleanupItems();
                _fwgComponentList.Cleanup();
                _fwgComponentList = null;
            }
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
            if (_acCompressorComponentList != null)
            {
                _acCompressorComponentList.CleanupItems();
                _acCompressorComponentList.Cleanup();
                _acCompressorComponentList = null;
            }
            // Also cleans up the SharedData instance that was passed in by the caller rather than
            // created here. The field is nulled without notification, so later reads of the
            // delegating properties return their defaults.
            if (_sharedData != null)
            {
                _sharedData.Cleanup();
                _sharedData = null;
            }
            if (_componentList != null)
            {
                _componentList = null;
            }
            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }

        #endregion
    }
}
