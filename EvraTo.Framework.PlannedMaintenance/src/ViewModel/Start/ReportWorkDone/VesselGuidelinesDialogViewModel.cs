using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// View model for the dialog that edits vessel guidelines and publishes the trimmed text
    /// through the messenger.
    /// </summary>
    public class VesselGuidelinesDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Marks the first assignment, which comes from Refresh, so loading the initial text does
        /// not refresh the command.
        /// </summary>
        private bool _isInitialLoad = true;
        private string _vesselGuidelines;
        RelayCommand _addCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Get/Sets the VesselGuidelines text
        /// </summary>
        public string VesselGuidelines
        {
            get => _vesselGuidelines;

            set
            {
                if (Set(() => VesselGuidelines, ref _vesselGuidelines, value))
                {
                    // Only edits after the initial load re-evaluate the add command; the flag is
                    // cleared on the first real change.
                    if (!_isInitialLoad)
                    {
                        RaiseCommandChanges();
                    }
                    _isInitialLoad = false;

                }
            }
        }

        /// <summary>
        /// Get Add Command
        /// </summary>
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddDescription, CanAddDescription)); }
        }

        #endregion

        #region Constructors     

        /// <summary>
        /// Default constructor
        /// </summary>
        public VesselGuidelinesDialogViewModel() : base("Update Vessel Guidelines",
            "Update Vessel Guidelines", null)
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Refresh the data
        /// </summary>
        protected override void Refresh(object parameter)
        {
            VesselGuidelines = parameter as string;
        }

        /// <summary>
        /// Raise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            AddCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion


        #region Private Methods       
        /// <summary>
        /// Checks if Save operation is allowed
        /// </summary>
        /// <returns>Boolean value</returns>
        private bool CanAddDescription()
        {
            // Whitespace-only text cannot be added, which also guarantees the Trim below never
            // runs on null.
            return !string.IsNullOrWhiteSpace(VesselGuidelines);
        }

        /// <summary>
        /// Sends the vessel guidelines and closes the dialog
        /// </summary>
        private void AddDescription()
        {
            // Subscribers must register for the string message with the "VesselGuidelines" token;
            // the text is trimmed before it is sent.
            Messenger.Default.Send(VesselGuidelines.Trim(), "VesselGuidelines");          
            CloseAfterSave();
        }

        /// <summary>to finalize/perform cleanup operations before 
        /// it is reclaimed by garbage collection. </summary>
        public override void Cleanup()
        {
            if (_addCommand != null)
            {
                _addCommand = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
