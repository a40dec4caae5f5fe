/*
 * Binds a general-ledger memo record to the UI through write-through properties covering sender,
 * recipient, role, note type, title, message, voucher and reply flag. Each setter updates the
 * wrapped Entity, marks the wrapper dirty only when the value actually changes and then raises its
 * notification. With no Entity, reads return type defaults and writes do nothing. Whether two memo
 * view models are equal is decided by GeneralLedgerMemoId alone, through the typed Equals overload
 * at the end.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System; 


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class GeneralLedgerMemoMainViewModel : BaseEntityWrapper<GeneralLedgerMemoMain>
	{
		/// <summary>
		/// Supplies no entity, leaving construction to the base wrapper's parameterless
		/// constructor.
		/// </summary>
		public GeneralLedgerMemoMainViewModel() { }
		/// <summary>
		/// Passes the entity and context to the base with three fixed flags (false, true, true), so
		/// the caller cannot choose how dirty marking starts. Their meaning lives in
		/// BaseEntityWrapper.
		/// </summary>
		public GeneralLedgerMemoMainViewModel(GeneralLedgerMemoMain entity, INavigationContext context) : base(entity, context, false, true, true) { }
		public string AccoutingCompanyId
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.AccoutingCompanyId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.AccoutingCompanyId, value))
					{
						this.Entity.AccoutingCompanyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.AccoutingCompanyId);
				}
			}
		}
		
		public System.DateTime Date
		{
			get
			{
				// DateTime is a value type, so without an entity the getter returns
				// DateTime.MinValue rather than null.
				if (this.Entity == null) return default(System.DateTime);
				return this.Entity.Date;
			}
			set
			{
				if (this.Entity != null)
				{
					// Boxed DateTime values compare by ticks only. Assigning the same instant with
					// a different DateTimeKind is therefore not seen as a change and leaves the
					// wrapper clean.
					if (!object.Equals(this.Entity.Date, value))
					{
						this.Entity.Date = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Date);
				}
			}
		}
		
		public string FromUserId
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.FromUserId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FromUserId, value))
					{
						this.Entity.FromUserId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FromUserId);
				}
			}
		}
		
		public string FromUserName
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.FromUserName;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FromUserName, value))
					{
						this.Entity.FromUserName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.FromUserName);
				}
			}
		}
		
		/// <summary>
		/// This is the key that the typed Equals below compares, so editing it changes which memos
		/// this view model is considered equal to.
		/// </summary>
		public string GeneralLedgerMemoId
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.GeneralLedgerMemoId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.GeneralLedgerMemoId, value))
					{
						this.Entity.GeneralLedgerMemoId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.GeneralLedgerMemoId);
				}
			}
		}
		
		public System.Nullable<bool> IsReplyRequested
		{
			get
			{
				// Returns null, not false, when no entity is wrapped.
				if (this.Entity == null) return default(System.Nullable<bool>);
				return this.Entity.IsReplyRequested;
			}
			set
			{
				if (this.Entity != null)
				{
					// All three states are distinct here, so switching null to false, or false to
					// null, counts as a change and marks the wrapper dirty.
					if (!object.Equals(this.Entity.IsReplyRequested, value))
					{
						this.Entity.IsReplyRequested = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsReplyRequested);
				}
			}
		}
		
		public string MemoNoteTypeId
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.MemoNoteTypeId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.MemoNoteTypeId, value))
					{
						this.Entity.MemoNoteTypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.MemoNoteTypeId);
				}
			}
		}
		
		public string MemoNoteTypeName
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.MemoNoteTypeName;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.MemoNoteTypeName, value))
					{
						this.Entity.MemoNoteTypeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.MemoNoteTypeName);
				}
			}
		}
		
		public string Message
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.Message;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Message, value))
					{
						this.Entity.Message = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Message);
				}
			}
		}
		
		public string RoleIdentifier
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.RoleIdentifier;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.RoleIdentifier, value))
					{
						this.Entity.RoleIdentifier = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.RoleIdentifier);
				}
			}
		}
		
		public string RoleRoleName
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.RoleRoleName;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.RoleRoleName, value))
					{
						this.Entity.RoleRoleName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.RoleRoleName);
				}
			}
		}
		
		public string Title
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.Title;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Title, value))
					{
						this.Entity.Title = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Title);
				}
			}
		}
		
		public string ToUserId
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.ToUserId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ToUserId, value))
					{
						this.Entity.ToUserId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ToUserId);
				}
			}
		}
		
		public string ToUserName
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.ToUserName;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ToUserName, value))
					{
						this.Entity.ToUserName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ToUserName);
				}
			}
		}
		
		public string VoucherNumber
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.VoucherNumber;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VoucherNumber, value))
					{
						this.Entity.VoucherNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.VoucherNumber);
				}
			}
		}
		/// <summary>
		/// Two memo view models are equal when their GeneralLedgerMemoId strings match, whatever
		/// their other fields hold. With two arguments, Equals resolves to the static
		/// object.Equals, so two view models whose ids are both null also compare equal. This is an
		/// overload, not an override, so Equals(object) is unaffected.
		/// </summary>
		public bool Equals(GeneralLedgerMemoMainViewModel vm)
		{
		    return Equals(vm.GeneralLedgerMemoId, this.GeneralLedgerMemoId);
		}

    }
}
