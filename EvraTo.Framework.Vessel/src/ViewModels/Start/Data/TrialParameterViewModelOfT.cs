/*
 * Same trial-parameter model as the text variant, but the value is a nullable struct and is
 * checked against an optional mandatory rule and a fixed numeric range. Load mode ends only when
 * the value actually changes, or when SetParameterMarkDirty is called. Edits mark the model dirty,
 * can broadcast the refresh message and call the change hook. Cleanup drops the hook and clears
 * the stored value.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
	public class TrialParameterViewModel<T> : BaseViewModel where T : struct
	{
		public Action OnParameterValueChangedAction;
		private int _index;
		/// <summary>
		/// Index in the collection
		/// </summary>
		public int Index
		{
			get
			{
				return _index;
			}
			set
			{
				Set(() => Index, ref _index, value);
			}
		}

		private decimal _maxValue;
		/// <summary>
		/// Define Maximum value for load % values
		/// </summary>
		public decimal MaxValue
		{
			get
			{
				return _maxValue;
			}
			set
			{
				Set(() => MaxValue, ref _maxValue, value);
			}
		}
		private string _trialEngineParameterDetailId;
		/// <summary>
		/// Primary key
		/// </summary>
		public string TrialEngineParameterDetailId
		{
			get
			{
				return _trialEngineParameterDetailId;
			}
			set
			{
				if (Set(() => TrialEngineParameterDetailId, ref _trialEngineParameterDetailId, value))
				{
					_isFirstTimeLoad = true;
				}
			}
		}

		private string _parameterId;
		/// <summary>
		/// Parameter reference. 
		/// </summary>
		public string ParameterId
		{
			get
			{
				return _parameterId;
			}
			set
			{
				Set(() => ParameterId, ref _parameterId, value);
			}
		}

		/// <summary>
		/// The validation lambda reads this field each time it runs, so setting it after
		/// AddValidation in the constructor still takes effect.
		/// </summary>
		private bool _isMandatory = false;
		private bool _isFirstTimeLoad = false;
		private bool _canSendMessageOnParameterValueChanged = false;
		private Nullable<T> _parameterValue;
		/// <summary>
		/// Value of parameter based on load %
		/// </summary>
		public Nullable<T> ParameterValue
		{
			get
			{
				return _parameterValue;
			}
			set
			{
				if (Set(() => ParameterValue, ref _parameterValue, value))
				{
					if (!_isFirstTimeLoad)
					{
						AddIsDirty();
						if (_canSendMessageOnParameterValueChanged)
							Messenger.Default.Send("RefreshAddTrialPreviousPerformanceToken", "RefreshAddTrialPreviousPerformanceToken");
						if (OnParameterValueChangedAction != null)
						{
							OnParameterValueChangedAction();
						}
					}
					// Load mode ends only on a real change. Assigning the value already held
					// leaves load mode armed.
					_isFirstTimeLoad = false;
				}
			}
		}

		public TrialParameterViewModel(INavigationContext context, bool canSendMessageOnParameterValueChanged = false, bool isMandatory = false)
			: base(context)
		{
			_canSendMessageOnParameterValueChanged = canSendMessageOnParameterValueChanged;
			AddValidation();
			_isMandatory = isMandatory;
		}

		public void ResetValidationWithNotify()
		{
			ResetValidation();
			AddValidation();
			if (ValidationRules != null)
			{
				foreach (var ruleKeyValue in ValidationRules)
				{
					RaisePropertyChanged(ruleKeyValue.Key);
				}
			}
		}

		private void AddValidation()
		{
			AddPropertyValidation(() => ParameterValue,
				() =>
				{
					if (_isMandatory && ParameterValue == null)
						return "Value cannot be zero or blank";

					// This check is reached with a value present only when mandatory, because the
					// mandatory null case has already returned. default(T) is zero for numeric
					// types, so a mandatory 0 fails.
					if (_isMandatory && ParameterValue.Value.Equals(default(T)))
						return "Value cannot be zero or blank";

					// The value's text form is parsed as a double, so T has to format as a number.
					// Example: 1000000000 parses above 999999999.99999 and is rejected, while
					// 999999999 passes.
					if (ParameterValue != null && double.Parse(ParameterValue.Value.ToString()) > 999999999.99999)
						return string.Format("Value exceeds {0}.", 999999999.99999);

					if (ParameterValue != null && double.Parse(ParameterValue.Value.ToString()) < -999999999.99999)
						return string.Format("Value exceeds {0}.", -999999999.99999);

					return null;
				});
		}

		/// <summary>
		/// Ends load mode without assigning a value, so the next real change is tracked as an edit.
		/// </summary>
		public void SetParameterMarkDirty()
		{
			_isFirstTimeLoad = false;
		}

		public override void Cleanup()
		{
			if (OnParameterValueChangedAction != null)
			{
				OnParameterValueChangedAction = null;
			}

			// Clears the backing field directly, so no property change is raised.
			if (_parameterValue.HasValue)
			{
				_parameterValue = null;
			}

			base.Cleanup();
		}

	}
}
