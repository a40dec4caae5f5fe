/*
 * Adds the nullable IsImoExists flag to the VesselImoDetail wrapper. The setter writes through to
 * the entity only when an entity is attached and the value actually changes.
 */
using System;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselImoDetailViewModel : BaseEntityWrapper<VesselImoDetail>
    {
        #region --Properties--

        /// <summary>
        /// Tri-state: null means the IMO presence is unknown, separate from false.
        /// </summary>
        public bool? IsImoExists
        {
            get { return Entity?.IsImoExists; }
            set
            {
                if (null != Entity)
                {
                    // Null against false counts as a change, so clearing a known false marks the
                    // entity dirty. Null replacing null does not.
                    if (!object.Equals(Entity.IsImoExists, value))
                    {
                        Entity.IsImoExists = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsImoExists);
                }
            }
        }
        #endregion
    }
}
