/*
 * Exposes every LandingFormCompanyDetail field as a bindable property and routes each set through
 * a per-field Changing hook, an equality test, a write with dirty marking and a Changed hook, then
 * PropertyChanged. Nine of the fields, LfcName, LfcAddr, LfcTown, LfcPostCode, CntId, LfcEmail,
 * LfcTelephone, LfcMobile and LfcFax, call RaiseExternalChanges from their Changed hook, while
 * LfcId, VesId, LfdId, MlaIdCompanyType and LfcDeleted only update the entity and notify. The
 * entity-taking constructors finish by calling OnInitialised, so validations are created after the
 * base constructor has run.
 */
using System;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;




namespace EvraTo.Framework.Common.Module.ViewModelBase.LandingForm
{
	/// <summary>
	/// Wraps a LandingFormCompanyDetail and writes each property through to Entity. With no Entity,
	/// getters return null or false and setters do nothing.
	/// </summary>
	public partial class LandingFormCompanyDetailViewModel: BaseEntityWrapper<LandingFormCompanyDetail>		
	{
		private void OnCreated() { }
		private void OnInitialised()
		{
			CreateValidations();
		}
		/// <summary>
		/// Each Changing hook receives the incoming value by ref and runs before the equality test,
		/// so a hook that rewrites it decides what is compared and stored. Changed hooks run only
		/// after a real change, after dirty marking. All Changing hooks are empty; only the Changed
		/// hooks of host-facing fields do anything.
		/// </summary>
		private void OnLfcIdChanging(ref string value) { }
		/// <summary>
		/// LfcId's Changed hook is empty, so a new id only marks the row dirty and refreshes LfcId.
		/// </summary>
		private void OnLfcIdChanged() { }
		private void OnVesIdChanging(ref string value) { }
		/// <summary>
		/// VesId and LfdId leave other views unnotified when they change; only their own bound
		/// property is refreshed.
		/// </summary>
		private void OnVesIdChanged() { }
		private void OnLfdIdChanging(ref string value) { }
		private void OnLfdIdChanged() { }
		private void OnLfcNameChanging(ref string value) { }
		private void OnLfcNameChanged()
		{
			// RaiseExternalChanges runs after the new value is in Entity and the dirty mark is
			// added, but before PropertyChanged for LfcName itself.
			RaiseExternalChanges();
		}
		private void OnLfcAddrChanging(ref string value) { }
		private void OnLfcAddrChanged()
		{
			// LfcAddr, LfcTown and LfcPostCode each raise external changes separately, so setting
			// all three in turn calls RaiseExternalChanges three times.
			RaiseExternalChanges();
		}
		private void OnLfcTownChanging(ref string value) { }
		private void OnLfcTownChanged()
		{
			RaiseExternalChanges();
		}
		private void OnLfcPostCodeChanging(ref string value) { }
		private void OnLfcPostCodeChanged()
		{
			RaiseExternalChanges();
		}
		private void OnCntIdChanging(ref string value) { }
		/// <summary>
		/// CntId is the only Id-named field whose change calls RaiseExternalChanges.
		/// </summary>
		private void OnCntIdChanged()
		{
			RaiseExternalChanges();
		}
		private void OnLfcEmailChanging(ref string value) { }
		private void OnLfcEmailChanged()
		{
			RaiseExternalChanges();
		}
		private void OnLfcTelephoneChanging(ref string value) { }
		private void OnLfcTelephoneChanged()
		{
			RaiseExternalChanges();
		}
		private void OnLfcMobileChanging(ref string value) { }
		private void OnLfcMobileChanged()
		{
			RaiseExternalChanges();
		}
		private void OnLfcFaxChanging(ref string value) { }
		private void OnLfcFaxChanged()
		{
			RaiseExternalChanges();
		}
		private void OnMlaIdCompanyTypeChanging(ref string value) { }
		private void OnMlaIdCompanyTypeChanged() { }
		private void OnLfcDeletedChanging(ref bool value) { }
		/// <summary>
		/// A change to LfcDeleted marks the wrapper dirty but raises nothing beyond its own
		/// PropertyChanged.
		/// </summary>
		private void OnLfcDeletedChanged() { }
		public string LfcId
		{
			get
			{
				return (Entity != null) ? this.Entity.LfcId : null;
			}
			set
			{
				if (Entity != null)
				{
					OnLfcIdChanging(ref value);
					// Dirty marking and OnLfcIdChanged run only for a different value;
					// PropertyChanged below is raised either way. Every property below follows
					// this pattern.
					if (!object.Equals(this.Entity.LfcId, value))
					{
						this.Entity.LfcId = value;
						this.AddConditionalIsDirty();
						OnLfcIdChanged();
					}
					RaisePropertyChanged(() => LfcId);
				}
			}
		}
		public string VesId
		{
			get
			{
				return (Entity != null) ? this.Entity.VesId : null;
			}
			set
			{
				if (Entity != null)
				{
					OnVesIdChanging(ref value);
					// VesId follows the same sequence; with its empty hooks, a changed value is
					// stored and marked dirty with nothing else run.
					if (!object.Equals(this.Entity.VesId, value))
					{
						this.Entity.VesId = value;
						this.AddConditionalIsDirty();
						OnVesIdChanged();
					}
					RaisePropertyChanged(() => VesId);
				}
			}
		}
		public string LfdId
		{
			get
			{
				return (Entity != null) ? this.Entity.LfdId : null;
			}
			set
			{
				if (Entity != null)
				{
					OnLfdIdChanging(ref value);
					if (!object.Equals(this.Entity.LfdId, value))
					{
						this.Entity.LfdId = value;
						this.AddConditionalIsDirty();
						OnLfdIdChanged();
					}
					RaisePropertyChanged(() => LfdId);
				}
			}
		}
		public string LfcName
		{
			get
			{
				return (Entity != null) ? this.Entity.LfcName : null;
			}
			set
			{
				if (Entity != null)
				{
					OnLfcNameChanging(ref value);
					// object.Equals uses string value equality: setting "A" over an equal "A" is
					// no change, but null over "" is a change that stores null and marks dirty.
					if (!object.Equals(this.Entity.LfcName, value))
					{
						this.Entity.LfcName = value;
						this.AddConditionalIsDirty();
						OnLfcNameChanged();
					}
					RaisePropertyChanged(() => LfcName);
				}
			}
		}
		public string LfcAddr
		{
			get
			{
				return (Entity != null) ? this.Entity.LfcAddr : null;
			}
			set
			{
				if (Entity != null)
				{
					OnLfcAddrChanging(ref value);
					if (!object.Equals(this.Entity.LfcAddr, value))
					{
						this.Entity.LfcAddr = value;
						this.AddConditionalIsDirty();
						OnLfcAddrChanged();
					}
					RaisePropertyChanged(() => LfcAddr);
				}
			}
		}
		public string LfcTown
		{
			get
			{
				return (Entity != null) ? this.Entity.LfcTown : null;
			}
			set
			{
				if (Entity != null)
				{
					OnLfcTownChanging(ref value);
					if (!object.Equals(this.Entity.LfcTown, value))
					{
						this.Entity.LfcTown = value;
						this.AddConditionalIsDirty();
						OnLfcTownChanged();
					}
					RaisePropertyChanged(() => LfcTown);
				}
			}
		}
		public string LfcPostCode
		{
			get
			{
				return (Entity != null) ? this.Entity.LfcPostCode : null;
			}
			set
			{
				if (Entity != null)
				{
					OnLfcPostCodeChanging(ref value);
					// With an empty hook the post code is stored exactly as given, with no
					// trimming or case change.
					if (!object.Equals(this.Entity.LfcPostCode, value))
					{
						this.Entity.LfcPostCode = value;
						this.AddConditionalIsDirty();
						OnLfcPostCodeChanged();
					}
					RaisePropertyChanged(() => LfcPostCode);
				}
			}
		}
		public string CntId
		{
			get
			{
				return (Entity != null) ? this.Entity.CntId : null;
			}
			set
			{
				if (Entity != null)
				{
					OnCntIdChanging(ref value);
					if (!object.Equals(this.Entity.CntId, value))
					{
						this.Entity.CntId = value;
						this.AddConditionalIsDirty();
						OnCntIdChanged();
					}
					RaisePropertyChanged(() => CntId);
				}
			}
		}
		public string LfcEmail
		{
			get
			{
				return (Entity != null) ? this.Entity.LfcEmail : null;
			}
			set
			{
				if (Entity != null)
				{
					OnLfcEmailChanging(ref value);
					// No format check happens in this setter; the email string is stored exactly
					// as given.
					if (!object.Equals(this.Entity.LfcEmail, value))
					{
						this.Entity.LfcEmail = value;
						this.AddConditionalIsDirty();
						OnLfcEmailChanged();
					}
					RaisePropertyChanged(() => LfcEmail);
				}
			}
		}
		public string LfcTelephone
		{
			get
			{
				return (Entity != null) ? this.Entity.LfcTelephone : null;
			}
			set
			{
				if (Entity != null)
				{
					// LfcTelephone and LfcMobile are separate fields, so changing both raises
					// external changes twice.
					OnLfcTelephoneChanging(ref value);
					if (!object.Equals(this.Entity.LfcTelephone, value))
					{
						this.Entity.LfcTelephone = value;
						this.AddConditionalIsDirty();
						OnLfcTelephoneChanged();
					}
					RaisePropertyChanged(() => LfcTelephone);
				}
			}
		}
		public string LfcMobile
		{
			get
			{
				return (Entity != null) ? this.Entity.LfcMobile : null;
			}
			set
			{
				if (Entity != null)
				{
					OnLfcMobileChanging(ref value);
					if (!object.Equals(this.Entity.LfcMobile, value))
					{
						this.Entity.LfcMobile = value;
						this.AddConditionalIsDirty();
						OnLfcMobileChanged();
					}
					RaisePropertyChanged(() => LfcMobile);
				}
			}
		}
		
