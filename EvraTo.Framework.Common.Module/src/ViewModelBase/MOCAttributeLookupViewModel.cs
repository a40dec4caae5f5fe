using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// View model wrapper for the entity class <see cref="MOCAttributeLookup"/>.
	/// </summary>
	public class MOCAttributeLookupViewModel : BaseEntityWrapper<MOCAttributeLookup>
	{
		#region Properties

		/// <summary>
		/// Gets or sets the value for the property <see cref="MOCAttributeLookup.MoaId"></see> 
		/// </summary>
		public string MoaId
		{
			// A missing entity reads as null here, the same as an unset value.
			get
			{
				return this.Entity != null ? this.Entity.MoaId : null;
			}

			set
			{
				if (this.Entity != null)
				{
					// The dirty flag is raised only on a real change; assigning an equal value
					// leaves the record clean.
					if (!Object.Equals(this.Entity.MoaId, value))
					{
						this.Entity.MoaId = value;
						this.AddConditionalIsDirty();
					}

					// Notification fires on every assignment while an entity exists, whether or
					// not the value changed.
					this.RaisePropertyChanged(() => MoaId);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MOCAttributeLookup.MoaLookupCode"></see> 
		/// </summary>
		public string MoaLookupCode
		{
			get
			{
				return this.Entity != null ? this.Entity.MoaLookupCode : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.MoaLookupCode, value))
					{
						this.Entity.MoaLookupCode = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => MoaLookupCode);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MOCAttributeLookup.MoaName"></see> 
		/// </summary>
		public string MoaName
		{
			get
			{
				return this.Entity != null ? this.Entity.MoaName : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.MoaName, value))
					{
						this.Entity.MoaName = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => MoaName);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MOCAttributeLookup.MoaDescription"></see> 
		/// </summary>
		public string MoaDescription
		{
			get
			{
				return this.Entity != null ? this.Entity.MoaDescription : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.MoaDescription, value))
					{
						this.Entity.MoaDescription = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => MoaDescription);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value for the property <see cref="MOCAttributeLookup.MoaParentId"></see> 
		/// </summary>
		public string MoaParentId
		{
			get
			{
				return this.Entity != null ? this.Entity.MoaParentId : null;
			}

			set
			{
				if (this.Entity != null)
				{
					// The parent link is tracked like any other field; no check here stops a value
					// pointing at this record itself.
					if (!Object.Equals(this.Entity.MoaParentId, value))
					{
						this.Entity.MoaParentId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => MoaParentId);
				}
			}
		}
		#endregion
	}
}
