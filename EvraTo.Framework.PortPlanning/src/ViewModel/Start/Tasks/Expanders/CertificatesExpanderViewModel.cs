/*
 * Lists a vessel's certificates for a port call in a task expander and opens the vessel
 * certificates module. The host calls SetParameters with the vessel, position id and start date,
 * then Refresh, which passes those values to the owned PortCertificateCollectionViewModel and
 * reloads it. When the collection reports completion, the expander puts the item count in its
 * title, is visible only when there are items, and raises its own refresh-completed notification.
 * Selection changes in the collection are passed on through OnSelectionChanged, and Cleanup tears
 * down the collection before the base.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.Resource.Resource;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders
{
    public class CertificatesExpanderViewModel : TaskExpanderViewModel
    {
        /// <summary>
        /// Invoked whenever the owned collection reports a selection change; Cleanup clears it so
        /// subscribers are released.
        /// </summary>
        public Action OnSelectionChanged;
        private string _vesselId;
        private string _posId;
        private DateTime? _startDate;

        private PortCertificateCollectionViewModel _certificates;
        public PortCertificateCollectionViewModel Certificates
        {
            get => _certificates;
            set => Set(() => Certificates, ref _certificates, value);
        }

        public CertificatesExpanderViewModel(INavigationContext context) 
            : base(context, "Certificate Manager", null)
        {
            SetInfoIconText("The following is the list of certificates which are overdue or are in the one month range of this port call.");
            InitialiseCertificates();
        }
        
        protected override void NavigateModule()
        {
            // The filter names the vessel as a ship menu item, and the start date goes into
            // PortParameters so the target module opens on this port call's date.
            var parameters = new CertificatesStartParameter();
            parameters.Filter.UserMenuItem = new UserMenuItem()
            {
                Identifier = _vesselId,
                UserMenuItemType = UserMenuItemType.Ship,
            };

            parameters.IsFromPortPlanning = true;
            parameters.PortParameters = new PortPlanningParamters() { StartDate = _startDate };
            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(parameters);
        }

        private void InitialiseCertificates()
        {
            // The guard keeps a single collection per expander, so its callbacks are wired only
            // once.
            if (_certificates != null) return;

            Certificates = new PortCertificateCollectionViewModel(NavigationContext)
            {
                OnRefreshComplete = OnRefreshComplete,
                OnSelectionChanged = RaiseOnSelectionChanged
            };
        }

        private void OnRefreshComplete()
        {
            var count = _certificates?.ItemsCount ?? 0;
            SetTitle(count);
            // Hiding first and showing only for a positive count keeps the expander hidden when
            // the list comes back empty: zero certificates gives a title of zero and no visible
            // expander.
            HideExpander();
            if (count > 0)
            {
                ShowExpander();
            }
            RaiseRefreshCompleted();
        }

        public void SetParameters(string vesselId, DateTime? startDate, string posId)
        {
            _vesselId = vesselId;
            _posId = posId;
            _startDate = startDate;
        }

        public void Refresh()
        {
            // After Cleanup the collection is null and Refresh does nothing; the values pushed
            // here are whatever the last SetParameters call stored, so call it first.
            if (_certificates != null)
            {
                _certificates.SetParameters(_vesselId, _startDate, _posId);
                _certificates.Refresh();
            }

        }

        private void RaiseOnSelectionChanged()
        {
            OnSelectionChanged?.Invoke();
        }

        public override void Cleanup()
        {
            if (_certificates != null)
            {
                _certificates.Cleanup();
                // Nulling the field makes a second Cleanup skip this block instead of cleaning the
                // collection twice.
                _certificates = null;
            }

            OnSelectionChanged = null;

            base.Cleanup();
        }
    }
}
