/*
 * Exposes one InventoryStockDetails record to a screen through properties that read and write its
 * fields, alongside three values held in the view model itself: a cached total, a read-only flag
 * and a location lookup. Each entity setter drops the value when Entity is null. Otherwise it
 * writes the field and calls AddConditionalIsDirty only when Equals finds a difference, then
 * raises the notification either way. Both constructors that take a context end by calling
 * OnInitialised, after the base constructor has run.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Reporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps stock held at one location, split into new, reconditioned and used quantities. It
    /// keeps a cached total, locks editing when any Pil id is present, and can offer a location
    /// lookup that fills PltId and the location text.
    /// </summary>
    public partial class InventoryStockDetailsViewModel : BaseEntityWrapper<InventoryStockDetails>
    {

        #region properties

        public string LocationName
        {
            get => Entity?.LocationName;
            set
            {
                // A value written before any entity exists is lost without a notification, so a
                // bound control is not told to re-read the getter, which still returns null.
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationName, value))
                    {
                        Entity.LocationName = value;
                        // Reached only after the stored text was replaced, so writing "Bay 2" over
                        // a stored "Bay 2" leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }

                    // Raised even when nothing changed, so a control whose edit matched the stored
                    // value still re-reads it.
                    RaisePropertyChanged(() => LocationName);
                }
            }
        }

        public string PilIdNew
        {
            get => Entity?.PilIdNew;
            set
            {
                if (Entity != null)
                {
                    // Null and an empty string differ here, so replacing null with "" writes the
                    // entity and calls AddConditionalIsDirty.
                    if (!Equals(Entity.PilIdNew, value))
                    {
                        Entity.PilIdNew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PilIdNew);
                }
            }
        }

        public string PilIdReconditioned
        {
            get => Entity?.PilIdReconditioned;
            set
            {
                if (Entity != null)
                {
                    // Each Pil id setter touches only its own field, so clearing this one leaves
                    // PilIdNew and PilIdUsedNoValue untouched.
                    if (!Equals(Entity.PilIdReconditioned, value))
                    {
                        Entity.PilIdReconditioned = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PilIdReconditioned);
                }
            }
        }

        public string PilIdUsedNoValue
        {
            get => Entity?.PilIdUsedNoValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PilIdUsedNoValue, value))
                    {
                        Entity.PilIdUsedNoValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PilIdUsedNoValue);
                }
            }
        }

        public string PltId
        {
            get => Entity?.PltId;
            set
            {
                if (Entity != null)
                {
                    // Setting PltId leaves LocationName and LocationHierarchy as they were. Each
                    // of the three raises only its own notification, and nothing here keeps them
                    // matching.
                    if (!Equals(Entity.PltId, value))
                    {
                        Entity.PltId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PltId);
                }
            }
        }

        public string LocationHierarchy
        {
            get => Entity?.LocationHierarchy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationHierarchy, value))
                    {
                        Entity.LocationHierarchy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocationHierarchy);
                }
            }
        }
        #endregion

        #region Constructor

        public InventoryStockDetailsViewModel(InventoryStockDetails entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        public InventoryStockDetailsViewModel(InventoryStockDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called only once the base constructor has finished with the given entity and
            // context.
            OnInitialised();
        }

        public InventoryStockDetailsViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Differs from the entity-taking constructor in handing the base a fresh
        /// InventoryStockDetails and true as the third argument.
        /// </summary>
        public InventoryStockDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InventoryStockDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so there is no validation, IsReadOnly stays false and the total
        /// stays 0.
        /// </summary>
        public InventoryStockDetailsViewModel()
        {
        }

        #endregion

        /// <summary>
        /// Returns the cached value. No property-changed event is raised for it when the quantities
        /// change.
        /// </summary>
        public int TotalQuantity
        {
            get
            {
                // There is no setter, so only code inside the class can change _totalQuantity and
                // a binding cannot write the total.
                return _totalQuantity;
            }
        }

        /// <summary>
        /// Set raises property-changed only when the value actually changes.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            // Set notifies only when a different lookup object is assigned. Changes made inside
            // the current lookup raise nothing on this property.
            set { Set(() => LocationLookup, ref _locationLookup, value); }
        }
    }
}
