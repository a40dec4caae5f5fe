using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.Data
{
    /// <summary>
    /// Start Parameter for Crew Risk Assessment 
    /// </summary>
    public class CrewRiskAssessmentStartParameter : BaseViewModel
    {
        /// <summary>
        /// backing file for Job Id 
        /// </summary>
        private string _selectedJobId;

        /// <summary>
        /// backing fields for Selected Vessel 
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Flag to check the Vessel Clicked or not 
        /// </summary>
        private bool isVesselClicked;

        /// <summary>
        /// backing file for RiskAssessment Type
        /// </summary>
        private RiskAssessment? _riskAssessmentType;

        /// <summary>
        /// backing field for Is From Vessel Dashboard 
        /// </summary>
        private bool _isFromVesselDashboard;

        /// <summary>
        /// backing field for Is Closure Clicked
        /// </summary>
        private bool _isClosureClicked;

        /// <summary>
        /// backing field for Selected JSA Status
        /// </summary>
        private TorvalixJobStatus? _selectedJSAStatus;


        /// <summary>
        /// backing field for Selected JSA Status List
        /// </summary>
        private List<TorvalixJobStatus> _selectedJSAStatusList;

        /// <summary>
        /// backing field for Shared Object
        /// </summary>
        private object _sharedObject;

        /// <summary>
        /// Gets or sets the selected job identifier.
        /// </summary>
        /// <value>
        /// The selected job identifier.
        /// </value>
        public string SelectedJobId
        {
            // The job to open when the screen starts; null when the screen opens without a
            // preselected job.
            get { return _selectedJobId; }
            set { Set(() => SelectedJobId, ref _selectedJobId, value); }
        }

        /// <summary>
        /// Gets or sets the selected vessel.
        /// </summary>
        /// <value>
        /// The selected vessel.
        /// </value>
        public UserMenuItem SelectedVessel
        {
            // Every setter goes through Set, which raises PropertyChanged only when the value
            // actually changes, so bindings update after the screen opens.
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        /// <summary>
        /// Gets or sets the isvesselclicked.
        /// </summary>
        /// <value>
        /// The isvesselclicked.
        /// </value>
        public bool IsVesselclicked
        {
            get { return isVesselClicked; }
            set { Set(() => IsVesselclicked, ref isVesselClicked, value); }
        }


        /// <summary>
        /// Gets or sets the type of the risk assessment.
        /// </summary>
        /// <value>
        /// The type of the risk assessment.
        /// </value>
        public RiskAssessment? RiskAssessmentType
        {
            // Nullable so that "no type chosen" can be told apart from any real RiskAssessment
            // value.
            get { return _riskAssessmentType; }
            set { Set(() => RiskAssessmentType, ref _riskAssessmentType, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is from vesseldashboard.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is from vesseldashboard; otherwise, <c>false</c>.
        /// </value>
        public bool IsFromVesselDashboard
        {
            get { return _isFromVesselDashboard; }
            set { Set(() => IsFromVesselDashboard, ref _isFromVesselDashboard, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is closure clicked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is closure clicked; otherwise, <c>false</c>.
        /// </value>
        public bool IsClosureClicked
        {
            get { return _isClosureClicked; }
            set { Set(() => IsClosureClicked, ref _isClosureClicked, value); }
        }

        /// <summary>
        /// Gets or sets the selected jsa status.
        /// </summary>
        /// <value>
        /// The selected jsa status.
        /// </value>
        public TorvalixJobStatus? SelectedJSAStatus
        {
            // Nullable for the same reason as RiskAssessmentType: null means no single status was
            // passed in.
            get { return _selectedJSAStatus; }
            set { Set(() => SelectedJSAStatus, ref _selectedJSAStatus, value); }
        }


        /// <summary>
        /// Gets or sets the selected jsa status list.
        /// </summary>
        /// <value>
        /// The selected jsa status list.
        /// </value>
        public List<TorvalixJobStatus> SelectedJSAStatusList
        {
            // Replacing the list raises a change; adding to or removing from the same list does
            // not, because Set only compares references.
            get { return _selectedJSAStatusList; }
            set { Set(() => SelectedJSAStatusList, ref _selectedJSAStatusList, value); }
        }


        /// <summary>
        /// Gets or sets the shared object.
        /// </summary>
        /// <value>
        /// The shared object.
        /// </value>
        public object SharedObject
        {
            // Typed as object, so a receiver must cast it to whatever the opener put in and cope
            // with null.
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }

        }
    }
}
