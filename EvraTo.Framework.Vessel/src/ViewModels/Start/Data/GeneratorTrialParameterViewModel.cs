/*
 * Wraps one numeric trial parameter value of any value type for binding, and rounds decimal values
 * to three places as they are set. The first value change counts as the initial load and is
 * neither marked dirty nor reported. Every later change marks the view model dirty and calls
 * OnParameterValueChangedAction. Validation is added only when ResetValidationWithNotify runs,
 * which rebuilds the rule and raises a change for every ruled property.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class GeneratorTrialParameterViewModel<T> : BaseViewModel where T : struct
    {
        /// <summary>
        /// Becomes false after the first assignment that Set accepts as a change, not simply after
        /// the first assignment made.
        /// </summary>
        private bool _isInitialLoad = true;
        private bool _isMandatory;
        private decimal _maxValue;
        private string _parameterId;
        private T? _parameterValue;
        private string _trialEngineParameterDetailId;

        public decimal MaxValue
        {
            get => _maxValue;
            set => Set(() => MaxValue, ref _maxValue, value);
        }

        public string ParameterId
        {
            get => _parameterId;
            set => Set(() => ParameterId, ref _parameterId, value);
        }

        public T? ParameterValue
        {
            get => _parameterValue;
            set
            {
                // Rounding happens before Set compares values, so assigning 1.2344m while 1.234m
                // is stored counts as no change.
                if (Set(() => ParameterValue, ref _parameterValue, DecimalRoundUp(value)))
                {
                    if (!_isInitialLoad)
                    {
                        AddIsDirty();
                    }
                    if (!_isInitialLoad && OnParameterValueChangedAction != null)
                    {
                        OnParameterValueChangedAction();
                    }
                    // For example, setting 5.6789m and then 7m stores 5.679 silently, then stores
                    // 7 with the dirty flag set and the callback run.
                    _isInitialLoad = false;
                }
            }
        }

        public string TrialEngineParameterDetailId
        {
            get => _trialEngineParameterDetailId;
            set => Set(() => TrialEngineParameterDetailId, ref _trialEngineParameterDetailId, value);
        }

        public GeneratorTrialParameterViewModel(INavigationContext context, bool isMandatory = false) : base(context)
        {
            _isMandatory = isMandatory;
        }

        /// <summary>
        /// Raising a change for each rule key after re-adding the rule makes bound properties
        /// report their fresh validation state.
        /// </summary>
        public void ResetValidationWithNotify()
        {
            ResetValidation();
            AddValidation();
            if (ValidationRules != null)
            {
                foreach (var key in ValidationRules)
                {
                    RaisePropertyChanged(key.Key);
                }
            }
        }

        private void AddValidation()
        {
            AddPropertyValidation(() => ParameterValue, () =>
            {
                // && binds tighter than ||, so both halves require _isMandatory. A null value
                // satisfies the first half, so .Value is never read on null. Zero, the default of
                // T, fails only for mandatory parameters.
                if (_isMandatory && ParameterValue == null || _isMandatory && ParameterValue.Value.Equals(default(T)))
                {
                    return "Value cannot be zero or blank";
                }
                // The value is converted to double through its string form, so 1000000000 fails
                // and 999999999.999 passes. There is no lower bound.
                if (ParameterValue != null && double.Parse(ParameterValue.ToString()) > 999999999.999)
                {
                    return $"Value exceeds {999999999.999}.";
                }
                return null;
            });
        }

        private T? DecimalRoundUp(T? value)
        {
            //Rounding off only to decimals
            if (typeof(T) == typeof(decimal))
            {
                // Math.Round without a mode rounds halves to even, so 0.0015m becomes 0.002m and
                // 0.0025m also becomes 0.002m.
                return value.HasValue ? (T?)Convert.ChangeType(Math.Round((value as decimal?).Value, 3), typeof(T)) : value;
            }
            else
            {
                // Non-decimal types such as double pass through unrounded.
                return value;
            }
        }

        public override void Cleanup()
        {
            // Dropping the callback before base cleanup means a later ParameterValue change can no
            // longer reach the former subscriber.
            if (OnParameterValueChangedAction != null)
            {
                OnParameterValueChangedAction = null;
            }

            base.Cleanup();
        }

        public Action OnParameterValueChangedAction;
        }
}
