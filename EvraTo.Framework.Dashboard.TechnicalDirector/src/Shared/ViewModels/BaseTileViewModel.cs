/*
 * Base view models for dashboard tiles. The untyped base subscribes to
 * RefreshDashboardContentEvent in its constructor and keeps each published payload, and the
 * generic layer casts the payload to T and passes it to a typed Refresh first. TileViewModel loads
 * a vessel list in the background and checks whether a payload for its view key changes the
 * vessel, tab, filter or extra property, or is over four minutes stale. It then calls its
 * parameterless Refresh. Cleanup must run to drop the subscription and the vessel list handler.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalDirector.Model;
using EvraTo.Framework.Dashboard.TechnicalDirector.Shared.Events;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.Shared.ViewModels
{
    public abstract class BaseTileViewModel : BaseViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private object _parameter;

        public object Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                Set(() => Parameter, ref _parameter, value);
            }
        }

        public BaseTileViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // The delegate binds to the virtual Refresh(object), so each later payload reaches the
            // most derived override, and BaseTileViewModel<T> seals that override.
            eventAggregator.GetEvent<RefreshDashboardContentEvent>().Subscribe(new Action<DashboardContentParameters>(Refresh));
            // Initialise is virtual and runs here, before any derived constructor body, so
            // overrides must not rely on fields those bodies set.
            Initialise();
        }

        public virtual void Initialise()
        {
        }

        public virtual void Refresh(object parameter)
        {
            // Writes the field directly, so storing a payload raises no change notification for
            // Parameter.
            _parameter = parameter;
        }

        public override void Cleanup()
        {
            _eventAggregator.GetEvent<RefreshDashboardContentEvent>().Unsubscribe(new Action<DashboardContentParameters>(Refresh));
            _parameter = null;
            base.Cleanup();
        }
    }

    public abstract class BaseTileViewModel<T> : BaseTileViewModel where T : class
    {
        public new T Parameter
        {
            get
            {
                return (T)base.Parameter;
            }
            set
            {
                base.Parameter = value;
                RaisePropertyChanged(() => Parameter);
            }
        }

        public BaseTileViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
        }

        /// <summary>
        /// Runs the typed overload first and stores the payload second, so inside Refresh(T) the
        /// Parameter property still returns the previous payload. TileViewModel's override is async
        /// void, so that call can return at its first await, and the payload is then stored before
        /// that refresh has finished.
        /// </summary>
        public sealed override void Refresh(object parameter)
        {
            Refresh((T)parameter);
            base.Refresh(parameter);
        }

        public virtual void Refresh(T parameter)
        {
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }

    public abstract class TileViewModel : BaseTileViewModel<DashboardContentParameters>
    {
        /// <summary>
        /// Set while a payload changes the vessel selection, so the VesselList notification that
        /// follows does not start a second refresh. The parameterless Refresh clears it, so
        /// overrides must call base.Refresh(); if they don't, user selections stop refreshing until
        /// the next payload.
        /// </summary>
        private bool _refresh = false;
        private string _viewKey;
        private bool _allowAllVessels;
        private Task _vesselListLoad;

        public DateTime Refreshed;
        public VesselListViewModel VesselList { get; private set; }
        public int? TabIndex { get; set; }
        public int? FilterIndex { get; set; }
        public string AdditionalProperty { get; set; }

        public TileViewModel(Microsoft.Practices.Prism.PubSubEvents.IEventAggregator eventAggregator, string viewKey, bool allowAllVessels = true) : base(eventAggregator)
        {
            _viewKey = viewKey;
            _allowAllVessels = allowAllVessels;
            Refreshed = DateTime.Now;
            // Started without awaiting. InitialiseVesselList assigns VesselList before its first
            // await, so the property is set when this constructor returns, though the options may
            // still be loading.
            _vesselListLoad = InitialiseVesselList();
        }

        private async Task InitialiseVesselList()
        {            
            VesselList = new VesselListViewModel();
            RaisePropertyChanged(() => VesselList);
            await VesselList.LoadVesselOptions(_allowAllVessels);
            VesselList.SelectedVesselOption = VesselList.VesselOptions.First();
            // The handler is attached only after the first option is selected, so that selection
            // does not trigger Refresh itself; the explicit call below does the first load.
            VesselList.PropertyChanged += VesselList_PropertyChanged;
            Refresh();
        }

        public async Task RefreshVessels()
        {
            if (VesselList != null)
            {
                VesselList.PropertyChanged -= VesselList_PropertyChanged;
                VesselList.Cleanup();
            }

            // Not awaited. A new VesselListViewModel replaces the old one, which is cleaned up
            // above.
            _vesselListLoad = InitialiseVesselList();
        }

        private void VesselList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!_refresh)
                Refresh();
        }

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
            _refresh = false;

            // A null or empty ViewKey addresses every tile, and any other key addresses only the
            // tile built with it. A null payload skips straight to the final base call.
            if (parameter != null && (string.IsNullOrEmpty(parameter.ViewKey) || parameter.ViewKey == _viewKey))
            {
                // Polls every 250 ms until the vessel list and its options exist, or the load has
                // finished without them.
                while ((VesselList == null || VesselList.VesselOptions == null) && !_vesselListLoad.IsCompleted)
                {
                    await Task.Delay(250);
                }
                // If the load finished without options, nothing from the payload is applied. This
                // base call, like the last one, resolves to the empty typed Refresh(T). The sealed
                // Refresh(object) stores the payload once this method yields or returns.
                if (VesselList == null || VesselList.VesselOptions == null)
                {
                    base.Refresh(parameter);
                    return;
                }

                var selection = VesselList.VesselOptions
                    .Where(x => x.VesselId == parameter.VesselId)
                    .FirstOrDefault();

                if (selection != null && VesselList.SelectedVesselOption != selection)
                {
                    _refresh = true;
                    VesselList.SelectedVesselOption = selection;
                }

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

                // Forces a refresh of a stale tile even when nothing changed. For example, if the
                // last one was five minutes ago, Refreshed is earlier than now minus four minutes,
                // so _refresh becomes true.
                if (Refreshed < DateTime.Now.AddMinutes(-4))
                {
                    _refresh = true;
                }

                if (_refresh)
                {
                    Refresh();
                    Refreshed = DateTime.Now;
                }
            }
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            VesselList.PropertyChanged -= VesselList_PropertyChanged;
            VesselList.Cleanup();
            VesselList = null;
            base.Cleanup();
        }
    }
}
