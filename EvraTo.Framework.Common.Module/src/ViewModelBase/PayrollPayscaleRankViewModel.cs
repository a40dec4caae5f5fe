/*
 * Wraps one pay-scale-to-rank record so a view can bind to it. Each property reads through to the
 * wrapped entity and writes back into it. Every setter follows the same order: do nothing while no
 * entity is attached, copy the value and mark the wrapper dirty only when it differs, then raise a
 * change notification either way. Reads fall back to the type's default when no entity is
 * attached. The constructor starts from a newly created entity, and the one validation rule ties
 * the effective date to the selection flag.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace  EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PayrollPayscaleRankViewModel : BaseEntityWrapper<PayrollPayscaleRank>
    {
        private string _wageScaleStatus;
        private bool _isCurrentSeniorityRecord;
        private bool _isWageScaleOverride;

        public string RankId
        {
            get
            {
                // With no entity attached this returns null. The numeric and flag properties below
                // fall back the same way to 0 or false, and the nullable ones to null, so a
                // wrapper without an entity reads as empty instead of throwing.
                return this.Entity != null ? this.Entity.RankId : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // writing "A" over "A", or null over null, leaves the dirty state untouched.
                    if (!object.Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change, so a bound control that sends
                    // back its current text still gets a refresh. Only the dirty marking depends
                    // on a real change.
                    this.RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string PayscaleHeaderId
        {
            get
            {
                return this.Entity != null ? this.Entity.PayscaleHeaderId : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayscaleHeaderId, value))
                    {
                        this.Entity.PayscaleHeaderId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PayscaleHeaderId);
                }
            }
        }

        public string PayscaleItemId
        {
            get
            {
                return this.Entity != null ? this.Entity.PayscaleItemId : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayscaleItemId, value))
                    {
                        this.Entity.PayscaleItemId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PayscaleItemId);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.RankDescription : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public int SeniorityYear
        {
            get
            {
                // Yields 0 when no entity is attached, which a binding cannot tell apart from a
                // stored value of 0.
                return this.Entity != null ? this.Entity.SeniorityYear : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both ints are boxed and object.Equals compares them by value. Writing 5 over
                    // 5 is no change, while writing 6 over 5 marks the wrapper dirty.
                    if (!object.Equals(this.Entity.SeniorityYear, value))
                    {
                        this.Entity.SeniorityYear = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => SeniorityYear);
                }
            }
        }

        
        public string ContractPayscaleMapId
        {
            get
            {
                return this.Entity != null ? this.Entity.ContractPayscaleMapId : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractPayscaleMapId, value))
                    {
                        this.Entity.ContractPayscaleMapId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ContractPayscaleMapId);
                }
            }
        }

        public string ContractPayscaleMapRemarks
        {
            get
            {
                return this.Entity != null ? this.Entity.ContractPayscaleMapRemarks : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractPayscaleMapRemarks, value))
                    {
                        this.Entity.ContractPayscaleMapRemarks = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ContractPayscaleMapRemarks);
                }
            }
        }


        public DateTime? ContractPayscaleMapStartDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ContractPayscaleMapStartDate : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For DateTime? a null and a set date differ, and two set dates compare by
                    // their full value including the time of day. The same day at a different time
                    // therefore still counts as a change.
                    if (!object.Equals(this.Entity.ContractPayscaleMapStartDate, value))
                    {
                        this.Entity.ContractPayscaleMapStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ContractPayscaleMapStartDate);
                }
            }
        }

        public DateTime? ContractPayscaleMapEndDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ContractPayscaleMapEndDate : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ContractPayscaleMapEndDate, value))
                    {
                        this.Entity.ContractPayscaleMapEndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ContractPayscaleMapEndDate);
                }
            }
        }

        public bool IsPayscaleSelected
        {
            get
            {
                // False when no entity is attached. The start-date rule below reads this value, so
                // it reports no missing date while there is no entity.
                return this.Entity != null ? this.Entity.IsPayscaleSelected : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Only a real flip, from false to true or back, marks the wrapper dirty.
                    if (!object.Equals(this.Entity.IsPayscaleSelected, value))
                    {
                        this.Entity.IsPayscaleSelected = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsPayscaleSelected);
                }
            }
        }

        public bool IsPersonalised
        {
            get
            {
                return this.Entity != null ? this.Entity.IsPersonalised : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsPersonalised, value))
                    {
                        this.Entity.IsPersonalised = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsPersonalised);
                }
            }
        }

        public int RankSequenceNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.RankSequenceNumber : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankSequenceNumber, value))
                    {
                        this.Entity.RankSequenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        public decimal? SeniorityAllowance
        {
            get
            {
                return this.Entity != null ? this.Entity.SeniorityAllowance : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    // decimal? compares by numeric value, so 1.0 and 1.00 count as equal and
                    // writing one over the other marks nothing dirty.
                    if (!object.Equals(this.Entity.SeniorityAllowance, value))
                    {
                        this.Entity.SeniorityAllowance = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => SeniorityAllowance);
                }
            }
        }
        

        public string PayscaleName
        {
            get
            {
                return this.Entity != null ? this.Entity.PayscaleName : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayscaleName, value))
                    {
                        this.Entity.PayscaleName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PayscaleName);
                }
            }
        }

        public int PayscaleCount
        {
            get
            {
                return this.Entity != null ? this.Entity.PayscaleCount : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayscaleCount, value))
                    {
                        this.Entity.PayscaleCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PayscaleCount);
                }
            }
        }

        public string PayscaleHeaderDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.PayscaleHeaderDescription : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayscaleHeaderDescription, value))
                    {
                        this.Entity.PayscaleHeaderDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PayscaleHeaderDescription);
                }
            }
        }

        /// <summary>
        /// The base receives a newly created PayrollPayscaleRank, so each instance built here
        /// starts from that new entity rather than one passed in by the caller. isStartMarkingDirty
        /// is passed through unchanged. OnInitialised runs after the base constructor has finished.
        /// </summary>
        public PayrollPayscaleRankViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PayrollPayscaleRank(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void AddValidationRules()
        {
            // The rule depends on IsPayscaleSelected. Selected with no date returns the message;
            // selected with a date, or not selected at all, returns null. For example, a row with
            // the flag false and a null date passes, and ticking the flag on that same row makes
            // it fail.
            AddPropertyValidation(() => ContractPayscaleMapStartDate, () =>
            {
                if (IsPayscaleSelected)
                {
                    if (!ContractPayscaleMapStartDate.HasValue)
                    {
                        return "Effective date cannot be blank.";
                    }
                }

                return null;
            });
        }


    }
}
