/*
 * Wraps a maintenance attribute lookup entry as a selectable safety precaution row with ids and a
 * comment. User edits through IsSelected run Set, dirty marking and then the owner's callback,
 * while SetSafetyPrecautionSelection changes the same field quietly, so an owner can load state
 * without triggering its own handler.
 */
using System;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    /// <summary>
    /// Selectable safety precaution row with a comment; selection and comment edits mark it
    /// conditionally dirty.
    /// </summary>
    public class SafetyPrecautionWrapper : MaintenanceAttributeLookupViewModel
    {
        public Action<SafetyPrecautionWrapper> OnSafetyPrecautionSelectionChanged;

        private bool _isSelected;

        private string _pspId;
        private string _pspComment;
        private string _vesId;

        /// <summary>
        /// The base constructor takes the entity first and the context second, the reverse of this
        /// constructor's parameter order.
        /// </summary>
        public SafetyPrecautionWrapper(EvraTo.Framework.Common.Services.INavigationContext context, EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup entity)
            : base(entity, context, false)
        {
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Set returns false when the value is unchanged, so assigning the current value
                // neither marks dirty nor calls back.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    AddConditionalIsDirty();
                    // Notifies the owner of user-driven selection changes only.
                    RaiseOnSelectionChanged();
                }
            }
        }

        public string PspId
        {
            get => _pspId;
            set => Set(() => PspId, ref _pspId, value);
        }

        public string PspComment
        {
            get => _pspComment;
            set
            {
                // Only an actual change to the comment text marks the row dirty.
                if (Set(() => PspComment, ref _pspComment, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }

        public string VesId
        {
            get => _vesId;
            set => Set(() => VesId, ref _vesId, value);
        }

        /// <summary>
        /// The row passes itself so that one handler shared by many rows can tell which row
        /// changed.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            if (OnSafetyPrecautionSelectionChanged != null)
            {
                OnSafetyPrecautionSelectionChanged(this);
            }
        }

        /// <summary>
        /// Programmatic setter: updates bindings without dirty marking or the selection callback.
        /// </summary>
        public void SetSafetyPrecautionSelection(bool isSelected)
        {
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);

        }
    }
}
