using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Base of the dialogs (look-ups, small editors): a title, and a save command that runs <see cref="Save"/>
    /// when <see cref="CanSave"/> allows.
    /// </summary>
    public abstract class BaseDialogViewModel : BaseNavigationViewModel
    {
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Creates a dialog without context (design time).
        /// </summary>
        protected BaseDialogViewModel()
        {
        }

        /// <summary>
        /// Creates a dialog in a navigation context.
        /// </summary>
        protected BaseDialogViewModel(INavigationContext navigationContext)
            : this(navigationContext, null)
        {
        }

        /// <summary>
        /// Creates a dialog with a title in a navigation context.
        /// </summary>
        protected BaseDialogViewModel(INavigationContext navigationContext, string title)
            : base(title, null, navigationContext, null)
        {
        }

        /// <summary>
        /// Gets the command that saves (or confirms) the dialog.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        /// <summary>
        /// Gets the command that closes the dialog without saving.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Close, () => !IsBusy)); }
        }

        /// <summary>
        /// Gets whether the dialog can be saved.
        /// </summary>
        protected virtual bool CanSave()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Saves (confirms) the dialog; by default it closes it.
        /// </summary>
        protected virtual void Save()
        {
            CloseAfterSave();
        }

        /// <summary>
        /// Re-evaluates the commands' CanExecute.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
            _saveCommand?.RaiseCanExecuteChanged();
            _cancelCommand?.RaiseCanExecuteChanged();
        }

        /// <inheritdoc />
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }
    }
}
