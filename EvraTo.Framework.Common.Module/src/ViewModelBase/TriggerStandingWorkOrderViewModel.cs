/*
 * Backs one selectable standing-work-order row. It holds a nullable DueDate, a selection flag and
 * the status text shown after an update. OnInitialised registers validation, then either disables
 * the row and copies its current status, or resets DueDate and clears the updated status.
 * ChangeSelection stores the new selection, notifies bindings, and clears DueDate on an enabled
 * row that has just been deselected. The validation rule makes DueDate required only while the row
 * is selected.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TriggerStandingWorkOrderViewModel : BaseEntityWrapper<TriggerStandingWorkOrder>
    {
        #region Event declaration

        /// <summary>
        /// Public delegate field that RaiseOnSelected invokes. It may be null, in which case
        /// raising does nothing.
        /// </summary>
        public Action OnSelected;

        #endregion

        #region Field

        private string _updatedStatusShortCode;
        private string _updatedStatus;
        private bool _isSelected;

        #endregion

        #region Property 

        public Nullable<System.DateTime> DueDate
        {
            get
            {
                return Entity != null ? Entity.DueDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DueDate);				
                }
            }
        }        
                        
        #endregion
        private void OnInitialised()
        {
            CreateValidations();
            // Disables the row in two cases. Case one: the row has a PstId and a StatusId that is
            // not the Cancel key. Case two: the row has no PstId and its status is the Draft or
            // NotChecked key. For example, a PstId with a Cancel status falls through to the else
            // branch.
            if ((!string.IsNullOrWhiteSpace(PstId) 
                && !string.IsNullOrWhiteSpace(StatusId) 
                && StatusId != EnumsHelper.GetKeyValue(JobStatus.Cancel))
                || (string.IsNullOrWhiteSpace(PstId)
                && (StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Draft) || StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.NotChecked))))
            {
                IsEnabled = false;
                UpdatedStatus = StatusDescription;
                UpdatedStatusShortCode = StatusShortCode;
            }
            else
            {
                // Writes the entity field directly and skips the setter. The reset therefore does
                // not call AddConditionalIsDirty, so the notification is raised manually.
                Entity.DueDate = default(System.Nullable<System.DateTime>);
                RaisePropertyChanged(() => this.DueDate);

                UpdatedStatus = null;
                UpdatedStatusShortCode = null;
            }
        }

        private void CreateValidations()
        {
            // The rule yields "Due date cannot be blank." only when IsSelected is true and DueDate
            // has no value. Otherwise it yields an empty string.
            AddPropertyValidation(() => DueDate,
           () => IsSelected && !(DueDate.HasValue) ? "Due date cannot be blank." : string.Empty);
        }

        private void UpdateDueDate()
        {
            // Clears DueDate only on an enabled, unselected row. This goes through the setter, so
            // a row that had a date becomes dirty.
            if (_isEnabled && !_isSelected )
            {                             
                DueDate = null;
            }
        }

        private void RaiseOnSelected()
        {
            // The null-conditional call skips the invocation when no handler is attached.
            OnSelected?.Invoke();
        }

        public void ChangeSelection(bool isSelected)
        {
            // The field is set first so that UpdateDueDate, and the validation rule reading
            // IsSelected, both see the new selection.
            _isSelected = isSelected;
            this.RaisePropertyChanged(() => this.IsSelected);
            // Deselecting an enabled row with a due date clears the date. Selecting a row never
            // changes it.
            UpdateDueDate();
        }
    }
}
