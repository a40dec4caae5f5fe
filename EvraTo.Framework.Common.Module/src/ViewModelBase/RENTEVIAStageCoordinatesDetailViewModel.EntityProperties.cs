/*
 * Binds one stage coordinate row. Stage and equipment names and the hemisphere indicators read
 * through to Entity, while CoordinateLocation and TripIndex are held on the view model. Every
 * constructor except the parameterless one either wraps a supplied entity or creates an empty one,
 * then calls OnInitialised to derive CoordinateLocation from the stored degrees, minutes and
 * indicators. The indicator setters write only to Entity. Editing them later does not move
 * CoordinateLocation, which keeps whatever construction produced until something assigns it.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.Map;
using System.Text.RegularExpressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one RENTEVIA stage coordinate row and derives a map Location from its degree, minute and
    /// hemisphere fields.
    /// </summary>
    public partial class RENTEVIAStageCoordinatesDetailViewModel : BaseEntityWrapper<RENTEVIAStageCoordinatesDetail>
    {

        #region Properties

        /// <summary>
        /// The location is not part of Entity, so assigning it never calls AddConditionalIsDirty.
        /// </summary>
        public Location CoordinateLocation
        {
            get => _coordinateLocation;
            set => Set(() => CoordinateLocation, ref _coordinateLocation, value);
        }

        /// <summary>
        /// TripIndex is also screen state only, and assigning it leaves the record clean.
        /// </summary>
        public int TripIndex
        {
            get => _tripIndex;
            set => Set(() => TripIndex, ref _tripIndex, value);
        }

        /// <summary>
        /// Same setter pattern throughout. Without an Entity an assignment is ignored, and an equal
        /// value skips the dirty flag but still raises PropertyChanged.
        /// </summary>
        public string StageName
        {
            get => Entity == null ? null : Entity.StageName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StageName, value))
                    {
                        Entity.StageName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StageName);
                }
            }
        }
        public string EquipmentName
        {
            get => Entity == null ? null : Entity.EquipmentName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentName);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this string with a case-sensitive Contains. A capital S or W
        /// anywhere in it makes the axis negative, and any other non-blank text keeps it positive.
        /// </summary>
        public string LatitudeIndicator
        {
            get => Entity == null ? null : Entity.LatitudeIndicator;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatitudeIndicator, value))
                    {
                        Entity.LatitudeIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeIndicator);
                }
            }
        }

        public string LongitudeIndicator
        {
            get => Entity == null ? null : Entity.LongitudeIndicator;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LongitudeIndicator, value))
                    {
                        Entity.LongitudeIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongitudeIndicator);
                }
            }
        }
        #endregion Properties

        #region Construction and Initialization

        public RENTEVIAStageCoordinatesDetailViewModel(RENTEVIAStageCoordinatesDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The entity overloads pass false as the third base argument, while the context-only
        /// overloads pass true along with a newly created entity. OnInitialised runs after the base
        /// call, so Entity is already assigned when the location is derived.
        /// </summary>
        public RENTEVIAStageCoordinatesDetailViewModel(RENTEVIAStageCoordinatesDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public RENTEVIAStageCoordinatesDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public RENTEVIAStageCoordinatesDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RENTEVIAStageCoordinatesDetail(), context, true, isStartMarkingDirty, true)
        {
            // For a freshly created entity, a location is produced only if its constructor already
            // supplied degrees, minutes and indicators for both axes.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so CoordinateLocation is never computed for an instance built this
        /// way.
        /// </summary>
        public RENTEVIAStageCoordinatesDetailViewModel()
        {
        }


        #endregion Construction and Initialization

        #region Methods

        /// <summary>
        /// This adds nothing to the base cleanup. CoordinateLocation and TripIndex are not reset
        /// here.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion Methods
    }
}
