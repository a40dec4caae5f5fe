/*
 * Wraps a MtsInterfaceHistoryTransactions entity for data binding through BaseEntityWrapper,
 * exposing each field as a property that reads from and writes straight to the wrapped Entity. A
 * setter skips the write and the dirty mark when the new value equals the stored one. It skips
 * everything, including the notification, when no entity is attached. While the entity is missing,
 * text fields read null and nullable numbers read an empty Nullable.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class MtsInterfaceHistoryTransactionsViewModel : BaseEntityWrapper<MtsInterfaceHistoryTransactions>
	{
		public string CoyId
		{
			get
			{
				// Reads made before an entity is attached return null instead of throwing.
				return (this.Entity == null) ? null : this.Entity.CoyId;
			}
			set
			{
				// Without an entity the assigned value is lost and no event fires.
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CoyId, value))
						{
					this.Entity.CoyId = value;
					// Dirty tracking is requested only on a real change; a null-to-empty-string
					// edit counts as one because object.Equals(null, "") is false.
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => CoyId);
			}
		}
	}
	public string TimeMasterInv
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.TimeMasterInv;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.TimeMasterInv, value))
						{
					this.Entity.TimeMasterInv = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => TimeMasterInv);
			}
		}
	}
	public string InhVoucher
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.InhVoucher;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.InhVoucher, value))
						{
					this.Entity.InhVoucher = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => InhVoucher);
			}
		}
	}
	public string Account
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.Account;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.Account, value))
						{
					this.Entity.Account = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => Account);
			}
		}
	}
	public string Currency
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.Currency;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.Currency, value))
						{
					this.Entity.Currency = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => Currency);
			}
		}
	}
	public decimal? AmountOrigin
	{
		get
		{
			// new Nullable<decimal>() is null, so a missing entity reads the same as an entity
			// whose amount is unset.
			return (this.Entity == null) ? new Nullable<decimal>() : this.Entity.AmountOrigin;
		}
		set
		{
			if (this.Entity != null)
			{
				// Boxed decimals compare numerically, so setting 10.00 over a stored 10.0 is
				// treated as no change and the entity keeps 10.0 with its original scale.
				if (!object.Equals(this.Entity.AmountOrigin, value))
						{
					this.Entity.AmountOrigin = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => AmountOrigin);
			}
		}
	}
	public decimal? AmountBaseUsd
	{
		get
		{
			return (this.Entity == null) ? new Nullable<decimal>() : this.Entity.AmountBaseUsd;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.AmountBaseUsd, value))
						{
					this.Entity.AmountBaseUsd = value;
					AddConditionalIsDirty();
				}
				// Raised even when the amount was unchanged, as long as an entity exists.
				RaisePropertyChanged(() => AmountBaseUsd);
			}
		}
	}
	public string Type
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.Type;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.Type, value))
						{
					this.Entity.Type = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => Type);
			}
		}
	}
	public string Reference
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.Reference;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.Reference, value))
						{
					this.Entity.Reference = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => Reference);
			}
		}
	}
	public string ApCoy
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.ApCoy;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.ApCoy, value))
						{
					this.Entity.ApCoy = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => ApCoy);
			}
		}
	}
	public int? RecordNo
	{
		get
		{
			// Like the amounts, RecordNo reads null both for a missing entity and for an unset
			// value.
			return (this.Entity == null) ? new Nullable<int>() : this.Entity.RecordNo;
		}
		set
		{
			if (this.Entity != null)
			{
				// A null int? boxes to null, so null against null is equal, while 5 against null
				// is a change that marks the wrapper dirty.
				if (!object.Equals(this.Entity.RecordNo, value))
						{
					this.Entity.RecordNo = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RecordNo);
			}
		}
	}
}
}
