/*
 * Base for dashboard tiles fed by DashboardContentParameters: each refresh request is checked
 * against the tile's view key and the last applied filter values, and the parameterless Refresh
 * runs only when a value changed or the data is stale. Fields such as SelectedId, Idenetifier,
 * ParameterType, TabIndex, FilterIndex and AdditionalProperty keep the last applied values for
 * that comparison. The _refresh flag is shared by the constructor, the fleet list change handler
 * and both Refresh methods, and Cleanup detaches the fleet list handler before the base cleanup.
 */
using System;
using Microsoft.Practices.Prism.PubSubEvents;
using System.Threading.Tasks;
using System.ComponentModel;
using CommonServiceLocator;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQManager.Model;

namespace EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels
{
    public abstract class TileViewModel : BaseTileViewModel<DashboardContentParameters>
    {
        private string _viewKey;
        
        public int? TabIndex { get; set; }
        public int? FilterIndex { get; set; }
        public string AdditionalProperty { get; set; }
        public Sdcontracts.Enums.Common.QueryParameterType ParameterType { get; set; }
        public string SelectedId { get; set; }
        public int TypeId { get; set; }
        public string Idenetifier { get; set; }
        /// <summary>
        /// Time of the last parameterless refresh run from Refresh(parameter), or of construction;
        /// compared against the clock to force a refresh after one minute.
        /// </summary>
        public DateTime Refreshed;

        public FleetListViewModel FleetList { get; private set; }
        /// <summary>
        /// True until a refresh request has been handled, unless the constructor is told otherwise;
        /// while it is false, a fleet list property change triggers Refresh.
        /// </summary>
        bool _refresh = true;

        public TileViewModel(IEventAggregator eventAggregator, string viewKey, bool refreshOnLoad = true) : base(eventAggregator)
        {
            _viewKey = viewKey;
            _refresh = refreshOnLoad;
            Refreshed = DateTime.Now;

            InitialiseVesselList();
        }

        private async Task InitialiseVesselList()
        {
        }

        public async Task RefreshVessels()
        {
            InitialiseVesselList();
        }

        private void FleetList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_refresh)
                Refresh();
        }

        /// <summary>
        /// Override to reload the tile's data; the base version only clears _refresh, which the
        /// fleet list handler checks.
        /// </summary>
        public virtual void Refresh()
        {
            _refresh = false;
        }

        public override void Initialise()
        {
            base.Initialise();
        }

        public override async void Refresh(DashboardContentParameters parameter)
        {
            HookContext(NavigationContext);
            _refresh = false;

            // A null or empty ViewKey addresses every tile, otherwise only the tile with a
            // matching key applies the values; a null TabIndex, FilterIndex or AdditionalProperty
            // leaves the stored value as it was.
            if (parameter != null && (string.IsNullOrEmpty(parameter.ViewKey) || parameter.ViewKey == _viewKey))
            {
                if (this.SelectedId != parameter.FltId)
                {
                    this.SelectedId = parameter.FltId;
                    _refresh = true;
                }

                if (this.Idenetifier != parameter.SelectedIdenetifier)
                {
                    this.Idenetifier = parameter.SelectedIdenetifier;
                    _refresh = true;
                }

                if (this.ParameterType != parameter.ParameterType)
                {
                    this.ParameterType = parameter.ParameterType;
                    _refresh = true;
                }

                if (parameter.TabIndex != null && this.TabIndex != parameter.TabIndex)
                {
                    _refresh = true;
                    this.TabIndex = parameter.TabIndex;
                }

                if (parameter.FilterIndex != null && this.FilterIndex != parameter.FilterIndex)
                {
                    _refresh = true;
                    this.FilterIndex = parameter.FilterIndex;
                }

                if (parameter.AdditionalProperty != null && this.AdditionalProperty != parameter.AdditionalProperty)
                {
                    _refresh = true;
                    this.AdditionalProperty = parameter.AdditionalProperty;
                }

                //Automatically refresh if the datatab is more than 60 seconds overdue
                if (this.Refreshed < DateTime.Now.AddMinutes(-1))
                {
                    _refresh = true;
                }

                if (_refresh)
                {
                    Refresh();
                    Refreshed = DateTime.Now;
                }
            }

            // Resolves to the base Refresh(T) overload; the stored Parameter is then set by the
            // sealed Refresh(object) that dispatched here, whether or not the key matched.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            if (FleetList != null)
            {
                FleetList.PropertyChanged -= FleetList_PropertyChanged;
                FleetList.Cleanup();
                FleetList = null;
            }

            base.Cleanup();
        }

    }
}
