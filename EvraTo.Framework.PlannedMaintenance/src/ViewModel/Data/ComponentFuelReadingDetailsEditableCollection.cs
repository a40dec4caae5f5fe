/*
 * Editable collection of fuel-counter reading rows. Validating an edited row first notifies the
 * owner through a callback, then returns the row's own Validate result. In design mode the
 * constructor seeds two sample rows so a designer has data to show. The RefreshItems override has
 * an empty body, and Cleanup drops the callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Resources;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ComponentFuelReadingDetailsEditableCollection : BaseEditableCollection<ComponentFuelCounterReadingDetailViewModel>
    {
        /// <summary>
        /// Owner callback fired on every ValidateItem call. Null is allowed and is skipped.
        /// </summary>
        private Action _onValuesChanged;

        public ComponentFuelReadingDetailsEditableCollection(INavigationContext navigationContext, Action onValuesChanged) : base(navigationContext)
        {
            _onValuesChanged = onValuesChanged;

            // Design mode only: adds sample Fuel and Gas readings of 5000 and 4000, each with a
            // design navigation context.
            if (IsInDesignMode)
            {
                Add(new ComponentFuelCounterReadingDetailViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentFuelCounterReadingDetail()
                {
                    MeterMode = "Fuel",
                    MeterReading = 5000,
                }, NavigationContext.DesignContext()));


                Add(new ComponentFuelCounterReadingDetailViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.ComponentFuelCounterReadingDetail()
                {
                    MeterMode = "Gas",
                    MeterReading = 4000,
                }, NavigationContext.DesignContext()));
            }
        }

        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {

        }

        /// <summary>
        /// The callback fires before validation, so the owner is told of every edit, including ones
        /// that fail. oldValues is not read.
        /// </summary>
        protected override bool ValidateItem(ComponentFuelCounterReadingDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (_onValuesChanged != null)
                _onValuesChanged();
            return item.Validate();
        }
        /// <summary>
        /// Nulls the callback so validations after cleanup no longer call the owner.
        /// </summary>
        public override void Cleanup()
        {
            _onValuesChanged = null;
            base.Cleanup();
        }
    }
}
