/*
 * Wraps an OfficeMocImplementationDetail entity for binding, exposing ModId with change tracking
 * and sending saves through the office MOC service's implement-change call.
 */
using System;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMocImplementationDetailViewModel : BaseEntityWrapper<OfficeMocImplementationDetail>
    {
        #region Entity Properties
        public string ModId
        {
            get
            {
                return Entity == null ? null : Entity.ModId;
            }
            set
            {
                if (Entity != null)
                {
                    // Only a real change assigns the value and calls AddConditionalIsDirty, so
                    // setting the same ModId again skips that call.
                    if (!object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires whenever an entity exists, even if the value was
                    // unchanged; with no entity the whole set is ignored.
                    RaisePropertyChanged(() => this.ModId);
                }
            }
        }


        #endregion

        protected override Task<UpdateResponse<OfficeMocImplementationDetail>> ExecuteSave(OfficeMocImplementationDetail entity, CancellationToken token)
        {
            // Returns the service task without awaiting it, passing the entity, a literal true and
            // the caller's token straight through.
            return VMService.DataService.OfficeMOCServiceCoreAPI.OfficeImplementChangeRequest(entity ,true , token);
        }
    }

}
