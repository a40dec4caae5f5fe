/*
 * Turns a landing-page tile selection into defect filters and shows the matching work-order list.
 * SetDefectWorkBasketDetails builds a fresh _defectRequest and a parametersData dictionary, fills
 * both according to the type of the chosen LandingPageDetails, creates a new
 * DefectWorkOrderCollectionViewModel, and puts it in DashboradDetails. Every branch ends with
 * SetSelectedDefectDetails, which clears the IsSelected flag on all vessel rows and re-marks the
 * row for _previousVesId. SetNavigationParameterValues separately reads the user menu item and VOI
 * rating ids from incoming navigation parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Start
{
    public partial class DefectManagerStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Each call replaces _defectRequest, so filters from an earlier tile never carry into the
        /// new request. The branch chosen by details.Type decides which lists and flags are filled
        /// and which keys are added to parametersData.
        /// </summary>
        private void SetDefectWorkBasketDetails(LandingPageDetails details)
        {
            // Every call starts from Open and Investigation. Most branches then append
            // PendingVerification and Rescheduled, giving four statuses. The VOI branch appends
            // WaitingForVerification in place of PendingVerification.
            List<string> listdefectStatus = new List<string>();
            listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open));
            listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Investigation));
            List<string> DefectCategoryIds = new List<string>();
            List<string> siteTypeIds = new List<string>();
            List<string> voiRatings = new List<string>();

            // The default range is the current calendar month. fromDate is day 1 at midnight, and
            // toDate is the first day of the next month minus one day. In a 30-day month that
            // makes toDate day 30 at midnight, with no time part.
            DateTime dtime = DateTime.Now;
            DateTime fromDate = new DateTime(dtime.Year, dtime.Month, 1);
            DateTime? toDate = fromDate.AddMonths(1).AddDays(-1);



            // This dictionary goes to the DefectWorkOrderCollectionViewModel constructor. Branches
            // extend it with Dictionary.Add, which throws on a repeated key, so each key may be
            // added only once per call.
            var parametersData = new Dictionary<string, object>()
            {
                {"FromDate", fromDate},
                {"ToDate", toDate},
                { "Details", details },
            };

            _defectRequest = new DefectWorkBasketResquest();
            _defectRequest.FromDate = fromDate;
            _defectRequest.ToDate = toDate;
            _defectRequest.VesselId = _vesselId;

            // _isRescheduledDefects is set through its backing field, so the change notification
            // for IsRescheduledDefects is raised by hand on the next lines to refresh bindings.
            SelectedValueCount = details.ValueData;
            SelectedValue = details.Description;
            IsOutstandingOrder = false;
            _isRescheduledDefects = false;
            RaisePropertyChanged(() => IsRescheduledDefects);
            // These guards make sure every list exists before a branch calls AddRange on it. A
            // null list here would make AddRange throw.
            if (_defectRequest.Status == null)
            {
                _defectRequest.Status = new List<string>();
            }

            if (_defectRequest.Category == null)
            {
                _defectRequest.Category = new List<string>();
            }

            if (_defectRequest.Type == null)
            {
                _defectRequest.Type = new List<string>();
            }

            if (_defectRequest.VoiRatingIds == null)
            {
                _defectRequest.VoiRatingIds = new List<string>();
            }

            // The category, system-area and site-type branches share the same shape. Each sets the
            // Due and Overdue flags, marks one selection flag on the vessel rows, uses the
            // four-status list, and adds one specific id filter.
            if (details.Type.Equals(DefectManagerType.OptionDefectCategory))
            {
                HandleVisibility(details.Id);
                details.ArrowFlag = true;

                _defectRequest.IsDue = true;
                _defectRequest.IsOverdue = true;

                // ToList is needed because ForEach is a List method. The category flag ends up
                // true only on rows whose VesselId equals _vesselId and false on all others.
                VesselDefectDetails.ToList().ForEach(x => x.IsCategoryTypeSelected = _vesselId == x.VesselId);

                listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.PendingVerification));
                listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Rescheduled));
                // AddRange copies the status strings into the request's own list. The dictionary
                // entry on the later line holds the listdefectStatus instance itself.
                _defectRequest.Status.AddRange(listdefectStatus);
                DefectCategoryIds.Add(details.Id);
                _defectRequest.Category.AddRange(DefectCategoryIds);
                SelectedValue = details.Description;
                parametersData.Add("WorkOrderStatusId", listdefectStatus);
                parametersData.Add("CategoryId", DefectCategoryIds);
                DefectDetails = new DefectWorkOrderCollectionViewModel(this.NavigationContext, parametersData);
                this.DashboradDetails = DefectDetails;
                SetSelectedDefectDetails();

            }
            else if (details.Type.Equals(DefectManagerType.OptionDefectSystemArea))
            {
                HandleVisibility(details.Id);
                details.ArrowFlag = true;
                _defectRequest.IsDue = true;
                _defectRequest.IsOverdue = true;

                VesselDefectDetails.ToList().ForEach(x => x.IsSystemAreaSelected = _vesselId == x.VesselId);

                listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.PendingVerification));
                listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Rescheduled));
                _defectRequest.Status.AddRange(listdefectStatus);
                // details.ParametersData must be an IDictionary holding a "SystemAreaIds" key, or
                // the cast or indexer throws. The "as" cast gives null when the stored value is
                // not a List<string>.
                _defectRequest.DefectSystemAreaId = ((IDictionary<string, object>)details.ParametersData)["SystemAreaIds"] as List<string>;
                SelectedValue = details.Description;
                parametersData.Add("WorkOrderStatusId", listdefectStatus);
                // The dictionary receives the raw stored value without the List<string> cast
                // applied to the request above.
                parametersData.Add("SystemAreaIds", ((IDictionary<string, object>)details.ParametersData)["SystemAreaIds"]);
                DefectDetails = new DefectWorkOrderCollectionViewModel(this.NavigationContext, parametersData);
                this.DashboradDetails = DefectDetails;
                SetSelectedDefectDetails();
            }
            else if (details.Type.Equals(DefectManagerType.OptionDefectSiteType))
            {
                HandleVisibility(details.Id);
                details.ArrowFlag = true;
                _defectRequest.IsDue = true;
                _defectRequest.IsOverdue = true;

                VesselDefectDetails.ToList().ForEach(x => x.IsPlannedForTypeSelected = _vesselId == x.VesselId);

                listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.PendingVerification));
                listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Rescheduled));
                _defectRequest.Status.AddRange(listdefectStatus);
                siteTypeIds.Add(details.Id);
                _defectRequest.Type.AddRange(siteTypeIds);
                SelectedValue = details.Description;
                parametersData.Add("WorkOrderStatusId", listdefectStatus);
                parametersData.Add("SiteTypeId", siteTypeIds);
                DefectDetails = new DefectWorkOrderCollectionViewModel(this.NavigationContext, parametersData);
                this.DashboradDetails = DefectDetails;
                SetSelectedDefectDetails();
            }
            else if (details.Type.Equals(DefectManagerType.OptionDefectVOI))
            {
                HandleVisibility(details.Id);
                details.ArrowFlag = true;

                _defectRequest.IsDue = true;
                _defectRequest.IsOverdue = true;
                // For VOI ratings the request drops the month range and sets IsShowAllDefect, so
                // the request carries no date bounds.
                _defectRequest.FromDate = null;
                _defectRequest.ToDate = null;
                _defectRequest.IsShowAllDefect = true;

                VesselDefectDetails.ToList().ForEach(x => x.IsVOIRatingDetailsSelected = _vesselId == x.VesselId);

                // This branch builds Open, Investigation, WaitingForVerification and Rescheduled,
                // and filters by the selected VOI rating id.
                listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.WaitingForVerification));
                listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Rescheduled));
                _defectRequest.Status.AddRange(listdefectStatus);
                voiRatings.Add(details.Id);
                SelectedValue = details.Description;
                _defectRequest.VoiRatingIds.AddRange(voiRatings);
                parametersData.Add("WorkOrderStatusId", listdefectStatus);
                parametersData.Add("VOIId", voiRatings);
                DefectDetails = new DefectWorkOrderCollectionViewModel(this.NavigationContext, parametersData);
                this.DashboradDetails = DefectDetails;
                SetSelectedDefectDetails();
            }
            else if (details.Type.Equals(DefectManagerType.OptionDefectStatusOpen))
            {
                HandleVisibility(details.Id);
                details.ArrowFlag = true;
                _defectRequest.IsShowAllDefect = true;

                // The open-status tile filters by the NotOpen COC status. It builds its own
                // two-status list rather than the shared four-status one.
                _defectRequest.CocStatus = new List<string>() { EnumsHelper.GetKeyValue(DefectCocStatus.NotOpen) };

                List<string> result = new List<string>();
                result.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open));
                result.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Investigation));

                _defectRequest.Status.AddRange(result);
                SelectedValue = details.Description;
                parametersData.Add("WorkOrderStatusId", result);
                DefectDetails = new DefectWorkOrderCollectionViewModel(this.NavigationContext, parametersData);
                this.DashboradDetails = DefectDetails;
                SetSelectedDefectDetails();
            }
            else if (details.Type.Equals(DefectManagerType.OptionDefectStatusOverdue))
            {
                HandleVisibility(details.Id);
                details.ArrowFlag = true;
                _defectRequest.IsShowAllDefect = true;

                _defectRequest.CocStatus = new List<string>() { EnumsHelper.GetKeyValue(DefectCocStatus.Overdue) };

                // The list keeps every DefectWorkOrderStatus value except Cancelled and
                // ReportToOffice, compared by their key strings. If the enum has N values with
                // distinct keys, N-2 status keys are sent.
                List<DefectWorkOrderStatus> workOrderStatusList = EnumsHelper.GetValues<DefectWorkOrderStatus>().ToList();
                workOrderStatusList = workOrderStatusList.Where(x => !string.Equals(EnumsHelper.GetKeyValue(x), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Cancelled)) && !string.Equals(EnumsHelper.GetKeyValue(x), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.ReportToOffice))).ToList();
                List<string> result = workOrderStatusList.Select(x => EnumsHelper.GetKeyValue(x)).ToList();

                _defectRequest.Status.AddRange(result);
                SelectedValue = details.Description;
                parametersData.Add("WorkOrderStatusId", result);
                DefectDetails = new DefectWorkOrderCollectionViewModel(this.NavigationContext, parametersData);
                this.DashboradDetails = DefectDetails;
                SetSelectedDefectDetails();
            }
            else if (details.Type.Equals(DefectManagerType.OptionDefectStatusWithin7Days))
            {
                HandleVisibility(details.Id);
                details.ArrowFlag = true;
                _defectRequest.IsShowAllDefect = false;

                _defectRequest.IsDue = true;
                // The monthly range is overwritten with today at midnight through today plus six
                // days at midnight, which covers seven calendar days. DateTime.Now is read again
                // here instead of reusing dtime.
                _defectRequest.FromDate = System.DateTime.Now.Date;
                _defectRequest.ToDate = System.DateTime.Now.AddDays(6).Date;

                _defectRequest.CocStatus = new List<string>() { EnumsHelper.GetKeyValue(DefectCocStatus.Overdue) };

                List<DefectWorkOrderStatus> workOrderStatusList = EnumsHelper.GetValues<DefectWorkOrderStatus>().ToList();
                workOrderStatusList = workOrderStatusList.Where(x => !string.Equals(EnumsHelper.GetKeyValue(x), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Cancelled)) && !string.Equals(EnumsHelper.GetKeyValue(x), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.ReportToOffice))).ToList();
                List<string> result = workOrderStatusList.Select(x => EnumsHelper.GetKeyValue(x)).ToList();

                _defectRequest.Status.AddRange(result);
                SelectedValue = details.Description;
                parametersData.Add("WorkOrderStatusId", result);
                DefectDetails = new DefectWorkOrderCollectionViewModel(this.NavigationContext, parametersData);
                this.DashboradDetails = DefectDetails;
                SetSelectedDefectDetails();
            }
            else if (details.Type.Equals(DefectManagerType.OptionAllDefect))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                // Replacing the request throws away VesselId, the dates and the lists set above.
                // Only the five statuses and the two flags below remain.
                _defectRequest = new DefectWorkBasketResquest();
                _defectRequest.Status = new List<string>() { EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Investigation), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.PendingVerification), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.WaitingForVerification), EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Rescheduled) };
                _defectRequest.IsShowAllDefect = true;
                _defectRequest.AddedInDamageForm = true;
                SelectedValueCount = details.ValueData;
                SelectedValue = details.Description;
                // This branch uses the constructor that takes the vessel id and does not pass
                // parametersData. SetDefectsSearchParameters runs on the new DefectDetails before
                // Refresh is called on it.
                DefectDetails = new DefectWorkOrderCollectionViewModel(this.NavigationContext, _vesselId, null, null, null, null);
                SetDefectsSearchParameters();
                this.DefectDetails.Refresh();
                this.DashboradDetails = DefectDetails;
                SetSelectedDefectDetails();
            }
            else
            {
                // Any other tile type shows no specific visibility id. It applies the four-status
                // list together with the Due, Overdue and off-hire filters.
                HandleVisibility(null);
                details.ArrowFlag = true;

                listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.PendingVerification));
                listdefectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Rescheduled));
                _defectRequest.Status.AddRange(listdefectStatus);
                _defectRequest.IsDue = true;
                _defectRequest.IsOverdue = true;
                _defectRequest.IsOffHire = true;

                parametersData.Add("WorkOrderStatusId", listdefectStatus);
                // Off-hire is flagged in both the request and the parameters, so both carry the
                // same filter.
                parametersData.Add("IsOffHire", true);

                DefectDetails = new DefectWorkOrderCollectionViewModel(this.NavigationContext, parametersData);
                this.DashboradDetails = DefectDetails;
                SetSelectedDefectDetails();

            }
        }

        /// <summary>
        /// A null dictionary leaves all fields unchanged. Otherwise both the "UserMenuItemParam"
        /// and "VOIRatingIds" keys must exist, or the indexer throws. A value of the wrong type
        /// becomes null through "as".
        /// </summary>
        private void SetNavigationParameterValues(Dictionary<string, object> selectedParameters)
        {
            if (selectedParameters != null)
            {
                _userMenuItem = new UserMenuItem();
                _userMenuItem = selectedParameters["UserMenuItemParam"] as UserMenuItem;
                _voiIds = selectedParameters["VOIRatingIds"] as List<string>;
                // The menu item read above, which may be null, is pushed to the filter view as its
                // selected item.
                DefectsFilterView.SelectedMenuItem = _userMenuItem;
            }
        }

        /// <summary>
        /// Nothing happens when the vessel rows are null or empty. Otherwise every row's IsSelected
        /// is cleared first, so at most one row is selected afterwards.
        /// </summary>
        private void SetSelectedDefectDetails()
        {
            if (VesselDefectDetails != null && VesselDefectDetails.Any())
            {
                VesselDefectDetails.ToList().ForEach(x => x.IsSelected = false);
                if (!string.IsNullOrWhiteSpace(_previousVesId))
                {
                    // The first row whose VesselId matches _previousVesId is chosen. If none
                    // matches, no row stays selected, but _selectedVesselDefect keeps its earlier
                    // value.
                    var selectedDefect = VesselDefectDetails.Where(x => x.VesselId == _previousVesId).FirstOrDefault();

                    if (selectedDefect != null)
                    {
                        selectedDefect.IsSelected = true;
                        // The selection is written to the backing field, and the notification for
                        // SelectedVesselDefect is raised explicitly so the view updates.
                        this._selectedVesselDefect = selectedDefect;
                        RaisePropertyChanged(() => SelectedVesselDefect);
                    }
                }
                else
                {
                    // A blank or whitespace _previousVesId clears the selected vessel entirely and
                    // notifies the view.
                    this._selectedVesselDefect = null;
                    RaisePropertyChanged(() => SelectedVesselDefect);
                }
            }
        }
    }
}
