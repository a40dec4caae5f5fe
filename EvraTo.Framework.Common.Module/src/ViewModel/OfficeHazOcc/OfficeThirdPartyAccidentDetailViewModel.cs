/*
 * Wraps an OfficeThirdPartyAccidentDetail entity for data binding. Each property reads from and
 * writes to the wrapped Entity. A write runs a Changing hook, stores the value only if it differs,
 * flags the wrapper dirty, runs a Changed hook and then raises a property-change notification. The
 * constructor starts from a fresh, empty entity and runs the creation and initialisation hooks.
 * Saving hands the entity to the hazard-occurrence data service, and CreateValidations registers
 * required-field rules for the names, date of birth and address.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


//
// Entity Properties
//
namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
	/// <summary>
	/// WPF ViewModel wrapper class for OfficeThirdPartyAccidentDetail model.
	/// </summary>
	public partial class OfficeThirdPartyAccidentDetailViewModel : BaseEntityWrapper<OfficeThirdPartyAccidentDetail>
	{
		/// <summary>
		/// Gets or sets the IMRId value.
		/// <para />
		/// </summary>
		public string ImrId
		{
			// Returns null while no entity is wrapped.
			get { return this.Entity?.ImrId; }
			set
			{
				// With no entity the assignment is silently dropped, and no change notification is
				// raised.
				if (this.Entity != null)
				{
					// The hook gets the value by reference, so a partial implementation can
					// normalise or replace it before it is compared and stored. If no part of the
					// class gives the hook a body, the call does nothing.
					this.OnImrIdChanging(ref value);
					// The static object.Equals treats two nulls as equal and tolerates null on
					// either side. For example, setting "A" over "A" skips both dirty marking and
					// the Changed hook.
					if (!Equals(this.Entity.ImrId, value))
					{
						this.Entity.ImrId = value;
						AddConditionalIsDirty();
						this.OnImrIdChanged();
					}
					// This is raised even when the value did not change, so a binding re-reads the
					// stored value after a Changing hook has altered the input.
					RaisePropertyChanged(() => ImrId);
				}
			}
		}
		/// <summary>
		/// Gets or sets the IDAID value.
		/// <para />
		/// </summary>
		public string IdaId
		{
			get { return this.Entity?.IdaId; }
			set
			{
				if (this.Entity != null)
				{
					this.OnIdaIdChanging(ref value);
					if (!Equals(this.Entity.IdaId, value))
					{
						this.Entity.IdaId = value;
						AddConditionalIsDirty();
						this.OnIdaIdChanged();
					}
					RaisePropertyChanged(() => IdaId);
				}
			}
		}
		/// <summary>
		/// Gets or sets the FirstName value.
		/// <para />
		/// </summary>
		public string FirstName
		{
			get { return this.Entity?.FirstName; }
			set
			{
				if (this.Entity != null)
				{
					this.OnFirstNameChanging(ref value);
					if (!Equals(this.Entity.FirstName, value))
					{
						this.Entity.FirstName = value;
						AddConditionalIsDirty();
						this.OnFirstNameChanged();
					}
					RaisePropertyChanged(() => FirstName);
				}
			}
		}
		/// <summary>
		/// Gets or sets the LastName value.
		/// <para />
		/// </summary>
		public string LastName
		{
			get { return this.Entity?.LastName; }
			set
			{
				if (this.Entity != null)
				{
					this.OnLastNameChanging(ref value);
					if (!Equals(this.Entity.LastName, value))
					{
						this.Entity.LastName = value;
						AddConditionalIsDirty();
						this.OnLastNameChanged();
					}
					RaisePropertyChanged(() => LastName);
				}
			}
		}
		/// <summary>
		/// Gets or sets the DateOfBirth value.
		/// <para />
		/// </summary>
		public DateTime? DateOfBirth
		{
			// Yields null both when no entity is wrapped and when the entity holds no date.
			get { return this.Entity == null ? default(DateTime?) : this.Entity.DateOfBirth; }
			set
			{
				if (this.Entity != null)
				{
					this.OnDateOfBirthChanging(ref value);
					// Nullable dates compare by value here, so null over null, or the same date
					// again, counts as unchanged.
					if (!Equals(this.Entity.DateOfBirth, value))
					{
						this.Entity.DateOfBirth = value;
						AddConditionalIsDirty();
						this.OnDateOfBirthChanged();
					}
					RaisePropertyChanged(() => DateOfBirth);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Nationality value.
		/// <para />
		/// </summary>
		public string Nationality
		{
			get { return this.Entity?.Nationality; }
			set
			{
				if (this.Entity != null)
				{
					this.OnNationalityChanging(ref value);
					if (!Equals(this.Entity.Nationality, value))
					{
						this.Entity.Nationality = value;
						AddConditionalIsDirty();
						this.OnNationalityChanged();
					}
					RaisePropertyChanged(() => Nationality);
				}
			}
		}
		/// <summary>
		/// Gets or sets the PassportNumber value.
		/// <para />
		/// </summary>
		public string PassportNumber
		{
			get { return this.Entity?.PassportNumber; }
			set
			{
				if (this.Entity != null)
				{
					this.OnPassportNumberChanging(ref value);
					if (!Equals(this.Entity.PassportNumber, value))
					{
						this.Entity.PassportNumber = value;
						AddConditionalIsDirty();
						this.OnPassportNumberChanged();
					}
					RaisePropertyChanged(() => PassportNumber);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Address value.
		/// <para />
		/// </summary>
		public string Address
		{
			get { return this.Entity?.Address; }
			set
			{
				if (this.Entity != null)
				{
					this.OnAddressChanging(ref value);
					if (!Equals(this.Entity.Address, value))
					{
						this.Entity.Address = value;
						AddConditionalIsDirty();
						this.OnAddressChanged();
					}
					RaisePropertyChanged(() => Address);
				}
			}
		}
		/// <summary>
		/// Gets or sets the BookNumber value.
		/// <para />
		/// </summary>
		public string BookNumber
		{
			get { return this.Entity?.BookNumber; }
			set
			{
				if (this.Entity != null)
				{
					this.OnBookNumberChanging(ref value);
					if (!Equals(this.Entity.BookNumber, value))
					{
						this.Entity.BookNumber = value;
						AddConditionalIsDirty();
						this.OnBookNumberChanged();
					}
					RaisePropertyChanged(() => BookNumber);
				}
			}
		}
		/// <summary>
		/// Gets or sets the InjuryDetail value.
		/// <para />
		/// </summary>
		public string InjuryDetail
		{
			get { return this.Entity?.InjuryDetail; }
			set
			{
				if (this.Entity != null)
				{
					this.OnInjuryDetailChanging(ref value);
					if (!Equals(this.Entity.InjuryDetail, value))
					{
						this.Entity.InjuryDetail = value;
						AddConditionalIsDirty();
						this.OnInjuryDetailChanged();
					}
					RaisePropertyChanged(() => InjuryDetail);
				}
			}
		}
		/// <summary>
		/// Gets or sets the ParentReportId value.
		/// <para />
		/// </summary>
		public string ParentReportId
		{
			get { return this.Entity?.ParentReportId; }
			set
			{
				if (this.Entity != null)
				{
					this.OnParentReportIdChanging(ref value);
					if (!Equals(this.Entity.ParentReportId, value))
					{
						this.Entity.ParentReportId = value;
						AddConditionalIsDirty();
						this.OnParentReportIdChanged();
					}
					RaisePropertyChanged(() => ParentReportId);
				}
			}
		}
		/// <summary>
		/// Creates a new WPF ViewModel wrapper instance for OfficeThirdPartyAccidentDetail model.
		/// </summary>
		public OfficeThirdPartyAccidentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new OfficeThirdPartyAccidentDetail(), context, true, isStartMarkingDirty, true)
		{
			// OnCreated runs before OnInitialised, and both run after the base constructor has
			// received the new, empty entity.
			this.OnCreated();
			this.OnInitialised();
		}



		/// <summary>
		/// Saves current entity to database.
		/// </summary>
		protected override Task<UpdateResponse<OfficeThirdPartyAccidentDetail>> ExecuteSave(OfficeThirdPartyAccidentDetail entity, CancellationToken token)
		{
			// The service task is returned without awaiting, so its failures and cancellations
			// reach whoever awaits ExecuteSave. The token is passed straight through.
			return this.VMService.DataService.VesselHazoccService.SaveOfficeThirdPartyAccidentDetail(entity, token);
		}

		/// <summary>
		/// Each rule pairs a property with a function that returns a message when the rule fails
		/// and an empty string when it passes.
		/// </summary>
		private void CreateValidations()
		{
			// IsNullOrWhiteSpace rejects null, "" and "   " alike, so a last name made only of
			// spaces fails this rule.
			this.AddPropertyValidation(() => LastName, () => string.IsNullOrWhiteSpace(LastName) ? "Last name cannot be blank." : string.Empty);
			this.AddPropertyValidation(() => FirstName, () => string.IsNullOrWhiteSpace(FirstName) ? "First name cannot be blank." : string.Empty);
			// The pattern after HasValue re-tests the same value, so the rule passes exactly when
			// a date is set. A null date yields the message.
			this.AddPropertyValidation(() => DateOfBirth, () => DateOfBirth.HasValue && DateOfBirth is var tmpVar && tmpVar.HasValue ? string.Empty : "Date of birth cannot be blank.");
			// As with the names, an address of only whitespace is treated as blank.
			this.AddPropertyValidation(() => Address, () => string.IsNullOrWhiteSpace(Address) ? "Address cannot be blank" : string.Empty);
		}

		/// <summary>
		/// Each Changing hook runs before the comparison and may rewrite the incoming value. Each
		/// Changed hook runs only after the entity field is updated and the wrapper marked dirty.
		/// </summary>
		partial void OnImrIdChanging(ref string value);
		partial void OnImrIdChanged();
		partial void OnIdaIdChanging(ref string value);
		partial void OnIdaIdChanged();
		partial void OnFirstNameChanging(ref string value);
		partial void OnFirstNameChanged();
		partial void OnLastNameChanging(ref string value);
		partial void OnLastNameChanged();
		/// <summary>
		/// Because the value is a nullable date passed by reference, an implementation of this hook
		/// could also clear it to null before it is stored.
		/// </summary>
		partial void OnDateOfBirthChanging(ref DateTime? value);
		partial void OnDateOfBirthChanged();
		partial void OnNationalityChanging(ref string value);
		partial void OnNationalityChanged();
		partial void OnPassportNumberChanging(ref string value);
		partial void OnPassportNumberChanged();
		partial void OnAddressChanging(ref string value);
		partial void OnAddressChanged();
		partial void OnBookNumberChanging(ref string value);
		partial void OnBookNumberChanged();
		partial void OnInjuryDetailChanging(ref string value);
		partial void OnInjuryDetailChanged();
		partial void OnParentReportIdChanging(ref string value);
		partial void OnParentReportIdChanged();
	}
}
