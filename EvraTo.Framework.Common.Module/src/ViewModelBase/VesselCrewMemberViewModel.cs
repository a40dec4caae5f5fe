/*
 * Wraps a VesselCrewMember entity for editing, passing its date properties through to the entity
 * and raising change notifications for bound views. Changing the department points the rank lookup
 * at that department, clears the chosen rank and looks up the department's display name. Choosing
 * a rank copies its id and description onto the crew member. Two groups of validation rules are
 * defined: one for a from/to date range that must start on or after the sign-on date, and one for
 * the crew member's own fields. Cleanup releases the external callback, the rank lookup and the
 * department list before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCrewMemberViewModel : BaseEntityWrapper<VesselCrewMember>
    {
        /// <summary>
        /// Optional callback that RaiseCommandChanges invokes before the base command refresh, so
        /// an owning view model can refresh its own commands too.
        /// </summary>
        public Action ExternalRaiseCommand;
        private DateTime _mininumFromdate;
        private DateTime? _selectedFromDate;
        private DateTime? _selectedToDate;
        private bool _isOnWatch;
        private RankLookupControlViewModel _rankLookup;
        private bool _isRankLookupReadOnly;
        private List<Lookup> _departmentList;
        private string _status;
        #region Properties

        public DateTime? DateOfBirth
        {
            get { return Entity?.DateOfBirth; }
            // With no entity attached the setter does nothing, not even a notification. An equal
            // value skips the dirty mark but still raises PropertyChanged so bound controls
            // refresh.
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

        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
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
            get { return Entity?.EndDate; }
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
        #endregion
        #region Method

        /// <summary>
        /// Sets the rank lookup's DepartmentId to the new department and clears its selection, so a
        /// rank chosen under the previous department does not stay selected.
        /// </summary>
        private void OnDepIdChanged()
        {
            if (RankLookup != null)
            {
                RankLookup.DepartmentId = DepId;
                RankLookup.SelectedItem = null;
            }

            if (DepartmentList != null)
            {
                // Takes the first department whose Identifier matches DepId; when none matches,
                // DepartmentName becomes null.
                DepartmentName = DepartmentList.Where(x => x.Identifier == DepId).FirstOrDefault()?.Description;
            }

        }

        protected override void RaiseCommandChanges()
        {
            if (ExternalRaiseCommand != null)
            {
                ExternalRaiseCommand();
            }

            base.RaiseCommandChanges();
        }

        private void SelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
            RankLookup.SelectedItem = selectedRank;
            // A null selection, or one with no Entity, clears both RnkId and Designation together.
            RnkId = selectedRank?.Entity != null ? selectedRank.Entity.RankId : null;
            Designation = selectedRank?.Entity != null ? selectedRank.Entity.RankDescription : null;
        }
        private void CreateValidationRules()
        {

            // From date is required; the checks then run in order and return the first failure, so
            // with sign-on 10 Mar, from 5 Mar and to 1 Mar only the sign-on message is reported.
            // An empty string is returned when every check passes.
            AddPropertyValidation(() => SelectedFromDate, () =>
            {
                string response = string.Empty;

                if (!SelectedFromDate.HasValue)
                {
                    response = "From date cannot be blank.";
                }
                else
                {
                    if (SelectedFromDate.HasValue && StartDate.HasValue && SelectedFromDate.Value < StartDate.Value)
                    {
                        return "From date should be greater than sign on date.";
                    }

                    if (SelectedFromDate.HasValue && SelectedToDate.HasValue && SelectedFromDate.Value > SelectedToDate.Value)
                    {
                        return "From date cannot be greater than To Date.";
                    }

                }

                return response;
            });

            // To date is required and must not precede the from date; an equal from and to date
            // passes.
            AddPropertyValidation(() => SelectedToDate, () =>
             {
                 string response = string.Empty;

                 if (!SelectedToDate.HasValue)
                 {
                     response = "To date cannot be blank.";
                 }
                 else
                 {
                     if (SelectedFromDate.HasValue && SelectedToDate.HasValue && SelectedFromDate.Value > SelectedToDate.Value)
                     {
                         return "To date cannot be less than From date.";
                     }

                 }

                 return response;
             });
        }

        private void EditCrewValidations()
        {
            AddPropertyValidation(() => FirstName, () => string.IsNullOrWhiteSpace(FirstName) ? "First name cannot be blank." : string.Empty);
            AddPropertyValidation(() => Surname, () => string.IsNullOrWhiteSpace(Surname) ? "Last name cannot be blank." : string.Empty);
            // Every rule here returns a message when its field is blank and an empty string
            // otherwise.
            AddPropertyValidation(() => DateOfBirth, () => !DateOfBirth.HasValue ? "Date of birth cannot be blank." : string.Empty);
            AddPropertyValidation(() => RnkId, () => string.IsNullOrWhiteSpace(RnkId) ? "Please enter rank; this field cannot be left blank." : string.Empty);
            AddPropertyValidation(() => DepId, () => string.IsNullOrWhiteSpace(DepId) ? "Department cannot be blank." : string.Empty);
            AddPropertyValidation(() => NatId, () => string.IsNullOrWhiteSpace(NatId) ? "Nationality cannot be blank." : string.Empty);
            // Sign-on and sign-off dates are both required and each checks the same ordering, so
            // with sign-on 1 May and sign-off 30 Apr both fields report an error. Equal dates
            // pass.
            AddPropertyValidation(() => StartDate, () =>
             {
                 string response = string.Empty;

                 if (!StartDate.HasValue)
                 {
                     response = "Sign on date cannot be blank.";
                 }
                 else
                 {
                     if (EndDate.HasValue && StartDate.HasValue && StartDate.Value > EndDate.Value)
                     {
                         return "Sign on date cannot be greater than the sign off date.";
                     }

                 }

                 return response;
             });

            AddPropertyValidation(() => EndDate, () =>
            {
                string response = string.Empty;

                if (!EndDate.HasValue)
                {
                    response = "Sign off date cannot be blank.";
                }
                else
                {
                    if (StartDate.HasValue && EndDate.HasValue && EndDate.Value < StartDate.Value)
                    {
                        return "Sign off date cannot be lesser than the sign on date.";
                    }

                }

                return response;
            });
        }

        public override void Cleanup()
        {
            // Dropping the delegate releases the reference to its target object.
            if (ExternalRaiseCommand != null)
            {
                ExternalRaiseCommand = null;
            }
           
            // The lookup's items are cleaned up and cleared before its own Cleanup runs, and the
            // property is nulled afterwards so later calls such as OnDepIdChanged skip it.
            if (RankLookup != null)
            {
                RankLookup.CleanupItems();
                RankLookup.Clear();
                RankLookup.Cleanup();
                RankLookup = null;
            }
            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion
    }
}
