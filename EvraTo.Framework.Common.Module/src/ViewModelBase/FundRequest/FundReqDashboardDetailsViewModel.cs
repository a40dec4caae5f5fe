/*
 * Wraps a FundReqDashboardDetails entity for a dashboard entry. The period dates, issue date and
 * three totals pass straight through to the entity with change-tracking setters. The remaining
 * properties are read-only and are derived from entity fields. Those derived properties compare
 * status and type ids with EnumsHelper.GetKeyValue of enum members, in a fixed order, and turn
 * them into KPI values or display labels, falling back to a default when nothing matches.
 * PeriodStatus, FundReqType and FundReqTypeStatus use Entity without a null check, so an entity
 * must be wrapped before they are read. The other getters return null or false when no entity is
 * present.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    using EvraTo.DataServices.Shared.Enumerations;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    public class FundReqDashboardDetailsViewModel : BaseEntityWrapper<FundReqDashboardDetails>
    {
        private int _scheduleCount;
        public DateTime? StartPeriod
        {
            get
            {
                return this.Entity?.StartPeriod;
            }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so a UTC and a local
                    // value with the same ticks count as unchanged and nothing is written.
                    if (!System.Object.Equals(this.Entity.StartPeriod, value))
                    {
                        this.Entity.StartPeriod = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised on every assignment once an entity exists, even when the date was
                    // equal; with no entity nothing is raised.
                    RaisePropertyChanged<DateTime?>(() => this.StartPeriod);
                }
            }
        }

        public DateTime? EndPeriod
        {
            get
            {
                return this.Entity?.EndPeriod;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.EndPeriod, value))
                    {
                        this.Entity.EndPeriod = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<DateTime?>(() => this.EndPeriod);
                }
            }
        }

        public decimal? SumOfFundReq
        {
            get
            {
                return this.Entity?.SumOfFundReq;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.SumOfFundReq, value))
                    {
                        this.Entity.SumOfFundReq = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<decimal?>(() => this.SumOfFundReq);
                }
            }
        }

        public decimal? SumOfTotalReceived
        {
            get
            {
                return this.Entity?.SumOfTotalReceived;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.SumOfTotalReceived, value))
                    {
                        this.Entity.SumOfTotalReceived = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<decimal?>(() => this.SumOfTotalReceived);
                }
            }
        }

        /// <summary>
        /// This total is stored, not computed here, so setting SumOfFundReq or SumOfTotalReceived
        /// does not change it.
        /// </summary>
        public decimal? SumOfPendingFunding
        {
            get
            {
                return this.Entity?.SumOfPendingFunding;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.SumOfPendingFunding, value))
                    {
                        this.Entity.SumOfPendingFunding = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<decimal?>(() => this.SumOfPendingFunding);
                }
            }
        }

        public bool IsReceivedSomeAmt
        {
            get
            {
                // A null total received also counts as received, since null differs from 0.
                if (Entity != null && Entity.SumOfTotalReceived != 0)
                {
                    return true;
                }
                // Reached when there is no entity or when the total equals zero; 0.00 also lands
                // here, because decimal comparison ignores scale.
                return false;
            }
        }

        public bool? IsNOI
        {
            get
            {
                // Without an entity this reports false, not null.
                return Entity != null ? Entity.IsNOI : false;
            }
        }

        /// <summary>
        /// Maps the period status id to a dashboard KPI; an unknown id shows as Authorized. Reading
        /// this with no entity throws.
        /// </summary>
        public KPI PeriodStatus
        {
            get
            {
                // The branches are checked from top to bottom and the first match wins. Each
                // branch calls GetKeyValue again, so a status that matches nothing makes six
                // lookups before the fallback.
                if (Entity.FnlId == EnumsHelper.GetKeyValue(PeriodStatusEnum.Draft))
                {
                    return KPI.Draft;
                }
                else if (Entity.FnlId == EnumsHelper.GetKeyValue(PeriodStatusEnum.AwaitingApproval))
                {
                    return KPI.ToBeApproved;
                }
                else if (Entity.FnlId == EnumsHelper.GetKeyValue(PeriodStatusEnum.Approved))
                {
                    // Approved ids and unmatched ids both give Authorized, so the dashboard cannot
                    // tell them apart.
                    return KPI.Authorized;
                }
                else if (Entity.FnlId == EnumsHelper.GetKeyValue(PeriodStatusEnum.SubmittedToClient))
                {
                    // A status of SubmittedToClient is shown to the user as Sent.
                    return KPI.Sent;
                }
                else if (Entity.FnlId == EnumsHelper.GetKeyValue(PeriodStatusEnum.Rejected))
                {
                    return KPI.Rejected;
                }
                else if (Entity.FnlId == EnumsHelper.GetKeyValue(PeriodStatusEnum.Closed))
                {
                    // A closed period is shown as Received.
                    return KPI.Received;
                }
                return KPI.Authorized;
            }
        }

        public string FundReqType
        {
            get
            {
                // Any type id other than NOI or Budget is shown as Standard; this also needs an
                // entity.
                if (Entity.FundReqTypeID == EnumsHelper.GetKeyValue(FundRequestTypes.NOI))
                {
                    // These labels are literal strings. The checks mirror FundReqTypeStatus, so a
                    // new request type has to be added to both properties for the text and the
                    // colour to stay in step.
                    return "NOI";
                }
                else if (Entity.FundReqTypeID == EnumsHelper.GetKeyValue(FundRequestTypes.Budget))
                {
                    return "Budget";
                }

                return "Standard";
            }
        }

        /// <summary>
        /// Reuses KPI values to colour the request type: NOI as ToBeApproved, Budget as Draft,
        /// others as Authorized.
        /// </summary>
        public KPI FundReqTypeStatus
        {
            get
            {
                // Uses the same order and ids as FundReqType, so each label pairs with one KPI:
                // NOI with ToBeApproved, Budget with Draft, Standard with Authorized.
                if (Entity.FundReqTypeID == EnumsHelper.GetKeyValue(FundRequestTypes.NOI))
                {
                    return KPI.ToBeApproved;
                }
                else if (Entity.FundReqTypeID == EnumsHelper.GetKeyValue(FundRequestTypes.Budget))
                {
                    return KPI.Draft;
                }
                return KPI.Authorized;
            }
        }

        public DateTime? IssueDate
        {
            get
            {
                return this.Entity?.IssueDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.IssueDate, value))
                    {
                        this.Entity.IssueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    // As with the other setters, the notification fires even for an unchanged
                    // value, and it is skipped when there is no entity.
                    RaisePropertyChanged<DateTime?>(() => this.IssueDate);
                }
            }
        }
    }
}
