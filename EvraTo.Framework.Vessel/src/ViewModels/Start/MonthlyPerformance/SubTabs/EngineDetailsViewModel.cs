/*
 * Builds the view model for one engine's tab on the monthly performance screen, holding a
 * collection of sub-tabs: an engine detail sub-tab, an ISO correction sub-tab fed with ISO data
 * filtered to this engine and, when a security key grants permission, a performance curve sub-tab.
 * The detail sub-tab drives state back up. It calls UpdateIsEngineEnabled as a callback and raises
 * ValuesChanged, which this class turns into a validity refresh, a dirty mark and its own
 * ValuesChanged. The enabled flag gates validation, so a disabled engine always reports valid.
 */
using System;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs
{
    public class EngineDetailsViewModel : TabItemViewModel<VesselPerformanceViewModel>
    {
        #region Public Properties
        /// <summary>
        /// Raised after a change in the detail sub-tab has been folded into this tab's validity and
        /// dirty state; no handler is required because the invoke is null-checked.
        /// </summary>
        public Action ValuesChanged;
        /// <summary>
        /// Set true by any value change and recomputed from the detail sub-tab's engine RPM; while
        /// false, every validation method returns true without checking.
        /// </summary>
        private bool _isEngineEnabled = false;
        public bool IsEngineEnabled
        {
            get => _isEngineEnabled;
            set => Set(() => IsEngineEnabled, ref _isEngineEnabled, value);
        }
        private decimal? _propellerPitch;
        public decimal? PropellerPitch
        {
            get => _propellerPitch;
            set => Set(() => PropellerPitch, ref _propellerPitch, value);
        }

        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get => _items;
            private set => Set(() => Items, ref _items, value);
        }
        #endregion


        #region Constructors
        public EngineDetailsViewModel(INavigationContext navigtionContext, int engineIndex,
            VesselEngineDetailResponse engineDetailsEntity, VesselPerformanceViewModel monthlyPerformanceEntity,
            MonthlyPerformanceISOCorrectedResponse monthlyPerformanceISO, decimal? propellerPitch, string vesselId, bool isViewMode) : base(navigtionContext, $"ENGINE {engineIndex}", true, false)
        {
            // UpdateIsEngineEnabled is handed over as a callback so the sub-tab can make this tab
            // re-read its RPM.
            var engineSubTabViewModel = new EngineDetailSubTabViewModel(NavigationContext, engineDetailsEntity, monthlyPerformanceEntity, propellerPitch, vesselId, isViewMode, UpdateIsEngineEnabled);
            // Receives null when the engine has no particular id, or when the ISO response lacks
            // parameters or cylinders.
            var engineDetailsISOCorrectionSubTabViewModel = new EngineDetailsISOCorrectionSubTabViewModel(NavigationContext, GetEngineParticularISODetails(engineDetailsEntity, monthlyPerformanceISO));

            Items = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] { engineSubTabViewModel, engineDetailsISOCorrectionSubTabViewModel });

            // The performance curve sub-tab is added only when the module service grants this
            // security key's permission.
            var hasPerformanceCurvePermission = VMService.ModuleService.GetSecurityKey("Vessel", "3B078A96-C9D3-4E6B-8ED7-27D8C5A5775A").Permission;

            if (hasPerformanceCurvePermission)
                Items.Add(new EngineDetailsPerformanceCurveSubTabViewModel(NavigationContext, engineDetailsEntity, vesselId, true));

            // Only the detail sub-tab's changes are forwarded; the other sub-tabs have no
            // subscription here.
            engineSubTabViewModel.ValuesChanged += RaiseValuesChanged;
        }

        #endregion

        #region private Methods
        public void SetSave()
        {
            // Uses an is check, so subclasses of the detail sub-tab also get SetSave.
            Items.ForEach(x => { if (x is EngineDetailSubTabViewModel) (x as EngineDetailSubTabViewModel).SetSave(); });
            }
        private void RaiseValuesChanged()
        {
            // The tab is valid when there are no items or when every item is valid; for example,
            // one invalid sub-tab out of three makes it invalid.
            IsTabValid = Items == null || !Items.Any() || !Items.Any(x => !x.IsTabValid);
            AddIsDirty();
            // Writes the field, not the property, so Set is bypassed and no change notification is
            // sent for IsEngineEnabled.
            _isEngineEnabled = true;
            if (ValuesChanged != null)
                ValuesChanged();
        }
        private MonthlyPerformanceISOCorrectedResponse GetEngineParticularISODetails(VesselEngineDetailResponse engineDetailsEntity, MonthlyPerformanceISOCorrectedResponse monthlyPerformanceISO)
        {
            MonthlyPerformanceISOCorrectedResponse engineParticularsISOEntity = null;
            // All checks must pass; otherwise the method returns null rather than an empty
            // response.
            if (engineDetailsEntity != null && !string.IsNullOrWhiteSpace(engineDetailsEntity.VesselParticularId) && monthlyPerformanceISO != null
                && monthlyPerformanceISO.CorrectedParameterResponses != null && monthlyPerformanceISO.CorrectedParameterResponses.Any()
                && monthlyPerformanceISO.PerformanceCylinders != null && monthlyPerformanceISO.PerformanceCylinders.Any())
            {
                // Keeps only the parameters and cylinders whose PtrId equals the engine's
                // particular id. With entries for two particulars, only this engine's remain, and
                // the lists end up empty when none match.
                engineParticularsISOEntity = new MonthlyPerformanceISOCorrectedResponse
                {
                    CorrectedParameterResponses = monthlyPerformanceISO.CorrectedParameterResponses
                                                    .Where(x => x.PtrId.Equals(engineDetailsEntity.VesselParticularId))
                                                    .ToList(),
                    PerformanceCylinders = monthlyPerformanceISO.PerformanceCylinders
                                                .Where(x => x.PtrId.Equals(engineDetailsEntity.VesselParticularId))
                                                .ToList()
                };
            }

            return engineParticularsISOEntity;
        }

        public override void Refresh(VesselPerformanceViewModel parameter)
        {
            if (Items != null && Items.Any())
            {
                Items.Refresh(parameter);
            }
        }

        public override bool Validate()
        {
            bool status = true;
            if (_isEngineEnabled)
            {
                if (Items != null)
                    Items.ForEach(x => { status = status && x.Validate(); });
                // Validity is recomputed only for an enabled engine; when it is disabled,
                // IsTabValid keeps its previous value.
                IsTabValid = Items == null || !Items.Any() || !Items.Any(x => !x.IsTabValid);
            }
            return status;
        }
        public bool ValidateGrids()
        {
            bool status = true;
            if (_isEngineEnabled)
                Items.ForEach(item =>
                {
                    // Exact type match, so subclasses of the detail sub-tab are skipped here,
                    // unlike in SetSave.
                    if (item.GetType() == typeof(EngineDetailSubTabViewModel))
                        status = status && (item as EngineDetailSubTabViewModel).ValidateGridValues(true);
                });
            return status;
        }
        public bool ValidateIndicativePowers()
        {
            bool status = true;
            if (_isEngineEnabled)
                Items.ForEach(item =>
                {
                    if (item.GetType() == typeof(EngineDetailSubTabViewModel))
                        status = status && (item as EngineDetailSubTabViewModel).ValidateIndicativePower();
                });
            return status;
        }

        public void UpdateIsEngineEnabled()
        {
            if (Items != null && Items.Any())
            {
                Items.ForEach(item =>
                {
                    if (item.GetType() == typeof(EngineDetailSubTabViewModel))
                        _isEngineEnabled = (item as EngineDetailSubTabViewModel).EngineRPM.GetValueOrDefault() > 0;
                });
            }
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                // Nulling Items after cleanup goes through Set and makes later Refresh or Validate
                // calls skip the collection.
                Items = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
