/*
 * Loads per-vessel settings for the defect work basket, resets its filter, opens related views,
 * and prints the defect and damage reports. The two attribute loaders call the vessel service,
 * then copy the returned values into private fields that other parts of the view model read. Each
 * report method follows the same path: it raises the busy counter, swaps the shared cancellation
 * token, fetches a report definition by file name, and fills the parameters whose names match. It
 * then creates Progress, exports, and in finally lowers busy and cleans up the progress. The
 * reschedule request is printed through a format picker dialog, whose callback starts
 * PrintDetails.
 */
using Unity;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Newtonsoft.Json;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectWorkBasketViewModel : BaseNavigationViewModel
    {
        #region Private Methods

        /// <summary>
        /// CanExportDefectWorkOrders
        /// </summary>
        /// <returns></returns>
        private bool CanExportDefectWorkOrders()
        {
            // Export needs the grid to be attached and at least one defect work order to be
            // loaded.
            return dataGrid != null && DefectWorkOrders != null && DefectWorkOrders.Any();
        }

        /// <summary>
        /// Get vessel attributes
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            // The busy counter is raised before the try block and lowered in finally, so a
            // cancelled request cannot leave the screen busy.
            AddIsBusy();
            // Starting at null lets a skipped or cancelled request fall through to the else branch
            // below, which clears the template id.
            List<VesselSpecificAttribute> vesselSpecificAttributes = null;
            // Both attribute types are asked for in one call, and the reply is then searched once
            // for each type by its lookup code.
            List<VesselSpecificAttributeType> vesselSpecificAttributeTypes = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.DEFECT_MANAGER_HIERARCHY_TEMPLATE, VesselSpecificAttributeType.MAKE_USE_OF_RISK_AND_SAFETY_MANDATORY_FOR_DEFECT, };

            try
            {
                // A blank or whitespace vessel id sends no request, so the list stays null.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // The token is passed on, so cancelling it ends the await with
                    // OperationCanceledException, which is caught below with the list still null.
                    vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = _vesselId,
                        AttributeType = vesselSpecificAttributeTypes
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A failed or cancelled request leaves the list null and clears the hierarchy
            // template. The risk and safety flag keeps its previous value in that case.
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                // Matches on VlkIdLookupCode against the enum's key string. If the reply holds the
                // same code twice, FirstOrDefault takes the first.
                VesselSpecificAttribute vesselAttributeHierarchyTemplateDetail = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.DEFECT_MANAGER_HIERARCHY_TEMPLATE));

                // The template id is set only when the attribute and its detail are both present.
                // A non-empty reply that lacks this attribute leaves the earlier
                // _hierarchyTemplateId in place instead of clearing it.
                if ((vesselAttributeHierarchyTemplateDetail != null) && (vesselAttributeHierarchyTemplateDetail.AttributeDetail != null))
                {
                    _hierarchyTemplateId = vesselAttributeHierarchyTemplateDetail.AttributeDetail.AttributeValue;
                }
                // Looked up the same way as the template, by lookup code, from the same reply.
                VesselSpecificAttribute vesselAttributeDefectRiskAndSafetyMandatory = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.MAKE_USE_OF_RISK_AND_SAFETY_MANDATORY_FOR_DEFECT));
                // A reply without this attribute leaves _defectRiskAndSafetyMandatory unchanged.
                if (vesselAttributeDefectRiskAndSafetyMandatory != null)
                {
                    // A null ValueBit counts as false.
                    _defectRiskAndSafetyMandatory = vesselAttributeDefectRiskAndSafetyMandatory.ValueBit.GetValueOrDefault();
                }
            }
            else
            {
                // With no vessel id no request is sent, and the template id is cleared here.
                _hierarchyTemplateId = null;
            }
        }

        /// <summary>
        /// Hides an open defect detail panel when the new selection is invalid. Never makes a
        /// hidden panel visible, so a true value only keeps an open panel open.
        /// </summary>
        private void OnChaningSelectedItem(bool isValid)
        {
            // With no detail view model, or with its panel already hidden, the selection change
            // does nothing.
            if (DefectWorkOrderDetail != null && DefectWorkOrderDetail.IsVisible)
            {
                // Assigning isValid works as a close-only switch because this line runs only while
                // the panel is visible.
                DefectWorkOrderDetail.IsVisible = isValid;
            }
        }

        /// <summary>
        /// On a blank vessel id, a cancelled request, a missing attribute or a null ValueBit, the
        /// component hierarchy tree flag is set to false, so it is true only when the vessel sets
        /// it explicitly.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            // Stays null when the id is blank or the call is cancelled, which sends the flow to
            // the final else.
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            // The busy counter is raised outside try, and finally lowers it once on every path,
            // including cancellation.
            AddIsBusy();
            try
            {
                // Uses the vesselId argument rather than the _vesselId field, so a caller can
                // check a vessel other than the current one.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // Only the single component hierarchy tree attribute is requested.
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.MAKE_USE_OF_DEFECT_SYSTEM_AREA_HIERARCHY_PLUS_COMPONENT_HIERARCHY_TREE },
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Any uses the same predicate as the FirstOrDefault below, so inside this branch the
            // attribute is always found. The null test there matters only for ValueBit.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.MAKE_USE_OF_DEFECT_SYSTEM_AREA_HIERARCHY_PLUS_COMPONENT_HIERARCHY_TREE)))
            {
                // With duplicate codes, the first match decides the flag.
                VesselSpecificAttribute specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.MAKE_USE_OF_DEFECT_SYSTEM_AREA_HIERARCHY_PLUS_COMPONENT_HIERARCHY_TREE));
                if (specificAttribute != null && specificAttribute.ValueBit != null)
                {
                    // Only a present ValueBit can make the flag true. For example, a ValueBit of
                    // false gives false, and so does a missing ValueBit.
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    // Reached when ValueBit is null, because Any above has already shown the
                    // attribute exists.
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                // Covers both a null reply and a reply without this attribute.
                _useTreeWithComponentHierarchy = false;
            }
        }

        #endregion Private Methods

        #region Methods

        /// <summary>
        /// Reset Filter
        /// </summary>
        private void ResetFilter()
        {
            // The default filter covers the current calendar month in local time. For example, on
            // 14 Feb 2024 it runs from 1 Feb to 29 Feb, worked out as the first day plus one month
            // minus one day.
            DateTime now = DateTime.Now;
            // Built from only the year and month, so the time of day is dropped and the range
            // starts at midnight.
            DateTime firstDay = new DateTime(now.Year, now.Month, 1);
            // lastDay also carries a midnight time, because it is derived from firstDay.
            DateTime lastDay = firstDay.AddMonths(1).AddDays(-1);
            // RefreshAsync reads these values by their key strings, so the keys must stay spelled
            // exactly as written here. DisplayText is null when the vessel header or its detail is
            // missing.
            var parameters = new Dictionary<string, object>
            {
                {"UserMenuItemParam",new UserMenuItem(){
                        Identifier = _vesselId ,
                        DisplayText =  _vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null,
                        UserMenuItemType = UserMenuItemType.Vessel
} },
                {"WorkBasketResquest",new DefectWorkBasketResquest
                {
                    VesselId = _vesselId,
                    IsShowAllDefect = true,
                    FromDate=firstDay,
                    ToDate=lastDay
                } },
                {"DefectWorkOrderId",null },
                {"IsFromVesselDashboard",false },
                { "IsFromTechnicalManager",false},
            };
            // The cached filter view and the search fields are cleared before RefreshAsync, so the
            // refresh builds its query from the default parameters and not from old values.
            _defectsFilterView = null;
            // Runs after the filter view is cleared and before the refresh, so the refresh does
            // not carry over the previous defect number or id.
            ResetSearchParameterDetail();
            // The same parameter shape is used when the basket is opened for a vessel: no work
            // order id, and neither the dashboard flag nor the technical manager flag is set.
            RefreshAsync(parameters);
        }

        /// <summary>
        /// ResetSearchParameterDetail
        /// </summary>
        private void ResetSearchParameterDetail()
        {
            // Only the number, id and critical-component flags are cleared here. The other filter
            // fields are reset by the new work basket request passed to RefreshAsync.
            if (_defectWorkOrders != null)
            {
                // These properties are later read as the @DefectNumber and
                // @IsDefectOnCriticalComponent report parameters, so clearing them also clears
                // them in printed listings.
                _defectWorkOrders.DefectNumber = null;
                _defectWorkOrders.DefectWorkOrderId = null;
                _defectWorkOrders.IsDefectCreatedOnCriticalComponent = false;
            }
        }

        /// <summary>
        /// RefreshData
        /// </summary>
        private void RefreshData()
        {
            // Passes true to RefreshDefectListing. The listing itself, and what the flag selects,
            // are handled there.
            RefreshDefectListing(true);
        }

        /// <summary>
        /// ViewVOIDetails
        /// </summary>
        private void ViewVOIDetails()
        {
            // Only the vessel id is passed, so the dialog works out its index data from the vessel
            // alone.
            var parameters = new CommonViewNavigationParameter
            {
                VesselId = _vesselId
            };
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, parameters);
        }

        /// <summary>
        /// Prints the details report of the selected defect as a PDF. The lookup, export and
        /// cancellation steps match the other print methods, so the cancellation of a print cancels
        /// whichever of them is current.
        /// </summary>
        private async Task PrintDefectManagerDetailsReportAsync()
        {
            AddIsBusy();
            // Releasing the previous token before creating a new one cancels any report or load
            // still running, so only the latest print owns the token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {

                // The report definition is looked up by the key string of the ReportMaster value.
                // A null reply means no definition exists under that name.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ReportDefectManagerDetails), token);
                if (reportRequest != null)
                {
                    // The format is set on the fetched request before export, so the stored
                    // definition's own format does not apply.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Names are matched with Contains, so a parameter is filled whenever its name
                    // includes the token. Parameters with no match keep whatever ValueToSet they
                    // arrived with.
                    foreach (var param in reportRequest.ReportParameters)
                    {
                        // The two tests are separate ifs, so one name that contained both tokens
                        // would get the Dwo_Id value, because it is set last.
                        if (param.ParameterName.Contains("@sVES_ID"))
                        {
                            // The vessel id and selected DwoId are read without null checks. A
                            // call with no selected vessel or selected row throws a
                            // NullReferenceException, which the catch here does not handle.
                            param.ValueToSet = new List<object> { SelectedVessel.Identifier };
                        }
                        // Each value is wrapped in a one-item list, because ValueToSet takes a
                        // list of values.
                        if (param.ParameterName.Contains("@Dwo_Id"))
                        {
                            // Takes the grid's SelectedItem, not the rows flagged IsSelected.
                            param.ValueToSet = new List<object> { DefectWorkOrders.SelectedItem.DwoId };
                        }
                    }
                    // The progress is created only when a report definition is found.
                    // CleanupProgess runs in finally on every path, including the not-found one.
                    CreateProgess();
                    // A new report service is created for each export. Progress is the object set
                    // up by CreateProgess just above.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // Shown when no report definition is found under the report's file name.
                    // Nothing is exported in that case.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Lowers the counter raised at the top of the method, so busy ends whether the
                // export succeeds, is cancelled or finds no report.
                RemoveIsBusy();
                // Runs even when CreateProgess was never called.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Prints the filtered defect listing, passing the screen's current filter values as report
        /// parameters.
        /// </summary>
        private async Task PrintDefectManagerListingReportAsync()
        {
            // Every filter list is sent as one comma-joined string, for example priorities A and B
            // become "A,B". A null list becomes "".
            List<string> _cocStatusIds = new List<string>();
            // When there are no work orders, an empty list is kept, which joins to "" just like a
            // null list would.
            if (DefectWorkOrders != null)
            {
                // Gets the COC status ids that are currently selected for the filter.
                _cocStatusIds = DefectWorkOrders.GetCocStatusIds();
            }
            // The joins and the COC lookup run before the busy counter is raised and outside try.
            string Priority = _priorities != null ? string.Join(",", _priorities) : "";
            string Status = _statuses != null ? string.Join(",", _statuses) : "";
            string Type = _types != null ? string.Join(",", _types) : "";
            string Category = _categories != null ? string.Join(",", _categories) : "";
            string DefectSystemAreaIds = _defectSystemAreas != null ? string.Join(",", _defectSystemAreas) : "";
            // GetCocStatusIds may return null, in which case the joined value falls back to "".
            string CocStatusIds = _cocStatusIds != null ? string.Join(",", _cocStatusIds) : "";
            string VoiRatings = _voiRatings != null ? string.Join(",", _voiRatings) : "";

            // Busy and the new token are set up only after all filter strings are ready.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // Uses the listing report key, so this looks up a different definition from the
                // detail and damage reports.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ReportDefectManagerListing), token);
                if (reportRequest != null)
                {
                    // The listing report is exported as Excel, while the detail and damage reports
                    // are exported as PDF.
                    reportRequest.ReportFormat = ReportExportTypes.Excel;
                    // An else-if chain is used, so for each parameter the first matching test wins
                    // and later tests are skipped. This makes the order of tests part of the
                    // behaviour.
                    foreach (var param in reportRequest.ReportParameters)
                    {
                        // Uses SelectedVessel, while the attribute loaders use the _vesselId
                        // field.
                        if (param.ParameterName.Contains("@VesselId"))
                        {
                            param.ValueToSet = new List<object> { SelectedVessel.Identifier };
                        }
                        else if (param.ParameterName.Contains("@Title"))
                        {
                            // The title is passed as a null value inside the list, not as an empty
                            // list.
                            param.ValueToSet = new List<object> { null };
                        }
                        else if (param.ParameterName.Contains("@DefectNumber"))
                        {
                            // Carries the defect number search text that
                            // ResetSearchParameterDetail clears.
                            param.ValueToSet = new List<object> { DefectWorkOrders.DefectNumber };
                        }
                        else if (param.ParameterName.Contains("@IsDefectOnCriticalComponent"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.IsDefectCreatedOnCriticalComponent };
                        }
                        else if (param.ParameterName.Contains("@CocStatusIds"))
                        {
                            // Sends the joined string built before try, for example "" when no COC
                            // status is chosen.
                            param.ValueToSet = new List<object> { CocStatusIds };
                        }
                        else if (param.ParameterName.Contains("@ShowRescheduled"))
                        {
                            // Each flag below is read straight from DefectWorkOrders at print
                            // time, so the report matches the filter shown when the print starts.
                            param.ValueToSet = new List<object> { DefectWorkOrders.IsShowRescheduled };
                        }
                        else if (param.ParameterName.Contains("@sVoiRatingIds"))
                        {
                            // Sends the VOI ratings joined with commas.
                            param.ValueToSet = new List<object> { VoiRatings };
                        }
                        else if (param.ParameterName.Contains("@TopSystemArea"))
                        {
                            // Top system area, system area (@PgrId) and component (@PtrId) each go
                            // as a single id, not as a joined list.
                            param.ValueToSet = new List<object> { DefectWorkOrders.TopSystemAreaId };
                        }
                        else if (param.ParameterName.Contains("@FromDate"))
                        {
                            // The dates come from the work order filter, which ResetFilter sets to
                            // the current month.
                            param.ValueToSet = new List<object> { DefectWorkOrders.FromDate };
                        }
                        else if (param.ParameterName.Contains("@ToDate"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.ToDate };
                        }
                        else if (param.ParameterName.Contains("@PgrId"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.SystemAreaId };
                        }
                        else if (param.ParameterName.Contains("@PtrId"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.ComponentId };
                        }
                        else if (param.ParameterName.Contains("@ShowDue"))
                        {
                            // Due and overdue are sent as separate flags. "@ShowOverdue" does not
                            // contain "@ShowDue", so each one reaches its own branch.
                            param.ValueToSet = new List<object> { DefectWorkOrders.ShowDue };
                        }
                        else if (param.ParameterName.Contains("@ShowOverdue"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.ShowOverdue };
                        }
                        else if (param.ParameterName.Contains("@IsCritical"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.IsCritical };
                        }
                        else if (param.ParameterName.Contains("@GuaranteeClaimRequired"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.IsGuaranteeClaim };
                        }
                        else if (param.ParameterName.Contains("@AddInDamageForm"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.AddInDamageForm };
                        }
                        else if (param.ParameterName.Contains("@IsOffHire"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.IsOffHire };
                        }
                        else if (param.ParameterName.Contains("@PriorityIds"))
                        {
                            // These four use the comma-joined strings built at the top of the
                            // method.
                            param.ValueToSet = new List<object> { Priority };
                        }
                        else if (param.ParameterName.Contains("@StatusIds"))
                        {
                            // "@CocStatusIds" does not contain "@StatusIds", because the "@" sits
                            // before "Coc". The earlier COC branch therefore does not hide this
                            // one.
                            param.ValueToSet = new List<object> { Status };
                        }
                        else if (param.ParameterName.Contains("@TypeIds"))
                        {
                            param.ValueToSet = new List<object> { Type };
                        }
                        else if (param.ParameterName.Contains("@CategoryIds"))
                        {
                            param.ValueToSet = new List<object> { Category };
                        }
                        else if (param.ParameterName.Equals("@SystemAreaIds"))
                        {
                            param.ValueToSet = new List<object> { DefectSystemAreaIds };
                        }
                        else if (param.ParameterName.Contains("@PageNumber"))
                        {
                            // The listing always asks for page 1 with a page size of 999, whatever
                            // the grid's own paging is.
                            param.ValueToSet = new List<object> { 1 };
                        }
                        else if (param.ParameterName.Contains("@PageSize"))
                        {
                            param.ValueToSet = new List<object> { 999 };
                        }
                        else if (param.ParameterName.Equals("@SystemArea"))
                        {
                            param.ValueToSet = new List<object> { SystemAreaPath };
                        }
                    }
                    // Created only after every parameter is filled, just before the export.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Prints the damage details of the selected defect as a PDF. Its only parameter is the
        /// defect work order id.
        /// </summary>
        private async Task PrintDefectDamageDetailReportAsync()
        {
            // Here the busy counter is raised inside try, and finally still lowers it.
            try
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // Fetches the damage detail definition by its key string, with the same null
                // handling as the other reports.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ReportDefectDamageDetail), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var param in reportRequest.ReportParameters)
                    {
                        // Only @Dwo_Id is filled here. Any other parameters keep their fetched
                        // values.
                        if (param.ParameterName.Contains("@Dwo_Id"))
                        {
                            // Reads the grid's SelectedItem, as the details report does.
                            param.ValueToSet = new List<object> { DefectWorkOrders.SelectedItem.DwoId };
                        }
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Prints the filtered damage listing as a PDF, using mostly the same filter values as the
        /// defect listing.
        /// </summary>
        private async Task PrintDefectDamageListReportAsync()
        {
            // Same COC lookup and join steps as the listing report, run before try.
            List<string> _cocStatusIds = new List<string>();
            if (DefectWorkOrders != null)
            {
                _cocStatusIds = DefectWorkOrders.GetCocStatusIds();
            }
            string Priority = _priorities != null ? string.Join(",", _priorities) : "";
            string Status = _statuses != null ? string.Join(",", _statuses) : "";
            string Type = _types != null ? string.Join(",", _types) : "";
            string Category = _categories != null ? string.Join(",", _categories) : "";
            string DefectSystemAreaIds = _defectSystemAreas != null ? string.Join(",", _defectSystemAreas) : "";
            string CocStatusIds = _cocStatusIds != null ? string.Join(",", _cocStatusIds) : "";
            string VoiRatings = _voiRatings != null ? string.Join(",", _voiRatings) : "";
            // Busy and the token are set inside try here, and finally undoes them.
            try
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // Uses the damage listing key.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ReportDefectDamageListing), token);
                if (reportRequest != null)
                {
                    // The damage listing is a PDF, while the defect listing is sent as Excel.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var param in reportRequest.ReportParameters)
                    {
                        // Unlike the listing report, each test here is a separate if, so a name
                        // matching several substrings gets the value of the last matching test.
                        if (param.ParameterName.Contains("@VesselId"))
                        {
                            param.ValueToSet = new List<object> { SelectedVessel.Identifier };
                        }
                        // This chain has no @PageNumber, @PageSize or @SystemArea branches, so
                        // those parameters, if the definition has them, keep their fetched values.
                        if (param.ParameterName.Contains("@TopSystemArea"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.TopSystemAreaId };
                        }
                        if (param.ParameterName.Contains("@FromDate"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.FromDate };
                        }
                        if (param.ParameterName.Contains("@ToDate"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.ToDate };
                        }
                        if (param.ParameterName.Contains("@PgrId"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.SystemAreaId };
                        }
                        if (param.ParameterName.Contains("@PtrId"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.ComponentId };
                        }
                        if (param.ParameterName.Contains("@StatusIds"))
                        {
                            param.ValueToSet = new List<object> { Status };
                        }
                        if (param.ParameterName.Contains("@ShowDue"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.ShowDue };
                        }
                        if (param.ParameterName.Contains("@ShowOverdue"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.ShowOverdue };
                        }
                        if (param.ParameterName.Contains("@IsCritical"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.IsCritical };
                        }
                        if (param.ParameterName.Contains("@GuaranteeClaimRequired"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.IsGuaranteeClaim };
                        }
                        if (param.ParameterName.Contains("@AddInDamageForm"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.AddInDamageForm };
                        }
                        if (param.ParameterName.Contains("@IsOffHire"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.IsOffHire };
                        }
                        if (param.ParameterName.Contains("@PriorityIds"))
                        {
                            param.ValueToSet = new List<object> { Priority };
                        }
                        if (param.ParameterName.Contains("@TypeIds"))
                        {
                            param.ValueToSet = new List<object> { Type };
                        }
                        if (param.ParameterName.Contains("@CategoryIds"))
                        {
                            param.ValueToSet = new List<object> { Category };
                        }
                        // Exact match, as in the listing report.
                        if (param.ParameterName.Equals("@SystemAreaIds"))
                        {
                            param.ValueToSet = new List<object> { DefectSystemAreaIds };
                        }
                        // As in the listing, the title is sent as a list holding one null.
                        if (param.ParameterName.Contains("@Title"))
                        {
                            param.ValueToSet = new List<object> { null };
                        }
                        if (param.ParameterName.Contains("@DefectNumber"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.DefectNumber };
                        }
                        if (param.ParameterName.Contains("@IsDefectOnCriticalComponent"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.IsDefectCreatedOnCriticalComponent };
                        }
                        if (param.ParameterName.Contains("@CocStatusIds"))
                        {
                            param.ValueToSet = new List<object> { CocStatusIds };
                        }
                        if (param.ParameterName.Contains("@ShowRescheduled"))
                        {
                            param.ValueToSet = new List<object> { DefectWorkOrders.IsShowRescheduled };
                        }
                        if (param.ParameterName.Contains("@sVoiRatingIds"))
                        {
                            param.ValueToSet = new List<object> { VoiRatings };
                        }
                    }
                    // Runs after all the parameter tests, once the loop has finished.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// NavigateToGuidanceDocument
        /// </summary>
        private void NavigateToGuidanceDocument()
        {
            // The guidance view model is built only once and reused on later calls. Changes to
            // these attachment parameters take effect only when GuidanceDocumentDetail is null.
            if (GuidanceDocumentDetail == null)
            {
                // Both SourceId and DctId are set to the DEFECT_MANAGER category key. The
                // parameters are set only when the view model is first created.
                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(
                    NavigationContext,
                        new AttachmentParameters
                        {
                            DocumentSubModule = SubModule.DOCUMENTS,
                            Category = DocumentCategory.DEFECT,
                            SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.DEFECT_MANAGER),
                            DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.DEFECT_MANAGER),
                            EtxId = "GLAS00000129"
                        });
            }
        }
        /// <summary>
        /// Needs all of these: the DefectManager security key grants permission, a selected item
        /// has a non-blank DwoId and a non-null RescheduleCount, and exactly one row is flagged
        /// IsSelected. The flag count is checked on its own, so a grid with two flagged rows
        /// returns false even when SelectedItem is set.
        /// </summary>
        private bool CanPrintdefectManagerRescheduleRequest()
        {
            // Permission comes from the DefectManager module's security key with the id shown. It
            // is checked first, before any work order state.
            if (VMService.ModuleService.GetSecurityKey("DefectManager",
                    "F2FF0D1B-C009-4A6F-A35C-F40AE715722F").Permission
                && DefectWorkOrders != null && DefectWorkOrders.SelectedItem != null && !string.IsNullOrWhiteSpace(DefectWorkOrders.SelectedItem.DwoId) && DefectWorkOrders.SelectedItem.RescheduleCount != null
                && DefectWorkOrders.Where(x => x.IsSelected).Count() == 1) { return true; }
            else { return false; }
        }
        /// <summary>
        /// Opens a format picker for PDF or Excel. The chosen format is passed back to
        /// ExportToPdfAndExcelFormat.
        /// </summary>
        private void PrintdefectManagerRescheduleRequest()
        {
            // The title string is shown in the picker, and only PDF and Excel are offered. The
            // picker calls ExportToPdfAndExcelFormat with the chosen format.
            VMService.ModuleNavigationService.Common.NavigateToExportToPdfAndExcelView(NavigationContext,
                    "Defect Manager Reschedule Request", new List<ReportExportTypes>() {
                    ReportExportTypes.PDF,
                    ReportExportTypes.Excel}, ExportToPdfAndExcelFormat
                );
        }

        /// <summary>
        /// The returned task is stored but never awaited. This lets the export dialog callback
        /// return at once, and any fault in PrintDetails is not seen here.
        /// </summary>
        private void ExportToPdfAndExcelFormat(ReportExportTypes reportFormat)
        {
            // The local variable only holds the task. PrintDetails runs on its own once its first
            // await is reached.
            var task = PrintDetails(reportFormat);
        }
        #endregion Methods
    }
}
