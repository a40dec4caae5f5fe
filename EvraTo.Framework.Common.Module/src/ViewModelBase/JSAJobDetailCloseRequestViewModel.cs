/*
 * Wraps a JSAJobDetailCloseRequest entity for data binding and exposes its job id, status, remark,
 * comment, adequacy flag, completion time and extension reason. Each property reads from Entity
 * and returns null when there is no entity. On write it stores the value on the entity, marks it
 * dirty only when object.Equals sees a change, and raises a change notification. The class
 * declares no constructor and no members beyond these properties.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Description for JSAJobDetailCloseRequestViewModel.
    /// </summary>
    public class JSAJobDetailCloseRequestViewModel:EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAJobDetailCloseRequest>
    {	
		#region Property Declaration
		/// <summary>
		/// A write made while Entity is null is dropped without any notification.
		/// </summary>
		public string JobId
		{
			get { return Entity == null ? null : Entity.JobId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.JobId, value))
					{
						Entity.JobId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.JobId);
				}
			}
		}

        public string Status
		{
			get { return Entity == null ? null : Entity.Status; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.Status, value))
					{
						Entity.Status = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Status);
				}
			}
		}

        public string Remark
		{
			get { return Entity == null ? null : Entity.Remark; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.Remark, value))
					{
						Entity.Remark = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Remark);
				}
			}
		}

        public string Comment
		{
			get { return Entity == null ? null : Entity.Comment; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.Comment, value))
					{
						Entity.Comment = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Comment);
				}
			}
		}

        /// <summary>
        /// Three-state value in which null, true and false are distinct; writing null over null
        /// counts as no change, so the entity is not dirtied.
        /// </summary>
        public System.Nullable<bool> IsRaAdquatelyDefined
		{
			get { return Entity == null ? default(System.Nullable<bool>) : Entity.IsRaAdquatelyDefined; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.IsRaAdquatelyDefined, value))
					{
						Entity.IsRaAdquatelyDefined = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsRaAdquatelyDefined);
				}
			}
		}

        /// <summary>
        /// Also reads as null when Entity is null, so a bound view cannot tell a missing entity
        /// from an unset completion time.
        /// </summary>
        public System.Nullable<System.DateTime> CompletionDateTime
		{
			get { return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.CompletionDateTime; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.CompletionDateTime, value))
					{
						Entity.CompletionDateTime = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CompletionDateTime);
				}
			}
		}

        public string ReasonForExtension
		{
			get { return Entity == null ? null : Entity.ReasonForExtension; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.ReasonForExtension, value))
					{
						Entity.ReasonForExtension = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ReasonForExtension);
				}
			}
		}

        #endregion
    }
}
