/*
 * Turns refreshed landing form, certificate and renewed certificate collections into task board
 * cards and task grid rows, and sends card state changes back as port activity status requests.
 * Each refresh method sets the collection's query parameters before calling Refresh; the matching
 * completion handler then appends one card to Tasks and one row to TaskList per record. Source
 * statuses are mapped to PortPlanningStatus key strings, which are used as card states. The two
 * certificate handlers share one "Certificate Manager" module filter entry, so whichever finishes
 * second corrects its count to the sum of both collections.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TaskBoard;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Resource.Controls.Board;
using EvraTo.Framework.Resource.Utility;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks
{
    /// <summary>
    /// Class for Start Tasks Controller
    /// </summary>
    public partial class PortTasksViewModel : BaseViewModel
    {
        #region Event Handler

        /// <summary>
        /// When landingform search complete
        /// this will fire
        /// </summary>
        private void OnLandingFormRefeshComplete()
        {
            // Cards and rows are only built when the collection holds records and the task board
            // exists; with no records, control drops straight to the busy and header updates
            // below.
            if (this._landingForm != null && this._landingForm.Any() && this._tasks != null)
            {
                foreach (var item in this._landingForm)
                {
                    // The card and the grid row for one landing form both derive their state from
                    // GetLandingFormState with the same three inputs, so they always agree; the
                    // category comes from fixed index 7 of the category list.
                    var landingFormTask = new LandingFormPortPlanningTaskBoardCardModel(this._categories[7].CategoryName, item.ReferenceNumber)
                    {
                        CategoryName = this._categories[7].CategoryName,
                        ShowCategoryIndicator = true,
                        State = EnumsHelper.GetKeyValue<PortPlanningStatus>(GetLandingFormState(item.posId, item.LandingStatusId, item.LandingTypeId)),
                        Title = item.ReferenceNumber,
                        LandingForm = item,
                        FilterStart = _filterstartDate,
                        FilterEnd = _filterendDate,
                        UpdateLandingFormState = UpdateLandingFormStates,
                    };

                    var voyage = new LandingFormPortPlanningTaskItem(NavigationContext, item)
                    {
                        StateId = EnumsHelper.GetKeyValue<PortPlanningStatus>(GetLandingFormState(item.posId, item.LandingStatusId, item.LandingTypeId)),
                        StatusId = EnumsHelper.GetKeyValue<PortPlanningStatus>(GetLandingFormState(item.posId, item.LandingStatusId, item.LandingTypeId)),
                        ActivityStatus = EnumsHelper.GetDescription<PortPlanningStatus>(GetLandingFormState(item.posId, item.LandingStatusId, item.LandingTypeId)),
                        Status = item.StatusDescription,
                        ResponsibleRank = item.CrewNameWithRank,
                        Title = item.ReferenceNumber + " " + item.Description,
                        ModuleName = "Landing Form",
                        IsCompleted = GetLandingFormState(item.posId, item.LandingStatusId, item.LandingTypeId) == PortPlanningStatus.Completed,
                        StatusColor = KPI.Neutral,
                        ModuleSortOrder = 6
                    };

                    // Each record adds one row to TaskList and one card to Tasks, so the grid and
                    // the board stay the same length for this module.
                    this.TaskList.Add(voyage);
                    this.Tasks.Add(landingFormTask);
                }

                // The module filter entry shows the collection's ItemsCount and starts selected
                // only when a saved module selection exists and marks landing forms as selected.
                this.AddModuleSelectionTemplate(this._landingForm.ItemsCount, "Landing Form", EnumsHelper.GetKeyValue<PortPlanningModules>(PortPlanningModules.LandingForm), this._moduleSelection != null && this._moduleSelection.IsLandingFormSelected);
                // The ModuleSortOrder set above (6 for landing forms, 2 for certificates) is what
                // orders the grid rows across modules.
                this.SortTaskGridByModuleSortOrder();
            }

            // These run even when nothing was added, so the busy indicator clears and the header
            // counts and command states refresh after an empty result too.
            this.RemoveIsBusy();
            this.UpdateKanBanHeaderCount();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// A landing form counts as Completed when it is attached to a port stay and its type key
        /// equals the POS landing type. If it is attached but of another type, Accepted status
        /// gives Completed and any other non-blank status gives Planned. Without a posId, or with a
        /// blank status and non-POS type, it falls back to Recommended. Example: posId "A", type
        /// not POS, status Accepted key → Completed; same with any other status → Planned; posId
        /// blank → Recommended.
        /// </summary>
        private PortPlanningStatus GetLandingFormState(string posId, string status, string typeId)
        {
            if (!string.IsNullOrWhiteSpace(posId) && !string.IsNullOrWhiteSpace(typeId) && typeId == EnumsHelper.GetKeyValue<LandingType>(LandingType.POS))
            {
                return PortPlanningStatus.Completed;
            }
            else if (!string.IsNullOrWhiteSpace(posId) && !string.IsNullOrWhiteSpace(status))
            {
                return status == EnumsHelper.GetKeyValue<LandingFormStatus>(LandingFormStatus.Accepted) ? PortPlanningStatus.Completed : PortPlanningStatus.Planned;
            }

            return PortPlanningStatus.Recommended;
        }

        /// <summary>
        /// Determines the status of the defect manager.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <returns></returns>
        private PortPlanningStatus GetDefectManagerState(string status, string posId)
        {
            // A blank posId wins over any status, so an item not tied to the port stay is always
            // Recommended, even if its work order is completed.
            if (string.IsNullOrWhiteSpace(posId))
            {
                return PortPlanningStatus.Recommended;
            }
            else if (!string.IsNullOrWhiteSpace(status) && status == EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Actioned))
            {
                return PortPlanningStatus.InProgress;
            }
            else if (!string.IsNullOrWhiteSpace(status) && status == EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Completed))
            {
                return PortPlanningStatus.Completed;
            }

            // With a posId, Actioned maps to InProgress and Completed to Completed; a blank or any
            // other status gives Planned.
            return PortPlanningStatus.Planned;
        }

        /// <summary>
        /// Refreshes the landing form.
        /// </summary>
        private void RefreshLandingForm()
        {
            if (this._landingForm != null)
            {
                // Parameters must be set before Refresh so the query uses the current vessel and
                // port stay; if the collection has not been created, nothing is refreshed.
                this._landingForm.SetParameters(this._vesselId, this._posId);
                this._landingForm.Refresh();
            }
        }

        /// <summary>
        /// Refreshes the defect manager.
        /// </summary>
        private void RefreshDefectManager()
        {
            if (this._defectManager != null)
            {
                // Unlike the landing form query, the defect query also receives the start date.
                this._defectManager.SetParameters(this._vesselId, this._posId, this._startDate);
                this._defectManager.Refresh();
            }
        }

        /// <summary>
        /// Initializes the renewed certificates
        /// </summary>
        private void InitialiseRenewedCertificates()
        {
            // The collection is created only once; later calls leave the existing instance and its
            // loaded data untouched.
            if (this._renewedCertificates == null)
            {
                // Wiring OnRefreshComplete makes every Refresh of this collection feed
                // OnRenewedCertificatesRefreshCompleted.
                this.RenewedCertificates = new PortRenewedCertificatesCollection(this.NavigationContext)
                {
                    OnRefreshComplete = OnRenewedCertificatesRefreshCompleted
                };
            }
        }

        /// <summary>
        /// Called when certificates refresh completed.
        /// </summary>
        private void OnCertificatesRefreshCompleted()
        {
            // Requires both the board card list and the grid list to exist, as well as loaded
            // certificates from the expander.
            if (this._certificatesExpander != null && this._certificatesExpander.Certificates != null && this._certificatesExpander.Certificates.Any() && this._tasks != null && this._taskList != null)
            {
                foreach (var certificate in this._certificatesExpander.Certificates)
                {
                    // Certificates already Completed for this port activity get neither a card nor
                    // a row; they still count in the module total below, which uses ItemsCount
                    // rather than the number of cards built.
                    if (certificate.CrtPortActivityStatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Completed))
                    {
                        continue;
                    }

                    // The card's permission comes from a module security key looked up by module
                    // name and a fixed identifier; the same lookup is used for renewed certificate
                    // cards.
                    var card = new CertificatePortPlanningTaskBoardCardModel(this._categories[1].CategoryName, certificate.CertificateFullName, false, this.VMService.ModuleService.GetSecurityKey("PortPlanning", "B9D512A2-38D3-458E-85D8-EB5A4041B8E9").Permission)
                    {
                        CategoryName = this._categories[1].CategoryName,
                        ShowCategoryIndicator = true,
                        State = string.IsNullOrWhiteSpace(certificate.CrtPortActivityStatusId) ? EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Recommended) : certificate.CrtPortActivityStatusId,
                        Title = certificate.CertificateFullName,
                        Description = certificate.CertificateType,
                        Certificate = certificate,
                        StartDate = this._startDate.Value,
                        UpdateCertificateState = this.UpdateCertificateStates
                    };

                    var voyage = new CertificatePortPlanningTaskItem(this.NavigationContext, new CertificatePreviewViewModel(certificate.Entity, this.NavigationContext))
                    {
                        StateId = string.IsNullOrWhiteSpace(certificate.CrtPortActivityStatusId) ? EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Recommended) : certificate.CrtPortActivityStatusId,
                        StatusId = certificate.CrtPortActivityStatusId,
                        Status = certificate.RangeTypeDescription,
                        Title = certificate.CertificateFullName,
                        Description = certificate.CertificateType,
                        ModuleName = "Certificate Manager",
                        ItemNo = certificate.CertificateNumber,
                        DueDate = certificate.EndOfWindowDate,
                        IsCompleted = certificate.CrtPortActivityStatusId == EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Completed),
                        StatusColor = certificate.RangeType == CertificateRangeType.InProgress || certificate.RangeType == CertificateRangeType.OutOfDate ? KPI.Bad : KPI.Good,
                        PortFromDate = this._startDate,
                        ActivityStatus = this.GetPortPlanningStatusDescription(certificate.CrtPortActivityStatusId),
                        ModuleSortOrder = 2
                    };

                    this.TaskList.Add(voyage);
                    this.Tasks.Add(card);
                }

                // The filter count adds the renewed certificates already loaded, if any; e.g. 4
                // expander certificates and 2 renewed ones give "Certificate Manager (6)".
                var totalCount = this._certificatesExpander.Certificates.ItemsCount + (this._renewedCertificates != null ? this._renewedCertificates.ItemsCount : 0);
                this.AddUpdateCertifcateModuleSelectionTemplate(totalCount);
                this.SortTaskGridByModuleSortOrder();
            }

            this.RemoveIsBusy();
            this.UpdateKanBanHeaderCount();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Called when renewed certificates refresh completed.
        /// </summary>
        private void OnRenewedCertificatesRefreshCompleted()
        {
            // Renewed certificates are appended to the same board and grid as regular
            // certificates, using the same category and ModuleSortOrder 2.
            if (this._renewedCertificates != null && this._renewedCertificates.Any() && this._tasks != null)
            {
                foreach (var certificate in this._renewedCertificates)
                {
                    var card = new CertificatePortPlanningTaskBoardCardModel(this._categories[1].CategoryName, certificate.CertificateFullName, false, this.VMService.ModuleService.GetSecurityKey("PortPlanning", "B9D512A2-38D3-458E-85D8-EB5A4041B8E9").Permission)
                    {
                        CategoryName = this._categories[1].CategoryName,
                        ShowCategoryIndicator = true,
                        State = EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Completed),
                        Title = certificate.CertificateFullName,
                        Description = certificate.CertificateType,
                        Certificate = certificate,
                        StartDate = this._startDate.Value
                    };

                    var voyage = new CertificatePortPlanningTaskItem(this.NavigationContext, new CertificatePreviewViewModel(certificate.Entity, this.NavigationContext))
                    {
                        StateId = string.IsNullOrWhiteSpace(certificate.CrtPortActivityStatusId) ? EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Recommended) : certificate.CrtPortActivityStatusId,
                        StatusId = certificate.CrtPortActivityStatusId,
                        Status = certificate.CrtPortActivityStatus,
                        Title = certificate.CertificateFullName,
                        Description = certificate.CertificateType,
                        ModuleName = "Certificate Manager",
                        ItemNo = certificate.CertificateNumber,
                        DueDate = certificate.EndOfWindowDate,
                        IsCompleted = certificate.CrtPortActivityStatusId == EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Completed),
                        StatusColor = certificate.CrtPortActivityStatusId == EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Completed) ? KPI.Good : KPI.Bad,
                        PortFromDate = this._startDate,
                        ActivityStatus = this.GetPortPlanningStatusDescription(certificate.CrtPortActivityStatusId),
                        ModuleSortOrder = 2
                    };

                    this.TaskList.Add(voyage);
                    this.Tasks.Add(card);
                }

                // Mirrors the count in the other handler so the total is correct whichever of the
                // two refreshes finishes last.
                var totalCount = this._renewedCertificates.ItemsCount + (this._certificatesExpander != null && this._certificatesExpander.Certificates != null ? this._certificatesExpander.Certificates.ItemsCount : 0);
                this.AddUpdateCertifcateModuleSelectionTemplate(totalCount);
            }

            // Unlike the other completion handlers, this one only raises command changes; it does
            // not clear the busy state, re-sort the grid or update header counts.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Adds the update certifcate module selection template.
        /// </summary>
        /// <param name="totalCount">The total count.</param>
        private void AddUpdateCertifcateModuleSelectionTemplate(int totalCount)
        {
            // When no filter entry with the certificate module identifier exists yet, one is
            // added; entries with a null Entity are ignored in this search.
            if (this._moduleFilterList != null && !this._moduleFilterList.Any(m => m.Entity != null && m.Entity.Identifier == EnumsHelper.GetKeyValue(PortPlanningModules.Certificate)))
            {
                this.AddModuleSelectionTemplate(totalCount, "Certificate Manager", EnumsHelper.GetKeyValue<PortPlanningModules>(PortPlanningModules.Certificate), this._moduleSelection != null && this._moduleSelection.IsCertificatesSelected);
            }
            else if (this._moduleFilterList != null)
            {
                var moduleSelection = this._moduleFilterList.FirstOrDefault(m => m.Entity != null && m.Entity.Identifier == EnumsHelper.GetKeyValue<PortPlanningModules>(PortPlanningModules.Certificate));
                if (moduleSelection != null && moduleSelection.Entity != null)
                {
                    // An existing entry only has its label rewritten, e.g. totalCount 5 gives
                    // "Certificate Manager (5)"; its selection state is left as it is. If the
                    // filter list is null, neither branch runs.
                    moduleSelection.Entity.Description = "Certificate Manager (" + totalCount.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Determines the state of the certificate.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private string GetCertificateStatus(string status)
        {
            // Maps a status name to its PortPlanningStatus key string; the match is
            // case-sensitive, and null or unknown names fall to default and return null.
            switch (status)
            {
                case "Recommended":
                    return EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Recommended);
                case "Planned":
                    return EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Planned);
                case "InProgress":
                    return EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.InProgress);
                case "Completed":
                    return EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Completed);
                case "Cancelled":
                    return EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Cancelled);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Updates the certificate states.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        /// <param name="stateId">The state id.</param>
        private void UpdateCertificateStates(PortCertificateViewModel certificate, string stateId)
        {
            // Only moves to Recommended or Planned produce a request; any other target state, or a
            // null certificate, is ignored here.
            if (certificate != null && (stateId == EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Recommended) || stateId == EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Planned)))
            {
                var request = new PortActivityStatusRequest()
                {
                    VesselId = this._vesselId,
                    PosId = this._posId,
                    CrtId = certificate.VesselCertificateId,
                    StatusId = stateId,
                    PortId = this._portId,
                    IsDeleted = stateId == EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Recommended),
                    PpaId = certificate.PpaId,
                    VmaId = certificate.VmaId
                };

                // The request is sent asynchronously and this method returns without waiting for
                // the result.
                var task = this.UpdateCertificateStatesAsync(request);
            }
        }

        /// <summary>
        /// Unlike the certificate version, every target state sends a request, and the defect item
        /// must be non-null because its ids are read directly.
        /// </summary>
        private void UpdateDefectManagerStates(PortDefectManagerDetailsViewModel defectmanager, string stateId)
        {
            var request = new PortActivityStatusRequest()
            {
                VesselId = this._vesselId,
                PosId = this._posId,
                IsDeleted = stateId == EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Recommended),
                DwoId = defectmanager.DwoId,
                StatusId = stateId,
                PpaId = defectmanager.PpaId,
                VmaId = defectmanager.VmaId
            };

            var task = this.UpdateDefectStatesAsync(request);
        }

        /// <summary>
        /// The request identifies the landing form by LfdId and marks IsDeleted when the target
        /// state is Recommended.
        /// </summary>
        private void UpdateLandingFormStates(PortLandingFormDetailsViewModel landngForm, string stateId)
        {
            var request = new PortActivityStatusRequest()
            {
                VesselId = this._vesselId,
                PosId = this._posId,
                IsDeleted = stateId == EnumsHelper.GetKeyValue<PortPlanningStatus>(PortPlanningStatus.Recommended),
                LfdId = landngForm.LfdId,
            };

            var task = this.UpdateLandingStatesAsync(request);
        }

        #endregion Event Handler
    }
}
