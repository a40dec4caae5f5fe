/*
 * Wraps a vessel inspection template detail for binding, exposing its ids and its start and end
 * dates as properties that read from and write into the entity. Each setter writes the entity and
 * marks the wrapper dirty only when the value changes, but raises PropertyChanged whenever an
 * entity is present. ExecuteSave overrides the base wrapper's save step and sends the entity to
 * the vessel service API.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.InspectionComponent;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselInspectionTemplateDetailViewModel: BaseEntityWrapper<VesselInspectionTemplateDetail>
    {
        /// <summary>
        /// Wraps the given entity in the given context.
        /// </summary>
        public VesselInspectionTemplateDetailViewModel(VesselInspectionTemplateDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Wraps a new, empty entity in the given context.
        /// </summary>
        public VesselInspectionTemplateDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new VesselInspectionTemplateDetail(), context, true, true, true)
        {
        }

        /// <summary>
        /// Execute Save
        /// </summary>
        protected override async Task<UpdateResponse<VesselInspectionTemplateDetail>> ExecuteSave(VesselInspectionTemplateDetail entity, CancellationToken token)
        {
            // Passes the entity, a fixed false second argument and the caller's token to
            // SaveVesselInspectionTemplate, then returns the service's response unchanged.
            return await VMService.DataService.VesselServiceCoreAPI.SaveVesselInspectionTemplate(entity, false, token);
        }

        public string IssId
        {
            get { return Entity?.IssId; }
            set
            {
                // With no entity the assignment is ignored and no notification is raised.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IssId, value))
                    {
                        Entity.IssId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was equal and nothing was written, so bound
                    // controls refresh on every set.
                    this.RaisePropertyChanged(() => IssId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string TplId
        {
            get { return Entity?.TplId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TplId, value))
                    {
                        Entity.TplId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => TplId);
                }
            }
        }

        public System.DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable dates by value. Setting the same
                    // date again, or null over null, leaves the wrapper clean, while a change in
                    // the time of day alone counts as a change.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public System.DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    // EndDate is stored on its own; this setter does not compare it with
                    // StartDate.
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => EndDate);
                }
            }
        }
    }
}
