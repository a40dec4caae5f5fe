/*
 * Hosts the engine-details tab of a performance trial, which has three sub-tabs: engine detail
 * entry, ISO correction, and a previous-performance view built over the engine detail sub-tab. The
 * engine detail sub-tab reports back through three callbacks wired in the constructor. A value
 * change recomputes this tab's validity, marks it dirty and forwards to the owner's action. A run
 * selection change re-validates that run once validation has happened, and the sub-tab's engine
 * list is handed to the ISO sub-tab. Refresh, Validate and SetSave fan out over all sub-tabs.
 */
#region Imports

using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion Imports

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    public class PerformanceEngineDetailsTabViewModel : TabItemViewModel<VesselPerformanceTrialViewModel>
    {
        #region Fields

        private MainEngineTrialsISOCorrectionSubTabViewModel _engineDetailsISO;

        public PerformanceEngineDetailsSubTabViewModel EngineDetail;

        #endregion Fields

        #region Properties

        private TabCollectionViewModel _items;

        public TabCollectionViewModel Items
        {
            get => _items;
            private set => Set(() => Items, ref _items, value);
        }

        public Action RaiseCommandChanged;

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The callbacks are set on the engine detail sub-tab before Items exists, and
        /// RaiseValuesChanged accepts a null Items. The owner's action is attached last, and since
        /// the field starts null it becomes the only handler.
        /// </summary>
        public PerformanceEngineDetailsTabViewModel(INavigationContext context, string vesselId
                                        , bool isViewMode
                                        , Action raiseCommandChanged) : base(context, "ENGINE DETAILS", true, false)
        {
            EngineDetail = new PerformanceEngineDetailsSubTabViewModel(NavigationContext, isViewMode)
            {
                VesselId = vesselId,
                RaiseCommandChanged = RaiseValuesChanged,
                IsRunSelectionChangedAction = OnRunSelectionChangedAction,
                AssigningISOLoadPointsAction = AssigningISOLoadPoints,
            };
            _engineDetailsISO = new MainEngineTrialsISOCorrectionSubTabViewModel(NavigationContext);

            // The previous-performance tab receives the same EngineDetail instance rather than one
            // of its own.
            var previousPerformance = new PreviousPerformanceTabViewModel(NavigationContext, EngineDetail);
            Items = new TabCollectionViewModel(NavigationContext, EngineDetail, _engineDetailsISO, previousPerformance);
            RaiseCommandChanged += raiseCommandChanged;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// A null parameter is ignored; otherwise every sub-tab is refreshed and the first one, the
        /// engine detail sub-tab, is selected.
        /// </summary>
        public override void Refresh(VesselPerformanceTrialViewModel parameter)
        {
            if (parameter is not null)
            {
                Items.Refresh(parameter);
                Items.First().IsSelected = true;
            }
        }

        public override bool Validate()
        {
            var result = true;
            foreach (var item in Items)
            {
                // Validate is called before the && so that every sub-tab is validated even after
                // an earlier one fails; the result is true only if all of them pass.
                result = item.Validate() && result;
            }

            return result;
        }

        private void AssigningISOLoadPoints(List<VesselEngineDetailResponse> engineList)
        {
            _engineDetailsISO.EngineList = engineList;
        }

        /// <summary>
        /// Re-validates the changed run only once the engine detail sub-tab has already been
        /// validated, so runs are not checked before the first validation.
        /// </summary>
        private void OnRunSelectionChangedAction(MainEngineDetailsRunViewModel run)
        {
            if (EngineDetail is not null && EngineDetail.IsValidated)
            {
                EngineDetail.RefreshValidation(run);
            }
        }

        public void SetSave()
        {
            foreach (var engineItem in Items)
            {
                // Type check includes subclasses of EngineDetailSubTabViewModel.
                if (engineItem is EngineDetailSubTabViewModel)
                {
                    var subTab = (EngineDetailSubTabViewModel)engineItem;
                    subTab.SetSave();
                }
            }
        }

        private void RaiseValuesChanged()
        {
            // The engine-details flag is copied before the aggregate below, so this change
            // reaches IsTabValid in the same call.
            if (EngineDetail is not null && EngineDetail.IsValidated)
            {
                EngineDetail.IsTabValid = EngineDetail.IsValid;
            }

            // True when there are no sub-tabs or none reports an invalid tab; a single invalid
            // sub-tab makes the whole tab invalid.
            IsTabValid = Items == null || !Items.Any() || !Items.Any(x => !x.IsTabValid);

            AddIsDirty();

            RaiseCommandChanged?.Invoke();
        }

        public override void Cleanup()
        {
            // The owner's action is dropped first; Items is released before the two sub-tabs it
            // holds are cleaned on their own.
            RaiseCommandChanged = null;

            if (Items is not null)
            {
                Items.Cleanup();
                Items = null;
            }

            if (_engineDetailsISO is not null)
            {
                _engineDetailsISO.Cleanup();
                _engineDetailsISO = null;
            }

            if (EngineDetail is not null)
            {
                EngineDetail.Cleanup();
                EngineDetail = null;
            }

            base.Cleanup();
        }

        #endregion Methods
    }
}
