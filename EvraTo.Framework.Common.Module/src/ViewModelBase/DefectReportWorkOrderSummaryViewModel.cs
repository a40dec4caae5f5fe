/*
 * Exposes the fields of one DefectReportWorkOrderSummary entity as bindable properties on top of
 * BaseEntityWrapper. Every getter reads straight from the wrapped Entity and falls back to null,
 * an empty nullable or false when no entity is wrapped. Every setter writes through to that same
 * Entity, marks the wrapper dirty only when the value actually changes, and then raises a change
 * notification, so the entity is the single store for these values. A private helper formats day,
 * hour and minute counts into short text such as "1d 2h 30m".
 */
using System;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DefectReportWorkOrderSummaryViewModel : BaseEntityWrapper<DefectReportWorkOrderSummary>
    {
        /// <summary>
        /// Passes nothing to the base class, so whether Entity is set depends on
        /// BaseEntityWrapper's own parameterless constructor; the null checks in every accessor
        /// below cover the case where it is not.
        /// </summary>
        public DefectReportWorkOrderSummaryViewModel()
        {
        }

        /// <summary>
        /// Use this form when a summary already exists; it differs from the context-only
        /// constructor below in supplying the caller's entity and in omitting the third true
        /// argument to the base.
        /// </summary>
        public DefectReportWorkOrderSummaryViewModel(DefectReportWorkOrderSummary entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Wraps a new, empty summary.
        /// </summary>
        public DefectReportWorkOrderSummaryViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new DefectReportWorkOrderSummary(), context, true)
        {
        }

        string _actualTimeDescription;
        /// <summary>
        /// Builds a compact duration text by appending each part only when it is greater than zero;
        /// a null part compares as false under lifted comparison, so null, zero and negative parts
        /// are all skipped alike. For days 1, hours 0, minutes 30 the result is "1d 30m"; for days
        /// 2, hours 3, minutes null it is "2d 3h " with the trailing space kept. When no part is
        /// positive the method returns null rather than an empty string.
        /// </summary>
        private string GetOffHireDec(int? days,int? hours,int? min)
        {
            // Starts as null so that input with no positive part returns null; appending to it
            // below still works because C# treats a null string operand of + as empty.
            string ActualString = null;
            if (days > 0)
            {
                ActualString = days + "d ";
            }
            if (hours > 0)
            {
                // If days was skipped, ActualString is still null here and the result begins with
                // the hours, so hours 4 alone gives "4h ".
                ActualString = ActualString + hours + "h ";
            }
            if (min > 0)
            {
                // Minutes get no trailing space, unlike days and hours, so the text ends without a
                // space only when minutes are present.
                ActualString = ActualString + min + "m";
            }
            return ActualString;
        }
        #region Entity Properies
        /// <summary>
        /// The getter returns an empty DateTime? when no entity is wrapped, so bindings see no date
        /// rather than DateTime.MinValue.
        /// </summary>
        public DateTime? ReportedDate
        {
            get
            {
                return this.Entity == null ? default(Nullable<DateTime>) : this.Entity.ReportedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both nullables; two empty values box to null and count
                    // as equal, so setting null over null leaves the dirty state alone.
                    if (!object.Equals(this.Entity.ReportedDate, value))
                    {
                        this.Entity.ReportedDate = value;
                        // Dirty marking happens only on a real change, so re-entering the same
                        // date does not flag the summary as edited.
                        this.AddConditionalIsDirty();
                    }
                    // The notification fires even when the value was unchanged, as long as an
                    // entity is wrapped; with no entity neither the write nor the notification
                    // happens, and the assignment is silently dropped.
                    RaisePropertyChanged(() => this.ReportedDate);
                }
            }
        }

        public DateTime? DueDate
        {
            get
            {
                return this.Entity == null ? default(Nullable<DateTime>) : this.Entity.DueDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        public DateTime? WorkDoneDate
        {
            get
            {
                return this.Entity == null ? default(Nullable<DateTime>) : this.Entity.WorkDoneDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WorkDoneDate, value))
                    {
                        this.Entity.WorkDoneDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkDoneDate);
                }
            }
        }

        /// <summary>
        /// String comparison here is by value and case-sensitive, so changing only letter case
        /// counts as an edit; null and an empty string also differ, so clearing a text box from
        /// null to "" marks the wrapper dirty.
        /// </summary>
        public string ConditionBeforeWorkDone
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ConditionBeforeWorkDone;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ConditionBeforeWorkDone, value))
                    {
                        this.Entity.ConditionBeforeWorkDone = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ConditionBeforeWorkDone);
                }
            }
        }

        public string ConditionAfterWorkDone
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ConditionAfterWorkDone;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ConditionAfterWorkDone, value))
                    {
                        this.Entity.ConditionAfterWorkDone = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ConditionAfterWorkDone);
                }
            }
        }

        /// <summary>
        /// Being nullable, the flag can hold "not answered" apart from false, but the getter's
        /// empty default also stands for "no entity", so a caller cannot tell those two cases apart
        /// from this property alone.
        /// </summary>
        public bool? GuaranteeClaim
        {
            get
            {
                return this.Entity == null ? default(Nullable<bool>) : this.Entity.GuaranteeClaim;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.GuaranteeClaim, value))
                    {
                        this.Entity.GuaranteeClaim = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GuaranteeClaim);
                }
            }
        }

        public bool? IncludeInDamageForm
        {
            get
            {
                return this.Entity == null ? default(Nullable<bool>) : this.Entity.IncludeInDamageForm;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IncludeInDamageForm, value))
                    {
                        this.Entity.IncludeInDamageForm = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IncludeInDamageForm);
                }
            }
        }

        public string ProjectCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ProjectCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProjectCode, value))
                    {
                        this.Entity.ProjectCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProjectCode);
                }
            }
        }

        public string ProjectDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ProjectDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProjectDescription, value))
                    {
                        this.Entity.ProjectDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProjectDescription);
                }
            }
        }
        public string AccountCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AccountCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCode, value))
                    {
                        this.Entity.AccountCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }
        public string AccountCodeDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AccountCodeDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCodeDescription, value))
                    {
                        this.Entity.AccountCodeDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountCodeDescription);
                }
            }
        }
        /// <summary>
        /// Decimal equality ignores trailing zeros, so setting 10.0 over a stored 10 is treated as
        /// no change and does not mark the wrapper dirty.
        /// </summary>
        public decimal? Cost
        {
            get
            {
                return this.Entity == null ? default(Nullable<decimal>) : this.Entity.Cost;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Cost, value))
                    {
                        this.Entity.Cost = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Cost);
                }
            }
        }

        /// <summary>
        /// Stored independently of Cost; neither setter reads or adjusts the other, so a cost with
        /// no currency is accepted.
        /// </summary>
        public string Currency
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Currency;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        public string Remark
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Remark;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Remark, value))
                    {
                        this.Entity.Remark = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Remark);
                }
            }
        }

        /// <summary>
        /// Nothing here clears OffHireReason, the off-hire type or the hours and minutes when this
        /// turns false; each of those fields keeps whatever was last set.
        /// </summary>
        public bool? IsOffHire
        {
            get
            {
                return this.Entity == null ? default(Nullable<bool>) : this.Entity.IsOffHire;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOffHire, value))
                    {
                        this.Entity.IsOffHire = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOffHire);
                }
            }
        }

        public string OffHireReason
        {
            get
            {
                return this.Entity == null ? null : this.Entity.OffHireReason;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OffHireReason, value))
                    {
                        this.Entity.OffHireReason = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OffHireReason);
                }
            }
        }
        /// <summary>
        /// Held as a single nullable int with no unit or conversion applied in this class.
        /// </summary>
        public int? ActualTime
        {
            get
            {
                return this.Entity == null ? default(Nullable<int>) : this.Entity.ActualTime;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActualTime, value))
                    {
                        this.Entity.ActualTime = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActualTime);
                }
            }
        }
        public string DwoId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DwoId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DwoId, value))
                    {
                        this.Entity.DwoId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DwoId);
                }
            }
        }
        public string Impact
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Impact;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Impact, value))
                    {
                        this.Entity.Impact = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Impact);
                }
            }
        }
        /// <summary>
        /// Free text kept apart from OffHireHours and OffHireMin; setting either number does not
        /// rewrite this string, and setting this string does not change them.
        /// </summary>
        public string OffHirePeriod
        {
            get
            {
                return this.Entity == null ? null : this.Entity.OffHirePeriod;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OffHirePeriod, value))
                    {
                        this.Entity.OffHirePeriod = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OffHirePeriod);
                }
            }
        }
        /// <summary>
        /// Unlike the bool? flags above, this one is a plain bool, so "no entity" and a false
        /// entity value both read as false.
        /// </summary>
        public bool IsRegulatoryAuthority
        {
            get { return this.Entity == null ? false : this.Entity.IsRegulatoryAuthority; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxing two bools for object.Equals compares them by value, so re-setting the
                    // same flag leaves the dirty state unchanged while still raising the
                    // notification.
                    if (!object.Equals(this.Entity.IsRegulatoryAuthority, value))
                    {
                        this.Entity.IsRegulatoryAuthority = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsRegulatoryAuthority);
                }
            }
        }
        public bool DispensationInPlace
        {
            get { return this.Entity == null ? false : this.Entity.DispensationInPlace; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DispensationInPlace, value))
                    {
                        this.Entity.DispensationInPlace = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DispensationInPlace);
                }
            }
        }
        public bool IsJSARequired
        {
            get { return this.Entity == null ? false : this.Entity.IsJSARequired; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsJSARequired, value))
                    {
                        this.Entity.IsJSARequired = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsJSARequired);
                }
            }
        }
        public bool IsMOCRequired
        {
            get { return this.Entity == null ? false : this.Entity.IsMOCRequired; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMOCRequired, value))
                    {
                        this.Entity.IsMOCRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsMOCRequired);
                }
            }
        }

        public bool IsGasFree
        {
            get { return this.Entity == null ? false : this.Entity.IsGasFree; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsGasFree, value))
                    {
                        this.Entity.IsGasFree = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsGasFree);
                }
            }
        }

        /// <summary>
        /// object.Equals defers to JobSafetyAnalysisLookup's own Equals; unless that type overrides
        /// it, a different instance with identical contents counts as a change and marks the
        /// wrapper dirty.
        /// </summary>
        public JobSafetyAnalysisLookup JSADetail
        {
            get { return this.Entity == null ? null : this.Entity.JSADetail; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.JSADetail, value))
                    {
                        this.Entity.JSADetail = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JSADetail);
                }
            }
        }

        /// <summary>
        /// Compared the same way as JSADetail: replacing an existing lookup with null is a change,
        /// while null over null is not; IsMOCRequired is not updated when this is set.
        /// </summary>
        public ManagementOfChangeLookup MOCDetail
        {
            get { return this.Entity == null ? null : this.Entity.MOCDetail; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MOCDetail, value))
                    {
                        this.Entity.MOCDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MOCDetail);
                }
            }
        }
        /// <summary>
        /// Stored beside OffHireType as a separate entity field; the setter of one does not update
        /// the other, so keeping the two consistent is left to the caller.
        /// </summary>
        public string PlkIdOffHireType
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PlkIdOffHireType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlkIdOffHireType, value))
                    {
                        this.Entity.PlkIdOffHireType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlkIdOffHireType);
                }
            }
        }
        public string OffHireType
        {
            get
            {
                return this.Entity == null ? null : this.Entity.OffHireType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OffHireType, value))
                    {
                        this.Entity.OffHireType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OffHireType);
                }
            }
        }
        /// <summary>
        /// No range check is made, so any int, including negatives or hours past 23, is stored as
        /// given; nothing here folds hours into days.
        /// </summary>
        public int? OffHireHours
        {
            get
            {
                return this.Entity == null ? default(Nullable<int>) : this.Entity.OffHireHours;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OffHireHours, value))
                    {
                        this.Entity.OffHireHours = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OffHireHours);
                }
            }
        }
        /// <summary>
        /// Likewise unchecked, so 90 minutes stays 90 rather than rolling into an hour; passed to
        /// GetOffHireDec with no days or hours it would print "90m".
        /// </summary>
        public int? OffHireMin
        {
            get
            {
                return this.Entity == null ? default(Nullable<int>) : this.Entity.OffHireMin;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OffHireMin, value))
                    {
                        this.Entity.OffHireMin = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OffHireMin);
                }
            }
        }
        #endregion

    }
}
