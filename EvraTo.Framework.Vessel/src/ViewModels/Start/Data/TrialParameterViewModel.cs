/*
 * Holds one trial parameter's text value together with its key, parameter reference, collection
 * position and upper bound, and registers a rule that rejects a blank value. A change to
 * ParameterValue marks the model dirty, can broadcast a refresh message through the default MVVM
 * Light messenger, and invokes a callback supplied by the caller. The first assignment after a new
 * TrialEngineParameterDetailId counts as loading and is not tracked as an edit. When populating,
 * callers set the key before the value, and later assignments count as edits. Cleanup drops the
 * callback before base cleanup runs.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
	public class TrialParameterViewModel : BaseViewModel
	{
        /// <summary>
        /// Optional hook that runs after a tracked edit of ParameterValue. It is skipped in load
        /// mode and cleared by Cleanup.
        /// </summary>
        public Action OnParameterValuehangedAction;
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
                // Only an actual change of key re-arms load mode. Assigning the id it already
                // holds leaves the flag unchanged.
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
        /// Starts false, so edits are tracked from the first value change. A new key re-arms load
        /// mode, which the next ParameterValue assignment clears.
        /// </summary>
        private bool _isFirstTimeLoad = false;
        /// <summary>
        /// Fixed at construction. When true, each tracked edit sends the refresh string as both
        /// message and token, so only recipients registered for that token receive it.
        /// </summary>
        private bool _canSendMessageOnParameterValueChanged = false;
        private string _parameterValue;
        /// <summary>
        /// Value of parameter based on load %
        /// </summary>
        public string ParameterValue
        {
            get
            {
                return _parameterValue;
            }
            set
            {
                if (Set(() => ParameterValue, ref _parameterValue, value))
                {
                    // In load mode the new value is stored and change notification still fires,
                    // but there is no dirty mark, message or callback.
                    if (!_isFirstTimeLoad)
                    {
                        AddIsDirty();
                        if (_canSendMessageOnParameterValueChanged)
                            Messenger.Default.Send("RefreshAddTrialPreviousPerformanceToken", "RefreshAddTrialPreviousPerformanceToken");
                        if (OnParameterValuehangedAction != null)
                        {
                            OnParameterValuehangedAction();
                        }
                    }
                }
                // Runs on every assignment, even one that leaves the value unchanged, so any set
                // of ParameterValue ends load mode. Example: after a new key is set, assigning
                // "12" loads silently, and assigning "13" next marks the model dirty and notifies.
                _isFirstTimeLoad = false;
            }
        }

        public TrialParameterViewModel(INavigationContext context, bool canSendMessageOnParameterValueChanged = false)
            : base(context)
        {
            _canSendMessageOnParameterValueChanged = canSendMessageOnParameterValueChanged;
            AddValidation();
        }
      

        /// <summary>
        /// Clears and re-registers the rules, then raises PropertyChanged for each validated
        /// property so that bound views query their errors again.
        /// </summary>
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
                    // Null, empty and whitespace-only text all fail this rule.
                    if (string.IsNullOrWhiteSpace(ParameterValue))
                        return "Value cannot be blank";

                    return null;
                });
        }
        public override void Cleanup()
        {
            if (OnParameterValuehangedAction != null)
            {
                OnParameterValuehangedAction = null;
            }
            base.Cleanup();
        }
    }
}
