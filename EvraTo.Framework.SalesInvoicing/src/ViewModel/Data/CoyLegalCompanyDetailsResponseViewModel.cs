/*
 * Wraps a CoyLegalCompanyDetailsResponseV2 entity so its fields can be bound and edited. Each
 * property reads through to the entity and falls back to null or the type default when there is no
 * entity. Each setter writes to the entity only when the value differs, flags the wrapper dirty
 * through AddConditionalIsDirty, and raises change notification. Constructors that take a
 * navigation context run OnInitialised, which builds a company lookup seeded from cmpId and
 * custCmpName and registers a rule that custCmpName must not be null. Picking a company in that
 * lookup calls back into this class, which writes the chosen id and name through the same setters.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
	public class CoyLegalCompanyDetailsResponseViewModel : BaseEntityWrapper<CoyLegalCompanyDetailsResponseV2>
	{
		#region Entity's Properties

		/// <summary>
		/// Every setter follows this pattern. With no Entity it does nothing, not even notify.
		/// Otherwise it writes and marks dirty only when static Equals reports a difference, and it
		/// raises notification either way. Equals copes with null on either side, so setting null
		/// over null marks nothing dirty.
		/// </summary>
		public int? ccId
		{
			get
			{
				return Entity?.ccId;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.ccId, value))
                    {
                        Entity.ccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ccId);
                }
            }
		}
		/// <summary>
		/// With no Entity this returns 0, which looks the same as a stored 0.
		/// </summary>
		public int versionId
		{
			get
			{
				return Entity != null ? Entity.versionId : default;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.versionId, value))
                    {
                        Entity.versionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => versionId);
                }
            }
		}
		public int schemaId
		{
			get
			{
				return Entity != null ? Entity.schemaId : default;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.schemaId, value))
                    {
                        Entity.schemaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => schemaId);
                }
            }
		}
		public int customerId
		{
			get
			{
				return Entity != null ? Entity.customerId : default;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.customerId, value))
                    {
                        Entity.customerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => customerId);
                }
            }
		}
		/// <summary>
		/// Returns false when there is no Entity, so a missing entity reads as inactive.
		/// </summary>
		public bool activeVersion
		{
			get
			{
				return Entity != null ? Entity.activeVersion : default;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.activeVersion, value))
                    {
                        Entity.activeVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => activeVersion);
                }
            }
		}
		/// <summary>
		/// With no Entity this returns DateTime.MinValue. DateTime equality compares ticks only, so
		/// assigning the same instant with a different Kind is not treated as a change.
		/// </summary>
		public DateTime createdOnUTC
		{
			get
			{
				return Entity != null ? Entity.createdOnUTC : default;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.createdOnUTC, value))
                    {
                        Entity.createdOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => createdOnUTC);
                }
            }
		}
		public string createdBy
		{
			get
			{
				return Entity?.createdBy;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.createdBy, value))
                    {
                        Entity.createdBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => createdBy);
                }
            }
		}
		public DateTime updatedOnUTC
		{
			get
			{
				return Entity != null ? Entity.updatedOnUTC : default;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.updatedOnUTC, value))
                    {
                        Entity.updatedOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => updatedOnUTC);
                }
            }
		}
		public string updatedBy
		{
			get
			{
				return Entity?.updatedBy;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.updatedBy, value))
                    {
                        Entity.updatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => updatedBy);
                }
            }
		}
		public bool isDeleted
		{
			get
			{
				return Entity != null ? Entity.isDeleted : default;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.isDeleted, value))
                    {
                        Entity.isDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => isDeleted);
                }
            }
		}
		public string coyId
		{
			get
			{
				return Entity?.coyId;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.coyId, value))
                    {
                        Entity.coyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => coyId);
                }
            }
		}
		public string legalCmpId
		{
			get
			{
				return Entity?.legalCmpId;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.legalCmpId, value))
                    {
                        Entity.legalCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => legalCmpId);
                }
            }
		}
		
		/// <summary>
		/// Seeds the company lookup at initialisation and is overwritten by the lookup callback
		/// whenever a company is selected.
		/// </summary>
		public string cmpId
		{
			get
			{
				return Entity?.cmpId;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.cmpId, value))
                    {
                        Entity.cmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => cmpId);
                }
            }
		}
		
		/// <summary>
		/// The only property with a validation rule. The lookup callback sets it to null when the
		/// selection is cleared.
		/// </summary>
		public string custCmpName
		{
			get
			{
				return Entity?.custCmpName;
			}
			set
			{
                if (Entity != null)
                {
                    if (!Equals(Entity.custCmpName, value))
                    {
                        Entity.custCmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => custCmpName);
                }
            }
		}
		#endregion
		#region Embedded ManyToOne member View Models

		/// <summary>
		/// Stays null unless a constructor that takes a context has run OnInitialised.
		/// </summary>
		private CompanyLookupControlViewModel _companyLookup;
		public CompanyLookupControlViewModel CompanyLookup
		{
			get
			{
				return _companyLookup;
			}
			set
			{
				// MvvmLight's Set skips the assignment and the notification when the new lookup
				// equals the current one.
				Set(() => CompanyLookup, ref _companyLookup, value);
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Wraps an existing entity (isNew false) and defaults isStartMarkingDirty to true.
		/// </summary>
		public CoyLegalCompanyDetailsResponseViewModel(CoyLegalCompanyDetailsResponseV2 entity, INavigationContext context)
			: this(entity, context, isStartMarkingDirty: true)
		{
		}

		public CoyLegalCompanyDetailsResponseViewModel(CoyLegalCompanyDetailsResponseV2 entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, isNew: false, isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnInitialised();
		}
		public CoyLegalCompanyDetailsResponseViewModel(INavigationContext context)
			: this(context, isStartMarkingDirty: true)
		{
        }

		/// <summary>
		/// Wraps a fresh entity, so cmpId and custCmpName are null and the lookup starts with an
		/// empty id and name. The required-name rule then reports blank until a company is picked.
		/// </summary>
		public CoyLegalCompanyDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new CoyLegalCompanyDetailsResponseV2(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnInitialised();
		}
		/// <summary>
		/// Skips OnInitialised, so CompanyLookup stays null and no validation rule is registered.
		/// </summary>
		public CoyLegalCompanyDetailsResponseViewModel()
		{
		}

		#endregion

		#region Methods

		private void OnInitialised()
		{
			// Reads the entity's current id and name to seed the lookup, then registers the rule.
			InitializeCompanyLookup(this.cmpId, this.custCmpName);
			AddValidationRules();
		}
		private void InitializeCompanyLookup(string companyId,string companyName)
		{
			// Restricts the search to the four listed company types and activated accounting
			// companies, and passes CompanyLookup_SelectedItemChanged as the selection callback.
			CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters()
			{
				CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Customer, CompanyTypeEnum.Branch, CompanyTypeEnum.AccountingCompany, CompanyTypeEnum.IndependentCommercialAgent },
				FetchOnlyActivatedAccountingCompanies = true,
				ShowCredit = true

			}, CompanyLookup_SelectedItemChanged, false);
			// Builds the selected item from the stored values so the lookup shows the existing
			// company before any search. For example, cmpId "C1" with custCmpName "N" produces an
			// item with CompanyId "C1" and CompanyName "N". If this assignment fires the callback,
			// the same values are written back, and the equality checks keep that from marking the
			// entity dirty.
			CompanyLookup.SelectedItem = new BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse>(new EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse() { CompanyId = companyId, CompanyName = companyName });
        }
		/// <summary>
		/// A selection with an entity copies both the id and the name. A null selection or a null
		/// Entity clears only custCmpName and leaves cmpId at its previous value, so the
		/// required-name rule reports the field as blank.
		/// </summary>
		private void CompanyLookup_SelectedItemChanged(BaseScrollItem<DataServices.Shared.Contracts.Common.CompanySearchResponse> selectedItem)
		{
            if (selectedItem != null && selectedItem.Entity != null)
            {
                cmpId = selectedItem.Entity.CompanyId;
                custCmpName = selectedItem.Entity.CompanyName;
            }
			else
			{
				custCmpName = null;
			}
		}
        private void AddValidationRules()
        {
			// Checks only for null, so an empty or whitespace name passes. A null result means the
			// value is valid.
			ValidationRules.Add(ObservableObject.GetPropertyName(() => custCmpName), () =>
			custCmpName == null ? "Customer Company cannot be blank." : null);

        }
        #endregion

    }
}
