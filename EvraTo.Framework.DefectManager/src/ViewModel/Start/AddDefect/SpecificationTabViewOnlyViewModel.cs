/*
 * Backs a tab titled SPECIFICATION that fills the specification rows and accessory-work options on
 * a shared defect work order view model, and writes user edits back into that model's entity.
 * InitialiseAsync builds a fresh specification collection, awaits GetDropdownData to rebuild the
 * accessory-work option list from the vessel service, then copies the entity's specification rows
 * in and ticks the options the entity already holds, before setting a dirty-tracking baseline.
 * SetSaveData later copies rows and ticks back onto SharedObject.Entity. ClearAllIsDirty resets
 * dirty flags on both collections and their items, and Cleanup releases the document collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class SpecificationTabViewOnlyViewModel : Common.Module.Patterns.Tabs.TabItemViewModel<DefectWorkOrderViewModel>
    {
        #region Members

        private DocumentDetailCollectionViewModel _items;
        /// <summary>
        /// The work order view model this tab reads from and writes into; InitialiseAsync,
        /// ClearAllIsDirty, GetDropdownData and SetSaveData each check it for null before using it.
        /// </summary>
        private DefectWorkOrderViewModel _sharedObject;

        #endregion

        #region Properties
        
        /// <summary>
        /// Gets the Items.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Gets the Shared Object.
        /// </summary>
        public DefectWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialise a new instance of the <see cref="SpecificationTabViewOnlyViewModel"/>class.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sharedObject"></param>
        /// <param name="documents"></param>
        public SpecificationTabViewOnlyViewModel(INavigationContext context, DefectWorkOrderViewModel sharedObject, DocumentDetailCollectionViewModel documents)
            :
            base(context, "SPECIFICATION", true, false)
        {
            SharedObject = sharedObject;
            Items = documents;
        }

        /// <summary>
        /// Initialise a new instance of the <see cref="SpecificationTabViewOnlyViewModel"/>class instance.
        /// </summary>
        public SpecificationTabViewOnlyViewModel()
            : base(NavigationContext.DesignContext(), "SPECIFICATION", true)
        {
            // Outside design mode this constructor sets nothing, so SharedObject and Items stay
            // null and InitialiseAsync does no work.
            if (IsInDesignMode)
            {
                SharedObject = new DefectWorkOrderViewModel(new DefectWorkOrder(), NavigationContext, false);
                SharedObject.AccessoryWorkList = new SpecialisedObservableCollection<DefectAccessoryWorkViewModel>();
                SharedObject.AccessoryWorkList.Add(new DefectAccessoryWorkViewModel(new DefectAccessoryWork(), NavigationContext.DesignContext()) { AttributeName = "Staging" });

                Items = new DocumentDetailCollectionViewModel();
            }
        }

        #endregion

        #region Overrides of TabItemViewModel<DefectWorkOrderViewModel>

        /// <summary>
        /// Initialise the view model, setting any required properties and collections, requesting data from the VM Service and wiring up Event handlers.
        /// </summary>
        /// <returns></returns>
        public override async Task InitialiseAsync()
        {
            if(SharedObject != null)
            {
                // The collection is replaced on every call, even when VesId is empty, so
                // initialising again does not duplicate rows.
                SharedObject.SpecificationDetails = new SpecificationDetailCollectionViewModel(NavigationContext);
            }

            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.VesId))
            {
                // The current cancellation token is released and a new one created, and the new
                // token is handed to the data request below.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Must complete before the selection loop below, because GetDropdownData replaces
                // AccessoryWorkList and would discard any selections made earlier.
                await GetDropdownData(token);

                if (!string.IsNullOrWhiteSpace(SharedObject.DwoId))
                {
                    if (SharedObject.Entity != null)
                    {
                        // count is incremented before it is read, so three specification entries
                        // get SequenceNumber 1, 2 and 3 in the entity's order.
                        int count = 0;

                        //Populate the Specification collection from the Entity
                        if (SharedObject.Entity.Specification != null && SharedObject.Entity.Specification.Any())
                            SharedObject.SpecificationDetails.AddRange(SharedObject.Entity.Specification.Select(x => { var value = new DefectSpecificationViewModel(x, NavigationContext); value.SequenceNumber = ++count; return value; }));

                        if (SharedObject.Entity.AccessoryWork != null && SharedObject.Entity.AccessoryWork.Any() && SharedObject.AccessoryWorkList != null && SharedObject.AccessoryWorkList.Any())
                        {
                            foreach (var existingAccessoryWork in SharedObject.Entity.AccessoryWork)
                            {
                                // Options are matched by DalId and only the first match is
                                // updated; entity records whose DalId is not among the fetched
                                // options are left out of the list.
                                if (SharedObject.AccessoryWorkList.Any(x => x.DalId.Equals(existingAccessoryWork.DalId)))
                                {
                                    DefectAccessoryWorkViewModel accessoryWork = SharedObject.AccessoryWorkList.Where(x => x.DalId.Equals(existingAccessoryWork.DalId)).FirstOrDefault();
                                    accessoryWork.DwoId = existingAccessoryWork.DwoId;
                                    accessoryWork.IsAccessoryWorkSelected = true;
                                }
                            }
                        }
                    }
                }

                // The dirty baseline is taken after the existing selections are applied, so those
                // ticks do not count as user edits.
                if(SharedObject.AccessoryWorkList != null && SharedObject.AccessoryWorkList.Any())
                    SharedObject.AccessoryWorkList.ToList().ForEach(x => x.SetStartMarkDirty());

                SharedObject.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Resets dirty state on the collections themselves and then on each item, for both
        /// accessory work and specification rows.
        /// </summary>
        public void ClearAllIsDirty()
        {
            if (SharedObject != null)
            {
                if(SharedObject.AccessoryWorkList != null)
                {
                    SharedObject.AccessoryWorkList.ClearIsDirty();

                    if (SharedObject.AccessoryWorkList.Any())
                        SharedObject.AccessoryWorkList.ToList().ForEach(x => x.ClearIsDirty());
                }

                if (SharedObject.SpecificationDetails != null)
                {
                    SharedObject.SpecificationDetails.ClearIsDirty();

                    if (SharedObject.SpecificationDetails.Any())
                        SharedObject.SpecificationDetails.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
        }

        private async Task GetDropdownData(System.Threading.CancellationToken token)
        {
            // Stays null if the request is cancelled, which skips the list rebuild below and
            // leaves any previous AccessoryWorkList in place.
            List<DefectWorkOrderAttribute> filters = null;
            List<DefectAttribute> filterRequest = new List<DefectAttribute>
            {
                DefectAttribute.AccessoryWork,
            };

            // The busy flag is removed in the finally block, so it is cleared whether the call
            // succeeds, is cancelled or throws.
            AddIsBusy();
            // Only cancellation is swallowed; any other exception propagates out of
            // InitialiseAsync after the busy flag is removed.
            try
            {
                filters = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderAttribute(filterRequest, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            if (filters != null && filters.Any() && SharedObject != null)
            {
                if (filters.Any(x => x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.AccessoryWork).ToString())))
                {
                    // Sorting by AttributeName puts the options in alphabetical order; the list is
                    // rebuilt only when at least one attribute carries the accessory-work lookup
                    // code.
                    filters = filters.OrderBy(x => x.AttributeName).ToList();

                    SharedObject.AccessoryWorkList = new SpecialisedObservableCollection<DefectAccessoryWorkViewModel>();
                    foreach (var attribute in filters.Where(x => x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.AccessoryWork).ToString())))
                    {
                        // Each option gets a new entity that carries only its DalId; the entity is
                        // what SetSaveData adds when the option is ticked.
                        SharedObject.AccessoryWorkList.Add(new DefectAccessoryWorkViewModel(new DefectAccessoryWork { DalId = attribute.DalId }, NavigationContext, false)
                        {
                            AttributeName = attribute.AttributeName,
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Copies tab state onto SharedObject.Entity; accessory work already stored on the entity
        /// is flagged with IsDeleted rather than removed.
        /// </summary>
        public void SetSaveData()
        {
            if (SharedObject != null && SharedObject.SpecificationDetails != null && SharedObject != null && SharedObject.Entity != null)
            {
                // When the view holds no specification rows, the entity's existing specification
                // list is left untouched rather than cleared.
                if (SharedObject.SpecificationDetails != null && SharedObject.SpecificationDetails.Any())
                {
                    if (SharedObject.Entity.Specification == null)
                    {
                        SharedObject.Entity.Specification = new List<DefectSpecification>();
                    }
                    else
                    {
                        SharedObject.Entity.Specification.Clear();
                    }

                    SharedObject.Entity.Specification.AddRange(SharedObject.SpecificationDetails.Select(x => x.Entity).ToList());
                }

                // Because && binds tighter than ||, this branch runs when the entity has no
                // accessory-work list, or has an empty one while options exist; the entity list is
                // then built from the ticked options only.
                if (SharedObject.Entity.AccessoryWork == null
                    || (SharedObject.Entity.AccessoryWork != null && !SharedObject.Entity.AccessoryWork.Any())
                    && SharedObject.AccessoryWorkList != null && SharedObject.AccessoryWorkList.Any())
                {
                    SharedObject.Entity.AccessoryWork = new List<DefectAccessoryWork>();
                    SharedObject.Entity.AccessoryWork.AddRange(SharedObject.AccessoryWorkList.Where(x => x.IsAccessoryWorkSelected).Select(y => y.Entity).ToList());
                }
                else
                {
                    if (SharedObject.AccessoryWorkList != null && SharedObject.AccessoryWorkList.Any())
                    {
                        foreach (var accessoryWork in SharedObject.Entity.AccessoryWork)
                        {
							// An entity record is toggled when its matching option's tick equals
							// its IsDeleted flag: ticked and deleted becomes restored, unticked
							// and not deleted becomes deleted, and a record already in agreement
							// is left alone.
							if (SharedObject.AccessoryWorkList.Any(x => x.DalId.Equals(accessoryWork.DalId) && x.IsAccessoryWorkSelected == accessoryWork.IsDeleted))
                                accessoryWork.IsDeleted = !accessoryWork.IsDeleted;
                        }
                    }

                    if (SharedObject.AccessoryWorkList != null && SharedObject.AccessoryWorkList.Any(x => x.IsAccessoryWorkSelected))
	                {
                        // Adds ticked options whose DalId is not yet on the entity, so new
                        // selections join the records kept above.
                        foreach(var accessoryWork in SharedObject.AccessoryWorkList)
                        {
                            if(!SharedObject.Entity.AccessoryWork.Any(x => x.DalId.Equals(accessoryWork.DalId)) && accessoryWork.IsAccessoryWorkSelected)
                                SharedObject.Entity.AccessoryWork.Add(accessoryWork.Entity);
                        }
	                }
                }
            }
        }
        
        /// <summary>
        /// Also executes the base class logic for cleaning up the view model.
        /// </summary>
        public override void Cleanup()
        {
            // Items is cleaned up and set to null before the base cleanup runs.
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
