/*
 * Wraps a ChangeDefectDueDate entity for editing, with both due-date properties reading and
 * writing straight through to it. Validation requires a new due date, a PwrId and an approver
 * comment. Saving passes the entity to UpdateDefectDueDate with false.
 */
using System;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ChangeDefectDueDateViewModel : BaseEntityWrapper<ChangeDefectDueDate>
    {
        private void CreateValidation()
        {
            // Each rule yields an empty string when valid, otherwise its message; the PwrId
            // message calls it the reason.
            AddPropertyValidation(() => NewDueDate, () => !NewDueDate.HasValue ? "New due date cannot be blank." : string.Empty);
            AddPropertyValidation(() => PwrId, () => string.IsNullOrWhiteSpace(PwrId) ? "Reason cannot be blank." : string.Empty);
            AddPropertyValidation(() => ApproverComment, () => string.IsNullOrWhiteSpace(ApproverComment) ? "Comment cannot be blank." : string.Empty);
        }
        protected override System.Threading.Tasks.Task<UpdateResponse<ChangeDefectDueDate>> ExecuteSave(ChangeDefectDueDate entity, System.Threading.CancellationToken token)
        {
            return VMService.DataService.VesselServiceCoreAPI.UpdateDefectDueDate(entity, false, token);
        }
        /// <summary>
        /// Gets or sets NewDueDate
        /// </summary>
        public DateTime? NewDueDate
        {
            // Without an entity the getter returns null and the setter discards the value.
            get { return Entity != null ? Entity.NewDueDate : default(DateTime?); }
            set
            {
                if (Entity == null)
                    return;

                // An equal value skips AddConditionalIsDirty, but the change notification below
                // still fires whenever an entity exists.
                if (!Object.Equals(Entity.NewDueDate, value))
                {
                    Entity.NewDueDate = value;
                    AddConditionalIsDirty();
                }

                this.RaisePropertyChanged(() => NewDueDate);
            }
        }

        /// <summary>
        /// Gets or sets PreviousDueDate
        /// </summary>
        public DateTime PreviousDueDate
        {
            // Without an entity this reads DateTime.MinValue, since the property is not nullable.
            get { return Entity != null ? Entity.PreviousDueDate : default(DateTime); }
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.PreviousDueDate, value))
                {
                    Entity.PreviousDueDate = value;
                    AddConditionalIsDirty();
                }

                this.RaisePropertyChanged(() => PreviousDueDate);
            }
        }
    }
}
