/*
 * Holds the search criteria for previous budgets: budget option, vessel type and subgroup, bid and
 * built year ranges, deadweight range, client, view and two flags. Most properties pass straight
 * through to a PreviousBudgetFilter entity with the same guarded setter used by the other entity
 * wrappers. Two nullable properties, BidFromDWTUI and BidToDWTUI, show a stored deadweight of zero
 * or less as empty, so the input box can be blank. AddPropertyValidation attaches range and
 * ordering rules to four date properties and to the two deadweight UI properties. The year rules
 * read the integer year fields rather than the dates they are keyed to. The constructor creates a
 * new filter entity and then calls OnInitialised.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.Budget;
    using EvraTo.Framework.Common.Services;

    public partial class PreviousBudgetFilterViewModel : BaseEntityWrapper<PreviousBudgetFilter>
    {
        #region Properties

        /// <summary>
        /// Entity-backed properties in this class update the entity, mark dirty only when the value
        /// changes, and notify whenever an entity is present.
        /// </summary>
        public string BudgetOptionID
        {
            get { return Entity == null ? null : Entity.BudgetOptionID; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetOptionID, value))
                    {
                        Entity.BudgetOptionID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionID);
                }
            }
        }

        public string VesTypeID
        {
            get { return Entity == null ? null : Entity.VesTypeID; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesTypeID, value))
                    {
                        Entity.VesTypeID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesTypeID);
                }
            }
        }

        public string VesSubGrpID
        {
            get { return Entity == null ? null : Entity.VesSubGrpID; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesSubGrpID, value))
                    {
                        Entity.VesSubGrpID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesSubGrpID);
                }
            }
        }
        /// <summary>
        /// Lower bound of the bid year range. It reads as 0 with no entity, and the BudgetFromDate
        /// and BudgetToDate rules check it.
        /// </summary>
        public int BidFromYear
        {
            get { return Entity == null ? default(int) : Entity.BidFromYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidFromYear, value))
                    {
                        Entity.BidFromYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidFromYear);
                }
            }
        }

        public int BidToYear
        {
            get { return Entity == null ? default(int) : Entity.BidToYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidToYear, value))
                    {
                        Entity.BidToYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidToYear);
                }
            }
        }

        /// <summary>
        /// Lower bound of the built-year range, checked by the BudgetFromBuiltDate and
        /// BudgetToBuiltDate rules.
        /// </summary>
        public int FromBuiltYear
        {
            get { return Entity == null ? default(int) : Entity.FromBuiltYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromBuiltYear, value))
                    {
                        Entity.FromBuiltYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromBuiltYear);
                }
            }
        }

        public int ToBuiltYear
        {
            get { return Entity == null ? default(int) : Entity.ToBuiltYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToBuiltYear, value))
                    {
                        Entity.ToBuiltYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToBuiltYear);
                }
            }
        }

        /// <summary>
        /// Raw stored deadweight lower bound. Views bind to BidFromDWTUI, which shows values of
        /// zero or less as empty.
        /// </summary>
        public float BidFromDWT
        {
            get { return Entity == null ? default(float) : Entity.BidFromDWT; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidFromDWT, value))
                    {
                        Entity.BidFromDWT = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidFromDWT);
                }
            }
        }

        public float BidToDWT
        {
            get { return Entity == null ? default(float) : Entity.BidToDWT; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidToDWT, value))
                    {
                        Entity.BidToDWT = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidToDWT);
                }
            }
        }

        public string ClientId
        {
            get { return Entity == null ? null : Entity.ClientId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        public string ViewId
        {
            get { return Entity == null ? null : Entity.ViewId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ViewId, value))
                    {
                        Entity.ViewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ViewId);
                }
            }
        }

        /// <summary>
        /// A flag stored on the filter entity. It reads as false when there is no entity.
        /// </summary>
        public bool IsFromFinance
        {
            get { return Entity == null ? default(bool) : Entity.IsFromFinance; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFromFinance, value))
                    {
                        Entity.IsFromFinance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFromFinance);
                }
            }
        }

        public bool IsCopyFromActual
        {
            get { return Entity == null ? default(bool) : Entity.IsCopyFromActual; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCopyFromActual, value))
                    {
                        Entity.IsCopyFromActual = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCopyFromActual);
                }
            }
        }

        DateTime _budgetDate;

        DateTime _budgetFromDate;

        DateTime _budgetToDate;

        DateTime _budgetBuiltDate;

        DateTime _budgetFromBuiltDate;

        DateTime _budgetToBuiltDate;

        float _deadWeight;

        BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _tempSelectedClient;

        BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse> _tempSelectedCompany;

        #endregion

        #region Constructor

        /// <summary>
        /// A new, empty PreviousBudgetFilter is handed to the base wrapper together with the
        /// context and the flags, so Entity is in place before OnInitialised runs.
        /// </summary>
        public PreviousBudgetFilterViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PreviousBudgetFilter(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each rule is a lambda that returns a message when the value is invalid and an empty
        /// string when it is valid. The range check is tried before the ordering check, so only the
        /// first failing message is shown.
        /// </summary>
        private void AddPropertyValidation()
        {
            #region Budget From Date Validation
            // Keyed to BudgetFromDate but judged on BidFromYear and BidToYear. A year below 1600
            // fails first. Otherwise, From 2020 with To 2018 fails the ordering check.
            AddPropertyValidation(() => BudgetFromDate, () =>
            {
                if (BidFromYear < 1600)
                {
                    return "Enter valid 'Bid From' year";
                }
                else if (BidFromYear > BidToYear)
                {
                    return "'Bid From' year cannot be more than 'Bid To' year";
                }
                return string.Empty;
            });
            #endregion

            #region Budget To Date Validation
            // Mirrors the From rule on BidToYear. The upper limit moves with the clock and is the
            // current year plus 200.
            AddPropertyValidation(() => BudgetToDate, () =>
            {
                // Only years far in the future are rejected here. A To year of 0 passes this check
                // but fails the ordering check if From is positive.
                if (BidToYear > DateTime.Now.Year + 200)
                {
                    return "Enter valid 'Bid To' year";
                }
                else if (BidFromYear > BidToYear)
                {
                    return "'Bid To' year cannot be less than 'Bid From' year";
                }
                return string.Empty;
            });
            #endregion

            #region Built From Date Validation
            // Same pattern for built years. FromBuiltYear must be at least 1600 and no greater
            // than ToBuiltYear.
            AddPropertyValidation(() => BudgetFromBuiltDate, () =>
            {
                if (FromBuiltYear < 1600)
                {
                    return "Enter valid 'Built From' year";
                }
                else if (FromBuiltYear > ToBuiltYear)
                {
                    return "'Built From' year cannot be more than 'Built To' year";
                }
                return string.Empty;
            });
            #endregion

            #region Built To Date Validation
            // Upper limit for ToBuiltYear is the current year plus 200, then the ordering against
            // FromBuiltYear is checked.
            AddPropertyValidation(() => BudgetToBuiltDate, () =>
            {
                if (ToBuiltYear > DateTime.Now.Year + 200)
                {
                    return "Enter valid 'Built To' year";
                }
                else if (FromBuiltYear > ToBuiltYear)
                {
                    return "'Built To' year cannot be less than 'Built From' year";
                }
                return string.Empty;
            });
            #endregion

            #region Bid From DWT Validation
            // Compares the nullable UI value with the raw BidToDWT. If To is empty (stored 0), any
            // positive From fails here: 50000 > 0 gives the "more than" message.
            AddPropertyValidation(() => BidFromDWTUI, () =>
            {
                // A null From makes both lifted comparisons false, so an empty From box passes
                // validation.
                if (BidFromDWTUI > BidToDWT)
                {
                    return "From deadweight cannot be more than to deadweight";
                }
                else if (BidFromDWTUI <= 0)
                {
                    return "From deadweight cannot be less than or equal to 0";
                }
                return string.Empty;
            });
            #endregion

            #region Bid To DWT Validation
            // Mirror rule for the upper bound. From 30000 with To 20000 fails, and an empty To,
            // being null, passes.
            AddPropertyValidation(() => BidToDWTUI, () =>
            {
                if (BidFromDWT > BidToDWTUI)
                {
                    return "To deadweight cannot be less than from deadweight";
                }
                else if (BidToDWTUI <= 0)
                {
                    return "To deadweight cannot be less than or equal to 0";
                }
                return string.Empty;
            });
            #endregion
        }

        /// <summary>
        /// Nullable view of BidFromDWT for binding. Clearing the box stores 0, and a stored 0 or
        /// negative value shows as empty.
        /// </summary>
        public float? BidFromDWTUI
        {
            // Values of zero or less map to null, so a stored 0 and an absent entity look the same
            // in the view.
            get { return Entity == null || Entity.BidFromDWT <= 0 ? default(float?) : Entity.BidFromDWT; }
            set
            {
                if (Entity != null)
                {
                    // The stored float and the nullable input are compared as boxed values, so
                    // null never equals the stored value and always goes on to write 0.
                    if (!Equals(Entity.BidFromDWT, value))
                    {
                        // Null becomes 0. This setter notifies only for the UI property and does
                        // not mark the entity dirty.
                        Entity.BidFromDWT = value.GetValueOrDefault();
                        RaisePropertyChanged(() => BidFromDWTUI);
                    }
                }
            }
        }

        /// <summary>
        /// Nullable view of BidToDWT with the same rule: zero or less shows as empty, and clearing
        /// the box stores 0.
        /// </summary>
        public float? BidToDWTUI
        {
            get { return Entity == null || Entity.BidToDWT <= 0 ? default(float?) : Entity.BidToDWT; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidToDWT, value))
                    {
                        Entity.BidToDWT = value.GetValueOrDefault();
                        RaisePropertyChanged(() => BidToDWTUI);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Plain wrapper-only value that is not saved on the entity. It mainly serves as the
        /// property that the bid-year From rule is attached to.
        /// </summary>
        public DateTime BudgetFromDate
        {
            get { return _budgetFromDate; }
            set
            {
                _budgetFromDate = value;
                RaisePropertyChanged(() => BudgetFromDate);
            }
        }

        /// <summary>
        /// Wrapper-only date that carries the bid-year To validation message.
        /// </summary>
        public DateTime BudgetToDate
        {
            get { return _budgetToDate; }
            set
            {
                _budgetToDate = value;
                RaisePropertyChanged(() => BudgetToDate);
            }
        }

        /// <summary>
        /// Wrapper-only date that carries the built-year From validation message.
        /// </summary>
        public DateTime BudgetFromBuiltDate
        {
            get { return _budgetFromBuiltDate; }
            set
            {
                _budgetFromBuiltDate = value;
                RaisePropertyChanged(() => BudgetFromBuiltDate);
            }
        }

        /// <summary>
        /// Wrapper-only date that carries the built-year To validation message.
        /// </summary>
        public DateTime BudgetToBuiltDate
        {
            get { return _budgetToBuiltDate; }
            set
            {
                _budgetToBuiltDate = value;
                RaisePropertyChanged(() => BudgetToBuiltDate);
            }
        }
    }
}
