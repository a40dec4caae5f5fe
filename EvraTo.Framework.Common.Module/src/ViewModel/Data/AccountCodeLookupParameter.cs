/*
 * Holds the inputs for an account code lookup: a vessel id, an accounting company id, a
 * purchasing-management flag and a callback that takes the selected item as an object. Each setter
 * goes through the base Set so bindings get change notifications. Cleanup drops the callback
 * before base cleanup runs.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class AccountCodeLookupParameter : BaseViewModel
    {
        #region "Properties"

        private string _vesselId;

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        private string _accountingCompanyId;

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }
        private bool _isVesselsInPurchasingManagement;

        public bool IsVesselsInPurchasingManagement
        {
            get { return _isVesselsInPurchasingManagement; }
            set { Set(() => IsVesselsInPurchasingManagement, ref _isVesselsInPurchasingManagement, value); }
        }
        private Action<object> _selectedItemChange;

        public Action<object> SelectedItemChange
        {
            get
            {
                return _selectedItemChange;
            }

            set
            {
                Set(() => SelectedItemChange, ref _selectedItemChange, value);
            }
        }

        public override void Cleanup()
        {
            if (SelectedItemChange != null)
            {
                // The field is cleared directly, so no change notification is raised during
                // teardown, and the reference to the delegate's target is released.
                _selectedItemChange = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
