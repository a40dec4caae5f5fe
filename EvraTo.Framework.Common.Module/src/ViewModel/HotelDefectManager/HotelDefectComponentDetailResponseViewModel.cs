/*
 * Wraps a HotelDefectComponentDetailResponse record so its component id, component name and linked
 * PMS component id can be bound and edited. Each property reads through to Entity and writes back
 * to it. A write first passes the value through a Changing hook, then stores it, marks the record
 * dirty and calls a Changed hook only when it differs, and always raises PropertyChanged. One
 * constructor wraps a given record; the other builds a new empty one.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    public partial class HotelDefectComponentDetailResponseViewModel : BaseEntityWrapper<HotelDefectComponentDetailResponse>
    {     
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectComponentDetailResponseViewModel(HotelDefectComponentDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Properties

        #region ComponentId
        
        /// <summary>
        /// Gets or sets the Component Id
        /// </summary>
        public  string ComponentId
        {
            get
            {
                // With no Entity, the getter returns null and the setter does nothing.
                return Entity != null ? Entity.ComponentId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    // The hook takes the value by reference, so it can rewrite it before the
                    // comparison below, and the stored value may then differ from the one
                    // assigned.
                    OnComponentIdChanging(ref value);

                    // Dirty marking and OnComponentIdChanged run only when the value differs. The
                    // notification is raised regardless.
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        #endregion

        #region ComponentName
        

        /// <summary>
        /// Gets or sets the Component Name
        /// </summary>
        public  string ComponentName
        {
            get
            {
                return Entity != null ? Entity.ComponentName : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);

                    // object.Equals compares strings by value and treats two nulls as equal. For
                    // example, assigning "Pump" over "Pump", or null over null, marks nothing
                    // dirty and skips OnComponentNameChanged.
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        #endregion

        #region LinkedPMSComponentId
        

        /// <summary>
        /// Gets or sets the Linked PMS Component Id
        /// </summary>
        public  string LinkedPMSComponentId
        {
            get
            {
                return Entity != null ? Entity.LinkedPMSComponentId : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    // Same order as the other setters: hook, compare, store, mark dirty, notify.
                    OnLinkedPMSComponentIdChanging(ref value);

                    if (!object.Equals(Entity.LinkedPMSComponentId, value))
                    {
                        Entity.LinkedPMSComponentId = value;
                        AddConditionalIsDirty();
                        OnLinkedPMSComponentIdChanged();
                    }
                    // This is raised even when nothing changed, so bound controls re-read the
                    // value that the Changing hook may have altered.
                    RaisePropertyChanged(() => LinkedPMSComponentId);
                }
            }
        }


        #endregion

        #endregion

        /// <summary>
        /// Always wraps a new HotelDefectComponentDetailResponse. The base class handles dirty
        /// tracking according to isStartMarkingDirty.
        /// </summary>
        public HotelDefectComponentDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HotelDefectComponentDetailResponse(), context, true, isStartMarkingDirty,true)
        {
            // OnCreated runs first, then OnInitialised, both after the base constructor has taken
            // the new record.
            OnCreated();
            OnInitialised();
        }


        /// <summary>
        /// These are partial methods with no body here. Without an implementing declaration, each
        /// one and every call to it are removed, so the setters then only compare, store and
        /// notify.
        /// </summary>
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnLinkedPMSComponentIdChanging(ref string value);
        partial void OnLinkedPMSComponentIdChanged();
    }
}
