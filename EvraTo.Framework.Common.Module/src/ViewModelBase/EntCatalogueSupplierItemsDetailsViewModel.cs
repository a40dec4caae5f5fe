/*
 * Wraps one supplier item entity so a view can bind to each of its fields. Each setter writes
 * through to the entity, marks the record dirty only when the value really differs, and raises a
 * change notification either way. Availability is the only field that also calls back to the host,
 * through OnIsAvailableChanged. Cleanup detaches that callback before the base teardown runs.
 */
using EvraTo.Contracts.Custom.EntityCatalogue;
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Framework;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one supplier item row; the host supplies OnPropertyChanged to be told when
    /// availability changes.
    /// </summary>
    public class EntCatalogueSupplierItemsDetailsViewModel : BaseEntityWrapper<EntCatalogueSupplierItemsDetails>
    {
        /// <summary>
        /// Host callback, raised only when IsAvailable really changes. Cleanup clears it so the
        /// owner is no longer referenced.
        /// </summary>
        public Action OnPropertyChanged;

        public string SupplierItemId
        {
            get => Entity?.SupplierItemId;
            set
            {
                // With no entity loaded, this setter and every setter below do nothing and raise
                // no notification, so the binding keeps showing the null (or false) that the
                // getter returns.
                if (Entity != null)
                {
                    // object.Equals on strings is ordinal and case-sensitive, so any difference in
                    // an id, even a case change, counts as an edit and marks the record dirty.
                    if (!object.Equals(Entity.SupplierItemId, value)) { Entity.SupplierItemId = value; this.AddConditionalIsDirty(); }
                    // Raised even when the value was equal, so a binding re-reads after a rejected
                    // or repeated edit.
                    RaisePropertyChanged(() => SupplierItemId);
                }
            }
        }
        public string CatalogueItemId
        {
            get => Entity?.CatalogueItemId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogueItemId, value)) { Entity.CatalogueItemId = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => CatalogueItemId);
                }
            }
        }
        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartName, value)) { Entity.PartName = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string MakersRef
        {
            get => Entity?.MakersRef;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakersRef, value)) { Entity.MakersRef = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => MakersRef);
                }
            }
        }

        /// <summary>
        /// Case matters here: changing "kg" to "KG" counts as a change and marks the record dirty,
        /// although both name the same unit.
        /// </summary>
        public string UOM
        {
            get => Entity?.UOM;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UOM, value)) { Entity.UOM = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => UOM);
                }
            }
        }


        public string DrawingPos
        {
            get => Entity?.DrawingPos;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrawingPos, value)) { Entity.DrawingPos = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DrawingPos);
                }
            }
        }

        public string EquipmentPartDiscription
        {
            get => Entity?.EquipmentPartDiscription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentPartDiscription, value)) { Entity.EquipmentPartDiscription = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => EquipmentPartDiscription);
                }
            }
        }

        /// <summary>
        /// Boxed decimals compare by value, so changing 1.0 to 1.00 is not a change and leaves the
        /// dirty flag alone. Changing a null cost to 0 is a change and marks the record dirty.
        /// </summary>
        public decimal? UnitCost
        {
            get => Entity?.UnitCost;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitCost, value)) { Entity.UnitCost = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => UnitCost);
                }
            }
        }
        /// <summary>
        /// Null and 0 are different values here, so clearing a quantity of 0 to null marks the
        /// record dirty.
        /// </summary>
        public int? MinOrderQty
        {
            get => Entity?.MinOrderQty;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MinOrderQty, value)) { Entity.MinOrderQty = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => MinOrderQty);
                }
            }
        }
        /// <summary>
        /// The same nullable rule as MinOrderQty applies: a move between null and any number counts
        /// as an edit.
        /// </summary>
        public int? ExWorks
        {
            get => Entity?.ExWorks;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExWorks, value)) { Entity.ExWorks = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ExWorks);
                }
            }
        }
        public bool IsAvailable
        {
            // Without an entity the item reads as not available rather than null.
            get => Entity?.IsAvailable ?? false;
            set
            {
                if (Entity != null)
                {
                    // The callback fires only on a real change, after the entity holds the new
                    // value and before the notification is raised.
                    if (!object.Equals(Entity.IsAvailable, value)) 
                    { 
                        // Stored before the dirty mark and the callback, so both see the new
                        // availability.
                        Entity.IsAvailable = value; 
                        this.AddConditionalIsDirty(); 
                        // Only availability notifies the host; other field edits only mark the
                        // record dirty.
                        OnIsAvailableChanged(); 
                    }
                    // The notification is raised whether or not the value changed. The host
                    // callback runs only on a real change.
                    RaisePropertyChanged(() => IsAvailable);
                }
            }
        }
        public string Brand
        {
            get => Entity?.Brand;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Brand, value)) { Entity.Brand = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => Brand);
                }
            }
        }
        public string Cnt_Id_Origin
        {
            get => Entity?.Cnt_Id_Origin;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Cnt_Id_Origin, value)) { Entity.Cnt_Id_Origin = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => Cnt_Id_Origin);
                }
            }
        }

        /// <summary>
        /// An empty string and null are different values, so replacing a null remark with an empty
        /// one marks the record dirty.
        /// </summary>
        public string SupplierRemarks
        {
            get => Entity?.SupplierRemarks;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierRemarks, value)) { Entity.SupplierRemarks = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SupplierRemarks);
                }
            }
        }

        /// <summary>
        /// With no host attached, this is a no-op, and changing availability then only marks the
        /// record dirty and notifies bindings.
        /// </summary>
        void OnIsAvailableChanged()
        {
            if (OnPropertyChanged != null)
            {
                // The callback takes no arguments. The host must read IsAvailable from this
                // wrapper to learn the new value.
                OnPropertyChanged();
            }
        }

        public override void Cleanup()
        {
            // The callback is cleared before the base cleanup, so no availability change during
            // teardown reaches the host.
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged = null;
            }
            // Runs last, after the callback is detached. Any notifications raised during the base
            // teardown therefore reach bindings only, not the host.
            base.Cleanup();
        }
    }
}
