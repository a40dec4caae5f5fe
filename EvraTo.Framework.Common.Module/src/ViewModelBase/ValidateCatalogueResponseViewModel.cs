/*
 * Wraps one ValidateCatalogueResponse for binding and exposes its members as change-notifying
 * properties. Reads go to the entity; writes copy into it, add a dirty mark only on a real change,
 * and then notify. CatalogueSequence and QuantityRequired are kept in this model's own fields and
 * set through the base Set helper instead, so they never reach the entity. A caller-assigned
 * OnSelectVesselInventory callback travels with the model, and Cleanup clears it before base
 * cleanup runs.
 */
using System;

using EvraTo.Framework.Common.ViewModel;

using EvraTo.Contracts.Custom.Catalogue;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model over one ValidateCatalogueResponse, pairing catalogue-side values (the
    /// Catalogue-prefixed properties) with values held beside them, such as MakerReference next to
    /// CatalogueMakerReference. Edits go straight into the wrapped entity.
    /// </summary>
    public class ValidateCatalogueResponseViewModel : BaseEntityWrapper<ValidateCatalogueResponse>
    {
        /// <summary>
        /// A public delegate field, not an event, so assigning it replaces any earlier handler
        /// instead of adding to it. Callers must check for null before invoking. Cleanup clears it.
        /// </summary>
        public Action<ValidateCatalogueResponseViewModel> OnSelectVesselInventory;

        /// <summary>
        /// Passes nothing to the base, so no entity or context is given here. The entity-backed
        /// properties then take their null-entity branches for as long as Entity stays unset.
        /// </summary>
        public ValidateCatalogueResponseViewModel()
        {
        }

        /// <summary>
        /// The isStartMarkingDirty flag is handed to the base unchanged, and no further setup runs
        /// after the base call.
        /// </summary>
        public ValidateCatalogueResponseViewModel(ValidateCatalogueResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// All string properties in this class share this shape; only the entity member named
        /// differs.
        /// </summary>
        public string CatalogueItemId
        {
            get
            {
                // With no entity attached, reads return null, and numeric properties return a null
                // nullable value rather than zero.
                return this.Entity != null ? this.Entity.CatalogueItemId : null;
            }
            set
            {
                // With no entity, the write is ignored and no change notification is raised, so
                // the screen keeps showing null.
                if (this.Entity != null)
                {
                    // Only a real change adds a dirty mark. Setting the same string, or null over
                    // null, leaves the dirty state as it was.
                    if (!object.Equals(this.Entity.CatalogueItemId, value))
                    {
                        // The entity is written first, so handlers reacting to the dirty mark or
                        // the notification read the new value.
                        this.Entity.CatalogueItemId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whether or not the value changed, so the bound control is refreshed
                    // after every assignment made while an entity is attached.
                    RaisePropertyChanged(() => this.CatalogueItemId);
                }
            }
        }

        public string CatalogueItemName
        {
            get
            {
                return this.Entity != null ? this.Entity.CatalogueItemName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatalogueItemName, value))
                    {
                        this.Entity.CatalogueItemName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogueItemName);
                }
            }
        }

        /// <summary>
        /// Held beside MakerReference as a separate entity member. This setter never copies into
        /// MakerReference, so the two can differ after an edit.
        /// </summary>
        public string CatalogueMakerReference
        {
            get
            {
                return this.Entity != null ? this.Entity.CatalogueMakerReference : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatalogueMakerReference, value))
                    {
                        this.Entity.CatalogueMakerReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogueMakerReference);
                }
            }
        }

        /// <summary>
        /// CatalogueDrawingPosition and DrawingPosition both use ordinal, case-sensitive equality,
        /// so "a1" and "A1" are distinct and switching between them marks the model dirty.
        /// </summary>
        public string CatalogueDrawingPosition
        {
            get
            {
                return this.Entity != null ? this.Entity.CatalogueDrawingPosition : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatalogueDrawingPosition, value))
                    {
                        this.Entity.CatalogueDrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogueDrawingPosition);
                }
            }
        }

        public string CataloguePlateSheetNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.CataloguePlateSheetNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CataloguePlateSheetNumber, value))
                    {
                        this.Entity.CataloguePlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CataloguePlateSheetNumber);
                }
            }
        }

        /// <summary>
        /// No lookup or check happens here, so any string, empty included, is stored as the unit
        /// id.
        /// </summary>
        public string CatalogueMeasurementUnitId
        {
            get
            {
                return this.Entity != null ? this.Entity.CatalogueMeasurementUnitId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatalogueMeasurementUnitId, value))
                    {
                        this.Entity.CatalogueMeasurementUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogueMeasurementUnitId);
                }
            }
        }

        /// <summary>
        /// VivId and VivName are set independently; changing the id leaves the name as it was.
        /// </summary>
        public string VivId
        {
            get
            {
                return this.Entity != null ? this.Entity.VivId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VivId, value))
                    {
                        this.Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VivId);
                }
            }
        }

        public string VivName
        {
            get
            {
                return this.Entity != null ? this.Entity.VivName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VivName, value))
                    {
                        this.Entity.VivName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VivName);
                }
            }
        }

        public string MakerReference
        {
            get
            {
                return this.Entity != null ? this.Entity.MakerReference : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The new value is compared against the entity's current MakerReference, not
                    // against CatalogueMakerReference, so matching the catalogue value does not
                    // undo a dirty mark.
                    if (!object.Equals(this.Entity.MakerReference, value))
                    {
                        this.Entity.MakerReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MakerReference);
                }
            }
        }

        public string DrawingPosition
        {
            get
            {
                return this.Entity != null ? this.Entity.DrawingPosition : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DrawingPosition, value))
                    {
                        this.Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }

        /// <summary>
        /// Held as text, not as a number: "07" and "7" are different values, so swapping one for
        /// the other marks the model dirty.
        /// </summary>
        public string PlateSheetNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.PlateSheetNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlateSheetNumber, value))
                    {
                        this.Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        }

        /// <summary>
        /// Paired with CatalogueMeasurementUnitId. The two are compared nowhere in this model, so
        /// any mismatch between them is left for callers to act on.
        /// </summary>
        public string MeasurementUnitId
        {
            get
            {
                return this.Entity != null ? this.Entity.MeasurementUnitId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MeasurementUnitId, value))
                    {
                        this.Entity.MeasurementUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MeasurementUnitId);
                }
            }
        }

        /// <summary>
        /// An empty string and null are different values here, so replacing null with "" counts as
        /// a change and adds a dirty mark.
        /// </summary>
        public string PtrId
        {
            get
            {
                return this.Entity != null ? this.Entity.PtrId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        /// <summary>
        /// Free text written as given; this setter does not trim it or alter its case.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return this.Entity != null ? this.Entity.ComponentName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        public int? PotentialMatchScore
        {
            get
            {
                // Null means either no entity or no score. Zero is a distinct stored value and is
                // not treated as missing.
                return this.Entity != null ? this.Entity.PotentialMatchScore : default(int?);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Nullable ints compare by value through object.Equals, so 5 against 5 is
                    // unchanged, while null against 0 counts as a change and marks the model
                    // dirty.
                    if (!object.Equals(this.Entity.PotentialMatchScore, value))
                    {
                        this.Entity.PotentialMatchScore = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PotentialMatchScore);
                }
            }
        }

        public string EttId
        {
            get
            {
                return this.Entity != null ? this.Entity.EttId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EttId, value))
                    {
                        this.Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EttId);
                }
            }
        }

        public int? CloudStatus
        {
            get
            {
                // Null is returned both for a missing entity and for an entity with no status, so
                // callers cannot tell the two apart from this value.
                return this.Entity != null ? this.Entity.CloudStatus : default(int?);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Like PotentialMatchScore, null and 0 are different values. Assigning 0 over
                    // null marks the model dirty, and assigning null back marks it again.
                    if (!object.Equals(this.Entity.CloudStatus, value))
                    {
                        this.Entity.CloudStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CloudStatus);
                }
            }
        }

        public decimal? PackSize
        {
            get
            {
                // Null means no entity or no pack size, and 0 is kept as a real value. Decimal
                // equality ignores trailing zeros, so changing 1.0 to 1.00 is not treated as a
                // change.
                return this.Entity != null ? this.Entity.PackSize : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PackSize, value))
                    {
                        this.Entity.PackSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PackSize);
                }
            }
        }

        /// <summary>
        /// PackSize and PackSizeUnit are separate entity members. Setting the size does not touch
        /// the unit, so a null PackSize can sit beside a non-null unit.
        /// </summary>
        public string PackSizeUnit
        {
            get
            {
                return this.Entity != null ? this.Entity.PackSizeUnit : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PackSizeUnit, value))
                    {
                        this.Entity.PackSizeUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PackSizeUnit);
                }
            }
        }

        /// <summary>
        /// Stored as text, so leading zeros survive. No length or check-digit test happens here.
        /// </summary>
        public string EAN_No
        {
            get
            {
                return this.Entity != null ? this.Entity.EAN_No : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EAN_No, value))
                    {
                        this.Entity.EAN_No = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EAN_No);
                }
            }
        }

        public string VlkIdCatalogSource
        {
            get
            {
                return this.Entity != null ? this.Entity.VlkIdCatalogSource : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VlkIdCatalogSource, value))
                    {
                        this.Entity.VlkIdCatalogSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VlkIdCatalogSource);
                }
            }
        }

        /// <summary>
        /// Spelled with "Catalog", not "Catalogue", so it is a different member from
        /// CatalogueSourceId, and binding paths must use this exact name.
        /// </summary>
        public string CatalogItemSourceId
        {
            get
            {
                return this.Entity != null ? this.Entity.CatalogItemSourceId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatalogItemSourceId, value))
                    {
                        this.Entity.CatalogItemSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogItemSourceId);
                }
            }
        }

        public decimal? EstimatedUnitPrice
        {
            get
            {
                return this.Entity != null ? this.Entity.EstimatedUnitPrice : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal comparison is by numeric value, so replacing 2.50 with 2.5 adds no
                    // dirty mark but still raises the notification.
                    if (!object.Equals(this.Entity.EstimatedUnitPrice, value))
                    {
                        this.Entity.EstimatedUnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EstimatedUnitPrice);
                }
            }
        }

        public bool OverwriteDetails
        {
            get
            {
                // A missing entity reads as false, the same as an explicit choice not to
                // overwrite.
                return this.Entity != null ? this.Entity.OverwriteDetails : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Flipping this flag back to its original value still adds another dirty mark,
                    // because each real change is recorded on its own and nothing here checks
                    // against the loaded value.
                    if (!object.Equals(this.Entity.OverwriteDetails, value))
                    {
                        this.Entity.OverwriteDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OverwriteDetails);
                }
            }
        }

        /// <summary>
        /// A separate entity member from CatalogItemSourceId and VlkIdCatalogSource. Each has its
        /// own setter, and none of them updates the others.
        /// </summary>
        public string CatalogueSourceId
        {
            get
            {
                return this.Entity != null ? this.Entity.CatalogueSourceId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatalogueSourceId, value))
                    {
                        this.Entity.CatalogueSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogueSourceId);
                }
            }
        }

        /// <summary>
        /// This is the last entity-backed property; everything after it is either cleanup or values
        /// held only in this model.
        /// </summary>
        public string PartTypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.PartTypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PartTypeId, value))
                    {
                        this.Entity.PartTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PartTypeId);
                }
            }
        }


        private bool _isSelected;

        private int? _quantityRequired;

        private int _catalogueSequence;

        /// <summary>
        /// Drops the selection callback before base cleanup so this model no longer keeps the
        /// subscriber reachable. It is safe to call more than once because the callback is simply
        /// nulled again.
        /// </summary>
        public override void Cleanup()
        {
            // Setting a null field to null again changes nothing, so the result is the same
            // whether or not a handler was attached.
            if (this.OnSelectVesselInventory != null)
            {
                this.OnSelectVesselInventory = null;
            }

            // Runs after the callback is cleared, so nothing base cleanup triggers can reach the
            // old handler through this field.
            base.Cleanup();
        }

        /// <summary>
        /// Backs CatalogueSequence. It is a field of this model only, so its value is never written
        /// into the wrapped entity, and it starts at 0.
        /// </summary>
        private int _catalogueSequenceValue;

        /// <summary>
        /// Uses the base Set helper instead of the entity pattern, so this property never calls
        /// AddConditionalIsDirty and notifies through Set rather than through RaisePropertyChanged
        /// directly.
        /// </summary>
        public int CatalogueSequence
        {
            get { return _catalogueSequenceValue; }
            // The expression names CatalogueSequence for the notification, and the ref lets Set
            // write the backing field itself.
            set { Set(() => CatalogueSequence, ref _catalogueSequenceValue, value); }
        }

        /// <summary>
        /// Backs QuantityRequired. Being a plain int, it cannot hold null, so an unset quantity
        /// reads as 0, unlike nullable entity numbers such as PotentialMatchScore.
        /// </summary>
        private int _quantityRequiredValue;

        /// <summary>
        /// Kept outside the entity like CatalogueSequence, so the quantity is available only from
        /// this model, and setting it calls no AddConditionalIsDirty here.
        /// </summary>
        public int QuantityRequired
        {
            get { return _quantityRequiredValue; }
            set { Set(() => QuantityRequired, ref _quantityRequiredValue, value); }
        }
    }
}
