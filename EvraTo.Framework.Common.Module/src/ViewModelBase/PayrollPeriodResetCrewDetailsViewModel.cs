/*
 * Presents one PayrollPeriodResetCrewDetails record to bindings by reading and writing its fields
 * through the base wrapper's Entity. Each setter writes only when the value differs, asks the base
 * to mark the record dirty through AddConditionalIsDirty, and then raises PropertyChanged for that
 * property alone. CrewFullName is computed on each read from the three name properties, so it
 * depends on those getters rather than on any stored state. The only constructor takes an existing
 * entity and a navigation context, and registers no validation rules or callbacks.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one crew member listed for a reset within a pay period; the setters do nothing while
    /// Entity is null.
    /// </summary>
    public class PayrollPeriodResetCrewDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<PayrollPeriodResetCrewDetails>
    {
        /// <summary>
        /// Pattern for every property here: a changed value is written through and marks the
        /// wrapper dirty, and PropertyChanged is raised whenever an entity exists, even if the
        /// value did not change.
        /// </summary>
        public string PpcId
        {
            get
            {
                // Returning null rather than throwing lets bindings read this before an entity is
                // attached; the other getters here follow the same rule, with null also for the
                // nullable dates and rank sequence.
                return ((this.Entity != null) ? this.Entity.PpcId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    // Equals on two strings compares them ordinally and case-sensitively, so
                    // changing "abc" to "ABC" marks the record dirty, and so does replacing a
                    // stored null with an empty string.
                    if ((Equals(this.Entity.PpcId, value) == false))
                    {
                        this.Entity.PpcId = value;
                        // Called only on a real change, so writing the same value again leaves the
                        // dirty state as it was; what the flag then does is decided in the base
                        // wrapper.
                        this.AddConditionalIsDirty();
                    }
                    // Raised only when an entity exists, unlike the header view model, which
                    // returns early in the same case.
                    this.RaisePropertyChanged(() => this.PpcId);
                }
            }
        }

        public string CrwId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.CrwId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.CrwId, value) == false))
                    {
                        this.Entity.CrwId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notification goes out even for an unchanged value, which lets a view re-read
                    // the field after the entity was changed without going through this setter.
                    this.RaisePropertyChanged(() => this.CrwId);
                }
            }
        }

        public string SetId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.SetId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.SetId, value) == false))
                    {
                        this.Entity.SetId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SetId);
                }
            }
        }

        /// <summary>
        /// Stored independently of RankShortCode and RankDescription; setting this id does not
        /// refresh those two fields, so after a rank change all three have to be set for them to
        /// agree.
        /// </summary>
        public string RnkId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.RnkId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.RnkId, value) == false))
                    {
                        this.Entity.RnkId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RnkId);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.RankShortCode : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.RankShortCode, value) == false))
                    {
                        this.Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.RankDescription : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.RankDescription, value) == false))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        /// <summary>
        /// A whitespace-only forename counts as absent in CrewFullName, so forename "  " with
        /// middle name "Paul" and no surname gives just "Paul".
        /// </summary>
        public string CrewForeName
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.CrewForeName : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.CrewForeName, value) == false))
                    {
                        this.Entity.CrewForeName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewForeName);
                }
            }
        }

        /// <summary>
        /// In CrewFullName a whitespace-only surname counts as blank and no comma is written; e.g.
        /// surname " ", forename "Ann" and no middle name give "Ann " with a trailing space.
        /// </summary>
        public string CrewSurName
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.CrewSurName : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.CrewSurName, value) == false))
                    {
                        this.Entity.CrewSurName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewSurName);
                }
            }
        }

        /// <summary>
        /// Unlike the other two name parts this one is appended without a blank check, so a middle
        /// name of "  " is copied into CrewFullName as spaces.
        /// </summary>
        public string CrewMiddleName
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.CrewMiddleName : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.CrewMiddleName, value) == false))
                    {
                        this.Entity.CrewMiddleName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewMiddleName);
                }
            }
        }

        public string DepartmentId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.DepartmentId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.DepartmentId, value) == false))
                    {
                        this.Entity.DepartmentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentId);
                }
            }
        }

        /// <summary>
        /// DepartmentId, DepartmentName and DepartmentShortCode are separate entity fields with no
        /// link in this class; changing one leaves the other two as they were.
        /// </summary>
        public string DepartmentName
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.DepartmentName : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.DepartmentName, value) == false))
                    {
                        this.Entity.DepartmentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }

        public string DepartmentShortCode
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.DepartmentShortCode : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.DepartmentShortCode, value) == false))
                    {
                        this.Entity.DepartmentShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }

        /// <summary>
        /// Null means no date is recorded; Equals compares nullable values, so setting null twice
        /// does not mark the record dirty.
        /// </summary>
        public Nullable<DateTime> SignOnDate
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.SignOnDate : default(Nullable<DateTime>));
            }
            set
            {
                if ((this.Entity != null))
                {
                    // DateTime equality compares ticks only and ignores Kind, so a local and a UTC
                    // date with the same clock value count as equal and do not mark the record
                    // dirty.
                    if ((Equals(this.Entity.SignOnDate, value) == false))
                    {
                        this.Entity.SignOnDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SignOnDate);
                }
            }
        }

        public Nullable<DateTime> SignOffDate
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.SignOffDate : default(Nullable<DateTime>));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.SignOffDate, value) == false))
                    {
                        this.Entity.SignOffDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SignOffDate);
                }
            }
        }

        /// <summary>
        /// Null when the entity is missing or has no sequence, so sorting on this value puts crew
        /// without a rank sequence together.
        /// </summary>
        public Nullable<int> RankSequenceNumber
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.RankSequenceNumber : default(Nullable<int>));
            }
            set
            {
                if ((this.Entity != null))
                {
                    // Both sides are boxed for Equals: a null stays null and a value becomes a
                    // boxed int, so 3 and 3 compare equal while null and 0 do not, and a switch
                    // between them marks the record dirty.
                    if ((Equals(this.Entity.RankSequenceNumber, value) == false))
                    {
                        this.Entity.RankSequenceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankSequenceNumber);
                }
            }
        }

        /// <summary>
        /// Read-only and derived, and it raises no change notification of its own, so bindings are
        /// not refreshed when one of the name parts changes.
        /// </summary>
        public string CrewFullName
        {
            // Each part is read through its property getter, so with no entity all three are null
            // and the result is an empty string, since concatenating null adds nothing; surname
            // "Smith" with no forename or middle name gives "Smith, " with the separator left in
            // place.
            get
            {
                // Formats as "Surname, Fore Middle"; e.g. "Smith", "John", "Paul" gives "Smith,
                // John Paul". With no forename only the middle name follows, and with no surname
                // the comma is dropped; a null middle name leaves a trailing space after the
                // forename.
                return (((string.IsNullOrWhiteSpace(CrewSurName) == false) ? CrewSurName + ", " : "")
                    + ((string.IsNullOrWhiteSpace(CrewForeName) == false) ? CrewForeName + " " + CrewMiddleName : CrewMiddleName));
            }
        }

        /// <summary>
        /// Nothing runs after the base constructor: unlike the transaction detail wrapper there is
        /// no initialisation step and no validation rule, so nothing in this class checks the
        /// entity's values.
        /// </summary>
        public PayrollPeriodResetCrewDetailsViewModel(PayrollPeriodResetCrewDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
