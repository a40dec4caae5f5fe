/*
 * Wraps an FNHOBDefaultCustomersDetails entity for editing. Each property writes through to the
 * entity, marks it dirty only on a real change, and raises a change notification. Both
 * entity-taking constructors run OnInitialised. It builds a company lookup pre-selected from the
 * entity's customer company, whose selections flow into CompanyLookup_SelectedItemChanged to set
 * or clear the three customer fields together. It then adds rules that require a customer company
 * id and a schedule day in 1–31. The parameterless constructor skips OnInitialised, so that
 * instance has no lookup and no rules.
 */
#region Using

using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

#endregion


namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
	public partial class FNHOBDefaultCustomersDetailsViewModel : BaseEntityWrapper<FNHOBDefaultCustomersDetails>
	{
		#region Fields 
		/// <summary>
		/// Holds the lookup that OnInitialised creates. It stays null for an instance made with the
		/// parameterless constructor.
		/// </summary>
		private CompanyLookupControlViewModel _companyLookup;



		#endregion

		#region Properties

		/// <summary>
		/// Setter marks dirty only on a real change; range 1–31 is enforced by validation, not
		/// here, so out-of-range values are stored.
		/// </summary>
		public int? ScheduleDayOfMonth
		{
			get
			{
				return this.Entity == null
					? default(int?)
					: this.Entity.ScheduleDayOfMonth;
			}
			set
			{
				if (this.Entity != null)
				{
					// Equals on the boxed nullable treats null and null as equal, so assigning the
					// current value, including null, leaves the dirty state alone.
					if (!Equals(this.Entity.ScheduleDayOfMonth, value))
					{
						this.Entity.ScheduleDayOfMonth = value;
						this.AddConditionalIsDirty();
					}
					// Raised on every set while an entity exists, even when nothing changed. With
					// no entity, the whole set is silently dropped.
					this.RaisePropertyChanged(() => this.ScheduleDayOfMonth);
				}
			}
		}

		#endregion


		#region PRIVATE METHODS 


		/// <summary>
		/// Each customer setter marks dirty only when its value differs, so re-selecting the same
		/// company changes nothing but still raises notifications.
		/// </summary>
		private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
		{
			// Clearing or picking an item without a company id nulls id, name and accounting
			// company together.
			if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
			{
				this.CustomerCompanyId = selectedItem.Entity.CompanyId;
				this.CustomerCompanyName = selectedItem.Entity.CompanyName;
				this.CustomerCoyId = selectedItem.Entity.AccountingCompanyId;
			}
			else
			{
				this.CustomerCompanyId = null;
				this.CustomerCompanyName = null;
				this.CustomerCoyId = null;
			}
		}

		private void AddValidationRules()
		{
			AddPropertyValidation(() => CustomerCompanyName, () =>
			{
				// Checks the id rather than the displayed name, so a typed name with no chosen
				// company still fails.
				return string.IsNullOrWhiteSpace(CustomerCompanyId) ? "Customer company cannot be blank." : null;
			});

			// Traced: null gives the blank message, 0 or 32 give the range message, and 15 gives
			// null. No month-length check exists, so 31 passes for every month.
			AddPropertyValidation(() => ScheduleDayOfMonth, () =>
			{
				if (!ScheduleDayOfMonth.HasValue)
				{
					return "Schedule day of month cannot be blank.";
				}
				else if (ScheduleDayOfMonth.Value < 1 || ScheduleDayOfMonth.Value > 31)
				{
					return "Schedule day of month should have a value between 1 and 31.";
				}

				return null;
			});

		}

		/// <summary>
		/// Initialize ViewModel
		/// </summary>
		private void OnInitialised()
		{
            // Pre-selection reads the entity's current values. A null or whitespace id gives a
            // null SelectedItem, so the lookup starts empty. Otherwise the item carries only id
            // and name, not the accounting company id.
            this.CompanyLookup = new CompanyLookupControlViewModel(this.NavigationContext,
				new CompanyLookupParameters
				{
					CompanyTypes = new System.Collections.Generic.List<CompanyTypeEnum>
					{
						CompanyTypeEnum.AccountingCompany,
						CompanyTypeEnum.Client,
						CompanyTypeEnum.Entity,
						CompanyTypeEnum.FleetUHRN
					},
					FetchOnlyActivatedAccountingCompanies = true,
					ShowCredit = true,
					SelectedItem = string.IsNullOrWhiteSpace(CustomerCompanyId)
						? null
						: new CompanySearchResponse
						{
							CompanyId = this.CustomerCompanyId,
							CompanyName = this.CustomerCompanyName
						}
				}, this.CompanyLookup_SelectedItemChanged,false);

			// Rules are added after the lookup exists, so the initial selection does not trigger
			// validation of a half-built model.
			this.AddValidationRules();
		}

		#endregion

        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                _companyLookup = value;
                RaisePropertyChanged(() => CompanyLookup);
            }
        }

        /// <summary>
        /// This id, not the displayed name, is what the customer company rule tests. The lookup
        /// callback writes it together with name and accounting company.
        /// </summary>
        public string CustomerCompanyId
        {
            get { return Entity != null ? Entity.CustomerCompanyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerCompanyId, value))
                    {
                        Entity.CustomerCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustomerCompanyId);
                }
            }
        }

        /// <summary>
        /// Filled from the lookup's AccountingCompanyId. No rule checks it, so it can stay null
        /// while a customer company is set.
        /// </summary>
        public string CustomerCoyId
        {
            get { return Entity != null ? Entity.CustomerCoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerCoyId, value))
                    {
                        Entity.CustomerCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustomerCoyId);
                }
            }
        }

        public string CustomerCompanyName
        {
            get { return Entity != null ? Entity.CustomerCompanyName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerCompanyName, value))
                    {
                        Entity.CustomerCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustomerCompanyName);
                }
            }
        }

		/// <summary>
		/// The overloads without the flag pass true for isStartMarkingDirty.
		/// </summary>
		public FNHOBDefaultCustomersDetailsViewModel(FNHOBDefaultCustomersDetails entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Differs from the new-entity constructor in the entity it wraps and in passing false
		/// rather than true as the third base argument.
		/// </summary>
		public FNHOBDefaultCustomersDetailsViewModel(FNHOBDefaultCustomersDetails entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		public FNHOBDefaultCustomersDetailsViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Wraps a new FNHOBDefaultCustomersDetails.
		/// </summary>
		public FNHOBDefaultCustomersDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new FNHOBDefaultCustomersDetails(), context, true, isStartMarkingDirty, true)
		{
			// Runs after the base constructor has set Entity, so the lookup's pre-selection reads
			// the freshly created entity's values.
			OnInitialised();
		}

		// important for XAML designer
		public FNHOBDefaultCustomersDetailsViewModel()
		{
		}

        /// <summary>
        /// Neither the lookup callback nor any validation rule touches this id, so only outside
        /// callers set it.
        /// </summary>
        public string SupplierCoyId
        {
            get { return Entity != null ? Entity.SupplierCoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SupplierCoyId, value))
                    {
                        Entity.SupplierCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCoyId);
                }
            }
        }
    }
}
