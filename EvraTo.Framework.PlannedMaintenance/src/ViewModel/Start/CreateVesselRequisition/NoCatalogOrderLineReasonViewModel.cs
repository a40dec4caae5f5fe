/*
 * Backs a dialog that asks the user why an order line is taken from inventory rather than the
 * catalogue. Refresh reads the navigation parameters, stores the callback, picks the confirmation
 * text and registers a rule that the reason must not be blank. Save reports the reason with true
 * only when validation passes, while the No command reports null with false, and both then close
 * the dialog.
 */
#region

using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class NoCatalogOrderLineReasonViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Supplied through OrderLineParameters; when the parameter is of another type it stays
        /// null and both commands just close.
        /// </summary>
        private Action<string, bool> OnSaveReason;

        private bool _isItemAddedInBasket;
        private string _confirmationText;
        public string ConfirmationText => _confirmationText;

        private string _reason;
        public string Reason
        {
            get => _reason;
            set => Set(() => Reason, ref _reason, value);
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand => _saveCommand ??= new RelayCommand(Save);
        private RelayCommand _noCommand;
        public RelayCommand NoCommand => _noCommand ??= new RelayCommand(NoOptionChange);

        public NoCatalogOrderLineReasonViewModel()
            : base("Order via Inventory", "Order via Inventory", (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            { }
        }

        /// <summary>
        /// Parameters must be read first so that the confirmation text and callback are in place
        /// before validation is set up.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractNavigationParameters(parameter);

            // An empty string from the rule means the property is valid; blank or whitespace-only
            // text gives the error message.
            AddPropertyValidation(() => Reason,
                () =>
                {

                    if (string.IsNullOrWhiteSpace(_reason))
                    {
                        return "Reason cannot be blank";
                    }

                    return string.Empty;
                });
        }

        public override void RaiseCommandChanges()
        {
            // Testing the field rather than SaveCommand keeps this method from creating the
            // command only to raise its change event.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();

        }

        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is OrderLineParameters param)
            {
                _isItemAddedInBasket = param.IsItemAddedInBasket;
                OnSaveReason = param.OnSaveNoCatalogOrderLineReason;
            }

            // When items are already in the basket, the text adds a warning that changing the
            // option removes all order lines.
            _confirmationText = _isItemAddedInBasket
                ? "A requisition cannot be created using both Inventory and Catalogue selections.\r\nChanging the options will remove all the order lines.\r\nPlease comment on why you cannot complete the requsition from the catalogue.\r\nE.g. Part or Catalogue not available."
                : "A requisition cannot be created using both Inventory and Catalogue selections.\r\nPlease comment on why you cannot complete the requistion from the catalogue.\r\nE.g. Part or Catalogue not available.";
            // ConfirmationText has no setter, so the change must be raised by hand.
            this.RaisePropertyChanged(() => ConfirmationText);
        }

        private void Save()
        {
            // On failed validation nothing is reported and the dialog stays open.
            if (this.Validate())
            {
                OnSaveReason?.Invoke(_reason, true);

                this.CloseAfterSave();
            }
        }

        private void NoOptionChange()
        {
            // Passing false with a null reason tells the caller the option was not changed.
            OnSaveReason?.Invoke(null, false);

            this.CloseAfterSave();
        }

        public override void Cleanup()
        {
            OnSaveReason = null;
            _saveCommand = null;
            _noCommand = null;
            base.Cleanup();
        }
    }
}
