/*
 * Backs a dashboard tile that lists vessels with a planned dry-dock or in-water survey, and opens
 * the vessel listing for a chosen row. Office and user come from a
 * TechnicalManagerNavigationParameter given to the parameterized constructor. Refresh cleans the
 * shared collection, reloads it from the vessel service and sets a header that counts distinct
 * vessels. The navigate command makes the clicked row SelectedDryDock and navigates by its CoyId.
 * Cleanup releases the collection, the selection, the command and the parameter.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    /// <summary>
    /// Shares the refresh and cleanup pattern of the other tiles here. Its request has no display
    /// type, and it navigates to the vessel module instead of a work basket.
    /// </summary>
    public class PMSTechnicalDryDockViewModel : BaseTileViewModel
    {
        #region Private Fields

        PMSTechnicalDryDockDetails _selectDryDock;
        string _header;
        SpecialisedObservableCollection<PMSTechnicalDryDockDetails> _PMSTechnicalDryDockDetails;
        /// <summary>
        /// Refresh reads office and user from this. It is set only through the parameterized
        /// constructor.
        /// </summary>
        TechnicalManagerNavigationParameter _navigationParameters;
        /// <summary>
        /// Created lazily by NavigateDryDockCommand and dropped in Cleanup.
        /// </summary>
        RelayCommand<object> _navigateDryDockCommand;

        #endregion Pirvate Fields

        #region Public Properties

        /// <summary>
        /// Property to hold PMSTechnicalDryDockDetails item in the PMSTechnicalDryDockDetails list
        /// </summary>
        public PMSTechnicalDryDockDetails SelectedDryDock
        {
            get
            {
                return this._selectDryDock;
            }
            set
            {
                Set(() => this.SelectedDryDock, ref this._selectDryDock, value);
            }
        }

        /// <summary>
        /// Property to hold header for PMSTechnicalDryDock tile.
        /// </summary>
        public string Header
        {
            get
            {
                return this._header;
            }
            set
            {
                Set(() => this.Header, ref this._header, value);
            }
        }
        /// <summary>
        /// Collection to hold the planned dry-dock details
        /// </summary>
        public SpecialisedObservableCollection<PMSTechnicalDryDockDetails> PMSTechnicalDryDockDetails
        {
            get
            {
                return this._PMSTechnicalDryDockDetails;
            }
            set
            {
                Set(() => this.PMSTechnicalDryDockDetails, ref this._PMSTechnicalDryDockDetails, value);
            }
        }

        /// <summary>
        /// command to navigate to the vessel module on double click
        /// </summary>
        public RelayCommand<object> NavigateDryDockCommand
        {
            get
            {
                // Built on first access and cached, so bindings share one instance.
                return _navigateDryDockCommand ?? (_navigateDryDockCommand = new RelayCommand<object>(NavigateDryDock));
            }
        }


        #endregion Public Properties
        /// <summary>
        /// default constructor
        /// </summary>
        public PMSTechnicalDryDockViewModel()
        {
            // Assigned through the property, so a change notification is raised during
            // construction. Refresh then fills this instance in place.
            PMSTechnicalDryDockDetails = new SpecialisedObservableCollection<PMSTechnicalDryDockDetails>();
        }


        /// <summary>
        /// parameterized constructor
        /// </summary>
        /// <param name="navigationParameters"></param>
        public PMSTechnicalDryDockViewModel(TechnicalManagerNavigationParameter navigationParameters) : this()
        {
            // The default constructor runs first, so the collection exists before the parameter is
            // stored.
            _navigationParameters = navigationParameters;
        }

        /// <summary>
        /// Overriden public refresh method for refreshing the specific tile
        /// </summary>
        /// <param name="parameter"></param>
        public override async void Refresh(object parameter)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy marker is released on
            // every path.
            this.AddIsBusy();
            try
            {

                // Old rows are cleaned up so the list reflects only the latest response.
                if (PMSTechnicalDryDockDetails != null && PMSTechnicalDryDockDetails.Any())
                {
                    PMSTechnicalDryDockDetails.CleanupItems();
                }

                // The reset flag is raised before loading and lowered only when the response is
                // empty.
                PMSTechnicalDryDockDetails.IsResetGroup = true;

                // Only office and user are sent. The current cancellation token is passed, and a
                // cancellation is swallowed below.
                var pmsTechDryDockDetails = await VMService.DataService.VesselServiceCoreAPI
                    .GetTMDBPmsTechnicalDryDock(
                        new TMDBPmsTechnicalDryDockRequest()
                        {
                            OfficeId = _navigationParameters.OfficeId,
                            UserId = _navigationParameters.UserId
                        }, GetCurrentCancellationToken());

                // The header counts distinct VesselId values, not rows. For example, five rows
                // spread over three vessels give "3 Vessel(s) have a Dry-dock...".
                if (pmsTechDryDockDetails != null && pmsTechDryDockDetails.Any())
                {
                    // Add the dry-dock details to the property.
                    PMSTechnicalDryDockDetails.AddRange(pmsTechDryDockDetails);

                    //set the header  property
                    Header = PMSTechnicalDryDockDetails.Select(x => x.VesselId).Distinct().Count() + " Vessel(s) have a Dry-dock or In Water Survey (IWS) planned in the next 6 months";
                }
                else
                {
                    // Only the flag is lowered here. Header is not touched on an empty result.
                    PMSTechnicalDryDockDetails.IsResetGroup = false;
                }
            }
            catch (OperationCanceledException)
            {
                // Not Required Atm 
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Runs after the busy marker is removed, including after a caught cancellation.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Method to navigate to vessel module 
        /// </summary>
        /// <param name="item"></param>
        private void NavigateDryDock(object item)
        {
            // Null and any other item type are ignored.
            if (item != null && item is PMSTechnicalDryDockDetails)
            {
                if (SelectedDryDock != item)
                {
                    SelectedDryDock = item as PMSTechnicalDryDockDetails;
                }
                // Navigation uses the row's CoyId, not its VesselId.
                var coyId = SelectedDryDock.CoyId;
                VMService.ModuleNavigationService.Vessel.VesselNavigationListing(coyId);
            }
        }


        #region IDisposable Implementation

        /// <summary>
        /// Releases the collection, then the selection, then drops the command and the parameter
        /// before the base cleanup. After this the collection is null.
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
        #endregion IDisposable Implementation
    }
}
