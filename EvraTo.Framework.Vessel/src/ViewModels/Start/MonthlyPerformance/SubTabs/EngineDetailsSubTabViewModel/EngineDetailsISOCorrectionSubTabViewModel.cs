/*
 * Shows ISO-corrected main engine readings as two lists: corrected parameter rows and per-cylinder
 * readings, with the cylinder averages before and after correction. The constructor fills both
 * lists from the response and then derives everything else from them, in this order: the averages,
 * the "populated" flags, and then the header list. The header list ends by choosing its first
 * entry, and the SelectedISO setter turns that choice into the IsXSelected flags, which decide
 * which section is shown. OnSelected can refuse entry to the tab, and Cleanup releases both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using MonthlyPerformanceISOEntity = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.MonthlyPerformanceISOCorrectedResponse;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel
{
    /// <summary>
    /// Tab item whose whole state is built in the constructor; apart from SelectedISO and Cleanup,
    /// nothing here changes that state afterwards.
    /// </summary>
    public class EngineDetailsISOCorrectionSubTabViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {
        #region Fields

            /// <summary>
            /// Parameter rows wrapped as child view models and ordered by LookupCode. Never null
            /// from the end of the constructor until Cleanup.
            /// </summary>
            private List<VesPerformanceISOCorrectedParameterResponseViewModel> _correctedParameterResponses;
            /// <summary>
            /// Cylinder readings taken from the response, or an empty list when there was no usable
            /// data. Every average and cylinder flag reads this list.
            /// </summary>
            private List<VesPerformanceCylinder> _performanceCylinders;

            /// <summary>
            /// The eight averages are filled only when both lists arrived with data. Otherwise they
            /// stay null.
            /// </summary>
            private Decimal? _averageMaxPressure;
            private Decimal? _averageCompressedPressure;
            private Decimal? _averageExhaustTemp;
            private Decimal? _averageFuelRack;
            private Decimal? _averageMaxPressureISOCorrectedOutput;
            private Decimal? _averageCompPressureISOCorrectedOutput;
            private Decimal? _averageExhaustTempISOCorrectedOutput;
            private Decimal? _averageFuelRackISOCorrectedOutput;

            /// <summary>
            /// Five fixed header entries. Their Identifier strings are the keys the SelectedISO
            /// setter compares against.
            /// </summary>
            private List<Lookup> _iSOCorrectedValuesHeaderList;
            private Lookup _selectedISO;
            /// <summary>
            /// At most one of these five is true after a header entry is chosen. Each one maps to
            /// one Identifier string.
            /// </summary>
            private Boolean _isEngineParametersSelected;
            private Boolean _isMaxPeakPressureSelected;
            private Boolean _isCompPressureSelected;
            private Boolean _isCylinderExhaustTempSelected;
            private Boolean _isFuelRackSelected;

            /// <summary>
            /// True when at least one row or cylinder holds both the measured value and its
            /// corrected value for that section.
            /// </summary>
            private Boolean _isCorrectedParametersResponsePopulated;
            private Boolean _isCylinderMaxPressurePopulated;
            private Boolean _isCylinderCompPressurePopulated;
            private Boolean _isCylinderExhGasTempPopulated;
            private Boolean _isCylinderFuelRackPopulated;

        #endregion Fields

        #region Properties

            public List<VesPerformanceISOCorrectedParameterResponseViewModel> CorrectedParameterResponses
            {
                get { return _correctedParameterResponses; }
                set { Set(() => CorrectedParameterResponses, ref _correctedParameterResponses, value); }
            }

            public List<VesPerformanceCylinder> PerformanceCylinders
            {
                get { return _performanceCylinders; }
                set { Set(() => PerformanceCylinders, ref _performanceCylinders, value); }
            }

            public Decimal? AverageMaxPressure
            {
                get { return _averageMaxPressure; }
                set { Set(() => AverageMaxPressure, ref _averageMaxPressure, value); }
            }

            public Decimal? AverageCompressedPressure
            {
                get { return _averageCompressedPressure; }
                set { Set(() => AverageCompressedPressure, ref _averageCompressedPressure, value); }
            }

            public Decimal? AverageExhaustTemp
            {
                get { return _averageExhaustTemp; }
                set { Set(() => AverageExhaustTemp, ref _averageExhaustTemp, value); }
            }

            public Decimal? AverageFuelRack
            {
                get { return _averageFuelRack; }
                set { Set(() => AverageFuelRack, ref _averageFuelRack, value); }
            }

            public Decimal? AverageMaxPressureISOCorrectedOutput
            {
                get { return _averageMaxPressureISOCorrectedOutput; }
                set { Set(() => AverageMaxPressureISOCorrectedOutput, ref _averageMaxPressureISOCorrectedOutput, value); }
            }

            public Decimal? AverageCompPressureISOCorrectedOutput
            {
                get { return _averageCompPressureISOCorrectedOutput; }
                set { Set(() => AverageCompPressureISOCorrectedOutput, ref _averageCompPressureISOCorrectedOutput, value); }
            }

            public Decimal? AverageExhaustTempISOCorrectedOutput
            {
                get { return _averageExhaustTempISOCorrectedOutput; }
                set { Set(() => AverageExhaustTempISOCorrectedOutput, ref _averageExhaustTempISOCorrectedOutput, value); }
            }

            public Decimal? AverageFuelRackISOCorrectedOutput
            {
                get { return _averageFuelRackISOCorrectedOutput; }
                set { Set(() => AverageFuelRackISOCorrectedOutput, ref _averageFuelRackISOCorrectedOutput, value); }
            }

            public List<Lookup> ISOCorrectedValuesHeaderList
            {
                get { return _iSOCorrectedValuesHeaderList; }
                set { Set(() => ISOCorrectedValuesHeaderList, ref _iSOCorrectedValuesHeaderList, value); }
            }

            public Lookup SelectedISO
            {
                get { return _selectedISO; }
                set
                {
                    // Flags are recomputed only when Set reports a change, so assigning the same
                    // entry again leaves them as they are.
                    if (Set(() => SelectedISO, ref _selectedISO, value))
                    {
                        // A null entry, or one with a null Identifier, leaves all five flags at
                        // their previous values rather than clearing them.
                        if (_selectedISO != null && _selectedISO.Identifier != null)
                        {
                            // string.Equals(string) is an ordinal, case-sensitive match, so these
                            // literals must stay identical to the Identifier values built in
                            // InitialiseISOCorrectedValuesHeaderList. An entry that matches none
                            // of them sets all five flags to false.
                            IsEngineParametersSelected = _selectedISO.Identifier.Equals("Main Engine ISO Corrected Values");
                            IsMaxPeakPressureSelected = _selectedISO.Identifier.Equals("Maximum Peak Pressures (Bar)");
                            IsCompPressureSelected = _selectedISO.Identifier.Equals("Compression Pressures (Bar)");
                            IsCylinderExhaustTempSelected = _selectedISO.Identifier.Equals("Cylinder Exhaust Temperatures (°C)");
                            IsFuelRackSelected = _selectedISO.Identifier.Equals("Fuel Rack (MM)");
                        }
                    }
                }
            }

            public Boolean IsEngineParametersSelected
            {
                get { return _isEngineParametersSelected; }
                set { Set(() => IsEngineParametersSelected, ref _isEngineParametersSelected, value); }
            }

            public Boolean IsMaxPeakPressureSelected
            {
                get { return _isMaxPeakPressureSelected; }
                set { Set(() => IsMaxPeakPressureSelected, ref _isMaxPeakPressureSelected, value); }
            }

            public Boolean IsCompPressureSelected
            {
                get { return _isCompPressureSelected; }
                set { Set(() => IsCompPressureSelected, ref _isCompPressureSelected, value); }
            }

            public Boolean IsCylinderExhaustTempSelected
            {
                get { return _isCylinderExhaustTempSelected; }
                set { Set(() => IsCylinderExhaustTempSelected, ref _isCylinderExhaustTempSelected, value); }
            }

            public Boolean IsFuelRackSelected
            {
                get { return _isFuelRackSelected; }
                set { Set(() => IsFuelRackSelected, ref _isFuelRackSelected, value); }
            }

            public Boolean IsCorrectedParametersResponsePopulated
            {
                get { return _isCorrectedParametersResponsePopulated; }
                set { Set(() => IsCorrectedParametersResponsePopulated, ref _isCorrectedParametersResponsePopulated, value); }
            }

            public Boolean IsCylinderMaxPressurePopulated
            {
                get { return _isCylinderMaxPressurePopulated; }
                set { Set(() => IsCylinderMaxPressurePopulated, ref _isCylinderMaxPressurePopulated, value); }
            }

            public Boolean IsCylinderCompPressurePopulated
            {
                get { return _isCylinderCompPressurePopulated; }
                set { Set(() => IsCylinderCompPressurePopulated, ref _isCylinderCompPressurePopulated, value); }
            }

            public Boolean IsCylinderExhGasTempPopulated
            {
                get { return _isCylinderExhGasTempPopulated; }
                set { Set(() => IsCylinderExhGasTempPopulated, ref _isCylinderExhGasTempPopulated, value); }
            }

            public Boolean IsCylinderFuelRackPopulated
            {
                get { return _isCylinderFuelRackPopulated; }
                set { Set(() => IsCylinderFuelRackPopulated, ref _isCylinderFuelRackPopulated, value); }
            }
        #endregion Properties

        #region Constructor

            /// <summary>
            /// The response may be null or partly empty. In every case both lists end up non-null,
            /// which the later header counts depend on.
            /// </summary>
            public EngineDetailsISOCorrectionSubTabViewModel(INavigationContext context, MonthlyPerformanceISOEntity monthlyPerformanceISOEntity)
            : base(context, "ISO CORRECTED VALUES", true, false)
            {
                // Data is used only if both lists are present and non-empty. If just one has rows,
                // both are replaced by empty lists and the averages stay null.
                if (monthlyPerformanceISOEntity != null && monthlyPerformanceISOEntity.CorrectedParameterResponses != null && monthlyPerformanceISOEntity.CorrectedParameterResponses.Any()
                    && monthlyPerformanceISOEntity.PerformanceCylinders != null && monthlyPerformanceISOEntity.PerformanceCylinders.Any())
                {
                    // Rows are sorted by LookupCode before wrapping, which fixes their display
                    // order.
                    CorrectedParameterResponses = new List<VesPerformanceISOCorrectedParameterResponseViewModel>(monthlyPerformanceISOEntity.CorrectedParameterResponses.OrderBy(x => x.LookupCode).Select(x => new VesPerformanceISOCorrectedParameterResponseViewModel(x,NavigationContext,false)));
                    PerformanceCylinders = monthlyPerformanceISOEntity.PerformanceCylinders;
                    // Averages are computed only in this branch because LINQ Average throws on an
                    // empty sequence, and the check above guarantees at least one cylinder.
                    CalculateCylinderAverages();
                }
                else
                {
                    CorrectedParameterResponses = new List<VesPerformanceISOCorrectedParameterResponseViewModel>();
                    PerformanceCylinders = new List<VesPerformanceCylinder>();
                }

                // Must run after both lists are assigned, because the flags read them.
                SetISONoteVisibility();
                // Runs last because the descriptions use the list counts, and selecting the first
                // entry sets the initial section flags.
                InitialiseISOCorrectedValuesHeaderList();
            }

        #endregion Constructor

        #region Methods

            /// <summary>
            /// Decides whether the tab may be entered. Setting IsSelected back to false after the
            /// alert rejects the selection, and base.OnSelected runs only when neither check
            /// blocks.
            /// </summary>
            protected override void OnSelected()
            {
                // Unsaved changes in the shared navigation context block the tab, so it never
                // shows values that disagree with pending edits.
                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Update, "Kindly save changes before navigating to ISO Corrected Values Tab.");
                    IsSelected = false;
                }
                else
                if (CorrectedParameterResponses == null && PerformanceCylinders == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Update, "Kindly save required details to view ISO Corrected Values.");
                    IsSelected = false;
                }
                else
                {
                    base.OnSelected();
                }
            }

            /// <summary>
            /// Each Description appends the row count to its label. For example, 3 parameter rows
            /// and 6 cylinders give "Main Engine ISO Corrected Values (3)" and four cylinder labels
            /// ending in "(6)". With no usable data, every count shows (0).
            /// </summary>
            private void InitialiseISOCorrectedValuesHeaderList()
            {
                ISOCorrectedValuesHeaderList = new List<Lookup>
                {
                    new Lookup { Identifier = "Main Engine ISO Corrected Values", Description ="Main Engine ISO Corrected Values (" + CorrectedParameterResponses.Count + ")" },
                    new Lookup { Identifier = "Maximum Peak Pressures (Bar)",     Description ="Maximum Peak Pressures (Bar) (" + PerformanceCylinders.Count + ")" },
                    new Lookup { Identifier = "Compression Pressures (Bar)",      Description ="Compression Pressures (Bar) (" + PerformanceCylinders.Count + ")" },
                    new Lookup { Identifier = "Cylinder Exhaust Temperatures (°C)", Description ="Cylinder Exhaust Temperatures (°C) (" + PerformanceCylinders.Count + ")" },
                    new Lookup { Identifier = "Fuel Rack (MM)",                     Description ="Fuel Rack (MM) (" + PerformanceCylinders.Count + ")" }
                };

                // Assigning through the property runs the SelectedISO setter, so
                // IsEngineParametersSelected becomes true and the other four become false when the
                // tab first opens.
                SelectedISO = ISOCorrectedValuesHeaderList.FirstOrDefault();
            }

            /// <summary>
            /// Each average replaces a missing reading with 0 and still counts it in the divisor.
            /// For example, max pressures 140, null and 145 give (140 + 0 + 145) / 3 = 95.00.
            /// Math.Round on a decimal with two places uses round-half-to-even, so 2.345 becomes
            /// 2.34.
            /// </summary>
            private void CalculateCylinderAverages()
            {
                AverageMaxPressure = Math.Round(Convert.ToDecimal(PerformanceCylinders.Select(x => x.MaxPressure ?? 0).Average()), 2);
                // The corrected average is taken over the same cylinders as the raw one, so each
                // pair shares a divisor even when some corrected values are missing.
                AverageMaxPressureISOCorrectedOutput = Math.Round(Convert.ToDecimal(PerformanceCylinders.Select(x => x.MaxPressureCorrected ?? 0).Average()), 2);

                AverageExhaustTemp = Math.Round(Convert.ToDecimal(PerformanceCylinders.Select(x => x.ExhaustGasTemperature ?? 0).Average()), 2);
                // The exhaust temperature pair is ExhaustGasTemperature with TcexhaustCorrected.
                // The same pairing is used by the exhaust flag in SetISONoteVisibility.
                AverageExhaustTempISOCorrectedOutput = Math.Round(Convert.ToDecimal(PerformanceCylinders.Select(x => x.TcexhaustCorrected ?? 0).Average()), 2);

                AverageCompressedPressure = Math.Round(Convert.ToDecimal(PerformanceCylinders.Select(x => x.CompPressure ?? 0).Average()), 2);
                AverageCompPressureISOCorrectedOutput = Math.Round(Convert.ToDecimal(PerformanceCylinders.Select(x => x.CompPressureCorrected ?? 0).Average()), 2);

                AverageFuelRack = Math.Round(Convert.ToDecimal(PerformanceCylinders.Select(x => x.FuelRack ?? 0).Average()), 2);
                AverageFuelRackISOCorrectedOutput = Math.Round(Convert.ToDecimal(PerformanceCylinders.Select(x => x.FuelRackCorrected ?? 0).Average()), 2);
            }

            /// <summary>
            /// The flags come from the lists as they are at call time, so they must be set after
            /// the lists are assigned. Empty lists make every flag false.
            /// </summary>
            private void SetISONoteVisibility()
            {
                // Parameter rows need both values strictly above 0. Null fails the lifted
                // comparison, and a row with a measured value of 0 counts as not populated.
                IsCorrectedParametersResponsePopulated = CorrectedParameterResponses != null && CorrectedParameterResponses.Any(x => x.MeasuredValue > 0 && x.IsoValue > 0);
                // Cylinder flags only test HasValue, so a reading of exactly 0 together with its
                // corrected value still counts as populated, unlike the parameter rows.
                IsCylinderExhGasTempPopulated = PerformanceCylinders != null && PerformanceCylinders.Any(x => x.ExhaustGasTemperature.HasValue && x.TcexhaustCorrected.HasValue);
                IsCylinderCompPressurePopulated = PerformanceCylinders != null && PerformanceCylinders.Any(x => x.CompPressure.HasValue && x.CompPressureCorrected.HasValue);
                IsCylinderMaxPressurePopulated = PerformanceCylinders != null && PerformanceCylinders.Any(x => x.MaxPressure.HasValue && x.MaxPressureCorrected.HasValue);
                IsCylinderFuelRackPopulated =  PerformanceCylinders != null && PerformanceCylinders.Any(x => x.FuelRack.HasValue && x.FuelRackCorrected.HasValue);
            }

            /// <summary>
            /// Writes the backing fields directly, so no change notification is raised for either
            /// list. Base cleanup runs last. Afterwards OnSelected shows the "save required
            /// details" alert.
            /// </summary>
            public override void Cleanup()
            {
                if (_performanceCylinders != null)
                {
                    _performanceCylinders = null;
                }
                if (_correctedParameterResponses != null)
                {
                    _correctedParameterResponses = null;
                }
                base.Cleanup();
            }

        #endregion Methods
    }
}
