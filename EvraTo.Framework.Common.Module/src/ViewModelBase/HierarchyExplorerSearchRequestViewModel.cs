/*
 * Wraps a HierarchyExplorerSearchRequest so a view can bind its vessel identifier and its
 * marketplace-icon flag, storing both directly on the Entity. While Entity is null, the getters
 * return null and the setters are ignored.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class HierarchyExplorerSearchRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.HierarchyExplorerSearchRequest>
    {
        #region public Property
        public string VesselId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.VesselId : default(string);
            }
            set
            {
                // Without an entity the value is not stored anywhere.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// There are three states, and null, true and false are all distinct, so moving from null
        /// to false is a change that calls AddConditionalIsDirty.
        /// </summary>
        public bool? ShowMarketPlaceIcon
        {
            get
            {
                return (this.Entity != null) ? this.Entity.ShowMarketPlaceIcon : default(bool?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShowMarketPlaceIcon, value))
                    {
                        this.Entity.ShowMarketPlaceIcon = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ShowMarketPlaceIcon);
                }
            }
        }
        #endregion
    }
}
