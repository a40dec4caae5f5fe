/*
 * Wraps a JsaJobDetailRequest entity so that its fields can be bound and edited: vessel, job name,
 * risk type, a date range and two boolean flags. Each setter writes to the entity only when one is
 * present and marks the wrapper dirty through AddConditionalIsDirty when object.Equals reports a
 * change. It raises a change notification on every write to a present entity, even when the value
 * is unchanged.
 */
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Description for JsaJobDetailRequestViewModel.
    /// </summary>
    public class JsaJobDetailRequestViewModel:EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.JobSafetyAnalysis.JsaJobDetailRequest>
    {	
		#region Property Declaration
		public string VesselId
		{
			get { return Entity == null ? null : Entity.VesselId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.VesselId);
				}
			}
		}

        public string JobName
		{
			get { return Entity == null ? null : Entity.JobName; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.JobName, value))
					{
						Entity.JobName = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.JobName);
				}
			}
		}

        /// <summary>
        /// Uses the nullable RiskAssessment enum from the shared enumerations and reads as null
        /// both when unset and when Entity is null; the lower-case name matches the entity property
        /// used in the setter.
        /// </summary>
        public System.Nullable<RiskAssessment> riskType
		{
			get { return Entity == null ? default(System.Nullable<RiskAssessment>) : Entity.riskType; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.riskType, value))
					{
						Entity.riskType = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.riskType);
				}
			}
		}

        /// <summary>
        /// Reads false when Entity is null, which a binding cannot tell apart from an explicit
        /// false.
        /// </summary>
        public bool IsNotIncludeCancelledJsa
		{
			get { return Entity == null ? default(bool) : Entity.IsNotIncludeCancelledJsa; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.IsNotIncludeCancelledJsa, value))
					{
						Entity.IsNotIncludeCancelledJsa = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsNotIncludeCancelledJsa);
				}
			}
		}

        /// <summary>
        /// FromDate and ToDate are stored independently; neither setter compares them or adjusts
        /// the other.
        /// </summary>
        public System.Nullable<System.DateTime> FromDate
		{
			get { return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.FromDate; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.FromDate, value))
					{
						Entity.FromDate = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FromDate);
				}
			}
		}

        public System.Nullable<System.DateTime> ToDate
		{
			get { return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.ToDate; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.ToDate, value))
					{
						Entity.ToDate = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ToDate);
				}
			}
		}

        public bool IsOverdueForClosure
		{
			get { return Entity == null ? default(bool) : Entity.IsOverdueForClosure; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.IsOverdueForClosure, value))
					{
						Entity.IsOverdueForClosure = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsOverdueForClosure);
				}
			}
		}

        #endregion
    }
}
