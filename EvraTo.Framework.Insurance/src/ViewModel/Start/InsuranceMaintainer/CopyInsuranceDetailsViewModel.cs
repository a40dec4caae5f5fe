/*
 * Runs a renew dialog that asks whether to carry the HM part, the PI club part or both into a
 * renewal. Refresh stores the caller's callback and ticks both boxes. Save passes the choices to
 * that callback and closes, or shows an error if neither box is ticked.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer
{
    public class CopyInsuranceDetailsViewModel : BaseNavigationViewModel
    {
        private bool _isHMSelected, _isPISelected;
        /// <summary>
        /// Supplied through Refresh; it is invoked with the HM choice first and the PI choice
        /// second.
        /// </summary>
        private Action<bool, bool> _actionOnClose;
        private RelayCommand _saveCommand;

        #region Properties

        public bool IsHMSelected
        {
            get => _isHMSelected;
            set => Set(() => IsHMSelected, ref _isHMSelected, value);
        }

        public bool IsPISelected
        {
            get => _isPISelected;
            set => Set(() => IsPISelected, ref _isPISelected, value);
        }

        #endregion Properties

        #region Constructor
        public CopyInsuranceDetailsViewModel() : base("Renew", "Renew", null)
        {
        }
        #endregion Construtor

        #region Commands
        public RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(OnSave);
                return _saveCommand;
            }
        }

        private void OnSave()
        {
            // At least one box must be ticked; with both cleared the dialog stays open and shows
            // an alert.
            if (IsPISelected || IsHMSelected)
            {
                _actionOnClose?.Invoke(IsHMSelected, IsPISelected);
                Close();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one of the checkboxes must be checked.");
            }
        }
        #endregion Commands
        /// <summary>
        /// A parameter that is not an Action&lt;bool, bool&gt; leaves the callback null, and Save
        /// then only closes.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                _actionOnClose = parameter as Action<bool, bool>; // Expecting a function of form SomeAction(bool isHMSelected, bool isPISelected)
            }
            // Both parts are ticked again on every refresh, whatever was chosen the last time.
            IsHMSelected = true;
            IsPISelected = true;
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            _saveCommand = null;
            if (_actionOnClose != null)
            {
                _actionOnClose = null;
            }
            base.Cleanup();
        }
    }
}
