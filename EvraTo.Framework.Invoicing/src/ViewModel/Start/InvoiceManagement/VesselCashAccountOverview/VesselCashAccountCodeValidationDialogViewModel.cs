/*
 * Holds the list of account codes shown by the dialog titled "Missing transaction types". The
 * caller passes the list as the navigation parameter, Refresh takes it, and Cleanup empties and
 * drops it.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountOverview
{
    public class VesselCashAccountCodeValidationDialogViewModel : BaseNavigationViewModel
    {
        private List<string> _accCodes;

        public List<string> AccCodes
        {
            get => _accCodes;
            set => Set(() => AccCodes, ref _accCodes, value);
        }

        public VesselCashAccountCodeValidationDialogViewModel() : base("Missing transaction types",
            "Missing transaction types", null)
        {
        }

        protected override void Refresh(object parameter)
        {
            // A null parameter, or one that is not a List<string>, leaves AccCodes null; a list is
            // kept as the same instance the caller passed, so Cleanup empties that list.
            AccCodes = parameter as List<string>;
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            if (_accCodes != null)
            {
                _accCodes.Clear();
                _accCodes = null;
            }

            base.Cleanup();
        }
    }
}
