/*
 * Wraps a CrewVesselStateMappingDetails entity for one vessel-state mapping row and gets two
 * answers from its owner through events. VesselStateDescByIdRequested turns StateId into a
 * description, and VesselStateValidating decides whether the row triggers the existing-mapping
 * message; both feed the validation rules and the description refresh. Selection lives in a
 * private flag that can be set without firing IsSelectedChanged. Cleanup detaches every handler
 * from all three events before the base cleanup.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew.Generated
{
    /// <summary>
    /// CrewVesselStateMappingDetailsViewModel wraps Model CrewVesselStateMappingDetails with indicate-changes, validation.
    /// </summary>
    public partial class CrewVesselStateMappingDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Crew.CrewVesselStateMappingDetails>
    {
        // Your own code
        #region KeepExempt:Eq9HYQHtgoQQ5m1ioaWFweqyweIx
        private bool _isSelected;
        public event EventHandler IsSelectedChanged;
        public event Func<String, String> VesselStateDescByIdRequested;
        public event Predicate<CrewVesselStateMappingDetailsViewModel> VesselStateValidating;

        public String VesselStateDescById
        {
            get
            {
                // With no handler the description is empty; with several handlers, a Func delegate
                // returns only the last handler's result.
                return VesselStateDescByIdRequested != null ? VesselStateDescByIdRequested.Invoke(StateId) : string.Empty;
            }
        }

        /// <summary>
        /// Without an entity this returns a DateTime? holding default(DateTime), so HasValue is
        /// true, while EffectiveTo returns null in that case.
        /// </summary>
        public DateTime? EffectiveFrom { get { return (this.Entity == null) ? new DateTime?(default(DateTime)) : this.Entity.EffectiveFrom; } set { if(this.Entity != null) { if(!Object.Equals(this.Entity.EffectiveFrom, value)) {this.Entity.EffectiveFrom = value;this.AddConditionalIsDirty(); }this.RaisePropertyChanged(() => EffectiveFrom); } } }
        public DateTime? EffectiveTo { get { return (this.Entity == null) ? default(DateTime?) : this.Entity.EffectiveTo; } set { if(this.Entity != null) { if(!Object.Equals(this.Entity.EffectiveTo, value)) {this.Entity.EffectiveTo = value;this.AddConditionalIsDirty(); }this.RaisePropertyChanged(() => EffectiveTo); } } }

        /// <summary>
        /// An unanswered predicate counts as valid, so a row with no subscriber never shows the
        /// existing-mapping message.
        /// </summary>
        public Boolean IsVesselSateIdValid => VesselStateValidating?.Invoke(this) ?? true ;

        /// <summary>
        /// IsSelectedChanged subscribers are not notified by this path, only property bindings.
        /// </summary>
        public void UpdateIsSelectedInternally(Boolean value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        private void RaiseIsSelectedChanged()
        {
            if(IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        private void AddPropertyValidations()
        {
            // Rules here return null when valid; StateId must contain at least one non-whitespace
            // character.
            AddPropertyValidation(() => StateId, () => 
            {
                if(String.IsNullOrWhiteSpace(StateId))
                {
                    return $"Vessel State cannot be blank.";
                }
                else
                {
                    return null;
                }
            });

            // The blank check comes first, so a missing date reports blank rather than overlap; a
            // present date fails only if VesselStateValidating returns false.
            AddPropertyValidation(() => EffectiveFrom, () =>
            {
                if (!EffectiveFrom.HasValue)
                {
                    return $"Effective date cannot be blank.";
                }

                else if (EffectiveFrom.HasValue && !IsVesselSateIdValid)
                {
                    return $"A state mapping already exists for the selected date range. Please select a different effective date range.";
                }

                else
                {
                    return null;
                }
            });

            AddPropertyValidation(() => EffectiveTo, () =>
            {
                if (!EffectiveTo.HasValue)
                {
                    return $"Effective date cannot be blank.";
                }

                else if (EffectiveFrom.HasValue && EffectiveTo.HasValue && EffectiveFrom.Value >= EffectiveTo.Value)
                {
                    // Reached when both dates exist and From is not before To. For example, From 1
                    // March with To 1 March fails, while To 2 March passes; a missing
                    // EffectiveFrom skips this check.
                    return $"Vessel State Effect From date cannot be greater than or equal to Effective To date";
                }

                else
                {
                    return null;
                }
            });
        }

        public void UpdateVesselStateDescInternally()
        {
            // Copies the computed description into the stored one; with no handler attached it
            // becomes an empty string.
            VesselStateDesc = VesselStateDescById;
            RaisePropertyChanged(() => VesselStateDesc);
        }

        public override void Cleanup()
        {
            // Handlers are removed one by one and the event is then set to null, so this object no
            // longer holds references to subscribers; base.Cleanup runs last.
            if (VesselStateValidating != null)
            {
                foreach (Predicate<CrewVesselStateMappingDetailsViewModel> item in VesselStateValidating.GetInvocationList())
                {
                    VesselStateValidating -= item;
                }

                VesselStateValidating = null;
            }

            if (VesselStateDescByIdRequested != null)
            {
                foreach (Func<String, String> item in VesselStateDescByIdRequested.GetInvocationList())
                {
                    VesselStateDescByIdRequested -= item;
                }

                VesselStateDescByIdRequested = null;
            }

            if (IsSelectedChanged != null)
            {
                foreach (EventHandler item in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= item;
                }

                IsSelectedChanged = null;
            }

            base.Cleanup();
        }


        #endregion

    }
}
