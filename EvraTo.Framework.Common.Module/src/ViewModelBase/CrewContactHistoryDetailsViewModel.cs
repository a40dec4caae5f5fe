/*
 * Exposes each field of a CrewContactHistoryDetails record as a bindable property, with a separate
 * selected "contacted by" user item alongside. Reads go through the wrapped Entity and fall back
 * to null, false or DateTime.MinValue when there is no entity. Writes are dropped when there is no
 * entity. Otherwise a write stores the value, marks the wrapper dirty only when the value differs,
 * and raises a change notification either way. CrcDate is first normalised by OnCrcDateChanging.
 * Rules for date, remarks, contact reason and contacted-by are registered in CreateValidations,
 * and Cleanup releases the selected user item before the base cleanup.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewContactHistoryDetailsViewModel : BaseEntityWrapper<CrewContactHistoryDetails>
    {
        #region Public View Model Properties

        /// <summary>
        /// Every entity-backed property below follows the same pattern, so a change to this pattern
        /// must be repeated in each of them.
        /// </summary>
        public string AplId
        {
            get
            {
                // Null-conditional access returns null instead of throwing while no entity is
                // wrapped.
                return Entity?.AplId;
            }
            set
            {
                // With no entity the assignment is silently discarded, and no notification is
                // raised.
                if (Entity != null)
                {
                    // Equals(object, object) treats two nulls as equal, so assigning null over
                    // null does not mark the record dirty.
                    if (!Equals(Entity.AplId, value))
                    {
                        Entity.AplId = value;
                        // Dirty marking happens only on a real change.
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value is unchanged, so bound views
                    // and validations refresh after any assignment.
                    RaisePropertyChanged(() => AplId);
                }
            }
        }

        public string CcmId
        {
            get
            {
                return Entity?.CcmId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcmId, value))
                    {
                        Entity.CcmId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CcmId);
                }
            }
        }

        public string CcrId
        {
            get
            {
                return Entity?.CcrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcrId, value))
                    {
                        Entity.CcrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CcrId);
                }
            }
        }

        public string CctId
        {
            get
            {
                return Entity?.CctId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CctId, value))
                    {
                        Entity.CctId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CctId);
                }
            }
        }

        /// <summary>
        /// Unlike CrcDate, this nullable date is stored exactly as given, with no change to its
        /// kind or time of day.
        /// </summary>
        public DateTime? CrcAvailabledate
        {
            get
            {
                return Entity?.CrcAvailabledate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcAvailabledate, value))
                    {
                        Entity.CrcAvailabledate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcAvailabledate);
                }
            }
        }

        public DateTime? CrcAvailEndDate
        {
            get
            {
                return Entity?.CrcAvailEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcAvailEndDate, value))
                    {
                        Entity.CrcAvailEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcAvailEndDate);
                }
            }
        }

        public bool CrcCancelled
        {
            get
            {
                // A non-nullable bool cannot carry "no entity", so a missing entity reads as
                // false, the same as an entity whose flag is off.
                return Entity != null && Entity.CrcCancelled;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcCancelled, value))
                    {
                        Entity.CrcCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcCancelled);
                }
            }
        }

        /// <summary>
        /// Only this property runs a hook before comparing, so the stored value is the normalised
        /// one, not the raw assigned value.
        /// </summary>
        public DateTime CrcDate
        {
            get
            {
                // A missing entity reads as default(DateTime), which is DateTime.MinValue; that
                // value passes the "not in the future" rule in CreateValidations.
                return Entity?.CrcDate ?? new DateTime();
            }
            set
            {
                if (Entity != null)
                {
                    // Normalising before the equality check means the comparison sees the value
                    // that will actually be stored.
                    OnCrcDateChanging(ref value);
                    // DateTime equality compares ticks and ignores Kind, so a value that differs
                    // only in its kind is not treated as a change and is not written.
                    if (!Equals(Entity.CrcDate, value))
                    {
                        Entity.CrcDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcDate);
                }
            }
        }

        /// <summary>
        /// The nullable getter can return null for a missing entity, which a binding can tell apart
        /// from an explicit false.
        /// </summary>
        public bool? CrcDocChecked
        {
            get
            {
                return Entity?.CrcDocChecked;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcDocChecked, value))
                    {
                        Entity.CrcDocChecked = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcDocChecked);
                }
            }
        }

        public string CrcId
        {
            get
            {
                return Entity?.CrcId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcId, value))
                    {
                        Entity.CrcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcId);
                }
            }
        }

        public bool? CrcIsAltMobileNumber
        {
            get
            {
                return Entity?.CrcIsAltMobileNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcIsAltMobileNumber, value))
                    {
                        Entity.CrcIsAltMobileNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcIsAltMobileNumber);
                }
            }
        }

        public bool? CrcIsUnicode
        {
            get
            {
                return Entity?.CrcIsUnicode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcIsUnicode, value))
                    {
                        Entity.CrcIsUnicode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcIsUnicode);
                }
            }
        }

        public bool CrcOfficeInitiated
        {
            get
            {
                return Entity != null && Entity.CrcOfficeInitiated;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcOfficeInitiated, value))
                    {
                        Entity.CrcOfficeInitiated = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcOfficeInitiated);
                }
            }
        }

        public string CrcRemarks
        {
            get
            {
                return Entity?.CrcRemarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcRemarks, value))
                    {
                        Entity.CrcRemarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcRemarks);
                }
            }
        }

        public string CrcSitIdVisited
        {
            get
            {
                return Entity?.CrcSitIdVisited;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcSitIdVisited, value))
                    {
                        Entity.CrcSitIdVisited = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcSitIdVisited);
                }
            }
        }

        public string CrcSmsmessage
        {
            get
            {
                return Entity?.CrcSmsmessage;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcSmsmessage, value))
                    {
                        Entity.CrcSmsmessage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcSmsmessage);
                }
            }
        }

        public string CrcSmsmobileNumber
        {
            get
            {
                return Entity?.CrcSmsmobileNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcSmsmobileNumber, value))
                    {
                        Entity.CrcSmsmobileNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcSmsmobileNumber);
                }
            }
        }

        public string CrcSmsresponseNumber
        {
            get
            {
                return Entity?.CrcSmsresponseNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcSmsresponseNumber, value))
                    {
                        Entity.CrcSmsresponseNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcSmsresponseNumber);
                }
            }
        }

        public DateTime? CrcSmssentDateTime
        {
            get
            {
                return Entity?.CrcSmssentDateTime;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcSmssentDateTime, value))
                    {
                        Entity.CrcSmssentDateTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcSmssentDateTime);
                }
            }
        }

        public bool? CrcSmssentStatus
        {
            get
            {
                return Entity?.CrcSmssentStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcSmssentStatus, value))
                    {
                        Entity.CrcSmssentStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcSmssentStatus);
                }
            }
        }

        public string CrcType
        {
            get
            {
                return Entity?.CrcType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcType, value))
                    {
                        Entity.CrcType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcType);
                }
            }
        }

        public string CrcUpdatedBy
        {
            get
            {
                return Entity?.CrcUpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcUpdatedBy, value))
                    {
                        Entity.CrcUpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcUpdatedBy);
                }
            }
        }

        public DateTime CrcUpdatedOn
        {
            get
            {
                // As with CrcDate, a missing entity reads as DateTime.MinValue, but this setter
                // assigns the value unchanged with no normalisation.
                return Entity?.CrcUpdatedOn ?? new DateTime();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrcUpdatedOn, value))
                    {
                        Entity.CrcUpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcUpdatedOn);
                }
            }
        }

        public string CruId
        {
            get
            {
                return Entity?.CruId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CruId, value))
                    {
                        Entity.CruId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CruId);
                }
            }
        }

        public string CrwId
        {
            get
            {
                return Entity?.CrwId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        public string TskId
        {
            get
            {
                return Entity?.TskId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TskId, value))
                    {
                        Entity.TskId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TskId);
                }
            }
        }

        public string UsrId
        {
            get
            {
                return Entity?.UsrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UsrId, value))
                    {
                        Entity.UsrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UsrId);
                }
            }
        }

        /// <summary>
        /// This selection lives only in the view model and is not copied into the entity. Changing
        /// it never marks the record dirty; it only affects the "contacted by" validation and is
        /// released in Cleanup.
        /// </summary>
        public BaseScrollItem<UserSearchResponse> SelectedContactedBy
        {
            get
            {
                return _selectedContactedBy;
            }
            set
            {
                // The setter assigns without any equality check and notifies on every set. It does
                // not clean up a previously selected item, so only the item still held when
                // Cleanup runs is cleaned up there.
                _selectedContactedBy = value;
                RaisePropertyChanged(() => SelectedContactedBy);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The constructor always wraps a new, empty CrewContactHistoryDetails, so Entity is
        /// non-null from the start. The isStartMarkingDirty argument is passed through to the base
        /// wrapper unchanged.
        /// </summary>
        public CrewContactHistoryDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewContactHistoryDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor, so the wrapped entity already exists
            // when it executes.
            this.OnInitialised();
        }

        #endregion
        #region Lookup

        BaseScrollItem<UserSearchResponse> _selectedContactedBy;

        #endregion

        #region Validations
        /// <summary>
        /// Each rule returns an empty string when the value is valid and a message otherwise. Each
        /// rule reads the current property values each time it is evaluated, not values captured
        /// when the rule was registered.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => CrcDate, () =>
            {
                // The rule compares calendar days, so any time on today's date passes. With a
                // local clock on a given day, a CrcDate of that day at 23:59 is valid, while
                // midnight of the next day is rejected.
                return (CrcDate.Date > DateTime.Today.Date ? "Contacted date cannot be greater than today's date" : string.Empty);
            });

            AddPropertyValidation(() => CrcRemarks, () =>
            {
                // Length checks use the trimmed text. For example, "  ab  " trims to length 2 and
                // gets the "at least 3" message, and whitespace-only text is reported as blank.
                // Text of up to 5000 characters after trimming passes even if surrounding spaces
                // make the raw string longer.
                return (string.IsNullOrWhiteSpace(CrcRemarks) ? "Remarks cannot be blank" : (CrcRemarks.Trim().Length < 3 ? "Remarks should contain at least 3 characters"
                                                                                                                          : (CrcRemarks.Trim().Length > 5000 ? "Remarks should not contain more than 5000 characters"
                                                                                                                                                             : string.Empty)));
            });

            AddPropertyValidation(() => SelectedContactedBy, () =>
            {
                // A null selection fails the rule. A selection whose Entity is null passes, and a
                // selection with an Entity passes only when its UserId is not blank.
                return (SelectedContactedBy != null && (SelectedContactedBy.Entity == null || !string.IsNullOrWhiteSpace(SelectedContactedBy.Entity.UserId)) ? string.Empty : "Contacted by cannot be blank");
            });

            AddPropertyValidation(() => CcrId, () =>
            {
                // Only presence is checked here; the value of CcrId is not checked against any
                // list of reasons.
                return (string.IsNullOrWhiteSpace(CcrId) ? "Contact reason cannot be blank" : string.Empty);
            });
        }
        #endregion

        /// <summary>
        /// The value is passed by ref, so the CrcDate setter stores whatever this method leaves in
        /// it.
        /// </summary>
        private void OnCrcDateChanging(ref DateTime value)
        {
            // Values with Unspecified kind are left untouched and keep their time of day.
            if (value.Kind != DateTimeKind.Unspecified)
            {
                // Utc or Local values are cut to their date part and relabelled Unspecified,
                // without any time-zone conversion. For example, a Local value at 14:30 becomes
                // midnight of the same day, while an Unspecified 14:30 value stays at 14:30.
                value = DateTime.SpecifyKind(value.Date, DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// The view model's own resources are released first, and then the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedContactedBy != null)
            {
                // Setting the field to null after cleaning it up means a second Cleanup call does
                // not clean up the same item again.
                _selectedContactedBy.Cleanup();
                _selectedContactedBy = null;
            }

            // The base cleanup runs last, so the selected item is already released when the base
            // class tears down.
            base.Cleanup();
        }
    }
}
