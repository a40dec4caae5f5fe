/*
 * Backs the Causation tab of the defect work-done wizard, showing investigation text and the
 * causes recorded for a defect work order. The runtime constructor copies the investigation
 * analysis and conclusion from the given DefectDetail. Refresh starts GetMarineCausationDetail
 * with the vessel and work order ids from the wizard's DefectReportWorkOrderViewModel. When
 * records come back, they are split by lookup code into DirectCauses and RootCauses, and each
 * record is wrapped in a MarineCausationDetailViewModel. Cleanup cleans up and drops both
 * collections and the defect reference before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine.Causation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectDetailWizardCausationTabViewModel : TabItemViewModel<DefectReportWorkOrderViewModel>
    {
        #region Private Properties

        private DefectDetail _defectAttribute;
        #endregion
        #region Public Properties

        /// <summary>
        /// Holds causes with the Immediate or Contributing lookup codes; the whole collection is
        /// replaced, not edited in place, each time causation data arrives.
        /// </summary>
        private SpecialisedObservableCollection<MarineCausationDetailViewModel> _directCauses;
        public SpecialisedObservableCollection<MarineCausationDetailViewModel> DirectCauses
        {
            get
            {
                return _directCauses;
            }
            set
            {
                Set(() => DirectCauses, ref _directCauses, value);
            }
        }

        /// <summary>
        /// Holds causes with the ICompany, Office or Vessel lookup codes, built the same way as
        /// DirectCauses.
        /// </summary>
        private SpecialisedObservableCollection<MarineCausationDetailViewModel> _rootCauses;
        public SpecialisedObservableCollection<MarineCausationDetailViewModel> RootCauses
        {
            get
            {
                return _rootCauses;
            }
            set
            {
                Set(() => RootCauses, ref _rootCauses, value);
            }
        }
        private string _investigationAnalysis;
        public string InvestigationAnalysis
        {
            get
            {
                return _investigationAnalysis;
            }
            set
            {
                Set(() => InvestigationAnalysis, ref _investigationAnalysis, value);
            }
        }

        private string _investigationConclusion;

        public string InvestigationConclusion
        {
            get { return _investigationConclusion; }
            set { Set(() => InvestigationConclusion, ref _investigationConclusion, value); }
        }
        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectDetailWizardCausationTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="defectAttribute">The defect detail.</param>
        public DefectDetailWizardCausationTabViewModel(INavigationContext context, DefectDetail defectAttribute)
            : base(context, "Causation", isSticky: false)
        {
            _defectAttribute = defectAttribute;
            // With a null defect both investigation properties stay null.
            if(_defectAttribute!=null)
            {
                InvestigationAnalysis = _defectAttribute.InvestigationAnalysis;
                InvestigationConclusion = _defectAttribute.InvestigationConclusion;
            }

        }

        /// <summary>
        /// Design-time constructor: uses the design navigation context and passes isSticky true,
        /// where the runtime constructor passes false; it loads no data.
        /// </summary>
        public DefectDetailWizardCausationTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Causation", isSticky: true)
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion Constructor

        #region Implementation

        /// <summary>
        /// Refresh Tab
        /// </summary>
        /// <param name="parameter"></param>
        public override void Refresh(DefectReportWorkOrderViewModel parameter)
        {
            if (parameter != null)
            {
                // The task is kept in a local and not awaited, so Refresh returns at once and the
                // collections are replaced later, when the request finishes; an exception other
                // than cancellation surfaces on that task rather than in Refresh.
                var task = GetMarineCausationDetail(parameter.VesselId, parameter.DwoId);
            }

        }

        /// <summary>
        /// Get MarineCausationDetail
        /// </summary>
        /// <param name="vesselId"></param>
        /// <param name="dwoId"></param>
        /// <returns></returns>
        private async Task GetMarineCausationDetail(string vesselId, string dwoId)
        {
            // Blank or whitespace ids skip the request entirely: no busy state is set and the
            // collections keep their previous contents.
            if (!string.IsNullOrWhiteSpace(dwoId) && !string.IsNullOrWhiteSpace(vesselId))
            {
                // Raised before the request and lowered in the finally block, so the busy count
                // stays balanced whether the call returns, is cancelled or throws.
                AddIsBusy();
                // A default token is never signalled, so this method cannot cancel the request
                // itself.
                System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken);
                List<MarineCausationDetail> result = null;
                var request = new MarineCausationDetailRequest()
                {
                    SourceId = dwoId,
                    VesId = vesselId,
                    VlkIdSourceType = DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CausationSource.Defect)
                };
                try
                {
                    // If the call is cancelled, the exception is caught and result stays null, so
                    // the update below is skipped.
                    result = await base.VMService.DataService.SSMarineAPI.GetMarineCausationDetail(request, cancellationToken);


                }
                catch (System.OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or empty result leaves DirectCauses and RootCauses unchanged, so data
                // from an earlier refresh stays in place.
                if (result != null && result.Any())
                {
                    // Records are matched on LookupCode against key values of
                    // DefectCausationLookup, and a record matching none of the five codes lands in
                    // neither collection. For example, three records coded Immediate, Office and
                    // Contributing give two direct causes and one root cause.
                    DirectCauses = new SpecialisedObservableCollection<MarineCausationDetailViewModel>(base.NavigationContext, result.Where(x => x.LookupCode == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DefectCausationLookup>(DefectCausationLookup.Immediate) || x.LookupCode == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DefectCausationLookup>(DefectCausationLookup.Contributing)).Select(y => new MarineCausationDetailViewModel(y, NavigationContext)));

                    RootCauses = new SpecialisedObservableCollection<MarineCausationDetailViewModel>(base.NavigationContext, result.Where(x => x.LookupCode == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DefectCausationLookup>(DefectCausationLookup.ICompany)
                                                                                                                                 || x.LookupCode == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DefectCausationLookup>(DefectCausationLookup.Office)
                                                                                                                                 || x.LookupCode == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DefectCausationLookup>(DefectCausationLookup.Vessel)).Select(y => new MarineCausationDetailViewModel(y, NavigationContext)));

                }

            }

        }
        #endregion

        #region Overrides

        /// <summary>
        /// This method perform all cleanup of VM object to avoid memory leak.
        /// </summary>
        public override void Cleanup()
        {
            if (this._defectAttribute != null)
            {
                this._defectAttribute = null;
            }
            // Each collection is cleaned up before its field is cleared; the field is set
            // directly, so the property setter is not used.
            if (this._directCauses != null)
            {
                this._directCauses.Cleanup();
                this._directCauses = null;
            }
            if (this._rootCauses != null)
            {
                this._rootCauses.Cleanup();
                this._rootCauses = null;
            }

            // The base cleanup runs last, after this tab's own collections are released.
            base.Cleanup();
        }

        #endregion Overrides
    }
}
