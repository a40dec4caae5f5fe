/*
 * Presents one crew employment record to bound screens: nearly every property reads from and
 * writes to the wrapped entity, marks the record dirty only on a real change and raises a change
 * notification. Assigning a different next seniority date recomputes the seniority year count from
 * today's date and writes it back through the SeniorityYear setter. CreateValidations registers
 * two rules, one on the leave start date and one on the client id, which read leave type,
 * permanent employment dates and the two owner pool ids when they run. SetContractDetails composes
 * a vessel and service period summary into ContractDetails, which lives only on the view model.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewEmploymentDetailViewModel : BaseEntityWrapper<CrewEmploymentDetail>
    {
        #region Properties

        /// <summary>
        /// Strings are compared with Equals, which is ordinal and case sensitive and treats null
        /// and an empty string as different values. Changing only the case of an id, or replacing
        /// null with an empty string, therefore marks the record dirty.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity?.CrewId;
            }
            set
            {
                // With no wrapped entity the assignment is dropped silently and no change
                // notification is raised; the getter then returns null.
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        // The record is marked dirty only when the stored value actually differs,
                        // so writing back the same value keeps the screen clean.
                        Entity.CrewId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        /// <summary>
        /// No trimming or format check is applied, so a value that differs only by surrounding
        /// spaces still counts as a change and marks the record dirty.
        /// </summary>
        public string SocialSecurityNumber
        {
            get
            {
                return Entity?.SocialSecurityNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SocialSecurityNumber, value))
                    {
                        Entity.SocialSecurityNumber = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SocialSecurityNumber);
                }
            }
        }
        public string SocialSecurityCountryId
        {
            get
            {
                return Entity?.SocialSecurityCountryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SocialSecurityCountryId, value))
                    {
                        Entity.SocialSecurityCountryId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SocialSecurityCountryId);
                }
            }
        }
        public string TaxNumber
        {
            get
            {
                return Entity?.TaxNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaxNumber, value))
                    {
                        Entity.TaxNumber = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaxNumber);
                }
            }
        }
        /// <summary>
        /// Stored independently of TaxNumber; nothing here checks that a number and its country are
        /// set together.
        /// </summary>
        public string TaxCountryId
        {
            get
            {
                return Entity?.TaxCountryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaxCountryId, value))
                    {
                        Entity.TaxCountryId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaxCountryId);
                }
            }
        }
        public string PersonalPayId
        {
            get
            {
                return Entity?.PersonalPayId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PersonalPayId, value))
                    {
                        Entity.PersonalPayId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PersonalPayId);
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one has a side effect: a real change also rewrites
        /// SeniorityYear. A caller who sets both should set the date first, or the year count it
        /// supplies will be overwritten.
        /// </summary>
        public DateTime? NextSeniorityDate
        {
            get
            {
                return Entity?.NextSeniorityDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextSeniorityDate, value))
                    {
                        Entity.NextSeniorityDate = value; AddConditionalIsDirty();
                        // Runs only when the date really changes, and after the entity is updated,
                        // so the derived year count is computed from the new date; assigning
                        // SeniorityYear here goes through its own setter and marks the record
                        // dirty as well.
                        OnNextSeniorityDateChanged();
                    }

                    // Raised even when the value is unchanged, so bound controls are refreshed on
                    // every assignment; this holds for every property in these classes.
                    RaisePropertyChanged(() => NextSeniorityDate);
                }
            }
        }
        /// <summary>
        /// Written by OnNextSeniorityDateChanged, but the setter is public and accepts any value,
        /// including a negative one, and a later date change replaces it.
        /// </summary>
        public int SeniorityYear
        {
            get
            {
                // Returns 0 when nothing is wrapped, which is indistinguishable from a stored year
                // count of 0.
                return Entity != null ? Entity.SeniorityYear : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityYear, value))
                    {
                        Entity.SeniorityYear = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeniorityYear);
                }
            }
        }

        public int LeaveType
        {
            get
            {
                // 0 is treated by the leave start date rule as no leave selected, so the same
                // value is returned when no entity is wrapped.
                return Entity != null ? Entity.LeaveType : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LeaveType, value))
                    {
                        Entity.LeaveType = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeaveType);
                }
            }
        }

        /// <summary>
        /// Its presence is checked by the first rule in CreateValidations, which reads LeaveType at
        /// the time the rule runs rather than when it was registered.
        /// </summary>
        public DateTime? LeaveStartDate
        {
            get
            {
                return Entity?.LeaveStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LeaveStartDate, value))
                    {
                        Entity.LeaveStartDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeaveStartDate);
                }
            }
        }

        /// <summary>
        /// Returns 0 with no wrapped entity, the same as a stored filter value of 0.
        /// </summary>
        public int ClientLeaveFilter
        {
            get
            {
                return Entity != null ? Entity.ClientLeaveFilter : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientLeaveFilter, value))
                    {
                        Entity.ClientLeaveFilter = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientLeaveFilter);
                }
            }
        }

        /// <summary>
        /// Equals on boxed decimals compares numeric value, not scale, so replacing 1.5 with 1.50
        /// is not a change: the entity keeps 1.5 and the record stays clean. Null and 0 are
        /// different values.
        /// </summary>
        public decimal? BasicSalary
        {
            get
            {
                return Entity?.BasicSalary;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BasicSalary, value))
                    {
                        Entity.BasicSalary = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BasicSalary);
                }
            }
        }

        /// <summary>
        /// The currency is held separately from BasicSalary, and neither setter checks the other,
        /// so a salary may exist without a currency.
        /// </summary>
        public string BasicPayCurrency
        {
            get
            {
                return Entity?.BasicPayCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BasicPayCurrency, value))
                    {
                        Entity.BasicPayCurrency = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BasicPayCurrency);
                }
            }
        }

        /// <summary>
        /// Set independently of BasicSalary; no total is computed here from the basic salary or the
        /// period.
        /// </summary>
        public decimal? TotalPay
        {
            get
            {
                return Entity?.TotalPay;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalPay, value))
                    {
                        Entity.TotalPay = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPay);
                }
            }
        }

        /// <summary>
        /// Null and 0 are distinct here, so clearing a period of 0 to null marks the record dirty.
        /// </summary>
        public int? TotalPayPeriod
        {
            get
            {
                return Entity?.TotalPayPeriod;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalPayPeriod, value))
                    {
                        Entity.TotalPayPeriod = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPayPeriod);
                }
            }
        }
        public string WageScaleDescription
        {
            get
            {
                return Entity?.WageScaleDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageScaleDescription, value))
                    {
                        Entity.WageScaleDescription = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageScaleDescription);
                }
            }
        }

        /// <summary>
        /// One of the three inputs SetContractDetails needs; assigning it does not rebuild
        /// ContractDetails, which changes only when SetContractDetails runs.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so assigning the same moment with a
        /// different Kind is not treated as a change. No check ties this date to ServiceEndDate.
        /// </summary>
        public DateTime? ServiceStartDate
        {
            get
            {
                return Entity?.ServiceStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }

        /// <summary>
        /// The same Kind-ignoring equality as ServiceStartDate decides whether an assignment is a
        /// change.
        /// </summary>
        public DateTime? ServiceEndDate
        {
            get
            {
                return Entity?.ServiceEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        public string ContractStatusId
        {
            get
            {
                return Entity?.ContractStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractStatusId, value))
                    {
                        Entity.ContractStatusId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractStatusId);
                }
            }
        }

        public string PayscaleWageId
        {
            get
            {
                return Entity?.PayscaleWageId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayscaleWageId, value))
                    {
                        Entity.PayscaleWageId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayscaleWageId);
                }
            }
        }

        /// <summary>
        /// ContractId and IsContractActive are independent; setting one never changes the other
        /// here.
        /// </summary>
        public string ContractId
        {
            get
            {
                return Entity?.ContractId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractId, value))
                    {
                        Entity.ContractId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractId);
                }
            }
        }

        /// <summary>
        /// A nullable flag with three states, so moving from null to false counts as a change and
        /// marks the record dirty.
        /// </summary>
        public bool? IsContractActive
        {
            get
            {
                return Entity?.IsContractActive;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsContractActive, value))
                    {
                        Entity.IsContractActive = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsContractActive);
                }
            }
        }

        public string TravelPayDescription
        {
            get
            {
                return Entity?.TravelPayDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelPayDescription, value))
                    {
                        Entity.TravelPayDescription = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelPayDescription);
                }
            }
        }
        /// <summary>
        /// Validated by the second rule in CreateValidations; a value of only spaces counts as
        /// blank there.
        /// </summary>
        public string ClientId
        {
            get
            {
                return Entity?.ClientId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        /// <summary>
        /// ClientName is stored alongside ClientId with no lookup linking the two, so either can
        /// change without the other.
        /// </summary>
        public string ClientName
        {
            get
            {
                return Entity?.ClientName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        /// <summary>
        /// No ordering check against PermEmploymentEndDate is made here; the pair matters only to
        /// the client rule in CreateValidations.
        /// </summary>
        public DateTime? PermEmploymentStartDate
        {
            get
            {
                return Entity?.PermEmploymentStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PermEmploymentStartDate, value))
                    {
                        Entity.PermEmploymentStartDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PermEmploymentStartDate);
                }
            }
        }

        public DateTime? PermEmploymentEndDate
        {
            get
            {
                return Entity?.PermEmploymentEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PermEmploymentEndDate, value))
                    {
                        Entity.PermEmploymentEndDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PermEmploymentEndDate);
                }
            }
        }

        /// <summary>
        /// Compared with CrewOwnerPoolId by the client rule using ordinal string equality. Two null
        /// ids count as matching, while ids that differ only in case do not.
        /// </summary>
        public string ClientOwnerPoolId
        {
            get
            {
                return Entity?.ClientOwnerPoolId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientOwnerPoolId, value))
                    {
                        Entity.ClientOwnerPoolId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientOwnerPoolId);
                }
            }
        }

        /// <summary>
        /// Must equal ClientOwnerPoolId whenever a client is set, by the rule in CreateValidations.
        /// </summary>
        public string CrewOwnerPoolId
        {
            get
            {
                return Entity?.CrewOwnerPoolId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewOwnerPoolId, value))
                    {
                        Entity.CrewOwnerPoolId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewOwnerPoolId);
                }
            }
        }

        #endregion

        /// <summary>
        /// Backing store for ContractDetails; it is not part of the wrapped entity, so it starts
        /// null and is never written to the entity.
        /// </summary>
        private string _contractDetails;

        /// <summary>
        /// Always wraps a fresh empty record; the third argument and the final argument are always
        /// true here, while isStartMarkingDirty comes from the caller.
        /// </summary>
        public CrewEmploymentDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewEmploymentDetail(),context, true, isStartMarkingDirty, true)
        {
            // Called only after the base constructor has run with the new empty record, so the
            // wrapped record is already in place when it executes.
            OnInitialised();
        }
        /// <summary>
        /// Called only from the NextSeniorityDate setter, after the entity holds the new date; it
        /// reads the date back through the property.
        /// </summary>
        private void OnNextSeniorityDateChanged()
        {
            // A cleared seniority date resets the year count to 0 rather than leaving the old
            // figure in place.
            if (NextSeniorityDate.HasValue)
            {
                // Both ends are cut to midnight so the time of day never adds a fraction of a day
                // to the difference.
                DateTime currentDate = DateTime.Now;
                // DateTime.Now uses the machine's local clock, so the year count reflects the
                // local date at the moment of assignment. It stays fixed until the seniority date
                // changes again.
                currentDate = currentDate.Date;

                // The constant is 1/365.2422, so the day count is turned into whole elapsed years
                // and truncated, never rounded up; for example 800 days gives 2.19, which becomes
                // 2. A date in the future gives a negative day count and truncation toward zero
                // yields 0 or a negative year count.
                SeniorityYear = Convert.ToInt32(((Math.Truncate(((currentDate - NextSeniorityDate.Value.Date).TotalDays) * 0.0027379092633269355))));
            }
            else
            {
                // Goes through the SeniorityYear setter, so the record is marked dirty only if the
                // previous count was non-zero.
                SeniorityYear = 0;
            }
        }

        /// <summary>
        /// Rules are registered against properties, so the messages appear on the leave start date
        /// and client fields; calling this more than once registers each rule again.
        /// </summary>
        public void CreateValidations()
        {
            // The lambda is stored and evaluated later, so it reads LeaveType and LeaveStartDate
            // as they are whenever validation runs.
            AddPropertyValidation(() => LeaveStartDate, () =>
            {
                // A leave start date is required only when a leave type is chosen and it is not
                // the inactive type; type 0 and the inactive type accept an empty date.
                if (LeaveType != 0 && LeaveType != EnumMetadataExtensions.GetCachedKeyInt<EmploymentLeaveType>(EmploymentLeaveType.InActive) && !LeaveStartDate.HasValue)
                {
                    // Example: a leave type other than 0 and other than the inactive key, with
                    // LeaveStartDate null, returns this text; setting any date clears it.
                    return "Leave start date cannot be blank.";
                }
                // An empty string means the field passes.
                return string.Empty;
            });

            // The rule is registered on ClientId, but its result also depends on the permanent
            // dates and owner pool ids, which are read each time it runs.
            AddPropertyValidation(() => ClientId, () =>
            {
                // Either permanent employment date alone is enough to require a client, even when
                // the other date is empty.
                if(string.IsNullOrWhiteSpace(ClientId) && (PermEmploymentStartDate.HasValue || PermEmploymentEndDate.HasValue))
                {
                    // Returned first, so a blank client never reports the owner pool mismatch as
                    // well; a blank client with no permanent dates passes even if the pools
                    // differ.
                    return "Client is missing";
                }    
                else
                if (!string.IsNullOrWhiteSpace(ClientId) && ClientOwnerPoolId != CrewOwnerPoolId)
                {
                    // Example: with ClientId set, ClientOwnerPoolId 'A' and CrewOwnerPoolId 'B',
                    // this message is returned; with both pool ids null the rule passes.
                    return "Crew owner and Payroll client owner must be the same.";
                }
                // Reached when the client is blank and there are no permanent dates, or when a
                // client is set and both pool ids match.
                return string.Empty;
            });
        }

        /// <summary>
        /// The summary is built only when vessel name and both service dates are present; otherwise
        /// the previous text stays as it was rather than being cleared.
        /// </summary>
        void SetContractDetails()
        {
            // A vessel name of only spaces counts as missing. No check is made that the end date
            // follows the start date, so a reversed period is shown as given.
            if (!string.IsNullOrWhiteSpace(VesselName) && ServiceStartDate.HasValue && ServiceEndDate.HasValue)
            {
                // Dates use the application-wide format so the summary matches dates shown
                // elsewhere.
                ContractDetails = VesselName + " : " + ServiceStartDate.Value.ToString(Constants.ApplicationDateFormat) + " to " +
                    ServiceEndDate.Value.ToString(Constants.ApplicationDateFormat);
            }
        }

        /// <summary>
        /// Display text only: the setter writes the backing field without marking the record dirty
        /// and raises a notification even when the text is unchanged.
        /// </summary>
        public string ContractDetails
        {
            get { return _contractDetails; }
            set
            {
                _contractDetails = value;
                RaisePropertyChanged(() => ContractDetails);
            }
        }
    }
}
