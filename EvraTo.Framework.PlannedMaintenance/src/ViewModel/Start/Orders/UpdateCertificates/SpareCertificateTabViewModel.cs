/*
 * Shows the tab that lists a vessel's spare-part order lines still waiting for certificates. The
 * tab is selected by default. On its first Refresh it creates a scroll collection in spare-part
 * mode, and every later Refresh reloads the same collection. Row edits reach the public
 * SelectionChanged action through two routes: the collection's ExternalChanges callback and a
 * PropertyChanged handler attached to each row after the first load. Cleanup undoes these links in
 * reverse order.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders.UpdateCertificates
{
    public class SpareCertificateTabViewModel : TabItemViewModel
    {
        private string _vesselId;
        public Action SelectionChanged;

        private PendingCertificateScrollCollection _partList;
        public PendingCertificateScrollCollection PartList
        {
            get => _partList;
            set => Set(() => PartList, ref _partList, value);
        }

        /// <summary>
        /// The tab starts selected, with the title SPARES, so it is the default of the two
        /// certificate tabs.
        /// </summary>
        public SpareCertificateTabViewModel(INavigationContext context,string vesselId) :
            base(context,"SPARES", isSelected: true)
        {
            _vesselId = vesselId;
        }

        public SpareCertificateTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Spares", true, isSelected: true)
        {
            if (IsInDesignMode)
            {
                if (PartList == null)
                {
                    PartList = new PendingCertificateScrollCollection();
                }
            }
        }

        public override void Refresh(object parameter)
        {
            if (PartList == null)
            {
                // Passing false selects the spare-part order-line query rather than the service
                // one.
                PartList = new PendingCertificateScrollCollection(NavigationContext, _vesselId,false)
                {
                    ExternalChanges = RaiseSelectionChanged
                };

                // The handler clears itself after it runs once, so only the rows present after the
                // first completed load get the PropertyChanged subscription.
                PartList.OnRefreshComplete += () =>
                {
                    if (PartList.Any())
                    {
                        PartList.ToList().ForEach(x => x.PropertyChanged += OnPartsPropertiesChanges);
                    }

                    PartList.OnRefreshComplete = null;
                };
            }

            PartList.Refresh();
        }

        protected override void OnSelected()
        {
            base.OnSelected();
        }

        public async Task UploadAttachments()
        {
            // Nothing happens if the list has not been built yet or holds no rows.
            if (_partList != null && _partList.Any())
            {
                // Only rows whose CertificateReceived is true are uploaded, and each upload is
                // awaited before the next one starts.
                foreach (var part in _partList.Where(x => x.CertificateReceived == true))
                {
                    await part.UploadAttachments();
                }
            }
        }

        private void OnPartsPropertiesChanges(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            // Guarded because no owner may have assigned SelectionChanged.
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        public override void Cleanup()
        {
            if (PartList != null)
            {
                // The refresh handler is cleared in case the first load never completed, and then
                // row handlers are detached before the list is cleaned up and dropped.
                PartList.OnRefreshComplete = null;
                PartList.ToList().ForEach(x => x.PropertyChanged -= OnPartsPropertiesChanges);
                PartList.Cleanup();
                PartList = null;
            }
            base.Cleanup();
        }
    }
}
