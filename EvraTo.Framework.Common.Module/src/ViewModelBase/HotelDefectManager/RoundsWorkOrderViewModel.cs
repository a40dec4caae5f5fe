/*
 * Wraps a rounds work order row with selection handling and remark validation on top of its
 * work-done and due dates. RaiseSelectionChanged re-evaluates the error triangle and then notifies
 * OnSelected. Remarks are required, with at least 4 characters after trimming, only while the row
 * is selected. ExternalChanges lets the row signal its owner, and Cleanup drops both callbacks
 * before base cleanup.
 */
using System;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
    public partial class RoundsWorkOrderViewModel : BaseEntityWrapper<RoundsWorkOrder>
    {
        #region Public Action

        public Action OnSelected;
        public Action ExternalChanges;
        #endregion


        #region Private Members
        private bool _isSelected;
        private bool? _isErrorTraingleVisible;
        #endregion
        /// <summary>
        /// Gets or sets the work done date.
        /// </summary>
        public DateTime? WorkDoneDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.WorkDoneDate; }
            set
            {
                if (Entity != null)
                {
                    OnWorkDoneDateChanging(ref value);
                    if (!object.Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                        OnWorkDoneDateChanged();
                    }
                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the due date.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        #region private members

        /// <summary>
        /// The triangle flag is updated before OnSelected runs, so a listener reading
        /// IsErrorTraingleVisible sees the state for the new selection.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            SwitchErrorTraingleVisibility();
            OnSelected?.Invoke();
        }
        #endregion

        /// <summary>
        /// Create Validation
        /// </summary>
        private void CreateValidation()
        {
           AddPropertyValidation(()=> Remarks,ValidateRemarks);
        }


        /// <summary>
        /// Examples with the row selected: null or whitespace gives the blank message; " ab " trims
        /// to 2 characters and is too short; "abcd" passes. An unselected row passes with any
        /// remark.
        /// </summary>
        private string ValidateRemarks()
        {
            if (IsSelected)
            {
                if (string.IsNullOrWhiteSpace(Remarks))
                {
                    return "Remarks cannot be blank";
                }
                else if (Remarks != null && Remarks.Trim().Length < 4)
                    return $"{"Remark"} should be of atleast 4 characters.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Switches the error traingle visibility.
        /// </summary>
        private void SwitchErrorTraingleVisibility()
        {
            // Uses the same blank and 4-character test as ValidateRemarks; Trim is reached only
            // for non-blank remarks because the || short-circuits, so a null Remarks cannot throw
            // here.
            IsErrorTraingleVisible = _isSWOValidated && _isSelected && (string.IsNullOrWhiteSpace(Remarks) || (Remarks.Trim().Length < 4));
        }

        /// <summary>
        /// Raises the external changes.
        /// </summary>
        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }


        /// <summary>
        /// Both callbacks are cleared so the owner's handlers are no longer reachable from this row
        /// after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelected != null)
            {
                OnSelected = null;
            }
            ExternalChanges = null;
            base.Cleanup();
        }
    }
}
