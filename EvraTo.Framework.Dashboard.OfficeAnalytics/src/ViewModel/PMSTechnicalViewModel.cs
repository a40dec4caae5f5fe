/*
 * Backs a dashboard tile that lists overdue planned-maintenance work orders and opens the
 * maintenance work basket for a chosen row. A TechnicalManagerNavigationParameter supplies the
 * display type, office, user, vessel count and a key value. Refresh sends the first three to the
 * PMS service and uses the key value to pick the header wording; navigation uses the key value to
 * decide whether to add a criticality filter. Refresh cleans and refills the shared collection and
 * totals the overdue counts for the header. The navigate command makes the clicked row the
 * selection and builds a date-windowed work-basket request from it.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.VesselPMS;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    /// <summary>
    /// Both Header and SubHeader are bound. SubHeader gets text only for the OCMG4P key value.
    /// </summary>
    public class PMSTechnicalViewModel : BaseTileViewModel
    {
        #region Private Fields

        RelayCommand<object> _navigateMaintainanceCommand;
        /// <summary>
        /// Supplies the request fields, VesselCount and KeyValue. It is set only through the
        /// parameterized constructor.
        /// </summary>
        TechnicalManagerNavigationParameter _navigationParameters;
        PMSTechnicalDetails _selectedMaintainanceDetail;
        /// <summary>
        /// Created once in the default constructor and refilled in place by Refresh.
        /// </summary>
        SpecialisedObservableCollection<PMSTechnicalDetails> _PMSTechnicalDetails;
        string _header;
        string _subHeader;

        #endregion Pirvate Fields

        #region Public Properties

        /// <summary>
        /// Command to navigate to Maintainance module
        /// </summary>
        public RelayCommand<object> NavigateMaintainanceCommand
        {
            get
            {
                // Built on first access and cached, so bindings share one command instance.
                return _navigateMaintainanceCommand ?? (_navigateMaintainanceCommand = new RelayCommand<object>(NavigateToMaintenance));
            }
        }
        /// <summary>
        /// Property to hold PMSTechnicalDetails item in the PMSTechnicalDetails list
        /// </summary>
        public PMSTechnicalDetails SelectedMaintainanceDetail
        {
            get
            {
                return this._selectedMaintainanceDetail;
            }
            set
            {
                Set(() => this.SelectedMaintainanceDetail, ref this._selectedMaintainanceDetail, value);
            }
        }

        /// <summary>
        /// Collection to hold the PMS Technical Details
        /// </summary>
        public SpecialisedObservableCollection<PMSTechnicalDetails> PMSTechnicalDetails
        {
            get
            {
                return this._PMSTechnicalDetails;
            }
            set
            {
                Set(() => this.PMSTechnicalDetails, ref this._PMSTechnicalDetails, value);
            }
        }

        /// <summary>
        /// Property to hold header for PMS Technical tile.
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
        /// Property to hold sub header for PMS Technical tile
        /// </summary>
        public string SubHeader
        {
            get
            {
                return this._subHeader;
            }
            set
            {
                Set(() => this.SubHeader, ref this._subHeader, value);
            }
        }

        #endregion Public Properties
        /// <summary>
        /// Default Constructor
        /// </summary>
        public PMSTechnicalViewModel()
        {
            // Set through the field, so no change notification is raised during construction.
            _PMSTechnicalDetails = new SpecialisedObservableCollection<PMSTechnicalDetails>();
        }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="navigationParameters"></param>
        public PMSTechnicalViewModel(TechnicalManagerNavigationParameter navigationParameters) : this()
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
                // Old rows are cleaned up so only the latest response is shown.
                if (PMSTechnicalDetails != null && PMSTechnicalDetails.Any())
                {
                    PMSTechnicalDetails.CleanupItems();
                }

                // The reset flag is raised before loading and lowered only when the response is
                // empty.
                PMSTechnicalDetails.IsResetGroup = true;

                // The request carries the display type, office and user from the navigation
                // parameter.
                var pmsTechDetails = await VMService.DataService.VesselPMSService
                    .GetTMDBPmsTechnical(new GetTMDBPmsTechnicalRequest()
                    {
                        Type = _navigationParameters.DisplayType,
                        OfficeId = _navigationParameters.OfficeId,
                        UserId = _navigationParameters.UserId
                    });

                // Rows are added to the collection before the header text is built from the same
                // response.
                if (pmsTechDetails != null && pmsTechDetails.Any())
                {
                    // Add the maintenance details to the property.
                    PMSTechnicalDetails.AddRange(pmsTechDetails);

                    // The header uses the summed overdue total, not the row count. The wording
                    // depends on KeyValue; if KeyValue matches neither enum value below, Header
                    // and SubHeader keep their previous text.
                    var count = 0;
                    // Each row's OverdueMaintenanceCount is a string. Values that parse as int are
                    // summed and the rest count as 0, so "3", "n/a" and "5" total 8.
                    var detailCount = pmsTechDetails.Sum(x => int.TryParse(x.OverdueMaintenanceCount, out count) ? Convert.ToInt32(x.OverdueMaintenanceCount) : 0);
                    
                    //set the header  property

                    if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OCMG4P)))
                    {
                        // Update KPI Tile Text
                        Header = detailCount + " Maintenance Work Order(s) are currently Overdue on " + _navigationParameters.VesselCount + " vessel(s).";
                        // Only the OCMG4P header carries a sub-header.
                        SubHeader = "Only Vessels with more than 1 % of total number of maintenance WOs overdue in the previous 12 months are included. Overdue is for the prior month only.";
                    }
                    else if(_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OCM)))
                    {
                        // Update KPI Tile Text
                        Header = detailCount + " Critical Maintenance work order(s) are currently overdue on " + _navigationParameters.VesselCount + " vessel(s)";
                        // Cleared so that an OCMG4P sub-header from an earlier refresh does not
                        // linger under the OCM header.
                        SubHeader = null;
                    }
                }
                else
                {
                    // Only the flag is lowered here. Header and SubHeader are left as they were.
                    PMSTechnicalDetails.IsResetGroup = false;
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
        /// Methods to navigate to Maintenance module 
        /// </summary>
        private void NavigateToMaintenance(object item)
        {
           
            // Null and any other item type are ignored.
            if (item != null && item is PMSTechnicalDetails)
            {
                // The clicked item becomes the selection, and the code below reads it through
                // SelectedMaintainanceDetail.
                if (SelectedMaintainanceDetail != item)
                {
                    SelectedMaintainanceDetail = item as PMSTechnicalDetails;
                }       

                var param = this.SelectedMaintainanceDetail;
                var toDay = DateTime.Now;
                // The window runs from one month before the due date to one month after it, less a
                // day. For example, a due date on the 15th gives the 15th of the previous month to
                // the 14th of the next.
                var fromDate = param.DueDate.AddMonths(-1);
                var toDate = param.DueDate.AddMonths(1).AddDays(-1);
                // Identifies the vessel under which the work basket opens.
                var userDetails = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    DisplayText = param.VesselName,
                    Identifier = param.VesselId
                };

                // The date window, the vessel and ShowPreviousMonthsOverdue form the work-basket
                // filter.
                var workBasketDetailRequest = new WorkBasketDetailRequest()
                {
                    FromDate = fromDate,
                    ToDate = toDate,
                    VesselId = param.VesselId,
                    ShowPreviousMonthsOverdue = true
                };

				// Criticality 1 is added only for the OCM key. The null check lets navigation
				// proceed without this filter when no parameter was supplied.
				if (_navigationParameters != null && _navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OCM)))
				{
					workBasketDetailRequest.Criticality = 1;
				}

                // Four fixed status identifiers form the work-order status filter.
                List<string> maintenanceStatusId = new List<string>();
                maintenanceStatusId.Add("GLAS00000002");
                maintenanceStatusId.Add("GLAS00000016");
                maintenanceStatusId.Add("GLAS00000008");
                maintenanceStatusId.Add("GLAS00000017");
                workBasketDetailRequest.WorkOrderStatusIds = maintenanceStatusId;

                // The work order id is passed along with the vessel and the filter.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(userDetails, workBasketDetailRequest, param.WorkOrderId, false, false);
            }
        }

        #region IDisposable Implementation

        /// <summary>
        /// Releases the collection, then the selection, then drops the command and the parameter
        /// before the base cleanup. After this the collection is null.
        /// </summary>
        public override void Cleanup()
        {
            if (_PMSTechnicalDetails != null)
            {
                _PMSTechnicalDetails.Cleanup();
                _PMSTechnicalDetails = null;
            }
            if (_selectedMaintainanceDetail != null)
            {
                _selectedMaintainanceDetail.Cleanup();
                _selectedMaintainanceDetail = null;
            }
            _navigateMaintainanceCommand = null;
            _navigationParameters = null;
            base.Cleanup();
        }
        #endregion IDisposable Implementation
    }
}
