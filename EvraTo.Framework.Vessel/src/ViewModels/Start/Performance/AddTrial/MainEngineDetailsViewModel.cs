/*
 * Builds the main-engine part of a performance trial entry. From an engine detail response it
 * works out how many turbochargers and air coolers the engine has. From a flat list of trial
 * load-point details it creates exactly four load-point view models, one per distinct load
 * percentage. The constructor parses the counts first, then fills the turbocharger and air-cooler
 * lookup lists, then groups the details into load points, giving each one the counts, rated
 * revolutions, cylinder count and run-selection callback. Each load point's change notification is
 * relayed through RaiseCommandChanged, and Cleanup detaches both callbacks and releases every
 * collection, including the caller's load-point list.
 */
#region Imports

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

#endregion Imports

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    /// <summary>
    /// Extends the engine detail response view model; Entity, NavigationContext and
    /// NumberOfCylinders used below come from that base.
    /// </summary>
    public class MainEngineDetailsViewModel : VesselEngineDetailResponseViewModel
    {
        #region Fields

        private string _vesselId;

        private VesselPerformanceTrialViewModel _parameter;

        private SpecialisedObservableCollection<MainEngineDetailsLoadPointViewModel> _mainEngineDetails;

        private SpecialisedObservableCollection<Lookup> _turboCharger;

        private SpecialisedObservableCollection<Lookup> _airCooler;

        private SpecialisedObservableCollection<Lookup> _airCoolerOut;

        /// <summary>
        /// Holds the same list instance the caller passed as engineDetails, not a copy, so clearing
        /// it in Cleanup also empties the caller's list.
        /// </summary>
        private List<VesselPerformanceTrialLoadPointDetail> _loadPointList;

        private bool _isViewMode;

        #endregion Fields

        #region Properties

        public SpecialisedObservableCollection<MainEngineDetailsLoadPointViewModel> MainEngineDetails
        {
            get => _mainEngineDetails;
            set => Set(() => MainEngineDetails, ref _mainEngineDetails, value);
        }

        public SpecialisedObservableCollection<Lookup> TurboCharger
        {
            get => _turboCharger;
            set => Set(() => TurboCharger, ref _turboCharger, value);
        }

        public SpecialisedObservableCollection<Lookup> AirCooler
        {
            get => _airCooler;
            set => Set(() => AirCooler, ref _airCooler, value);
        }

        public SpecialisedObservableCollection<Lookup> AirCoolerOut
        {
            get => _airCoolerOut;
            set => Set(() => AirCoolerOut, ref _airCoolerOut, value);
        }

        /// <summary>
        /// Invoked, if assigned, each time any load point view model signals a command change; the
        /// relay reads this field at the moment of each change, not at subscription time.
        /// </summary>
        public Action RaiseCommandChanged;

        public bool IsViewMode
        {
            get => _isViewMode;
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }

        /// <summary>
        /// Passed to every load point view model when it is built; reassigning or clearing this
        /// field afterwards does not change the delegate those view models were given.
        /// </summary>
        public Action<MainEngineDetailsRunViewModel> IsRunSelectionChangedAction;

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Counts are parsed before the three setters run because the lookup lists and the load
        /// points are all sized from them; with a null entity both counts stay 0, which gives empty
        /// turbocharger and air-cooler lists and load points built for zero of each.
        /// </summary>
        public MainEngineDetailsViewModel(VesselEngineDetailResponse entity
            , List<VesselPerformanceTrialLoadPointDetail> engineDetails
            , Action<MainEngineDetailsRunViewModel> isRunSelectionChangedAction
            , INavigationContext context
            , bool isViewMode
            , string vesselId, VesselPerformanceTrialViewModel parameter)
            : base(entity, context)
        {
            _vesselId = vesselId;
            IsViewMode = isViewMode;
            IsRunSelectionChangedAction = isRunSelectionChangedAction;
            _loadPointList = engineDetails;
            _parameter = parameter;

            var numberOfTurboCharger = 0;
            var numberOfairCoolers = 0;

            if (Entity != null)
            {
                numberOfTurboCharger = ConvertStringToInt(Entity.NumberOfTurbochargers);
                numberOfairCoolers = ConvertStringToInt(Entity.NumberOfAirCoolers);
            }

            SetTurboCharger(numberOfTurboCharger);
            SetAirCoolers(numberOfairCoolers);
            SetLoadPointsDetails(numberOfTurboCharger, numberOfairCoolers);
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Parses as decimal and truncates toward zero, so "2" gives 2, "2.9" gives 2 and "-1.5"
        /// gives -1; null, empty or unparsable text leaves the TryParse result at 0, and a value
        /// beyond int range makes the cast throw OverflowException.
        /// </summary>
        private int ConvertStringToInt(string numericString)
        {
            _ = decimal.TryParse(numericString, out var number);
            return (int)number;
        }

        /// <summary>
        /// Handler attached to each load point's RaiseCommandChanged; it only relays to this view
        /// model's own action and does nothing while that action is null.
        /// </summary>
        private void RaiseCommandChanges()
        {
            RaiseCommandChanged?.Invoke();
        }

        /// <summary>
        /// Groups the load-point details into four fixed slots by load percentage, in order of
        /// first appearance. Example: percentages 75, 50, 75 and null give distinct values 75, 50
        /// and 0, so slot 1 gets both 75 rows, slot 2 the 50 row, slot 3 the null row, and slot 4
        /// stays null with no details and IsLoadPointApplicable false.
        /// </summary>
        private void SetLoadPointsDetails(int turboChargers, int airCoolers)
        {
            int?[] loadPointsPercentage = new int?[4];
            // A null LoadPercentage is treated as 0 here, and is treated as 0 again when details are
            // matched to their slot below.
            var loadPointPercentageList = _loadPointList != null && _loadPointList.Any() ? _loadPointList.Select(x => x.LoadPercentage ?? 0).Distinct() : null;

            // Each distinct percentage takes the next slot, so the list must hold at most four
            // distinct percentages; a fifth would index past the four-element array.
            int i = 0;
            if (loadPointPercentageList != null && loadPointPercentageList.Any())
            {
                foreach (var loadPointPermentage in loadPointPercentageList)
                {
                    loadPointsPercentage[i++] = loadPointPermentage;
                }
            }

            // The first call finds no collection and creates one; a later call reuses the existing
            // collection after cleaning it.
            if (MainEngineDetails == null)
            {
                MainEngineDetails = new SpecialisedObservableCollection<MainEngineDetailsLoadPointViewModel>();
            }
            else
            {
                MainEngineDetails.Cleanup();
            }

            // Always produces four load points, indexed 1 to 4, whether or not each slot received
            // a percentage.
            for (int count = 1; count <= 4; count++)
            {
                var loadPointDetail = new List<VesselPerformanceTrialLoadPointDetail>();

                // An unfilled slot holds null, and comparing an int with a null int? is false, so
                // such a slot collects no details.
                if (_loadPointList != null && _loadPointList.Any(x => (x.LoadPercentage ?? 0) == loadPointsPercentage[count - 1]))
                {
                    loadPointDetail.AddRange(_loadPointList.Where(x => (x.LoadPercentage ?? 0) == loadPointsPercentage[count - 1]).ToList());
                }

                // Rated revolutions are floored, so "104.8" becomes 104; unparsable text leaves 0.
                // A missing entity leaves 0, as in the constructor.
                decimal PMeMCR = 0;
                if (decimal.TryParse(Entity?.MCRevolutionsPerMin, out PMeMCR))
                {
                    PMeMCR = decimal.Floor(PMeMCR);
                }


                // Every load point receives the same counts, rated revolutions and cylinder count;
                // VesselParticularId falls back to its default when there is no entity, and
                // IsLoadPointApplicable records whether the slot got any details.
                var loadPointViewModel = new MainEngineDetailsLoadPointViewModel(NavigationContext, loadPointDetail, turboChargers, airCoolers, Entity != null ? Entity.VesselParticularId : default, PMeMCR,
                                                                IsRunSelectionChangedAction, ConvertStringToInt(NumberOfCylinders), IsViewMode)
                {
                    IsLoadPointApplicable = loadPointDetail != null && loadPointDetail.Any(),
                    LoadPointIndex = count,
                    VesselId = _vesselId,
                    LoadPointPercentage = loadPointsPercentage[count - 1],
                    Parameter = _parameter
                };
                // Subscribes the relay so that a change inside any load point reaches
                // RaiseCommandChanged.
                loadPointViewModel.RaiseCommandChanged += RaiseCommandChanges;

                MainEngineDetails.Add(loadPointViewModel);
            }
        }

        /// <summary>
        /// Builds two rows per turbocharger, a TurboChargerRPM row and a TCBlowerInletTemp row,
        /// with consecutive identifiers; only the TCBlowerInletTemp row carries a LookupCode. One
        /// turbocharger gives unnumbered descriptions with ids 1 and 2, and a count of zero or less
        /// gives an empty list.
        /// </summary>
        private void SetTurboCharger(int turboChargers)
        {
            var TCList = new List<Lookup>();

            if (turboChargers == 1)
            {
                TCList.Add(new Lookup
                {
                    Identifier = "1",
                    Description = EnumsHelper.GetDescription(EngineDetailsParameter.TurboChargerRPM),
                });
                TCList.Add(new Lookup
                {
                    Identifier = "2",
                    Description = EnumsHelper.GetDescription(EngineDetailsParameter.TCBlowerInletTemp),
                    LookupCode = EnumsHelper.GetKeyValue(EngineDetailsParameter.TCBlowerInletTemp)
                });
            }
            else
            {
                // Identifiers run in pairs: with two turbochargers, turbocharger 1 gets ids 1 and
                // 2 and turbocharger 2 gets ids 3 and 4, and each description ends with its
                // turbocharger number.
                int id = 1;
                for (var tc = 1; tc <= turboChargers; tc++)
                {
                    TCList.Add(new Lookup
                    {
                        Identifier = id.ToString(),
                        Description = EnumsHelper.GetDescription(EngineDetailsParameter.TurboChargerRPM) + " " + tc.ToString()
                    });

                    TCList.Add(new Lookup
                    {
                        Identifier = (id + 1).ToString(),
                        Description = EnumsHelper.GetDescription(EngineDetailsParameter.TCBlowerInletTemp) + " " + tc.ToString(),
                        LookupCode = EnumsHelper.GetKeyValue(EngineDetailsParameter.TCBlowerInletTemp)
                    });

                    id += 2;
                }
            }

            if (TCList != null)
            {
                TurboCharger = new SpecialisedObservableCollection<Lookup>(TCList);
            }
        }

        /// <summary>
        /// Builds two parallel lists per air cooler: AirCoolerTempIn and AirCoolerTempOut rows, and
        /// AirCoolerCWInTemp and AirCoolerCWOutTemp rows. Both lists use the same consecutive
        /// identifiers, so id 3 in either list belongs to cooler 2. Only the AirCoolerCWInTemp rows
        /// carry a LookupCode.
        /// </summary>
        private void SetAirCoolers(int airCoolers)
        {
            var coolerList = new List<Lookup>();
            var coolerOutList = new List<Lookup>();

            // With one cooler the descriptions carry no number; with zero coolers the loop below
            // adds nothing, which leaves both lists empty.
            if (airCoolers == 1)
            {
                coolerList.Add(new Lookup
                {
                    Identifier = "1",
                    Description = EnumsHelper.GetDescription(EngineDetailsParameter.AirCoolerTempIn),
                });
                coolerList.Add(new Lookup
                {
                    Identifier = "2",
                    Description = EnumsHelper.GetDescription(EngineDetailsParameter.AirCoolerTempOut)
                });

                coolerOutList.Add(new Lookup
                {
                    Identifier = "1",
                    Description = EnumsHelper.GetDescription(EngineDetailsParameter.AirCoolerCWInTemp),
                    LookupCode = EnumsHelper.GetKeyValue(EngineDetailsParameter.AirCoolerCWInTemp)
                });
                coolerOutList.Add(new Lookup
                {
                    Identifier = "2",
                    Description = EnumsHelper.GetDescription(EngineDetailsParameter.AirCoolerCWOutTemp),
                });
            }
            else
            {
                int id = 1;

                for (var ac = 1; ac <= airCoolers; ac++)
                {
                    coolerList.Add(new Lookup
                    {
                        Identifier = id.ToString(),
                        Description = EnumsHelper.GetDescription(EngineDetailsParameter.AirCoolerTempIn) + " " + ac.ToString()
                    });

                    coolerList.Add(new Lookup
                    {
                        Identifier = (id + 1).ToString(),
                        Description = EnumsHelper.GetDescription(EngineDetailsParameter.AirCoolerTempOut) + " " + ac.ToString(),
                    });

                    coolerOutList.Add(new Lookup
                    {
                        Identifier = id.ToString(),
                        Description = EnumsHelper.GetDescription(EngineDetailsParameter.AirCoolerCWInTemp) + " " + ac.ToString(),
                        LookupCode = EnumsHelper.GetKeyValue(EngineDetailsParameter.AirCoolerCWInTemp)
                    });

                    coolerOutList.Add(new Lookup
                    {
                        Identifier = (id + 1).ToString(),
                        Description = EnumsHelper.GetDescription(EngineDetailsParameter.AirCoolerCWOutTemp) + " " + ac.ToString(),
                    });

                    id += 2;
                }
            }

            if (coolerList != null)
            {
                AirCooler = new SpecialisedObservableCollection<Lookup>(coolerList);
            }
            if (coolerOutList != null)
            {
                AirCoolerOut = new SpecialisedObservableCollection<Lookup>(coolerOutList);
            }
        }

        /// <summary>
        /// Detaches both callbacks first so nothing is relayed while the collections are released,
        /// then cleans and nulls each collection before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            RaiseCommandChanged = null;
            IsRunSelectionChangedAction = null;

            if (MainEngineDetails != null)
            {
                MainEngineDetails.Cleanup();
                MainEngineDetails = null;
            }

            if (TurboCharger != null)
            {
                TurboCharger.Cleanup();
                TurboCharger = null;
            }

            if (AirCooler != null)
            {
                AirCooler.Cleanup();
                AirCooler = null;
            }

            if (AirCoolerOut != null)
            {
                AirCoolerOut.Cleanup();
                AirCoolerOut = null;
            }

            if (_loadPointList != null)
            {
                // This is the list instance the caller supplied, so the caller's list is emptied
                // as well.
                _loadPointList.Clear();
                _loadPointList = null;
            }

            base.Cleanup();
        }

        #endregion Methods
    }
}
