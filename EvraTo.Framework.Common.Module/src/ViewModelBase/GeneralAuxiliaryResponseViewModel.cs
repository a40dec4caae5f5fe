/*
 * Presents a response entity for auxiliary codes as six bindable string properties that read and
 * write straight through the wrapped Entity. It declares no constructors of its own, so it is
 * built only through the implicit parameterless constructor that calls the base one. Each setter
 * ignores writes when no entity is wrapped, flags dirtiness only on an actual change and then
 * raises its change notification.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using System; 


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class GeneralAuxiliaryResponseViewModel : BaseEntityWrapper<GeneralAuxiliaryResponse>
	{
		public string CodeTypeDescription
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.CodeTypeDescription;
			}
			set
			{
				// When Entity is null the assignment is dropped silently and no notification is
				// raised, so bound controls keep showing null.
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CodeTypeDescription, value))
					{
						this.Entity.CodeTypeDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CodeTypeDescription);
				}
			}
		}
		
		public string ShortCode
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.ShortCode;
			}
			set
			{
				if (this.Entity != null)
				{
					// Strings compare ordinally and case-sensitively through object.Equals, so
					// changing "a1" to "A1" counts as a change and marks the wrapper dirty.
					if (!object.Equals(this.Entity.ShortCode, value))
					{
						this.Entity.ShortCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ShortCode);
				}
			}
		}
		
		public string AuxiliaryDescription
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.AuxiliaryDescription;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.AuxiliaryDescription, value))
					{
						this.Entity.AuxiliaryDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.AuxiliaryDescription);
				}
			}
		}
		
		public string Notes
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.Notes;
			}
			set
			{
				if (this.Entity != null)
				{
					// An empty string and null are different values here, so replacing a null note
					// with "" marks the wrapper dirty.
					if (!object.Equals(this.Entity.Notes, value))
					{
						this.Entity.Notes = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Notes);
				}
			}
		}
		
		public string Id
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.Id;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Id, value))
					{
						this.Entity.Id = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Id);
				}
			}
		}
		
		public string CodeTypeId
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.CodeTypeId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CodeTypeId, value))
					{
						this.Entity.CodeTypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CodeTypeId);
				}
			}
		}

    }
}
