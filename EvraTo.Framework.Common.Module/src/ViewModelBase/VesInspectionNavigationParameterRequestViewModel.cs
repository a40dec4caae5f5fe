/*
 * Wraps a VesInspectionNavigationParameterRequest and exposes its InspectionId, VesselId and
 * FindingId as bindable string properties. Each setter follows the same order: it ignores the
 * write when Entity is null; otherwise it stores the value and calls AddConditionalIsDirty only if
 * the value changed, then raises PropertyChanged for that property whether or not it changed. Four
 * constructors reduce to two base calls, one for a supplied entity and one for a newly created
 * entity, alongside a parameterless constructor.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesInspectionNavigationParameterRequestViewModel : BaseEntityWrapper<VesInspectionNavigationParameterRequest>
    {
        #region Properties

	#region  InspectionId
		
        public string InspectionId
        {
			get { return Entity == null ? default(string) : Entity.InspectionId; }
            set
			{
				if (Entity != null)
				{
				  // The notification sits outside this check, so assigning the current value, for
				  // example "I-1" again, still refreshes bindings while leaving the dirty state
				  // untouched.
				  if (!Equals(Entity.InspectionId, value))
				  {
					Entity.InspectionId = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(() => InspectionId);
				}
            }
        }
		#endregion
		#region  VesselId
		
        public string VesselId
        {
			get { return Entity == null ? default(string) : Entity.VesselId; }
            set
			{
				if (Entity != null)
				{
				  if (!Equals(Entity.VesselId, value))
				  {
					Entity.VesselId = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(() => VesselId);
				}
            }
        }
		#endregion
		#region  FindingId
		
        public string FindingId
        {
			get { return Entity == null ? default(string) : Entity.FindingId; }
            set
			{
				if (Entity != null)
				{
				  if (!Equals(Entity.FindingId, value))
				  {
					Entity.FindingId = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(() => FindingId);
				}
            }
        }
		#endregion
		#endregion

        #region Constructors

        public VesInspectionNavigationParameterRequestViewModel(VesInspectionNavigationParameterRequest entity, INavigationContext context) : this(entity, context, true) { }

        public VesInspectionNavigationParameterRequestViewModel(VesInspectionNavigationParameterRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public VesInspectionNavigationParameterRequestViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Supplies a new VesInspectionNavigationParameterRequest instead of a caller's entity and
        /// passes true as the base's third argument, the reverse of the entity-taking overload.
        /// </summary>
        public VesInspectionNavigationParameterRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesInspectionNavigationParameterRequest(), context, true, isStartMarkingDirty, true) { }
        public VesInspectionNavigationParameterRequestViewModel()
        {
        }

        #endregion
    }
}
