/*
 * Exposes five fields of a lookup-code details entity as bindable properties that read from and
 * write through to the wrapped Entity held by the base wrapper. Every setter follows one pattern:
 * it does nothing when Entity is null, marks the wrapper dirty only on a real change, then raises
 * a change notification.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using System; 


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class FNAttributeLookupCodeDetailsViewModel : BaseEntityWrapper<FNAttributeLookupCodeDetails>
	{
		public string FlnId
		{
			get
			{
				// With no wrapped entity the getter yields null instead of throwing, so a binding
				// that reads while Entity is null simply sees null.
				if (this.Entity == null) return default(string);
				return this.Entity.FlnId;
			}
			set
			{
				if (this.Entity != null)
				{
					// object.Equals handles null on either side, so writing null over null counts
					// as no change and leaves the wrapper clean. The notification below still
					// fires either way.
					if (!object.Equals(this.Entity.FlnId, value))
					{
						this.Entity.FlnId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FlnId);
				}
			}
		}
		
		public string FlnName
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.FlnName;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FlnName, value))
					{
						this.Entity.FlnName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FlnName);
				}
			}
		}
		
		public string FlnDescription
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.FlnDescription;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FlnDescription, value))
					{
						this.Entity.FlnDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FlnDescription);
				}
			}
		}
		
		public string FlnLookupCode
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.FlnLookupCode;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FlnLookupCode, value))
					{
						this.Entity.FlnLookupCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FlnLookupCode);
				}
			}
		}
		
		public System.Nullable<int> FlnSortOrder
		{
			get
			{
				if (this.Entity == null) return default(System.Nullable<int>);
				return this.Entity.FlnSortOrder;
			}
			set
			{
				if (this.Entity != null)
				{
					// Both nullable values are boxed before comparing. Null against null is equal,
					// and 3 against a stored 3 is equal, so neither marks dirty; 3 against null
					// does.
					if (!object.Equals(this.Entity.FlnSortOrder, value))
					{
						this.Entity.FlnSortOrder = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FlnSortOrder);
				}
			}
		}

    }
}
