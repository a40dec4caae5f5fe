/*
 * Backs the editing of an entity charge bearer record, exposing created and updated UTC timestamps
 * that write through to the entity. OnInitialised seeds a creditor company lookup from the current
 * cmpId and cmpName, then fetches charge bearer types from the account service. It preselects the
 * type whose description matches entChargeBearer, and only then registers validation rules.
 * Picking a company in the lookup writes cmpId and cmpName back and marks the record dirty.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public partial class EntityChargeBearerDetailsResponseViewModel : BaseEntityWrapper<EntityChargeBearerDetailsResponse>
    {
        private CompanyLookupControlViewModel _companyLookup;
        private List<Lookup> _chargeBearerLookup;
        private Lookup _selectedChargeBearer;

        private bool _isCommitted;

        public DateTime createdOnUTC
        {
            // With no entity wrapped, this reads as default(DateTime) rather than null, because
            // the property is non-nullable.
            get => Entity?.createdOnUTC ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.createdOnUTC, value))
                    {
                        Entity.createdOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => createdOnUTC);
                }
            }
        }
        public DateTime updatedOnUTC
        {
            get => Entity?.updatedOnUTC ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.updatedOnUTC, value))
                    {
                        Entity.updatedOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => updatedOnUTC);
                }
            }
        }


        protected async void OnInitialised()
        {
            // The lookup is limited to creditor companies with activated accounting companies and
            // starts on the record's current company. Selection changes arrive through
            // CompanyLookup_SelectedItemChanged.
            CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>() {CompanyTypeEnum.Creditors},
                FetchOnlyActivatedAccountingCompanies = true,
                ShowCredit = true,
                SelectedItem = new CompanySearchResponse
                {
                    CompanyId = cmpId,
                    CompanyName = cmpName

                },
            }, CompanyLookup_SelectedItemChanged, false);


            ChargeBearerLookup = new List<Lookup>();
            var chargeBearerEnumResponses = new List<ChargeBearerEnumResponse>();
            chargeBearerEnumResponses = await VMService.DataService.AccountServiceOMNI.GetEntityChargeBearerTypeEnum(GetCurrentCancellationToken());

            foreach (var item in chargeBearerEnumResponses)
            {
                var chargebearertype = new Lookup();
                chargebearertype.Identifier = item.key;
                chargebearertype.Description = item.value;
                ChargeBearerLookup.Add(chargebearertype);

            }
            // Matching is by description, not identifier, so entChargeBearer must hold the text
            // the service returns. If nothing matches, the selection stays null.
            _selectedChargeBearer = ChargeBearerLookup.FirstOrDefault(x => x.Description == entChargeBearer);

            // A record that already has both a company and a charge bearer is treated as
            // committed.
            if (cmpId != null && entChargeBearer != null)
            {
                IsCommitted = true;
            }

            // The backing field was set directly, so the change notification has to be raised by
            // hand here.
            RaisePropertyChanged(() => SelectedChargeBearer);
            RaisePropertyChanged(() => ChargeBearerLookup);

            AddValidationRules();
        }

        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // A null item, a null entity or a blank company id clears both cmpId and cmpName,
            // which then fails the company validation rule.
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
            {
                cmpId = selectedItem.Entity.CompanyId;
                cmpName = selectedItem.Entity.CompanyName;
            }
            else
            {
                cmpId = null;
                cmpName = null;
            }
            AddIsDirty();
            RaiseCommandChanges();
        }

        private void AddValidationRules()
        {
            AddPropertyValidation(() => cmpId, () =>
            {
               
                    return string.IsNullOrWhiteSpace(cmpId) ? "Supplier company cannot be blank." : null;
            });
            AddPropertyValidation(() => SelectedChargeBearer, () =>
            {
                return (SelectedChargeBearer != null && !string.IsNullOrWhiteSpace(SelectedChargeBearer.Identifier)) ? null : "Charge Bearer cannot be blank.";
            });
        }
    }
}
