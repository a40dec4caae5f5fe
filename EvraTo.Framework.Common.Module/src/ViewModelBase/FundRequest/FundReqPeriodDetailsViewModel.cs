/*
 * Wraps a FundReqPeriodDetails entity and exposes its start and end dates, percentage, generation
 * time and two as-at dates as bindable properties. Every property follows one pattern: the getter
 * returns the entity's value, or null when no entity is wrapped. The setter writes through, marks
 * the wrapper dirty only on a real change, and raises the change notification. No property here
 * checks its value against another property or against a range.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public partial class FundReqPeriodDetailsViewModel : BaseEntityWrapper<FundReqPeriodDetails>
    {
        private string _displayText;
        

        #region Public Properties
        /// <summary>
        /// FrdStartDate and FrdEndDate are independent nullable values, so clearing one leaves the
        /// other as it is.
        /// </summary>
        public DateTime? FrdStartDate
        {
            get
            {
                return base.Entity != null ? base.Entity.FrdStartDate : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    // object.Equals on boxed DateTime values compares ticks only, so a value that
                    // differs just in its DateTimeKind counts as unchanged and is not written.
                    if (!(object.Equals(base.Entity.FrdStartDate, value)))
                    {
                        base.Entity.FrdStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrdStartDate);
                }
            }
        }
        public DateTime? FrdEndDate
        {
            get
            {
                return base.Entity != null ? base.Entity.FrdEndDate : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    // The end date is stored without comparison to FrdStartDate, so an end before
                    // the start is accepted here.
                    if (!(object.Equals(base.Entity.FrdEndDate, value)))
                    {
                        base.Entity.FrdEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrdEndDate);
                }
            }
        }
        public decimal? RecPercent
        {
            get
            {
                return base.Entity != null ? base.Entity.RecPercent : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    // Decimal equality ignores scale, so setting 12.50 over a stored 12.5 writes
                    // nothing and marks nothing dirty, though the notification still fires.
                    if (!(object.Equals(base.Entity.RecPercent, value)))
                    {
                        base.Entity.RecPercent = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecPercent);
                }
            }
        }
        public DateTime? FrdGeneratedOn
        {
            get
            {
                return base.Entity != null ? base.Entity.FrdGeneratedOn : null;
            }
            set
            {
                // With no entity wrapped, the set is dropped and no notification is raised, so
                // reads keep returning null.
                if (base.Entity != null)
                {
                    if (!(object.Equals(base.Entity.FrdGeneratedOn, value)))
                    {
                        base.Entity.FrdGeneratedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrdGeneratedOn);
                }
            }
        }
        #endregion

        #region Common Fields Edit at Top level
        public DateTime? OwnersAsAtDate
        {
            get
            {
                return base.Entity != null ? base.Entity.OwnersAsAtDate : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!(object.Equals(base.Entity.OwnersAsAtDate, value)))
                    {
                        base.Entity.OwnersAsAtDate = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was equal, so listeners hear
                    // of every set while an entity exists.
                    RaisePropertyChanged(() => OwnersAsAtDate);
                }
            }
        }
        public DateTime? IntervesselAsAtDate
        {
            get
            {
                return base.Entity != null ? base.Entity.IntervesselAsAtDate : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!(object.Equals(base.Entity.IntervesselAsAtDate, value)))
                    {
                        base.Entity.IntervesselAsAtDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervesselAsAtDate);
                }
            }
        }

        #endregion
    }
}
