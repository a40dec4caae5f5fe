/*
 * Exposes two string identifiers of a trial load point detail entity as bindable properties. Each
 * setter writes through to the wrapped entity and marks it dirty on a real change. While no entity
 * is wrapped, reads return null and writes do nothing.
 */
using GalaSoft.MvvmLight;
using System;


using Telerik.Windows.Data;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using VesselPerformanceTrialLoadPointDetail = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesselPerformanceTrialLoadPointDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
	public partial class VesselPerformanceTrialLoadPointDetailViewModel : BaseEntityWrapper<VesselPerformanceTrialLoadPointDetail>
	{
		public string LpdId
		{
			get { return Entity == null ? null : Entity.LpdId; }
			// Notification fires whenever an entity exists, even for an equal value; only a
			// changed value is stored and marks the wrapper dirty.
			set { if(Entity != null) { if(!Object.Equals(Entity.LpdId, value)) { Entity.LpdId = value; AddIsDirty(); } RaisePropertyChanged(() => LpdId); } }                                
		}
		public string VptId
		{
			get { return Entity == null ? null : Entity.VptId; }
			set { if(Entity != null) { if(!Object.Equals(Entity.VptId, value)) { Entity.VptId = value; AddIsDirty(); } RaisePropertyChanged(() => VptId); } }                                
		}

		public VesselPerformanceTrialLoadPointDetailViewModel(VesselPerformanceTrialLoadPointDetail entity, INavigationContext context) : base(entity, context, false, true) {}

		/// <summary>
		/// Differs from the wrapping constructor only in passing true as the third base argument,
		/// together with a freshly built entity.
		/// </summary>
		public VesselPerformanceTrialLoadPointDetailViewModel(INavigationContext context) : base(new VesselPerformanceTrialLoadPointDetail(), context, true, true) {}

		public VesselPerformanceTrialLoadPointDetailViewModel() { }
	}
}  
