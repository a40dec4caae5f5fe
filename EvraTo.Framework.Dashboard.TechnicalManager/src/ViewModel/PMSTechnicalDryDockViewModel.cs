/*
 * Loads dry-dock rows for a dashboard tile and opens a vessel listing when a row is clicked.
 * Refresh clears the bound collection, fetches rows for the office and user held in the navigation
 * parameter, appends them and builds the header from the number of distinct vessels among them.
 * The navigate command stores the clicked row as the selection and passes its CoyId to the vessel
 * navigation. Cleanup tears down the collection, the selection and the parameter before the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public class PMSTechnicalDryDockViewModel : BaseTileViewModel
    {
        #region Private Members

        /// <summary>
        /// Created on the first read of NavigateDryDockCommand and cached until Cleanup nulls it.
        /// </summary>
        private RelayCommand<object> _navigateDryDockCommand;
        private PMSTechnicalDryDockDetails _selectDryDock;
        private string _header;
        private SpecialisedObservableCollection<PMSTechnicalDryDockDetails> _PMSTechnicalDryDockDetails;
        /// <summary>
        /// Only OfficeId and UserId are read from it; no display type or vessel count is used by
        /// this tile.
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationParameters;

        #endregion

        #region Public Properties

        public RelayCommand<object> NavigateDryDockCommand
        {
            get
            {
                return _navigateDryDockCommand ?? (_navigateDryDockCommand = new RelayCommand<object>(NavigateDryDock));
            }
        }

        public PMSTechnicalDryDockDetails SelectedDryDock
        {
            get => _selectDryDock;

            set => Set(() => SelectedDryDock, ref _selectDryDock, value);
        }

        public string Header
        {
            get => _header;

            set => Set(() => Header, ref _header, value);
        }

        public SpecialisedObservableCollection<PMSTechnicalDryDockDetails> PMSTechnicalDryDockDetails
        {
            get => _PMSTechnicalDryDockDetails;

            set => Set(() => PMSTechnicalDryDockDetails, ref _PMSTechnicalDryDockDetails, value);
        }

        #region Constructors

        /// <summary>
        /// Assigns through the property setter, so a change notification is raised during
        /// construction; the collection is created once and refilled in place by Refresh.
        /// </summary>
        public PMSTechnicalDryDockViewModel() : base()
        {
            // ----------------------------------------------------------
            //Initialize Search Results Collection:
            // ----------------------------------------------------------
            PMSTechnicalDryDockDetails = new SpecialisedObservableCollection<PMSTechnicalDryDockDetails>();
        }

        /// <summary>
        /// Refresh reads the stored parameter without a null check, so this is the constructor to
        /// use for a tile that will be refreshed.
        /// </summary>
        public PMSTechnicalDryDockViewModel(TechnicalManagerNavigationParameter navigationParameters)
            : this()
        {
            _navigationParameters = navigationParameters;
        }

        #endregion

        #endregion

        #region Override Methods

        /// <summary>
        /// Async void: the busy marker is added first and removed in finally, and base.Refresh runs
        /// after a completed or cancelled load.
        /// </summary>
        public override async void Refresh(Object parameter)
        {
            AddIsBusy();
            try
            {
                // ----------------------------------------------------------
                //Cleanup Existing Results
                // ----------------------------------------------------------
                if (PMSTechnicalDryDockDetails != null && PMSTechnicalDryDockDetails.Any())
                {
                    //Clears our operation list prior to a new search being
                    //started.
                    PMSTechnicalDryDockDetails.CleanupItems();
                }

                //Resets the Group Collection ready for more data:
                this.PMSTechnicalDryDockDetails.IsResetGroup = true;

                TMDBPmsTechnicalDryDockRequest dryDockDetailsRequest = new TMDBPmsTechnicalDryDockRequest
                {
                    OfficeId = _navigationParameters.OfficeId,
                    UserId = _navigationParameters.UserId
                };

                // An OperationCanceledException from this call is swallowed below, leaving the
                // collection empty and the header as it was.
                List<PMSTechnicalDryDockDetails> pmsTechDryDockDetails = await VMService.DataService.VesselServiceCoreAPI.GetTMDBPmsTechnicalDryDock(dryDockDetailsRequest, GetCurrentCancellationToken());

                if (pmsTechDryDockDetails != null && pmsTechDryDockDetails.Any())
                {
                    PMSTechnicalDryDockDetails.AddRange(pmsTechDryDockDetails);
                    // The header counts distinct VesselId values, not rows: rows for vessels A, A
                    // and B give "2 Vessel(s) have a Dry-dock or In Water Survey (IWS) planned in
                    // the next 6 months".
                    Header = PMSTechnicalDryDockDetails.Select(x => x.VesselId).Distinct().Count().ToString() + " Vessel(s) have a Dry-dock or In Water Survey (IWS) planned in the next 6 months";
                }

                else
                {
                    // An empty result turns the reset flag off again and leaves Header with its
                    // earlier text.
                    PMSTechnicalDryDockDetails.IsResetGroup = false;
                }
            }

            catch (OperationCanceledException)
            { }

            finally
            {
                RemoveIsBusy();
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Null and non-row arguments are ignored; otherwise the row becomes SelectedDryDock first,
        /// and the listing is opened from that selection.
        /// </summary>
        private void NavigateDryDock(object item)
        {
            if (item != null && item is PMSTechnicalDryDockDetails)
            {
                if (SelectedDryDock != item)
                {
                    SelectedDryDock = item as PMSTechnicalDryDockDetails;
                }

                VMService.ModuleNavigationService.Vessel.VesselNavigationListing(SelectedDryDock.CoyId);
            }
        }

        /// <summary>
        /// The collection and selected row are cleaned before their references are dropped, then
        /// the command and parameter are released and the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_PMSTechnicalDryDockDetails != null)
            {
                _PMSTechnicalDryDockDetails.Cleanup();
                _PMSTechnicalDryDockDetails = null;
            }

            if (_selectDryDock != null)
            {
                _selectDryDock.Cleanup();
                _selectDryDock = null;
            }

            _navigateDryDockCommand = null;
            _navigationParameters = null;

            base.Cleanup();
        }

        #endregion
    }
}
