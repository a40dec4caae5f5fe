/*
 * View model for one crew member in a crew list. It holds identity, rank and department fields,
 * plus fields for a non-crew attendee and flags for meeting attendance, understanding and
 * satisfaction. Every property raises change notification through Set. Changing IsSelected also
 * fires the OnSelected callback, so the owning list can react. The constructor that takes a
 * navigation context builds CrewName from the name parts and registers the validations for other
 * attendees. The parameterless constructor skips both.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class CrewDetailDummyEntityViewModel : BaseViewModel
    {
        /// <summary>
        /// Callback the owner assigns. It is invoked only when IsSelected actually changes, and
        /// Cleanup clears it.
        /// </summary>
        public Action OnSelected;
        // PROPERTIES
        #region PROPERTIES
        private string _crewId;
        private string _rankId;
        private string _deptId;
        private string _department;
        private string _departmentShortCode;
        private string _rank;
        private string _rankShortCode;
        private string _lastName;
        private string _firstName;
        private string _crewTempId;
        private string _otherIdentityNo;
        private string _otherCrewName;
        private string _otherPosition;
        private string _otherCompany;
        private bool _isDeleted;
        private bool _isSelected;
        private bool _isOtherAttendee;
        private string _crewName;
        private bool _isMeetingAttended;
        private bool _isInstructionUnderstood;
        private bool _isSatisfied;
        public string CrewId
        {
            get
            {
                return _crewId;
            }
            set
            {
                Set(() => CrewId, ref _crewId, value);
            }
        }
        public string RankId
        {
            get
            {
                return _rankId;
            }
            set
            {
                Set(() => RankId, ref _rankId, value);
            }
        }
        public string DeptId
        {
            get
            {
                return _deptId;
            }
            set
            {
                Set(() => DeptId, ref _deptId, value);
            }
        }
        public string Department
        {
            get
            {
                return _department;
            }
            set
            {
                Set(() => Department, ref _department, value);
            }
        }
        public string DepartmentShortCode
        {
            get
            {
                return _departmentShortCode;
            }
            set
            {
                Set(() => DepartmentShortCode, ref _departmentShortCode, value);
            }
        }
        public string Rank
        {
            get
            {
                return _rank;
            }
            set
            {
                Set(() => Rank, ref _rank, value);
            }
        }
        public string RankShortCode
        {
            get
            {
                return _rankShortCode;
            }
            set
            {
                Set(() => RankShortCode, ref _rankShortCode, value);
            }
        }
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                Set(() => LastName, ref _lastName, value);
            }
        }
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                Set(() => FirstName, ref _firstName, value);
            }
        }
        public string CrewTempId
        {
            get
            {
                return _crewTempId;
            }
            set
            {
                Set(() => CrewTempId, ref _crewTempId, value);
            }
        }
        public string OtherIdentityNo
        {
            get
            {
                return _otherIdentityNo;
            }
            set
            {
                Set(() => OtherIdentityNo, ref _otherIdentityNo, value);
            }
        }
        public string OtherCrewName
        {
            get
            {
                return _otherCrewName;
            }
            set
            {
                Set(() => OtherCrewName, ref _otherCrewName, value);
            }
        }
        public string OtherPosition
        {
            get
            {
                return _otherPosition;
            }
            set
            {
                Set(() => OtherPosition, ref _otherPosition, value);
            }
        }
        public string OtherCompany
        {
            get
            {
                return _otherCompany;
            }
            set
            {
                Set(() => OtherCompany, ref _otherCompany, value);
            }
        }
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                Set(() => IsDeleted, ref _isDeleted, value);
            }
        }
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set returns true only when the value differs from the stored one, so assigning
                // the same selection again does not fire OnSelected.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        public bool IsOtherAttendee
        {
            get
            {
                return _isOtherAttendee;
            }
            set
            {
                Set(() => IsOtherAttendee, ref _isOtherAttendee, value);
            }
        }

        public string CrewName
        {
            get
            {
                return _crewName;
            }
            set
            {
                Set(() => CrewName, ref _crewName, value);
            }
        }
        public bool IsMeetingAttended
        {
            get
            {
                return _isMeetingAttended;
            }
            set
            {
                Set(() => IsMeetingAttended, ref _isMeetingAttended, value);
            }
        }

        public bool IsInstructionUnderstood
        {
            get
            {
                return _isInstructionUnderstood;
            }
            set
            {
                Set(() => IsInstructionUnderstood, ref _isInstructionUnderstood, value);
            }
        }

        public bool IsSatisfied
        {
            get
            {
                return _isSatisfied;
            }
            set
            {
                Set(() => IsSatisfied, ref _isSatisfied, value);
            }
        }

        #endregion
        /// <summary>
        /// Runs no initialisation, so no validations are registered and CrewName is not computed.
        /// </summary>
        public CrewDetailDummyEntityViewModel()
        {
            
        }

        public CrewDetailDummyEntityViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            // Runs inside the constructor, before any object initializer sets LastName or
            // FirstName. On that path both are still null, so CrewName starts empty until a caller
            // assigns it.
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Joins the parts as "Last, First". LastName "X" with FirstName "Y" gives "X, Y",
            // LastName "X" alone gives "X", and FirstName "Y" alone gives ", Y". A whitespace-only
            // part counts as missing.
            CrewName = (!string.IsNullOrWhiteSpace(LastName) ? LastName : string.Empty) +
                      (!string.IsNullOrWhiteSpace(FirstName) ? ", " + FirstName : string.Empty);
            CreateValidations();
        }

        private void OnIsSelectedChanged()
        {
            RaiseOnSelected();
        }

        /// <summary>
        /// Does nothing when no callback has been assigned.
        /// </summary>
        private void RaiseOnSelected()
        {
            if (OnSelected != null)
            {
                OnSelected();
            }
        }

        /// <summary>
        /// Each rule reads the _isOtherAttendee field when it is evaluated. For a regular crew
        /// member the rule returns an empty string, meaning no error. For an other attendee it
        /// reports any company, name or position that is null, empty or whitespace.
        /// </summary>
        private void CreateValidations()
        {

            AddPropertyValidation(() => OtherCompany, () => _isOtherAttendee && string.IsNullOrWhiteSpace(OtherCompany) ? "Company cannot be blank." : string.Empty);
            AddPropertyValidation(() => OtherCrewName, () => _isOtherAttendee && string.IsNullOrWhiteSpace(OtherCrewName) ? "Name cannot be blank." : string.Empty);
            AddPropertyValidation(() => OtherPosition, () => _isOtherAttendee && string.IsNullOrWhiteSpace(OtherPosition) ? "Position cannot be blank." : string.Empty);
        }
        public override void Cleanup()
        {
            // Clears the owner's callback so that later selection changes reach no handler.
            OnSelected = null;
            base.Cleanup();
        }
    }
}
