/*
 * Base classes for dashboard tiles driven by RefreshDashboardContentEvent. BaseTileViewModel
 * clears earlier subscriptions under its concrete type name, subscribes Refresh, then calls
 * Initialise; Refresh stores the payload and Cleanup unsubscribes. BaseTileViewModel<T> casts the
 * payload and routes it to Refresh(T). TileViewModel compares a DashboardContentParameters payload
 * with its own filter state and calls its parameterless Refresh only on a change or when the last
 * refresh is over a minute old.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Enums.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.DataServices.Shared.Contracts.Common;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels
{
    public abstract class BaseTileViewModel : BaseViewModel
    {
        private readonly IEventAggregator _eventAggregator;

        #region Properties
        private object _parameter;
        public object Parameter { get => _parameter; set => Set(() => Parameter, ref _parameter, value); }
        #endregion

        #region Constructors
        public BaseTileViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            // The concrete subclass name is the key under which this tile's subscriptions are
            // recorded, so a new instance of the same tile type first removes the earlier
            // instance's recorded subscriptions.
            string vmName = this.GetType().Name;
            _eventAggregator.GetEvent<RefreshDashboardContentEvent>().ClearAllSubscriptions(vmName);
            var refreshDashboardContentSubsToken = eventAggregator.GetEvent<RefreshDashboardContentEvent>().Subscribe(Refresh);
            AddEventAggregatorDetails("RefreshDashboardContentEvent", vmName, refreshDashboardContentSubsToken);

            // Initialise is virtual and runs inside the base constructor, before a derived
            // constructor body, so fields set there, such as TileViewModel's view key, are not yet
            // assigned.
            Initialise();
        }
        #endregion

        #region Methods
        public virtual void Initialise() { }
        /// <summary>
        /// Stores the payload without notification; the generic subclass calls this after
        /// Refresh(T), so during Refresh(T) Parameter still returns the previous payload.
        /// </summary>
        public virtual void Refresh(object parameter) { _parameter = parameter; }
        #endregion

        #region OverridenMethods
        public override void Cleanup()
        {
            _eventAggregator.GetEvent<RefreshDashboardContentEvent>().Unsubscribe(Refresh);
            _parameter = null;
            base.Cleanup();
        }
        #endregion
    }

    public abstract class BaseTileViewModel<T> : BaseTileViewModel where T : class
    {
        #region Properties
        public new T Parameter
        {
            get => (T)base.Parameter;
            set
            {
                base.Parameter = value;
                RaisePropertyChanged(() => Parameter);
            }
        }
        #endregion

        #region Constructors
        public BaseTileViewModel(IEventAggregator eventAggregator) : base(eventAggregator) { }
        #endregion

        #region Methods
        /// <summary>
        /// Sealed so every subclass receives payloads through Refresh(T); null passes through as
        /// null, and a payload of another type throws at the cast before anything is stored.
        /// </summary>
        public sealed override void Refresh(object parameter)
        {
            Refresh((T)parameter);

            base.Refresh(parameter);
        }
        public virtual void Refresh(T parameter) { }
        #endregion

        #region OverridenMethods
        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion
    }

    public abstract class TileViewModel : BaseTileViewModel<DashboardContentParameters>
    {
        #region Fields
        public VesselListViewModel VesselList { get; private set; }
        private string _viewKey;
        private bool _allowAllVessels;

        /// <summary>
        /// Time of the last parameterless refresh started here; it starts at DateTime.MinValue, so
        /// the first matching payload always refreshes.
        /// </summary>
        public DateTime Refreshed;
        #endregion

        #region Properties
        public string SelectedId { get; set; }
        public QueryParameterType ParameterType { get; set; }
        public int? TabIndex { get; set; }
        public int? FilterIndex { get; set; }
        public string AdditionalProperty { get; set; }
        public int TypeId { get; set; }
        #endregion

        #region Constructors
        public TileViewModel(IEventAggregator eventAggregator, string viewKey, bool allowAllVessels = true) : base(eventAggregator)
        {
            _viewKey = viewKey;
            _allowAllVessels = allowAllVessels;
        }
        #endregion

        #region Methods
        private async Task InitialiseVesselList()
        {
        }
        public async Task RefreshVessels()
        {
        }
        private void VesselList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_refresh)
            {
                Refreshed = DateTime.Now;
                Refresh();
            }
        }
        /// <summary>
        /// Starts true, so VesselList_PropertyChanged ignores changes until the first refresh. A
        /// payload resets it to false and sets it true on any difference, and the parameterless
        /// Refresh clears it again.
        /// </summary>
        private bool _refresh = true;
        /// <summary>
        /// Overrides must call this base to clear the flag; otherwise VesselList_PropertyChanged
        /// stays disabled after a payload-driven refresh.
        /// </summary>
        public virtual void Refresh()
        {
            _refresh = false;
        }
        public virtual void SetDefaultZoomLevel() { }
        public virtual void SetDefaultVesselPosition(DashboardContentParameters parameter) { }
        #endregion

        #region OverridenMethods
        public override void Initialise()
        {
            base.Initialise();
        }
        public override async void Refresh(DashboardContentParameters parameter)
        {
            _refresh = false;

            SetDefaultVesselPosition(parameter);

            // A payload applies when its ViewKey is null, empty or equal to this tile's key;
            // ViewKey "A" on a tile built with "B" skips the comparison but still reaches
            // SetDefaultZoomLevel and base.Refresh.
            if (parameter != null && (string.IsNullOrEmpty(parameter.ViewKey) || parameter.ViewKey == _viewKey))
            {
                if (parameter.NavigationContext != null)
                    HookContext(parameter.NavigationContext);

                if (SelectedId != parameter.SelectedFilterId)
                {
                    SelectedId = parameter.SelectedFilterId;
                    _refresh = true;
                }
                if (ParameterType != parameter.ParameterType)
                {
                    ParameterType = parameter.ParameterType;
                    _refresh = true;
                }

                // A null TabIndex, FilterIndex or AdditionalProperty in the payload means keep the
                // current value, not clear it.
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

                // Staleness forces a refresh: with Refreshed at 10:00:00, a matching payload at
                // 10:01:30 refreshes even with no changed value, while one at 10:00:40 would not.
                if (Refreshed < DateTime.Now.AddMinutes(-1))
                {
                    _refresh = true;
                }
                if (_refresh)
                {
                    Refreshed = DateTime.Now;
                    Refresh();
                }
            }

            SetDefaultZoomLevel();

            // This resolves to the empty Refresh(T) of the generic base, not the object overload;
            // the payload is stored afterwards by the sealed Refresh(object) that called this
            // method.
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
        #endregion
    }
}
