/*
 * Wraps a PayAllowanceVesselDetail entity so it can be bound and edited. Every property setter
 * writes through to the entity only when the value actually differs, marks the wrapper dirty, and
 * then raises change notification. Start and end dates raise each other's notification because
 * each date's rule reads the other. Checking for overlap with other allowances is handed to
 * whoever subscribes to the two predicate events. The validation rules combine a blank check, an
 * ordering check and that overlap answer. Cleanup detaches every subscriber before the base
 * cleanup runs.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PortManagementAgency;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for PayAllowanceVesselDetail
    /// </summary>
    public partial class PayAllowanceVesselDetailViewModel : BaseEntityWrapper<PayAllowanceVesselDetail>
    {

        #region Custom Varibals
        /// <summary>
        /// Backing value for selection, set by UpdateIsSelectedInternally without firing
        /// IsSelectedChanged.
        /// </summary>
        private bool _isSelected;
        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// This row cannot see its sibling rows, so a subscriber that can see them decides whether
        /// this row's start date collides with another allowance. With several subscribers,
        /// invoking a multicast Predicate returns only the last handler's result.
        /// </summary>
        public event Predicate<PayAllowanceVesselDetailViewModel> StartDateOverlapedValidting;
        public event Predicate<PayAllowanceVesselDetailViewModel> EndDateOverlapedValidting;


        /// <summary>
        /// Re-evaluated on every read with no caching. When nobody has subscribed the result is
        /// false, so the overlap messages can only appear once an owner wires up these events.
        /// </summary>
        public bool IsStartDateOverlaped =>  this.StartDateOverlapedValidting?.Invoke(this) ?? false;
        public bool IsEndDateOverlaped => this.EndDateOverlapedValidting?.Invoke(this) ?? false;
        #endregion

        #region Constructor region

        /// <summary>
        /// Constructor for PayAllowanceVesselDetailViewModel
        /// </summary>
        /// <param name="context">The operation context</param>
        /// <param name="isStartMarkingDirty">starts dirty</param>
        public PayAllowanceVesselDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayAllowanceVesselDetail(), context, true, isStartMarkingDirty, true)
        {

            // Call OnInitialised on base class
            OnInitialised();
        }

        #endregion Constructor region

        #region Wrapped Properties region

        /// <summary>
        /// Property PavId
        /// </summary>
        public string PavId
        {
            // Returns null when no entity is wrapped, which callers cannot tell apart from a
            // stored null.
            get { return Entity != null ? Entity.PavId : null; }
            set
            {
                // With no entity the assigned value is dropped silently and no notification is
                // raised.
                if (Entity != null)
                {
                    // Static Equals handles nulls on either side. Only a real change is written,
                    // marked dirty and passed to hooks.
                    if (!Equals(Entity.PavId, value))
                    {
                        Entity.PavId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so assigning the same value still
                    // refreshes bindings.
                    RaisePropertyChanged(() => PavId);
                }
            }
        }
        /// <summary>
        /// Property VesId
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        /// <summary>
        /// Property AlhId
        /// </summary>
        public string AlhId
        {
            get { return Entity != null ? Entity.AlhId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlhId, value))
                    {
                        Entity.AlhId = value;
                        AddConditionalIsDirty();
                        // The partial hook runs only on a real change, after the dirty mark, so
                        // its implementation sees the new value already stored.
                        OnAlhIdChanged();
                    }
                    RaisePropertyChanged(() => AlhId);
                }
            }
        }

        /// <summary>
        /// Property PayScaleItemName
        /// </summary>
        public string PayScaleItemName
        {
            get { return Entity != null ? Entity.PayScaleItemName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayScaleItemName, value))
                    {
                        Entity.PayScaleItemName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleItemName);
                }
            }
        }
        /// <summary>
        /// Property CurId
        /// </summary>
        public string CurId
        {
            get { return Entity != null ? Entity.CurId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }
        /// <summary>
        /// Property StartDate
        /// </summary>
        public Nullable<DateTime> StartDate
        {
            // A missing entity reads as a null date, so the start-date rule then reports it as
            // blank.
            get { return Entity == null ? default(Nullable<DateTime>) : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        this.OnStartDateChanged();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        private void OnStartDateChanged()
        {
            // The end-date rule compares against StartDate. Notifying EndDate lets anything bound
            // to it re-read it after the start moves. For example, moving the start to day 12
            // while the end is day 10 makes the end date invalid as well.
            RaisePropertyChanged(() => EndDate);
        }

        /// <summary>
        /// Property EndDate
        /// </summary>
        public Nullable<DateTime> EndDate
        {
            get { return Entity == null ? default(Nullable<DateTime>) : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                        this.OnEndDateChanged();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        private void OnEndDateChanged()
        {
            // Mirror of OnStartDateChanged, because the start-date rule compares against EndDate.
            RaisePropertyChanged(() => StartDate);
        }
        
        /// <summary>
        /// Property UseDefaultRank
        /// </summary>
        public bool UseDefaultRank
        {
            // Reads false when there is no entity.
            get { return Entity != null ? Entity.UseDefaultRank : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UseDefaultRank, value))
                    {
                        Entity.UseDefaultRank = value;
                        AddConditionalIsDirty();
                        OnUseDefaultRankChanged();

                    }
                    RaisePropertyChanged(() => UseDefaultRank);
                }
            }
        }
        /// <summary>
        /// Property Notes
        /// </summary>
        public string Notes
        {
            get { return Entity != null ? Entity.Notes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        /// <summary>
        /// Property IsActive
        /// </summary>
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
       

        #region Property Validation

        /// <summary>
        /// Add Property Validations
        /// </summary>
        private void AddPropertyValidations()
        {
            // Validation property for AlhId
            AddPropertyValidation(() => AlhId, () =>
            {
                // Null and empty strings fail this check, but whitespace-only text passes because
                // IsNullOrEmpty does not trim.
                if (String.IsNullOrEmpty(AlhId))
                {
                    return "Allowance cannot be blank.";
                }
                else
                    return null;
            });

            // Validation property for StartDate
            AddPropertyValidation(() => StartDate, () =>
            {
                // The checks run in order: blank, then ordering, then overlap. Only the first
                // failing message is returned.
                if (!StartDate.HasValue)
                {
                    return "Allowance start date cannot be blank.";                                        
                }
                else if (StartDate.HasValue && EndDate.HasValue && StartDate.Value >= EndDate.Value)
                {
                    return "Allowance start date cannot be greater than or equal to end date.";
                }
                else 
                {
					// The subscribers are asked about overlap only after the ordering check has
					// passed. With no end date the ordering check is skipped and overlap is still
					// asked.
					if (StartDate.HasValue && this.IsStartDateOverlaped)
                    {
                        return "Allowance start date is overlapping with another allowance.";
                    }
                }

                return null;
            });

            // Validation property for EndDate
            AddPropertyValidation(() => EndDate, () =>
            {                
                // No blank check exists for the end date, so an open-ended allowance with only a
                // start date passes this rule.
                if (EndDate.HasValue && StartDate.HasValue && EndDate.Value <= StartDate.Value)
                {
                    return "Allowance end date cannot be less than or equal to start date.";
                }
                else
                {
					// Reached when there is no end date or it lies after the start. A blank end
					// never asks the subscribers.
					if (EndDate.HasValue && this.IsEndDateOverlaped)
                    {
                        return "Allowance end date is overlapping with another allowance.";
                    }
                }

                return null;
            });
        }

        #endregion Property Validation

        #endregion Wrapped Properties region

        #region Events
        private void RaiseIsSelectedChanged()
        {
            // Sends this row as the sender with empty event arguments.
            this.IsSelectedChanged?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateIsSelectedInternally(bool value)
        {
            // Sets the field directly and notifies IsSelected bindings without raising
            // IsSelectedChanged. An owner can therefore sync selection without re-entering its own
            // IsSelectedChanged handlers.
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        public override void Cleanup()
        {
            // Each handler is removed individually and the field is then cleared, so this row
            // keeps no references to its subscribers after cleanup.
            if (this.IsSelectedChanged != null)
            {
                foreach (var handler in this.IsSelectedChanged.GetInvocationList())
                {
                    this.IsSelectedChanged -= (EventHandler)handler;
                }

                this.IsSelectedChanged = null;
            }

            // Once these predicates are cleared, both overlap properties fall back to false.
            if (this.StartDateOverlapedValidting != null)
            {
                foreach (Predicate<PayAllowanceVesselDetailViewModel> handler in this.StartDateOverlapedValidting.GetInvocationList())
                {
                    this.StartDateOverlapedValidting -= handler;
                }

                this.StartDateOverlapedValidting = null;
            }

            if (this.EndDateOverlapedValidting != null)
            {
                foreach(Predicate<PayAllowanceVesselDetailViewModel> handler in EndDateOverlapedValidting.GetInvocationList())
                {
                    this.EndDateOverlapedValidting -= handler;
                }

                this.EndDateOverlapedValidting = null;
            }

            // Base cleanup runs last, after this class has released its own subscribers.
            base.Cleanup();
        }

        #endregion Events

        /// <summary>
        /// These hooks are called after AlhId and UseDefaultRank really change. As partial methods
        /// declared without a body here, calls to them do nothing unless an implementing
        /// declaration exists.
        /// </summary>
        partial void OnAlhIdChanged();
        partial void OnUseDefaultRankChanged();
    }

}
