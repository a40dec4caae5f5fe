/*
 * Exposes one summary entity's crew-change, cash-advance, deduction, allotment and planning
 * figures as bindable properties on a wrapper view model. Each getter reads straight from the
 * inherited Entity and falls back to zero when it is null, so a view bound before an entity is
 * attached shows zeros rather than failing. Each setter follows the same three steps: skip
 * entirely without an entity, write and call AddConditionalIsDirty only when the value differs,
 * then raise a change notification for that one property. Reads and writes pass through to Entity
 * rather than being held on the view model.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.CrewOnBoard;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Wraps the crew-change, cash-advance, deduction, allotment and planning counts for a vessel
    /// summary. Each value reads as zero when there is no entity.
    /// </summary>
    public class AdditionalDetailOverviewViewModel : BaseEntityWrapper<AdditionalDetailOverview>
    {
        #region Fields
        private int _value;
        #endregion

        #region Properties
        /// <summary>
        /// Setting any value without an entity does nothing and raises no notification.
        /// </summary>
        public int CrewChangeOnboard
        {
            get { return Entity?.CrewChangeOnboard ?? 0; }
            // The dirty flag is set only when the value actually changes; the change notification
            // is raised on every assignment, even when the value is unchanged.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewChangeOnboard, value))
                    {
                        Entity.CrewChangeOnboard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeOnboard);
                }
            }
        }
        /// <summary>
        /// Same sequence as CrewChangeOnboard: with Entity holding 3, assigning 3 leaves the entity
        /// untouched and skips the dirty call but still notifies, while assigning 4 writes 4, calls
        /// AddConditionalIsDirty, then notifies.
        /// </summary>
        public int CrewChangePlanned
        {
            // With no entity the null-conditional yields null and the coalesce turns it into 0, so
            // a bound field shows 0 instead of throwing.
            get { return Entity?.CrewChangePlanned ?? 0; }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals boxes both sides and compares them by value, so an
                    // equal number counts as no change.
                    if (!Equals(Entity.CrewChangePlanned, value))
                    {
                        Entity.CrewChangePlanned = value;
                        AddConditionalIsDirty();
                    }
                    // The notification comes after the write, so a listener that reads
                    // CrewChangePlanned in response already sees the new value.
                    RaisePropertyChanged(() => CrewChangePlanned);
                }
            }
        }
        /// <summary>
        /// On a view model with no entity, assigning 2 here is dropped silently: a later read still
        /// returns 0 and no listener hears of the attempt.
        /// </summary>
        public int CrewChangeSignOffDue
        {
            get { return Entity?.CrewChangeSignOffDue ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewChangeSignOffDue, value))
                    {
                        Entity.CrewChangeSignOffDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeSignOffDue);
                }
            }
        }
        /// <summary>
        /// To keep unchanged values from marking the model dirty, a property of this kind needs
        /// both the entity assignment and AddConditionalIsDirty inside the inequality check, with
        /// the notification after them.
        /// </summary>
        public int CrewChangeSignOffOD
        {
            get { return Entity?.CrewChangeSignOffOD ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewChangeSignOffOD, value))
                    {
                        Entity.CrewChangeSignOffOD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeSignOffOD);
                }
            }
        }
        /// <summary>
        /// A count of pending requests held as int. It is a separate field from CashAdvanceAmount,
        /// and changing one does not touch the other.
        /// </summary>
        public int CashAdvanceNoOfPendingRequest
        {
            get { return Entity?.CashAdvanceNoOfPendingRequest ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CashAdvanceNoOfPendingRequest, value))
                    {
                        Entity.CashAdvanceNoOfPendingRequest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CashAdvanceNoOfPendingRequest);
                }
            }
        }

        /// <summary>
        /// Decimal amounts are compared with Equals, so 10.0m and 10.00m count as equal and do not
        /// mark the view model dirty.
        /// </summary>
        public decimal CashAdvanceAmount
        {
            // With no entity the int literal 0 is converted to decimal, so the getter returns 0m.
            get { return Entity?.CashAdvanceAmount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CashAdvanceAmount, value))
                    {
                        Entity.CashAdvanceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CashAdvanceAmount);
                }
            }
        }
        /// <summary>
        /// Each deduction amount is written only to its own entity field. None of the deduction
        /// setters changes another property or raises any notification but its own.
        /// </summary>
        public decimal DeductionSlopchest
        {
            get { return Entity?.DeductionSlopchest ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeductionSlopchest, value))
                    {
                        Entity.DeductionSlopchest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeductionSlopchest);
                }
            }
        }
        public decimal DeductionMailTelecom
        {
            get { return Entity?.DeductionMailTelecom ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeductionMailTelecom, value))
                    {
                        Entity.DeductionMailTelecom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeductionMailTelecom);
                }
            }
        }
        /// <summary>
        /// DeductionCashAdvance and CashAdvanceAmount are separate fields, so setting one leaves
        /// the other as it was.
        /// </summary>
        public decimal DeductionCashAdvance
        {
            get { return Entity?.DeductionCashAdvance ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeductionCashAdvance, value))
                    {
                        Entity.DeductionCashAdvance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeductionCashAdvance);
                }
            }
        }
        public decimal DeductionOthers
        {
            get { return Entity?.DeductionOthers ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeductionOthers, value))
                    {
                        Entity.DeductionOthers = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeductionOthers);
                }
            }
        }
        /// <summary>
        /// DeductionTotal is stored as given. It is not computed from the individual deduction
        /// amounts, so setting those does not update it.
        /// </summary>
        public decimal DeductionTotal
        {
            // With Slopchest 10, MailTelecom 5, CashAdvance 20 and Others 0, this still returns
            // whatever was last assigned to DeductionTotal, not 35, unless a caller sets it to
            // match.
            get { return Entity?.DeductionTotal ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeductionTotal, value))
                    {
                        Entity.DeductionTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeductionTotal);
                }
            }
        }
        /// <summary>
        /// This value is a count of allotments, not a monetary amount, unlike the decimal deduction
        /// fields.
        /// </summary>
        public int AllotmentsAwaitingApprovalTotal
        {
            get { return Entity?.AllotmentsAwaitingApprovalTotal ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllotmentsAwaitingApprovalTotal, value))
                    {
                        Entity.AllotmentsAwaitingApprovalTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllotmentsAwaitingApprovalTotal);
                }
            }
        }
        /// <summary>
        /// The approved count and the awaiting-approval count are separate fields. Moving an
        /// allotment from one to the other takes two assignments, each with its own dirty check and
        /// notification.
        /// </summary>
        public int AllotmentsApproved
        {
            get { return Entity?.AllotmentsApproved ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllotmentsApproved, value))
                    {
                        Entity.AllotmentsApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllotmentsApproved);
                }
            }
        }
        public int PlanningAvailabilityRequest
        {
            get { return Entity?.PlanningAvailabilityRequest ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningAvailabilityRequest, value))
                    {
                        Entity.PlanningAvailabilityRequest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningAvailabilityRequest);
                }
            }
        }
        /// <summary>
        /// As with every setter here, nothing checks the range, so a negative count is stored and
        /// shown as given.
        /// </summary>
        public int PlanningNANAwaitingResponse
        {
            get { return Entity?.PlanningNANAwaitingResponse ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningNANAwaitingResponse, value))
                    {
                        Entity.PlanningNANAwaitingResponse = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningNANAwaitingResponse);
                }
            }
        }
        #endregion
    }
}
