/*
 * Loads a feed list for a dashboard tile and opens a chosen entry's link in the default handler.
 * Refresh fetches on its first call and afterwards only on auto refresh, wrapping the fetch with a
 * fresh cancellation token and a busy marker. GetFeed keeps the previous list when the service
 * returns null or nothing, swallows failures and clears IsInitialLoad after a completed fetch.
 * Initialise sets IsInitialLoad back to true, and Cleanup empties and drops the list.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Dashboard.HSEQManager.Model;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Regs4Ships
{
    internal class FeedViewModel : Shared.ViewModels.TileViewModel
    {
        #region Data Members

        private bool _isInitialised;
        private string _selectedVesselId;
        #endregion

        #region Properties

        private List<Regs4ShipsFeed> _regs4ShipsFeed;
        /// <summary>
        /// Replaced as a whole by GetFeed rather than edited in place, so a binding sees one
        /// notification per successful load.
        /// </summary>
        public List<Regs4ShipsFeed> Regs4ShipsFeed
        {
            get { return _regs4ShipsFeed; }
            set { Set(ref _regs4ShipsFeed, value); }
        }

        private Regs4ShipsFeed _selectedFeed;
        public Regs4ShipsFeed SelectedFeed
        {
            get { return _selectedFeed; }
            set { Set(ref _selectedFeed, value); }
        }

        /// <summary>
        /// Starts true and is set true again by Initialise; GetFeed clears it once a fetch returns,
        /// so a thrown fetch leaves it true.
        /// </summary>
        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }

        private bool _isInitialLoad = true;

        #endregion

        #region Commands

        private RelayCommand<string> _navigateFeedURLCommand;
        public RelayCommand<string> NavigateFeedURLCommand
        {
            get
            {
                // Created on first access and reused afterwards, so bindings always get the same
                // command instance.
                return _navigateFeedURLCommand ?? (_navigateFeedURLCommand = new RelayCommand<string>(NavigateFeedURL));
            }
        }
        #endregion



        #region Constructors

        public FeedViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
             : base(eventAggregator, "FeedView", true)
        {
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Only absolute URLs with the http or https scheme pass. Any other scheme is not
        /// opened.
        /// </summary>
        private bool CheckURLValid(string source)
        {
            Uri uriResult;
            // Needs an absolute URI whose scheme is exactly http or https; a string without a
            // scheme or one with another scheme returns false.
            return Uri.TryCreate(source, UriKind.Absolute, out uriResult)
            && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
        }
        private void NavigateFeedURL(string url)
        {
            // Process.Start with a URL hands it to the system's default handler; invalid input is
            // ignored silently.
            if (CheckURLValid(url))
                System.Diagnostics.Process.Start(url);
        }
        private async Task GetFeed(CancellationToken token)
        {
            try
            {
                var result = await VMService.DataService.VesselServiceCoreAPI.GetAllregs4ShipsFeed(token);
                // A null or empty result leaves the earlier list on screen instead of blanking it.
                if (result != null && result.Any())
                {
                    Regs4ShipsFeed = result;
                }

                if (_isInitialLoad == true)
                {
                    // Set through the property so a change notification is raised.
                    IsInitialLoad = false;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Public Methods

        public override void Initialise()
        {
            IsInitialLoad = true;
            base.Initialise();
        }
        public override async void Refresh(DashboardContentParameters parameter)
        { 

            // The first call always loads; later calls load only when the parameter says auto
            // refresh, and a null parameter after the first load does nothing.
            if (!_isInitialised || (parameter != null && parameter.IsAutoRefresh))
            {
                // Set before awaiting, so a second non-auto call made while the first fetch runs
                // does not start another load.
                _isInitialised = true;
                // The previous token is released before a new one is created and passed to the
                // fetch.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                     await GetFeed(cancelToken);
                }
                catch (Exception)
                {
                    
                }
                finally
                {
                    // In finally so the busy marker added above is removed even if the fetch
                    // throws.
                    RemoveIsBusy();
                }
                
                // Called only after the fetch finishes; calls that skip loading also skip the base
                // refresh.
                base.Refresh();
            }
        }
        #endregion

        #region IDisposable

        public override void Cleanup()
        {
            // Clears the list before dropping it, so nothing holding the same list keeps its
            // entries.
            if (Regs4ShipsFeed != null)
            {
                Regs4ShipsFeed.Clear();
                Regs4ShipsFeed = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
