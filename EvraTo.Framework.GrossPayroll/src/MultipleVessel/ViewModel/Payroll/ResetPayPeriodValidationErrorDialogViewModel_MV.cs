/*
 * Dialog view model that lists the crew excluded from a pay period reset and, when the user
 * confirms, signals the reset and closes. Refresh takes the crew list from a dictionary parameter.
 * The command sends a Messenger broadcast that any registered listener can act on. Cleanup
 * releases the list and the command.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Windows;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

//Messenger
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class ResetPayPeriodValidationErrorDialogViewModel_MV : BaseNavigationViewModel
    {
        #region  Fields
        private SpecialisedObservableCollection<PayrollPeriodResetCrewDetailsViewModel> _excludedCrewList;

        private RelayCommand _ResetCommand;
        #endregion

        #region Properties

        public SpecialisedObservableCollection<PayrollPeriodResetCrewDetailsViewModel> ExcludedCrewList
        {
            get
            {
                return _excludedCrewList;
            }
            set
            {
                Set(() => ExcludedCrewList, ref _excludedCrewList, value);
            }
        }
        public RelayCommand ResetCommand
        {
            get
            {
                // The command is created on first read and cached; Cleanup clears it, so a later
                // read builds a new one.
                return _ResetCommand ?? (_ResetCommand = new RelayCommand(Reset));
            }
        }
        #endregion

        public ResetPayPeriodValidationErrorDialogViewModel_MV()
            : base("Reset Pay Period", "Reset Pay Period", null)
        {

        }

        protected override void Refresh(object parameter)
        {
            // A null or non-dictionary parameter skips extraction and leaves the list unchanged,
            // but the base refresh still runs.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var dict = parameter as Dictionary<string, object>;
                if (dict != null && dict is Dictionary<string, object>)
                {
                    // The indexer throws KeyNotFoundException if either key is missing from the
                    // dictionary.
                    string PayId = dict["PayId"] as string;
                    // If the value has any other type, the "as" cast sets the list to null.
                    ExcludedCrewList = dict["ExcludedCrewList"] as SpecialisedObservableCollection<PayrollPeriodResetCrewDetailsViewModel>;
                }
            }
            base.Refresh(parameter);
        }


        /// <summary>
        /// Sends the reset request and closes the win.
        /// </summary>
        private void Reset()
        {
            // Only listeners registered for a bool message with this exact token receive it, and
            // it is sent before the dialog closes.
            Messenger.Default.Send(true, "ResetPayPeriodToken");
            CloseAfterSave();
        }
        /// <summary>
        /// Cleanup page
        /// </summary>
        public override void Cleanup()
        {
            // Skips when no list was loaded or it was already released by an earlier Cleanup.
            if (_excludedCrewList != null)
            {
                _excludedCrewList.Cleanup();
                _excludedCrewList = null;
            }
            _ResetCommand = null;
            base.Cleanup();
        }
    }
}
