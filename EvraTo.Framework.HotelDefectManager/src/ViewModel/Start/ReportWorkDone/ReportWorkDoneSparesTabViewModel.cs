/*
 * Backs the spare-usage tab of a work-done report. The spare list is built and loaded only the
 * first time the tab is selected. Edits in the list mark the tab dirty and notify the owner
 * through ExternalChanges. The owner later pulls the rows worth saving through GetUpdatedSpares.
 * Validation combines the shared work-order object, every spare row and the base tab checks, and
 * Cleanup releases the spare list and drops the owner callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.Contracts.Custom.HotelDefectManager;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone
{
    public class ReportWorkDoneSparesTabViewModel: TabItemViewModel
    {
        #region Properties

        private string _vesselId;
        private string _vesselName;

        /// <summary>
        /// Owner-supplied callback, invoked after this tab marks itself dirty; Cleanup clears it so
        /// the owner is no longer called afterwards.
        /// </summary>
        public Action ExternalChanges;
        private HotelDefectReportWorkOrderViewModel _sharedObject;
        public HotelDefectReportWorkOrderViewModel SharedObject 
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        private HotelDefectSparePartsUsageCollectionViewModel _spareUsage;
        public HotelDefectSparePartsUsageCollectionViewModel SpareUsage
        {
            get => _spareUsage;
            set => Set(() => SpareUsage, ref _spareUsage, value);
        }

        #endregion

        #region Constructor And Initialization
        public ReportWorkDoneSparesTabViewModel(INavigationContext navigationContext, HotelDefectReportWorkOrderViewModel sharedObject, string vesselId, string vesselName) : base(navigationContext, "SPARE USAGE", true, false)
        {
            SharedObject = sharedObject;
            _vesselId = vesselId;
            _vesselName = vesselName;
        }

        public ReportWorkDoneSparesTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SPARE USAGE", true, true)
        {
            if(IsInDesignMode)
            {
                SpareUsage = new HotelDefectSparePartsUsageCollectionViewModel();
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Uses &amp;= rather than &amp;&amp; so every check still runs after one fails: first the
        /// shared object, then each spare row, then the base tab. The combined result is also
        /// stored in IsTabValid.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            if(SharedObject != null)
                isValid &= SharedObject.Validate();

            if(SpareUsage != null && SpareUsage.Any())
            {
                SpareUsage.ToList().ForEach(spare =>
                {
                    isValid &= spare.Validate();
                });
            }

            isValid &= base.Validate();
            IsTabValid = isValid;

            return IsTabValid;
        }

        #endregion

        #region OnSelected
        /// <summary>
        /// Loading starts only on a selection made while SpareUsage is still null, so later
        /// selections keep the list already loaded.
        /// </summary>
        protected override void OnSelected()
        {
            if (SpareUsage == null)
            {
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                // Started without await so selection returns at once; the list fills in when the
                // load completes.
                SetSpareUsageList();
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
            }
        }

        #endregion

        #region SetSpareUsageList

        private async Task SetSpareUsageList()
        {
            if (SpareUsage == null)
            {
                // Changes reported by the collection go through MarkTabDirty, so they dirty this
                // tab and reach the owner.
                SpareUsage = new HotelDefectSparePartsUsageCollectionViewModel(NavigationContext, SharedObject, _vesselName)
                {
                    ExternalChanges = () => MarkTabDirty()
                };
            }

            // Reorder marks are re-checked only after the spares have finished loading, so the
            // check sees the loaded rows.
            await SpareUsage.GetSparesForReportWorkDone(null, null);
            CheckMarkForReorderColumn();
        }

        #endregion



        #region Change Handler
        private void OnReorderChanged()
        {
            CheckMarkForReorderColumn();
            MarkTabDirty();
        }
        private void CheckMarkForReorderColumn()
        {
            if(SpareUsage != null)
            {
                SpareUsage.CheckAnySpareMarkedForReorder();
            }
        }
        /// <summary>
        /// Sets the dirty flag before notifying the owner, so the owner already sees the tab as
        /// dirty.
        /// </summary>
        private void MarkTabDirty()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges.Invoke();
        }
        #endregion

        /// <summary>
        /// Returns null rather than an empty list when no row qualifies. A row qualifies if its
        /// quantity used is above zero or it is marked for order. For example, with unmarked rows
        /// whose QuantityUsed is 2, null and 0, only the first row is returned.
        /// </summary>
        public List<HotelDefectComponentSpares> GetUpdatedSpares()
        {
            List<HotelDefectComponentSpares> updatedSpares = null;

            if(SpareUsage != null && SpareUsage.Any(spare => 
                    (spare.QuantityUsed != null && spare.QuantityUsed > 0)
                    || spare.IsMarkForOrder))
            {
                updatedSpares = new List<HotelDefectComponentSpares>();

                SpareUsage
                    .Where(spare => (spare.QuantityUsed != null && spare.QuantityUsed > 0)
                    || spare.IsMarkForOrder)
                    .ToList()
                    .ForEach(spare =>
                    {
                        // Each returned entity is stamped with the vessel id given to the
                        // constructor.
                        spare.Entity.VesId = _vesselId;
                        updatedSpares.Add(spare.Entity);
                    });
            }

            return updatedSpares;
        }
        public override void Cleanup()
        {
            // The spare list stays null if the tab was never selected, so there may be nothing to
            // release.
            if (_spareUsage != null)
            {
                _spareUsage.Cleanup();
                _spareUsage = null;
            }

            ExternalChanges = null;
            base.Cleanup();
        }
    }
}
