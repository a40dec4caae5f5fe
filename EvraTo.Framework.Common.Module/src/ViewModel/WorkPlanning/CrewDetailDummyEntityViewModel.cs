/*
 * Holds one crew row as plain bindable fields instead of wrapping an entity. The fields cover crew
 * identity, rank and department, details for an attendee from outside the crew, and flags for
 * deletion, selection, meeting attendance, understanding and satisfaction. Each property stores
 * through Set, and IsSelected additionally calls OnIsSelectedChanged when its value changes.
 * OnInitialised derives CrewName from the name fields and registers validation rules that demand
 * the outside attendee's details only when IsOtherAttendee is set.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class CrewDetailDummyEntityViewModel : BaseViewModel
    {
        

        /// <summary>
        /// Parameterless callback raised through RaiseOnSelected; as a public field, subscribers
        /// can replace or combine handlers directly.
        /// </summary>
        public Action OnSelected;

        
        private string _crewId;
        public string CrewId
        {
            get { return _crewId; }
            set { Set(() => this.CrewId, ref _crewId, value); }
        }

        private string _rankId;
        public string RankId
        {
            get { return _rankId; }
            set { this.Set(() => this.RankId, ref _rankId, value); }
        }

        private string _deptId;
        public string DeptId
        {
            get { return _deptId; }
            set { this.Set(() => this.DeptId, ref _deptId, value); }
        }

        private string _department;
        public string Department
        {
            get { return _department; }
            set { this.Set(() => this.Department, ref _department, value); }
        }

        private string _departmentShortCode;
        public string DepartmentShortCode
        {
            get { return _departmentShortCode; }
            set { this.Set(() => this.DepartmentShortCode, ref _departmentShortCode, value); }
        }

        private string _rank;
        public string Rank
        {
            get { return _rank; }
            set { this.Set(() => this.Rank, ref _rank, value); }
        }

        private string _rankShortCode;
        public string RankShortCode
        {
            get { return _rankShortCode; }
            set { this.Set(() => this.RankShortCode, ref _rankShortCode, value); }
        }

        private string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set { this.Set(() => this.LastName, ref _lastName, value); }
        }

        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set { this.Set(() => this.FirstName, ref _firstName, value); }
        }

        private string _crewTempId;
        public string CrewTempId
        {
            get { return _crewTempId; }
            set { this.Set(() => this.CrewTempId, ref _crewTempId, value); }
        }

        private string _otherIdentityNo;
        public string OtherIdentityNo
        {
            get { return _otherIdentityNo; }
            set { this.Set(() => this.OtherIdentityNo, ref _otherIdentityNo, value); }
        }

        private string _otherCrewName;
        public string OtherCrewName
        {
            get { return _otherCrewName; }
            set { this.Set(() => this.OtherCrewName, ref _otherCrewName, value); }
        }

        private string _otherPosition;
        public string OtherPosition
        {
            get { return _otherPosition; }
            set { this.Set(() => this.OtherPosition, ref _otherPosition, value); }
        }

        private string _otherCompany;
        public string OtherCompany
        {
            get { return _otherCompany; }
            set { this.Set(() => this.OtherCompany, ref _otherCompany, value); }
        }

        private bool _isDeleted;
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { this.Set(() => this.IsDeleted, ref _isDeleted, value); }
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            // OnIsSelectedChanged runs only when Set reports that the stored value actually
            // changed, so re-assigning the same selection does not call it.
            set { if (Set(() => this.IsSelected, ref _isSelected, value)) { this.OnIsSelectedChanged(); } }
        }

        private bool _isOtherAttendee;
        /// <summary>
        /// Drives all three validation rules: blank outside-attendee fields are reported only while
        /// this is true.
        /// </summary>
        public bool IsOtherAttendee
        {
            get { return _isOtherAttendee; }
            set { this.Set(() => this.IsOtherAttendee, ref _isOtherAttendee, value); }
        }

        private string _crewName;
        public string CrewName
        {
            get { return _crewName; }
            set { Set(() => this.CrewName, ref _crewName, value); }
        }

        private bool _isMeetingAttended;
        public bool IsMeetingAttended
        {
            get { return _isMeetingAttended; }
            set { this.Set(() => this.IsMeetingAttended, ref _isMeetingAttended, value); }
        }

        private bool _isInstructionUnderstood;
        public bool IsInstructionUnderstood
        {
            get { return _isInstructionUnderstood; }
            set { this.Set(() => this.IsInstructionUnderstood, ref _isInstructionUnderstood, value); }
        }

        private bool _isSatisfied;
        public bool IsSatisfied
        {
            get { return _isSatisfied; }
            set { this.Set(() => this.IsSatisfied, ref _isSatisfied, value); }
        }
        /// <summary>
        /// CrewName joins the names as "Last, First": LastName "Doe" and FirstName "Jo" give "Doe,
        /// Jo"; with only LastName it is "Doe"; with only FirstName the separator still comes
        /// first, giving ", Jo"; with neither it is empty. The names are read once here, so later
        /// changes to LastName or FirstName leave CrewName as it was.
        /// </summary>
        private void OnInitialised()
        {
            this.CrewName = (!string.IsNullOrWhiteSpace(this.LastName) ? this.LastName : string.Empty) + (!string.IsNullOrWhiteSpace(this.FirstName) ? ", " + this.FirstName : string.Empty);
            this.CreateValidations();
        }

        /// <summary>
        /// Raises OnSelected only when a handler is attached, so calling it with no subscriber does
        /// nothing.
        /// </summary>
        private void RaiseOnSelected()
        {
            if (this.OnSelected != null)
            {
                this.OnSelected();
            }
        }

        /// <summary>
        /// Each rule returns a message only when the row is an outside attendee and its field is
        /// null, empty or whitespace; for crew rows, or filled fields, it returns string.Empty. For
        /// example, IsOtherAttendee true with OtherCompany "  " yields "Company cannot be blank."
        /// </summary>
        private void CreateValidations()
        {
            this.AddPropertyValidation(() => this.OtherCompany, () => (this._isOtherAttendee && String.IsNullOrWhiteSpace(this.OtherCompany)) ? "Company cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.OtherCrewName, () => (this._isOtherAttendee && String.IsNullOrWhiteSpace(this.OtherCrewName)) ? "Name cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.OtherPosition, () => (this._isOtherAttendee && String.IsNullOrWhiteSpace(this.OtherPosition)) ? "Position cannot be blank." : string.Empty);
        }


    }
}
