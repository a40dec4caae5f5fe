/*
 * Wraps a sea rule region record for display on a map. Scalar properties forward to the entity.
 * OnInitialised turns the entity's colour string and coordinate list into a LocationCollection and
 * two brushes for drawing the region's area and outline. Each constructor runs OnInitialised once,
 * so the points and brushes match the entity as it was at construction; later edits through the
 * setters do not rebuild them. DescriptionAndCategory joins two properties into one label. Cleanup
 * empties the points before the base cleanup runs.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism;
using Telerik.Windows.Controls.Map;
using EvraTo.Contracts.Custom.EnvironmentalManagement.Map;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SeaRuleRegionResponseViewModel : BaseEntityWrapper<SeaRuleRegionResponse>
    {
        /// <summary>
        /// Wraps a given region. The third base argument is false here, while the constructor that
        /// creates a blank region passes true.
        /// </summary>
        public SeaRuleRegionResponseViewModel(SeaRuleRegionResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shorthand that passes true for isStartMarkingDirty and then takes the same path as the
        /// constructor above.
        /// </summary>
        public SeaRuleRegionResponseViewModel(SeaRuleRegionResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Creates a fresh entity and runs the same initialisation, so the points and brushes are
        /// built only if that entity already holds a coordinate list.
        /// </summary>
        public SeaRuleRegionResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new SeaRuleRegionResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Points and both brushes are set only in OnInitialised, and only when the entity has a
        /// coordinate list. Otherwise they stay null.
        /// </summary>
        private LocationCollection _points;
        private System.Windows.Media.SolidColorBrush _fillBrush;
        private System.Windows.Media.SolidColorBrush _strokeBrush;
        private bool _isVesselInside;

        #region public properties

        /// <summary>
        /// Every entity-backed setter below follows one pattern. With no Entity it returns
        /// silently. With an equal value it skips the dirty mark but still raises PropertyChanged.
        /// </summary>
        public string SeaRuleRegionId
        {
            get => Entity?.SeaRuleRegionId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.SeaRuleRegionId, value))
                {
                    Entity.SeaRuleRegionId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SeaRuleRegionId);
            }
        }

        public string Title
        {
            get => Entity?.Title;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.Title, value))
                {
                    Entity.Title = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Title);
            }
        }

        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.Description, value))
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Description);
            }
        }

        public string Type
        {
            get => Entity?.Type;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.Type, value))
                {
                    Entity.Type = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Type);
            }
        }

        /// <summary>
        /// Read only by OnInitialised to build the brushes. Setting it afterwards marks the record
        /// dirty and notifies, but FillBrush and StrokeBrush keep the old colour.
        /// </summary>
        public string Color
        {
            get => Entity?.Color;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.Color, value))
                {
                    Entity.Color = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Color);
            }
        }

        public bool IsDeleted
        {
            get => Entity != null ? Entity.IsDeleted : false;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        /// <summary>
        /// Reads 0 when there is no Entity.
        /// </summary>
        public int TotalSets
        {
            get => Entity != null ? Entity.TotalSets : 0;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.TotalSets, value))
                {
                    Entity.TotalSets = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TotalSets);
            }
        }

        public string WasteCategoryDescription
        {
            get => Entity?.WasteCategoryDescription;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.WasteCategoryDescription, value))
                {
                    Entity.WasteCategoryDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WasteCategoryDescription);
            }
        }

        public double LabelLatitude
        {
            // Without an Entity, the label is placed at 0,0.
            get => Entity != null ? Entity.LabelLatitude : 0;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.LabelLatitude, value))
                {
                    Entity.LabelLatitude = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LabelLatitude);
            }
        }

        /// <summary>
        /// Reads 0 when there is no Entity, matching LabelLatitude, so a label without an entity is
        /// placed at 0,0.
        /// </summary>
        public double LabelLongitude
        {
            get => Entity != null ? Entity.LabelLongitude : 0;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.LabelLongitude, value))
                {
                    Entity.LabelLongitude = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LabelLongitude);
            }
        }
        #endregion

        /// <summary>
        /// Color must be a string ColorConverter accepts, such as "#FF0000" or "Red". Fill and
        /// stroke use the same colour, at opacity 0.6 and 0.8, so the outline shows stronger than
        /// the area inside.
        /// </summary>
        private void OnInitialised()
        {
            // Both conditions must hold. A region with no coordinate list gets no brushes either,
            // even when Color is set.
            if (Entity != null && Entity.SeaRuleRegionCoordinateList != null)
            {
                // Color is a struct, so each brush gets its own copy, and changing one brush's
                // colour later leaves the other unchanged.
                var color = (System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString(Entity.Color));

                FillBrush = new System.Windows.Media.SolidColorBrush
                {
                    Opacity = 0.6,
                    Color = color
                };

                StrokeBrush = new System.Windows.Media.SolidColorBrush
                {
                    Opacity = 0.8,
                    Color = color
                };

                // Each view model builds its own collection, so a Points instance is never shared
                // between regions.
                Points = new LocationCollection();

                // Coordinates are copied in list order, which sets the outline's vertex order on
                // the map.
                Points.AddRange(Entity.SeaRuleRegionCoordinateList.Select(x => new Location()
                {
                    Latitude = x.Latitude,
                    Longitude = x.Longitude,
                }));
            }
        }

        /// <summary>
        /// Two spaces separate the parts. For example, "Baltic" and "Sewage" give "Baltic
        /// (Sewage)", and with no category the text ends in "  ()".
        /// </summary>
        public string DescriptionAndCategory => $"{Description}  ({WasteCategoryDescription})";

        #region overrides

        public override void Cleanup()
        {
            // The points are cleared before the reference is dropped, so any map shape still bound
            // to the collection loses them too.
            if (Points != null)
            {
                Points.Clear();
                Points = null;
            }

            // The base cleanup runs last, after the points have been released.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter raises a notification, so a bound map shape picks up a replaced collection or
        /// the null that Cleanup sets.
        /// </summary>
        public LocationCollection Points
        {
            get { return _points; }
            set
            {
                _points = value;
                RaisePropertyChanged(() => Points);
            }
        }

        /// <summary>
        /// Null until OnInitialised builds it. Replacing the brush notifies the view, so a bound
        /// shape repaints with the new brush.
        /// </summary>
        public System.Windows.Media.SolidColorBrush FillBrush
        {
            get { return _fillBrush; }
            set
            {
                _fillBrush = value;
                RaisePropertyChanged(() => FillBrush);
            }
        }

        /// <summary>
        /// Built in OnInitialised alongside FillBrush from the same colour but with a higher
        /// opacity. It stays null whenever FillBrush does.
        /// </summary>
        public System.Windows.Media.SolidColorBrush StrokeBrush
        {
            get { return _strokeBrush; }
            set
            {
                _strokeBrush = value;
                RaisePropertyChanged(() => StrokeBrush);
            }
        }
    }
}
