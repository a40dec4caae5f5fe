/*
 * Dialog that collects a reason for preferring a supplier and passes it back through a callback.
 * Refresh takes the callback and any existing reason from a dictionary. Editing Reason
 * re-evaluates Save, and Save hands the reason to the callback and closes the dialog.
 */
#region NameSpaces

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

#endregion NameSpaces

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class SupplierPreferredReasonViewModel : BaseNavigationViewModel
    {
        #region PrivateFields

        /// <summary>
        /// Set from the parameter dictionary; while it is null, Save does nothing and the dialog
        /// stays open.
        /// </summary>
        public Action<string> OnReasonAdded;
        private string _reason;

        private RelayCommand _saveCommand;

        #endregion PrivateFields

        #region Constructor

        public SupplierPreferredReasonViewModel()
            : base("Reason", "Reason", null)
        {
        }
        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Getter and setter to Check Supplier Preferred Reason
        /// </summary>
        public string Reason
        {
            get
            {
                return _reason;
            }
            set
            {
                // Save is re-evaluated only when the text actually changes.
                if (Set(() => Reason, ref _reason, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        protected override void Refresh(object parameter)
        {
            // The parameter must be a Dictionary with the keys "Action" and
            // "SupplierPreferredReason". A missing key throws KeyNotFoundException, any other
            // parameter type fails on the indexer, and a value of the wrong type becomes null.
            var data = parameter as Dictionary<string, object>;
            OnReasonAdded = data["Action"] as Action<string>;
            // Assigning through the property refreshes the command, so a pre-filled reason enables
            // Save straight away.
            Reason = data["SupplierPreferredReason"] as string;
        }

        #endregion Public Methods

        #region Commands

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion Commands

        #region Private Methods

        /// <summary>
        /// Raise can Execute change notification for the command
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Checks the backing field so the command is not created just to be refreshed.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Function to check if Save is possible.
        /// </summary>
        private bool CanSave()
        {
            // A reason that is empty or only whitespace keeps Save disabled.
            return !string.IsNullOrWhiteSpace(Reason);
        }
        /// <summary>
        /// Function to save data.
        /// </summary>
        private void Save()
        {
            if (OnReasonAdded != null)
            {
                AddIsBusy();
                // The dirty state is cleared before the callback runs and the dialog closes.
                ClearIsDirty();
                OnReasonAdded(Reason);
                RemoveIsBusy();
                CloseAfterSave();
            }
        }
        #endregion Private Methods

        #region IDisposable

        public override void Cleanup()
        {
            // Dropping the callback means a cleaned-up dialog cannot pass a reason back any more.
            OnReasonAdded = null;
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion IDisposable
    }
}
