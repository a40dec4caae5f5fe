/*
 * Wraps a general-ledger note record as bindable write-through properties and adds a single hook
 * that fires when the note text changes. A caller registers the hook with ActionOnNotesChanged.
 * From then on, the Notes setter stores a differing value, marks the wrapper dirty, runs the hook,
 * and only then raises the Notes notification. The other properties follow the plain pattern, and
 * equality between two note view models rests on LgnId alone.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using System; 
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class GeneralLedgerNotesMainViewModel : BaseEntityWrapper<GeneralLedgerNotesMain>
	{
        public GeneralLedgerNotesMainViewModel()
        {
        }

        /// <summary>
        /// Forwards only the entity and the context, so the base constructor's remaining behaviour
        /// decides how dirty tracking starts.
        /// </summary>
        public GeneralLedgerNotesMainViewModel(GeneralLedgerNotesMain entity, INavigationContext context)
            : base(entity, context)
        {
        }

		/// <summary>
		/// Holds one handler. It is null until ActionOnNotesChanged is called, and OnNotesChanged
		/// skips the call while it stays null.
		/// </summary>
		private System.Action _onNotesChanged;

		/// <summary>
		/// Sets the handler run whenever the notes change.
		/// </summary>
		public void ActionOnNotesChanged(System.Action onNotesChanged)
		{
			// Assignment replaces rather than adds, so registering a second handler drops the
			// first, and passing null switches the hook off.
			_onNotesChanged = onNotesChanged;
		}
		
		public string AccountingCompanyId
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.AccountingCompanyId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.AccountingCompanyId, value))
					{
						this.Entity.AccountingCompanyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.AccountingCompanyId);
				}
			}
		}
		
		public string CreatedBy
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.CreatedBy;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CreatedBy, value))
					{
						this.Entity.CreatedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CreatedBy);
				}
			}
		}
		
		public System.DateTime CreatedOn
		{
			get
			{
				if (this.Entity == null) return default(System.DateTime);
				return this.Entity.CreatedOn;
			}
			set
			{
				if (this.Entity != null)
				{
					// Ticks-based comparison means the same instant with a different Kind is not a
					// change.
					if (!object.Equals(this.Entity.CreatedOn, value))
					{
						this.Entity.CreatedOn = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CreatedOn);
				}
			}
		}
		
		public string LgnId
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.LgnId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.LgnId, value))
					{
						this.Entity.LgnId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.LgnId);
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
					if (!object.Equals(this.Entity.Notes, value))
					{
				this.Entity.Notes = value;
						AddConditionalIsDirty();
						// Runs only on a real change, and before RaisePropertyChanged. The handler
						// therefore already sees the new text in Entity.Notes while bound
						// listeners have not yet been told. Assigning the same text twice calls
						// the handler once.
						OnNotesChanged();
					}
					RaisePropertyChanged(() => this.Notes);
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

		
		public string UpdatedBy
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.UpdatedBy;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.UpdatedBy, value))
					{
						this.Entity.UpdatedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.UpdatedBy);
				}
			}
		}
		
		public System.DateTime UpdatedOn
		{
			get
			{
				if (this.Entity == null) return default(System.DateTime);
				return this.Entity.UpdatedOn;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.UpdatedOn, value))
					{
						this.Entity.UpdatedOn = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.UpdatedOn);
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
		/// Called only from the Notes setter, so changes to any other property, such as UpdatedOn
		/// or UpdatedBy, never reach the handler.
		/// </summary>
		private void OnNotesChanged()
		{
			if (_onNotesChanged != null)
			{
				_onNotesChanged();
			}
		}

		/// <summary>
		/// Compares LgnId strings only, so two view models over different entity instances with the
		/// same id are equal, and two with null ids are equal as well.
		/// </summary>
		public bool Equals(GeneralLedgerNotesMainViewModel vm)
		{
		    return Equals(vm.LgnId, this.LgnId);
		}
    }
}
