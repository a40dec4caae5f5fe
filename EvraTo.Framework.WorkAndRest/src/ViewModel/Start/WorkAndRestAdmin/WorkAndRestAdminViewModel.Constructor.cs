/*
 * Subscribes a new instance to five messenger channels and, only under a visual designer, fills
 * its bound properties with sample data. Each subscription pairs a message type with a string
 * token, so a sender must use both the same token and the same payload type to reach the handler.
 * The subscriptions run before the design-mode check, so they happen at runtime as well as in the
 * designer. The sample block builds one crew time-sheet row, a side filter, a regime name, a next
 * port position and a single department. This gives the designer something to render.
 */
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Head of Department view view model.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public partial class WorkAndRestAdminViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Starts true, so the system area tree is open until something changes it.
        /// </summary>
        bool _isSystemAreaTreeOpen = true;
        bool _isExpanded = false;


        /// <summary>
        /// Initializes a new instance of the <see cref="WorkAndRestAdminViewModel" /> class.
        /// </summary>
        public WorkAndRestAdminViewModel()
            : base("Head of Department View", "Head of Department View", new ResourceIcon("MasterGeometry"))
        {
            // The instance is the recipient, so every subscription made here is tied to this view
            // model rather than shared.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<bool>(this, "CrewAddEdit", RefreshCrewTimeSheet);
            
            // This token reuses the RefreshCrewTimeSheet handler name with a VesselCrewMember
            // payload, so that name must accept both a bool and a crew member.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<EvraTo.Contracts.Custom.WorkAndRest.VesselCrewMember>(this, "CrewUpdated", RefreshCrewTimeSheet);
            
            // Only bool messages sent with this exact token reach UpdateCrewCombineStatus; the
            // same token with another payload type is not delivered here.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<bool>(this, "CrewCombineSuccessfully", UpdateCrewCombineStatus);
            
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<EvraTo.Contracts.Custom.WorkAndRest.RegimeDetail>(this, "ChangeRegimeSuccessfully", UpdateRegime);

            // The payload is the whole list of comments, so the handler receives every comment in
            // one message rather than one message per comment.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<List<EvraTo.Contracts.Custom.WorkAndRest.TransactionComments>>(this, "CommentAdded", RefreshCommentsAgainstWarning);

            // At runtime this block is skipped, so none of the sample values below are set and
            // these properties are left for other code to fill.
            if (IsInDesignMode)
            {
                SelectedMonth = DateTime.Now;
                // The backing field is written directly, so the property change is raised by hand
                // on the next line; without it, bindings would not see the new message.
                _llyordRegisterApprovalMessage = "This module has been approved by Lloyds Register on 17 July 2019";
                RaisePropertyChanged(() => LlyordRegisterApprovalMessage);
                // timeSheet on the next line is another reference to this same collection, so the
                // row added to timeSheet appears in CrewTimeSheet.
                CrewTimeSheet = new HODOverviewCollectionViewModel(NavigationContext, OnIsCrewWorkHistoryResponseUpdated);
                EvraTo.Framework.WorkAndRest.ViewModel.Data.HODOverviewCollectionViewModel timeSheet = CrewTimeSheet;
                EvraTo.Framework.Common.Module.ViewModelBase.CrewWorkHistoryResponseViewModel crewWorkHistoryResponseViewModel = new EvraTo.Framework.Common.Module.ViewModelBase.CrewWorkHistoryResponseViewModel();
                
                crewWorkHistoryResponseViewModel.Comment = "Test";
                
                crewWorkHistoryResponseViewModel.CrewMonthlyDetail = new List<EvraTo.Contracts.Custom.WorkAndRest.CrewMonthlyDetail>()
                { 
                    new EvraTo.Contracts.Custom.WorkAndRest.CrewMonthlyDetail()
                    {
                        Comment = "Test",
                        CrewErrors = new List<EvraTo.Contracts.Custom.WorkAndRest.CrewErrors>()
                        {
                            new EvraTo.Contracts.Custom.WorkAndRest.CrewErrors()
                            {
                                ErrorDescription = "Error",
                                HalfHour = 1,
                                HourCount = 2
                            }
                        },
                        IsWatch = true,
                        NormalHoursCount = 2,
                        OvertimeHoursCount = -1,
                        Status = EvraTo.DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.Committed,
                        TransactionDate = DateTime.Now
                    }
                };
                
                crewWorkHistoryResponseViewModel.CrewName = "Sachin Tendulkar";
                
                crewWorkHistoryResponseViewModel.Department = "Deck";
                
                crewWorkHistoryResponseViewModel.DepartmentShortCode = "Deck";
                
                crewWorkHistoryResponseViewModel.FirstName = "Sachin";
                
                crewWorkHistoryResponseViewModel.IsActive = true;
                
                crewWorkHistoryResponseViewModel.IsWeekError = true;
                
                crewWorkHistoryResponseViewModel.MiddleName = "Ramesh";
                
                crewWorkHistoryResponseViewModel.RankShortCode = "BAT";
                
                crewWorkHistoryResponseViewModel.RankDescription = "Batsman";
                
                crewWorkHistoryResponseViewModel.RegimeName = "ILO Rest";
                
                crewWorkHistoryResponseViewModel.StartDate = DateTime.Now;
                
                crewWorkHistoryResponseViewModel.Surname = "Tendulkar";
                
                crewWorkHistoryResponseViewModel.Total = 50;
                
                crewWorkHistoryResponseViewModel.TotalHours = 50;
                
                crewWorkHistoryResponseViewModel.TotalNormalHours = 10;
                
                crewWorkHistoryResponseViewModel.TotalOverTimeHours = 10;
                
                crewWorkHistoryResponseViewModel.TotalRestHours = 20;
                
                crewWorkHistoryResponseViewModel.WarningColor = EvraTo.Framework.Common.Model.KPI.Red;
                // item and crewWorkHistoryResponseViewModel point to one object, so Day1, which is
                // set after this alias, still shows on the added row.
                EvraTo.Framework.Common.Module.ViewModelBase.CrewWorkHistoryResponseViewModel item = crewWorkHistoryResponseViewModel;
                EvraTo.Contracts.Custom.WorkAndRest.CrewMonthlyDetail crewMonthlyDetail = new EvraTo.Contracts.Custom.WorkAndRest.CrewMonthlyDetail();
                
                crewMonthlyDetail.Comment = "Test";
                // Day1 wraps a separate monthly detail that only has a comment. Its status code,
                // description, colour and status are set in the initializer instead of coming from
                // that detail.
                crewWorkHistoryResponseViewModel.Day1 = new EvraTo.Framework.Common.Module.ViewModelBase.CrewMonthlyDetailViewModel(crewMonthlyDetail, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()) {
                    WorkAndRestStatusShortCode = "CM",
                    WorkAndRestStatusDescription = "Committed",
                    WorkAndRestStatusColour = EvraTo.Framework.Common.Model.KPI.Red,
                    Status = EvraTo.DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus.RS
                };
                // The row is added only after all its fields, including Day1, are set.
                timeSheet.Add(item);
                SideListFilter = new SideFilterViewModel();
                IsRegimeVisible = true;
                RegimeName = "ILO Rest";
                // The arrival date is six days after today's date, so the sample arrival is always
                // in the future whenever the designer loads it.
                VesselNextPosition = new VesselPostionViewModel(
                    new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition()
                    {
                        FromPort = "Singapore OPL",
                        CountryName = "Singapore",
                        DateOfArrival = DateTime.Today.AddDays(6),
                        Status = "ACT"
                    }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                Departments = new List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>()
                {
                    new EvraTo.DataServices.Shared.Contracts.Common.Lookup()
                    {
                        Description = "Deck",
                        LongDescription = "Deck"
                    }
                };
                // With the single-entry list above, this selects that one department; on an empty
                // list FirstOrDefault would give null.
                SelectedDepartment = Departments.FirstOrDefault();
            }
        }

      
    }
}
