/*
 * Wraps one row of a postponement list that holds a current due date, a new due date and an
 * interval value, writing edits through to the entity. OnInitialised decides whether the row can
 * be edited, registers the new due date validation and sets the rounds job icon flag. Deselecting
 * a row clears its new due date, and every selection change raises SelectionChanged with PwoId so
 * a listener can track the selected rows.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PostponementDetailViewModel : BaseEntityWrapper<PostponementDetail>
    {
        #region Public Properties

        public DateTime? DueDate
        {
            get => Entity?.DueDate;
            set
            {
                // With no entity the value is dropped, and only a real change marks the record
                // dirty.
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public DateTime? NewDueDate
        {
            get => Entity?.NewDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewDueDate, value))
                    {
                        Entity.NewDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewDueDate);
                }
            }
        }

        public int? IntervalValue
        {
            get => Entity?.IntervalValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        #endregion Public Properties

        #region Public Fields

        public Action<string> SelectionChanged;

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// Read by OnIsSelectedChanged, while the validator reads IsSelected.
        /// </summary>
        private bool _isSelected;
        private bool _hasRoundsJobIcon;

        #endregion Private Fields

        #region Lifecycle Methods

        private void OnInitialised()
        {
            if (DueDate.HasValue)
            {
                // A row is enabled when it is due today or later by the local clock, or when it is
                // a rounds job whatever its date. For example, a non-rounds row due yesterday is
                // disabled. A row with no due date keeps its current IsEnabled.
                IsEnabled = DueDate.Value.Date >= DateTime.Now.Date || MlaId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);
            }

            CreateValidations();
            CheckHasRoundsJobIcon();
        }

        private void CheckHasRoundsJobIcon()
        {
            // The blank check comes first, so a missing code gives false.
            HasRoundsJobIcon = !string.IsNullOrWhiteSpace(MlaId) && MlaId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);
        }

        #endregion Lifecycle Methods

        #region Validations

        private void CreateValidations()
        {
            // Next Due Date
            AddPropertyValidation(() => NewDueDate, ValidateNewDueDate);
        }

        /// <summary>
        /// The check runs only for selected rows. A selected row needs a new due date that is no
        /// later than the current due date, so postponement here moves the date earlier or keeps
        /// it. A row without a due date skips the comparison.
        /// </summary>
        private string ValidateNewDueDate()
        {
            if(IsSelected)
            {
                if (!NewDueDate.HasValue)
                {
                    return "Next due date cannot be blank.";
                }
                if(DueDate.HasValue && NewDueDate.Value.Date > DueDate.Value.Date)
                {
                    return "New due date cannot be greater than due date.";
                }
            }

            return string.Empty;
        }

        #endregion Validations

        #region Helpers

        private void OnIsSelectedChanged()
        {
            // Deselecting clears the entered date, so it is not kept on a row that is no longer
            // checked.
            if (!_isSelected)
            {
                NewDueDate = null;
            }
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            // Passes PwoId so a listener can tell which row changed; nothing happens without a
            // subscriber.
            SelectionChanged?.Invoke(PwoId);
        }

        #endregion Helpers
    }
}
