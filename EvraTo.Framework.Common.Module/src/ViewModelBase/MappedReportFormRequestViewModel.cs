/*
 * Exposes the TopSystemAreaId, PgrId, FormName and VesId strings of a wrapped
 * MappedReportFormRequest entity through BaseEntityWrapper for data binding. Constructors wrap a
 * caller's entity or create a new one, and the dirty-marking flag defaults to true. Setters write
 * and call AddConditionalIsDirty only when the value differs, then raise PropertyChanged whenever
 * an entity is present. With no entity, getters return null and setters do nothing.
 */
using Telerik;
using System.Reflection;
using System.Linq.Expressions;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class MappedReportFormRequestViewModel : BaseEntityWrapper<MappedReportFormRequest>
	{
	

        #region Constructors
        
		public MappedReportFormRequestViewModel(MappedReportFormRequest entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Adopts the caller's entity and passes false in the third base position, unlike the
		/// constructors that create one.
		/// </summary>
		public MappedReportFormRequestViewModel(MappedReportFormRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		public MappedReportFormRequestViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Gives the base a fresh MappedReportFormRequest, so Entity is never null on this path.
		/// </summary>
		public MappedReportFormRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new MappedReportFormRequest(), context, true, isStartMarkingDirty, true)
		{
		}

		public MappedReportFormRequestViewModel()
			: base()
		{
		}
        #endregion

        public string TopSystemAreaId
        {
            get 
            { 
                return Entity == null ? null : Entity.TopSystemAreaId; 
            }
            set 
            {
                if (Entity != null)
                {
                    // Only a differing value reaches the entity and the dirty call; for example,
                    // "X" over "X" leaves both untouched.
                    if (!Equals(Entity.TopSystemAreaId, value))
                    {
                        Entity.TopSystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    // Raised whenever an entity exists, changed or not, so a binding can refresh
                    // even without a new value.
                    RaisePropertyChanged(() => TopSystemAreaId);                        
                }
            }
        }

        public string PgrId
        {
            get 
            { 
                return Entity == null ? null : Entity.PgrId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => PgrId);                        
                }
            }
        }

        public string FormName
        {
            get 
            { 
                return Entity == null ? null : Entity.FormName; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => FormName);                        
                }
            }
        }

        public string VesId
        {
            get 
            { 
                // Returns null when no entity is wrapped, the same as an entity whose VesId is
                // null.
                return Entity == null ? null : Entity.VesId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                                                                    
                    RaisePropertyChanged(() => VesId);                        
                }
            }
        }

		
	}
}
