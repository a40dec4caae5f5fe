/*
 * Hosts the work-order spare-part list of one inventory item as a tab. All loading is done by a
 * WorkOrderSparePartCollection built from the vessel id, the inventory id and the _rob value. This
 * class creates that collection once, refreshes it at construction and on every Refresh, and
 * cleans it up at the end.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class SparesWorkOrderTabViewModel : TabItemViewModel
    {
        private string _vesselInventoryId;
        private string _vesselId;
        private int _rob;

        private WorkOrderSparePartCollection _partList;
        public WorkOrderSparePartCollection PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); ; }
        }
        public SparesWorkOrderTabViewModel(INavigationContext navigtionContext, string vesselInventoryId, string vesselId,int rob)
            : base(navigtionContext, "WORK ORDERS", true, false)
        {
            _vesselInventoryId = vesselInventoryId;
            _vesselId = vesselId;
            _rob = rob;
            // Creation must come first, because RefreshPartList does nothing while the collection
            // is null.
            InitialisePartList();
            RefreshPartList();
        }

        /// <summary>
        /// The design-time constructor builds no collection, so Refresh has no effect on this
        /// instance.
        /// </summary>
        public SparesWorkOrderTabViewModel()
            : base(NavigationContext.DesignContext(), "HISTORY", false)
        {
            if (IsInDesignMode)
            {
            }
        }



        #region Refresh
        /// <summary>
        /// The parameter is ignored; the same collection is reloaded with the ids given at
        /// construction.
        /// </summary>
        public override void Refresh(Object parameter)
        {
            RefreshPartList();
        }

        private void InitialisePartList()
        {
            // The guard keeps an existing collection, so a second call does not replace it.
            if (_partList == null)
            {
                PartList = new WorkOrderSparePartCollection(NavigationContext, _vesselId, _vesselInventoryId,_rob);
            }
        }
        private void RefreshPartList()
        {
            if (_partList != null)
            {
                _partList.Refresh();
            }
        }
        #endregion

        #region Finalise
        /// <summary>
        /// After cleanup the collection is null, so a later Refresh reloads nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }


            base.Cleanup();
        }
        #endregion
    }
}
