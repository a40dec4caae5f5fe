/*
 * Wraps a voyage activity delay record for editing and display, and lets the user jump from the
 * delay to a linked work order, defect or incident. Each property setter writes through to the
 * wrapped Entity, flags the wrapper dirty only when the value really changes, and notifies the
 * view. OnInitialised works out which links are visible, builds their captions through
 * SetLinkDetails, and splits the stored duration into hours and minutes. The two commands run
 * LinkNavigation and IncidentNavigation. Both close the callout first and then navigate with a
 * one-month window built around DateFrom.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageActivityDelayViewModel : BaseEntityWrapper<VoyageActivityDelay>
    {
        private string _posId;
        private int _delayDurationTotalHours;
        private int _delayDurationMinutes;

        /// <summary>
        /// Optional callback that the navigation methods call before leaving this view, so that an
        /// open callout is dismissed first. When it is null, navigation still goes ahead.
        /// </summary>
        public Action CloseCalloutAction;

        #region Properties

        public DateTime? DateTo
        {
            get { return Entity?.DateTo; }
            set 
            {
                // With no Entity the assignment is dropped without any change notification, so the
                // getter keeps returning null.
                if (Entity != null)
                {
                    // Comparing before assigning keeps a write of an unchanged value from marking
                    // the record dirty. The change notification is still raised either way.
                    if (!Entity.DateTo.Equals(value))
                    {
                        Entity.DateTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateTo);
                }
            }
        }

        public DateTime? DateFrom
        {
            get { return Entity?.DateFrom; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.DateFrom.Equals(value))
                    {
                        Entity.DateFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateFrom);
                }
            }
        }

        public TimeSpan? DelayDuration
        {
            get { return Entity?.DelayDuration; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.DelayDuration.Equals(value))
                    {
                        Entity.DelayDuration = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DelayDuration);
                }
            }
        }

        public decimal? Distance
        {
            get { return Entity?.Distance; }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.Distance.Equals(value))
                    {
                        Entity.Distance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Distance);
                }
            }
        }

        public decimal? PsfDelayDuration
        {
            get { return Entity?.PsfDelayDuration; }
            set
            {
                if (Entity != null)
                {
                    // The changing hook gets the value by reference and may replace it before the
                    // comparison, so the dirty check and the stored value use whatever the hook
                    // leaves. The changed hook runs only when the stored value actually differs.
                    OnPsfDelayDurationChanging(ref value);
                    if (!Entity.PsfDelayDuration.Equals(value))
                    {
                        Entity.PsfDelayDuration = value;
                        AddConditionalIsDirty();
                        OnPsfDelayDurationChanged();
                    }
                    RaisePropertyChanged(() => PsfDelayDuration);
                }
            }
        }

        #endregion

        #region Events

        private void OnInitialised()
        {
            // A link is shown when there is either a work order or a defect id. The incident link
            // is tracked on its own, so a delay can show both links at once.
            this.IsLinkVisible = !string.IsNullOrWhiteSpace(this.WorkOrderId) || !string.IsNullOrWhiteSpace(this.DwoId);
            this.IsIncidentLinkVisible = !string.IsNullOrWhiteSpace(this.ImrId);
            if (this.IsLinkVisible.GetValueOrDefault() || this.IsIncidentLinkVisible)
            {
                this.SetLinkDetails();
            }
            // The stored duration is split into whole hours and leftover minutes. For 1 day 2 h 30
            // min, TotalHours is 26.5, which truncates to 26, and Minutes is 30. With no duration,
            // both fields keep their earlier values.
            if (this.DelayDuration.HasValue)
            {
                this.DelayDurationTotalHours = (int)this.DelayDuration.Value.TotalHours;
                this.DelayDurationMinutes = this.DelayDuration.Value.Minutes;
            }
        }

        private RelayCommand _linkNavigationCommand;
        public RelayCommand LinkNavigationCommand
        {
            get
            {
                // The command is created lazily on first access and then reused, so bindings
                // always get the same instance.
                return _linkNavigationCommand ?? (_linkNavigationCommand = new RelayCommand(LinkNavigation));
            }
        }

        private RelayCommand _incidentNavigationCommand;
        public RelayCommand IncidentNavigationCommand
        {
            get
            {
                return _incidentNavigationCommand ?? (_incidentNavigationCommand = new RelayCommand(IncidentNavigation));
            }
        }

        #endregion

        #region Private Methods

        private void LinkNavigation()
        {
            // This checks the flag that OnInitialised computed, not the ids themselves, so it
            // depends on OnInitialised having run. An unset flag counts as false.
            if (IsLinkVisible.GetValueOrDefault())
            {
                if (this.CloseCalloutAction != null)
                {
                    this.CloseCalloutAction();
                }
                // Builds a whole-month window around the delay start, or around the current month
                // when there is no start. A DateFrom on the 17th of a 30-day month gives fromDate
                // on the 1st and lastDate on the 30th, both at midnight. Despite its name, toDate
                // is only the anchor date.
                DateTime toDate = this.DateFrom.HasValue ? this.DateFrom.Value : DateTime.Now;
                DateTime fromDate = new DateTime(toDate.Year, toDate.Month, 1);
                DateTime lastDate = fromDate.AddMonths(1).AddDays(-1);
                var userMenuItem = new UserMenuItem()
                {
                    Identifier = VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel,
                    DisplayText = VesselName
                };

                // A work order wins over a defect when both ids are present, which matches the
                // order used in SetLinkDetails.
                if (!string.IsNullOrWhiteSpace(this.WorkOrderId))
                {
                    var workOrderRequestFilter = new WorkBasketDetailRequest
                    {
                        ToDate = lastDate,
                        FromDate = fromDate,
                        VesselId = VesselId
                    };

                    // Finished jobs, whether completed or canceled, open their history detail. Any
                    // other status opens the work basket filtered to the month and vessel, with
                    // the work order passed in.
                    if (this.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Completed) ||
                        this.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Canceled))
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, userMenuItem, this.WorkOrderId, this.WorkOrderHistoryId, this.PstId, this.PtrId, this.JobId);
                    }
                    else
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(userMenuItem, workOrderRequestFilter, this.WorkOrderId, true);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(this.DwoId))
                {
                    // Old and open defects open directly in the add/edit screen in details mode.
                    // Defects in any other status open the defect manager with every status
                    // selected over the month window.
                    if (DefectStatusID == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Old) ||
                        DefectStatusID == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open))
                    {
                        VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(
                            navigationContext: NavigationContext,
                           parentID: ID,
                            pgrId: this.PgrId,
                            ptrId: this.PtrId,
                            vesselId: userMenuItem.Identifier,
                            vesselName: userMenuItem.DisplayText,
                            defectId: this.DwoId,
                            closeTabNavigationDetail: null,
                            isNew: false,
                            isDetails: true
                            );
                    }
                    else
                    {
                        VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(userMenuItem: userMenuItem,
                                                                                          filterCriteria: new DefectWorkBasketResquest() { ToDate = lastDate, FromDate = fromDate, VesselId = VesselId, IsShowAllDefect = true, IsSelectAllStatus = true, IsOffHire = true },
                                                                                          defectId: this.DwoId
                                                                                          );
                    }

                }
            }
        }

        private void IncidentNavigation()
        {
            // Unlike LinkNavigation, this tests the incident id directly rather than a visibility
            // flag, so it works even before OnInitialised has run.
            if (!string.IsNullOrWhiteSpace(this.ImrId))
            {
                if (this.CloseCalloutAction != null)
                {
                    this.CloseCalloutAction();
                }
                // This is the same one-month window as in LinkNavigation, anchored on DateFrom or
                // else on now.
                DateTime toDate = this.DateFrom.HasValue ? this.DateFrom.Value : DateTime.Now;
                DateTime fromDate = new DateTime(toDate.Year, toDate.Month, 1);
                DateTime lastDate = fromDate.AddMonths(1).AddDays(-1);
                var hazOccParameter = new HazOcsParameter();
                hazOccParameter.IncidentFilter.UserMenuItem = new UserMenuItem()
                {
                    Identifier = VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                // The incident filter is narrowed to this delay's vessel and its single incident,
                // and the ship reference number is also passed as the search text.
                hazOccParameter.IncidentFilter.VesselIds = new List<string>() { this.VesselId };
                hazOccParameter.IncidentFilter.IncidentIds = new List<string>() { this.ImrId };
                hazOccParameter.IncidentFilter.StartDateTime = fromDate;
                hazOccParameter.IncidentFilter.EndDateTime = lastDate;
                hazOccParameter.HazOccSearchText = this.ImrShipRefNo;

                VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(hazOccParameter);
            }
        }

        private void SetLinkDetails()
        {
            // The work order caption and colour take priority. The defect branch applies only when
            // there is no work order id. With neither id, the earlier caption values stay as they
            // were.
            if (!string.IsNullOrWhiteSpace(this.WorkOrderId))
            {
                this.LinkTypeText = "WO";
                this.LinkText = "WO" + " - " + this.JobName;
                this.LinkTypeColor = KPI.Yellow;
            }
            else if (!string.IsNullOrWhiteSpace(this.DwoId))
            {
                this.LinkTypeText = "Defect";
                this.LinkText = "Defect" + " - " + this.DefectNumber;
                this.LinkTypeColor = KPI.Red;
            }

            // The incident caption is set separately from the work order and defect branch,
            // because the incident link is shown alongside them.
            if (!string.IsNullOrWhiteSpace(this.ImrId))
            {
                this.IncidentLinkText = "Incident" + " - " + this.ImrShipRefNo;
            }
        }

        #endregion

        #region Private Variables

        private bool? _islinkVisible;
        private bool _isIncidentLinkVisible;
        private string _linkText;
        private string _linkTypeText;
        private string _incidentLinkText;
        private KPI _linkTypeColor;

        #endregion
    }
}
