/*
 * Loads a catalogue of database contract form fields and builds one editable row per form field,
 * pairing each row with an entry from that catalogue. UpdateFormFields first awaits
 * GetContractFormFields when the catalogue is empty. It then empties the collection and refills
 * it, either from form fields read from a document or, when none are given, from a template's
 * stored mappings. DatabaseFieldLookup is created in the constructor; Cleanup releases it and
 * drops the catalogue, so the next UpdateFormFields fetches the catalogue again.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data
{
    public class ContractTemplateMaintainerCollectionViewModel : BaseEditableCollection<ContractFormFieldViewModel>
    {

        private ContractFormFieldLookupControlViewModel _databaseFieldLookup;  
        public ContractFormFieldLookupControlViewModel DatabaseFieldLookup
        {
            get { return _databaseFieldLookup; }
            set { Set(() => DatabaseFieldLookup, ref _databaseFieldLookup, value); }
        }

        private List<ContractFormField> _databaseFieldList;

        public List<ContractFormField> DatabaseFieldList
        {
            get { return _databaseFieldList; }
            set { Set(() => DatabaseFieldList, ref _databaseFieldList, value); }
        }


        public ContractTemplateMaintainerCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {           

            DatabaseFieldLookup = new ContractFormFieldLookupControlViewModel(NavigationContext); ;
        }


        public async Task GetContractFormFields(CancellationToken token)
        {
                // A non-empty catalogue is kept, so the service is asked only until it has
                // returned at least one field.
                if (DatabaseFieldList != null && DatabaseFieldList.Any())
                {
                    return;
                }

                List<ContractFormField> fieldList = new List<ContractFormField>();
                // A cancelled request is swallowed, leaving fieldList empty, so the catalogue
                // stays as it was.
                try
                {
                    fieldList = await VMService.DataService.CrewingDataserviceAPI.GetContractFormFields(string.Empty,token);
                }
                catch (OperationCanceledException)
                {

                }
                // A null or empty result does not overwrite DatabaseFieldList, so the next call
                // retries the fetch; ToList stores a new list rather than the one the service
                // returned.
                if (fieldList != null && fieldList.Any())
                {
                    DatabaseFieldList = fieldList.ToList();
                }
        }

        
        public async void UpdateFormFields(List<Spire.Doc.Fields.FormField> formFields, List<EvraTo.Contracts.DtoClasses.CrewContractTemplateMainTypes.CrewFormFieldTemplateMapping> formFieldsOfTemplate)
        {
            // The catalogue must be loaded before rows are built because each row's mapping is
            // looked up in it; if loading yields nothing, rows are still created, just without a
            // mapping.
            if (DatabaseFieldList == null || !DatabaseFieldList.Any())
            {
                await GetContractFormFields(GetCurrentCancellationToken());
            }

            // Existing rows are removed first, so each call replaces the whole set rather than
            // appending to it.
            if(Items != null)
            {
                RemoveRange(Items);
            }
               
            //collect the template form field name and create list item for _contrtactformfielvm
            if(formFields != null && formFields.Count > 0)
            {                
                foreach (var field in formFields)
                {
                    // Null entries are skipped. Document form fields take precedence; the template
                    // mappings are used only when this list is null or empty.
                    if (field != null)
                    {

                        ContractFormFieldViewModel fieldInput = new ContractFormFieldViewModel(NavigationContext)
                        {
                            FormFieldName = field.Name,
                        };

                        // Matching is by exact, case-sensitive name, e.g. a form field named
                        // "Rank" pairs only with a catalogue entry whose FormFieldName is "Rank".
                        // Without a match, SelectedFormFieldMapping still exists but its Entity is
                        // null.
                        if( DatabaseFieldList != null && DatabaseFieldList.Any() && !string.IsNullOrWhiteSpace(field.Name) )
                        {
                            fieldInput.SelectedFormFieldMapping = new BaseScrollItem<ContractFormField>();
                            fieldInput.SelectedFormFieldMapping.Entity = DatabaseFieldList.FirstOrDefault(x => string.Equals(x.FormFieldName, field.Name));
                        }
                       
                        // Called before Add so the row, mapping included, starts from its
                        // not-dirty state.
                        fieldInput.SetStartMarkDirty();
                        Add(fieldInput);
                    }
                }
            }
            else
            {
                if(formFieldsOfTemplate != null && formFieldsOfTemplate.Any())
                {
                    // Entries in this list must not be null, unlike the document path above; each
                    // yields a row carrying both its template field name and its id.
                    foreach (var field in formFieldsOfTemplate)
                    {
                        ContractFormFieldViewModel fieldInput = new ContractFormFieldViewModel(NavigationContext)
                        {
                            FormFieldName = field.TemplateFormFieldName,                            
                            FormFieldId = field.CffId
                        };

                        // Here the catalogue entry is chosen by id (FormFieldId against CffId)
                        // rather than by name, though a blank template name still leaves the row
                        // unmapped.
                        if (DatabaseFieldList != null && DatabaseFieldList.Any() && !string.IsNullOrWhiteSpace(field.TemplateFormFieldName))
                        {
                            fieldInput.SelectedFormFieldMapping = new BaseScrollItem<ContractFormField>();
                            fieldInput.SelectedFormFieldMapping.Entity = DatabaseFieldList.FirstOrDefault(x => string.Equals(x.FormFieldId, field.CffId));
                        }

                        fieldInput.SetStartMarkDirty();
                        Add(fieldInput);
                    }
                }
                

            }

        }


        public override Task RefreshItems(CancellationToken token)
        {
            
            return null;
        }


        public override void Cleanup()
        {
            if (_databaseFieldLookup != null)
            {
                _databaseFieldLookup.Cleanup();
                _databaseFieldLookup.Clear();
                _databaseFieldLookup = null;
            }

            // Clearing empties the stored list itself; it was built by ToList, so the service's
            // result is unaffected.
            if(_databaseFieldList != null)
            {
                _databaseFieldList.Clear();
                _databaseFieldList = null;
            }
        }
    }
}
