/*
 * Exposes six string fields of a wrapped InventoryDetail entity as bindable properties that read
 * and write the entity directly, so the view model keeps no copies of its own. A setter calls
 * AddConditionalIsDirty only when the incoming value differs from the stored one. It raises a
 * change notification on every write, as long as an entity exists. The constructors either wrap a
 * given entity or create a blank one, and all of them forward to the base wrapper.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Reporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InventoryDetailViewModel : BaseEntityWrapper<InventoryDetail>
    {
        #region properties

        public string VivId
        {
            // Yields null when no entity is wrapped, so bound views see an empty value instead of
            // an exception.
            get => Entity?.VivId;
            set
            {
                // With no entity, the assignment is dropped silently and no notification is
                // raised.
                if (Entity != null)
                {
                    // The static Equals compares string contents and treats null and empty as
                    // different: with VivId null, assigning an empty string counts as a change and
                    // reaches AddConditionalIsDirty.
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings re-read the property
                    // after every write; the lambda names the property rather than a string
                    // literal.
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string VesselInventoryName
        {
            get => Entity?.VesselInventoryName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselInventoryName, value))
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
            get => Entity?.MakerReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get => Entity?.DrawingPosition;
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

        public string PlateSheetNumber
        {
            get => Entity?.PlateSheetNumber;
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

        public string MeasurementUnit
        {
            get => Entity?.MeasurementUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public InventoryDetailViewModel(InventoryDetail entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        public InventoryDetailViewModel(InventoryDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        public InventoryDetailViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Creates a blank InventoryDetail to wrap. It passes true as the third base argument,
        /// where the entity-taking overloads pass false.
        /// </summary>
        public InventoryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InventoryDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base wrapper, so neither an entity nor a navigation context is
        /// supplied here.
        /// </summary>
        public InventoryDetailViewModel()
        {
        }

        #endregion
    }
}
