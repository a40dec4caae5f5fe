/*
 * Exposes a basket product row to a list in which rows can be ticked. Each constructor picks the
 * entity, lets the base wrap it and then calls OnInitialised, which seeds _isSelected from
 * _showDefaultSelection. That flag is set only on the path that creates a fresh entity, so only
 * rows created that way are set up to start selected. Ticking goes through IsSelected, which keeps
 * the choice on the wrapper and calls SelectionChanged with no arguments, so a listener must
 * already know which row it is watching. Cleanup resets the two cached commands before handing
 * over to the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps one purchase basket product row. Each property reads from and writes to the wrapped
    /// entity, and a real change is recorded with AddConditionalIsDirty. The class adds a selection
    /// flag and stock warnings on top.
    /// </summary>
    public partial class EntPurchaseBasketProductResponseViewModel : BaseEntityWrapper<EntPurchaseBasketProductResponse>
    {

        /// <summary>
        /// The short overload passes true for isStartMarkingDirty.
        /// </summary>
        public EntPurchaseBasketProductResponseViewModel(EntPurchaseBasketProductResponse entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// This wraps the given entity and passes false as the third base argument. The
        /// context-only overloads below pass true, together with a new entity.
        /// </summary>
        public EntPurchaseBasketProductResponseViewModel(EntPurchaseBasketProductResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // _showDefaultSelection is never set on this path, so the row starts with IsSelected
            // false.
            OnInitialised();
        }

        /// <summary>
        /// Both context-only constructors end in a new EntPurchaseBasketProductResponse, so the row
        /// starts from whatever a freshly created response holds.
        /// </summary>
        public EntPurchaseBasketProductResponseViewModel(INavigationContext context) : this(context, true) { }
        public EntPurchaseBasketProductResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntPurchaseBasketProductResponse(), context, true, isStartMarkingDirty, true)
        {
            // This must be assigned before OnInitialised, because OnInitialised copies it into
            // _isSelected.
            _showDefaultSelection = true;
            OnInitialised();
        }

        /// <summary>
        /// This constructor does not call OnInitialised, so IsSelected stays false. Every getter
        /// checks Entity for null, so a null Entity reads as null or default rather than throwing.
        /// </summary>
        public EntPurchaseBasketProductResponseViewModel() { }
        /// <summary>
        /// The setter never calls AddConditionalIsDirty and never touches Entity, so ticking or
        /// unticking a row leaves its dirty state alone and changes nothing on the entity.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                // This reads the wrapper's own field, so the value is not taken from Entity and
                // does not follow changes to the entity's data.
                return _isSelected;
            }
            set
            {
                // Set returns true only when the value differs. SelectionChanged therefore runs
                // once per real change, after PropertyChanged for IsSelected.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // With no handler attached, the null-conditional call is skipped. A handler
                    // that sets IsSelected again re-enters this setter, but Set has already stored
                    // the value, so assigning the same value inside the handler stops there.
                    SelectionChanged?.Invoke();
                }
            }
        }

        #region Propertly

        /// <summary>
        /// All properties below follow one pattern. With no Entity, the setter does nothing and
        /// raises nothing. An equal value leaves the dirty state alone but still raises
        /// PropertyChanged. object.Equals compares by value, so a string with the same text does
        /// not mark the row dirty.
        /// </summary>
        public String ProductId
        {
            get
            {
                // This uses a conditional rather than ?. but gives the same result: null when
                // Entity is null.
                return Entity != null ? Entity.ProductId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Trace: "P-1" over "p-1" differs by case and marks the row dirty, and "" over
                    // null also counts as a change, because an empty string is not null.
                    if (!object.Equals(Entity.ProductId, value))
                    {
                        // The new value is stored on Entity before AddConditionalIsDirty runs, and
                        // PropertyChanged follows both, so a handler sees the updated entity.
                        Entity.ProductId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProductId);
                }
            }
        }

        /// <summary>
        /// CoyId, EpiId and ProductId are set separately and no link between them is enforced here;
        /// changing one does not clear or update the others.
        /// </summary>
        public String CoyId
        {
            get
            {
                return Entity != null ? Entity.CoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public String EpiId
        {
            get
            {
                return Entity != null ? Entity.EpiId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EpiId);
                }
            }
        }

        public String ProductName
        {
            get
            {
                return Entity != null ? Entity.ProductName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProductName, value))
                    {
                        Entity.ProductName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProductName);
                }
            }
        }

        public String Model
        {
            get
            {
                // Model here is the entity's string field, read through Entity like the rest; it
                // is not the wrapped entity itself.
                return Entity != null ? Entity.Model : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Model);
                }
            }
        }

        public String EntityInventoryId
        {
            get
            {
                return Entity != null ? Entity.EntityInventoryId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EntityInventoryId, value))
                    {
                        Entity.EntityInventoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EntityInventoryId);
                }
            }
        }

        public String PartName
        {
            get
            {
                return Entity != null ? Entity.PartName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public String MakerReferenceNumber
        {
            get
            {
                return Entity != null ? Entity.MakerReferenceNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public String DrawingPosition
        {
            get
            {
                return Entity != null ? Entity.DrawingPosition : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        public String PlateSheetNumber
        {
            get
            {
                return Entity != null ? Entity.PlateSheetNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }

        /// <summary>
        /// This is held as free text. No check against a list of units is made in this setter, so
        /// any string, including a blank one, is stored.
        /// </summary>
        public String MeasurementUnit
        {
            get
            {
                return Entity != null ? Entity.MeasurementUnit : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }

        /// <summary>
        /// SourceId and Source are set independently; changing one leaves the other as it was, so
        /// the two can disagree until both are assigned.
        /// </summary>
        public String SourceId
        {
            get
            {
                return Entity != null ? Entity.SourceId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public String Source
        {
            get
            {
                return Entity != null ? Entity.Source : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Source, value))
                    {
                        Entity.Source = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Source);
                }
            }
        }

        /// <summary>
        /// Only the field changes here. Nothing in this setter moves the row to another basket or
        /// notifies one, so any regrouping is left to the caller.
        /// </summary>
        public String PurchaseBasketId
        {
            get
            {
                return Entity != null ? Entity.PurchaseBasketId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseBasketId, value))
                    {
                        Entity.PurchaseBasketId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PurchaseBasketId);
                }
            }
        }

        public String RequestedBy
        {
            get
            {
                // No trimming happens on this path, so leading or trailing spaces are kept and are
                // compared as part of the value.
                return Entity != null ? Entity.RequestedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }

        public String Remark
        {
            get
            {
                return Entity != null ? Entity.Remark : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Trace: going from "ok" to "ok " adds a trailing space, which object.Equals
                    // counts as different, so a whitespace-only edit still marks the row dirty.
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        #endregion
        #region Command

        /// <summary>
        /// Clearing the cached commands means any later access builds new ones. The base cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Only these two command fields are reset here. _isSelected, the selection default and
            // any SelectionChanged handler are left as they are.
            _getPendingOrderDetailCommand = null;
            _viewSpareDetailCommand = null;
            // This runs after the commands are dropped, so the base cleanup sees them already
            // cleared.
            base.Cleanup();
        }

        #endregion
    }
}
