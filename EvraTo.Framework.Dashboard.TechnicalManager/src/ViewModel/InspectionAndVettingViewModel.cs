/*
 * Shows a dashboard tile listing inspection and vetting records and opens a chosen one in the
 * inspection module. Refresh reads display type, office, user, key value and vessel count from the
 * navigation parameter given to the second constructor. It loads the records with the current
 * cancellation token and picks one of seven header texts by key value. Only the
 * overdue-vessel-inspection case sets a sub-header, and only the superintendent case sets
 * IsSuperintendentInspection. A click sets SelectedInspection, from which a vessel menu item and
 * start parameters are built for navigation. Cleanup releases the collection, the selection, the
 * commands and the parameter.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalManager.Enumerations;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public class InspectionAndVettingViewModel : BaseTileViewModel
    {
        private RelayCommand _navigateInspectionCommand;

        private RelayCommand<object> _onVesselClickCommand;

        private TechnicalManagerNavigationParameter _navigationParameters;

        private SpecialisedObservableCollection<InspectionAndVettingDetails> _inspectionDetails;

        private String _header;

        private String _subHeader;

        /// <summary>
        /// Set by the view's selection or by OnVesselClick, and read by
        /// NavigateToInspectionDetails.
        /// </summary>
        private InspectionAndVettingDetails _selectedInspection;

        public RelayCommand NavigateInspectionCommand
        {
            get => _navigateInspectionCommand
                ?? (_navigateInspectionCommand = new RelayCommand(NavigateToInspectionDetails));
        }

        public RelayCommand<object> OnVesselClickCommand
        {
            get => _onVesselClickCommand ?? (_onVesselClickCommand = new RelayCommand<object>(OnVesselClick));
        }

        public SpecialisedObservableCollection<InspectionAndVettingDetails> InspectionDetails
        {
            get { return _inspectionDetails; }
            set { Set(() => InspectionDetails, ref _inspectionDetails, value); }
        }

        public String Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }
        public String SubHeader
        {
            get { return _subHeader; }
            set { Set(() => SubHeader, ref _subHeader, value); }
        }

        public InspectionAndVettingDetails SelectedInspection
        {
            get { return _selectedInspection; }
            set { Set(() => SelectedInspection, ref _selectedInspection, value); }
        }
        /// <summary>
        /// A plain auto-property: assigning it raises no change notification. Refresh raises one
        /// itself when it sets the flag true, while resetting it to false at the start of Refresh
        /// raises nothing.
        /// </summary>
        public bool IsSuperintendentInspection { get; set; } = false;

        public InspectionAndVettingViewModel()
        {
            // Creates the empty collection that Refresh sets IsResetGroup on and calls AddRange
            // on.
            InspectionDetails = new SpecialisedObservableCollection<InspectionAndVettingDetails>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the collection exists, then keeps the
        /// parameter that every Refresh reads.
        /// </summary>
        public InspectionAndVettingViewModel(TechnicalManagerNavigationParameter navigationParameter) : this()
        {
            _navigationParameters = navigationParameter;
        }

        /// <summary>
        /// Async void, so callers cannot await it; cancellation is swallowed, and any other
        /// exception is logged before the busy flag is released in finally.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            AddIsBusy();
            try
            {
                // Clears values left by an earlier key so they don't carry over to this refresh;
                // only the matching branch below sets them again.
                SubHeader = null;
                IsSuperintendentInspection = false;
                // Existing rows get CleanupItems before the reload. IsResetGroup is then set true,
                // and set back to false when the result is null or empty.
                if (InspectionDetails != null && InspectionDetails.Any())
                {
                    InspectionDetails.CleanupItems();
                }
                InspectionDetails.IsResetGroup = true;
                // The current cancellation token is passed to the service, and a cancelled call
                // lands in the OperationCanceledException catch without being logged.
                List<InspectionAndVettingDetails> inspDetails = await VMService.DataService.VesselServiceCoreAPI.GetTBDBInspectionVettingFindings(new TBDBInspectionVettingFindingsRequest {Type = _navigationParameters.DisplayType, OfficeId = _navigationParameters.OfficeId, UserId = _navigationParameters.UserId }, GetCurrentCancellationToken());
                if (inspDetails != null && inspDetails.Any())
                {
                    InspectionDetails.AddRange(inspDetails);
                    // KeyValue is compared with each enum member's name as text. If none of the
                    // seven matches, or no rows came back, Header keeps its previous value.
                    if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.InspectionOverdue)))
                    {
                        // The count comes from LINQ Count() after AddRange; with 4 rows and a
                        // VesselCount of 2 this gives "4 Inspection(s) are currently overdue on 2
                        // vessel(s)".
                        Header = InspectionDetails.Count().ToString() + " Inspection(s) are currently overdue on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.EnvironmentInsp)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Environmental Inspection(s) are currently Overdue on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.SuptInspection)))
                    {
                        // Only this branch turns the flag on, and it raises the change by hand
                        // because the property does not notify by itself.
                        Header = InspectionDetails.Count().ToString() + " Superintendent Inspection(s) with less than 3 findings found on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                        IsSuperintendentInspection = true;
                        RaisePropertyChanged(() => IsSuperintendentInspection);
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.VettingFindings)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Vetting Inspection(s) with more than 4 findings found on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";

                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.VettingRejection)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Vetting Rejection(s) found on " + _navigationParameters.VesselCount.ToString() + " vessel(s) in the Last 12 Months";
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.ConditionOfClass)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Condition of Class Inspection(s) with open findings found on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                    }else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OverdueVesselInspection)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Overdue Vessel Inspections on " + _navigationParameters.VesselCount.ToString() + " Vessel(s)";
                        // Only this branch gives SubHeader a value; every other key leaves it null
                        // after the reset at the top of the try block.
                        SubHeader = "This is a list of VIRs and Dry Dock Reports that are overdue.";
                    }
                }
                else
                {
                    InspectionDetails.IsResetGroup = false;
                }
            }
            catch (OperationCanceledException)
            {
                
            }
            catch (Exception ex)
            {
                // Any other failure, including a missing navigation parameter, is written to the
                // trace log and the tile keeps whatever was loaded before the error.
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
            finally
            {
                RemoveIsBusy();
            }

            base.Refresh(parameter);
        }
        /// <summary>
        /// Returns without navigating when nothing is selected or the record has no FromDate.
        /// </summary>
        private void NavigateToInspectionDetails()
        {
            InspectionAndVettingDetails Item = SelectedInspection;
            if (Item == null || !Item.FromDate.HasValue)
                return;
            // Wraps the record's vessel as a technical-manager vessel menu item for the inspection
            // module.
            var Vessel = new UserMenuItem()
            {
                UserMenuItemType = UserMenuItemType.Vessel_TechnicalManager,
                DisplayText = Item.VesselName,
                Identifier = Item.VesselId
            };
            // The end date is DueDate if present, else ToDate, else FromDate. For example, with no
            // DueDate and a ToDate set, the range runs from FromDate to ToDate. The office filter
            // is used and the last two arguments are empty strings.
            InspectionsStartParameters parameter = new InspectionsStartParameters(Item.FromDate, (Item.DueDate.HasValue) ? Item.DueDate :
                                                                (Item.ToDate.HasValue) ? Item.ToDate : Item.FromDate, Item.VesselId,
                                                                Item.InspectionId, InspectionsFilter.Office, Vessel, "", "");
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStart(parameter);
        }
        /// <summary>
        /// A null item is ignored. An item of another type becomes a null selection through "as",
        /// so navigation returns early.
        /// </summary>
        private void OnVesselClick(object item)
        {
            if (item != null)
            {
                SelectedInspection = item as InspectionAndVettingDetails;
                NavigateToInspectionDetails();
            }
        }

        /// <summary>
        /// Writes the fields directly so no change notifications are raised during teardown;
        /// base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_inspectionDetails != null)
            {
                _inspectionDetails.Cleanup();
                _inspectionDetails = null;
            }
            if (_selectedInspection != null)
            {
                _selectedInspection.Cleanup();
                _selectedInspection = null;
            }
            _onVesselClickCommand = null;
            _navigationParameters = null;
            _navigateInspectionCommand = null;
            base.Cleanup();
        }
    }
}
