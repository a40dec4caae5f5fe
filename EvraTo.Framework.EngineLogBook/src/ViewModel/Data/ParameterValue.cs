/*
 * Holds one engine log book reading as an editable view model: the entered text, how it sits
 * against the user limits, and an optional meter-state remark. Once IsLoaded is set, each change
 * to CurrentValue reclassifies the value, marks the model dirty, notifies the owner and, unless
 * switched off, starts a background save. The save validates the value, locks the field and the
 * meter-state menu on the UI thread, and sends a single detail row to the vessel service. It then
 * adopts the returned detail id and unlocks on the UI thread. A change that arrives while a save
 * is running is held and replayed when that save finishes, and Cleanup drops the menu and the
 * owner callbacks.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class ParameterValue : BaseViewModel
    {
        /// <summary>
        /// Default true. Only the constructor taking isSaveOnValueChange can turn it off; edits
        /// then still mark dirty and notify, but nothing is sent.
        /// </summary>
        private bool _isSaveOnValueChange = true;
        /// <summary>
        /// Set when a worker starts and cleared only in the final UI callback of NewWorker_DoWork,
        /// so it covers the whole save including the handling of the response.
        /// </summary>
        private bool _isSaving;
        /// <summary>
        /// Records that at least one change arrived while _isSaving was set; several such changes
        /// collapse into one follow-up save of the latest CurrentValue.
        /// </summary>
        private bool _isSavePending;
        #region Public Properties
        /// <summary>
        /// Gates the side effects of the CurrentValue setter. While false, values can be filled in
        /// and classified during loading without being marked dirty, reported or saved.
        /// </summary>
        public bool IsLoaded;

        #region CurrentTimeSlot Property
        private Enumerations.TimeSlot _currentTimeSlot;

        public Enumerations.TimeSlot CurrentTimeSlot
        {
            get => _currentTimeSlot;
            set => Set(() => CurrentTimeSlot, ref _currentTimeSlot, value);
        }
        #endregion

        #region ValueLimitKPI Property
        private KPI _valueLimitKPI;
        /// <summary>
        /// Property to determine if the value entered is normal, not normal, within the warning limit, and so on.
        /// </summary>
        public KPI ValueLimitKPI
        {
            get => _valueLimitKPI;
            set => Set(() => ValueLimitKPI, ref _valueLimitKPI, value);
        }
        #endregion

        #region CurrentValue Property
        private string _currentValue;
        /// <summary>
        /// The value entered in the parameter.
        /// </summary>
        public string CurrentValue
        {
            get => _currentValue;
            set
            {
                // Everything below runs only when Set reports a real change, so assigning the same
                // text again neither reclassifies nor saves.
                if (Set(() => CurrentValue, ref _currentValue, value))
                {
                    decimal tempDecimal;
                    if (Decimal.TryParse(_currentValue, out tempDecimal))
                    {
                        // A parseable number clears RemarksId, so the save sends the number rather
                        // than a meter-state remark.
                        RemarksId = null;
                        // Outside the user limits gives KPI.HD; inside them but in the band next
                        // to either limit gives KPI.CG; otherwise KPI.OK. The second test reads as
                        // (lower band) or (upper band), since && binds tighter than ||. With
                        // Minimum 10 and Maximum 100 the warning limits are 11 and 90, so 5 gives
                        // HD, 10.5 and 95 give CG, and 50 gives OK. A null limit makes its lifted
                        // comparisons false, so that side yields neither HD nor CG.
                        if (tempDecimal < MinimumValue || tempDecimal > MaximumValue)
                            ValueLimitKPI = KPI.HD;
                        else if (tempDecimal >= MinimumValue && tempDecimal < WarningMinimumLimit || tempDecimal <= MaximumValue && tempDecimal > WarningMaximumLimit)
                            ValueLimitKPI = KPI.CG;
                        else
                            ValueLimitKPI = KPI.OK;
                    }
                    else
                    {
                        // Non-numeric text, such as a meter-state name, is never flagged by the
                        // limits, and it leaves RemarksId as it is.
                        ValueLimitKPI = KPI.OK;
                    }

                    if (IsLoaded)
                    {
                        AddIsDirty();
                        // The owner callback runs before the save starts, so it sees the new value
                        // while the save is still outstanding.
                        _onParameterValueChanged?.Invoke();
                        if (_isSaveOnValueChange)
                        {
                            // Called on every loaded change; SaveParameterValue itself holds the
                            // request back if a save is already running.
                            SaveParameterValue();
                        }
                        RaiseCommandChanges();
                    }
                }
            }
        }
        #endregion

        #region CurrentKPI Property
        private KPI _currentKPI;
        /// <summary>
        /// KPI to determine the colour used to highlight the border of the textbox. 
        /// </summary>
        public KPI CurrentKPI
        {
            get => _currentKPI;
            set => Set(() => CurrentKPI, ref _currentKPI, value);
        }
        #endregion

        #region IsSelected Property
        private bool _isSelected;
        /// <summary>
        /// Only for auto-complete parameter, used to track if it has been selected or not.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Selection is shown through CurrentKPI only, as KPI.FL while selected and
                    // KPI.OK otherwise; ValueLimitKPI is not touched.
                    CurrentKPI = IsSelected ? KPI.FL : KPI.OK;
                }
            }
        }
        #endregion

        #region MeterStateMenu Property
        /// <summary>
        /// Built lazily on the first read of MeterStateMenu, including the read in
        /// RaiseCommandChanges. Cleanup nulls it, so a later read builds a fresh menu.
        /// </summary>
        private List<MenuItem> _meterStateMenu;
        /// <summary>
        /// Menu items to describe as to why the value was not calculated.
        /// </summary>
        public List<MenuItem> MeterStateMenu => _meterStateMenu ?? (_meterStateMenu = InitialiseMeterStateMenu());
        #endregion

        private string _logBookId;
        /// <summary>
        /// The identifier of the log book.
        /// </summary>
        public string LogBookId
        {
            get => _logBookId;
            set => Set(() => LogBookId, ref _logBookId, value);
        }

        private string _logBookDetailId;
        /// <summary>
        /// The identifier of the log book detail.
        /// </summary>
        public string LogBookDetailId
        {
            get => _logBookDetailId;
            set => Set(() => LogBookDetailId, ref _logBookDetailId, value);
        }

        /// <summary>
        /// Holds an EngineLogBookMeterState key value from GetKeyValue. It is cleared whenever
        /// CurrentValue becomes a parseable number, and while it is set the save sends no numeric
        /// value.
        /// </summary>
        private string _remarksId;
        /// <summary>
        /// Holds the value of the description as to why the value has not been calculated.
        /// </summary>
        public string RemarksId
        {
            get => _remarksId;
            set => Set(() => RemarksId, ref _remarksId, value);
        }

        private string _vesselParameterId;
        public string VesselParameterId
        {
            get => _vesselParameterId;
            set => Set(() => VesselParameterId, ref _vesselParameterId, value);
        }

        private string _engineLogBookParameterId;
        public string EngineLogBookParameterId
        {
            get => _engineLogBookParameterId;
            set => Set(() => EngineLogBookParameterId, ref _engineLogBookParameterId, value);
        }

        /// <summary>
        /// _onParameterValueChanged runs after every loaded value change and again after each save
        /// attempt ends. _setCurrentValueOnHoursRunChanged receives the other returned rows after
        /// saves of certain temperature parameters. Cleanup nulls both.
        /// </summary>
        private Action _onParameterValueChanged;
        private Action<List<EngineLogBookDetailMain>> _setCurrentValueOnHoursRunChanged;

        private bool _isReadOnly;
        /// <summary>
        /// Set true on the UI thread while a validated save is in flight. Each meter-state command
        /// can run only while it is false.
        /// </summary>
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => Set(() => IsReadOnly, ref _isReadOnly, value);
        }

        /// <summary>
        /// A null limit switches off that side of the classification in the CurrentValue setter.
        /// The warning limits sit 10 percent inside these, with the factor swapped for a negative
        /// limit: Minimum -10 gives -9 and Maximum -20 gives -22, both still inside the range.
        /// </summary>
        private decimal? _minimumValue;
        /// <summary>
        /// The minimum value set by the user.
        /// </summary>
        public decimal? MinimumValue
        {
            get => _minimumValue;
            set => Set(() => MinimumValue, ref _minimumValue, value);
        }

        private decimal? _maximumValue;
        /// <summary>
        /// The maximum value set by the user.
        /// </summary>
        public decimal? MaximumValue
        {
            get => _maximumValue;
            set => Set(() => MaximumValue, ref _maximumValue, value);
        }

        /// <summary>
        /// The minimum value determined by either multiplying it by 0.9 or 1.1
        /// </summary>
        public decimal? WarningMinimumLimit => MinimumValue < 0 ? 0.9m * MinimumValue.GetValueOrDefault() : 1.1m * MinimumValue.GetValueOrDefault();

        /// <summary>
        /// The maximum value determined by either multiplying it by 0.9 or 1.1
        /// </summary>
        public decimal WarningMaximumLimit => MaximumValue < 0 ? 1.1m * MaximumValue.GetValueOrDefault() : 0.9m * MaximumValue.GetValueOrDefault();

        /// <summary>
        /// Returns the equivalent description of the Unable to calculate value stored in the CurrentValue property.
        /// </summary>
        public string RemarksDescription
        {
            get
            {
                string description = null;
                // Converts the stored key back to the enum member name through EnumsHelper, parses
                // it and returns that member's description; it returns null when no remark is set.
                if (!String.IsNullOrWhiteSpace(_remarksId))
                    description = ((EngineLogBookMeterState)Enum.Parse(typeof(EngineLogBookMeterState), EnumsHelper.GetEnumItemFromKeyValue(typeof(EngineLogBookMeterState), _remarksId))).GetDescription();
                return description;
            }
        }

        /// <summary>
        /// These hard limits are used only by the validation rule. MinimumValue and MaximumValue,
        /// by contrast, only drive ValueLimitKPI.
        /// </summary>
        private decimal? _manufacturerMinimumValue;
        /// <summary>
        /// The minimum value set by the manufacturer.
        /// </summary>
        public decimal? ManufacturerMinimumValue
        {
            get => _manufacturerMinimumValue;
            set => Set(() => ManufacturerMinimumValue, ref _manufacturerMinimumValue, value);
        }

        private decimal? _manufacturerMaximumValue;
        /// <summary>
        /// The maximum value set by the manufacturer.
        /// </summary>
        public decimal? ManufacturerMaximumValue
        {
            get => _manufacturerMaximumValue;
            set => Set(() => ManufacturerMaximumValue, ref _manufacturerMaximumValue, value);
        }

        /// <summary>
        /// The name of the parameter. Used in displaying the error message.
        /// </summary>
        private string _parameterName;
        public string ParameterName
        {
            get => _parameterName;
            set => Set(() => ParameterName, ref _parameterName, value);
        }

        // Positive or negative integer or real number
        private readonly Regex _realNumberCheck = new Regex(@"^-?\d*(\.\d+)?$");

        #endregion

        #region Constructor
        /// <summary>
        /// Creates a parameter value that saves on value change and reports no hours-run changes.
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="onParameterValueChanged"></param>
        public ParameterValue(INavigationContext navigationContext, Action onParameterValueChanged) : base(navigationContext)
        {
            _onParameterValueChanged = onParameterValueChanged;
        }

        /// <summary>
        /// Keeps saving on change switched on and adds the callback that receives the other rows
        /// returned by a save of one of the temperature parameters listed in NewWorker_DoWork.
        /// </summary>
        public ParameterValue(INavigationContext navigationContext, Action onParameterValueChanged, Action<List<EngineLogBookDetailMain>> setCurrentValueOnHoursRunChanged) : base(navigationContext)
        {
            _onParameterValueChanged = onParameterValueChanged;
            _setCurrentValueOnHoursRunChanged = setCurrentValueOnHoursRunChanged;
        }

        /// <summary>
        /// Creates a parameter value whose saving on value change can be switched off.
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="onParameterValueChanged"></param>
        /// <param name="isSaveOnValueChange"></param>
        public ParameterValue(INavigationContext navigationContext, Action onParameterValueChanged, bool isSaveOnValueChange) : base(navigationContext)
        {
            // With false, CurrentValue changes still mark dirty, notify and refresh the commands,
            // but start no save.
            _isSaveOnValueChange = isSaveOnValueChange;
            _onParameterValueChanged = onParameterValueChanged;
        }
        #endregion

        #region Menu Items
        /// <summary>
        /// Each of the four items sets RemarksId and CurrentValue to the same meter state and can
        /// run only while IsReadOnly is false. The items set the two properties in different
        /// orders. This does not change what is saved, because the CurrentValue setter leaves
        /// RemarksId alone for non-numeric text.
        /// </summary>
        private List<MenuItem> InitialiseMeterStateMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = EngineLogBookMeterState.NoMeterAvailable.GetDescription(),
                    Command = new RelayCommand(
                        () =>
                        {
                            RemarksId = EngineLogBookMeterState.NoMeterAvailable.GetKeyValue();
                            CurrentValue = EngineLogBookMeterState.NoMeterAvailable.ToString();
                    },()=>!IsReadOnly)
                },
                new MenuItem()
                {
                    Label = EngineLogBookMeterState.NotPastSea.GetDescription(),
                    Command = new RelayCommand(
                        () =>
                        {
                            RemarksId = EngineLogBookMeterState.NotPastSea.GetKeyValue();
                            CurrentValue = EngineLogBookMeterState.NotPastSea.ToString();
                    },()=>!IsReadOnly)
                },
                new MenuItem()
                {
                    Label = EngineLogBookMeterState.Overage.GetDescription(),
                    Command = new RelayCommand(
                        () =>
                        {
                            CurrentValue = EngineLogBookMeterState.Overage.ToString();
                            RemarksId = EngineLogBookMeterState.Overage.GetKeyValue();
                    },()=>!IsReadOnly)
                },
                new MenuItem()
                {
                    Label = EngineLogBookMeterState.Faulty.GetDescription(),
                    Command = new RelayCommand(
                        () =>
                        {
                            CurrentValue = EngineLogBookMeterState.Faulty.ToString();
                            RemarksId = EngineLogBookMeterState.Faulty.GetKeyValue();
                    },()=>!IsReadOnly)
                }
            };
        }
        #endregion

        #region Validation Rule(s)
        public void AddValidationRules()
        {
            // The rule returns null for a valid value, or otherwise the message to show. Five
            // meter-state names and any text matching _realNumberCheck pass the format test, and
            // numeric text is then checked against the manufacturer limits, maximum first. With
            // ManufacturerMaximumValue 100, the text 150 gives the greater-than message, while abc
            // or 1e5 gives the invalid message.
            ValidationRules.Add(nameof(CurrentValue), () =>
            {
                string message = null;
                if ((!CurrentValue.Equals(EngineLogBookMeterState.NoMeterAvailable.ToString()) &&
                    !CurrentValue.Equals(EngineLogBookMeterState.NotPastSea.ToString()) &&
                    !CurrentValue.Equals(EngineLogBookMeterState.Overage.ToString()) &&
                    !CurrentValue.Equals(EngineLogBookMeterState.Faulty.ToString()) &&
                    !CurrentValue.Equals(EngineLogBookMeterState.Negative.ToString()) &&
                    !_realNumberCheck.IsMatch(CurrentValue)))
                    message = "The value entered is invalid.";
                else
                {
                    if (!string.IsNullOrWhiteSpace(CurrentValue))
                    {
                        // The regex test comes first, and matching text that does not parse, such
                        // as a lone sign, is not compared. Empty text is caught earlier by the
                        // whitespace check.
                        if (ManufacturerMaximumValue != null && _realNumberCheck.IsMatch(CurrentValue) && Decimal.TryParse(CurrentValue, out decimal enteredMaximumCheck) && enteredMaximumCheck > ManufacturerMaximumValue.Value)
                            message = $"{ParameterName} cannot be greater than {ManufacturerMaximumValue}.";
                        else if (ManufacturerMinimumValue != null && _realNumberCheck.IsMatch(CurrentValue) && Decimal.TryParse(CurrentValue, out decimal enteredMinimumCheck) && enteredMinimumCheck < ManufacturerMinimumValue.Value)
                            message = $"{ParameterName} cannot be less than {ManufacturerMinimumValue}.";
                    }
                }
                return message;
            });
        }
        #endregion

        #region BackgroundWorker Operation
        private void SaveParameterValue()
        {
            // Meter-state text is first turned into its RemarksId, so the remark is in place
            // before the worker reads it, whichever order a menu command used.
            if (CurrentValue.Equals(EngineLogBookMeterState.NoMeterAvailable.ToString()) ||
                CurrentValue.Equals(EngineLogBookMeterState.NotPastSea.ToString()) ||
                CurrentValue.Equals(EngineLogBookMeterState.Overage.ToString()) ||
                CurrentValue.Equals(EngineLogBookMeterState.Faulty.ToString())
                )
            {
                SetMeterStateValue();
            }
            // A new worker is started for each change and disposes itself when it completes. A
            // change made while a save is running is held and saved once that save finishes.
            if (_isSaving)
            {
                _isSavePending = true;
                return;
            }
            _isSaving = true;
            var saveParameter = new BackgroundWorker();
            saveParameter.DoWork += NewWorker_DoWork;
            saveParameter.RunWorkerCompleted += NewWorker_RunWorkerCompleted;
            // DoWork runs on a thread-pool thread. Property reads in NewWorker_DoWork therefore
            // happen off the UI thread, while UI updates go through DispatcherHelper.
            saveParameter.RunWorkerAsync();
        }

        /// <summary>
        /// Maps the four menu meter-state names back to their key values. Any other text, including
        /// the Negative name that validation accepts, leaves RemarksId as it was.
        /// </summary>
        private void SetMeterStateValue()
        {
            if (CurrentValue.Equals(EngineLogBookMeterState.NoMeterAvailable.ToString()))
            {
                RemarksId = EngineLogBookMeterState.NoMeterAvailable.GetKeyValue();
            }
            else if (CurrentValue.Equals(EngineLogBookMeterState.NotPastSea.ToString()))
            {
                RemarksId = EngineLogBookMeterState.NotPastSea.GetKeyValue();
            }
            else if (CurrentValue.Equals(EngineLogBookMeterState.Overage.ToString()))
            {
                RemarksId = EngineLogBookMeterState.Overage.GetKeyValue();
            }
            else if (CurrentValue.Equals(EngineLogBookMeterState.Faulty.ToString()))
            {
                RemarksId = EngineLogBookMeterState.Faulty.GetKeyValue();
            }
        }
        private void NewWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs eventArgs)
        {
            (sender as BackgroundWorker)?.Dispose();
        }
        /// <summary>
        /// When Validate passes, the field is locked on the UI thread and one EngineLogBookDetail
        /// row is sent. On a response, the matching returned row supplies LogBookDetailId and the
        /// dirty flag is cleared. A failed validation or a cancelled request leaves saveResponse
        /// null, so only the final UI callback does anything: it unlocks, notifies the owner and
        /// replays any pending save.
        /// </summary>
        private async void NewWorker_DoWork(object sender, DoWorkEventArgs eventArgs)
        {
            UpdateResponse<List<EngineLogBookDetailMain>> saveResponse = null;
            if (Validate())
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsReadOnly = true;
                    RaiseCommandChanges();
                });
                try
                {
                    IVesselServiceCoreAPI vesselService = VMService.DataService.VesselServiceCoreAPI;

                    var engineLogBookDetailToSave = new List<EngineLogBookDetail>()
                    {
                        new EngineLogBookDetail()
                        {
                            // Carries whatever id an earlier response set, so saves after the
                            // first one carry the returned detail id.
                            LogBookDetailId = LogBookDetailId,
                            LogBookId = LogBookId,
                            VesselParameterId = VesselParameterId,
                            ParameterValue = String.IsNullOrWhiteSpace(RemarksId) ?
                                Decimal.TryParse(CurrentValue, out decimal tempDecimal) == true ? tempDecimal : null
                                : null,
                            RemarksId = RemarksId
                        }
                    };

                    // The token comes from the base view model. Cancellation throws
                    // OperationCanceledException, which is swallowed so that the UI callback below
                    // still unlocks the field.
                    saveResponse = await vesselService.SaveEngineLogBookDetail(engineLogBookDetailToSave, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                if (saveResponse != null)
                {
                    // The response can hold several rows, and only the one for this log book and
                    // vessel parameter updates LogBookDetailId. The dirty flag is cleared even
                    // when no row matches.
                    var updatedParameter = saveResponse.Result.Where(x => x.LogBookId == LogBookId && x.VesselParameterId == VesselParameterId).FirstOrDefault();
                    if (updatedParameter != null)
                    {
                        LogBookDetailId = updatedParameter.LogBookDetailId;
                    }
                    ClearIsDirty();
                }
            }
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (saveResponse != null)
                {
                    // Only the listed temperature parameters pass the response on, and the
                    // callback gets every returned row except this parameter's own.
                    if (EngineLogBookParameterId.Equals(EngineLogBookParameters.CylHeadInTemp.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.CylHeadOutTem.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.CylinderUnitCylHeadInTemp403cc.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.CylinderUnitCylHeadOutTemp403cc.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.CylinderUnitExhaOutletTemp480cc.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.CylinderUnitExhaOutletTemp403cc.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.ExhaManifoldTem.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.CylinderUnitExhaManifoldTemp403cc.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.ExhaManifInTem.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.ExhaManifOutTem.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.CylinderUnitExhaManifoldInTemp403cc.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.CylinderUnitExhaManifoldOutTemp403cc.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.CylinderUnitExhaManifoldTemp480cc.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.CylinderUnitExhaManifoldInTemp480cc.GetKeyValue()) ||
                        EngineLogBookParameterId.Equals(EngineLogBookParameters.CylinderUnitExhaManifoldOutTemp480cc.GetKeyValue())
                        )
                    {

                        _setCurrentValueOnHoursRunChanged?.Invoke(saveResponse.Result.Where(x => !x.VesselParameterId.Equals(VesselParameterId)).ToList());
                    }
                }

                // Runs on the UI thread after every save attempt, whether it succeeded, failed
                // validation or was cancelled.
                IsReadOnly = false;
                _onParameterValueChanged?.Invoke();
                RaiseCommandChanges();
                // Released before the pending check, so the replayed SaveParameterValue starts a
                // new worker instead of queuing again.
                _isSaving = false;
                if (_isSavePending)
                {
                    _isSavePending = false;
                    // Saves whatever CurrentValue holds now, so values entered in between during
                    // the running save are never sent on their own.
                    SaveParameterValue();
                }
            });
        }
        #endregion
        #region Command Raise
        /// <summary>
        /// Raises Command CanExecuteChanges
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Reading MeterStateMenu here creates the menu if it does not exist yet.
            MeterStateMenu.ForEach(x => (x.Command as RelayCommand)?.RaiseCanExecuteChanged());
        }
        #endregion
        #region Clean Up
        /// <summary>
        /// Cleans up each menu item and drops the list and both owner callbacks, so a save that
        /// finishes later invokes no callbacks. A later RaiseCommandChanges would rebuild the menu.
        /// </summary>
        public override void Cleanup()
        {
            if (_meterStateMenu != null)
            {
                _meterStateMenu.ForEach(x => x.Cleanup());
                _meterStateMenu.Clear();
                _meterStateMenu = null;
            }
            _onParameterValueChanged = null;
            _setCurrentValueOnHoursRunChanged = null;

            base.Cleanup();
        }
        #endregion
    }
}
