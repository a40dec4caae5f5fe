/*
 * Wraps a MocImplementationDetail entity for binding, exposing its ModId and saving it through the
 * vessel MOC service. The setter marks the wrapper dirty only on a real change.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Contracts;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MocImplementationDetailViewModel : BaseEntityWrapper<MocImplementationDetail>
    {
        #region Properties
        public string ModId
        {
            get { return this.Entity != null ? this.Entity.ModId : default(String); }
            set
            {
                // With no wrapped entity the value is dropped and no change notification is
                // raised.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ModId, value))
                    {
                        this.Entity.ModId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, as long as an entity exists.
                    this.RaisePropertyChanged<String>(() => this.ModId);
                }
            }
        }
        #endregion

        protected override Task<UpdateResponse<MocImplementationDetail>> ExecuteSave(MocImplementationDetail entity, CancellationToken token)
        {
            // Returns the service task unawaited, passing the token through.
            return base.VMService.DataService.VesselMOCServiceCoreAPI.ImplementChangeRequest(entity, true, token);
           
        }


    }
}
