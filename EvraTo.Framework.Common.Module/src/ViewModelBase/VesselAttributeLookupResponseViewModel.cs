/*
 * Wraps a VesselAttributeLookupResponse with change-notifying IsActive and SortOrder properties,
 * and exposes an OnSelected callback that OnIsSelectedChanged invokes with this instance.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselAttributeLookupResponseViewModel : BaseEntityWrapper<VesselAttributeLookupResponse>
    {
        /// <summary>
        /// A public delegate field rather than an event, so plain assignment replaces any earlier
        /// handler; null means nothing is notified.
        /// </summary>
        public Action<VesselAttributeLookupResponseViewModel> OnSelected;

        public bool? IsActive
        {
            // A missing entity reads as null, the same as an unset flag.
            get { return Entity == null ? new bool?() : Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        public int? SortOrder
        {
            get { return Entity == null ? new int?() : Entity.SortOrder; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }


        private bool _isSelected;
        
        /// <summary>
        /// Passes this wrapper to the OnSelected handler when one is set; with none set, the call
        /// does nothing.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (OnSelected != null)
            {
                OnSelected(this);
            }
        }
    }
}
