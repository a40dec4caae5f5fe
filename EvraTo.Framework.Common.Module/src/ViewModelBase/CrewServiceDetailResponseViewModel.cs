/*
 * Binds the sign-on and sign-off dates, date of birth and rank sequence number of a
 * CrewServiceDetailResponse, and declares the validation rules and teardown around them. Each
 * property reads from and writes to Entity, marks the wrapper dirty only on a real change, and
 * notifies whenever an entity is present. CreateValidations registers the date-range rules, and
 * PotentialMatchesValidations adds the department and rank rules. Cleanup drops the callbacks and
 * the rank lookup before handing over to the base class.
 */
#region Using Directives

using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewServiceDetailResponseViewModel : BaseEntityWrapper<CrewServiceDetailResponse>
    {
        #region Properties

        private Action OnChanged;
        private Action<CrewServiceDetailResponse, bool> OnCheckBoxCheck;

        private string _newRankDescription;
        private string _newDepartmentSelected;
        private bool _isDateReadOnly;
        private bool _isChecked;
        private bool _isRankLookupReadOnly;
        private Lookup _selectedDepartment;
        /// <summary>
        /// Owned by this view model: Cleanup empties it, cleans it up and then releases the
        /// reference.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;

        public DateTime? StartDate
        {
            get
            {
                return Entity?.StartDate ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return Entity?.EndDate ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public DateTime? DateOfBirth
        {
            get
            {
                return Entity?.DateOfBirth ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }
        private bool _isPcnNumberChanged;
        private bool _isNameChanged;
        private bool _isRankChanged;
        public int? RankSequenceNumber
        {
            get
            {
                return Entity?.RankSequenceNumber ?? default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Registers the paired date rules, each property checked against the other, so an inverted
        /// range shows an error on both fields. With sign on on the 10th and sign off on the 5th,
        /// StartDate reports it is greater and EndDate reports it is lesser. Equal dates pass both
        /// checks.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => StartDate, () =>
            {
                var error = string.Empty;

                // A blank date always errors. The order check runs only when both dates are set,
                // so a missing partner date never causes a range error.
                if (StartDate == null)
                    error = "Sign on date cannot be blank.";
                else if (EndDate != null && StartDate > EndDate)
                    error = "Sign on date cannot be greater than the sign off date.";

                // An empty string means the property is valid.
                return error;
            });

            AddPropertyValidation(() => EndDate, () =>
            {
                var error = string.Empty;

                if (EndDate == null)
                    error = "Sign off date cannot be blank.";
                else if (StartDate != null && EndDate < StartDate)
                    error = "Sign off date cannot be lesser than the sign on date.";

                return error;
            });
        }

        /// <summary>
        /// Adds the department and rank rules on top of whatever rules are already registered.
        /// </summary>
        public void PotentialMatchesValidations()
        {
            AddPropertyValidation(() => SelectedDepartment, () => SelectedDepartment == null ? "Department cannot be blank." : string.Empty);
            // The rank rule passes when RankLookup itself is null. It fails only when a lookup
            // exists with nothing selected.
            AddPropertyValidation(() => RankLookup, () => RankLookup != null && RankLookup.SelectedItem == null ? "Please enter rank; this field cannot be left blank." : string.Empty);
        }

        #endregion

        #region CleanUp

        private string _crewPlanningStatusShortCode;
        private KPI _crewPlanningStatusColour;
        private string _crewPlanningStatusDescription;


        /// <summary>
        /// Releases the callbacks, the selected department and the rank lookup, then calls
        /// base.Cleanup last, so the base teardown runs after this class has let go of its own
        /// references.
        /// </summary>
        public override void Cleanup()
        {
            if (OnChanged != null)
            {
                OnChanged = null;
            }

            if (OnCheckBoxCheck != null)
            {
                OnCheckBoxCheck = null;
            }

            if (SelectedDepartment != null)
            {
                SelectedDepartment = null;
            }

            if (RankLookup != null)
            {
                // The lookup is emptied and cleaned up before the reference is dropped, since once
                // the field is null nothing here can reach it again.
                RankLookup.CleanupItems();
                RankLookup.Clear();
                RankLookup.Cleanup();

                RankLookup = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
