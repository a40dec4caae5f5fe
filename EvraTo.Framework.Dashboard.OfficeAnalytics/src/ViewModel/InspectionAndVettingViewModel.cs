/*
 * Backs a dashboard tile that lists inspection and vetting records for an office and user, and
 * opens the inspections module for a chosen record. Refresh sends DisplayType, OfficeId and UserId
 * from the navigation parameter given to the constructor. It loads the returned records into
 * InspectionDetails and picks a header text by matching the parameter's KeyValue. A row click sets
 * SelectedInspection and then runs the same navigation as NavigateInspectionCommand, so both use
 * the same date rules. Cleanup releases the list, the selection, the parameter and the cached
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    public class InspectionAndVettingViewModel : BaseTileViewModel
    {
        #region Private Fields
        /// <summary>
        /// Built on the first read of NavigateInspectionCommand and cached, so every binding gets
        /// the same instance; Cleanup resets it to null.
        /// </summary>
        private RelayCommand _navigateInspectionCommand = null;
        private RelayCommand<object> _onVesselClickCommand = null;
        /// <summary>
        /// Only the parameterised constructor sets this; Refresh reads DisplayType, OfficeId,
        /// UserId, KeyValue and VesselCount from it, so it has to be supplied before Refresh runs.
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationParameters;
        private SpecialisedObservableCollection<InspectionAndVettingDetails> _inspectionDetails;
        private string _header;
        private string _subHeader;
        private InspectionAndVettingDetails _selectedInspection;
        #endregion Private Fields

        #region Public Properties
        public RelayCommand NavigateInspectionCommand
        {
            get
            {
                return _navigateInspectionCommand = _navigateInspectionCommand ?? new RelayCommand(NavigateToInspectionDetails);
            }
        }

        public RelayCommand<object> OnVesselClickCommand
        {
            get
            {
                return _onVesselClickCommand = _onVesselClickCommand ?? new RelayCommand<object>(OnVesselClick);
            }
        }

        /// <summary>
        /// The constructor creates this, and each Refresh then clears and refills the same instance
        /// in place, so views bound to it keep one collection reference.
        /// </summary>
        public SpecialisedObservableCollection<InspectionAndVettingDetails> InspectionDetails
        {
            get
            {
                return _inspectionDetails;
            }
            set
            {
                Set(() => InspectionDetails, ref _inspectionDetails, value);
            }
        }

        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                Set(() => Header, ref _header, value);
            }
        }

        public string SubHeader
        {
            get
            {
                return _subHeader;
            }
            set
            {
                Set(() => SubHeader, ref _subHeader, value);
            }
        }

        /// <summary>
        /// Set by OnVesselClick or by the view's binding; NavigateToInspectionDetails reads it, so
        /// it must hold the row to open before that command runs.
        /// </summary>
        public InspectionAndVettingDetails SelectedInspection
        {
            get
            {
                return _selectedInspection;
            }
            set
            {
                Set(() => SelectedInspection, ref _selectedInspection, value);
            }
        }
        /// <summary>
        /// These plain auto-properties send no change notice of their own; Refresh raises the
        /// change explicitly only when it turns one on.
        /// </summary>
        public bool IsSuperintendentInspection { get; set; }
        public bool IsVettingInspection { get; set; }
        #endregion Public Properties

        #region Constructors
        /// <summary>
        /// parameterless constructor
        /// </summary>
        public InspectionAndVettingViewModel()
        {
            // Refresh relies on this instance existing when it sets IsResetGroup and calls
            // AddRange.
            InspectionDetails = new SpecialisedObservableCollection<InspectionAndVettingDetails>();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationParameter"></param>
        public InspectionAndVettingViewModel(TechnicalManagerNavigationParameter navigationParameter)
            : this()
        {
            _navigationParameters = navigationParameter;
        }
        #endregion Constructors

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        public override async void Refresh(object parameter)
        {
            // The busy marker added here is removed in the finally block, so the tile's busy state
            // is cleared whether the load finishes, is cancelled or throws.
            base.AddIsBusy();

            try
            {
                // The flags and the sub header are reset before each load, so only the branch
                // matching the new KeyValue can turn them on. For example, a VettingFindings
                // refresh followed by a ConditionOfClass refresh leaves IsVettingInspection false.
                SubHeader = default(string);
                IsSuperintendentInspection = false;
                IsVettingInspection = false;

                if (InspectionDetails != null && InspectionDetails.Any())
                {
                    // Items from the previous load are passed to CleanupItems before the new
                    // records are added.
                    InspectionDetails.CleanupItems();
                }

                // IsResetGroup stays true when rows arrive and is set back to false when the
                // service returns null or an empty result.
                InspectionDetails.IsResetGroup = true;

                // Cancellation through the current token ends in the empty
                // OperationCanceledException handler below, with the list already cleared.
                var inspDetails = await VMService.DataService.VesselServiceCoreAPI.GetTBDBInspectionVettingFindings(new TBDBInspectionVettingFindingsRequest()
                {
                    Type = _navigationParameters.DisplayType,
                    OfficeId = _navigationParameters.OfficeId,
                    UserId = _navigationParameters.UserId
                }, GetCurrentCancellationToken());

                if (inspDetails != null && inspDetails.Any())
                {
                    InspectionDetails.AddRange(inspDetails);
                    // Each branch compares KeyValue with an enum member's name as a string. The
                    // item count comes from the loaded list, while the vessel count comes from the
                    // navigation parameter. For example, 5 rows with VesselCount 3 under
                    // InspectionOverdue give "5 Inspection(s) are currently overdue on 3
                    // vessel(s)". A KeyValue that matches no branch leaves Header unchanged.
                    if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumerations.Enumeration.TechnicalManagerVesselCount.InspectionOverdue)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Inspection(s) are currently overdue on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumerations.Enumeration.TechnicalManagerVesselCount.EnvironmentInsp)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Environmental Inspection(s) are currently Overdue on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumerations.Enumeration.TechnicalManagerVesselCount.SuptInspection)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Superintendent Inspection(s) with less than 3 findings found on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                        // The superintendent and vetting branches are the only places these flags
                        // are turned on, and each raises the change so the view sees the new
                        // value.
                        IsSuperintendentInspection = true;
                        RaisePropertyChanged(() => IsSuperintendentInspection);
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumerations.Enumeration.TechnicalManagerVesselCount.VettingFindings)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Vetting Inspection(s) with more than 4 findings found on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                        IsVettingInspection = true;
                        RaisePropertyChanged(() => IsVettingInspection);
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumerations.Enumeration.TechnicalManagerVesselCount.VettingRejection)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Vetting Rejection(s) found on " + _navigationParameters.VesselCount.ToString() + " vessel(s) in the Last 12 Months";
                        // Rejections set the same vetting flag as the vetting findings branch, so
                        // the view gets the same signal for both.
                        IsVettingInspection = true;
                        RaisePropertyChanged(() => IsVettingInspection);
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumerations.Enumeration.TechnicalManagerVesselCount.ConditionOfClass)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Condition of Class Inspection(s) with open findings found on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                    }
                    else if (_navigationParameters.KeyValue.Equals(Convert.ToString(Enumerations.Enumeration.TechnicalManagerVesselCount.OverdueVesselInspection)))
                    {
                        Header = InspectionDetails.Count().ToString() + " Overdue Vessel Inspections on " + _navigationParameters.VesselCount.ToString() + " Vessel(s)";
                        // This is the only branch that sets a sub header; every other branch keeps
                        // the empty value set before the load.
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
                //Handle task Cancellation
            }
            finally
            {
                base.RemoveIsBusy();
            }
            // The base refresh runs after the busy marker is removed, including after a cancelled
            // load.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Navigate to inspection details
        /// </summary>
        private void NavigateToInspectionDetails()
        {
            // The property is read once, so the checks and the parameters below all use the same
            // record.
            var item = SelectedInspection;

            // A record without FromDate is skipped, because the start of the inspection window
            // comes from it.
            if (item != null && item.FromDate.HasValue)
            {
                //Navigation start parameter
                UserMenuItem userMenuItem = new UserMenuItem
                {
                    UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel,
                    DisplayText = item.VesselName,
                    Identifier = item.VesselId
                };

                // The end date falls back from DueDate to ToDate to FromDate, so a record with
                // only FromDate opens with equal start and end. The filter is All, and the menu
                // item carries the record's vessel name and id.
                InspectionsStartParameters starParameters = new InspectionsStartParameters(item.FromDate, item.DueDate.HasValue ? item.DueDate : item.ToDate.HasValue ? item.ToDate : item.FromDate, item.VesselId, item.InspectionId, DataServices.Shared.Enumerations.Vessel.InspectionsFilter.All, userMenuItem);
                VMService.ModuleNavigationService.Inspection.InspectionNavigateStart(starParameters);
            }
        }

        /// <summary>
        /// Navigate to inspection details of the clicked vessel
        /// </summary>
        /// <param name="item"></param>
        private void OnVesselClick(object item)
        {
            if (item != null)
            {
                // An argument that is not an InspectionAndVettingDetails becomes null here, and
                // the navigation call below then does nothing.
                SelectedInspection = item as InspectionAndVettingDetails;
                NavigateToInspectionDetails();
            }
        }

        public override void Cleanup()
        {
            // The collection and the selection are cleaned up before their fields are nulled, and
            // the base cleanup runs last, after this class's own state is released.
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
            // With the cached commands dropped, a later read of a command property builds a new
            // one.
            _onVesselClickCommand = null;
            _navigationParameters = null;
            _navigateInspectionCommand = null;
            base.Cleanup();
        }
    }
}
