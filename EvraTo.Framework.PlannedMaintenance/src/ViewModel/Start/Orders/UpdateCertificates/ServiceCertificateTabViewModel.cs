/*
 * Shows one tab of the certificate update screen, listing a vessel's service order lines that are
 * still waiting for certificates. Refresh builds the service-mode scroll collection on first use
 * and then reloads it. Change notices from the rows arrive through the collection's
 * ExternalChanges and through each row's PropertyChanged, and both are forwarded to the public
 * SelectionChanged action. UploadAttachments sends attachments for rows marked as received.
 * Cleanup removes these subscriptions before it releases the list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders.UpdateCertificates
{
    public class ServiceCertificateTabViewModel : TabItemViewModel
    {
        private string _vesselId;
        public Action SelectionChanged;

        private PendingCertificateScrollCollection _serviceList;
        public PendingCertificateScrollCollection ServiceList
        {
            get => _serviceList;
            set => Set(() => ServiceList, ref _serviceList, value);
        }

        /// <summary>
        /// The tab starts unselected, with the title SERVICES.
        /// </summary>
        public ServiceCertificateTabViewModel(INavigationContext context, string vesselId) :
            base(context, "SERVICES", isSelected: false)
        {
            _vesselId = vesselId;
        }

        public ServiceCertificateTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SERVICES", true, true)
        {
            if (IsInDesignMode)
            {
                if (ServiceList == null)
                {
                    ServiceList = new PendingCertificateScrollCollection();
                }
            }
        }

        public override void Refresh(object parameter)
        {
            if (ServiceList == null)
            {
                // The list is created lazily on the first refresh. Passing true selects the
                // service order-line query.
                ServiceList = new PendingCertificateScrollCollection(NavigationContext, _vesselId, true)
                {
                    ExternalChanges = RaiseSelectionChanged
                };

                // One-shot handler: after the first load it subscribes to PropertyChanged on every
                // loaded row, then clears OnRefreshComplete so later refreshes add no duplicate
                // subscriptions.
                ServiceList.OnRefreshComplete += () =>
                {
                    if (ServiceList.Any())
                    {
                        ServiceList.ToList().ForEach(x => x.PropertyChanged += OnPartsPropertiesChanges);
                    }

                    ServiceList.OnRefreshComplete = null;
                };
            }

            ServiceList.Refresh();
        }

        protected override void OnSelected()
        {
            base.OnSelected();
        }

        public async Task UploadAttachments()
        {
            // Returns immediately if Refresh has never built the list or the list is empty.
            if (_serviceList != null && _serviceList.Any())
            {
                // Rows upload one at a time in list order, and an exception from one row stops the
                // rows after it.
                foreach (var service in _serviceList.Where(x => x.CertificateReceived == true))
                {
                    await service.UploadAttachments();
                }
            }
        }

        private void OnPartsPropertiesChanges(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            // SelectionChanged may have no subscriber, so it is checked before it is invoked.
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        public override void Cleanup()
        {
            if (ServiceList != null)
            {
                ServiceList.OnRefreshComplete = null;
                // Row handlers are removed while the list still exists. The list is then cleaned
                // and set to null, so the next Refresh builds a new list.
                ServiceList.ToList().ForEach(x => x.PropertyChanged -= OnPartsPropertiesChanges);
                ServiceList.Cleanup();
                ServiceList = null;
            }
            base.Cleanup();
        }
    }
}
