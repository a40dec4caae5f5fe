/*
 * Wraps a FindSpareResponse entity for binding, exposing nine of its string fields as pass-through
 * properties and adding two strings, Unit and Action, that are held by the view model alone. The
 * entity-backed getters return null when no entity is wrapped. Their setters write to Entity, call
 * AddConditionalIsDirty only when the string content changes, and then raise a notification. Unit
 * and Action go through Set with their own fields and never touch Entity. The two constructors
 * that call the base run OnInitialised afterwards, and the shorter overloads reach them by
 * chaining with isStartMarkingDirty set to true. The parameterless constructor does neither.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// FindSpareResponseViewModel of SpareResponse
    /// </summary>
    public partial class FindSpareResponseViewModel : BaseEntityWrapper<FindSpareResponse>
	{

        #region Fields

        #endregion

        #region Properties

        /// <summary>
        /// Gets or Sets PartId
        /// </summary>
        public string PartId
        {
            get
            {
                // A missing entity yields null, not an empty string, so bound text and any caller
                // must cope with null.
                return Entity == null ? default : Entity.PartId;
            }
            set
            {
                if (Entity != null)
                {
                    // For strings, object.Equals compares content, so writing a new "A1" instance
                    // over "A1" is not a change. Writing "" over null is a change, because null
                    // and empty differ here.
                    if (!Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        // Runs only after the entity really holds a different value; see the
                        // string-comparison rule above for what counts as different.
                        AddConditionalIsDirty();
                    }
                    // Fires even when the value is unchanged, as long as an entity is wrapped.
                    RaisePropertyChanged(() => PartId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets VesselInventoryId
        /// </summary>
        public string VesselInventoryId
        {
            get
            {
                return Entity == null ? default : Entity.VesselInventoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }
                    // A rename through the lambda keeps this notification in step with the
                    // property name.
                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets PartName
        /// </summary>
        public string PartName
        {
            get
            {
                return Entity == null ? default : Entity.PartName;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is case-sensitive: "Pump" to "pump" counts as a change and
                    // marks the wrapper dirty.
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        /// <summary>
        /// Gets or Sets MakerReferenceNumber
        /// </summary>
        public string MakerReferenceNumber
        {
            get
            {
                return Entity == null ? default : Entity.MakerReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    // The notification follows the entity write, so a handler reading
                    // MakerReferenceNumber already sees the new value.
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Gets or Sets DrawingPosition
        /// </summary>
        public string DrawingPosition
        {
            get
            {
                return Entity == null ? default : Entity.DrawingPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        /// <summary>
        /// Gets or Sets PlateSheetNumber
        /// </summary>
        public string PlateSheetNumber
        {
            get
            {
                return Entity == null ? default : Entity.PlateSheetNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }

        /// <summary>
        /// Gets or Sets MeasurementUnitId
        /// </summary>
        public string MeasurementUnitId
        {
            get
            {
                // The getter performs no lookup or conversion; it returns the entity's stored
                // identifier as-is.
                return Entity == null ? default : Entity.MeasurementUnitId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurementUnitId, value))
                    {
                        Entity.MeasurementUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnitId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets MeasurementUnitDesc
        /// </summary>
        public string MeasurementUnitDesc
        {
            get
            {
                // This description is stored separately from MeasurementUnitId, and neither setter
                // updates the other.
                return Entity == null ? default : Entity.MeasurementUnitDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurementUnitDesc, value))
                    {
                        Entity.MeasurementUnitDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnitDesc);
                }
            }
        }

        /// <summary>
        /// Gets or Sets MappedComponents
        /// </summary>
        public string MappedComponents
        {
            get
            {
                return Entity == null ? default : Entity.MappedComponents;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MappedComponents, value))
                    {
                        // The value is stored as a single string; no splitting or parsing of
                        // components happens in this wrapper.
                        Entity.MappedComponents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedComponents);
                }
            }
        }

        /// <summary>
        /// This value lives in a view-model field rather than on Entity, so it stays readable when
        /// Entity is null and is not carried by the wrapped FindSpareResponse. This setter does not
        /// call AddConditionalIsDirty itself.
        /// </summary>
        public string Unit { get => _unit; set => Set(() => Unit, ref _unit, value); }
        /// <summary>
        /// Action follows the same pattern as Unit: it is kept on the view model and updated
        /// through Set with a property expression.
        /// </summary>
        public string Action { get => _action; set => Set(() => Action, ref _action, value); }

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor for a FindSpareResponseViewModel
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public FindSpareResponseViewModel(FindSpareResponse entity,
            INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Constructor for a FindSpareResponseViewModel
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public FindSpareResponseViewModel(FindSpareResponse entity,
            INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called after the base constructor has stored the entity, so OnInitialised can rely
            // on Entity and the context being in place.
            OnInitialised();
        }

        /// <summary>
        /// Constructor for a FindSpareResponseViewModel
        /// </summary>
        /// <param name="context"></param>
        public FindSpareResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Constructor for a FindSpareResponseViewModel
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public FindSpareResponseViewModel(INavigationContext context,
            bool isStartMarkingDirty) : base(new FindSpareResponse(), context, true, isStartMarkingDirty, true)
        {
            // The context-only route wraps a freshly created FindSpareResponse, so OnInitialised
            // runs against an empty entity here.
            OnInitialised();
        }

        /// <summary>
        /// Constructor for a FindSpareResponseViewModel
        /// </summary>
        public FindSpareResponseViewModel()
        {
        }

        #endregion
        #region Methods

        #endregion
    }
}
