/*
 * Wraps a catalogue supplier item entity so a view can bind to and edit its part, pricing and
 * availability fields. Each property forwards to the wrapped Entity and writes only real changes.
 * A real change marks the wrapper dirty through AddConditionalIsDirty, and PropertyChanged is then
 * raised. Changing IsAvailable also calls whatever delegate the owner has placed in
 * OnPropertyChanged, so an owner can react to availability toggles without watching every
 * property. IsAvailableExp gives a Y/N text form of the same flag, and Cleanup detaches the
 * owner's delegate before the base cleanup runs.
 */
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CatalogueSupplierItemsDetailsViewModel : BaseEntityWrapper<CatalogueSupplierItemsDetails>
    {

        /// <summary>
        /// Without an Entity the getter returns null and the setter is ignored entirely, including
        /// the notification. With an Entity, an unchanged value still raises PropertyChanged but
        /// leaves the dirty state alone.
        /// </summary>
        public string CatalogueSupplierItemId
        {
            get { return this.Entity != null ? this.Entity.CatalogueSupplierItemId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatalogueSupplierItemId, value))
                    {
                        this.Entity.CatalogueSupplierItemId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CatalogueSupplierItemId);
                }
            }
        }
        public string CatalogueItemId
        {
            get { return this.Entity != null ? this.Entity.CatalogueItemId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatalogueItemId, value))
                    {
                        this.Entity.CatalogueItemId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CatalogueItemId);
                }
            }
        }
        public string PartName
        {
            get { return this.Entity != null ? this.Entity.PartName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PartName, value))
                    {
                        this.Entity.PartName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PartName);
                }
            }
        }
        public string MakersRef
        {
            get { return this.Entity != null ? this.Entity.MakersRef : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MakersRef, value))
                    {
                        this.Entity.MakersRef = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MakersRef);
                }
            }
        }
        public string UOM
        {
            get { return this.Entity != null ? this.Entity.UOM : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UOM, value))
                    {
                        this.Entity.UOM = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UOM);
                }
            }
        }
        /// <summary>
        /// object.Equals compares decimals by value, so setting 12.5 when 12.50 is stored counts as
        /// no change: the entity keeps 12.50 and the wrapper is not dirtied. Switching between null
        /// and a number does count as a change.
        /// </summary>
        public decimal? UnitCost
        {
            get { return this.Entity != null ? this.Entity.UnitCost : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UnitCost, value))
                    {
                        this.Entity.UnitCost = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UnitCost);
                }
            }
        }
        /// <summary>
        /// Null means no quantity. Two nulls compare equal, so clearing an already empty quantity
        /// again is not a change.
        /// </summary>
        public int? MinOrderQty
        {
            get { return this.Entity != null ? this.Entity.MinOrderQty : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MinOrderQty, value))
                    {
                        this.Entity.MinOrderQty = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MinOrderQty);
                }
            }
        }
        /// <summary>
        /// Same nullable handling as MinOrderQty; the getter returns null when there is no Entity.
        /// </summary>
        public int? ExWorks
        {
            get { return this.Entity != null ? this.Entity.ExWorks : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExWorks, value))
                    {
                        this.Entity.ExWorks = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExWorks);
                }
            }
        }
        public string DrawingPos
        {
            get { return this.Entity != null ? this.Entity.DrawingPos : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DrawingPos, value))
                    {
                        this.Entity.DrawingPos = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DrawingPos);
                }
            }
        }
        public string PlateSheetNumber
        {
            get { return this.Entity != null ? this.Entity.PlateSheetNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlateSheetNumber, value))
                    {
                        this.Entity.PlateSheetNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        }
        public string PartDiscription
        {
            get { return this.Entity != null ? this.Entity.PartDiscription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PartDiscription, value))
                    {
                        this.Entity.PartDiscription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PartDiscription);
                }
            }
        }
        /// <summary>
        /// A missing Entity reads as false, so an unbound wrapper looks unavailable.
        /// </summary>
        public bool IsAvailable
        {
            get { return this.Entity != null ? this.Entity.IsAvailable : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAvailable, value))
                    {
                        this.Entity.IsAvailable = value;
                        this.AddConditionalIsDirty();
                        // Runs only when the value really changed, after the entity and dirty
                        // state are updated, so the owner's delegate sees the new value. It runs
                        // before PropertyChanged for IsAvailable is raised.
                        OnIsAvailableChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsAvailable);
                }
            }
        }
        public string Brand
        {
            get { return this.Entity != null ? this.Entity.Brand : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Brand, value))
                    {
                        this.Entity.Brand = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Brand);
                }
            }
        }
        /// <summary>
        /// object.Equals compares strings ordinally, so a change in letter case alone, such as "ab"
        /// to "AB", counts as an edit and marks the wrapper dirty.
        /// </summary>
        public string Cnt_Id_Origin
        {
            get { return this.Entity != null ? this.Entity.Cnt_Id_Origin : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Cnt_Id_Origin, value))
                    {
                        this.Entity.Cnt_Id_Origin = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Cnt_Id_Origin);
                }
            }
        }
        public string SupplierRemarks
        {
            get { return this.Entity != null ? this.Entity.SupplierRemarks : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierRemarks, value))
                    {
                        this.Entity.SupplierRemarks = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierRemarks);
                }
            }
        }

        /// <summary>
        /// A public field rather than an event, so assigning it replaces any earlier delegate.
        /// Within this class it is invoked only from OnIsAvailableChanged, that is, on IsAvailable
        /// changes.
        /// </summary>
        public System.Action OnPropertyChanged;

        private void OnIsAvailableChanged()
        {
            // The null check lets the wrapper work with no owner attached; availability changes
            // then only update the entity and raise PropertyChanged.
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged();
            }
        }

        public string IsAvailableExp
        {
            get
            {
                // Gives "Y" or "N" from the entity flag, and null rather than "N" when there is no
                // Entity, which separates an unbound wrapper from an unavailable item.
                return this.Entity!=null? (this.Entity.IsAvailable == true ? "Y" : "N") : null;
            }
        }

        public override void Cleanup()
        {
            if (OnPropertyChanged != null)
            {
                // Dropping the delegate means the wrapper no longer holds a reference to the
                // owner's code, and a later IsAvailable change calls nothing.
                this.OnPropertyChanged = null;
            }
            base.Cleanup();
        }
    }
}