		public string LfcFax
		{
			get
			{
				return (Entity != null) ? this.Entity.LfcFax : null;
			}
			set
			{
				if (Entity != null)
				{
					OnLfcFaxChanging(ref value);
					if (!object.Equals(this.Entity.LfcFax, value))
					{
						this.Entity.LfcFax = value;
						this.AddConditionalIsDirty();
						OnLfcFaxChanged();
					}
					RaisePropertyChanged(() => LfcFax);
				}
			}
		}
		public string MlaIdCompanyType
		{
			get
			{
				return (Entity != null) ? this.Entity.MlaIdCompanyType : null;
			}
			set
			{
				if (Entity != null)
				{
					OnMlaIdCompanyTypeChanging(ref value);
					if (!object.Equals(this.Entity.MlaIdCompanyType, value))
					{
						this.Entity.MlaIdCompanyType = value;
						// Storing a new MlaIdCompanyType marks dirty with no external
						// notification, unlike the fields whose Changed hooks call
						// RaiseExternalChanges.
						this.AddConditionalIsDirty();
						OnMlaIdCompanyTypeChanged();
					}
					RaisePropertyChanged(() => MlaIdCompanyType);
				}
			}
		}
		public bool LfcDeleted
		{
			get
			{
				// A missing Entity and a stored false both read as false, so callers cannot tell
				// the two apart from this getter.
				return (Entity != null) ? this.Entity.LfcDeleted : default(bool);
			}
			set
			{
				if (Entity != null)
				{
					OnLfcDeletedChanging(ref value);
					// Both bools are boxed and compared by value, so true over true is no change.
					if (!object.Equals(this.Entity.LfcDeleted, value))
					{
						this.Entity.LfcDeleted = value;
						this.AddConditionalIsDirty();
						OnLfcDeletedChanged();
					}
					RaisePropertyChanged(() => LfcDeleted);
				}
			}
		}
	
		/// <summary>
		/// Passes true for isStartMarkingDirty to the three-argument overload.
		/// </summary>
		public LandingFormCompanyDetailViewModel(LandingFormCompanyDetail entity, INavigationContext context)
			: this(entity, context, true) { }

		/// <summary>
		/// Wraps an existing entity; the new-entity constructor passes true where this one passes
		/// false.
		/// </summary>
		public LandingFormCompanyDetailViewModel(LandingFormCompanyDetail entity, INavigationContext context,
			bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			// Runs after the base constructor, which has already received the entity and context
			// by the time CreateValidations is called.
			OnInitialised();
		}

		/// <summary>
		/// Chains with isStartMarkingDirty true, the same default the entity overload uses.
		/// </summary>
		public LandingFormCompanyDetailViewModel(INavigationContext context)
			: this(context, true) { }

		/// <summary>
		/// Registers no validations.
		/// </summary>
		public LandingFormCompanyDetailViewModel() { }
	}
}
