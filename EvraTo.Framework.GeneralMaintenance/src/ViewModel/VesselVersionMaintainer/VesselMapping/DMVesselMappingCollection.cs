using System;
using System.Collections;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.VesselVersionMaintainer.VesselMapping
{
    /// <summary>
    /// viewmodel to handle DM vessel  mapping
    /// </summary>
    public class DMVesselMappingCollection : SpecialisedObservableCollection<DownloadManagerVesselDetails>,
        IDropTarget
    {
        #region Public Member

        /// <summary>
        ///     The transfer mapping
        /// </summary>
        public Action<IEnumerable> TransferMapping;

        /// <summary>
        ///     The on selected item changed
        /// </summary>
        public Action OnSelectedItemChange;

        #endregion Public Member

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="DMVesselMappingCollection" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public DMVesselMappingCollection(INavigationContext navigationContext) : base(navigationContext)
        {
        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        ///     Maps the selected items.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        public void MapSelectedItems(IEnumerable selectedItems)
        {
        }

        /// <summary>
        ///     Unmaps the selected items.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        public void UnMapSelectedItems(IEnumerable selectedItems)
        {
        }

        /// <summary>
        ///     Determines whether this instance [can drop] the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        ///     <c>true</c> if this instance [can drop] the specified data; otherwise, <c>false</c>.
        /// </returns>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Accepts every drop, whatever the dragged data is.
            return true;
        }

        /// <summary>
        ///     Drops the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void Drop(IEnumerable<IDragData> data)
        {
            // Passes the drag data on as-is. MapSelectedItems is empty here, so a drop currently
            // changes nothing.
            MapSelectedItems(data);
        }

        #endregion Public Methods
    }
}
