/*
 * Wraps a WorkFlowDetails record for editing and saves it through the maintainer data service.
 * Each property passes reads and writes straight to the Entity. A setter calls
 * AddConditionalIsDirty only when the stored value actually changes, and raises a change
 * notification on every write while an Entity exists. The constructor hands a newly created
 * WorkFlowDetails to the base wrapper, then calls OnInitialised. ExecuteSave is the override
 * through which the base class persists the entity.
 */
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.WorkFlowMaintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WorkFlowDetailsViewModel : BaseEntityWrapper<WorkFlowDetails>
    {   
        #region public properties
        public string WorkFlowId
        {
            // Returns null when there is no Entity. The same read pattern is used by all nine
            // string properties here.
            get => Entity != null ? Entity.WorkFlowId : default;
            set
            {
                if (Entity != null)
                {
                    // Ordinal string comparison: only a different value is written and marks the
                    // record dirty. Repeating the same value leaves the dirty state as it was.
                    if (!Equals(Entity.WorkFlowId, value))
                    {
                        Entity.WorkFlowId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when nothing changed, but skipped entirely when Entity is null,
                    // because it sits inside the null check.
                    RaisePropertyChanged(() => WorkFlowId);
                }
            }
        }
        public string WorkFlowName
        {
            get => Entity != null ? Entity.WorkFlowName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkFlowName, value))
                    {
                        Entity.WorkFlowName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkFlowName);
                }
            }
        }
        public string WorkFlowDescription
        {
            get => Entity != null ? Entity.WorkFlowDescription : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkFlowDescription, value))
                    {
                        Entity.WorkFlowDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkFlowDescription);
                }
            }
        }
        public string ModuleId
        {
            get => Entity != null ? Entity.ModuleId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModuleId, value))
                    {
                        Entity.ModuleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModuleId);
                }
            }
        }
        public string ParameterOneId
        {
            get => Entity != null ? Entity.ParameterOneId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParameterOneId, value))
                    {
                        Entity.ParameterOneId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterOneId);
                }
            }
        }
        public string ParameterTwoId
        {
            get => Entity != null ? Entity.ParameterTwoId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParameterTwoId, value))
                    {
                        Entity.ParameterTwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterTwoId);
                }
            }
        }
        public string TemplateId
        {
            get => Entity != null ? Entity.TemplateId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }
        public string WalIdWorkflowModule
        {
            get => Entity != null ? Entity.WalIdWorkflowModule : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WalIdWorkflowModule, value))
                    {
                        Entity.WalIdWorkflowModule = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WalIdWorkflowModule);
                }
            }
        }

        public string Parameter3
        {
            get => Entity != null ? Entity.Parameter3 : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Parameter3, value))
                    {
                        Entity.Parameter3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Parameter3);
                }
            }
        }

        #endregion
        /// <summary>
        /// The base receives a new, empty WorkFlowDetails, so a freshly built instance has a
        /// non-null Entity and its setters take effect at once. isStartMarkingDirty is passed
        /// through to the base alongside three fixed flags.
        /// </summary>
        public WorkFlowDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WorkFlowDetails(), context, true, isStartMarkingDirty, true)
        {
            // Called after the base constructor has received the entity and context, so
            // initialisation code runs with both in place.
            OnInitialised();
        }
        protected override async Task<UpdateResponse<WorkFlowDetails>> ExecuteSave(WorkFlowDetails entity, CancellationToken token)
        {
            // Forwards the entity, a fixed true flag and the caller's cancellation token to
            // SaveWorkFlowDetails, then returns that service's UpdateResponse unchanged, so
            // cancellation and failures surface to the caller of ExecuteSave.
            return await VMService.DataService.MaintainerService.SaveWorkFlowDetails(entity, true, token);
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => WorkFlowName, () =>
                string.IsNullOrWhiteSpace(WorkFlowName) ? "Name cannot be blank." : string.Empty);
        }
    }
}
