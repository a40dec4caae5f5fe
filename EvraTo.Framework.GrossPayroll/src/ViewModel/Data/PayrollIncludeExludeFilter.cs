/*
 * Holds two groups of boolean filter selections and reports a selection when a flag becomes true.
 * IsActiveInPayroll, IsCrewOnBoard, IsExcluded and IsExtra invoke FilterChanged with their
 * matching include/exclude type. All, AwaitingValidation and Validated invoke
 * FilterValidationChanged with their validation type, paired with ActiveInPayroll or
 * ValidationTabs depending on IsActiveInPayroll. Setting a flag to false, or to the value it
 * already has, invokes nothing, and no flag clears another. ResetFilter writes the fields
 * directly, so it notifies bindings without invoking either callback.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class PayrollIncludeExludeFilter : BaseViewModel
    {
        #region Action

        /// <summary>
        /// An action to be invoked when the filter changed.
        /// </summary>
        public Action<PayrollIncludeExcludeType> FilterChanged;

        /// <summary>
        /// An action to be invoked when the filter changed for validation.
        /// </summary>
        public Action<PayrollIncludeExcludeType, PayrollValidationType> FilterValidationChanged;

        #endregion

        #region Selected Filter

        /// <summary>
        /// Starts true, so ActiveInPayroll is the initial selection, and validation callbacks
        /// report ActiveInPayroll until it is turned off.
        /// </summary>
        private bool _isActiveInpayroll = true;

        public bool IsActiveInPayroll
        {
            get { return _isActiveInpayroll; }
            set
            {
                if (Set(() => IsActiveInPayroll, ref _isActiveInpayroll, value))
                {
                    // Only a change to true is reported; turning the flag off stays silent.
                    if (value) { RaiseFilterChanged(PayrollIncludeExcludeType.ActiveInPayroll); }
                }
            }
        }

        private bool _isCrewOnBoard;

        public bool IsCrewOnBoard
        {
            get { return _isCrewOnBoard; }
            set
            {
                if (Set(() => IsCrewOnBoard, ref _isCrewOnBoard, value))
                {
                    if (value) { RaiseFilterChanged(PayrollIncludeExcludeType.CrewOnboard); }
                }
            }
        }

        private bool _isExcluded;

        public bool IsExcluded
        {
            get { return _isExcluded; }
            set
            {
                if (Set(() => IsExcluded, ref _isExcluded, value))
                {
                    if (value) { RaiseFilterChanged(PayrollIncludeExcludeType.Excluded); }
                }
            }
        }

        private bool _all;

        public bool All
        {
            get { return _all; }
            set
            {
                // Like the include/exclude flags, a validation flag reports only when it changes
                // to true.
                if (Set(() => All, ref _all, value))
                    if (value)
                    {
                        RaiseFilterValidationChanged(PayrollValidationType.All);
                    }
            }
        }

        private bool _awaitingValidation;

        public bool AwaitingValidation
        {
            get { return _awaitingValidation; }
            set
            {
                if (Set(() => AwaitingValidation, ref _awaitingValidation, value))
                    if (value)
                    {
                        RaiseFilterValidationChanged(PayrollValidationType.AwaitingValidation);
                    }
            }
        }

        private bool _validated;

        public bool Validated
        {
            get { return _validated; }
            set
            {
                if (Set(() => Validated, ref _validated, value))
                    if (value)
                    {
                        RaiseFilterValidationChanged(PayrollValidationType.Validated);
                    }
            }
        }

        private bool _isExtra;

        public bool IsExtra
        {
            get { return _isExtra; }
            set
            {
                if (Set(() => IsExtra, ref _isExtra, value))
                {
                    if (value) { RaiseFilterChanged(PayrollIncludeExcludeType.ExtraCrew); }
                }
            }
        }


        #endregion

        #region Private helper

        /// <summary>
        /// Fires the filter changed action if it is set.
        /// </summary>
        /// <param name="type">Type of update.</param>
        private void RaiseFilterChanged(PayrollIncludeExcludeType type)
        {
            // With no subscriber, a selection is still stored but nothing else happens.
            if (FilterChanged != null)
            {
                FilterChanged(type);
            }
        }

        private void RaiseFilterValidationChanged(PayrollValidationType type)
        {
            if (FilterValidationChanged != null)
            {
                // For example, setting Validated to true while IsActiveInPayroll is true passes
                // (ActiveInPayroll, Validated); with IsActiveInPayroll false it passes
                // (ValidationTabs, Validated).
                FilterValidationChanged(IsActiveInPayroll ? PayrollIncludeExcludeType.ActiveInPayroll : PayrollIncludeExcludeType.ValidationTabs, type);
            }
        }

        /// <summary>
        /// Resets only the first three include/exclude flags; All, AwaitingValidation, Validated
        /// and IsExtra keep their values.
        /// </summary>
        public void ResetFilter()
        {
            // The backing fields are assigned directly, bypassing the setters, so FilterChanged is
            // not invoked even when IsActiveInPayroll goes back to true.
            _isActiveInpayroll = true;
            _isCrewOnBoard = false;
            _isExcluded = false;
            // Notification is raised for all three properties even if their values did not change.
            this.RaisePropertyChanged(() => IsActiveInPayroll);
            this.RaisePropertyChanged(() => IsCrewOnBoard);
            this.RaisePropertyChanged(() => IsExcluded);
        }

        #endregion
    }
}
