/*
 * Base class for dashboard tiles whose parameter is DashboardContentParameters. The constructor
 * records the view key and the all-vessels flag, stamps Refreshed, and then triggers the
 * parameterless Refresh. Initialise has already run by then, from the base constructor and before
 * those fields are set.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.VesselStatus;
using EvraTo.Framework.Dashboard.TechnicalManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModels
{
    public abstract class TileViewModel : BaseTileViewModel<DashboardContentParameters>
    {
        private bool _refresh;
        private string _viewKey;
        private bool _allowAllVessels;

        public VesselListViewModel VesselList { get; private set; }
        public DateTime Refreshed;
        public int? TabIndex { get; set; }
        public int? FilterIndex { get; set; }
        public string AdditionalProperty { get; set; }

        public TileViewModel(IEventAggregator eventAggregator, string viewKey, bool allowAllVessels = true) : base(eventAggregator)
        {
            _viewKey = viewKey;
            _allowAllVessels = allowAllVessels;
            Refreshed = DateTime.Now;
            InitialiseVesselList();
        }

        /// <summary>
        /// The method contains no await, so it runs synchronously, and its task completes before
        /// the constructor continues.
        /// </summary>
        private async Task InitialiseVesselList()
        {
            Refresh();
        }
        /// <summary>
        /// The call is not awaited; because InitialiseVesselList completes synchronously, the
        /// refresh has finished by the time this method returns.
        /// </summary>
        public async Task RefreshVessels()
        {
            InitialiseVesselList();
        }
        /// <summary>
        /// The _refresh flag gates the call, so a change raised while _refresh is true does not
        /// trigger another refresh.
        /// </summary>
        private void VesselList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_refresh) Refresh();
        }

        /// <summary>
        /// Derived tiles override this hook to reload their data; the base version only clears
        /// _refresh. It runs from the constructor, before a derived constructor's body.
        /// </summary>
        public virtual void Refresh()
        {
            _refresh = false;
        }

        public override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// The call binds to the generic base's Refresh(T), which is empty. The sealed
        /// Refresh(object) stores the parameter only after this method returns.
        /// </summary>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
