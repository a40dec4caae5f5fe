/*
 * Presents a ClientChartAccountDetailResponse as bindable properties and is created through two
 * constructors that hand the entity and navigation context to BaseEntityWrapper. The editable
 * string properties use the change-checked write-through pattern: the entity is updated and the
 * wrapper marked dirty only when the value differs, and a notification follows either way.
 * ChartAccountDisplay can only be read.
 */
using System; 
using System.Linq.Expressions; 
using EvraTo.Contracts.Custom.Accounts; 
using EvraTo.Framework.Common.Model; 
using EvraTo.Framework.Common.ViewModel; 

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientChartAccountDetailResponseViewModel : BaseEntityWrapper<ClientChartAccountDetailResponse>
    {
        /// <summary>
        /// Passes the caller's isStartMarkingDirty between a fixed false and a fixed true.
        /// BaseEntityWrapper decides what each of these positional flags means, so reordering the
        /// arguments changes which flag the base receives.
        /// </summary>
        public ClientChartAccountDetailResponseViewModel(ClientChartAccountDetailResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Convenience overload that chains to the constructor above with isStartMarkingDirty set
        /// to true.
        /// </summary>
        public ClientChartAccountDetailResponseViewModel(ClientChartAccountDetailResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        public string AccountId { get { return Entity != null ? Entity.AccountId : null; } set { if (Entity != null) { if (!object.Equals(Entity.AccountId, value)) { Entity.AccountId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountId); } } }
        public string ClientChartDescription { get { return Entity != null ? Entity.ClientChartDescription : null; } set { if (Entity != null) { if (!object.Equals(Entity.ClientChartDescription, value)) { Entity.ClientChartDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ClientChartDescription); } } }
        /// <summary>
        /// ClientChartPosting is held as a string, so it is compared ordinally and case-sensitively
        /// like the other text columns.
        /// </summary>
        public string ClientChartPosting { get { return Entity != null ? Entity.ClientChartPosting : null; } set { if (Entity != null) { if (!object.Equals(Entity.ClientChartPosting, value)) { Entity.ClientChartPosting = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ClientChartPosting); } } }
        public string ClientChartHeaderId { get { return Entity != null ? Entity.ClientChartHeaderId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ClientChartHeaderId, value)) { Entity.ClientChartHeaderId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ClientChartHeaderId); } } }
        public string ClientChartParentId { get { return Entity != null ? Entity.ClientChartParentId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ClientChartParentId, value)) { Entity.ClientChartParentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ClientChartParentId); } } }
        public string ClientChartDetailId { get { return Entity != null ? Entity.ClientChartDetailId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ClientChartDetailId, value)) { Entity.ClientChartDetailId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ClientChartDetailId); } } }
        /// <summary>
        /// Has no setter, so this class never raises a change notification for ChartAccountDisplay.
        /// Without an entity it returns null.
        /// </summary>
        public string ChartAccountDisplay { get { return Entity != null ? Entity.ChartAccountDisplay : null; } }
    }
}
