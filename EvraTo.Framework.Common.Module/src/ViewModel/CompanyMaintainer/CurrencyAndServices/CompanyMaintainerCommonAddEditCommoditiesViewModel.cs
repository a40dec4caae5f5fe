/*
 * Lets a user pick which commodities are mapped to one company, using two lists that items move
 * between, and save the result. On construction, outside design mode, it loads all commodity types
 * and the company's current mappings. It then removes from the available list any entry whose
 * Identifier is already mapped. The add and remove commands move the given items between the two
 * lists and re-sort both by Description. Save sends the whole mapped list for the company, then
 * clears the dirty flag and invokes the supplied close callback.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    public partial class CompanyMaintainerCommonAddEditCommoditiesViewModel : BaseNavigationViewModel
    {
        #region Variable Declarations
        /// <summary>
        /// Action to close the view
        /// </summary>
        private Action<object> _closeAction;

        /// <summary>
        /// Id to get companywise mapped commodities
        /// </summary>
        private string _companyId;

        /// <summary>
        /// Backing field for the available commodities list
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _availableCommoditiesList;

        /// <summary>
        /// Backing field for the selected available commodity
        /// </summary>
        private Lookup _selectedAvailableCommodity;

        /// <summary>
        /// Backing field for the mapped commodities list
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _mappedCommoditiesList;

        /// <summary>
        /// Backing field for the selected mapped commodity
        /// </summary>
        private Lookup _selectedMappedCommodity;

        /// <summary>
        /// Backing field for the 'AddCommodityMappingCommand'
        /// </summary>
        private RelayCommand<IEnumerable<object>> _addCommodityMappingCommand;

        /// <summary>
        /// Backing field for the 'RemoveCommodityMappingCommand'
        /// </summary>
        private RelayCommand<IEnumerable<object>> _removeCommodityMappingCommand;

        /// <summary>
        /// Backing field for the save command
        /// </summary>
        private RelayCommand _saveCommand;
        #endregion

        #region Properties and Commands
        /// <summary>
        /// Commands are created on first access and cached in their backing fields, so the view
        /// always binds to one instance until Cleanup nulls the field, after which the next access
        /// builds a new one.
        /// </summary>
        public RelayCommand<IEnumerable<object>> AddCommodityMappingCommand => _addCommodityMappingCommand ?? (_addCommodityMappingCommand = new RelayCommand<IEnumerable<object>>(AddCommodityMapping));

        public RelayCommand<IEnumerable<object>> RemoveCommodityMappingCommand => _removeCommodityMappingCommand ?? (_removeCommodityMappingCommand = new RelayCommand<IEnumerable<object>>(RemoveCommodityMapping));

        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save));
        #endregion

        #region Constructor
        /// <summary>
        /// In design mode only fixed sample data is shown and no service call is made; otherwise
        /// the asynchronous load starts here without being awaited.
        /// </summary>
        public CompanyMaintainerCommonAddEditCommoditiesViewModel() : base("Commodity", "Commodity", null)
        {
            if (IsInDesignMode)
            {
                GenerateDesignData();
                return;
            }
            //Async method to get data from the service
            GenerateCommodityData();
        }

        /// <summary>
        /// The parameter object supplies the company whose mappings are loaded and saved, and the
        /// callback invoked after a successful save.
        /// </summary>
        public CompanyMaintainerCommonAddEditCommoditiesViewModel(CompanyMaintainerCommonCommoditiesParameters companyMaintainerCommonCommoditiesParameters) : this()
        {
            _companyId = companyMaintainerCommonCommoditiesParameters.CompanyId;
            _closeAction = companyMaintainerCommonCommoditiesParameters.CloseAction;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Used to save details
        /// </summary>
        private async void Save()
        {
            // The previous token is released before a new one is created, and the new token is
            // handed to the service call so this save can be cancelled through it.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            var saveCompleted = true;
            try
            {
                // The full mapped list is sent, not just the changes made in this session, so the
                // request carries every commodity currently mapped to the company.
                SaveCompanyCommoditiesRequest request = new SaveCompanyCommoditiesRequest
                {
                    CompanyId = _companyId,
                    SupplierCommodities = MappedCommoditiesList.ItemsUnFiltered.ToList()
                };

                await VMService.DataService.PurchasingDataserviceAPI.SaveCompanyCommodities(request, token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled save skips the success alert, the dirty-flag reset and closing the
                // view.
                saveCompleted = false;
            }
            finally
            {
                // Sits in finally so the busy indicator added above is removed whether the call
                // finishes or is cancelled.
                RemoveIsBusy();
            }

            if (saveCompleted)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, $"{"Company Commodities"} saved successfully");

                NavigationContext?.ClearIsDirty();

                // The callback always receives true here, because this branch runs only when the
                // save completed.
                _closeAction?.Invoke(saveCompleted);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Used for generating design data.
        /// </summary>
        private void GenerateDesignData()
        {
            // Fixed sample items let the view render in a designer without calling any service.
            AvailableCommoditiesList = new SpecialisedObservableCollection<Lookup>
        {
            new Lookup { Identifier = "1", Description = "Commodity 1" },
            new Lookup { Identifier = "2", Description = "Commodity 2" },
            new Lookup { Identifier = "3", Description = "Commodity 3" },
        };

            MappedCommoditiesList = new SpecialisedObservableCollection<Lookup>
        {
            new Lookup { Identifier = "4", Description = "Commodity 4" },
            new Lookup { Identifier = "5", Description = "Commodity 5" },
        };
        }

        /// <summary>
        /// Used to get commodity details
        /// </summary>
        private async void GenerateCommodityData()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            var loadFailed = false;
            // Both lists are set to empty collections before either call, so the filtering step
            // below and any bindings never meet null, even when both loads fail.
            AvailableCommoditiesList = new SpecialisedObservableCollection<Lookup>();
            MappedCommoditiesList = new SpecialisedObservableCollection<Lookup>();

            //Available commodity details
            try
            {
                // Each load has its own try block, so a failure fetching the available types does
                // not stop the mapped commodities from loading.
                var data = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierCommodityTypes(token);

                if (data != null)
                {
                    // Items are sorted by Description so both lists start in the same order the
                    // add and remove commands restore.
                    AvailableCommoditiesList = new SpecialisedObservableCollection<Lookup>(data.Select(x => x).OrderBy(o => o.Description));
                }
            }
            catch (OperationCanceledException)
            { }
            catch (Exception)
            {
                // Only non-cancellation errors set this flag; a cancelled load ends silently with
                // whatever lists were filled so far.
                loadFailed = true;
            }

            //Mapped commodity details
            try
            {
                // The request uses whatever _companyId holds when this line runs, after the first
                // call has been awaited.
                var data = await VMService.DataService.PurchasingDataserviceAPI.GetCommoditiesByCompanyId(new GetCommoditiesByCompanyIdRequest { CompanyId = _companyId }, token);

                if (data != null)
                {
                    MappedCommoditiesList = new SpecialisedObservableCollection<Lookup>(data.Select(x => x).OrderBy(o => o.Description));
                }
            }
            catch (OperationCanceledException)
            { }
            catch (Exception)
            {
                // Any failure from either call produces a single alert after both loads have been
                // tried.
                loadFailed = true;
            }

            //Removing the mapped commodities from the available commodities list
            AvailableCommoditiesList.RemoveRange(AvailableCommoditiesList.Where(x => MappedCommoditiesList.Select(s => s.Identifier).Contains(x.Identifier)));

            // Matching is by Identifier, not by reference: if types A, B and C are available and B
            // is mapped, the available list ends as A and C.
            RemoveIsBusy();

            if (loadFailed)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, $"{"Company Commodities"} could not be loaded");
            }
        }

        /// <summary>
        /// Used to add mapped commodity
        /// </summary>
        /// <param name="parameter"></param>
        private void AddCommodityMapping(IEnumerable<object> parameter)
        {
            // The parameter is the set of items the view passes in; a null parameter leaves both
            // lists untouched.
            if (parameter != null)
            {
                // OfType drops anything that is not a Lookup, and ToList takes a copy first, so
                // the loop does not enumerate a collection that it changes.
                var items = parameter.OfType<Lookup>().ToList();

                foreach (var item in items)
                {
                    //Copying the added commodities to the mapped commodity list
                    MappedCommoditiesList.Add(item);
                    //Removing the copied commodities from the available commodity list
                    AvailableCommoditiesList.Remove(item);
                }

                //Ordering the added commodities and available commodities after removal
                var orderedMappedCommoditiesList = MappedCommoditiesList.OrderBy(x => x.Description).ToList();
                // Add appends at the end, so the lists are re-sorted afterwards: with Beta mapped,
                // adding Alpha gives Beta, Alpha, which the rebuild below turns into Alpha, Beta.
                var orderedAvailableCommoditiesList = AvailableCommoditiesList.OrderBy(x => x.Description).ToList();

                if (MappedCommoditiesList != null)
                {
                    // The sorted copies were built with ToList before Cleanup runs, so the items
                    // added back do not depend on what Cleanup leaves in the collection.
                    MappedCommoditiesList.Cleanup();
                    MappedCommoditiesList.AddRange(orderedMappedCommoditiesList);
                }
                if (AvailableCommoditiesList != null)
                {
                    AvailableCommoditiesList.Cleanup();
                    AvailableCommoditiesList.AddRange(orderedAvailableCommoditiesList);
                }
            }
        }

        /// <summary>
        /// Used to remove mapped commodity
        /// </summary>
        /// <param name="parameter"></param>
        private void RemoveCommodityMapping(IEnumerable<object> parameter)
        {
            // Mirrors AddCommodityMapping with the directions swapped; a null parameter changes
            // nothing.
            if (parameter != null)
            {
                // The copy lets the loop modify both lists while it walks the items it was given.
                var items = parameter.OfType<Lookup>().ToList();

                foreach (var item in items)
                {
                    //Adding the commodities back to the available commodity list
                    AvailableCommoditiesList.Add(item);
                    //Removing the commodity from the mapped commodity list
                    MappedCommoditiesList.Remove(item);
                }

                //Ordering the available commodities and the mapped commodities after removal
                var orderedMappedCommoditiesList = MappedCommoditiesList.OrderBy(x => x.Description).ToList();
                // Items returned to the available list are appended at the end, so both lists are
                // sorted again by Description and rebuilt in place.
                var orderedAvailableCommoditiesList = AvailableCommoditiesList.OrderBy(x => x.Description).ToList();

                if (MappedCommoditiesList != null)
                {
                    MappedCommoditiesList.Cleanup();
                    MappedCommoditiesList.AddRange(orderedMappedCommoditiesList);
                }

                if (AvailableCommoditiesList != null)
                {
                    AvailableCommoditiesList.Cleanup();
                    AvailableCommoditiesList.AddRange(orderedAvailableCommoditiesList);
                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// Releases the lists and selections and drops the cached commands before the base class
        /// does its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (AvailableCommoditiesList != null)
            {
                AvailableCommoditiesList.Cleanup();
                // Setting the property rather than the field raises a change notification, so
                // bound views are told the list is gone.
                AvailableCommoditiesList = null;
            }
            if (MappedCommoditiesList != null)
            {
                MappedCommoditiesList.Cleanup();
                MappedCommoditiesList = null;
            }
            if (_selectedAvailableCommodity != null)
            {
                _selectedAvailableCommodity = null;
            }
            if (_selectedMappedCommodity != null)
            {
                _selectedMappedCommodity = null;
            }
            // Going through the setters after the fields are cleared raises change notifications
            // for both selections.
            SelectedAvailableCommodity = null;
            SelectedMappedCommodity = null;

            // Nulling the cached commands means a later access to a command property creates a
            // fresh instance.
            _addCommodityMappingCommand = null;
            _removeCommodityMappingCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Reads and writes the same field the parameterised constructor sets, so assigning it
        /// changes which company Save sends.
        /// </summary>
        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        /// <summary>
        /// The setter raises a notification on every assignment, including each time the load and
        /// Cleanup replace the collection.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> AvailableCommoditiesList
        {
            get { return _availableCommoditiesList; }
            set
            {
                _availableCommoditiesList = value;
                RaisePropertyChanged(() => AvailableCommoditiesList);
            }
        }

        /// <summary>
        /// Holds a single selected item; the add and remove commands act on the items passed to
        /// them, not on this property.
        /// </summary>
        public Lookup SelectedAvailableCommodity
        {
            get { return _selectedAvailableCommodity; }
            set
            {
                _selectedAvailableCommodity = value;
                RaisePropertyChanged(() => SelectedAvailableCommodity);
            }
        }

        /// <summary>
        /// Save builds its request from this collection, so whatever it holds at that moment is
        /// what gets saved for the company.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> MappedCommoditiesList
        {
            get { return _mappedCommoditiesList; }
            set
            {
                _mappedCommoditiesList = value;
                RaisePropertyChanged(() => MappedCommoditiesList);
            }
        }

        /// <summary>
        /// Cleanup resets this selection to null through the setter so bound controls are notified.
        /// </summary>
        public Lookup SelectedMappedCommodity
        {
            get { return _selectedMappedCommodity; }
            set
            {
                _selectedMappedCommodity = value;
                RaisePropertyChanged(() => SelectedMappedCommodity);
            }
        }
    }
}
