/*
 * Provides a view model that acts both as a single cargo row and as a builder of sample row lists
 * for binding. Each GetTankCapacityList, GetCranesList, GetHatchesList and GetHoldList call makes
 * a fresh collection and fills it with new instances of this same class. Scalar properties get
 * fixed sample values, and choice lists come from the small Get helper methods. Every builder but
 * the hold one also stores its collection in a property on the calling instance before returning
 * it. Setting Volume or SG recomputes Weight through CommonFunctions, so the order of assignments
 * in each object initializer decides a row's final Weight. Cleanup releases the selected capacity
 * and every stored list, one by one, before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Interface.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using Unity;
namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    /// <summary>
    /// Cargo view model that serves both as one row (tank, crane, hatch or hold) and as the factory
    /// for lists of such rows filled with sample values.
    /// </summary>
    public class CargoDataViewModel : BaseWrapper<VesselTankCargoEntity>
    {
        /// <summary>
        /// The entity goes to BaseWrapper, and every builder here passes a new, empty
        /// VesselTankCargoEntity. The properties declared in this class keep their values in their
        /// own fields and do not read or write the wrapped entity.
        /// </summary>
        public CargoDataViewModel(VesselTankCargoEntity Entity) : base(Entity)
        {
        }
        /// <summary>
        /// An auto-property that raises no PropertyChanged, so a value assigned after a view has
        /// bound to it is not pushed to that view; the builders only set it inside object
        /// initializers, before any binding exists.
        /// </summary>
        public string Compartment
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable so that a row can have no volume. While either Volume or SG is still null, the
        /// weight calculation receives that null as it stands.
        /// </summary>
        private decimal? _volume;
        public decimal? Volume
        {
            get
            {
                return _volume;
            }
            set
            {
                // Set returns true only when the value actually changes, so Weight is recomputed
                // only on a real change.
                if (Set(() => Volume, ref _volume, value))
                {
                    // Weight is written to the field, not through its setter, and Weight is then
                    // raised by hand so bindings see the new value; it is recomputed from the
                    // current Volume and SG whenever either changes.
                    _weight = new CommonFunctions().CalculateCompartmentWeight(Volume, SG);
                    RaisePropertyChanged(() => Weight);
                }
            }
        }

        private decimal? _sG;
        public decimal? SG
        {
            get
            {
                return _sG;
            }
            set
            {
                // Same recomputation as Volume; whichever of Volume and SG is set last in an
                // initializer decides the final Weight.
                if (Set(() => SG, ref _sG, value))
                {
                    // In GetTankCapacityList, Volume = 3138.670 runs first while SG is still null,
                    // so the first computation sees a null SG. SG = 0.920 then recomputes with
                    // both values, and that second result is the Weight the row keeps.
                    _weight = new CommonFunctions().CalculateCompartmentWeight(Volume, SG);
                    RaisePropertyChanged(() => Weight);
                }
            }
        }


        /// <summary>
        /// Weight is derived from Volume and SG, but the public setter lets a caller override it;
        /// the override lasts until Volume or SG next changes.
        /// </summary>
        private decimal? _weight;
        public decimal? Weight
        {
            get
            {
                return _weight;
            }
            set
            {
                // Set raises Weight only when the value differs, so assigning the number Weight
                // already holds sends no notification.
                Set(() => Weight, ref _weight, value);
            }
        }


        /// <summary>
        /// The three container counts are plain ints that start at 0. Each builder that fills them
        /// uses the same sample counts, 5, 3 and 5.
        /// </summary>
        private int _noOfTeU20;
        public int NoOfTeU20
        {
            get
            {
                return _noOfTeU20;
            }
            set
            {
                Set(() => NoOfTeU20, ref _noOfTeU20, value);
            }
        }

        private int _noOfTeU40;

        public int NoOfTeU40
        {
            get
            {
                return _noOfTeU40;
            }
            set
            {
                Set(() => NoOfTeU40, ref _noOfTeU40, value);
            }
        }


        private int _noOfTeU45;
        public int NoOfTeU45
        {
            get
            {
                return _noOfTeU45;
            }
            set
            {
                Set(() => NoOfTeU45, ref _noOfTeU45, value);
            }
        }

        private int _noOfHatches;
        public int NoOfHatches
        {
            get
            {
                return _noOfHatches;
            }
            set
            {
                Set(() => NoOfHatches, ref _noOfHatches, value);
            }
        }

        private int _noOfHolds;

        public int NoOfHolds
        {
            get
            {
                return _noOfHolds;
            }
            set
            {
                Set(() => NoOfHolds, ref _noOfHolds, value);
            }
        }

        /// <summary>
        /// Set only by GetHoldList, which gives every hold the same text.
        /// </summary>
        private string _holdVentilation;
        public string HoldVentilation
        {
            get
            {
                return _holdVentilation;
            }
            set
            {
                Set(() => HoldVentilation, ref _holdVentilation, value);
            }
        }

        private string _hatchCoverType;
        public string HatchCoverType
        {
            get
            {
                return _hatchCoverType;
            }
            set
            {
                Set(() => HatchCoverType, ref _hatchCoverType, value);
            }
        }

        private string _coverDescription;
        public string CoverDescription
        {
            get
            {
                return _coverDescription;
            }
            set
            {
                Set(() => CoverDescription, ref _coverDescription, value);
            }
        }

        /// <summary>
        /// Holds the list of choices offered for a row, not one chosen maker. Crane rows each get a
        /// fresh six-entry list from GetMaker, and Cleanup clears and drops it.
        /// </summary>
        private List<string> _maker;
        public List<string> Maker
        {
            get
            {
                return _maker;
            }
            set
            {
                Set(() => Maker, ref _maker, value);
            }
        }

        /// <summary>
        /// Same shape as Maker: a six-entry choice list from GetDesigner, given separately to each
        /// crane row.
        /// </summary>
        private List<string> _designer;
        public List<string> Designer
        {
            get
            {
                return _designer;
            }
            set
            {
                Set(() => Designer, ref _designer, value);
            }
        }

        /// <summary>
        /// Choices only; the value picked from them is kept separately in SelectedLocation.
        /// </summary>
        private List<string> _tankLocation;
        public List<string> TankLocation
        {
            get
            {
                return _tankLocation;
            }
            set
            {
                Set(() => TankLocation, ref _tankLocation, value);
            }
        }

        /// <summary>
        /// Filled from GetTankTypes, so the list is already sorted when a tank row receives it.
        /// </summary>
        private List<string> _tankType;
        public List<string> TankType
        {
            get
            {
                return _tankType;
            }
            set
            {
                Set(() => TankType, ref _tankType, value);
            }
        }

        private List<string> _heatingArrangements;
        public List<string> HeatingArrangements
        {
            get
            {
                return _heatingArrangements;
            }
            set
            {
                Set(() => HeatingArrangements, ref _heatingArrangements, value);
            }
        }

        /// <summary>
        /// A per-row list of tank names to choose from. In GetTankCapacityList each row receives a
        /// separate list with one entry per row, and the chosen name is held in SelectedTanker.
        /// </summary>
        private List<string> _tankerName;
        public List<string> TankerName
        {
            get
            {
                return _tankerName;
            }
            set
            {
                Set(() => TankerName, ref _tankerName, value);
            }
        }


        private string _craneDescription;
        public string CraneDescription
        {
            get
            {
                return _craneDescription;
            }
            set
            {
                Set(() => CraneDescription, ref _craneDescription, value);
            }
        }

        /// <summary>
        /// GetCranesList sets this either to the shared label for same-type cranes or to "Crane
        /// No." followed by the row index.
        /// </summary>
        private string _craneName;
        public string CraneName
        {
            get
            {
                return _craneName;
            }
            set
            {
                Set(() => CraneName, ref _craneName, value);
            }
        }

        private int _numberOfTanks;
        public int NumberOfTanks
        {
            get
            {
                return _numberOfTanks;
            }
            set
            {
                Set(() => NumberOfTanks, ref _numberOfTanks, value);
            }
        }
        /// <summary>
        /// Tank rows get "Tank No." plus the index with no space. Crane rows also set it, using
        /// "Cargo Tank No." with two spaces before the index.
        /// </summary>
        private string _tankName;
        public string TankName
        {
            get
            {
                return _tankName;
            }
            set
            {
                Set(() => TankName, ref _tankName, value);
            }
        }

        private string _hatchName;
        public string HatchName
        {
            get
            {
                return _hatchName;
            }
            set
            {
                Set(() => HatchName, ref _hatchName, value);
            }
        }

        private string _holdName;
        public string HoldName
        {
            get
            {
                return _holdName;
            }
            set
            {
                Set(() => HoldName, ref _holdName, value);
            }
        }

        /// <summary>
        /// Sample default selection, matching the second entry of the list built by GetTankName.
        /// </summary>
        private string _selectedTanker = "Cargo Tank No. 2";

        /// <summary>
        /// Every instance, row or builder, starts with the default above. Nothing ties the value to
        /// TankerName: after GetTankCapacityList(1), each list holds only "Cargo Tank No. 1" while
        /// this default stays as set.
        /// </summary>
        public string SelectedTanker
        {
            get
            {
                return _selectedTanker;
            }
            set
            {
                Set(() => SelectedTanker, ref _selectedTanker, value);
            }
        }
        /// <summary>
        /// Sample default selection, matching the first entry of GetTankLocation.
        /// </summary>
        private string _selectedLocation = "Port";
        /// <summary>
        /// Like SelectedTanker, a plain string with no link to the TankLocation list it defaults
        /// into.
        /// </summary>
        public string SelectedLocation
        {
            get
            {
                return _selectedLocation;
            }
            set
            {
                Set(() => SelectedLocation, ref _selectedLocation, value);
            }
        }
        /// <summary>
        /// Filled by GetTankCapacityList on whichever instance calls it. Each call replaces the
        /// whole collection rather than adding to it.
        /// </summary>
        private SpecialisedObservableCollection<CargoDataViewModel> _tankCapacities;
        public SpecialisedObservableCollection<CargoDataViewModel> TankCapacities
        {
            get
            {
                return _tankCapacities;
            }
            set
            {
                Set(() => TankCapacities, ref _tankCapacities, value);
            }
        }

        private SpecialisedObservableCollection<CargoDataViewModel> _cranesList;
        public SpecialisedObservableCollection<CargoDataViewModel> CranesList
        {
            get
            {
                return _cranesList;
            }
            set
            {
                Set(() => CranesList, ref _cranesList, value);
            }
        }

        /// <summary>
        /// Filled by GetHatchesList. Rows built by any of the builders leave TankCapacities,
        /// CranesList and Hatches null, so Cleanup on such a row skips those branches.
        /// </summary>
        private SpecialisedObservableCollection<CargoDataViewModel> _hatches;
        public SpecialisedObservableCollection<CargoDataViewModel> Hatches
        {
            get
            {
                return _hatches;
            }
            set
            {
                Set(() => Hatches, ref _hatches, value);
            }
        }

        /// <summary>
        /// No method in this class assigns Capacities; Cleanup still clears, cleans and drops it
        /// when it is set.
        /// </summary>
        private SpecialisedObservableCollection<CargoDataViewModel> _Capacities;
        public SpecialisedObservableCollection<CargoDataViewModel> Capacities
        {
            get
            {
                return _Capacities;
            }
            set
            {
                Set(() => Capacities, ref _Capacities, value);
            }
        }
        /// <summary>
        /// Cleanup handles this first, running the selected row's own Cleanup before Capacities is
        /// cleared.
        /// </summary>
        private CargoDataViewModel _SelectedCapacity;
        public CargoDataViewModel SelectedCapacity
        {
            get
            {
                return _SelectedCapacity;
            }
            set
            {
                Set(() => SelectedCapacity, ref _SelectedCapacity, value);
            }
        }
        /// <summary>
        /// Whole numbers only; hatch rows are given 250 for length and 900 for breadth.
        /// </summary>
        private int _hatchLength;
        public int HatchLength
        {
            get
            {
                return _hatchLength;
            }
            set
            {
                Set(() => HatchLength, ref _hatchLength, value);
            }
        }

        private int _hatchBreadth;
        public int HatchBreadth
        {
            get
            {
                return _hatchBreadth;
            }
            set
            {
                Set(() => HatchBreadth, ref _hatchBreadth, value);
            }
        }

        private int _numberOfCranes;
        public int NumberOfCranes
        {
            get
            {
                return _numberOfCranes;
            }
            set
            {
                Set(() => NumberOfCranes, ref _numberOfCranes, value);
            }
        }

        /// <summary>
        /// Held as free text rather than a number. GetCranesList appends the row index straight
        /// after its sample text, so row 2's value ends in "operation2".
        /// </summary>
        private string _sWLPerCrane;
        public string SWLPerCrane
        {
            get
            {
                return _sWLPerCrane;
            }
            set
            {
                Set(() => SWLPerCrane, ref _sWLPerCrane, value);
            }
        }

        /// <summary>
        /// GetCranesList appends a space and the row index, so row 3's type text ends with " 3";
        /// CraneDescription and SWLPerCrane get the index with no space before it.
        /// </summary>
        private string _CraneType;
        public string CraneType
        {
            get
            {
                return _CraneType;
            }
            set
            {
                Set(() => CraneType, ref _CraneType, value);
            }
        }


        /// <summary>
        /// Deck capacity and the dimension text are strings, while DeckArea and DeckStrength below
        /// are ints that start at 0.
        /// </summary>
        private string _deckCapacity;
        public string DeckCapacity
        {
            get
            {
                return _deckCapacity;
            }
            set
            {
                Set(() => DeckCapacity, ref _deckCapacity, value);
            }
        }
        private string _deckDimdesion;
        public string DeckDimdesion
        {
            get
            {
                return _deckDimdesion;
            }
            set
            {
                Set(() => DeckDimdesion, ref _deckDimdesion, value);
            }
        }

        private int _deckArea;
        public int DeckArea
        {
            get
            {
                return _deckArea;
            }
            set
            {
                Set(() => DeckArea, ref _deckArea, value);
            }
        }

        private int _deckStrength;
        public int DeckStrength
        {
            get
            {
                return _deckStrength;
            }
            set
            {
                Set(() => DeckStrength, ref _deckStrength, value);
            }
        }


        /// <summary>
        /// Replaces TankCapacities with cnt new rows numbered from 1 and returns the same
        /// collection; a cnt of zero or less gives an empty list.
        /// </summary>
        public SpecialisedObservableCollection<CargoDataViewModel> GetTankCapacityList(int cnt)
        {
            // A new collection is assigned before any rows are added, so rows from an earlier call
            // are not merged in. Set raises TankCapacities once, while the collection is still
            // empty, and a bound view then learns of the rows through the collection's own change
            // events.
            TankCapacities = new SpecialisedObservableCollection<CargoDataViewModel>();
            // The loop runs from 1 to cnt inclusive, so cnt = 3 gives rows named "Tank No.1",
            // "Tank No.2" and "Tank No.3".
            for (int i = 1; i <= cnt; i++)
            {
                // Each row gets its own copy of the tank-name list built for all cnt tanks, so the
                // choices offered match the number of rows.
                TankCapacities.Add(new CargoDataViewModel(new VesselTankCargoEntity())
                {
                    TankerName = GetTankName(cnt),
                    TankName = "Tank No." + i.ToString(),
                    Compartment = "H.F.O. Serving Tank (P)",
                    Volume = 3138.670M,
                    SG = 0.920M,
                    NoOfTeU20 = 5,
                    NoOfTeU40 = 3,
                    NoOfTeU45 = 5,
                    TankLocation = GetTankLocation(),
                    TankType = GetTankTypes(),
                    HeatingArrangements = GetHeatingArrangementList(),
                });
            }

            // The returned object is the stored one, so any change the caller makes to it also
            // shows in TankCapacities.
            return TankCapacities;
        }

        /// <summary>
        /// When all cranes are of the same type, a single row labelled "Cranes" is built whatever
        /// cnt is passed.
        /// </summary>
        public SpecialisedObservableCollection<CargoDataViewModel> GetCranesList(int cnt, bool isSameTtype)
        {
            if (isSameTtype)
            {
                cnt = 1;
            }
            // As with tank capacities, the old collection is replaced rather than appended to.
            CranesList = new SpecialisedObservableCollection<CargoDataViewModel>();
            // With isSameTtype false and cnt = 2, the rows are named "Crane No.1" and "Crane
            // No.2"; with it true, the loop runs once and the single row takes the shared label.
            for (int i = 1; i <= cnt; i++)
            {
                // Weight is set after Volume and SG in the initializer, so the fixed 22.50
                // replaces the weight computed from them.
                CranesList.Add(new CargoDataViewModel(new VesselTankCargoEntity())
                {

                    TankName = "Cargo Tank No.  " + i.ToString(),
                    CraneName = isSameTtype ? "Cranes" : "Crane No." + i.ToString(),
                    Compartment = "H.F.O. Serving Tank (P)",
                    Volume = 3138.670M,
                    SG = 0.920M,
                    Weight = 22.50M,
                    NoOfTeU20 = 5,
                    NoOfTeU40 = 3,
                    NoOfTeU45 = 5,
                    Maker = GetMaker(),
                    Designer = GetDesigner(),
                    CraneType = "4 x IHI cranes " + i,
                    CraneDescription = "Cranes description" + i,
                    SWLPerCrane = "Each 35 mt / 24 mt grab operation" + i
                });
            }

            return CranesList;
        }

        /// <summary>
        /// Replaces Hatches with cnt sample rows and returns the same collection.
        /// </summary>
        public SpecialisedObservableCollection<CargoDataViewModel> GetHatchesList(int cnt)
        {
            // The assignment replaces any earlier hatch list held by this instance.
            Hatches = new SpecialisedObservableCollection<CargoDataViewModel>();
            for (int i = 1; i <= cnt; i++)
            {
                // Hatch rows set Weight without Volume or SG, so no weight computation runs and
                // Weight is simply the assigned 22.50.
                Hatches.Add(new CargoDataViewModel(new VesselTankCargoEntity())
                {
                    HatchName = "Hatch No." + i.ToString(),
                    CoverDescription = "abt. 11,127.00 cbm/ 392,900 cbf",
                    HatchCoverType = "Mac Gregor, hydro. folding type",
                    HatchLength = 250,
                    HatchBreadth = 900,
                    Weight = 22.50M,
                });
            }
            return Hatches;
        }

        /// <summary>
        /// Unlike the other builders, the list is kept local and not stored in a property, so
        /// Cleanup never clears it and the caller owns it.
        /// </summary>
        public SpecialisedObservableCollection<CargoDataViewModel> GetHoldList(int cnt)
        {

            var ht = new SpecialisedObservableCollection<CargoDataViewModel>();
            // cnt = 2 gives "Hold No.1" and "Hold No.2". Both get the same computed Weight because
            // their Volume and SG values are identical.
            for (int i = 1; i <= cnt; i++)
            {
                // Only Volume and SG are set here, so each hold's Weight comes from the computed
                // value.
                ht.Add(new CargoDataViewModel(new VesselTankCargoEntity())
                {
                    HoldName = "Hold No." + i.ToString(),
                    Volume = 3138.670M,
                    SG = 0.920M,
                    HoldVentilation = "Natural"
                });
            }
            return ht;
        }

        /// <summary>
        /// A new list is built on each call, so no two rows share one list, and clearing one row's
        /// Maker in Cleanup leaves the others intact.
        /// </summary>
        public List<string> GetMaker()
        {
            return new List<string>()
            {
                "Maker 1","Maker 2","Maker 3","Maker 4","Maker 5","Maker 6"
            };
        }
        /// <summary>
        /// Returned in the order written, unlike GetTankTypes, and as a fresh list on each call.
        /// </summary>
        public List<string> GetTankLocation()
        {
            return new List<string>()
            {
                "Port","Star Board", "Center"
            };
        }

        /// <summary>
        /// Sorted before returning, so the list shows in alphabetical order no matter the order
        /// written above.
        /// </summary>
        public List<string> GetTankTypes()
        {
            var lst = new List<string> {
                "Stainless Steel","Epoxy","Zinc","Phenolic Coating","Marine Line Coating","Rubber","Polyster"};
            // List.Sort uses the default string comparer, so "Epoxy" comes first and "Zinc" last.
            lst.Sort();
            return lst;
        }

        /// <summary>
        /// Sorted alphabetically for display, as with GetTankTypes.
        /// </summary>
        public List<string> GetHeatingArrangementList()
        {

            var lst = new List<string> {
                "Tunnel Deck heater","Heating Coils","Steam Heating Coils"};
            // After sorting, the order is "Heating Coils", "Steam Heating Coils", then "Tunnel
            // Deck heater".
            lst.Sort();
            return lst;
        }

        /// <summary>
        /// Builds "Cargo Tank No. 1" to "Cargo Tank No. count"; a count of zero or less gives an
        /// empty list.
        /// </summary>
        public List<string> GetTankName(int count)
        {
            List<string> cno = new List<string>();
            for (int i = 1; i <= count; i++)
            {
                // There is a space before the number here, unlike the "Tank No." names, so count =
                // 2 gives "Cargo Tank No. 1" and "Cargo Tank No. 2".
                cno.Add("Cargo Tank No. " + i.ToString());
            }
            return cno;
        }

        /// <summary>
        /// Six fixed entries in a new list on each call, as with GetMaker.
        /// </summary>
        public List<string> GetDesigner()
        {
            return new List<string>()
            {
                "Designer 1","Designer 2","Designer 3","Designer 4","Designer 5","Designer 6"
            };
        }

        /// <summary>
        /// Returns a new collection of seven fixed sample tank-cargo entities on every call;
        /// nothing is stored on this instance.
        /// </summary>
        public SpecialisedObservableCollection<VesselTankCargoEntity> GetCargoList()
        {
            // The entity properties take floats, hence the f suffixes, rather than the decimals
            // used by this class's row properties. Each entity's weight is given directly instead
            // of being computed from its volume and SG.
            var cargo = new SpecialisedObservableCollection<VesselTankCargoEntity>();
            // ThtId runs from G1 to G7 with no repeats, and VtaSlop is 1 for G1, G3, G5 and G6 and
            // 0 for the other three.
            cargo.Add(new VesselTankCargoEntity()
            {
                ThtId = "G1",
                VtaCompart = "Compartment1",
                VtaSg = 2433.25f,
                VtaSlop = 1,
                VtaVolume = 1253.25f,
                VtaWeight = 5289.257f,
                VtaRemark = "Tank Cargo remark1",


            });
            cargo.Add(new VesselTankCargoEntity()
            {
                ThtId = "G2",
                VtaCompart = "Compartment2",
                VtaSg = 43223.25f,
                VtaSlop = 0,
                VtaVolume = 3253.25f,
                VtaWeight = 5289.257f,
                VtaRemark = "Tank Cargo remark2",
            });
            cargo.Add(new VesselTankCargoEntity()
            {
                ThtId = "G3",
                VtaCompart = "Compartment3",
                VtaSg = 5689.235f,
                VtaSlop = 1,
                VtaVolume = 13353.25f,
                VtaWeight = 5289.257f,
                VtaRemark = "Tank Cargo remark3",
            });
            cargo.Add(new VesselTankCargoEntity()
            {
                ThtId = "G4",
                VtaCompart = "Compartment4",
                VtaSg = 5612.23f,
                VtaSlop = 0,
                VtaVolume = 5563.25f,
                VtaWeight = 5289.257f,
                VtaRemark = "Tank Cargo remark4",
            });
            cargo.Add(new VesselTankCargoEntity()
            {
                ThtId = "G5",
                VtaCompart = "Compartment5",
                VtaSg = 89895.23f,
                VtaSlop = 1,
                VtaVolume = 43433.25f,
                VtaWeight = 5289.257f,
                VtaRemark = "Tank Cargo remark5",
            });
            cargo.Add(new VesselTankCargoEntity()
            {
                ThtId = "G6",
                VtaCompart = "Compartment6",
                VtaSg = 8891.258f,
                VtaSlop = 1,
                VtaVolume = 8963.25f,
                VtaWeight = 5289.257f,
                VtaRemark = "Tank Cargo remark6",
            });
            cargo.Add(new VesselTankCargoEntity()
            {
                ThtId = "G7",
                VtaCompart = "Compartment7",
                VtaSg = 123.25f,
                VtaSlop = 0,
                VtaVolume = 9856.25f,
                VtaWeight = 5289.257f,
                VtaRemark = "Tank Cargo remark 7",
            });
            return cargo;
        }

        /// <summary>
        /// Returns a new collection of six fixed sample cargo-hold entities on every call; nothing
        /// is stored on this instance.
        /// </summary>
        public SpecialisedObservableCollection<VesselCargoHoldEntity> GetCargoHoldList()
        {
            // Ids CH1 to CH6 are distinct. Grain and volume rise by 100 from each hold to the
            // next, while bale stays the same for every hold.
            var holds = new SpecialisedObservableCollection<VesselCargoHoldEntity>();
            holds.Add(new VesselCargoHoldEntity()
            {
                VchCompart = "compartment 1",
                VchGrain = 158.25f,
                VchBale = 569.856f,
                VchContain40 = 12,
                VchUwtf = 1,
                VchVolume = 123.586f,
                VchRemarks = "Tank cargo Hold remark 1",
                VchId = "CH1"
            });
            holds.Add(new VesselCargoHoldEntity()
            {
                VchCompart = "compartment 2",
                VchGrain = 258.25f,
                VchBale = 569.856f,
                VchContain40 = 0,
                VchUwtf = 0,
                VchVolume = 223.586f,
                VchRemarks = "Tank cargo Hold remark 2",
                VchId = "CH2"
            });
            holds.Add(new VesselCargoHoldEntity()
            {
                VchCompart = "compartment 3",
                VchGrain = 358.25f,
                VchBale = 569.856f,
                VchContain40 = 2,
                VchUwtf = 0,
                VchVolume = 323.586f,
                VchRemarks = "Tank cargo Hold remark 3",
                VchId = "CH3"
            });
            holds.Add(new VesselCargoHoldEntity()
            {
                VchCompart = "compartment 4",
                VchGrain = 458.25f,
                VchBale = 569.856f,
                VchContain40 = 1,
                VchUwtf = 1,
                VchVolume = 423.586f,
                VchRemarks = "Tank cargo Hold remark 4",
                VchId = "CH4"
            });
            holds.Add(new VesselCargoHoldEntity()
            {
                VchCompart = "compartment 5",
                VchGrain = 558.25f,
                VchBale = 569.856f,
                VchContain40 = 3,
                VchUwtf = 1,
                VchVolume = 523.586f,
                VchRemarks = "Tank cargo Hold remark 5",
                VchId = "CH5"
            });
            holds.Add(new VesselCargoHoldEntity()
            {
                VchCompart = "compartment 6",
                VchGrain = 658.25f,
                VchBale = 569.856f,
                VchContain40 = 12,
                VchUwtf = 0,
                VchVolume = 623.586f,
                VchRemarks = "Tank cargo Hold remark 6",
                VchId = "CH6"
            });
            return holds;
        }

        /// <summary>
        /// Releases each list only when it is set, so Cleanup can run on a row or a factory
        /// instance whose lists were never built.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedCapacity != null)
            {
                // The selected row is cleaned before the reference is dropped, so its own lists
                // are released as well.
                SelectedCapacity.Cleanup();
                SelectedCapacity = null;
            }
            // HeatingArrangements is a plain List, so it is only cleared and dropped; the
            // observable collections below also get their own Cleanup call.
            if (HeatingArrangements != null)
            {
                HeatingArrangements.Clear();
                HeatingArrangements = null;
            }
            if (Capacities != null)
            {
                // Each collection is emptied and cleaned before its property is set to null, so
                // bound views see the null last.
                Capacities.Clear();
                Capacities.Cleanup();
                Capacities = null;
            }
            if (Hatches != null)
            {
                Hatches.Clear();
                Hatches.Cleanup();
                Hatches = null;
            }
            if (CranesList != null)
            {
                CranesList.Clear();
                CranesList.Cleanup();
                CranesList = null;
            }

            if (TankCapacities != null)
            {
                TankCapacities.Clear();
                TankCapacities.Cleanup();
                TankCapacities = null;
            }
            // Each string list is cleared before its property is nulled. The builders here give
            // every row its own list, so clearing one row's lists does not empty another row's.
            if (TankerName != null)
            {
                TankerName.Clear();
                TankerName = null;
            }
            if (TankType != null)
            {
                TankType.Clear();
                TankType = null;
            }
            if (TankLocation != null)
            {
                TankLocation.Clear();
                TankLocation = null;
            }
            if (Designer != null)
            {
                Designer.Clear();
                Designer = null;
            }
            if (Maker != null)
            {
                Maker.Clear();
                Maker = null;
            }

            // The base cleanup runs last, after every list held here has been released.
            base.Cleanup();
        }
    }
}
