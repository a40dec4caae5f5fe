/*
 * Wraps a JSAAttributeDetail entity so a permit row can be edited and validated in a bound view.
 * Most properties forward straight to the entity, mark it dirty only when the value really
 * changes, and raise PropertyChanged every time. Each combined permit-request and validity
 * date-time is split into a date field and a time field when the object is built, and edits to
 * either part are joined back into the entity. CreateValidations registers one set of rules, and
 * ResetValidationsForCloseJob swaps in stricter ones that require the validity values. The owning
 * code supplies the duplicate-check and delete callbacks, which Cleanup detaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JSAAttributeDetailViewModel : BaseEntityWrapper<JSAAttributeDetail>
    {
        #region **Private Variable**
        /// <summary>
        /// Guards CreateValidations and RemoveValidations so the eight rules are added only once
        /// and removed only when they were added; ResetValidationsForCloseJob does not change this
        /// flag.
        /// </summary>
        private bool _hasValidations;
        /// <summary>
        /// Invoked by DeletePermit with this instance, and only when the command parameter is true.
        /// </summary>
        public Action<JSAAttributeDetailViewModel> OnPermitDeleted;
        /// <summary>
        /// Queried by the JslId validation rule through IsDuplicateType; while it is null, no
        /// duplicate is reported.
        /// </summary>
        public Func<JSAAttributeDetailViewModel, bool> IsDuplicateTypeExist;
        /// <summary>
        /// Job bounds set from outside through ProposedStartDate and EstimatedEndDate; they are not
        /// stored in the entity and are read only by the validation rules.
        /// </summary>
        private DateTime? _proposedStartDate; 
        private bool _editmode;
        private DateTime? _estimatedEndDate;
        private bool _isDuplicate;
        /// <summary>
        /// Lookup list that UpdateOther searches by Identifier to copy a permit type's Description
        /// into Other.
        /// </summary>
        private List<LookupViewModel> _permitTypeList;
        private bool _isDescriptionRequired;
        /// <summary>
        /// Date-only and time-only parts of the entity's combined values: a date part holds
        /// midnight of its day, and a time part holds today's date with the stored time of day.
        /// </summary>
        private DateTime? _validityFromDate;
        private DateTime? _validityFromTime;
        private DateTime? _validityToDate;
        private DateTime? _validityToTime;
        private DateTime? _permitRequestDate;
        private DateTime? _permitRequestTime;
        /// <summary>
        /// Set in OnInitialised to true only when the entity had no value for that date-time.
        /// </summary>
        private bool _canEditValidityToDateTime;
        private bool _canEditValidityFromDateTime;
        private string _param1;
        #endregion

        #region **Public Entity Mapping Variable with Validation**

        /// <summary>
        /// Gets or sets whether the attribute is shown for editing.
        /// </summary>
        public bool EditMode
        {
            get { return _editmode; }
            set { Set(() => EditMode, ref _editmode, value); }
        }

        /// <summary>
        /// Sets and gets the JadId. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string JadId
        {
            get
            {
                return Entity == null ? null : Entity.JadId;
            }
            set
            {
                // With no entity the setter returns at once and raises no notification; the same
                // pattern repeats in every entity-backed property below.
                if (Entity == null)
                    return;

                // Comparing first keeps an unchanged value from marking the entity dirty, while
                // PropertyChanged below still fires either way.
                if (!Equals(Entity.JadId, value))
                {
                    Entity.JadId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JadId);
            }
        }
        
        /// <summary>
        /// Sets and gets the JobId. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string JobId
        {
            get
            {
                return Entity == null ? null : Entity.JobId;
            }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JobId, value))
                {
                    Entity.JobId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobId);
            }
        }
        
        /// <summary>
        /// Sets and gets the JslId. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string JslId
        {
            get
            {
                return Entity == null ? null : Entity.JslId;
            }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JslId, value))
                {
                    Entity.JslId = value;
                    AddConditionalIsDirty();
                    // A partial method, so when no other part of the class implements it the call
                    // does nothing; it runs only on a real change, after the dirty mark.
                    OnJslIdChanged();
                }
                RaisePropertyChanged(() => JslId);
            }
        }
        
        /// <summary>
        /// Sets and gets the Other. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Other
        {
            get
            {
                return Entity == null ? null : Entity.Other;
            }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.Other, value))
                {
                    Entity.Other = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Other);
            }
        }
        
        /// <summary>
        /// Sets and gets the IsDeleted. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                // Reports false, not an error, when there is no entity.
                return Entity != null && Entity.IsDeleted;
            }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }
        
        /// <summary>
        /// Sets and gets the PermitNumber. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string PermitNumber
        {
            get
            {
                return Entity == null ? null : Entity.PermitNumber;
            }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.PermitNumber, value))
                {
                    Entity.PermitNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PermitNumber);
            }
        }

        /// <summary>
        /// Sets and gets the ValidityFromDateTime. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime? ValidityFromDateTime
        {
            get
            {
                return Entity == null ? null : Entity.ValidityFromDateTime;
            }
            set
            {
                if (Entity == null)
                    return;

                // Setting this directly does not refresh ValidityFromDate or ValidityFromTime;
                // those fields are filled from the entity value only in OnInitialised.
                if (!Equals(Entity.ValidityFromDateTime, value))
                {
                    Entity.ValidityFromDateTime = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ValidityFromDateTime);
            }
        }

        /// <summary>
        /// Sets and gets the ValidityToDateTime. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime? ValidityToDateTime
        {
            get
            {
                return Entity == null ? null : Entity.ValidityToDateTime;
            }
            set
            {
                if (Entity == null)
                    return;

                // As with the From value, writing here leaves ValidityToDate and ValidityToTime as
                // they were.
                if (!Equals(Entity.ValidityToDateTime, value))
                {
                    Entity.ValidityToDateTime = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ValidityToDateTime);
            }
        }
        
        /// <summary>
        /// Sets and gets the PermitRequestDateTime. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime? PermitRequestDateTime
        {
            get
            {
                return Entity == null ? null : Entity.PermitRequestDateTime;
            }
            set
            {
                if (Entity == null)
                    return;

                // Assigned by UpdatePermitRequestDateTime whenever both the request date and time
                // parts are present.
                if (!Equals(Entity.PermitRequestDateTime, value))
                {
                    Entity.PermitRequestDateTime = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PermitRequestDateTime);
            }
        }
        
        /// <summary>
        /// Sets and gets the AttributeType. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AttributeType
        {
            get
            {
                return Entity == null ? null : Entity.AttributeType;
            }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.AttributeType, value))
                {
                    Entity.AttributeType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AttributeType);
            }
        }
        
        /// <summary>
        /// Sets and gets the AttributeName. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string AttributeName
        {
            get
            {
                return Entity == null ? null : Entity.AttributeName;
            }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.AttributeName, value))
                {
                    Entity.AttributeName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AttributeName);
            }
        }
        
        /// <summary>
        /// Sets and gets the SortOrder. Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int? SortOrder
        {
            get
            {
                return Entity == null ? null : Entity.SortOrder;
            }
            set
            {
                if (Entity == null)
                    return;

                // Equals on the boxed nullable int treats null and null as equal, so clearing an
                // already empty order does not mark the entity dirty.
                if (!Equals(Entity.SortOrder, value))
                {
                    Entity.SortOrder = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SortOrder);
            }
        }
        #endregion

        /// <summary>
        /// Runs at the end of every constructor, after the base has taken the entity, to fill the
        /// split fields from the stored combined values and then attach the validation rules.
        /// </summary>
        private void OnInitialised()
        {
            // A stored request at 14:30 gives a date part at midnight of that day and a time part
            // of today at 14:30.
            if (PermitRequestDateTime != null && PermitRequestDateTime.HasValue)
            {
                // This goes through the property setters. The date setter runs
                // UpdatePermitRequestDateTime while the time is still null, so nothing is
                // combined. The time setter then joins the two back into the same instant, which
                // Equals finds unchanged, so the entity is not marked dirty.
                PermitRequestDate = PermitRequestDateTime.Value.Date;
                PermitRequestTime = DateTime.Today.Add(PermitRequestDateTime.Value.TimeOfDay);
            }

            if (ValidityToDateTime != null && ValidityToDateTime.HasValue)
            {
                // The backing fields are written directly, with manual notifications. Going
                // through ValidityToDate's setter would run UpdateValidityToDateTime while the
                // time is still null and rewrite the entity value to midnight before the time part
                // was restored.
                _validityToDate = ValidityToDateTime.Value.Date;
                RaisePropertyChanged(() => ValidityToDate);
                _validityToTime = DateTime.Today.Add(ValidityToDateTime.Value.TimeOfDay);
                RaisePropertyChanged(() => ValidityToTime);
            }

            if (ValidityFromDateTime != null && ValidityFromDateTime.HasValue)
            {
                _validityFromDate = ValidityFromDateTime.Value.Date;
                RaisePropertyChanged(() => ValidityFromDate);
                _validityFromTime = DateTime.Today.Add(ValidityFromDateTime.Value.TimeOfDay);
                RaisePropertyChanged(() => ValidityFromTime);
            }

            // Editing a validity bound is allowed only when the entity had no value for it when
            // this object was built.
            CanEditValidityFromDateTime = !ValidityFromDateTime.HasValue;
            CanEditValidityToDateTime = !ValidityToDateTime.HasValue;
            // Called last so the rules see the split fields already filled.
            CreateValidations();
        }

        #region **Commands**

        private RelayCommand<bool?> _deletePermitCommand;
        
        public RelayCommand<bool?> DeletePermitCommand
        {
            // Built lazily on first access; after Cleanup clears the field, the next access builds
            // a new command.
            get { return _deletePermitCommand ?? (_deletePermitCommand = new RelayCommand<bool?>(DeletePermit)); }
        }
        #endregion

        #region **Private Methods**

        /// <summary>
        /// Public despite its region. It first drops any existing rule on Other so repeated calls
        /// never stack rules. It then either makes the description mandatory for the Other type or
        /// copies the chosen type's lookup description. When PermitTypeList is null and the type is
        /// not Other, both Other and IsDescriptionRequired keep their previous values.
        /// </summary>
        public void UpdateOther()
        {
            RemovePropertyValidation(() => Other);
            if (JslId == CommonModuleConstants.OtherID)
            {
                // For the other type the description is cleared and made mandatory. The added rule
                // fails when Other is blank.
                Other = "";
                IsDescriptionRequired = true;
                AddPropertyValidation(() => Other, () => string.IsNullOrWhiteSpace(Other) ? "Permit description cannot be blank" : string.Empty);
            }

            if (JslId != CommonModuleConstants.OtherID && PermitTypeList != null)
            {
                // The Any check means FirstOrDefault finds a match, so Description is never read
                // from null; with no match, Other keeps its previous text.
                if (PermitTypeList.Any(permit => permit.Identifier == JslId))
                {
                    Other = PermitTypeList.FirstOrDefault(x => x.Identifier == JslId).Description;
                }
                IsDescriptionRequired = false;
            }
        }

        /// <summary>
        /// Joins the parts only when both are present; clearing either part leaves the entity value
        /// as it was. A date part at midnight plus a time part of today at 09:15 gives that date at
        /// 09:15, and the time part's own date is discarded.
        /// </summary>
        private void UpdatePermitRequestDateTime()
        {
            if (PermitRequestDate.HasValue && PermitRequestDate != null && PermitRequestTime.HasValue && PermitRequestTime != null)
            {
                PermitRequestDateTime = PermitRequestDate.Value.Date + PermitRequestTime.Value.TimeOfDay;
            }
        }

        private void UpdateValidityToDateTime()
        {
            // Clearing the date clears the combined value and the time part together.
            if (ValidityToDate == null)
            {
                ValidityToDateTime = null;
                // Writing the field and raising the notification by hand avoids re-entering this
                // method through the ValidityToTime setter.
                _validityToTime = null;
                RaisePropertyChanged(() => ValidityToTime);
            }
            else
            {
                if (ValidityToTime == null)
                {
                    // A date with no time gives midnight of that date, so a date picked alone
                    // already yields a combined value.
                    ValidityToDateTime = ValidityToDate.Value.Date;
                }
                else
                {
                    ValidityToDateTime = ValidityToDate.Value.Date + ValidityToTime.Value.TimeOfDay;
                }
            }
        }

        /// <summary>
        /// Mirrors UpdateValidityToDateTime for the From bound: no date clears both the combined
        /// value and the time part, and a date without a time gives midnight.
        /// </summary>
        private void UpdateValidityFromDateTime()
        {
            if (ValidityFromDate == null)
            {
                ValidityFromDateTime = null;
                _validityFromTime = null;
                RaisePropertyChanged(() => ValidityFromTime);
            }
            else
            {
                if (ValidityFromTime == null)
                {
                    ValidityFromDateTime = ValidityFromDate.Value.Date;
                }
                else
                {
                    ValidityFromDateTime = ValidityFromDate.Value.Date + ValidityFromTime.Value.TimeOfDay;
                }
            }
        }

        /// <summary>
        /// Creates the validations.
        /// </summary>
        public void CreateValidations()
        {
            if (!_hasValidations)
            {
                // Each rule returns an empty string when valid or a message otherwise. In the
                // nested checks the first failing condition's message wins. Here a null type is
                // reported before the duplicate callback is asked.
                AddPropertyValidation(() => JslId, () => JslId == null ? "Permit type cannot be blank" : IsDuplicateType() ? "Same permit with same permit number already exist" : string.Empty);
                AddPropertyValidation(() => PermitNumber, () => string.IsNullOrWhiteSpace(PermitNumber) ? "Permit number cannot be blank" : string.Empty);

                // A missing request date is an error. It is then checked against the job end date
                // (by calendar day only), then against ValidityFromDate, then against
                // ValidityToDate, each comparison skipped when the other value is null.
                AddPropertyValidation(() => PermitRequestDate, () => PermitRequestDate == null ? "Permit request date cannot be blank" :
                                                                     (EstimatedEndDate == null || PermitRequestDate == null || DateTime.Compare(PermitRequestDate.Value.Date, EstimatedEndDate.Value.Date) <= 0) ? (PermitRequestDate == null || ValidityFromDate == null || DateTime.Compare(PermitRequestDate.Value, ValidityFromDate.Value) <= 0) ?
                    (PermitRequestDate == null || ValidityToDate == null || DateTime.Compare(PermitRequestDate.Value, ValidityToDate.Value) <= 0 ? string.Empty : "Permit request date cannot be greater than validity to date of permit")
                                                                         : "Permit request date cannot be greater than validity from date of permit" : "Permit request date cannot be greater than estimated end date of job");

                // Compares the combined request date-time, not the time part alone. For example, a
                // request at 10:00 against validity from 09:00 on the same day fails with the
                // validity-from message, as long as the job end check passed first.
                AddPropertyValidation(() => PermitRequestTime, () => PermitRequestTime == null ? "Permit request time cannot be blank" :
                                                                    (EstimatedEndDate == null || EstimatedEndDate == null || PermitRequestDateTime == null ||PermitRequestDateTime == null ||  DateTime.Compare(PermitRequestDateTime.Value, EstimatedEndDate.Value) <= 0) ?
                                                                    ((ValidityFromDateTime == null || PermitRequestDateTime == null ||PermitRequestDateTime == null ||  DateTime.Compare(PermitRequestDateTime.Value, ValidityFromDateTime.Value) <= 0) ? (ValidityToDateTime == null || PermitRequestDateTime == null || PermitRequestDateTime == null || DateTime.Compare(PermitRequestDateTime.Value, ValidityToDateTime.Value) <= 0 ? string.Empty : "Permit request time cannot be greater than validity to time of permit") : "Permit request time cannot be greater than validity from time of permit")
                                                                     : "Permit request time cannot be greater than estimated end date of job");
                
                // An empty from-date is valid here. Otherwise the order is proposed start (by
                // day), estimated end (by day), request date, and then validity to date, which may
                // be equal.
                AddPropertyValidation(() => ValidityFromDate, () => ValidityFromDate == null ? string.Empty :
                                                                    (ProposedStartDate == null || ProposedStartDate == null || DateTime.Compare(ValidityFromDate.Value.Date, ProposedStartDate.Value.Date) >= 0) ? (EstimatedEndDate == null || EstimatedEndDate == null || EstimatedEndDate == null || DateTime.Compare(ValidityFromDate.Value.Date, EstimatedEndDate.Value.Date) <= 0) ? (PermitRequestDate == null || PermitRequestDate == null || DateTime.Compare(ValidityFromDate.Value, PermitRequestDate.Value) >= 0) ? (ValidityFromDate == null || ValidityToDate == null || DateTime.Compare(ValidityFromDate.Value, ValidityToDate.Value) <= 0 ? string.Empty : "Validity from date cannot be greater than validity to date")
                                                                      : "Validity from date cannot be less than permit request date" : "Validity from date cannot be greater than estimated end date of job" : "Validity from date cannot be less than proposed start date of job");

                // The last check is strict: from 08:00 and to 08:00 on the same day fails, because
                // Compare must be below zero.
                AddPropertyValidation(() => ValidityFromTime, () => ValidityFromTime == null ? string.Empty :
                                                                (ProposedStartDate == null || ProposedStartDate == null || ValidityFromDateTime == null || DateTime.Compare(ValidityFromDateTime.Value, ProposedStartDate.Value) >= 0) ?
                                                                (EstimatedEndDate == null || EstimatedEndDate == null || ValidityFromDateTime == null || DateTime.Compare(ValidityFromDateTime.Value, EstimatedEndDate.Value) <= 0) ? (PermitRequestDateTime == null || PermitRequestDateTime == null || ValidityFromDateTime == null || DateTime.Compare(ValidityFromDateTime.Value, PermitRequestDateTime.Value) >= 0) ? (ValidityToDateTime == null || ValidityToDateTime == null || ValidityFromDateTime == null || DateTime.Compare(ValidityFromDateTime.Value, ValidityToDateTime.Value) < 0 ? string.Empty : "Validity from time cannot be greater than or equal to validity to time")
                                                                 : "Validity from time cannot be less than permit request time" : "Validity from time cannot be greater than estimated end date of job" : "Validity from time cannot be less than proposed start time of job");

                // An empty to-date is valid. It is checked against proposed start (by day),
                // request date and validity from date, in that order; unlike the from-date rule,
                // there is no estimated end check.
                AddPropertyValidation(() => ValidityToDate, () => ValidityToDate == null ? string.Empty :
                    (ProposedStartDate == null || ProposedStartDate == null || DateTime.Compare(ValidityToDate.Value.Date, ProposedStartDate.Value.Date) >= 0) ?
                    (PermitRequestDate == null || PermitRequestDate == null || DateTime.Compare(ValidityToDate.Value, PermitRequestDate.Value) >= 0) ? (ValidityFromDate == null || ValidityFromDate == null || DateTime.Compare(ValidityToDate.Value, ValidityFromDate.Value) >= 0 ? string.Empty : "Validity to date cannot be less than validity from date")
                        : "Validity to date cannot be less than permit request date" : "Validity to date cannot be less than proposed start date of job");

                // Strict like the From time rule: the combined To value must be later than the
                // combined From value, not equal to it.
                AddPropertyValidation(() => ValidityToTime, () => ValidityToTime == null ? string.Empty :
                    (ProposedStartDate == null ||ProposedStartDate == null ||  ValidityToDateTime == null || DateTime.Compare(ValidityToDateTime.Value, ProposedStartDate.Value) >= 0) ? (PermitRequestDateTime == null || PermitRequestDateTime == null || ValidityToDateTime == null ||  DateTime.Compare(ValidityToDateTime.Value, PermitRequestDateTime.Value) >= 0) ? (ValidityFromDateTime == null || ValidityFromDateTime == null || ValidityToDateTime == null || DateTime.Compare(ValidityToDateTime.Value, ValidityFromDateTime.Value) > 0 ? string.Empty : "Validity to time cannot be less than or equal to validity from time")
                    : "Validity to time cannot be less than permit request time" : "Validity to time cannot be less than proposed start date of job");

                _hasValidations = true;
            }
        }

        /// <summary>
        /// Reset validation before confirming, close the job.
        /// </summary>
        public void ResetValidationsForCloseJob()
        {
            // Calls the base ResetValidation, then registers rules for the four validity
            // properties in which a null value is an error. In these rules success is returned as
            // null rather than an empty string. The other properties get no rules from this
            // method.
            ResetValidation();
            // Same ordering as the CreateValidations from-date rule, apart from the blank check.
            AddPropertyValidation(() => ValidityFromDate, () =>  ValidityFromDate == null ? "Validity from date cannot be blank" :
                (ProposedStartDate == null || ProposedStartDate == null || DateTime.Compare(ValidityFromDate.Value.Date, ProposedStartDate.Value.Date) >= 0) ? (EstimatedEndDate == null || EstimatedEndDate == null || EstimatedEndDate == null || DateTime.Compare(ValidityFromDate.Value.Date, EstimatedEndDate.Value.Date) <= 0) ? (PermitRequestDate == null || PermitRequestDate == null || DateTime.Compare(ValidityFromDate.Value, PermitRequestDate.Value) >= 0) ? (ValidityFromDate == null || ValidityToDate == null || DateTime.Compare(ValidityFromDate.Value, ValidityToDate.Value) <= 0 ? null : "Validity from date cannot be greater than validity to date")
                : "Validity from date cannot be less than permit request date" : "Validity from date cannot be greater than estimated end date of job" : "Validity from date cannot be less than proposed start date of job");

            AddPropertyValidation(() => ValidityFromTime, () => ValidityFromTime == null ? "Validity from time cannot be blank" :
                    (ProposedStartDate == null || ProposedStartDate == null || ValidityFromDateTime == null || DateTime.Compare(ValidityFromDateTime.Value, ProposedStartDate.Value) >= 0) ?
                                (EstimatedEndDate == null || EstimatedEndDate == null || ValidityFromDateTime == null || DateTime.Compare(ValidityFromDateTime.Value, EstimatedEndDate.Value) <= 0) ? (PermitRequestDateTime == null || PermitRequestDateTime == null || ValidityFromDateTime == null || DateTime.Compare(ValidityFromDateTime.Value, PermitRequestDateTime.Value) >= 0) ? (ValidityToDateTime == null || ValidityToDateTime == null || ValidityFromDateTime == null || DateTime.Compare(ValidityFromDateTime.Value, ValidityToDateTime.Value) < 0 ? null : "Validity from time cannot be greater than or equal to validity to time")
                                 : "Validity from time cannot be less than permit request time" : "Validity from time cannot be greater than estimated end date of job" : "Validity from time cannot be less than proposed start time of job");

            AddPropertyValidation(() => ValidityToDate, () => ValidityToDate == null ? "Validity to date cannot be blank" :
                (ProposedStartDate == null || ProposedStartDate == null || DateTime.Compare(ValidityToDate.Value.Date, ProposedStartDate.Value.Date) >= 0) ?
                (PermitRequestDate == null || PermitRequestDate == null || DateTime.Compare(ValidityToDate.Value, PermitRequestDate.Value) >= 0) ? (ValidityFromDate == null || ValidityFromDate == null || DateTime.Compare(ValidityToDate.Value, ValidityFromDate.Value) >= 0 ? null : "Validity to date cannot be less than validity from date")
                    : "Validity to date cannot be less than permit request date" : "Validity to date cannot be less than proposed start date of job");

            // As in CreateValidations, equal From and To date-times fail the To time rule.
            AddPropertyValidation(() => ValidityToTime, () => ValidityToTime == null ? "Validity to time cannot be blank" :
                (ProposedStartDate == null || ProposedStartDate == null || ValidityToDateTime == null || DateTime.Compare(ValidityToDateTime.Value, ProposedStartDate.Value) >= 0) ? (PermitRequestDateTime == null || PermitRequestDateTime == null || ValidityToDateTime == null || DateTime.Compare(ValidityToDateTime.Value, PermitRequestDateTime.Value) >= 0) ? (ValidityFromDateTime == null || ValidityFromDateTime == null || ValidityToDateTime == null || DateTime.Compare(ValidityToDateTime.Value, ValidityFromDateTime.Value) > 0 ? null : "Validity to time cannot be less than or equal to validity from time")
                : "Validity to time cannot be less than permit request time" : "Validity to time cannot be less than proposed start date of job");
        }

        /// <summary>
        /// Removes validations.
        /// </summary>
        public void RemoveValidations()
        {
            // Removes exactly the eight rules CreateValidations added, and resetting the flag lets
            // CreateValidations add them again; the Other rule from UpdateOther is not touched
            // here.
            if (_hasValidations)
            {
                RemovePropertyValidation(() => JslId);
                RemovePropertyValidation(() => PermitNumber);
                RemovePropertyValidation(() => PermitRequestDate);
                RemovePropertyValidation(() => PermitRequestTime);
                RemovePropertyValidation(() => ValidityToDate);
                RemovePropertyValidation(() => ValidityToTime);
                RemovePropertyValidation(() => ValidityFromDate);
                RemovePropertyValidation(() => ValidityFromTime);
                _hasValidations = false;
            }
        }

        /// <summary>
        /// Checks through the registered handler whether the permit type is a duplicate.
        /// </summary>
        /// <returns></returns>
        private bool IsDuplicateType()
        {
            // A null handler counts as no duplicate.
            return IsDuplicateTypeExist != null && IsDuplicateTypeExist.Invoke(this);
        }

        private void DeletePermit(bool? shouldDelete)
        {
            // A null or false parameter, or no handler attached, does nothing.
            if (shouldDelete != null && shouldDelete.Value && OnPermitDeleted != null)
            {
                OnPermitDeleted.Invoke(this);
            }
        }

        /// <summary>
        /// Detaches every delegate in the duplicate-check invocation list. The delete handler and
        /// cached command are cleared only when a duplicate-check handler is attached; base.Cleanup
        /// runs in every case.
        /// </summary>
        public override void Cleanup()
        {
            if (IsDuplicateTypeExist != null)
            {
                foreach (Func<JSAAttributeDetailViewModel, bool> d in IsDuplicateTypeExist.GetInvocationList())
                {
                    IsDuplicateTypeExist -= d;
                }
                if (OnPermitDeleted != null)
                {
                    OnPermitDeleted = null;
                }

                _deletePermitCommand = null;
                IsDuplicateTypeExist = null;
            }
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Declared here and called from the JslId setter only when the type really changes.
        /// </summary>
        partial void OnJslIdChanged();

        /// <summary>
        /// The setter raises PropertyChanged even for an unchanged value and does not touch the
        /// entity.
        /// </summary>
        public DateTime? ProposedStartDate
        {
            get { return _proposedStartDate; }
            set
            {
                _proposedStartDate = value;
                RaisePropertyChanged(() => ProposedStartDate);
            }
        }

        public DateTime? EstimatedEndDate
        {
            get { return _estimatedEndDate; }
            set
            {
                _estimatedEndDate = value;
                RaisePropertyChanged(() => EstimatedEndDate);
            }
        }

        /// <summary>
        /// Assigning the list does not run UpdateOther, so Other is refreshed only when UpdateOther
        /// is next called.
        /// </summary>
        public List<LookupViewModel> PermitTypeList
        {
            get { return _permitTypeList; }
            set
            {
                _permitTypeList = value;
                RaisePropertyChanged(() => PermitTypeList);
            }
        }

        /// <summary>
        /// Written by UpdateOther: true for the Other type and false when a listed type is chosen.
        /// </summary>
        public bool IsDescriptionRequired
        {
            get { return _isDescriptionRequired; }
            set
            {
                _isDescriptionRequired = value;
                RaisePropertyChanged(() => IsDescriptionRequired);
            }
        }

        /// <summary>
        /// Initialised in OnInitialised; nothing else in this class changes it later.
        /// </summary>
        public bool CanEditValidityToDateTime
        {
            get { return _canEditValidityToDateTime; }
            set
            {
                _canEditValidityToDateTime = value;
                RaisePropertyChanged(() => CanEditValidityToDateTime);
            }
        }

        public bool CanEditValidityFromDateTime
        {
            get { return _canEditValidityFromDateTime; }
            set
            {
                _canEditValidityFromDateTime = value;
                RaisePropertyChanged(() => CanEditValidityFromDateTime);
            }
        }

        public DateTime? PermitRequestDate
        {
            get { return _permitRequestDate; }
            set
            {
                // Set returns true only when the value changed, so the combined value is rebuilt
                // only on a real edit.
                if (Set(() => PermitRequestDate, ref _permitRequestDate, value))
                {
                    UpdatePermitRequestDateTime();
                }
            }
        }

        public DateTime? PermitRequestTime
        {
            get { return _permitRequestTime; }
            set
            {
                if (Set(() => PermitRequestTime, ref _permitRequestTime, value))
                {
                    UpdatePermitRequestDateTime();
                }
            }
        }

        public DateTime? ValidityFromDate
        {
            get { return _validityFromDate; }
            set
            {
                // A changed from-date rebuilds ValidityFromDateTime from the new date and the
                // current time part.
                if (Set(() => ValidityFromDate, ref _validityFromDate, value))
                {
                    UpdateValidityFromDateTime();
                }
            }
        }

        public DateTime? ValidityFromTime
        {
            get { return _validityFromTime; }
            set
            {
                // A time chosen before any date has no effect on the entity, because
                // UpdateValidityFromDateTime clears the time part again while the date is null.
                if (Set(() => ValidityFromTime, ref _validityFromTime, value))
                {
                    UpdateValidityFromDateTime();
                }
            }
        }

        public DateTime? ValidityToDate
        {
            get { return _validityToDate; }
            set
            {
                // A changed to-date rebuilds ValidityToDateTime, or clears it along with the time
                // part when the date is null.
                if (Set(() => ValidityToDate, ref _validityToDate, value))
                {
                    UpdateValidityToDateTime();
                }
            }
        }

        public DateTime? ValidityToTime
        {
            get { return _validityToTime; }
            set
            {
                // As with the From time, a time set while ValidityToDate is null is cleared again.
                if (Set(() => ValidityToTime, ref _validityToTime, value))
                {
                    UpdateValidityToDateTime();
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true.
        /// </summary>
        public JSAAttributeDetailViewModel(JSAAttributeDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity constructors pass true,
        /// and then fills the split fields from the entity.
        /// </summary>
        public JSAAttributeDetailViewModel(JSAAttributeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public JSAAttributeDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Starts from a fresh JSAAttributeDetail. Its combined values are null, so the split
        /// fields stay null and both CanEdit flags come out true.
        /// </summary>
        public JSAAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new JSAAttributeDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Backs Param1, which is held only in this view model and never reaches the entity.
        /// </summary>
        private string _param1Value;

        public string Param1
        {
            get { return _param1Value; }
            // Uses Set, so a change raises PropertyChanged but marks nothing dirty.
            set { Set(() => Param1, ref _param1Value, value); }
        }
    }
}
/* End of the file */
