/*
 * Edits a DocManSubscription through a bindable wrapper. DmId reads from and writes to the wrapped
 * entity, and a write marks it dirty only when the value really changes. The save step sends the
 * entity to the vessel service API with a refetch after save requested, and returns that response.
 * The two message overrides give fixed text for a first save and for an update.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DocumentManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DocManSubscriptionViewModel : BaseEntityWrapper<DocManSubscription>
    {

        #region Public Properties
        public string DmId
        {
            get { return Entity != null ? Entity.DmId : null; }
            set
            {
                if (Entity != null)
                {
                    // Dirty marking happens only when the value changes, but the change
                    // notification is raised either way; with no entity the setter does nothing
                    // and raises nothing.
                    if (!Object.Equals(Entity.DmId, value))
                    {
                        Entity.DmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DmId);
                }
            }
        }
        #endregion

        #region Protected Methods
        protected async override Task<UpdateResponse<DocManSubscription>> ExecuteSave(DocManSubscription entity, CancellationToken token)
        {
            // ConfigureAwait(true) resumes on the captured synchronisation context, so code after
            // the await runs where the caller started.
            var response = await VMService.DataService.VesselServiceCoreAPI.AddEditDocManSubscription(new AddEditDocManSubscriptionRequest() { DocManSubscription = entity, RefetchAfterSave = true }, token).ConfigureAwait(true);

            return response;
        }

        protected override string GetSuccessCreateMessage(DocManSubscription entity)
        {
            return string.Format("{0} details saved successfully.", "Subscription");
        }

        protected override string GetSuccessSaveMessage(DocManSubscription entity)
        {
            return string.Format("{0} details updated successfully.", "Subscription");
        }
        #endregion
    }
}
