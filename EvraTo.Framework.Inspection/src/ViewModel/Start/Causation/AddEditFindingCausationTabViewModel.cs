/*
 * Hosts the causation step of a finding dialog as a tab holding a direct-cause and a root-cause
 * sub-tab, both built only when a parameter is supplied. Validation is enforced only when
 * Parameter.IsRootAndDirectCauseMandatory is set, and then combines every sub-tab's result.
 * Sub-tabs report edits through RaiseCommandChanges, which refreshes IsTabValid and forwards to
 * the owner's ExternalChanges callback. SaveCausations gathers the detail lists of both sub-tabs
 * and sends them in one save request tagged with the given source id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Causation
{
    public class AddEditFindingCausationTabViewModel : TabItemViewModel<FindingsDialogParameters>
    {
        #region Fields
        /// <summary>
        /// Owner callback invoked after each sub-tab change; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;

        AddEditFindingDirectCauseSubTabViewModel _directCause;
        AddEditFindingRootCauseSubTabViewModel _rootCause;
        /// <summary>
        /// True when the parameter carries a non-blank DefId; sent as IsCaptureLogs when saving.
        /// </summary>
        bool _isCaptureLogs = false;

        #endregion
        #region Properties

        TabCollectionViewModel _tabItems;
        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set { Set(() => TabItems, ref _tabItems, value); }
        }

        public override bool IsValid
        {
            get
            {
                bool isValid = true;
                // Without a parameter, or when causes are optional, the tab counts as valid and
                // IsTabValid is left unchanged.
                if (Parameter == null || !Parameter.IsRootAndDirectCauseMandatory)
                    return isValid;

                if (TabItems != null && TabItems.Any())
                {
                    TabItems.ForEach(tab =>
                    {
                        // The non-short-circuit & reads every tab's IsValid even after one fails;
                        // e.g. results true, false, true give false.
                        isValid = tab.IsValid & isValid;
                    });
                }

                IsTabValid = isValid;

                return base.IsValid & isValid;
            }
        }

        #endregion

        #region Constructor
        public AddEditFindingCausationTabViewModel(INavigationContext context, FindingsDialogParameters parameter, Action raiseCommandChanges)
            : base(context, "CAUSATION", true)
        {
            ExternalChanges = raiseCommandChanges;

            if (parameter != null)
            {
                Parameter = parameter;
                _isCaptureLogs = !string.IsNullOrWhiteSpace(Parameter.DefId);
                InitialiseTabs(parameter);
            }
        }
        #endregion

        #region Methods

        public override bool Validate()
        {
            bool isValid = true;
            if (Parameter == null || !Parameter.IsRootAndDirectCauseMandatory)
                return isValid;

            if (TabItems != null && TabItems.Any())
            {
                TabItems.ForEach(tab =>
                {
                    // Unlike IsValid this calls Validate on each sub-tab, and & makes every
                    // sub-tab run its validation even after an earlier one fails.
                    isValid = tab.Validate() & isValid;
                });
            }

            IsTabValid = isValid;

            return base.Validate() & isValid;
        }

        private void InitialiseTabs(FindingsDialogParameters parameter)
        {
            // Both sub-tabs share Parameter and report their changes back through
            // RaiseCommandChanges.
            _directCause = new AddEditFindingDirectCauseSubTabViewModel(NavigationContext, Parameter, RaiseCommandChanges);
            _rootCause = new AddEditFindingRootCauseSubTabViewModel(NavigationContext, Parameter, RaiseCommandChanges);

            TabItems = new TabCollectionViewModel(NavigationContext, true,
                _directCause, _rootCause);
            TabItems.Refresh(Parameter);
        }

        public async Task SaveCausations(string sourceId)
        {
            // Returns without saving when sourceId is blank. No request is sent either when
            // neither sub-tab yields any detail, and VesId falls back to an empty string without a
            // parameter.
            if (string.IsNullOrWhiteSpace(sourceId))
                return;

            List<MarineCausationDetail> causationDetails = new List<MarineCausationDetail>();

            if (_directCause != null)
                causationDetails.AddRange(_directCause.GetCausationDetailsList());

            if (_rootCause != null)
                causationDetails.AddRange(_rootCause.GetCausationDetailsList());

            if (causationDetails != null && causationDetails.Any())
            {
                AddIsBusy();
                var request = new SaveMarineCausationRequest()
                {
                    VesId = Parameter != null ? Parameter.VesselId : string.Empty,
                    SourceId = sourceId,
                    IsCaptureLogs = _isCaptureLogs,
                    VlkIdSourceType = EnumsHelper.GetKeyValue(CausationSource.EmberTickInspection),
                    CausationDetails = causationDetails
                };

                try
                {
                    // Cancellation is swallowed; other exceptions reach the caller after finally
                    // removes the busy state.
                    var result = await VMService.DataService.SSMarineAPI.SaveMarineCausationDetail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private void RaiseCommandChanges()
        {
            // Reading IsValid also updates IsTabValid inside its getter when causes are mandatory;
            // the owner is notified afterwards so it sees the new state.
            IsTabValid = IsValid;
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        public override void Cleanup()
        {
            // ExternalChanges is cleared first so no later sub-tab change reaches the owner.
            ExternalChanges = null;
            if (TabItems != null)
            {
                TabItems.Cleanup();
                TabItems = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
