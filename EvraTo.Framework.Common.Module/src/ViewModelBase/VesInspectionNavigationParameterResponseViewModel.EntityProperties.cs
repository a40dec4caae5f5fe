/*
 * Presents a VesInspectionNavigationParameterResponse as bindable properties covering inspection,
 * vessel and finding identifiers, the vessel name, the inspection type and two flags. Each
 * property reads from Entity, yielding null or false when Entity is absent. Each setter writes to
 * Entity, calls AddConditionalIsDirty only on a real change, then raises PropertyChanged. Callers
 * either hand in an existing response, passing false as the base's third argument, or let the two
 * context-only constructors build a new one, passing true.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesInspectionNavigationParameterResponseViewModel : BaseEntityWrapper<VesInspectionNavigationParameterResponse>
    {
        #region Properties

	#region  InspectionId
		
        public string InspectionId
        {
			get { return Entity == null ? default(string) : Entity.InspectionId; }
            // Writes made while Entity is null are dropped silently and raise no PropertyChanged,
            // so a bound control keeps showing the null the getter returns.
            set
			{
				if (Entity != null)
				{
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
		#region  VesselName
		
        public string VesselName
        {
			get { return Entity == null ? default(string) : Entity.VesselName; }
            set
			{
				if (Entity != null)
				{
				  // String equality here is ordinal and case-sensitive, so a case-only edit such
				  // as "Alpha" to "ALPHA" counts as a change and calls AddConditionalIsDirty.
				  if (!Equals(Entity.VesselName, value))
				  {
					Entity.VesselName = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(() => VesselName);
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
		#region  FromDate
		#endregion
		#region  ToDate
		#endregion
		#region  InspectionClosedDate
		#endregion
		#region  IsAuditInspection
		
        public bool IsAuditInspection
        {
			get { return Entity == null ? default(bool) : Entity.IsAuditInspection; }
            set
			{
				if (Entity != null)
				{
				  // For the bool flags, Equals boxes both sides and compares their values. Setting
				  // IsAuditInspection to false while it already reads false calls
				  // RaisePropertyChanged but not AddConditionalIsDirty.
				  if (!Equals(Entity.IsAuditInspection, value))
				  {
					Entity.IsAuditInspection = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(() => IsAuditInspection);
				}
            }
        }
		#endregion
		#region  InspectionTypeId
		
        public string InspectionTypeId
        {
			get { return Entity == null ? default(string) : Entity.InspectionTypeId; }
            set
			{
				if (Entity != null)
				{
				  if (!Equals(Entity.InspectionTypeId, value))
				  {
					Entity.InspectionTypeId = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(() => InspectionTypeId);
				}
            }
        }
		#endregion
		#region  IsDeleted
		
        public bool IsDeleted
        {
			get { return Entity == null ? default(bool) : Entity.IsDeleted; }
            set
			{
				if (Entity != null)
				{
				  // Setting IsDeleted only updates the flag on Entity and notifies listeners.
				  // Nothing here removes or filters the entity.
				  if (!Equals(Entity.IsDeleted, value))
				  {
					Entity.IsDeleted = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(() => IsDeleted);
				}
            }
        }
		#endregion
		#endregion

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true and forwards to the three-argument overload, which
        /// hands the entity to the base with false as the third argument.
        /// </summary>
        public VesInspectionNavigationParameterResponseViewModel(VesInspectionNavigationParameterResponse entity, INavigationContext context) : this(entity, context, true) { }

        public VesInspectionNavigationParameterResponseViewModel(VesInspectionNavigationParameterResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public VesInspectionNavigationParameterResponseViewModel(INavigationContext context) : this(context, true) { }

        public VesInspectionNavigationParameterResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesInspectionNavigationParameterResponse(), context, true, isStartMarkingDirty, true) { }
        /// <summary>
        /// Passes no arguments to the base, so the base's parameterless constructor runs implicitly
        /// and none of the flags used by the other overloads are supplied.
        /// </summary>
        public VesInspectionNavigationParameterResponseViewModel()
        {
        }

        #endregion
    }
}
