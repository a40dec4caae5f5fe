/*
 * Loads per-vessel planned maintenance rows for a dashboard tile and opens the planned maintenance
 * work basket for a clicked row. Refresh fetches rows for the display type, office and user in the
 * navigation parameter, appends them to the bound collection and sums their overdue counts into a
 * header whose wording and sub-header depend on the parameter's KeyValue. The navigate command
 * builds a vessel menu item and a work basket filter around the clicked row's due date, adding a
 * criticality filter only for the OCM key. Cleanup tears down the collection, selection and
 * parameter before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.VesselPMS;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalManager.Enumerations;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public class PMSTechnicalViewModel : BaseTileViewModel
    {
        #region Private Members

        /// <summary>
        /// Created on the first read of NavigateMaintainanceCommand and cached until Cleanup nulls
        /// it.
        /// </summary>
        private RelayCommand<object> _navigateMaintainanceCommand;
        /// <summary>
        /// Its KeyValue decides both the header text in Refresh and whether NavigateToMaintenance
        /// filters on criticality.
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationParameters;
        private PMSTechnicalDetails _selectedMaintainanceDetail;
        private SpecialisedObservableCollection<PMSTechnicalDetails> _PMSTechnicalDetails;
        private string _header;
        private string _subHeader;
        #endregion

        #region Public Properties

        public RelayCommand<object> NavigateMaintainanceCommand
        {
            get
            {
                return _navigateMaintainanceCommand??(_navigateMaintainanceCommand = new RelayCommand<object>(NavigateToMaintenance));
            }
        }

        public PMSTechnicalDetails SelectedMaintainanceDetail
        {
            get => _selectedMaintainanceDetail;

            set => Set(() => SelectedMaintainanceDetail, ref _selectedMaintainanceDetail, value);
        }  
        
        public SpecialisedObservableCollection<PMSTechnicalDetails> PMSTechnicalDetails
        {
            get => _PMSTechnicalDetails;

            set => Set(() => PMSTechnicalDetails, ref _PMSTechnicalDetails, value);
        }

        public string Header
        {
            get => _header;

            set => Set(() => Header, ref _header, value);
        }

        public string SubHeader
        {
            get => _subHeader;

            set => Set(() => SubHeader, ref _subHeader, value);
        }

        #region Constructors

        public PMSTechnicalViewModel() : base()
        {
            // ----------------------------------------------------------
            //Initialize Search Results Collection:
            // ----------------------------------------------------------
            _PMSTechnicalDetails = new SpecialisedObservableCollection<PMSTechnicalDetails>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the collection exists first; Refresh reads
        /// the stored parameter without a null check, so a refreshed tile needs this constructor.
        /// </summary>
        public PMSTechnicalViewModel(TechnicalManagerNavigationParameter navigationParameters)
            : this()
        {
            _navigationParameters = navigationParameters;
        }

        #endregion

        #endregion

        #region Override Methods

        /// <summary>
        /// Async void: the busy marker is added before any work and removed in finally, and
        /// base.Refresh runs after a completed or cancelled load.
        /// </summary>
        public override async void Refresh(Object parameter)
        {
            AddIsBusy();
            try
            {
                // ------------------------------------------------------------
                //Cleanup Existing Results
                // ------------------------------------------------------------
                if (PMSTechnicalDetails != null && PMSTechnicalDetails.Any())
                {
                    //Clears our operation list prior to a new search being
                    //started.
                    PMSTechnicalDetails.CleanupItems();
                }

                //Resets the Group Collection ready for more data:
                this.PMSTechnicalDetails.IsResetGroup = true;

                var getPmsTechnicalRequest = new GetTMDBPmsTechnicalRequest()
                {
                    Type = _navigationParameters.DisplayType,
                    OfficeId = _navigationParameters.OfficeId,
                    UserId = _navigationParameters.UserId
                };

                // No cancellation token is passed to this call.
                List<PMSTechnicalDetails> pmsTechDetails = await VMService.DataService.VesselPMSService.GetTMDBPmsTechnical(getPmsTechnicalRequest);

                if (pmsTechDetails != null && pmsTechDetails.Any())
                {
                    PMSTechnicalDetails.AddRange(pmsTechDetails);
                    int count = 0;
                    // OverdueMaintenanceCount is a string on each row; values that do not parse as
                    // int count as 0, so "3", "n/a" and "2" sum to 5.
                    int detailCount = pmsTechDetails.Sum(x => int.TryParse(x.OverdueMaintenanceCount, out count) ? Convert.ToInt32(x.OverdueMaintenanceCount) : 0);

                    // KeyValue is compared with the enum member's name; OCMG4P and OCM pick
                    // different wordings, and any other key leaves Header and SubHeader untouched.
                    if(_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OCMG4P))) 
                    {
                        // With a detailCount of 5 and a VesselCount of 3 this reads "5 Critical
                        // Maintenance Work Order(s) are currently Overdue on 3 vessel(s)."; the
                        // sub-header is only set for this key.
                        Header = detailCount.ToString() + " Critical Maintenance Work Order(s) are currently Overdue on " + _navigationParameters.VesselCount.ToString() + " vessel(s).";
                        SubHeader = "Only Vessels with more than 4 % of total number of critical maintenance WOs overdue in the previous 12 months are included. Overdue is for the prior month only.";
                    }

                    else if(_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OCM)))
                    {
                        Header = detailCount.ToString() + " Critical Maintenance work order(s) are currently overdue on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                        // SubHeader is explicitly nulled so that only the OCMG4P wording carries a
                        // note.
                        SubHeader = null;
                    }

                    
                }

                else
                {
                    // An empty result turns the reset flag off again; Header and SubHeader keep
                    // their earlier text.
                    PMSTechnicalDetails.IsResetGroup = false;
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
        /// Handler for NavigateMaintainanceCommand; null and non-row arguments are ignored, and the
        /// row becomes the selection before the filter is built from it.
        /// </summary>
        private void NavigateToMaintenance(object item)
        {
            if (item != null && item is PMSTechnicalDetails)
            {
                if (SelectedMaintainanceDetail != item)
                {
                    SelectedMaintainanceDetail = item as PMSTechnicalDetails;
                }

                #region Filter
                var newUser = SelectedMaintainanceDetail;
                // The menu item scopes the work basket to the row's vessel.
                UserMenuItem _menuItem = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    DisplayText = newUser.VesselName,
                    Identifier = newUser.VesselId,
                };


              

                // The window runs from one month before the row's due date to one day short of a
                // month after it, so a row due on the 15th covers the 15th of the previous month
                // through the 14th of the next.
                var workbasketRequest = new WorkBasketDetailRequest()
                {
                    FromDate = newUser.DueDate.AddMonths(-1),
                    ToDate = newUser.DueDate.AddMonths(1).AddDays(-1),

                    VesselId = newUser.VesselId,
                    ShowPreviousMonthsOverdue = true
                };

                #region Critical Maintenance

                // Only the OCM key narrows by criticality; OCMG4P opens the basket without that
                // filter, and the null check lets navigation go ahead when no parameter was given.
                if (_navigationParameters != null && _navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OCM)))
                {
                    workbasketRequest.Criticality = 1;//1 For Critcal Maintenance
                }
                #endregion

                #region Status

                // These four status keys replace any WorkOrderStatusIds list the request had.
                var status = new List<String>();
                status.Add("GLAS00000002");//D-Due
                status.Add("GLAS00000016");//O-Overdue
                status.Add("GLAS00000008");//H-Open
                status.Add("GLAS00000017");//L-Postponed
                workbasketRequest.WorkOrderStatusIds = status;
                #endregion

                // Opens the work basket for the row's vessel with this filter and the row's
                // WorkOrderId.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(_menuItem, workbasketRequest, newUser.WorkOrderId, false, false);
                #endregion
            }
        }

        /// <summary>
        /// The collection and selected row are cleaned before their references are dropped, then
        /// the command and parameter are released and the base cleanup runs.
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

        #endregion
    }
}
