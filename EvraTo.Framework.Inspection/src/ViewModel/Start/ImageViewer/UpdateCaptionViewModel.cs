/*
 * Lets the user edit a caption and hands the edited text back to whoever opened the screen.
 * Refresh copies the starting caption and a callback from an InspectionNavigationParameter.
 * Editing Caption marks the screen dirty and re-evaluates the update command, which is enabled
 * only while the caption has non-whitespace text. Running the command passes the caption to the
 * stored callback and then calls CloseAfterSave.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Inspection.ViewModel.Start.ImageViewer
{
    public class UpdateCaptionViewModel : BaseNavigationViewModel
    {

        #region Callbacks
        /// <summary>
        /// Receives the final caption text; it is supplied by the opener through the navigation
        /// parameter and cleared in Cleanup so this view model no longer holds the opener's
        /// delegate.
        /// </summary>
        public Action<string> OnCaptionChanged;
        #endregion
        #region Properties
        private string _caption;
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                if (Set(() => Caption, ref _caption, value))
                {
                    // Runs only when Set reports a real change, so assigning the same text again
                    // neither marks the screen dirty nor re-queries the command.
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        #endregion
        #region Commands

        private RelayCommand _updateCaptionCommand;
        public RelayCommand UpdateCaptionCommand
        {
            get
            {
                return _updateCaptionCommand ??
                    (_updateCaptionCommand = new RelayCommand(UpdateCaption, CanUpdateCaption));
            }
        }
        #endregion
        #region Constructor
        public UpdateCaptionViewModel() : base("Update Caption", "Update Caption", null)
        {
            if (IsInDesignMode) { }
        }
        #endregion
        protected override void Refresh(object parameter)
        {
            ExtractNavigationParameter(parameter);
        }
        public override void RaiseCommandChanges()
        {
            if (UpdateCaptionCommand != null)
            {
                UpdateCaptionCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #region Utility Methods
        private void ExtractNavigationParameter(object parameter)
        {
            if (parameter is InspectionNavigationParameter navigationParameter)
            {
                // Writes the backing field directly so that loading the initial caption skips the
                // setter and does not mark the screen dirty; the explicit RaisePropertyChanged
                // keeps the binding in step.
                _caption = navigationParameter.Caption;
                RaisePropertyChanged(() => Caption);
                OnCaptionChanged = navigationParameter.OnCaptionChanged;
            }
        }
        private bool CanUpdateCaption()
        {
            // Example: a caption of "   " disables the command, while "Bow" enables it.
            return !string.IsNullOrWhiteSpace(_caption);
        }
        private void UpdateCaption()
        {
            // Because the call is null-conditional, a parameter without a callback still closes
            // the screen, but the edited caption is not passed anywhere.
            OnCaptionChanged?.Invoke(_caption);
            CloseAfterSave();
        }
        #endregion
        #region CleanUp

        public override void Cleanup()
        {
            OnCaptionChanged = null;
            base.Cleanup();
        }
        #endregion
    }
}
