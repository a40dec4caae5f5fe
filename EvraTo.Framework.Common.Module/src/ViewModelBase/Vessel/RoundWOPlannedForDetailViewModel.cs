/*
 * Wraps one scheduled work order of a round as a selectable row for re-planning its due date. The
 * constructor stores the planned-for limit and the valid-day window. SetIsSelectionEnabled uses
 * them to lock rows, and SetRequestedDueDate uses them to check or clamp a new plan date against
 * the original due date. Each date property writes through to the entity and marks it dirty only
 * on a real change. Selection changes are reported through the SelectionChanged callback with the
 * row's PwoId, and deselecting clears the pending plan date and its error.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    public partial class RoundWOPlannedForDetailViewModel : BaseEntityWrapper<RoundWOPlannedForDetail>
    {
        #region Events
        /// <summary>
        /// Receives the PwoId of this row whenever its selection changes.
        /// </summary>
        public Action<string> SelectionChanged;
        #endregion Events

        #region PrivateProps

        /// <summary>
        /// Upper bound on PwoPlannedForCount; a row whose count has reached it can no longer be
        /// selected.
        /// </summary>
        private int _plannedForMaxLimit;
        /// <summary>
        /// Number of days used both for the selection window around today and for how far past the
        /// original due date a plan date may go.
        /// </summary>
        private int _validDays;
        private bool _isSelected;
        private string _errorMessage;
        /// <summary>
        /// Set only when a plan date is not after the original due date; a date that was clamped
        /// leaves it false.
        /// </summary>
        private bool _isInValid;

        #endregion PrivateProps

        #region PublicProps

        public DateTime? OriginalDueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.OriginalDueDate; }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook gets the value by ref and may alter it before the
                    // comparison; the entity is updated, marked dirty and the Changed hook called
                    // only on a real change, while the notification below is raised either way.
                    OnOriginalDueDateChanging(ref value);
                    if (!object.Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                        OnOriginalDueDateChanged();
                    }

                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

        public DateTime? LastCompletedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LastCompletedDate; }
            set
            {
                if (Entity != null)
                {
                    OnLastCompletedDateChanging(ref value);
                    if (!object.Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                        OnLastCompletedDateChanged();
                    }

                    RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }

        public DateTime? RequestedDueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.RequestedDueDate; }
            set
            {
                if (Entity != null)
                {
                    OnRequestedDueDateChanging(ref value);
                    if (!object.Equals(Entity.RequestedDueDate, value))
                    {
                        // SetRequestedDueDate and deselection both write through this setter, so
                        // the dates they set go through the same dirty tracking as any other edit.
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                        OnRequestedDueDateChanged();
                    }

                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }
        #endregion
        /// <summary>
        /// Selection is allowed unless SetIsSelectionEnabled finds the planned-for limit reached or
        /// the due date outside the valid window.
        /// </summary>
        private bool _isSelectionEnabled = true;

        #region Ctor
        public RoundWOPlannedForDetailViewModel(RoundWOPlannedForDetail entity, INavigationContext context, int plannedForMaxLimit, int validDays) 
            : base(entity, context, false, isStartMarkingDirty:true)
        {
            _plannedForMaxLimit = plannedForMaxLimit;
            _validDays = validDays;
            OnInitialised();
        }
        #endregion
        #region Methods
        private void OnSelectionChanged()
        {
            // Deselecting clears the requested date and any error so an unselected row never holds
            // a pending plan.
            if(!IsSelected)
            {
                // Going through the property rather than the field lets clearing a pending date go
                // through the usual dirty tracking.
                RequestedDueDate = null;
                _isInValid = false;
                RaisePropertyChanged(() => IsInValid);
                _errorMessage = null;
                RaisePropertyChanged(()=> ErrorMessage);
            }

            // Invoked on both select and deselect, so the listener sees every change; nothing is
            // raised if no handler is attached.
            SelectionChanged?.Invoke(PwoId);
        }

        /// <summary>
        /// Rows already planned for plannedForMaxLimit times or more are locked; otherwise the due
        /// date must lie within validDays of today in either direction.
        /// </summary>
        private void SetIsSelectionEnabled()
        {
            // Example: with a limit of 2, a row already planned for twice is locked whatever its
            // dates, and the message names the limit.
            if(PwoPlannedForCount < _plannedForMaxLimit)
            {
                //Check if the CurrentDate is within the valid days beyond original due 
                if (_validDays > 0 && OriginalDueDate.HasValue)
                {
                    int intValidDay = _validDays;
                    DateTime dateToday = DateTime.Now.Date;
                    DateTime dueDate = OriginalDueDate.Value;
                    var expectDateMax = dateToday.AddDays(intValidDay);
                    // Example: today 10 Jun and validDays 7 give a window of 3 Jun to 17 Jun; a
                    // due date on 18 Jun or 2 Jun locks the row.
                    var expectDateMin = dateToday.AddDays(-intValidDay);

                    if (dueDate > expectDateMax)
                    {
                        _isSelectionEnabled = false;
                        _errorMessage = string.Format("Work orders with due date {0} {1} days from today cannot be re-planned.", "after", intValidDay);
                    }
                    else if (dueDate < expectDateMin)
                    {
                        _isSelectionEnabled = false;
                        _errorMessage = string.Format("Please note you can only re-plan a work order upto {0} days beyond its due date.", _validDays);
                    }
                }
            }
            else
            {
                _isSelectionEnabled = false;
                _errorMessage = string.Format("Work order cannot be planned for more than {0} time(s)", _plannedForMaxLimit);
            }

            // Both notifications go out even if nothing changed; this method only ever turns
            // selection off and never back on.
            RaisePropertyChanged(() => IsSelectionEnabled);
            RaisePropertyChanged(() => ErrorMessage);
        }

        /// <summary>
        /// Validates a new plan date against the original due date; a date too far out is clamped
        /// rather than rejected.
        /// </summary>
        public void SetRequestedDueDate(DateTime? newDueDate)
        {
            // Flag and message are reset first so each call reflects only the latest date.
            _isInValid = false;
            _errorMessage = null;

            if (!newDueDate.HasValue)
            {
                RequestedDueDate = null;
            }
            else if (OriginalDueDate.HasValue && newDueDate.Value.Date <= OriginalDueDate.Value.Date)
            {
                // Example: with an original due date of 1 Jun, a plan date of 1 Jun or earlier is
                // stored as entered but flagged, so the round's Validate refuses the save.
                _isInValid = true;
                _errorMessage = "Plan date should be greater than original due date.";
                RequestedDueDate = newDueDate; 
            }
            else if (OriginalDueDate.HasValue && newDueDate.Value.Date > OriginalDueDate.Value.Date.AddDays(_validDays))
            {
                // Example: original due 1 Jun with validDays 7 turns a plan date of 12 Jun into 8
                // Jun; the message explains the change but the row is not flagged invalid.
                _errorMessage = string.Format("Re-planning a work order can only be done for {0} days beyond its due date.", _validDays);
                RequestedDueDate = OriginalDueDate.Value.Date.AddDays(_validDays);
            }
            else
            {
                // Also reached when there is no original due date, so then any date is accepted
                // unchanged.
                RequestedDueDate = newDueDate;
            }

            RaisePropertyChanged(() => IsInValid);
            RaisePropertyChanged(() => ErrorMessage);
        }

        #endregion
        partial void OnOriginalDueDateChanging(ref DateTime? value);
        partial void OnOriginalDueDateChanged();
        partial void OnLastCompletedDateChanging(ref DateTime? value);
        partial void OnLastCompletedDateChanged();
        partial void OnRequestedDueDateChanging(ref DateTime? value);
        partial void OnRequestedDueDateChanged();

        /// <summary>
        /// SetIsSelectionEnabled and SetRequestedDueDate write the field directly and raise this
        /// notification themselves.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(() => ErrorMessage);
            }
        }

        public bool IsInValid
        {
            get { return _isInValid; }
            set
            {
                _isInValid = value;
                RaisePropertyChanged(() => IsInValid);
            }
        }

        public bool IsSelectionEnabled
        {
            get { return _isSelectionEnabled; }
            set
            {
                _isSelectionEnabled = value;
                RaisePropertyChanged(() => IsSelectionEnabled);
            }
        }

        /// <summary>
        /// Gets how many times the work order has already been planned for.
        /// </summary>
        public int PwoPlannedForCount
        {
            // Reads 0 without an entity, which keeps such a row below any positive limit.
            get { return Entity != null ? Entity.PwoPlannedForCount : 0; }
        }

        public string PwoId
        {
            get { return Entity != null ? Entity.PwoId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // PwoId has no hooks; it still marks the row dirty only when the id really
                    // changes.
                    if (!object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwoId);
                }
            }
        }
    }
}
