/*
 * Wraps a HseRiskDetailRequest entity for binding and exposes four string properties that read
 * from it and write through to it. Each setter first calls a partial changing hook that can
 * rewrite the incoming value. Only if the value then differs does it store the value, mark the
 * wrapper dirty and call the changed hook. With no entity, the getters return null and the setters
 * do nothing.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    public partial class HseRiskDetailRequestViewModel : BaseEntityWrapper<HseRiskDetailRequest>
    {
        public String PstId
        {
            get { return (Entity != null) ? Entity.PstId : null; }
            set
            {
                if (Entity != null)
                {
					// The hook runs before the comparison, so any value it rewrites through the
					// ref parameter is the one compared and stored.
					OnPstIdChanging(ref value);
                    // object.Equals treats two nulls as equal, so setting null over null stores
                    // nothing and calls no changed hook.
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();

						OnPstIdChanged();
                    }
					
                    // This sits outside the equality check, so listeners are notified on every set
                    // through an entity, even when the value did not change.
                    RaisePropertyChanged(() => PstId);
                }
            }
        }
        
        public String VesId
        {
            get { return (Entity != null) ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
					OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();

						OnVesIdChanged();
                    }
					
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        
        public String VlkSourceId
        {
            get { return (Entity != null) ? Entity.VlkSourceId : null; }
            set
            {
                if (Entity != null)
                {
					OnVlkSourceIdChanging(ref value);
                    if (!object.Equals(Entity.VlkSourceId, value))
                    {
                        Entity.VlkSourceId = value;
                        AddConditionalIsDirty();

						OnVlkSourceIdChanged();
                    }
					
                    RaisePropertyChanged(() => VlkSourceId);
                }
            }
        }
        
        public String SourceId
        {
            get { return (Entity != null) ? Entity.SourceId : null; }
            set
            {
                if (Entity != null)
                {
					OnSourceIdChanging(ref value);
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();

						OnSourceIdChanged();
                    }
					
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }
        


                /// <summary>
                /// Always starts from a new, empty HseRiskDetailRequest; only isStartMarkingDirty
                /// varies, while the other base flags are fixed at true.
                /// </summary>
                public HseRiskDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HseRiskDetailRequest(), context, true, isStartMarkingDirty, true)
        {
			OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// A partial method with no implementation is removed together with its calls, so the
        /// setters then store the value unaltered.
        /// </summary>
        partial void OnPstIdChanging(ref String value);
        partial void OnPstIdChanged();
        partial void OnVesIdChanging(ref String value);
        partial void OnVesIdChanged();
        partial void OnVlkSourceIdChanging(ref String value);
        partial void OnVlkSourceIdChanged();
        partial void OnSourceIdChanging(ref String value);
        partial void OnSourceIdChanged();
    }
}
