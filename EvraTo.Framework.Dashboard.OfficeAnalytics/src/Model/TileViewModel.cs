/*
 * Abstract tile base typed on DashboardContentParameters. The constructor records the view key,
 * the vessel-scope flag and the creation time, then runs the parameterless Refresh. The typed
 * Refresh passes through to the base hook, and the sealed object overload stores the parameter
 * after that returns.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel.Filters;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.Model
{
    public abstract class TileViewModel : BaseTileViewModel<DashboardContentParameters>
    {
        #region Class Member Declarations
        private bool _refresh;
        private string _viewKey;
        private bool _allowAllVessels;
        /// <summary>
        /// Set to local time in the constructor; nothing in this class updates it later.
        /// </summary>
        public DateTime Refreshed;

        #endregion

        #region Public Properties
        public int? TabIndex { get; set; }
        public int? FilterIndex { get; set; }
        public string AdditionalProperty { get; set; }

        #endregion

        #region Constructors
        public TileViewModel(IEventAggregator eventAggregator, string viewKey, bool allowAllVessels = true) : base(eventAggregator)
        {
            _viewKey = viewKey;
            _allowAllVessels = allowAllVessels;
            Refreshed = DateTime.Now;
            InitialiseVesselList();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Contains no await, so it runs synchronously inside the constructor and its returned task
        /// is discarded.
        /// </summary>
        private async Task InitialiseVesselList()
        {
            Refresh();
        }

        private void VesselList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!_refresh) Refresh();
        }

        public virtual void Refresh()
        {
            _refresh = false;
        }

        public override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// Has no await, so it runs to completion before returning.
        /// </summary>
        public async override void Refresh(DashboardContentParameters parameter)
        {
            base.Refresh(parameter);
        }
        
        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion
    }
}
