/*
 * Backs a confirmation dialog that shows a list of crew timesheet rows. On Proceed it runs a save
 * action handed in by the caller and then closes. Refresh reads both the rows and the action from
 * a parameter dictionary, so Proceed runs whatever action the latest refresh supplied.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.Timesheet
{
    /// <summary>
    /// CrewValidationCheckDialogViewModel
    /// </summary>
    internal class CrewValidationCheckDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Supplied through the SelectedAction key; while it is null, Proceed only closes the
        /// dialog.
        /// </summary>
        private Action _saveAction;

        private List<CrewTimesheetTrackerDetails> _crewDetails;
        private RelayCommand _proceedCommand;

        public List<CrewTimesheetTrackerDetails> CrewDetails
        {
            get { return _crewDetails; }
            set { Set(() => CrewDetails, ref _crewDetails, value); }
        }

        /// <summary>
        /// Proceed with the save action
        /// </summary>
        public RelayCommand ProceedCommand
        {
            // Created lazily on first read, so it is rebuilt if Cleanup has cleared it.
            get => _proceedCommand ?? (_proceedCommand = new RelayCommand(Proceed));
        }

        /// <summary>
        /// Initialize CrewValidationCheckDialogViewModel
        /// </summary>
        public CrewValidationCheckDialogViewModel() : base("Validation Check", "Validation Check", null)
        {
        }

        /// <summary>
        /// Refresh with new values
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }


        /// <summary>
        /// Extract details from parameter
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParameters(object parameter)
        {
            // A parameter that is not a string-to-object dictionary is ignored and leaves earlier
            // values in place.
            if (parameter is Dictionary<string, object>)
            {
                if (parameter is Dictionary<string, object> parameters)
                {
                    // Both keys must be present, since the dictionary indexer throws on a missing
                    // key; a value of the wrong type becomes null through as.
                    CrewDetails = parameters["CrewDetails"] as List<CrewTimesheetTrackerDetails>;
                    _saveAction = parameters["SelectedAction"] as Action;
                }
            }
        }

        /// <summary>
        /// Proceed
        /// </summary>
        private void Proceed()
        {
            // The save runs before the dialog closes.
            _saveAction?.Invoke();
            CloseAfterSave();
        }
        /// <summary>
        /// Clean objects on destroy
        /// </summary>
        public override void Cleanup()
        {
            if (CrewDetails != null)
            {
                // References are released on cleanup; ProceedCommand builds a new command if it is
                // read again.
                CrewDetails = null;
            }
            _proceedCommand = null;
            _saveAction = null;
        }
    }
}
