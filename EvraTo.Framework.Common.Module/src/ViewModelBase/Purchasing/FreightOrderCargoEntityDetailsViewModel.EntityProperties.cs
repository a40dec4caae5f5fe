/*
 * Declares the string and company properties of the freight order cargo wrapper, together with
 * order status, order priority and the constructors. Every entity-backed getter returns null when
 * no entity is wrapped, and its setter then does nothing. With an entity, a setter compares old
 * and new values with object.Equals, writes and calls AddConditionalIsDirty on a difference, and
 * raises PropertyChanged in every case. The constructors differ in whether they wrap a given
 * entity or create a new one, and in the isStartMarkingDirty flag they pass on.
 */
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	/// <summary>
	/// Wraps a freight order's cargo details. Entity-backed properties mark dirty only when the
	/// value actually differs. OrderStatus and OrderPriority are held on the wrapper only and never
	/// reach the entity.
	/// </summary>
	public partial class FreightOrderCargoEntityDetailsViewModel : BaseEntityWrapper<FreightOrderCargoEntityDetails>
	{
        /// <summary>
        /// String comparison through object.Equals is ordinal and case-sensitive, so a change of
        /// letter case alone marks the entity dirty, and null and an empty string count as
        /// different.
        /// </summary>
        public string OrdOrderName
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.OrdOrderName;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.OrdOrderName, value))
					{
						this.Entity.OrdOrderName = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.OrdOrderName);
				}
			}
		}

		public string AccId
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.AccId;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.AccId, value))
					{
						this.Entity.AccId = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.AccId);
				}
			}
		}

		/// <summary>
		/// Stored exactly as given; this setter applies no case normalisation, so different casings
		/// of the same code are different values.
		/// </summary>
		public string BaseCurrency
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.BaseCurrency;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.BaseCurrency, value))
					{
						this.Entity.BaseCurrency = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.BaseCurrency);
				}
			}
		}

		public string AccountCodeDescription
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.AccountCodeDescription;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.AccountCodeDescription, value))
					{
						this.Entity.AccountCodeDescription = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.AccountCodeDescription);
				}
			}
		}

		/// <summary>
		/// Written straight to the entity; the Company object below is not updated when this
		/// identifier changes.
		/// </summary>
		public string CoyId
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.CoyId;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CoyId, value))
					{
						this.Entity.CoyId = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.CoyId);
				}
			}
		}

		public string OrdOrderNo
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.OrdOrderNo;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.OrdOrderNo, value))
					{
						this.Entity.OrdOrderNo = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.OrdOrderNo);
				}
			}
		}

		/// <summary>
		/// Change detection uses CompanyInfoDetail's own Equals. Without an override, any different
		/// instance counts as a change. Edits made inside the current Company object bypass this
		/// setter and mark nothing dirty.
		/// </summary>
		public CompanyInfoDetail Company
		{
			get
			{
				CompanyInfoDetail result;
				if (this.Entity != null)
				{
					result = this.Entity.Company;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Company, value))
					{
						this.Entity.Company = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<CompanyInfoDetail>(() => this.Company);
				}
			}
		}

		/// <summary>
		/// Set raises PropertyChanged only when the value differs, unlike the entity-backed
		/// setters, which raise on every set. The value is the enum's default until first assigned.
		/// </summary>
		public PurchaseOrderStatus OrderStatus
		{
			get
			{
				return this._orderStatus;
			}
			set
			{
				this.Set<PurchaseOrderStatus>(() => this.OrderStatus, ref this._orderStatus, value);
			}
		}

		/// <summary>
		/// Handled like OrderStatus: kept in a wrapper field, with notification only on a real
		/// change.
		/// </summary>
		public PurchaseOrderPriority OrderPriority
		{
			get
			{
				return this._orderPriority;
			}
			set
			{
				this.Set<PurchaseOrderPriority>(() => this.OrderPriority, ref this._orderPriority, value);
			}
		}
		/// <summary>
		/// Wraps the caller's entity unchanged and turns on dirty marking from the start.
		/// </summary>
		public FreightOrderCargoEntityDetailsViewModel(FreightOrderCargoEntityDetails entity, INavigationContext context)
		: this(entity, context, true)
		{
		}

		/// <summary>
		/// Default dirty tracking comes from the two-argument overload, which passes true.
		/// </summary>
		public FreightOrderCargoEntityDetailsViewModel(FreightOrderCargoEntityDetails entity, INavigationContext context, bool isStartMarkingDirty)
		: base(entity, context, false, isStartMarkingDirty)
		{
		}

		/// <summary>
		/// Delegates with isStartMarkingDirty true and ends in the overload that creates a new
		/// entity.
		/// </summary>
		public FreightOrderCargoEntityDetailsViewModel(INavigationContext context)
		: this(context, true)
		{
		}

		/// <summary>
		/// Passes true as the base's third argument for the new entity, where the overloads that
		/// take an existing entity pass false.
		/// </summary>
		public FreightOrderCargoEntityDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
		: base(new FreightOrderCargoEntityDetails(), context, true, isStartMarkingDirty)
		{
		}

		/// <summary>
		/// Gives the base no entity or context. Entity-backed properties return null, and sets are
		/// ignored, until the base has an entity.
		/// </summary>
		public FreightOrderCargoEntityDetailsViewModel()
		{
		}
	}
}
