/*
 * Loads the items of one received landing form for a vessel into a list of row view-models, and
 * holds port, country and received-date values for binding beside it. Refresh asks the vessel PMS
 * service for the form's items by vessel id and form id, then wraps each result in a row. The
 * port, country and date properties are set from outside and raise change notifications through
 * the base Set, while nothing in this class reads them. Cleanup drops the ExternalChanges listener
 * before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Data
{
    /// <summary>
    /// Read-only list of the items on one received landing form.
    /// </summary>
    public class ReceiveItemEntityCollection:BaseEntityCollection<ReceiveItemDetailViewModel>
    {
        /// <summary>
        /// Cleared in Cleanup so the collection keeps no reference to its subscriber after
        /// teardown.
        /// </summary>
        public Action ExternalChanges;
        private string _vesselId;
        /// <summary>
        /// Passed to GetReceiveFormItems as the second argument, after the vessel id.
        /// </summary>
        private string _lfdId;
        private string _landingFormTitle;
        private string _selectedPortName;
        private string _selecteCountryCode;
        private string _selectedCountryName;
        private DateTime? _receivedDate;

        public string SelectedPortName
        {
            get
            {
                return _selectedPortName;
            }
            set
            {
                // The base Set raises PropertyChanged only when the new value differs from the
                // stored one.
                Set(() => SelectedPortName, ref _selectedPortName, value);
            }
        }
        public string SelectedCountryCode
        {
            get
            {
                return _selecteCountryCode;
            }
            set
            {
                Set(() => SelectedCountryCode, ref _selecteCountryCode, value);
            }
        }
        public string SelectedCountryName
        {
            get
            {
                return _selectedCountryName;
            }
            set
            {
                Set(() => SelectedCountryName, ref _selectedCountryName, value);
            }
        }
        public DateTime? ReceivedDate
        {
            get
            {
                return _receivedDate;
            }
            set
            {
                // Nullable, so a form with no received date set stays null instead of holding a
                // default date.
                Set(() => ReceivedDate, ref _receivedDate, value);
            }
        }
        public ReceiveItemEntityCollection(INavigationContext navigationContext, string vesselId, string lfdId, string landingFormTitle) : base(navigationContext)
        {
            _vesselId = vesselId;
            _lfdId = lfdId;
            _landingFormTitle = landingFormTitle;
        }

        public ReceiveItemEntityCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Both the vessel id and the form id must be non-blank, otherwise nothing is fetched.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            // The busy marker is released in the finally block, so a skipped, cancelled or failed
            // fetch still clears it.
            AddIsBusy();
            List<LandingFormItemDetail> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_lfdId))
                {
                    result = await VMService.DataService.VesselPMSService.GetReceiveFormItems(_vesselId, _lfdId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null result, from blank ids or cancellation, or an empty list adds nothing and
            // leaves any existing rows as they are. Exceptions other than cancellation still
            // propagate after busy is cleared.
            if (result != null && result.Any())
            {
                // Rows are marked view-only for manage actions because this list only shows what
                // was received.
                AddRange(result.Select(l => new ReceiveItemDetailViewModel(l, NavigationContext, false)
                {
                    IsManageActionViewOnly = true
                }));
            }
        }

        public override void Cleanup()
        {
            ExternalChanges = null;
            base.Cleanup();
        }
    }
}
