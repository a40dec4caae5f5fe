/*
 * Wraps a component rotation response entity for editing. Each property setter writes through to
 * the wrapped entity, marks it dirty only when the value really differs, and raises change
 * notification whenever an entity is present. Validation rules for the rotation date and both
 * component identifiers are registered with the base wrapper, and saving hands the entity to the
 * vessel service. A changed rotated date also invokes a public callback, which Cleanup clears
 * before base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentRotationResponseViewModel : BaseEntityWrapper<ComponentRotationResponse>
    {
        /// <summary>
        /// Public callback invoked only when RotatedDate is set to a different value; any holder of
        /// the view model may assign it.
        /// </summary>
        public System.Action OnRotationDateChanged;

        /// <summary>
        /// Persistence goes through the vessel service API with the entity and cancellation token
        /// passed straight on, and its response is returned as the save result.
        /// </summary>
        protected override async Task<UpdateResponse<ComponentRotationResponse>> ExecuteSave(ComponentRotationResponse entity, CancellationToken token)
        {
            return await VMService.DataService.VesselServiceCoreAPI.SaveComponentRotation(entity, false, token);
        }

        /// <summary>
        /// Each rule returns an error message, or an empty string when the value is valid;
        /// component identifiers that are null, empty or whitespace are rejected.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation<DateTime?>(() => RotatedDate, ValidateRotationDate);
            AddPropertyValidation<string>(() => DismountedComponentId, () => string.IsNullOrWhiteSpace(DismountedComponentId) ? "Component cannot be blank." : string.Empty);
            AddPropertyValidation<string>(() => MountedComponentId, () => string.IsNullOrWhiteSpace(MountedComponentId) ? "Component cannot be blank." : string.Empty);
        }

        private string ValidateRotationDate()
        {
            // Tolerance is a number of months read from global settings on every validation, so a
            // settings change applies to the next check.
            var rotationDateTolerance = VMService.ModuleService.GlobalSettings.MaxRotationMonth;
            if (!RotatedDate.HasValue)
            {
                return "Rotation date cannot be blank.";
            }
            // Example with a tolerance of 1 and a rotated date of Jan 15: the limit is Feb 15, so
            // validating on Feb 15 passes and on Feb 16 fails. Only today's date part is compared,
            // and future dates pass.
            if (DateTime.Now.Date > RotatedDate.Value.AddMonths(rotationDateTolerance))
            {
                return string.Format("Rotation prior to One month is not allowed.");
            }
            return string.Empty;
        }
        public DateTime? RotatedDate
        {
            get { return Entity == null ? null : Entity.RotatedDate; }
            // With no entity the value is dropped and no notification is raised.
            set
            {
                if (Entity != null)
                {
                    // Equals on the nullable values treats two nulls as equal, so clearing an
                    // already empty date does not mark the entity dirty.
                    if (!Equals(Entity.RotatedDate, value))
                    {
                        Entity.RotatedDate = value;
                        AddConditionalIsDirty();
                        // The callback runs after the dirty flag is set. The notification below is
                        // raised even when the value did not change.
                        OnRotatedDateChanged();
                    }
                    RaisePropertyChanged(() => RotatedDate);
                }
            }
        }
        /// <summary>
        /// Running-hour properties follow the same write-through and dirty pattern as RotatedDate,
        /// but without a callback.
        /// </summary>
        public int? DismountingComponentTotalRunningHrs
        {
            get { return Entity == null ? null : Entity.DismountingComponentTotalRunningHrs; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DismountingComponentTotalRunningHrs, value))
                    {
                        Entity.DismountingComponentTotalRunningHrs = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DismountingComponentTotalRunningHrs);
                }
            }
        }
        public int? MountingComponentTotalRunningHrs
        {
            get { return Entity == null ? null : Entity.MountingComponentTotalRunningHrs; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MountingComponentTotalRunningHrs, value))
                    {
                        Entity.MountingComponentTotalRunningHrs = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MountingComponentTotalRunningHrs);
                }
            }
        }
        public int? ParentComponentTotalRunningHrs
        {
            get { return Entity == null ? null : Entity.ParentComponentTotalRunningHrs; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentTotalRunningHrs, value))
                    {
                        Entity.ParentComponentTotalRunningHrs = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentTotalRunningHrs);
                }
            }
        }
        public int? ParentComponentMeterRunningHrs
        {
            get { return Entity == null ? null : Entity.ParentComponentMeterRunningHrs; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentMeterRunningHrs, value))
                    {
                        Entity.ParentComponentMeterRunningHrs = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentMeterRunningHrs);
                }
            }
        }
        void OnRotatedDateChanged()
        {
            // Guard needed because the callback field may never have been assigned.
            if (OnRotationDateChanged != null) OnRotationDateChanged();
        }
        public override void Cleanup()
        {
            // Dropping the callback releases the reference to whatever delegate was assigned
            // before the base cleanup runs.
            if (OnRotationDateChanged != null) OnRotationDateChanged = null;
            base.Cleanup();
        }
    }
}
