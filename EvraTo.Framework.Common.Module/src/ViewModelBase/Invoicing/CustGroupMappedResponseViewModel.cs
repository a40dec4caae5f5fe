/*
 * Wraps a CustGroupMappedResponse entity for binding, exposing its customer company id,
 * description, accounting company id and GcmId as properties that write through to the entity.
 * Construction builds a company lookup whose selection handler copies the chosen company into the
 * three company properties, or clears them. One validation rule reports a blank company id. The
 * parameterless constructor skips this set-up, so the lookup stays null and no rule is registered.
 */
#region Using

using System;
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
	/// <summary>
	/// The view model for a CustGroupMappedResponse entity.
	/// </summary>
	public partial class CustGroupMappedResponseViewModel : BaseEntityWrapper<CustGroupMappedResponse>
	{
		#region Field

		/// <summary>
		/// Created in OnInitialised; stays null when the parameterless constructor is used.
		/// </summary>
		private CompanyLookupControlViewModel _companyLookup;

		/// <summary>
		/// Keeps the three company fields in step. A selection with a non-blank CompanyId copies
		/// the id, name and accounting company id. A null selection, a null entity or a blank id
		/// clears all three, so no stale value from an earlier pick survives.
		/// </summary>
		private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
		{
			if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
			{
				this.CustCmpId = selectedItem.Entity.CompanyId;
				this.CustCmpDesc = selectedItem.Entity.CompanyName;
				this.CustCmpCoyId = selectedItem.Entity.AccountingCompanyId;
			}
			else
			{
				this.CustCmpId = null;
				this.CustCmpDesc = null;
				this.CustCmpCoyId = null;
			}
		}

		private void AddValidationRules()
		{
			// The rule is registered against CustCmpDesc but tests CustCmpId, so the message
			// appears on the description property while only the id decides; for example, a null
			// id with description "X" still fails.
			AddPropertyValidation(() => CustCmpDesc, () =>
			{
				return string.IsNullOrWhiteSpace(CustCmpId) ? "Customer company cannot be blank." : null;
			});
		}

		/// <summary>
		/// initialize model
		/// </summary>
		private void OnInitialised()
		{
            // The lookup offers accounting companies, clients, entities and FleetUHRN companies,
            // and limits accounting companies to activated ones. It starts with an empty selection
            // and sends every selection change to CompanyLookup_SelectedItemChanged.
            this.CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters
			{
				CompanyTypes = new System.Collections.Generic.List<CompanyTypeEnum> {
				CompanyTypeEnum.AccountingCompany,
				CompanyTypeEnum.Client,
				CompanyTypeEnum.Entity,
				CompanyTypeEnum.FleetUHRN, },
				FetchOnlyActivatedAccountingCompanies = true,
				ShowCredit = true,
				SelectedItem = new CompanySearchResponse
				{
					CompanyId = null,
					CompanyName = null
				}
			}, this.CompanyLookup_SelectedItemChanged,false);

			// Runs after the lookup is built; validation is attached only on this construction
			// path.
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

        public string CustCmpId
        {
            // With no entity, the getter returns null and the setter ignores the value without
            // raising a notification. A value equal to the stored one (null included, via
            // object.Equals) skips the write and the dirty mark, but still raises PropertyChanged.
            get { return Entity != null ? Entity.CustCmpId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustCmpId, value))
                    {
                        Entity.CustCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustCmpId);
                }
            }
        }

        public string CustCmpCoyId
        {
            get { return Entity != null ? Entity.CustCmpCoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustCmpCoyId, value))
                    {
                        Entity.CustCmpCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustCmpCoyId);
                }
            }
        }

        public string CustCmpDesc
        {
            get { return Entity != null ? Entity.CustCmpDesc : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustCmpDesc, value))
                    {
                        Entity.CustCmpDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustCmpDesc);
                }
            }
        }

		/// <summary>
		/// Wraps an existing entity, passing false where the new-entity constructor passes true as
		/// the third base argument.
		/// </summary>
		public CustGroupMappedResponseViewModel(CustGroupMappedResponse entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		public CustGroupMappedResponseViewModel(CustGroupMappedResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		public CustGroupMappedResponseViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Wraps a new CustGroupMappedResponse.
		/// </summary>
		public CustGroupMappedResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new CustGroupMappedResponse(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		// important for XAML designer
		public CustGroupMappedResponseViewModel()
		{
		}

		/// <summary>
		/// Follows the same write-through pattern as the company properties; the lookup handler
		/// never sets it.
		/// </summary>
		public string GcmId
		{
			get { return Entity != null ? Entity.GcmId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.GcmId, value))
					{
						Entity.GcmId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => GcmId);
				}
			}
		}
	}
}
