/*
 * Lists the services of the port whose id is the tab's Parameter, with child services grouped
 * under a parent entry. Refresh starts GetPortServices, which cancels any earlier fetch, loads the
 * services and passes them to AddServices to rebuild PortServices. When the tab is selected, the
 * OnTabSelected callback runs before the base selection handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public class PortServicesTabViewModel : TabItemViewModel<string>
    {
        /// <summary>
        /// The tab's owner sets this; it receives this tab when the tab becomes selected, and
        /// Cleanup clears it so the tab drops its reference to the subscriber.
        /// </summary>
        public Action<TabItemViewModel> OnTabSelected = null;

        #region properties

        private SpecialisedObservableCollection<PortServiceDetailsViewModel> _portServices = null;
        public SpecialisedObservableCollection<PortServiceDetailsViewModel> PortServices
        {
            get { return _portServices; }
            set { Set(() => PortServices, ref _portServices, value); }
        }

        private bool _hasServices = false;
        public bool HasServices
        {
            get { return _hasServices; }
            set { Set(() => HasServices, ref _hasServices, value); }
        }
        #endregion

        #region constructors

        public PortServicesTabViewModel(INavigationContext context)
            : base(context, "SERVICES", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region support methods

        /// <summary>
        /// GetPortServices reads the Parameter property rather than this argument. The task is
        /// discarded, so Refresh returns before the services arrive.
        /// </summary>
        public override void Refresh(string parameter)
        {
            var task = GetPortServices();
        }

        /// <summary>
        /// The callback and the base handling run only while IsSelected is true, and the callback
        /// runs first.
        /// </summary>
        protected override void OnSelected()
        {
            if (IsSelected)
            {
                RaiseOnTabSelected();
            }

            if (IsSelected)
            {
                base.OnSelected();
            }
        }

        private void RaiseOnTabSelected()
        {
            if (OnTabSelected != null)
            {
                OnTabSelected(this);
            }
        }

        private async Task GetPortServices()
        {
            AddIsBusy();

            // abort any current fetch, get and set a new token
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            List<PortServiceDetails> result = null;

            try
            {
                // With a blank parameter, or on cancellation, result stays null and AddServices
                // shows an empty list.
                if (!string.IsNullOrWhiteSpace(Parameter))
                {
                    result = await VMService.DataService.MaintainerService.GetPortServicesByPortId(Parameter, token);
                }
            }
            catch (OperationCanceledException)
            {
                // fine
            }
            finally
            {
                RemoveIsBusy();
            }

            AddServices(result);
        }

        /// <summary>
        /// PortServices is replaced with a new collection on every call, so null or empty input
        /// shows an empty list. Services without a ParentPstId are added first as top-level items.
        /// The rest are grouped by ParentPstId, and each group gets a built parent entry holding
        /// its children. Example: A (no parent), B and C under P1, and D under P2 give A, then P1
        /// with B and C, then P2 with D.
        /// </summary>
        private void AddServices(List<PortServiceDetails> services)
        {
            PortServices = new SpecialisedObservableCollection<PortServiceDetailsViewModel>(NavigationContext);

            if (services != null && services.Any())
            {
                HasServices = true;

                if (services.Any(service => string.IsNullOrWhiteSpace(service.ParentPstId)))
                {
                    PortServices.AddRange(from service in services.Where(service => string.IsNullOrWhiteSpace(service.ParentPstId))
                                          select new PortServiceDetailsViewModel(service, NavigationContext));
                }
                if (services.Any(service => !string.IsNullOrWhiteSpace(service.ParentPstId)))
                {
                    List<PortServiceDetails> filteredServices = services.Where(service => !string.IsNullOrWhiteSpace(service.ParentPstId)).ToList();
                    // Takes one record per ParentPstId, the first in input order. Its PortId and
                    // ParentServiceName fill the built parent entry, and groups appear in order of
                    // first appearance.
                    List<PortServiceDetails> parentServices = (from grp in filteredServices.GroupBy(service => service.ParentPstId) select grp.FirstOrDefault()).ToList();

                    foreach (PortServiceDetails parent in parentServices)
                    {
                        PortServiceDetailsViewModel parentVM = new PortServiceDetailsViewModel(new PortServiceDetails()
                            {
                                PortId = parent.PortId,
                                PstId = parent.ParentPstId,
                                ServiceName = parent.ParentServiceName
                            }, NavigationContext);
                        parentVM.AddChildServices((from childService in filteredServices
                                                   where childService.ParentPstId == parent.ParentPstId
                                                   select childService).ToList());
                        PortServices.Add(parentVM);
                    }
                }
            }
        }

        #endregion

        public override void Cleanup()
        {
            if (_portServices != null)
            {
                _portServices.Cleanup();
                _portServices = null;
            }

            OnTabSelected = null;
            base.Cleanup();
        }
    }
}
