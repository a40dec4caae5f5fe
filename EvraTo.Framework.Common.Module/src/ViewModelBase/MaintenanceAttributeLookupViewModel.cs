/*
 * Wraps a maintenance attribute lookup entry, exposing its sort order for binding and building a
 * vector icon from its stored path markup once it is initialised.
 */
using System.Linq.Expressions;
using System.Windows.Media;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MaintenanceAttributeLookupViewModel : BaseEntityWrapper<MaintenanceAttributeLookup>
    {
        PathGeometry _icon;
        private bool _isChecked;

        #region Properties
        public int? SortOrder
        {
            get { return Entity == null ? null : Entity.SortOrder; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }
      

        /// <summary>
        /// PathButtonImage is parsed with WPF path markup syntax into the figures of a new
        /// PathGeometry. A null or whitespace string skips parsing and leaves Icon unchanged, while
        /// malformed markup makes Parse throw.
        /// </summary>
        void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(PathButtonImage))
            {
                Icon = new PathGeometry
                {
                    Figures = PathFigureCollection.Parse(PathButtonImage)
                };
            }
        }
        #endregion

    }
}
