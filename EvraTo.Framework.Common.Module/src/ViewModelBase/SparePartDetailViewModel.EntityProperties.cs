/*
 * Exposes fields of a SparePartDetail entity as bindable view-model properties, each one reading
 * from and writing to the wrapped Entity held by BaseEntityWrapper. Every setter follows the same
 * three steps: it checks that Entity exists, writes the value and calls AddConditionalIsDirty only
 * when the value actually differs, and then raises a change notification for that property. The
 * constructors choose between wrapping a caller-supplied entity and creating a fresh
 * SparePartDetail. In both cases isStartMarkingDirty defaults to true. The partial declaration
 * lets other parts of the class add behaviour on top of these properties.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SparePartDetailViewModel : BaseEntityWrapper<SparePartDetail>
    {
        /// <summary>
        /// The same pattern repeats for every property below: it is a pass-through with no local
        /// backing field, so the entity is the only store of the value.
        /// </summary>
        public string VivId
        {
            // When no entity is wrapped, the getter returns null, and that cannot be told apart
            // from an entity whose VivId is null.
            get { return Entity != null ? Entity.VivId : null; }
            set
            {
                // With no entity the assignment is silently dropped and no notification is raised,
                // so a binding will keep showing null.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so assigning null to an already
                    // null value counts as no change and does not reach the dirty call.
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        // AddConditionalIsDirty runs only after a real change has been written, so
                        // repeated identical assignments never reach it.
                        AddConditionalIsDirty();
                    }
                    // This notification sits outside the equality check, so it fires on every
                    // assignment while an entity exists, even when the value is unchanged.
                    RaisePropertyChanged(() => VivId);
                }
            }
        }
        
        public string VesselInventoryName
        {
            get { return Entity != null ? Entity.VesselInventoryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselInventoryName, value))
                    {
                        Entity.VesselInventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryName);
                }
            }
        }
        
        public string MakerReferenceNumber
        {
            get { return Entity != null ? Entity.MakerReferenceNumber : null; }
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
        
        public string PlateSheetNumber
        {
            get { return Entity != null ? Entity.PlateSheetNumber : null; }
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
        
        public string DrawingPosition
        {
            get { return Entity != null ? Entity.DrawingPosition : null; }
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
        
        public string MeasurementUnit
        {
            get { return Entity != null ? Entity.MeasurementUnit : null; }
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
        /// Integer properties fall back to 0 instead of null when no entity is wrapped, so a
        /// missing entity reads the same as a genuine zero quantity.
        /// </summary>
        public int ReconciledQuantity
        {
            get { return Entity != null ? Entity.ReconciledQuantity : 0; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so setting 5 over
                    // an existing 5 is treated as no change.
                    if (!object.Equals(Entity.ReconciledQuantity, value))
                    {
                        Entity.ReconciledQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReconciledQuantity);
                }
            }
        }
        
        public int WorkOrderQuantity
        {
            get { return Entity != null ? Entity.WorkOrderQuantity : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderQuantity, value))
                    {
                        Entity.WorkOrderQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderQuantity);
                }
            }
        }
        
        public int ReceivedOrderQuantity
        {
            get { return Entity != null ? Entity.ReceivedOrderQuantity : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedOrderQuantity, value))
                    {
                        Entity.ReceivedOrderQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedOrderQuantity);
                }
            }
        }
        
        public string WeightMeasurementUnitId
        {
            get { return Entity != null ? Entity.WeightMeasurementUnitId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WeightMeasurementUnitId, value))
                    {
                        Entity.WeightMeasurementUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WeightMeasurementUnitId);
                }
            }
        }
        
        public string WeightMeasurementUnit
        {
            get { return Entity != null ? Entity.WeightMeasurementUnit : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WeightMeasurementUnit, value))
                    {
                        Entity.WeightMeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WeightMeasurementUnit);
                }
            }
        }
        
        /// <summary>
        /// The property name is spelled exactly as the entity member it forwards to, and bindings
        /// must use that same spelling.
        /// </summary>
        public string VolumeMeasuementUnitId
        {
            get { return Entity != null ? Entity.VolumeMeasuementUnitId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VolumeMeasuementUnitId, value))
                    {
                        Entity.VolumeMeasuementUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VolumeMeasuementUnitId);
                }
            }
        }
        
        public string VolumeMeasuementUnit
        {
            get { return Entity != null ? Entity.VolumeMeasuementUnit : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VolumeMeasuementUnit, value))
                    {
                        Entity.VolumeMeasuementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VolumeMeasuementUnit);
                }
            }
        }
        
        public string ShelfLifeDurationUnit
        {
            get { return Entity != null ? Entity.ShelfLifeDurationUnit : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShelfLifeDurationUnit, value))
                    {
                        Entity.ShelfLifeDurationUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShelfLifeDurationUnit);
                }
            }
        }
        
        /// <summary>
        /// The image bytes are held by reference, and the getter returns the entity's own array
        /// rather than a copy.
        /// </summary>
        public byte[] PartImageByteData
        {
            get { return Entity != null ? Entity.PartImageByteData : null; }
            set
            {
                if (Entity != null)
                {
                    // For arrays, object.Equals compares references, not contents. A new byte[]
                    // with the same bytes as the stored one counts as a change and calls the dirty
                    // method, while changing bytes inside the stored array in place bypasses this
                    // setter entirely.
                    if (!object.Equals(Entity.PartImageByteData, value))
                    {
                        Entity.PartImageByteData = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartImageByteData);
                }
            }
        }
        
        public string PartImageEttId
        {
            get { return Entity != null ? Entity.PartImageEttId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartImageEttId, value))
                    {
                        Entity.PartImageEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartImageEttId);
                }
            }
        }
        
        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true by chaining to the
        /// three-argument overload.
        /// </summary>
        public SparePartDetailViewModel(SparePartDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for a caller-supplied entity, whereas the
        /// context-only overloads pass true with a newly created one.
        /// </summary>
        public SparePartDetailViewModel(SparePartDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Wraps a brand-new entity and defaults isStartMarkingDirty to true.
        /// </summary>
        public SparePartDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds an empty SparePartDetail here, so every property starts at its default on the new
        /// entity.
        /// </summary>
        public SparePartDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SparePartDetail(), context, true, isStartMarkingDirty, true)
        {

        }
        
        /// <summary>
        /// Runs only the base default constructor and passes it no entity or context.
        /// </summary>
        public SparePartDetailViewModel() { }
    }
}
