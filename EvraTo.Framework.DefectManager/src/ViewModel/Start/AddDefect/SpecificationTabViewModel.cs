/*
 * Runs the specification tab of a defect work order. It loads the accessory-work options from the
 * vessel service into the work order passed in. When the work order already has an id, it ticks
 * the options that were saved before and turns the saved specification entries into numbered row
 * view models. Validate and SetSaveData then write the rows and the ticked options back into the
 * work order's entity. InitialiseAsync has to run first, because it creates SpecificationDetails
 * and AccessoryWorkList. Changes to the rows or to any option reach the Onchanged callback, and
 * Cleanup detaches those handlers.
 */
namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    #region Using Directives
    using global::EvraTo.Contracts.Custom.DefectManager;
    using global::EvraTo.Framework.Common.Module.Patterns.Tabs;
    using global::EvraTo.Framework.Common.Module.ViewModel.Attachments;
    using global::EvraTo.Framework.Common.Module.ViewModel.Data;
    using global::EvraTo.Framework.Common.Module.ViewModelBase;
    using global::EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
    using global::EvraTo.Framework.Common.Services;
    using global::EvraTo.Framework.Common.Services.Default;
    using global::EvraTo.Framework.Common.ViewModel;
    using GalaSoft.MvvmLight;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using DefectWorkOrderAttribute = EvraTo.Contracts.Custom.DefectManager.DefectWorkOrderAttribute;
    #endregion

    /// <summary>
    /// Description of SpecificationTabViewModel.
    /// </summary>
    public class SpecificationTabViewModel : TabItemViewModel<DefectWorkOrderViewModel>
    {
        #region Constructor

        /// <summary>
        /// initialises a new instance of the <see cref="SpecificationTabViewModel"/> class.
        /// </summary>
        public SpecificationTabViewModel(INavigationContext context, DefectWorkOrderViewModel sharedObject, DocumentDetailCollectionViewModel documents, Action onChanged)
            : base(context, "SPECIFICATION", true)
        {
            this.SharedObject = sharedObject;
            this.Onchanged = onChanged;
            this.Items = documents;
        }

        /// <summary>
        /// Parameterless Constructor
        /// </summary>
        public SpecificationTabViewModel()
            : base(NavigationContext.DesignContext(), "SPECIFICATION", true)
        {
            // Sample data is built only in design mode. At runtime this constructor leaves
            // SharedObject and Items null, so InitialiseAsync does nothing and SetSaveData returns
            // true.
            if (this.IsInDesignMode)
            {
                this.SharedObject = new DefectWorkOrderViewModel(new()
                                                                     , this.NavigationContext);
                this.SharedObject.AccessoryWorkList = new();
                this.SharedObject.AccessoryWorkList.Add(new(new()
                                                                    , NavigationContext.DesignContext())
                                                            {
                                                                AttributeName = "Staging"
                                                            });
                this.Items = new DocumentDetailCollectionViewModel();
            }
        }

        #endregion Constructor

        /// <summary>
        /// Called through RaisCommandChanged whenever a specification row raises
        /// SpecificationChanged or an accessory-work option raises PropertyChanged. It may be null,
        /// and Cleanup sets it to null.
        /// </summary>
        public Action Onchanged;

        #region Properties

        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// Gets or sets the Documents.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return this._items;
            }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when the new
                // value differs from the old one.
                this.Set(() => this.Items, ref this._items, value);
            }
        }

        /// <summary>
        /// SharedObject props.
        /// </summary>
        private DefectWorkOrderViewModel _sharedObject;

        /// <summary>
        /// Gets or set the Shared object Props.
        /// </summary>
        public DefectWorkOrderViewModel SharedObject
        {
            get
            {
                return this._sharedObject;
            }
            set
            {
                this.Set(() => this.SharedObject, ref this._sharedObject, value);
            }
        }
        #endregion Properties

        /// <summary>
        /// Method to bind values from base service on tab load.
        /// </summary>
        /// <returns>Async Task.</returns>
        public override async Task InitialiseAsync()
        {
            // A new SpecificationDetails collection replaces any earlier one on every call, so
            // rows already in the view model are dropped before the saved rows are added again.
            if (this.SharedObject != null)
            {
                this.SharedObject.SpecificationDetails = new(this.NavigationContext);
                this.SharedObject.SpecificationDetails.SpecificationChanged += this.RaisCommandChanged;
            }

            // Without a vessel id, no options are fetched, no saved rows are restored and
            // SetStartMarkDirty is not called.
            if (this.SharedObject != null && !string.IsNullOrWhiteSpace(this.SharedObject.VesId))
            {
                this.ReleaseCurrentCancelationToken();
                // The new token goes to GetDropdownData, which swallows cancellation, so
                // initialisation goes on with whatever option list exists.
                var token = this.CreateCurrentCancelationToken();

                await this.GetDropdownData(token);
                // Saved specification rows and accessory-work selections are restored only when
                // the work order has a DwoId.
                if (!string.IsNullOrWhiteSpace(this.SharedObject.DwoId))
                {
                    if (this.SharedObject.Entity != null)
                    {
                        // The prefix increment numbers the rows from 1 in entity order, so three
                        // saved specifications get SequenceNumber 1, 2 and 3.
                        var count = 0;
                        if (this.SharedObject.Entity.Specification != null && this.SharedObject.Entity.Specification.Any())
                        {
                            this.SharedObject.SpecificationDetails.AddRange(this.SharedObject.Entity.Specification.Select(x => new DefectSpecificationViewModel(x, this.NavigationContext)
                                                                             {
                                                                                 SequenceNumber = ++count,
                                                                             }));
                        }

                        // Saved selections can be marked only if GetDropdownData produced options.
                        // A saved entry whose DalId matches no option is ignored.
                        if (this.SharedObject.Entity.AccessoryWork != null && this.SharedObject.Entity.AccessoryWork.Any()
                        && this.SharedObject.AccessoryWorkList != null && this.SharedObject.AccessoryWorkList.Any())
                        {
                            foreach (var existingAccessoryWork in this.SharedObject.Entity.AccessoryWork)
                            {
                                // The Any check comes first, so the FirstOrDefault below always
                                // finds a match. The option takes the saved entry's DwoId and is
                                // shown as ticked.
                                if (this.SharedObject.AccessoryWorkList.Any(x => x.DalId.Equals(existingAccessoryWork.DalId)))
                                {
                                    var accessoryWork = this.SharedObject.AccessoryWorkList.Where(x => x.DalId.Equals(existingAccessoryWork.DalId))
                                        .FirstOrDefault();
                                    accessoryWork.DwoId = existingAccessoryWork.DwoId;
                                    accessoryWork.IsAccessoryWorkSelected = true;
                                }
                            }
                        }
                    }
                }

                // This runs after the options are built and the saved selections applied, so the
                // state it records already includes them.
                if (this.SharedObject.AccessoryWorkList != null && this.SharedObject.AccessoryWorkList.Any())
                {
                    this.SharedObject.AccessoryWorkList.ToList().ForEach(x => x.SetStartMarkDirty());
                }

                this.SharedObject.SetStartMarkDirty();
            }
        }

        public override bool Validate()
        {
            // SetSaveData runs first, and && skips base.Validate when a specification description
            // is blank. The combined result is stored in IsTabValid.
            return this.IsTabValid = this.SetSaveData() && base.Validate();
        }

        /// <summary>
        /// Method to set isdirty false on save.
        /// </summary>
        public void ClearAllIsDirty()
        {
            // Clears the dirty state of both collections and of each of their items. A null
            // collection is skipped.
            if (this.SharedObject != null && this.SharedObject.AccessoryWorkList != null)
            {
                this.SharedObject.AccessoryWorkList.ClearIsDirty();
                if (this.SharedObject.AccessoryWorkList.Any())
                {
                    this.SharedObject.AccessoryWorkList.ToList().ForEach(x => x.ClearIsDirty());
                }
            }

            if (this.SharedObject != null && this.SharedObject.SpecificationDetails != null)
            {
                this.SharedObject.SpecificationDetails.ClearIsDirty();
                if (this.SharedObject.SpecificationDetails.Any())
                {
                    this.SharedObject.SpecificationDetails.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
        }

        private void RaisCommandChanged()
        {
            if (this.Onchanged != null)
            {
                this.Onchanged.Invoke();
            }
        }

        /// <summary>
        /// Asks the service only for the accessory-work attribute type.
        /// </summary>
        private async Task GetDropdownData(CancellationToken token)
        {
            List<DefectWorkOrderAttribute> filters = null;
            List<DataServices.Shared.Enumerations.Vessel.DefectAttribute> filterRequest = new()
            {
                DataServices.Shared.Enumerations.Vessel.DefectAttribute.ACCESSORYWORK,
            };
            this.AddIsBusy();
            try
            {
                // On cancellation filters stays null and the option list is left as it was. Other
                // exceptions propagate, but the finally block still decrements the busy counter.
                filters = await this.VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderAttribute(filterRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }


            // A null or empty response leaves any existing AccessoryWorkList untouched.
            if (filters != null && filters.Any() && this.SharedObject != null)
            {
                if (filters.Any(x => x.LookupCode.Equals(DataServices.Shared.Enumerations.EnumsHelper.GetDescription(DataServices.Shared.Enumerations.Vessel.DefectAttribute.ACCESSORYWORK).ToString())))
                {
                    // Sorting by AttributeName gives the options in alphabetical order. The loop
                    // filters by lookup code again, so attributes with other codes never become
                    // options.
                    filters = filters.OrderBy(x => x.AttributeName).ToList();
                    


                    // The list is replaced, and handlers are attached only to the new items.
                    this.SharedObject.AccessoryWorkList = new();
                    foreach (var attribute in filters.Where(x => x.LookupCode.Equals(DataServices.Shared.Enumerations.EnumsHelper.GetDescription(DataServices.Shared.Enumerations.Vessel.DefectAttribute.ACCESSORYWORK).ToString())))
                    {
                        // Each option wraps a new entity that carries only the attribute's DalId.
                        // AttributeName is kept for display.
                        this.SharedObject.AccessoryWorkList.Add(new(new()
                                                                   {
                                                                       DalId = attribute.DalId,
                                                                   }
                                                                   , this.NavigationContext)
                        {
                            AttributeName = attribute.AttributeName,
                        });
                    }
                    this.SharedObject.AccessoryWorkList.ToList().ForEach(x => x.PropertyChanged += this.AccessoryWorkPropertyChanged);
                }
            }
        }

        private void AccessoryWorkPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            this.RaisCommandChanged();
        }

        /// <summary>
        /// Method to set the data before save.
        /// </summary>
        /// <returns>Returns boolean value.</returns>
        public bool SetSaveData()
        {
            // Stays true unless a specification row with an entity has a blank description.
            var validateCount = true;
            if (this.SharedObject != null && this.SharedObject.SpecificationDetails != null && this.SharedObject != null && this.SharedObject.Entity != null)
            {
                // With no rows, the entity's Specification is left unchanged rather than cleared.
                if (this.SharedObject.SpecificationDetails != null && this.SharedObject.SpecificationDetails.Any())
                {
                    // The entity list is cleared and refilled, so it mirrors the rows in their
                    // current order.
                    if (this.SharedObject.Entity.Specification == null)
                    {
                        this.SharedObject.Entity.Specification = new();
                    }
                    else
                    {
                        this.SharedObject.Entity.Specification.Clear();
                    }

                    this.SharedObject.Entity.Specification.AddRange(this.SharedObject.SpecificationDetails.Select(x => x.Entity).ToList());
                    // For example, rows with descriptions "Hull" and " " make SetSaveData return
                    // false.
                    var objectListCount = this.SharedObject.SpecificationDetails.ToList().Where(x => x.Entity != null && string.IsNullOrWhiteSpace(x.Entity.Description));
                    validateCount = !objectListCount.Any();
                }

                // && binds tighter than ||. The branch runs when the entity has no AccessoryWork
                // list at all, or when that list is empty and options exist. In the null case the
                // options may be null, hence the check below.
                if (this.SharedObject.Entity.AccessoryWork == null || (this.SharedObject.Entity.AccessoryWork != null && !this.SharedObject.Entity.AccessoryWork.Any())
                    && this.SharedObject.AccessoryWorkList != null && this.SharedObject.AccessoryWorkList.Any())
                {
                    this.SharedObject.Entity.AccessoryWork = new();
                    if (this.SharedObject.AccessoryWorkList != null)
                    {
                        // The new entity list holds only the entities of ticked options.
                        this.SharedObject.Entity.AccessoryWork.AddRange(this.SharedObject.AccessoryWorkList.Where(x => x.IsAccessoryWorkSelected == true).Select(y => y.Entity).ToList());
                    }
                }
                else
                {
                    if (this.SharedObject.AccessoryWorkList != null && this.SharedObject.AccessoryWorkList.Any())
                    {
                        // An entry is toggled when its option's tick equals its IsDeleted flag.
                        // For example, a saved entry with IsDeleted false whose option is unticked
                        // becomes deleted, and a deleted entry whose option is ticked again is
                        // restored. Entries with no matching option keep their flag.
                        foreach (var accessoryWork in this.SharedObject.Entity.AccessoryWork)
                        {
                            if (this.SharedObject.AccessoryWorkList.Any(x => x.DalId.Equals(accessoryWork.DalId) && x.IsAccessoryWorkSelected == accessoryWork.IsDeleted))
                            {
                                accessoryWork.IsDeleted = !(accessoryWork.IsDeleted);
                            }
                        }
                    }

                    if (this.SharedObject.AccessoryWorkList != null && this.SharedObject.AccessoryWorkList.Any(x => x.IsAccessoryWorkSelected == true))
                    {
                        foreach (var accessoryWork in this.SharedObject.AccessoryWorkList)
                        {
                            // Ticked options whose DalId is not yet in the entity list are
                            // appended. Entries with a blank DalId never count as a match.
                            if (!this.SharedObject.Entity.AccessoryWork.Any(x => !string.IsNullOrWhiteSpace(x.DalId) && x.DalId.Equals(accessoryWork.DalId)) && accessoryWork.IsAccessoryWorkSelected == true)
                            {
                                this.SharedObject.Entity.AccessoryWork.Add(accessoryWork.Entity);
                            }
                        }
                    }
                }
            }

            return validateCount;
        }

        /// <summary>
        /// Clean up for active tab.
        /// </summary>
        public override void Cleanup()
        {
            // The document collection is cleaned up and released before the handlers are detached.
            if (this.Items != null)
            {
                this.Items.Cleanup();
                this.Items = null;
            }

            if (this.SharedObject != null)
            {
                if (this.SharedObject.AccessoryWorkList != null && this.SharedObject.AccessoryWorkList.Any())
                {
                    // Removes the handlers added in GetDropdownData, so the options no longer call
                    // back into this tab.
                    this.SharedObject.AccessoryWorkList.ToList().ForEach(x => x.PropertyChanged -= this.AccessoryWorkPropertyChanged);
                }
                if(this.SharedObject.SpecificationDetails != null)
                {
                    this.SharedObject.SpecificationDetails.SpecificationChanged -= this.RaisCommandChanged;
                }
            }
            if (this.Onchanged != null)
            {
                this.Onchanged = null;
            }

            // The base cleanup runs last, after this tab's own references are released.
            base.Cleanup();
        }
    }
}
