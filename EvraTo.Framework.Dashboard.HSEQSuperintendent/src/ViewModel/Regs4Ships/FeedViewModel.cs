/*
 * Backs a dashboard tile that loads the full list of regulation feed items from the vessel data
 * service and exposes it, with a selected item, for binding. Refresh fetches only on its first
 * call or on an auto refresh: it swaps in a fresh cancellation token, marks the tile busy, awaits
 * GetFeed and clears the busy mark even on failure. GetFeed keeps the old list when the service
 * returns nothing and turns IsInitialLoad off after its first completed fetch. Links open only
 * when they are absolute http or https URLs, and Cleanup empties and drops the list.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Constants;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Regs4Ships
{
    internal class FeedViewModel : TileViewModel
    {
        #region Private Property
        /// <summary>
        /// Set on the first Refresh and never reset here, Initialise included, so later refreshes
        /// that are not auto refreshes do nothing.
        /// </summary>
        private bool _isInitialised = false;

        private string _selectedVesselId;
        private List<Regs4ShipsFeed> _regs4ShipsFeed;
        private Regs4ShipsFeed _selectedFeed;
        #endregion

        #region Public Properties
        public List<Regs4ShipsFeed> Regs4ShipsFeed
        {
            get { return _regs4ShipsFeed; }
            set { Set(() => Regs4ShipsFeed, ref _regs4ShipsFeed, value); }
        }
        public Regs4ShipsFeed SelectedFeed
        {
            get { return _selectedFeed; }
            set { Set(() => SelectedFeed, ref _selectedFeed, value); }
        }

        private bool _isInitialLoad = true;
        public bool IsInitialLoad
        {
            get => _isInitialLoad;

            set => Set(() => IsInitialLoad, ref _isInitialLoad, value);
        }

        #endregion

        #region Constructors
        public FeedViewModel(IRegionManager regionManager, IEventAggregator eventAggregator) : base(eventAggregator, "FeedView", true)
        {
        }
        #endregion

        #region Commands

        private GalaSoft.MvvmLight.Command.RelayCommand<string> _navigateFeedURLCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand<string> NavigateFeedURLCommand
        {
            get
            {
                // Built on first access and then reused, so every binding gets the same command
                // instance.
                return _navigateFeedURLCommand
                   ?? (_navigateFeedURLCommand = new GalaSoft.MvvmLight.Command.RelayCommand<string>(
                       NavigateFeedURL));
            }
        }

        /// <summary>
        /// Accepts only absolute URIs with the http or https scheme; other schemes and relative links are rejected,
        /// and null or empty input returns false.
        /// </summary>
        private bool CheckURLValid(string source)
        {
            Uri uriResult;
            bool result = Uri.TryCreate(source, UriKind.Absolute, out uriResult)
                && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
            return result;
        }

        private void NavigateFeedURL(string url)
        {
            // Input that fails the check, such as a host name without a scheme or a relative path,
            // is ignored without any message.
            if (CheckURLValid(url))
                Process.Start(url);
        }
        #endregion

        #region Methods

        private async Task GetFeed(CancellationToken token)
        {
            try
            {
                List<Regs4ShipsFeed> result = await VMService.DataService.VesselServiceCoreAPI.GetAllregs4ShipsFeed(token);

                // A null or empty result leaves the previous list in place instead of clearing the
                // tile.
                if (result != null && result.Any())
                {
                    Regs4ShipsFeed = result;
                }

                // Set through the property so a change notification is raised for IsInitialLoad
                // here.
                if (_isInitialLoad)
                    IsInitialLoad = false;
               
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Initializes all the member variables.
        /// </summary>
        public override void Initialise()
        {
            IsInitialLoad = true;
            base.Initialise();
        }

        public override async void Refresh(DashboardContentParameters parameter)
        {
            
            // _isInitialised is set before the await, so a second refresh that is not an auto
            // refresh is also skipped while the first fetch is still running.
            if (!_isInitialised || (parameter != null && parameter.IsAutoRefresh))
            {
                _isInitialised = true;

                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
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
                    // Runs even if the fetch throws, so each AddIsBusy is matched by exactly one
                    // RemoveIsBusy.
                    RemoveIsBusy();
                }
                base.Refresh();
            }
        }

        /// <summary>
        /// Does the cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (Regs4ShipsFeed != null)
            {
                // Clear empties the list object itself, so any other holder of the same reference
                // also sees it empty.
                Regs4ShipsFeed.Clear();
                Regs4ShipsFeed = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
