/*
 * Reloads the discharge-event side list. Refresh first awaits a load of logbook, status and
 * annexure lookups, then reads the environmental navigation parameter, and RefreshSideList turns
 * the landing-page details into event-code and status filters on that parameter before passing it
 * to the base list refresh. _startParameter, _eventTypeList and the lookup lists are state shared
 * with the rest of the class. The two helpers at the top match a discharge detail to an event in
 * _eventTypeList by comparing the event code's string with the key value of the detail's discharge
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Helper;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel : SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        /// <summary>
        /// Returns null when _eventTypeList is null, the detail has no DischargeType, or nothing
        /// matches; otherwise it wraps the first matching event together with NavigationContext.
        /// </summary>
        private EnvironmentLogbookDischargeEventViewModel SetTankTypeLists(VesselDischargeDetailsResponse detail)
        {
            EnvironmentLogbookDischargeEventViewModel result = null;

            if (_eventTypeList != null && _eventTypeList.Any(x => detail.DischargeType.HasValue && x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(detail.DischargeType.Value)))
                result = new EnvironmentLogbookDischargeEventViewModel(_eventTypeList?.FirstOrDefault(x => detail.DischargeType.HasValue && x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(detail.DischargeType.Value)), NavigationContext);
            return result;
        }
        /// <summary>
        /// Uses the same match as SetTankTypeLists but returns only the first matching event's
        /// WalIdWorkflowTemplate, or null when there is no match.
        /// </summary>
        private string GetTemplateId(VesselDischargeDetailsResponse detail)
        {
            EnvironmentLogbookDischargeEvent result = null;

            if (_eventTypeList != null && _eventTypeList.Any(x => detail.DischargeType.HasValue && x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(detail.DischargeType.Value)))
                result = _eventTypeList?.FirstOrDefault(x => detail.DischargeType.HasValue && x.DischargeEventCode.ToString() == EnumsHelper.GetKeyValue(detail.DischargeType.Value));

            return result != null ? result.WalIdWorkflowTemplate : null;
        }
        /// <summary>
        /// Because this is async void, callers cannot await it. The lookup load finishes before the
        /// side list is rebuilt.
        /// </summary>
        public override async void Refresh(object parameter)
        {

            await GetEnvironmentalManagerAttributeListing();
            // The as cast yields null for any other parameter type, and RefreshSideList then
            // clears the event and status filters.
            EnvironmentLandingPageDetails details = (parameter as EnvironmentLandingPageDetails);
            //  EnvironmentalManagementParameter properties
            _startParameter = base.NavigationContext.GetNavigationParameter<EnvironmentalManagementParameter>();
            RefreshSideList(details);
        }
        private void RefreshSideList(EnvironmentLandingPageDetails details)
        {


            if (details != null)
            {
                if (_startParameter != null)
                {
                    _startParameter.SelectedEventIds = setEvetTypeIds(details.SourceId);
                    _startParameter.SelectedStatusIds = setStatusIds(details.Type);
                    // Keeps the previous FromDate when the details carry no MinDate.
                    _startParameter.FromDate = details.MinDate.HasValue ? details.MinDate.Value : _startParameter.FromDate;
                    // Sets the last second of today: midnight plus one day minus one second gives
                    // 23:59:59.
                    _startParameter.ToDate = DateTime.Today.AddDays(1).AddSeconds(-1);
                }
            }
            else
            {
                if (_startParameter != null)
                {
                    // Without details, only the event and status filters are cleared; the date
                    // range keeps its last values.
                    _startParameter.SelectedEventIds = null;
                    _startParameter.SelectedStatusIds = null;
                }
            }

            // Runs even when _startParameter is null, so the base refresh can receive null.
            base.Refresh(_startParameter);
        }
        private List<string> setStatusIds(Enum type)
        {
            // The type check is already false for null. Any enum other than EnvironmentalStatus
            // gives null, which means no status filter.
            if (type != null && type is EnvironmentalStatus)
            {
                EnvironmentalStatus tp = (EnvironmentalStatus)type;
                return new List<string>() { EnumsHelper.GetKeyValue(tp) };
            }
            else
                return null;
        }
        private List<string> setEvetTypeIds(string sourceId)
        {
            if (_eventTypeList != null && _eventTypeList.Any())
            {
                // For the oily-mixture and oily-water-mixture annexures, sourceId is matched
                // against EalIdAnnexure; any other id is matched against LogbookTypeId. Only
                // events with ApplicableForFilter count, and no match gives null rather than an
                // empty list.
                if (sourceId != EnumsHelper.GetKeyValue(ODSAnnexure.OilyMixtures) && sourceId != EnumsHelper.GetKeyValue(ODSAnnexure.OilyWaterMixtures))
                    return _eventTypeList.Any(y => y.LogbookTypeId == sourceId && y.ApplicableForFilter) ? _eventTypeList.Where(y => y.LogbookTypeId == sourceId && y.ApplicableForFilter).Select(x => x.DischargeEventCode.ToString()).ToList() : null;
                else
                    return _eventTypeList.Any(y => y.EalIdAnnexure == sourceId && y.ApplicableForFilter) ? _eventTypeList.Where(y => y.EalIdAnnexure == sourceId && y.ApplicableForFilter).Select(x => x.DischargeEventCode.ToString()).ToList() : null;
            }
            return null;
        }
        private void RefreshList(bool obj)
        {
            // The flag is ignored and the parameterless Refresh is called.
            Refresh();
        }
        private async Task GetEnvironmentalManagerAttributeListing()
        {
            List<EnvironmentalManagerAttributeLookup> _attributeList = null;
            // These two lists are reset so that a cancelled or empty load leaves them null.
            // _annexureTypeList is not reset and keeps its earlier value in that case.
            _logbookTypeList = null;
            _statusList = null;

            // RemoveIsBusy runs in finally, so the busy marker is released even after cancellation
            // or an exception.
            AddIsBusy();
            try
            {
                // A single request covers all three lookup categories. On cancellation
                // _attributeList stays null and no list is rebuilt.
                _attributeList = await VMService.DataService.VesselEnvManService.GetEnvironmentalManagerAttributeLookup(new List<EnvironmentAttributeLookup>() { EnvironmentAttributeLookup.Logbook, EnvironmentAttributeLookup.Status, EnvironmentAttributeLookup.Annexure }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if(_attributeList!=null && _attributeList.Any())
            {
                // Each list takes the rows whose LookupCode equals the category's key value,
                // ordered by SortOrder.
                _logbookTypeList = _attributeList.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(EnvironmentAttributeLookup.Logbook))?.OrderBy(y => y.SortOrder).ToList();
                _statusList = _attributeList.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(EnvironmentAttributeLookup.Status))?.OrderBy(y => y.SortOrder).ToList();
                _annexureTypeList  = _attributeList.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(EnvironmentAttributeLookup.Annexure))?.OrderBy(y => y.SortOrder).ToList();
            }
            
        }
    }
}
