/*
 * Wizard step titled "Incorrect Item Action" in the goods-receipt flow that works on a shared
 * GoodReceiptViewModelWrapper and exposes a bindable list of incorrect-part wrappers. When the
 * step is selected, it loads the incorrect-item-usability lookup entries from the marine data
 * service in the background, unless they are already cached. The fetch keeps the busy indicator
 * raised while it runs and keeps only the entries with the requested lookup code. Cleanup drops
 * the cache, so a later selection fetches the entries again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt
{
    public class IncorrectItemActionWizardStepViewModel : WizardStepViewModel<GoodReceiptViewModelWrapper>
    {
        #region Imported Properties

        /// <summary>
        /// Cached lookup entries; null means not loaded yet, or cleared, and OnSelected uses that
        /// to decide whether to fetch.
        /// </summary>
        private System.Collections.Generic.List<MaintenanceAttributeLookup> _incorrectItemUsabilityLookup;
        /// <summary>
        /// Sets and gets the IncorrectItemUsabilityLookup property.
        /// </summary>
        public System.Collections.Generic.List<MaintenanceAttributeLookup> IncorrectItemUsabilityLookup
        {
            get { return _incorrectItemUsabilityLookup; }
            set
            {
                Set(() => IncorrectItemUsabilityLookup, ref _incorrectItemUsabilityLookup, value);
            }
        }

        private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> _incorrectPartList;
        public SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> IncorrectPartList
        {
            get { return _incorrectPartList; }
            set
            {
                Set(() => IncorrectPartList, ref _incorrectPartList, value);
            }
        }
        
        #endregion Imported Properties

        public IncorrectItemActionWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChangesAction, GoodReceiptViewModelWrapper sharedObject, int index)
            : base(navigationContext, "Incorrect Item Action", raiseCommandChangesAction, sharedObject, index)
        {
        }


        /// <summary>
        /// Design-time constructor with a design navigation context, no command callback, no shared
        /// object and a fixed step index of 2.
        /// </summary>
        public IncorrectItemActionWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "Incorrect Item Action", null, null, 2)
        {
            if (IsInDesignMode)
            {
            }
        }

        public override bool CanGoNext()
        {
            return base.CanGoNext();
        }

        public override void GoNext()
        {
            base.GoNext();
        }

        protected override void OnSelected()
        {
            // The fetch starts only when nothing is cached, and its task is discarded, so
            // base.OnSelected runs at once without waiting for the lookup data.
            if (this._incorrectItemUsabilityLookup == null)
            {
                _ = GetIncorrectItemUsabilityLookup();
            }

            base.OnSelected();
        }        

        private async Task GetIncorrectItemUsabilityLookup()
        {
            var cancelToken = CreateCurrentCancelationToken();
            // Each AddIsBusy is paired with the RemoveIsBusy in the finally block, so the busy
            // state is released on success, on cancellation and on exceptions.
            AddIsBusy();
            MaintenanceAttributeDetailRequest request = new MaintenanceAttributeDetailRequest
            {
                LookupCodes = new List<string> { EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.INCORRECTITEMUSABILITY) }
            };

            List<MaintenanceAttributeLookup> result = null;
            try
            {
                result = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // A cancelled request leaves the cache null, so the next selection of the step
                // tries again.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty response also leaves the cache null, which again causes a retry on
            // the next selection.
            if (result != null && result.Any())
            {
                // Filters on the same code that was requested, so entries with any other lookup
                // code in the response are dropped.
                IncorrectItemUsabilityLookup = result.Where(y => y.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.INCORRECTITEMUSABILITY)).ToList();
            }

        }

        public override void Cleanup()
        {
            // Empties the list and then drops the reference, resetting the state that OnSelected
            // checks before the base cleanup runs.
            if (this._incorrectItemUsabilityLookup != null)
            {
                this._incorrectItemUsabilityLookup.Clear();
                this._incorrectItemUsabilityLookup = null;
            }
            base.Cleanup();
        }


    }
}
