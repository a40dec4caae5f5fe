/*
 * Runs a dialog for editing vessel guidelines text. Refresh reads the current text and a parent id
 * from a parameter dictionary. The Add command is enabled only for non-blank text; running it
 * sends the trimmed text through the default Messenger, using the parent id as the token, and then
 * closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.HDMJobDescription
{
    public class EditVesselGuidelinesDialogViewModel : BaseNavigationViewModel
    {
        #region private backing variable

        private string _parentId;
        private string _vesselGuidelines;

        private RelayCommand _addCommand;
        /// <summary>
        /// Set to false by the first change of VesselGuidelines, which is normally the assignment
        /// made in ExtractParameters.
        /// </summary>
        private bool _isInitialLoad = true;

        #endregion
        #region Public properties

        /// <summary>
        /// OnVesselGuidelinesChanged runs only when Set reports that the value actually changed.
        /// </summary>
        public string VesselGuidelines { get { return _vesselGuidelines; } set { if (Set(() => VesselGuidelines, ref _vesselGuidelines, value)) { OnVesselGuidelinesChanged(); } } }

        public RelayCommand AddCommand { get { return _addCommand ?? (_addCommand = new RelayCommand(AddDescription, CanAddDescription)); } }

        #endregion

        #region constructor

        public EditVesselGuidelinesDialogViewModel() : base("Update Vessel Guidelines", "Update Vessel Guidelines", null)
        { }

        #endregion

        #region Inherited Methods

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        public override void RaiseCommandChanges()
        {
            AddCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Skips the command refresh on the first change, the load from parameters, and refreshes
        /// on every later edit so AddCommand follows the text.
        /// </summary>
        private void OnVesselGuidelinesChanged()
        {
            if (!_isInitialLoad)
                RaiseCommandChanges();
            _isInitialLoad = false;
        }

        /// <summary>
        /// Both keys must be present, or the dictionary indexer throws. A non-dictionary parameter
        /// leaves the fields unchanged.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> paramDictionary = parameter as Dictionary<string, object>;

                if (paramDictionary != null)
                {
                    // Convert.ToString turns a null value into an empty string, which keeps the
                    // Add command disabled.
                    VesselGuidelines = Convert.ToString(paramDictionary["VesselGuidelines"]);
                    _parentId = Convert.ToString(paramDictionary["ParentId"]);
                }
            }
        }

        private bool CanAddDescription()
        {
            // Whitespace-only text counts as empty.
            return !string.IsNullOrWhiteSpace(VesselGuidelines);
        }

        private void AddDescription()
        {
            // The parent id is the Messenger token, so only recipients registered with that token
            // receive the text.
            Messenger.Default.Send(VesselGuidelines.Trim(), _parentId);
            CloseAfterSave();
        }

        #endregion
        #region Cleanup Method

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
