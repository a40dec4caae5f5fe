/*
 * Loads the causation records of one hazardous-occurrence report and splits them into two bindable
 * lists, direct causes and root causes. The report id comes from the constructor. Refresh asks the
 * hazocc service for five lookup codes in one call. It wraps each record in a
 * HazOccCausationViewModel and sorts it by lookup code into DirectCauses or RootCauses. Cleanup
 * empties both lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Actions
{
    public class ActionSideDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only by the first constructor. When it is null or blank, Refresh makes no service
        /// call.
        /// </summary>
        private string _hazoccReportId;
        private List<HazOccCausationViewModel> _directCauses;
        private List<HazOccCausationViewModel> _rootCauses;

        public List<HazOccCausationViewModel> DirectCauses
        {
            get => _directCauses;
            set => Set(() => DirectCauses, ref _directCauses, value);
        }

        public List<HazOccCausationViewModel> RootCauses
        {
            get => _rootCauses;
            set => Set(() => RootCauses, ref _rootCauses, value);
        }

        public ActionSideDetailsViewModel(INavigationContext context, string hazoccReportId) : base(context)
        {
            _hazoccReportId = hazoccReportId;
        }

        /// <summary>
        /// Design-time constructor: no report id is set, so Refresh never queries the service.
        /// </summary>
        public ActionSideDetailsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        public async Task Refresh()
        {
            // The busy state raised here is lowered in the finally block, whether the request
            // succeeds, is cancelled or is skipped.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A fresh token is made on each call, so this request runs under its own cancellation
            // token.
            var cancelToken = CreateCurrentCancelationToken();
            IList<HazOccCausation> items = null;

            // Each code requested here goes into exactly one list below. DirectCause and
            // Contribution go to DirectCauses; Root, RootReason and Generic go to RootCauses.
            List<HazOccStatCodes> lookupCodes = new List<HazOccStatCodes>() { HazOccStatCodes.DirectCause, HazOccStatCodes.Contribution, HazOccStatCodes.Root, HazOccStatCodes.RootReason, HazOccStatCodes.Generic };

            try
            {
                // Execute the request
                if (!string.IsNullOrWhiteSpace(_hazoccReportId))
                {
                    items = await VMService.DataService.VesselHazoccService.GetSelectedHazOccCausation(_hazoccReportId, lookupCodes, cancelToken);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // On cancellation, a skipped request or an empty result, the existing lists stay as
            // they were and are not cleared. Example: two direct, one contribution and one root
            // record give DirectCauses 3 items and RootCauses 1.
            if (items != null && items.Any())
            {
                DirectCauses = new List<HazOccCausationViewModel>(items.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.DirectCause) || x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Contribution)).Select(y => new HazOccCausationViewModel(y, NavigationContext)));
                RootCauses = new List<HazOccCausationViewModel>(items.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Generic) || x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.Root) || x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.RootReason)).Select(y => new HazOccCausationViewModel(y, NavigationContext)));
            }
        }

        public override void Cleanup()
        {
            // The fields are changed directly, so the property setters and their Set call do not
            // run.
            if (_directCauses != null)
            {
                _directCauses.Clear();
                _directCauses = null;
            }
            if (_rootCauses != null)
            {
                _rootCauses.Clear();
                _rootCauses = null;
            }

            base.Cleanup();
        }
    }
}
