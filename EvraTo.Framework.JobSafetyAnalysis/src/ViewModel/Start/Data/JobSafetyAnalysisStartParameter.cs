/*
 * Carries the navigation parameters for the job safety analysis start screen: the chosen job and
 * vessel, flags that record which entry point was used, status filters, search text, a date range
 * and an untyped shared object. Most properties go through Set, which stores the value and raises
 * PropertyChanged only when the new value differs from the old one. IsSelectAllStatus,
 * JsaSearchText and IsFromOverviewCompletedJobs are plain auto-properties, so changing them raises
 * no notification.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class JobSafetyAnalysisStartParameter : BaseViewModel
    {
        private string _selectedJobId;
        public string SelectedJobId
        {
            get { return _selectedJobId; }
            set { Set(() => SelectedJobId, ref _selectedJobId, value); }
        }
        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        private bool isVesselClicked;
        /// <summary>
        /// The property name differs in case from its field, and bindings must use the property
        /// name as it is written.
        /// </summary>
        public bool IsVesselclicked
        {
            get { return isVesselClicked; }
            set { Set(() => IsVesselclicked, ref isVesselClicked, value); }
        }

        private RiskAssessment? _riskAssessmentType;
        /// <summary>
        /// Null means no risk assessment type has been chosen.
        /// </summary>
        public RiskAssessment? RiskAssessmentType
        {
            get { return _riskAssessmentType; }
            set { Set(() => RiskAssessmentType, ref _riskAssessmentType, value); }
        }
        private bool _isFromVesselDashboard;
        public bool IsFromVesselDashboard
        {
            get { return _isFromVesselDashboard; }
            set { Set(() => IsFromVesselDashboard, ref _isFromVesselDashboard, value); }
        }

        private bool _isClosureClicked;
        public bool IsClosureClicked
        {
            get { return _isClosureClicked; }
            set { Set(() => IsClosureClicked, ref _isClosureClicked, value); }
        }

        private bool _isFromPendingActions;
        public bool IsFromPendingActions
        {
            get { return _isFromPendingActions; }
            set { Set(() => IsFromPendingActions, ref _isFromPendingActions, value); }
        }

        private bool _isFromOpenTaskCount;
        public bool IsFromOpenTaskCount
        {
            get { return _isFromOpenTaskCount; }
            set { Set(() => IsFromOpenTaskCount, ref _isFromOpenTaskCount, value); }
        }

        private JSAStatus? _selectedJSAStatus;
        /// <summary>
        /// Null means no single status is selected; this is kept apart from SelectedJSAStatusList.
        /// </summary>
        public JSAStatus? SelectedJSAStatus
        {
            get { return _selectedJSAStatus; }
            set { Set(() => SelectedJSAStatus, ref _selectedJSAStatus, value); }
        }

        private List<JSAStatus> _selectedJSAStatusList;
        /// <summary>
        /// Set compares only the list reference, so adding or removing items in the same list
        /// raises no notification, and a new list must be assigned for bindings to update.
        /// </summary>
        public List<JSAStatus> SelectedJSAStatusList
        {
            get { return _selectedJSAStatusList; }
            set { Set(() => SelectedJSAStatusList, ref _selectedJSAStatusList, value); }
        }

        private object _sharedObject;
        /// <summary>
        /// Typed as object, so readers must cast it to the type the sender stored.
        /// </summary>
        public object SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        /// <summary>
        /// Three-state: null is kept distinct from false.
        /// </summary>
        public bool? IsSelectAllStatus { get; set; }

        public string JsaSearchText { get; set; }


        public bool IsFromOverviewCompletedJobs { get; set; }
        private bool _isRiskReducedClicked;
        public bool IsRiskReducedClicked
        {
            get { return _isRiskReducedClicked; }
            set { Set(() => IsRiskReducedClicked, ref _isRiskReducedClicked, value); }
        }
        private DateTime? _fromDate;
        /// <summary>
        /// Both ends of the range are optional, and this class does not relate FromDate to ToDate.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }
        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }


    }
}
