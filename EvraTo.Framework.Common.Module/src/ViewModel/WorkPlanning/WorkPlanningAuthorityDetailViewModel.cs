/*
 * Wraps a WorkPlanningAuthorityDetail entity and exposes its attribute id, name and description as
 * bindable properties. Each one writes through to the entity, marks the wrapper dirty on a real
 * change and raises change notifications.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningAuthorityDetailViewModel : BaseEntityWrapper<WorkPlanningAuthorityDetail>
    {
	    # pragma warning disable 1591

        public string AttributeId
        {
            get { return Entity == null ? null : Entity.AttributeId;  }
            // With no entity the setter does nothing. Otherwise the Changing hook may replace the
            // value, the entity is updated and the Changed hook runs only when the value differs,
            // and PropertyChanged is raised either way.
            set { if (Entity != null) { OnAttributeIdChanging(ref value);  if (Entity.AttributeId != value){ Entity.AttributeId = value; AddConditionalIsDirty();  OnAttributeIdChanged(); } RaisePropertyChanged(() => AttributeId); } }
        }
        public string AttributeName
        {
            get { return Entity == null ? null : Entity.AttributeName;  }
            set { if (Entity != null) { OnAttributeNameChanging(ref value);  if (Entity.AttributeName != value){ Entity.AttributeName = value; AddConditionalIsDirty();  OnAttributeNameChanged(); } RaisePropertyChanged(() => AttributeName); } }
        }
        public string AttributeDescription
        {
            get { return Entity == null ? null : Entity.AttributeDescription;  }
            set { if (Entity != null) { OnAttributeDescriptionChanging(ref value);  if (Entity.AttributeDescription != value){ Entity.AttributeDescription = value; AddConditionalIsDirty();  OnAttributeDescriptionChanged(); } RaisePropertyChanged(() => AttributeDescription); } }
        }
		# pragma warning restore 1591

        /// <summary>
        /// Always starts from a new empty entity, then calls OnCreated and OnInitialised in that
        /// order.
        /// </summary>
        public WorkPlanningAuthorityDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new WorkPlanningAuthorityDetail(), context, true, isStartMarkingDirty, true)
        {
            //Partial method
            OnCreated();
            //Partial method
            OnInitialised();  
        }
        /// <summary>
        /// A partial hook with no implementation, along with its calls, has no effect unless
        /// another part of the class supplies a body.
        /// </summary>
        partial void OnAttributeIdChanging(ref string value);
        partial void OnAttributeIdChanged();
        partial void OnAttributeNameChanging(ref string value);
        partial void OnAttributeNameChanged();
        partial void OnAttributeDescriptionChanging(ref string value);
        partial void OnAttributeDescriptionChanged();
    }
}
