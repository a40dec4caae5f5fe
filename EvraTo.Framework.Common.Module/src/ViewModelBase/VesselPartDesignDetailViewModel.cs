/*
 * Wraps a VesselPartDesignDetail entity for binding, exposing its design type id and description
 * plus a ModelId value kept only on the wrapper. The two entity properties write only when the
 * value differs, call AddConditionalIsDirty on a real change, and raise a notification whenever an
 * entity is present. ModelId goes through Set instead and never touches the entity.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using System;

using System.Linq.Expressions;
using System.Reflection;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselPartDesignDetailViewModel : BaseEntityWrapper<VesselPartDesignDetail>
    {
        #region New Instance Properties

        private string _modelId;

        #endregion

        #region Wrapper properties

        /// <summary>
        /// The engine model to select when the item opens; held on the wrapper, not the entity.
        /// </summary>
        public string ModelId
        {
            get { return _modelId; }
            // Unlike the entity-backed properties, this setter does not call AddConditionalIsDirty
            // and works whether or not an entity is attached.
            set { Set(() => ModelId, ref _modelId, value); }
        }

        public string VesselPartDesignTypeId
        {
            get { return this.Entity?.VesselPartDesignTypeId; }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison is ordinal and case-sensitive, and null differs from empty,
                    // so a case-only edit or a change from null to "" counts as a change.
                    if (!Object.Equals(this.Entity.VesselPartDesignTypeId, value))
                    {
                        this.Entity.VesselPartDesignTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselPartDesignTypeId);
                }
            }
        }

        public string VesselPartDesignTypeDescription
        {
            get { return this.Entity?.VesselPartDesignTypeDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselPartDesignTypeDescription, value))
                    {
                        this.Entity.VesselPartDesignTypeDescription = value;   
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselPartDesignTypeDescription);
                }
            }
        }
       
        #endregion

        /// <summary>
        /// Passes true as the base constructor's fourth argument, where the appraisal wrapper takes
        /// that value from its caller.
        /// </summary>
        public VesselPartDesignDetailViewModel(VesselPartDesignDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Takes no entity, yet ModelId can still be set and read because it is stored on the
        /// wrapper itself.
        /// </summary>
        public VesselPartDesignDetailViewModel()
        {
        }
    }
}
