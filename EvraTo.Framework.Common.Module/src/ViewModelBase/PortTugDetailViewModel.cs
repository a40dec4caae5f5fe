/*
 * Wraps a tug detail entity for editing. FromDate, ToDate, IsDeleted and the two limit dates read
 * through to the entity, and their setters write back, mark the wrapper dirty on a real change and
 * raise a change notice. CreateValidations registers one rule per date that checks it against the
 * other date, against LastUpdatedEventDate as a lower limit and against FaopOrMaxEventDate as an
 * upper limit for ToDate. The rules read these limits each time they run, and while a limit is
 * null its check is skipped. FaopValidationMessage only supplies text for the upper-limit message.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortTugDetailViewModel : BaseEntityWrapper<PortTugDetail>
    {
        /// <summary>
        /// Held on the wrapper rather than the entity, so it is never written to the entity and
        /// setting it never marks the wrapper dirty.
        /// </summary>
        private string _faopValidationMessage;

        /// <summary>
        /// As in the other properties, a set is ignored until an entity is attached. The dirty flag
        /// is raised only when the date actually changes.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return this.Entity == null
                           ? default(DateTime?)
                           : this.Entity.FromDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FromDate);
                }

            }
        }
        
        public bool? IsDeleted 
        {
            get
            {
                return this.Entity == null ? default(bool?) : this.Entity.IsDeleted;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals compares the boxed nullable values, so null against null
                    // counts as unchanged, while false against null counts as a change and marks
                    // the wrapper dirty.
                    if (!Object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        
        public DateTime? ToDate 
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.ToDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }
       

        /// <summary>
        /// Registers one rule per date. Each rule returns the first message that applies, or null
        /// when the value is valid, so the rules are checked in order and at most one message
        /// appears per field.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => this.FromDate,
                                    delegate
                                    {
                                        // The blank check comes first, so every later branch of
                                        // this rule runs with FromDate holding a value.
                                        if (this.FromDate == null)
                                        {
                                            return "From date cannot be blank.";
                                        }
                                        else if (this.FromDate != null && this.LastUpdatedEventDate != null && this.FromDate.Value < this.LastUpdatedEventDate.Value)
                                        {
                                            // Equal dates pass. Only a from date strictly earlier
                                            // than the last updated event is rejected, and the
                                            // limit is shown in the application's long date-time
                                            // format.
                                            return string.Format("From date cannot be less than {0}", this.LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                                        }
                                        else if (this.ToDate != null && this.FromDate > this.ToDate)
                                        {
                                            // Reached only when both dates are set, because the
                                            // lifted > comparison is false if either is null. For
                                            // example, from 10:00 and to 09:00 on the same day
                                            // fails here.
                                            return "From date and time cannot be greater than to date and time.";
                                        }

                                        return null;
                                    });

            // The checks run in this order: required, then not before the last event, then not
            // before the from date, then within a year, then not after the departure or
            // finished-with-engines limit.
            AddPropertyValidation(() => this.ToDate,
                                    delegate
                                    {
                                        if (this.ToDate == null)
                                        {
                                            return "To date cannot be blank.";
                                        }
                                        // This mirrors the from-date check, so either date being
                                        // earlier than the last updated event is reported on its
                                        // own field.
                                        if (this.ToDate != null && this.LastUpdatedEventDate != null && this.ToDate.Value < this.LastUpdatedEventDate.Value)
                                        {
                                            return string.Format("To date cannot be less than {0}", this.LastUpdatedEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                                        }
                                        else if (this.ToDate != null && this.FromDate > this.ToDate)
                                        {
                                            return "To date and time cannot be lesser than from date and time.";
                                        }
                                        else if (this.FromDate != null && this.ToDate != null && this.ToDate.Value > this.FromDate.Value.Date.AddYears(1))
                                        {
                                            // The year limit is counted from midnight of the from
                                            // date, not from its time. A from date at 14:30 gives
                                            // a limit of 00:00 on the same calendar day a year
                                            // later, so a to date at 00:01 that day fails about
                                            // fourteen hours short of a full year. AddYears on 29
                                            // February lands on 28 February.
                                            return "From and to date time difference cannot be greater than a year.";
                                        }
                                        else if (this.FaopOrMaxEventDate != null && this.ToDate > this.FaopOrMaxEventDate)
                                        {
                                            // FaopValidationMessage names the limiting event in
                                            // the text. If it is null, string.Format inserts an
                                            // empty string, and the message still shows the limit
                                            // date.
                                            return string.Format("To date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, this.FaopOrMaxEventDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                                        }

                                        // A null result means ToDate passed every check.
                                        return null;
                                    });
        }

        public string FaopValidationMessage
        {
            get { return _faopValidationMessage; }
            set
            {
                _faopValidationMessage = value;
                RaisePropertyChanged(() => FaopValidationMessage);
            }
        }

        /// <summary>
        /// Unlike FaopValidationMessage, this limit is stored on the entity, so changing it marks
        /// the wrapper dirty. While it is null, neither date rule checks against it.
        /// </summary>
        public DateTime? LastUpdatedEventDate
        {
            get { return Entity != null ? Entity.LastUpdatedEventDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastUpdatedEventDate, value))
                    {
                        Entity.LastUpdatedEventDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastUpdatedEventDate);
                }
            }
        }

        /// <summary>
        /// This is the upper limit that the ToDate rule enforces. A to date exactly equal to it
        /// passes, and a null value disables that check.
        /// </summary>
        public DateTime? FaopOrMaxEventDate
        {
            get { return Entity != null ? Entity.FaopOrMaxEventDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FaopOrMaxEventDate, value))
                    {
                        Entity.FaopOrMaxEventDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FaopOrMaxEventDate);
                }
            }
        }
    }
}
