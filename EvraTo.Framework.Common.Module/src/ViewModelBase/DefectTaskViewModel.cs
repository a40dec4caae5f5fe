/*
 * Wraps a DefectTask entity. Saving passes the entity to the service's AddEditDefectTask call, and
 * validation requires a task name and an estimated completion date. Cleanup cleans up the child
 * work-order collection before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectTaskViewModel : BaseEntityWrapper<DefectTask>
    {
        bool _isExpanded;
        public Action<DefectTaskViewModel> OnIsExpandedChanged;

        SpecialisedObservableCollection<DefectTaskMappedWorkOrderViewModel> _defectTask;



        /// <summary>
        /// The service task is returned directly, without awaiting. The false argument is passed
        /// unchanged on every save.
        /// </summary>
        protected override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<DefectTask>> ExecuteSave(DefectTask entity, System.Threading.CancellationToken token)
        {
            return this.VMService.DataService.VesselServiceCoreAPI.AddEditDefectTask(entity, false, token);
        }

        private void CreateValidation()
        {
            this.AddPropertyValidation(() => this.TaskName, () => string.IsNullOrWhiteSpace(TaskName) ? Messages.TaskNameMandatoryMessage : string.Empty);
            // Only the presence of a date is checked, so any date value passes.
            this.AddPropertyValidation(() => this.EstimatedCompletionDate, () => !EstimatedCompletionDate.HasValue ? "Estimate completion date cannot be blank." : string.Empty);

        }
        public override void Cleanup()
        {
            // The collection is cleaned up and released before the base cleanup runs.
            if (this.DefectTask != null)
            {
                this.DefectTask.Cleanup();
                this.DefectTask = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// With no entity, the setter does nothing. With an entity, it always raises the
        /// notification but marks the wrapper dirty only when the date actually changes.
        /// </summary>
        public DateTime? EstimatedCompletionDate { get => Entity != null ? Entity.EstimatedCompletionDate : default(DateTime?); set { if (Entity != null) { if (!Equals(Entity.EstimatedCompletionDate, value)) { Entity.EstimatedCompletionDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => this.EstimatedCompletionDate); } } }
    }
}
