/*
 * Wraps a planned-maintenance portfolio detail entity for binding. The constructors chain into the
 * base wrapper, either with a supplied entity or with a freshly created one. The single property
 * reads and writes straight through to Entity: a new value is stored, and AddConditionalIsDirty is
 * called, only when it differs. The change notification is raised on every assignment while an
 * entity is present.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselClientPortfolioDetailViewModel : BaseEntityWrapper<VesselClientPortfolioDetail>
    {
        #region Constructors        

        public VesselClientPortfolioDetailViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.VesselClientPortfolioDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselClientPortfolioDetailViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.VesselClientPortfolioDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselClientPortfolioDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new empty entity and passes true as the third base argument, where the
        /// entity-taking constructor passes false.
        /// </summary>
        public VesselClientPortfolioDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.PlannedMaintenance.VesselClientPortfolioDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        public VesselClientPortfolioDetailViewModel()
            : base()
        {
        }
        #endregion Constructors

        #region Properties
        
        public String SparePartType
        {   
            get
            { 
                return (Entity == null) ? null: Entity.SparePartType; 
            }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.SparePartType, value))
                    {
                        Entity.SparePartType = value;
                        AddConditionalIsDirty();
                    }
                    // This runs even when the value was unchanged. With Entity null the assignment
                    // is dropped and nothing is raised, so a later read still returns null.
                    RaisePropertyChanged(nameof(SparePartType));
                }
            }
        }     
        #endregion Properties
}
}
