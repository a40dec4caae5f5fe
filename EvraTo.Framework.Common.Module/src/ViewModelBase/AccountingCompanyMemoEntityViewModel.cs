/*
 * Exposes each column and related entity of the wrapped AccountingCompanyMemoEntity as a bindable
 * property that reads from and writes into that entity. Every property follows one pattern. The
 * getter returns the entity's value, or the type's default when no entity is set. The setter does
 * nothing without an entity; otherwise it writes and calls AddConditionalIsDirty only when the
 * value differs, then raises PropertyChanged. The entity held by the base wrapper is the only
 * state, and no copy is kept here.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows.Threading;
using System.ComponentModel.DataAnnotations;
using EvraTo.DataServices.Shared.Contracts.UserRole;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Adds no fields of its own, so every property reports whatever entity the base currently
	/// holds.
	/// </summary>
	public class AccountingCompanyMemoEntityViewModel : BaseEntityWrapper<AccountingCompanyMemoEntity>
	{
		public System.DateTime AcmDate
		{
			get
			{
				// With no entity this yields DateTime.MinValue rather than failing, so a view
				// bound before the entity is assigned shows that value.
				return this.Entity != null ? this.Entity.AcmDate : default(System.DateTime);
			}
			set
			{
				// Without an entity the assignment is dropped and no change notification is
				// raised.
				if (this.Entity != null)
				{
					// DateTime equality compares ticks and ignores Kind, so assigning the same
					// instant as Local instead of Unspecified counts as equal and leaves the dirty
					// state alone.
					if (!object.Equals(this.Entity.AcmDate, value))
					{
						this.Entity.AcmDate = value;
						this.AddConditionalIsDirty();
					}
					// Raised even when the value was unchanged, so a binding that pushed an equal
					// value still refreshes; only the dirty mark is conditional.
					this.RaisePropertyChanged(() => this.AcmDate);
				}
			}
		}
		public string AcmFrom
		{
			get
			{
				return this.Entity != null ? this.Entity.AcmFrom : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// String equality here is ordinal and case-sensitive, so "abc" to "ABC" counts
					// as an edit, and null and "" differ, so clearing a field from null to "" also
					// marks it dirty.
					if (!object.Equals(this.Entity.AcmFrom, value))
					{
						this.Entity.AcmFrom = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AcmFrom);
				}
			}
		}
		public string AcmId
		{
			get
			{
				return this.Entity != null ? this.Entity.AcmId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.AcmId, value))
					{
						this.Entity.AcmId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AcmId);
				}
			}
		}
		public string AcmMessage
		{
			get
			{
				return this.Entity != null ? this.Entity.AcmMessage : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.AcmMessage, value))
					{
						this.Entity.AcmMessage = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AcmMessage);
				}
			}
		}
		public System.Nullable<System.Int32> AcmReplied
		{
			get
			{
				// The fallback is null rather than 0, so a missing entity and an entity with no
				// reply value read the same.
				return this.Entity != null ? this.Entity.AcmReplied : default(System.Nullable<System.Int32>);
			}
			set
			{
				if (this.Entity != null)
				{
					// A Nullable without a value boxes to null, so null to null compares equal
					// while null to 0 does not and marks the wrapper dirty.
					if (!object.Equals(this.Entity.AcmReplied, value))
					{
						this.Entity.AcmReplied = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AcmReplied);
				}
			}
		}
		public string AcmTitle
		{
			get
			{
				return this.Entity != null ? this.Entity.AcmTitle : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.AcmTitle, value))
					{
						this.Entity.AcmTitle = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AcmTitle);
				}
			}
		}
		public string AcmTo
		{
			get
			{
				return this.Entity != null ? this.Entity.AcmTo : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.AcmTo, value))
					{
						this.Entity.AcmTo = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AcmTo);
				}
			}
		}
		public string AcmUpdatedBy
		{
			get
			{
				return this.Entity != null ? this.Entity.AcmUpdatedBy : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.AcmUpdatedBy, value))
					{
						this.Entity.AcmUpdatedBy = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AcmUpdatedBy);
				}
			}
		}
		public System.DateTime AcmUpdatedOn
		{
			get
			{
				return this.Entity != null ? this.Entity.AcmUpdatedOn : default(System.DateTime);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.AcmUpdatedOn, value))
					{
						this.Entity.AcmUpdatedOn = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AcmUpdatedOn);
				}
			}
		}
		public string CoyId
		{
			get
			{
				return this.Entity != null ? this.Entity.CoyId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CoyId, value))
					{
						this.Entity.CoyId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.CoyId);
				}
			}
		}
		public string MntId
		{
			get
			{
				return this.Entity != null ? this.Entity.MntId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.MntId, value))
					{
						this.Entity.MntId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.MntId);
				}
			}
		}
		public string RoleIdentifier
		{
			get
			{
				return this.Entity != null ? this.Entity.RoleIdentifier : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.RoleIdentifier, value))
					{
						this.Entity.RoleIdentifier = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.RoleIdentifier);
				}
			}
		}
		public System.Guid Rowguid
		{
			get
			{
				return this.Entity != null ? this.Entity.Rowguid : default(System.Guid);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Rowguid, value))
					{
						this.Entity.Rowguid = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Rowguid);
				}
			}
		}
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.MemoNoteTypeEntity MemoNoteType
		{
			get
			{
				return this.Entity != null ? this.Entity.MemoNoteType : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// For related entities object.Equals is true for the same reference and
					// otherwise defers to the entity type's own Equals, so whether assigning an
					// equivalent instance marks the wrapper dirty depends on that type.
					if (!object.Equals(this.Entity.MemoNoteType, value))
					{
						this.Entity.MemoNoteType = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.MemoNoteType);
				}
			}
		}
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.RoleEntity Role
		{
			get
			{
				return this.Entity != null ? this.Entity.Role : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Role, value))
					{
						this.Entity.Role = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Role);
				}
			}
		}
		public bool ByPassAutoAuditing
		{
			get
			{
				// Returns false when no entity is set, which a caller can't tell apart from a flag
				// that is set to false.
				return this.Entity != null ? this.Entity.ByPassAutoAuditing : default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ByPassAutoAuditing, value))
					{
						this.Entity.ByPassAutoAuditing = value;
						// Changing this flag goes through the same dirty check as the data
						// columns, so toggling it alone can make the wrapper dirty.
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ByPassAutoAuditing);
				}
			}
		}
	}
}
