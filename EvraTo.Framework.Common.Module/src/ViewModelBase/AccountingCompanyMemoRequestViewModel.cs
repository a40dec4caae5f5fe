/*
 * Wraps an AccountingCompanyMemoRequest so its email parameters, replied-to memo id, refetch flag
 * and entity or vessel name can be bound and edited. Each getter reads from the wrapped request or
 * falls back to null or false. Each setter writes only when a request is present, calls
 * AddConditionalIsDirty only when the value actually changes, and always raises PropertyChanged.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows.Threading;
using System.ComponentModel.DataAnnotations;
using EvraTo.DataServices.Shared.Contracts.UserRole;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class AccountingCompanyMemoRequestViewModel : BaseEntityWrapper<AccountingCompanyMemoRequest>
	{
		public EvraTo.DataServices.Shared.Contracts.Purchasing.MemoEmailParameters EmailParameters
		{
			get
			{
				return this.Entity != null ? this.Entity.EmailParameters : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// The parameters object is compared through its own Equals after a
					// same-reference check, so editing fields inside the existing instance never
					// passes through this setter or marks the wrapper dirty.
					if (!object.Equals(this.Entity.EmailParameters, value))
					{
						this.Entity.EmailParameters = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.EmailParameters);
				}
			}
		}
		public string RepliedToMemoId
		{
			get
			{
				return this.Entity != null ? this.Entity.RepliedToMemoId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.RepliedToMemoId, value))
					{
						this.Entity.RepliedToMemoId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.RepliedToMemoId);
				}
			}
		}
		public bool RefetchAfterSave
		{
			get
			{
				// With no request this reads as false, the same as an explicit request not to
				// refetch.
				return this.Entity != null ? this.Entity.RefetchAfterSave : default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.RefetchAfterSave, value))
					{
						this.Entity.RefetchAfterSave = value;
						// Setting this flag counts as an edit, so toggling it alone can make the
						// wrapper dirty.
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.RefetchAfterSave);
				}
			}
		}
		public string EntityOrVesselName
		{
			get
			{
				return this.Entity != null ? this.Entity.EntityOrVesselName : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.EntityOrVesselName, value))
					{
						this.Entity.EntityOrVesselName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.EntityOrVesselName);
				}
			}
		}
	}
}
