/*
 * Backs a confirmation dialog that lists crew payroll details with a note and runs a callback from
 * the caller when the user confirms. Refresh copies any of the "CrewList", "Action", "Note" and
 * "Title" entries present in the input dictionary. The list and note go into bindable properties,
 * and the callback goes into a private field. SaveCommand runs that callback, if there is one, and
 * closes the dialog. Cleanup drops the command and callback and empties the crew list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class SeniorityRateConfirmationDialogViewModel : BaseNavigationViewModel
    {
        #region Field
        private Action _importExecuted;
        private string _note;
        private List<CrewPayrollDetail> _crewDetails;
        private RelayCommand _saveCommand = null;

        #endregion

        #region Properties
        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                this.Set(() => this.Note, ref _note, value);
            }
        }

        public List<CrewPayrollDetail> CrewDetails
        {
            get
            {
                return _crewDetails;
            }
            set
            {
                this.Set(() => this.CrewDetails, ref _crewDetails, value);
            }
        }
        public RelayCommand SaveCommand
        {
            get
            {
                // The command is built lazily and reused until Cleanup nulls the field.
                return _saveCommand ?? (_saveCommand = new RelayCommand(this.Save));
            }
        }
        #endregion
        #region Constructor  
        public SeniorityRateConfirmationDialogViewModel() : base(null, null, null)
        {
        }

        #endregion
        #region Refresh
        protected override void Refresh(object parameter)
        {
            // A null parameter, or one that is not a dictionary, leaves all current values
            // unchanged.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                ExtractParameters(parameter as Dictionary<string, object>);
            }
        }

        #endregion

        #region Private Method
        /// <summary>
        /// The dialog closes even when no "Action" entry was supplied. In that case confirming only
        /// dismisses it.
        /// </summary>
        private void Save()
        {
            if (_importExecuted!=null)
            {
                _importExecuted();
            }
            this.CloseAfterSave();
        }

        private void ExtractParameters(Dictionary<string, object> inputParameter)
        {
            // Each key is optional. A missing key keeps the earlier value, while a present key of
            // the wrong type sets null through as.
            if (inputParameter.ContainsKey("CrewList"))
            {
                CrewDetails = inputParameter["CrewList"] as List<CrewPayrollDetail>;
            }
            if (inputParameter.ContainsKey("Action"))
            {
                _importExecuted = inputParameter["Action"] as Action;
            }
            if (inputParameter.ContainsKey("Note"))
            {
                Note = inputParameter["Note"] as string;
            }
            if (inputParameter.ContainsKey("Title"))
            {
                this.Title = inputParameter["Title"] as string;
            }
        }
        #endregion

        public override void Cleanup()
        {
            _saveCommand = null;
            _importExecuted = null;
            if (_crewDetails!=null)
            {
                // Clear empties the same List instance the caller put in the dictionary, not a
                // copy, so the caller's list is emptied as well.
                _crewDetails.Clear();
                _crewDetails = null;
            }
        }
    }
}
