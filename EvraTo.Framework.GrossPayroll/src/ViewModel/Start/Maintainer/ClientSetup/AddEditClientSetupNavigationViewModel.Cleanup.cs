/*
 * Tears down the add/edit client setup navigation view model when it is released. Each child view
 * model, lookup control and list it holds is cleaned up or cleared and then set to null, and any
 * event handler this class attached to a member is detached before that member is cleaned. Cached
 * command fields are then dropped, the dirty flag is cleared and the base teardown runs last.
 * Every member step sits behind a null check, so members that were never created or were already
 * released are skipped.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    #region Using Directives

    using Common.Events;
    using Common.Helpers;
    using Common.Module.ViewModel;
    using Common.Module.ViewModel.Lookups;
    using Common.Module.ViewModelBase;
    using Common.ViewModel;
    using Contracts.Custom.GrossPayroll;
    using DataServices.Shared.Contracts.Common;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.GrossPayroll;
    using GalaSoft.MvvmLight.Command;
    using Unity;
    using Newtonsoft.Json;
    using System.Linq;

    #endregion Using Directives

    /// <summary>
    /// Defines the <see cref="AddEditClientSetupNavigationViewModel" />
    /// </summary>
    public partial class AddEditClientSetupNavigationViewModel : BaseNavigationViewModel
    {
        #region Methods

        /// <summary>
        /// Cleans up the instance.
        /// </summary>
        public override void Cleanup()
        {
            if (ActivityDetailsList is not null)
            {
                // The child list is cleaned before the reference is dropped so it can release what
                // it holds; setting it to null afterwards means the null check skips it on any
                // later pass.
                ActivityDetailsList.Cleanup();
                ActivityDetailsList = null;
            }

            if (_selectedActivityScheduleTemplate is not null)
            {
                _selectedActivityScheduleTemplate = null;
            }

            if (_selectedPayscaleItems is not null)
            {
                if (_selectedPayscaleItems.Any())
                {
                    // ToList takes a snapshot, so each item is visited from a separate list rather
                    // than from the collection being emptied below. The handler is removed before
                    // the item is cleaned, so the item's PropertyChanged event no longer
                    // references this view model and can no longer call back into it.
                    _selectedPayscaleItems.ToList().ForEach(x =>
                    {
                        x.PropertyChanged -= PayscaleItem_PropertyChanged;
                        x.Cleanup();
                        x = null;
                    });
                }

                // Clear runs after every item has been detached and cleaned, leaving the
                // collection with no references before the field itself is dropped.
                _selectedPayscaleItems.Clear();
                _selectedPayscaleItems = null;
            }

            if (_selectedMovementList is not null)
            {
                if (_selectedMovementList.Any())
                {
                    // Same order as the payscale items: snapshot, detach
                    // MovementType_PropertyChanged, then clean each movement entry.
                    _selectedMovementList.ToList().ForEach(x =>
                    {
                        x.PropertyChanged -= MovementType_PropertyChanged;
                        x.Cleanup();
                        x = null;
                    });
                }

                _selectedMovementList.Clear();
                _selectedMovementList = null;
            }

            if (ClientDetails is not null)
            {
                // All three handlers are detached before ClientDetails.Cleanup. Any save, property
                // change or direct crew employment notification it raises from then on, including
                // during its own cleanup, no longer reaches this view model.
                ClientDetails.SaveExecuted -= ClientDetails_SaveExecuted;
                ClientDetails.PropertyChanged -= ClientDetails_PropertyChanged;
                ClientDetails.OnEnableDirectCrewEmploymentChanged -= this.EnableDirectCrewEmploymentChanged;
                ClientDetails.Cleanup();
                ClientDetails = null;
            }

            if (PeriodClosureList is not null)
            {
                // These lookup-style lists get no per-item work here: they are only emptied and
                // dropped.
                PeriodClosureList.Clear();
                PeriodClosureList = null;
            }

            if (PermitAdjustmentsList is not null)
            {
                if (PermitAdjustmentsList.Any())
                {
                    PermitAdjustmentsList.ToList().ForEach(x =>
                    {
                        // Each permit adjustment has its dirty flag reset before cleanup, and the
                        // list's own flag is reset afterwards, so both item-level and list-level
                        // state are cleared.
                        x.ClearIsDirty();
                        x.Cleanup();
                        x = null;
                    });
                }

                PermitAdjustmentsList.ClearIsDirty();
                PermitAdjustmentsList.Cleanup();
                PermitAdjustmentsList = null;
            }

            if (ConfigurableStatusList is not null)
            {
                if (ConfigurableStatusList.Any())
                {
                    ConfigurableStatusList.ToList().ForEach(x =>
                    {
                        // Configurable statuses follow the same two-level pattern as permit
                        // adjustments: item flags and cleanup first, then the list's flag and
                        // cleanup.
                        x.ClearIsDirty();
                        x.Cleanup();
                        x = null;
                    });
                }

                ConfigurableStatusList.ClearIsDirty();
                ConfigurableStatusList.Cleanup();
                ConfigurableStatusList = null;
            }

            if (AllowMovementTypeList is not null)
            {
                if (AllowMovementTypeList.Any())
                {
                    AllowMovementTypeList.ToList().ForEach(x =>
                    {
                        // Allowed movement types are cleaned per item and as a list, but no dirty
                        // flag is reset for them.
                        x.Cleanup();
                        x = null;
                    });
                }

                AllowMovementTypeList.Cleanup();
                AllowMovementTypeList = null;
            }

            if (PortageTemplateList is not null)
            {
                PortageTemplateList.Clear();
                PortageTemplateList = null;
            }

            if (PayFrequencyList is not null)
            {
                PayFrequencyList.Clear();
                PayFrequencyList = null;
            }

            if (PaySlipFormat is not null)
            {
                PaySlipFormat.Clear();
                PaySlipFormat = null;
            }

            if (AllotmentFileOptionList is not null)
            {
                AllotmentFileOptionList.Clear();
                AllotmentFileOptionList = null;
            }

            if (TravelPayList is not null)
            {
                TravelPayList.Clear();
                TravelPayList = null;
            }

            if (CompanyLookup is not null)
            {
                // The company and vessel lookup controls provide their own Cleanup, so each is
                // called before its reference is dropped.
                CompanyLookup.Cleanup();
                CompanyLookup = null;
            }

            if (VesselLookupControl is not null)
            {
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            if (_selectedPayscaleItems is not null)
            {
                _selectedPayscaleItems.Clear();
                _selectedPayscaleItems = null;
            }

            if (_selectedMovementList is not null)
            {
                _selectedMovementList.Clear();
                _selectedMovementList = null;
            }

            if (ActivityScheduleTemplateList is not null)
            {
                ActivityScheduleTemplateList.Clear();
                ActivityScheduleTemplateList = null;
            }

            if (_selectedAccumulators is not null)
            {
                // The selected accumulators are cleared before the source list, whose items still
                // carry this view model's handler.
                _selectedAccumulators.Clear();
                _selectedAccumulators = null;
            }

            if (_accumulatorSourceList is not null)
            {
                // OnAccumulatorListSelectionChanged is detached from every source item before the
                // list is cleaned. There is no Any check here; on an empty list ToList yields
                // nothing and the loop simply does no work.
                _accumulatorSourceList.ToList().ForEach(x => x.PropertyChanged -= OnAccumulatorListSelectionChanged);
                _accumulatorSourceList.Cleanup();
                _accumulatorSourceList = null;
            }

            if (_cCRecepientsList is not null)
            {
                _cCRecepientsList.Clear();
                _cCRecepientsList = null;
            }

            if (_currencyList is not null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            // The cached command fields are set to null, so the command objects are no longer
            // referenced from this instance.
            _onEmailAddressChangedCommand = null;
            _saveCommand = null;
            _activityScheduleCommand = null;
            _accumulatorSelectionChangeCommand = null;
            _removeAccumulatorCommand = null;

            // The dirty flag is cleared only after all children are released. base.Cleanup comes
            // last, so the base-class teardown runs after the members declared in this class are
            // gone.
            ClearIsDirty();
            base.Cleanup();
        }

        #endregion Methods
    }
}
