/*
 * Wraps an auxiliary request entity with four bindable properties that write through to it, using
 * the same null-guarded, change-checked setter pattern. It offers a parameterless constructor and
 * one that hands the entity and navigation context to the base wrapper, along with a caller-chosen
 * flag for dirty marking.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using System; 
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class GeneralAuxiliaryRequestViewModel : BaseEntityWrapper<GeneralAuxiliaryRequest>
	{
        public GeneralAuxiliaryRequestViewModel()
        {
        }

        /// <summary>
        /// Forwards the entity, the context and isStartMarkingDirty to the base, with the third
        /// base argument fixed to false. What these flags control is decided in BaseEntityWrapper.
        /// </summary>
        public GeneralAuxiliaryRequestViewModel(GeneralAuxiliaryRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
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
					// Raised even when the value did not change, so assigning the same value again
					// still re-notifies listeners.
					RaisePropertyChanged(() => this.CodeTypeId);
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
		
		public bool Active
		{
			get
			{
				if (this.Entity == null) return default(bool);
				return this.Entity.Active;
			}
			set
			{
				if (this.Entity != null)
				{
					// Active is a bool, so writing false over a stored false is no change and
					// leaves the wrapper clean, though the notification is still raised.
					if (!object.Equals(this.Entity.Active, value))
					{
						this.Entity.Active = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Active);
				}
			}
		}

    }
}
