/*
 * Wraps a CBMTaskParameterValue reading for binding and reports changes to its owner through four
 * callback fields: selection, parameter value (passing CjpId), checked values and fuel oil checked
 * values. OnInitialised seeds the checked state from AcceptUserInput and registers the
 * required-value rule. AddFuelOilValidations adds a separate minimum and maximum range rule. The
 * range and input flag setters write through to the entity with AddConditionalIsDirty, and the
 * range setters also run their changed hooks. Cleanup nulls every callback before the base cleanup
 * so the owner is no longer referenced.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;

    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.ViewModel;

    public partial class CBMTaskParameterValueViewModel : BaseEntityWrapper<CBMTaskParameterValue>
    {
        /// <summary>
        /// Callbacks supplied by the owner; each one is invoked only when set, through its matching
        /// Raise method.
        /// </summary>
        public Action SelectionChanged;

        public Action<string> ParamterValuesChanged;

        public Action ParamterCheckedValuesChanged;

        public Action FuelOilParamterCheckedValuesChanged;

        /// <summary>
        /// When true, OnInitialised leaves _isParamterChecked as it is instead of copying
        /// AcceptUserInput into it.
        /// </summary>
        private bool _isInitialLoad;

        /// <summary>
        /// Part of the ParameterValue rule: a value is required only when this flag and
        /// IsParamterChecked are both true.
        /// </summary>
        private bool _isReportWorkDone;

        private bool _isUserDefined;

        private bool _isFuelOil;

        private bool _isSelected;

        private VibrationAnalysisParameters _paramterType;

        private decimal? _parameterValue;

        private bool _isParameterEnable;

        private bool _isParamterChecked;

        private string _velocityVibrationColour;

        private decimal? _secondLastHistoricalReading;

        private decimal? _lastHistoricalReading;

        private decimal? _currentReading;

        private string _conditionColor;

        private string _lastReadingConditionColor;

        private string _secondLastReadingConditionColor;

        private int? _sortOrder;

        /// <summary>
        /// Backs IsReadingReadOnly; SetReadingReadOnly writes it.
        /// </summary>
        private bool _isReadingReadOnly;

        private void AddFuelOilValidations()
        {
            // Both rules fire only when both limits are set and the maximum is not above the
            // minimum. For example, min 5 with max 5 flags both fields, while min 5 with an empty
            // max flags neither. The same condition is attached to each field so that each field
            // shows its own message.
            this.AddPropertyValidation(() => this.MaximumRange, () =>
                                                        this.MaximumRange != null && this.MinimumRange != null && this.MaximumRange <= this.MinimumRange ? "Max value cannot be less than or equal to min value." : string.Empty);

            this.AddPropertyValidation(() => this.MinimumRange, () =>
                                                   this.MaximumRange != null && this.MinimumRange != null && this.MaximumRange <= this.MinimumRange ? "Min value cannot be greater or equal to than max value." : string.Empty);
        }

        private void RaiseSelectionChanged()
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged();
            }
        }

        /// <summary>
        /// Raises the parameter checked values changed.
        /// </summary>
        private void RaiseParameterCheckedValuesChanged()
        {
            if (this.ParamterCheckedValuesChanged != null)
            {
                this.ParamterCheckedValuesChanged();
            }
        }

        /// <summary>
        /// Raises the parameter values changed.
        /// </summary>
        private void RaiseParameterValuesChanged()
        {
            if (this.ParamterValuesChanged != null)
            {
                // The owner receives this item's CjpId as the argument.
                this.ParamterValuesChanged(this.CjpId);
            }
        }

        /// <summary>
        /// Raise Fuel oil paramter checked values changed
        /// </summary>
        private void RaiseFuelOilParamterCheckedValuesChanged()
        {
            if (this.FuelOilParamterCheckedValuesChanged != null)
            {
                this.FuelOilParamterCheckedValuesChanged();
            }
        }
        private void CreateValidation()
        {
            // The rule is evaluated lazily, so it follows later changes to _isReportWorkDone and
            // IsParamterChecked; when either is false, an empty value passes.
            this.AddPropertyValidation(() => this.ParameterValue, 
                                                  () =>
                                                        this._isReportWorkDone
                                                        && this.IsParamterChecked
                                                        && !this.ParameterValue.HasValue
                                                        ? "Value cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Sets the readin read only.
        /// </summary>
        /// <param name="isReadOnly">if set to <c>true</c> [is read only].</param>
        public void SetReadingReadOnly(bool isReadOnly)
        {
            // Sets the field directly and raises the notification, without touching the entity or
            // the dirty state.
            this._isReadingReadOnly = isReadOnly;
            this.RaisePropertyChanged(() => this.IsReadingReadOnly);
        }

        public override void Cleanup()
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged = null;
            }

            if (this.ParamterValuesChanged != null)
            {
                this.ParamterValuesChanged = null;
            }
            if (this.ParamterCheckedValuesChanged != null)
            {
                this.ParamterCheckedValuesChanged = null;
            }
            if (this.FuelOilParamterCheckedValuesChanged != null)
            {
                this.FuelOilParamterCheckedValuesChanged = null;
            }

            base.Cleanup();
        }
        #region Public Properties

        public decimal? MinimumRange
        {
            get { return Entity == null ? default(decimal?) : Entity.MinimumRange; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MinimumRange, value))
                    {
                        Entity.MinimumRange = value;
                        // The changed hook runs only after the entity already holds the new value.
                        AddConditionalIsDirty();
                        OnMinimumRangeChanged();
                    }
                    RaisePropertyChanged(() => this.MinimumRange);
                }
            }
        }

        public decimal? MaximumRange
        {
            get { return Entity == null ? default(decimal?) : Entity.MaximumRange; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaximumRange, value))
                    {
                        Entity.MaximumRange = value;
                        AddConditionalIsDirty();
                        OnMaximumRangeChanged();
                    }
                    RaisePropertyChanged(() => this.MaximumRange);
                }
            }
        }

        public bool? AcceptUserInput
        {
            get { return Entity == null ? default(bool?) : Entity.AcceptUserInput; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AcceptUserInput, value))
                    {
                        Entity.AcceptUserInput = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AcceptUserInput);
                }
            }
        }

        /// <summary>
        /// Called when [initialised]
        /// </summary>
        private void OnInitialised()
        {
            // For Paramter CheckeBox Value.
            if (!this._isInitialLoad)
            {
                // Convert.ToBoolean treats a null AcceptUserInput as false, so an unset flag
                // leaves the parameter unchecked.
                this._isParamterChecked = Convert.ToBoolean(this.AcceptUserInput);
                // The field was set directly, so the notification has to be raised by hand.
                this.RaisePropertyChanged(() => this.IsParamterChecked);
            }

            // Runs on every initialisation, whether or not the checked state was copied.
            this.CreateValidation();
        }
        #endregion
    }
}
