/*
 * Holds the display state of one workflow stage: its tracker status, who is responsible, when it
 * was reopened and by whom, and its list of workflow roles. Every property writes through
 * MvvmLight's Set, which raises a change notification only when the new value differs from the
 * stored one, so bound views update on real changes only. The one action, ViewRemarkCommand, opens
 * a dialog that shows a given text under the title "Remark". Cleanup releases the sub-status, the
 * cached command and the roles list before handing over to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class Stats : BaseViewModel
	{
		#region fields

		/// <summary>
		/// Both tracker statuses start out as NotStarted, so a fresh instance reads as not started
		/// until a loader assigns real values.
		/// </summary>
		private Enumerations.TrackerStatus _trackerStatus = Enumerations.TrackerStatus.NotStarted;
        private Enumerations.TrackerStatus _currentStatus = Enumerations.TrackerStatus.NotStarted;
        /// <summary>
        /// Typed as object, so any value can be stored here; nothing in this class reads it except
        /// Cleanup.
        /// </summary>
        private object _subStatus;
        private int _statusNumber;
        private int _alternationCount;
        private string _Status;
        private DateTime? _statusDate;
        private int _stagePriority;
        private string _responsiblePerson;
        private string _responsibleRole;
        private VesEPermitStatus _statusEnum;
        private string _roleIdentifier;
        private bool _isReopened;
        private string _reopenRoleId;
        private string _reopenRoleName;
        private string _reopenUpdateBy;
        private DateTime? _reopenedDate;
        private string _description;
        private DataServices.Shared.Enumerations.Vessel.PMSRequestStatus? _pmsRequestStatus;
        private string _comments;
        private bool _showFirstScenario;
        private List<WorkFlowDetailResponse> _rolesList;
        private RelayCommand<string> _viewRemarkCommand;

		#endregion

		#region properties

		/// <summary>
		/// Setting null through this property in Cleanup raises a change notification, unlike
		/// writing the field directly.
		/// </summary>
		public object SubStatus
        {
            get { return _subStatus; }
            set
            {
                Set(() => SubStatus, ref _subStatus, value);
            }
        }

        public int StatusNumber
        {
            get { return _statusNumber; }
            set
            {
                Set(() => StatusNumber, ref _statusNumber, value);
            }
        }

        public int AlterationCount
        {
            get { return _alternationCount; }
            set
            {
                Set(() => AlterationCount, ref _alternationCount, value);
            }
        }

        public string Status
        {
            get { return _Status; }
            set
            {
                Set(() => Status, ref _Status, value);
            }
        }

        public DateTime? StatusDate
        {
            get { return _statusDate; }
            set
            {
                Set(() => StatusDate, ref _statusDate, value);
            }
        }

        public int StagePriority
        {
            get { return _stagePriority; }
            set
            {
                Set(() => StagePriority, ref _stagePriority, value);
            }
        }
        public Enumerations.TrackerStatus TrackerStatus
        {
			get { return _trackerStatus; }
			set
			{
				Set(() => TrackerStatus, ref _trackerStatus, value);
			}
		}

        public string ResponsiblePerson
        {
            get { return _responsiblePerson; }
            set
            {
                Set(() => ResponsiblePerson, ref _responsiblePerson, value);
            }
        }

        public string ResponsibleRole
        {
            get { return _responsibleRole; }
            set { Set(() => ResponsibleRole, ref _responsibleRole, value); }
        }

        public Enumerations.TrackerStatus CurrentStatus
        {
            get { return _currentStatus; }
            set { Set(() => CurrentStatus, ref _currentStatus, value); }
        }

        public VesEPermitStatus StatusEnum
        {
            get { return _statusEnum; }
            set { Set(() => StatusEnum, ref _statusEnum, value); }
        }

        public string RoleIdentifier
        {
            get { return _roleIdentifier; }
            set { Set(() => RoleIdentifier, ref _roleIdentifier, value); }
        }

        public bool IsReopened
        {
            get { return _isReopened; }
            set { Set(() => IsReopened, ref _isReopened, value); }
        }
        public string ReopenRoleId
        {
            get { return _reopenRoleId; }
            set { Set(() => ReopenRoleId, ref _reopenRoleId, value); }
        }
        public string ReopenRoleName
        {
            get { return _reopenRoleName; }
            set { Set(() => ReopenRoleName, ref _reopenRoleName, value); }
        }
        public string ReopenUpdateBy
        {
            get { return _reopenUpdateBy; }
            set { Set(() => ReopenUpdateBy, ref _reopenUpdateBy, value); }
        }
        public DateTime?  ReopenedDate
        {
            get { return _reopenedDate; }
            set { Set(() => ReopenedDate, ref _reopenedDate, value); }
        }
        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }
        public DataServices.Shared.Enumerations.Vessel.PMSRequestStatus? PmsRequestStatus
        {
            get { return _pmsRequestStatus; }
            set { Set(() => PmsRequestStatus, ref _pmsRequestStatus, value); }
        }
        public string Comments
        {
            get { return _comments; }
            set { Set(() => Comments, ref _comments, value); }
        }

        public bool ShowFirstScenario
        {
            get { return _showFirstScenario; }
            set { Set(() => ShowFirstScenario, ref _showFirstScenario, value); }
        }

        public List<WorkFlowDetailResponse> RolesList
        {
            get { return _rolesList; }
            set { Set(() => RolesList, ref _rolesList, value); }
        }

        /// <summary>
        /// The command is built on first read and cached in the field; because Cleanup drops the
        /// cached instance, a read after Cleanup builds a new one bound to ViewRemark.
        /// </summary>
        public RelayCommand<string> ViewRemarkCommand
        {
            get { return _viewRemarkCommand ?? (_viewRemarkCommand = new RelayCommand<string>(ViewRemark)); }
        }

		#endregion

		#region constructors

		/// <summary>
		/// The context is passed to the base class; ViewRemark later navigates with this view
		/// model's NavigationContext.
		/// </summary>
		public Stats(INavigationContext context) : base(context){}

		#endregion    

		#region methods

		/// <summary>
		/// Wraps the text passed as the command parameter into a PMSNavigationParameter as
		/// JobDescription, sets the title to "Remark", and asks the planned maintenance navigation
		/// service to show the awaiting-approval job description dialog in this view model's
		/// navigation context.
		/// </summary>
		private void ViewRemark(string jobDescription)
        {
            var parameter = new PMSNavigationParameter() { JobDescription = jobDescription };
            parameter.Title = "Remark";
            if (parameter != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalJobDescriptionDialogView(
                    this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Drops this object's own references first and calls the base Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (SubStatus != null)
            {
                SubStatus = null;
            }
            if (_viewRemarkCommand != null)
            {
                _viewRemarkCommand = null;
            }
            // The roles list is cleared and released only when it holds at least one item; an
            // empty list stays referenced.
            if (this._rolesList != null)
            {
                if (this._rolesList.Any())
                {
                    // Clearing before nulling empties the list object itself, so any other holder
                    // of the same list reference also sees it empty.
                    this._rolesList.Clear();
                    this._rolesList = null;
                }   
            }
          

            base.Cleanup();
        }

		#endregion
	}
}
