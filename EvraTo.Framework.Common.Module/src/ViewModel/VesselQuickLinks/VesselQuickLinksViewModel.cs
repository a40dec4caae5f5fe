/*
 * Fetches the user's menu, keeps only the entries flagged as quick links under one fixed parent
 * id, and wraps each in a clickable MenuDetailViewModel. Refresh starts the load without awaiting
 * it for the caller, because it is async void. The busy indicator is raised and lowered around the
 * service call. Cleanup releases each link view model before dropping the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model.SharedAPI;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselQuickLinks
{
    public class VesselQuickLinksViewModel : BaseViewModel
    {

        #region private fields

        private List<MenuDetailViewModel> _quickLinks;
        private bool _isOpen;
        private bool _isQuickLinksVisible;

        #endregion

        #region Public Properties

        public List<MenuDetailViewModel> QuickLinks
        {
            get => _quickLinks;
            set => Set(() => QuickLinks, ref _quickLinks, value);
        }

        public bool IsOpen
        {
            get => _isOpen;
            set => Set(() => IsOpen, ref _isOpen, value);
        }

        /// <summary>
        /// Property to Identify whether Quick Links are Visible
        /// </summary>
        public bool IsQuickLinksVisible
        {
            get => _isQuickLinksVisible;
            set => Set(() => IsQuickLinksVisible, ref _isQuickLinksVisible, value);
        }


        #endregion

        #region Methods

        /// <summary>
        /// Refresh the Vessel Quick Links
        /// </summary>
        public async void Refresh()
        {
            // Because this is async void, a fault other than cancellation is not returned to the
            // caller and is raised on the synchronization context.
            await GetQuickLinksAsync(GetCurrentCancellationToken());
        }

        
        /// <summary>
        /// Get Vessel Quick Links
        /// </summary>
        private async Task GetQuickLinksAsync(CancellationToken token)
        {
            List<MenuDetail> nodes = null;
            AddIsBusy();
            try
            {
                nodes = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // In finally so the busy count is restored even when the call fails or is
                // cancelled.
                RemoveIsBusy();
            }

            // A cancelled or empty service reply leaves QuickLinks and IsQuickLinksVisible as they
            // were.
            if (nodes == null)
                return;

            var navigationService = ServiceLocator.Current.GetInstance<INavigationService>();

            // Entries are filtered on both the quick-link flag and the parent id, so quick links
            // under other parents are dropped; each one carries its own serialized navigation
            // parameters.
            QuickLinks =
                nodes.Where(x => x.IsQuickLink && x.ParentSMNId == "VGRP00000012")
                    .Select(x => new MenuDetailViewModel(x, navigationService, x.WPFNavigationParametersJson)
                    {
                        IsItemClickable = true
                   
                    }).ToList();
            // Raises the notification again whether or not Set already did, so bindings refresh
            // even when an equal reference is assigned.
            RaisePropertyChanged(() => QuickLinks);


            // Visibility is only ever switched on here; an empty filtered list leaves the previous
            // value in place.
            if (QuickLinks.Any())
                IsQuickLinksVisible = QuickLinks.Count() > 0 ? true : false;

        }

        /// <summary>
        /// Clean up the memory
        /// </summary>
        public override void Cleanup()
        {
            if (_quickLinks != null)
            {
                foreach (var navigationListing in _quickLinks)
                {
                    navigationListing.Cleanup();
                }

                // The field is cleared and nulled directly, so no QuickLinks change notification
                // is raised during cleanup.
                _quickLinks.Clear();
                _quickLinks = null;

            }
            base.Cleanup();
        }
        #endregion
    }
}
