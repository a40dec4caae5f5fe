/*
 * Adds vessel selection and refresh throttling to dashboard tiles. The constructor starts loading
 * the user's vessel list without awaiting it. When the load finishes, the first option is selected
 * and the tile refreshes, unless a dashboard event has already cleared the pending flag. A
 * dashboard event for this tile's view key waits for that load, then applies the requested vessel,
 * tab, filter and extra property. It calls the parameterless Refresh only if something changed or
 * the last refresh began more than four minutes ago. Derived tiles override Refresh() to load
 * their data, and calling the base clears the flag so that later vessel changes refresh the tile.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using Microsoft.Practices.Prism.PubSubEvents;
using System.ComponentModel;
using System.Linq;

namespace EvraTo.Framework.Dashboard.TechnicalManager.Shared.ViewModels
{
    public abstract class TileViewModel : BaseTileViewModel<DashboardContentParameters>
    {
        private string _viewKey;
        private bool _allowAllVessels;
        /// <summary>
        /// The most recent vessel-list load. The event handler polls it, and RefreshVessels
        /// replaces it.
        /// </summary>
        private Task _vesselListLoad;
        public VesselListViewModel VesselList { get; private set; }

        public int? TabIndex { get; set; }
        public int? FilterIndex { get; set; }
        public string AdditionalProperty { get; set; }
        /// <summary>
        /// Set whenever this class starts a refresh, and checked against a four-minute window in
        /// the event handler.
        /// </summary>
        public DateTime Refreshed;
        /// <summary>
        /// Starts true so each vessel-list load triggers a refresh. Refresh() or a dashboard event
        /// for this tile clears it, after which vessel changes refresh the tile.
        /// </summary>
        private bool _refresh = true;

        public TileViewModel(IEventAggregator eventAggregator, string viewKey, bool allowAllVessels = true)
            : base(eventAggregator)
        {
            _viewKey = viewKey;
            _allowAllVessels = allowAllVessels;
            // Started but not awaited. VesselList is assigned before the constructor returns, but
            // its options may arrive later.
            _vesselListLoad = InitialiseVesselList();
        }

        private async Task InitialiseVesselList()
        {
            VesselList = new VesselListViewModel();
            await VesselList.LoadVesselOptions(_allowAllVessels);
            // With the all-vessels entry added, the list is never empty here. A null list, or an
            // empty list without that entry, makes this throw, which faults _vesselListLoad
            // instead of the constructor.
            VesselList.SelectedVesselOption = VesselList.VesselOptions.First();
            // Subscribing after the initial selection stops that selection from causing a second
            // refresh through the handler.
            VesselList.PropertyChanged += VesselList_PropertyChanged;

            if (_refresh)
            {
                Refreshed = DateTime.Now;
                Refresh();
            }
        }

        public async Task RefreshVessels()
        {
            // The old list is detached and cleaned up before it is replaced, so it can no longer
            // refresh the tile.
            if (VesselList != null) { VesselList.PropertyChanged -= VesselList_PropertyChanged; VesselList.Cleanup(); }
            // Setting this makes the new load refresh the tile once it completes.
            _refresh = true;
            _vesselListLoad = InitialiseVesselList();
        }

        private void VesselList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The event handler sets _refresh before it changes the selection. That change is
            // therefore absorbed here and refreshed once at the end, not twice.
            if (!_refresh)
            {
                Refreshed = DateTime.Now;
                Refresh();
            }
        }

        public virtual void Refresh()
        {
            _refresh = false;
        }

        public override void Initialise() { base.Initialise(); }

        public override async void Refresh(DashboardContentParameters parameter)
        {
            // A null parameter is only stored. A null or empty ViewKey addresses every tile.
            if (parameter != null && (String.IsNullOrEmpty(parameter.ViewKey) || parameter.ViewKey == _viewKey))
            {
                // Cleared first, so a vessel load that finishes during the wait below does not
                // refresh on its own.
                _refresh = false;

                // Polls every 250 ms until the unawaited vessel load has produced options or has finished.
                while ((VesselList == null || VesselList.VesselOptions == null) && !_vesselListLoad.IsCompleted) { await Task.Delay(250); }
                // If the load faulted or produced no options, the parameter is stored and nothing
                // is applied.
                if (VesselList == null || VesselList.VesselOptions == null) { base.Refresh(parameter); return; }

                // A VesselId that matches no option leaves the current selection unchanged.
                var selection = VesselList.VesselOptions.Where(x => x.VesselId == parameter.VesselId).FirstOrDefault();
                if (selection != null && VesselList.SelectedVesselOption != selection)
                {
                    _refresh = true;
                    VesselList.SelectedVesselOption = selection;
                }

                // A null value leaves the current one in place. Only a non-null value that differs
                // counts as a change, here and for the two checks below.
                if (parameter.TabIndex != null && TabIndex != parameter.TabIndex)
                {
                    _refresh = true;
                    TabIndex = parameter.TabIndex;
                }

                if (parameter.FilterIndex != null && FilterIndex != parameter.FilterIndex)
                {
                    _refresh = true;
                    FilterIndex = parameter.FilterIndex;
                }

                if (parameter.AdditionalProperty != null && AdditionalProperty != parameter.AdditionalProperty)
                {
                    _refresh = true;
                    AdditionalProperty = parameter.AdditionalProperty;
                }

                // For example, if the last refresh began at 10:00, an event at 10:05 refreshes
                // even when nothing changed, but one at 10:03 does not.
                if (Refreshed < DateTime.Now.AddMinutes(-4))
                {
                    _refresh = true;
                }

                if (_refresh)
                {
                    Refreshed = DateTime.Now;
                    Refresh();
                }
            }
            // Stored for every parameter, including those meant for other view keys.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            if (VesselList != null)
            {
                VesselList.PropertyChanged -= VesselList_PropertyChanged;
                VesselList.Cleanup();
                VesselList = null;
            }
            base.Cleanup();
        }
    }
}
