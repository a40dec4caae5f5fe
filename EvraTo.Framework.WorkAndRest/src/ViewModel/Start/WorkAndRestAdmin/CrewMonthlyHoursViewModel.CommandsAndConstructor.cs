/*
 * Holds the monthly crew hours view model's undo and redo history and its commands, and wires up
 * its constructor. Each command is built on first read of its property and cached in a backing
 * field. Each pairs an execute method with a can-execute predicate where one is given; commands
 * without one are always enabled. The constructor subscribes to Messenger messages by type and
 * token, so other screens can push comment, drill, crew, regime and default-hours changes back
 * into this model. In design mode only, it also fills crew, vessel position and grid rows with
 * sample data so the designer has something to draw.
 */
using CommonServiceLocator;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.WorkAndRest;
using System.Collections;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {
        #region Properties and Commands

        #region - properties -

        /// <summary>
        /// Undo history, where each stack entry is a whole list of cell changes. A single undo can
        /// therefore restore several cells at once, and the most recently pushed list comes back
        /// first.
        /// </summary>
        private Stack<List<CrewHoursUndoRedoViewModel>> _undoList = new Stack<List<CrewHoursUndoRedoViewModel>>();
        /// <summary>
        /// Redo history, using the same list-per-step shape as the undo stack so a step can move
        /// between the two stacks unchanged.
        /// </summary>
        private Stack<List<CrewHoursUndoRedoViewModel>> _redoList = new Stack<List<CrewHoursUndoRedoViewModel>>();
        /// <summary>
        /// Starts as true, so saving is not blocked by this flag before anything has changed it.
        /// </summary>
        private bool _CanSave = true;
        #endregion

        #region - commands -

        /// <summary>
        /// Receives the grid row the action was invoked on, as a CrewMonthHistoryResponseViewModel,
        /// and passes it to AddCrewShedule. There is no can-execute predicate, so it is always
        /// enabled.
        /// </summary>
        public RelayCommand<CrewMonthHistoryResponseViewModel> AddCrewSheduleCommand
        {
            get
            {
                // The null-coalescing assignment builds the command once and then returns the
                // cached instance. Every binding therefore shares one command object, and a
                // can-execute requery affects all of them together.
                return _addCrewSheduleCommand
                ?? (_addCrewSheduleCommand = new RelayCommand<CrewMonthHistoryResponseViewModel>(
                                  AddCrewShedule));
            }
        }

        /// <summary>
        /// Passes the clicked row to ShowWarning. There is no can-execute predicate, so it is
        /// always enabled.
        /// </summary>
        public RelayCommand<CrewMonthHistoryResponseViewModel> ShowWarningCommand
        {
            get
            {
                return _showWarningCommand
                ?? (_showWarningCommand = new RelayCommand<CrewMonthHistoryResponseViewModel>(
                                  ShowWarning));
            }
        }

        /// <summary>
        /// Passes the clicked row to ShowComments. Changes made through the comments screen come
        /// back through the "CommentAdded" and "CommentAddedForBlankHours" messages registered in
        /// the constructor.
        /// </summary>
        public RelayCommand<CrewMonthHistoryResponseViewModel> ShowCommentsCommand
        {
            get
            {
                return _showCommentsCommand
                ?? (_showCommentsCommand = new RelayCommand<CrewMonthHistoryResponseViewModel>(
                                  ShowComments));
            }
        }

        /// <summary>
        /// Takes the set of grid cells involved in a mouse-up inside a cell data template.
        /// CanDatatTemplateCellMouseUp receives the same cell set, so enablement can depend on
        /// which cells are selected.
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> DataTemplateMouseUpCommand
        {
            get
            {
                // Built once and cached, with CanDatatTemplateCellMouseUp as the gate that decides
                // whether DatatTemplateCellMouseUp runs for a given cell set.
                return _dataTemplateMouseUpCommand
                ?? (_dataTemplateMouseUpCommand = new RelayCommand<IEnumerable<GridViewCellInfo>>(
                                  DatatTemplateCellMouseUp, CanDatatTemplateCellMouseUp));
            }
        }

        /// <summary>
        /// ClearGrid runs only while CanClearGrid returns true.
        /// </summary>
        public RelayCommand ClearGridCommand => _clearGridCommand
                ?? (_clearGridCommand = new RelayCommand(ClearGrid, CanClearGrid));


        /// <summary>
        /// CommitHours is gated by CanCommitHours and takes no parameter, so it works on the view
        /// model's own state rather than on a passed selection.
        /// </summary>
        public RelayCommand CommitHoursCommand
        {
            get
            {
                return _commitHoursCommand
                ?? (_commitHoursCommand = new RelayCommand(CommitHours,
                    CanCommitHours));
            }
        }

        /// <summary>
        /// Passes the grid cells from a mouse-up to CellMouseUp. Unlike DataTemplateMouseUpCommand,
        /// it has no can-execute predicate, so every mouse-up reaches the handler.
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> MouseUpCommand
        {
            get
            {
                return _mouseUpCommand
                ?? (_mouseUpCommand = new RelayCommand<IEnumerable<GridViewCellInfo>>(CellMouseUp));
            }
        }


        /// <summary>
        /// Runs SelectItemsChanged with no parameter and no gate. The handler reads the current
        /// selection from the view model's state.
        /// </summary>
        public RelayCommand SelectedItemChangedCommand
        {
            get
            {
                return _selectedItemChangedCommand
                       ?? (_selectedItemChangedCommand = new RelayCommand(SelectItemsChanged));
            }
        }

        /// <summary>
        /// ViewRegime is gated by CanViewVesselRegime.
        /// </summary>
        public RelayCommand ViewRegimeCommand => _viewRegimeCommand ?? (_viewRegimeCommand = new RelayCommand(ViewRegime, CanViewVesselRegime));

        /// <summary>
        /// ImportDrill is gated by CanImportDrill. Drill hours brought in this way can later be
        /// taken out through RemoveDrillHoursCommand.
        /// </summary>
        public RelayCommand ImportDrillCommand => _importDrillCommand ?? (_importDrillCommand = new RelayCommand(ImportDrill, CanImportDrill));

        /// <summary>
        /// Undo is gated by CanUndo, which is the point where the undo stack's contents can disable
        /// the command.
        /// </summary>
        public RelayCommand UndoCommand => _undoCommand ?? (_undoCommand = new RelayCommand(Undo, CanUndo));

        /// <summary>
        /// Redo is gated by CanRedo, which works against the redo stack.
        /// </summary>
        public RelayCommand RedoCommand => _redoCommand ?? (_redoCommand = new RelayCommand(Redo, CanRedo));

        /// <summary>
        /// ApproveCrew and UnApproveCrew have separate predicates, so both buttons can be enabled
        /// or disabled independently.
        /// </summary>
        public RelayCommand ApproveCommand => _approveCommand ?? (_approveCommand = new RelayCommand(ApproveCrew, CanApproveCrew));

        public RelayCommand UnApproveCommand => _unApproveCommand ?? (_unApproveCommand = new RelayCommand(UnApproveCrew, CanUnApproveCrew));

        /// <summary>
        /// The lambda awaits SaveWorkAndRest. The command's execute call therefore returns at the
        /// first await while the save carries on asynchronously. CanSave decides whether the
        /// command is enabled.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(async () => await SaveWorkAndRest(), CanSave));

        /// <summary>
        /// Cancel is gated by Cancancel.
        /// </summary>
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, Cancancel));

        /// <summary>
        /// Enablement is a permission lookup rather than a method. Each time can-execute is
        /// queried, the module service is asked for the security key with module "WorkAndRest" and
        /// the fixed key string, and its Permission flag enables or disables regime changes. A
        /// successful change is reported back through the "ChangeRegimeSuccessfully" message, which
        /// calls UpdateRegime.
        /// </summary>
        public RelayCommand ChangeRegimeCommand => _changeRegimeCommand ?? (_changeRegimeCommand = new RelayCommand(ChangeVesselRegime, () => VMService.ModuleService.GetSecurityKey("WorkAndRest", "2409EFCD-42B2-4BDE-A289-43A62E9FA3AB").Permission));

        /// <summary>
        /// EditCrew is gated by CanEditCrew. Crew edits return through the "CrewUpdated" message,
        /// which calls RefreshMonthlyHours.
        /// </summary>
        public RelayCommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(EditCrew, CanEditCrew));

        /// <summary>
        /// Search is gated by CanSearch.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));

        /// <summary>
        /// The report commands have no can-execute predicate, so printing stays available whatever
        /// the grid state.
        /// </summary>
        public RelayCommand MonthlyBlankTemplateReportCommand => _monthlyBlankTemplateReportCommand ?? (_monthlyBlankTemplateReportCommand = new RelayCommand(PrintMonthlyBlankTemplateReport));

        public RelayCommand IndividualMonthlyHoursReportCommand => _individualMonthlyHoursReportCommand ?? (_individualMonthlyHoursReportCommand = new RelayCommand(PrintCrewIndividualMonthlyHoursReport));

        public RelayCommand PrintCrewILORestReportCommand => _printCrewILORestReportCommand ?? (_printCrewILORestReportCommand = new RelayCommand(PrintCrewILORestReport));

        public RelayCommand PrintCrewILOWorkReportCommand => _printCrewILOWorkReportCommand ?? (_printCrewILOWorkReportCommand = new RelayCommand(PrintCrewILOWorkReport));
        
        /// <summary>
        /// SetDefaultHors is gated by CanSetDefaultHors. The chosen defaults arrive as a
        /// RankDefaultHoursViewModel through the "Set Default Hours" message.
        /// </summary>
        public RelayCommand SetDefaultHorsCommand => _setDefaultHorsCommand ?? (_setDefaultHorsCommand = new RelayCommand(SetDefaultHors, CanSetDefaultHors));

        /// <summary>
        /// ClearHoursAfterSignOff is gated by CanClearHoursAfterSignOff.
        /// </summary>
        public RelayCommand ClearHoursAfterSignOffCommand => _clearHoursAfterSignOffCommand ?? (_clearHoursAfterSignOffCommand = new RelayCommand(ClearHoursAfterSignOff, CanClearHoursAfterSignOff));

        /// <summary>
        /// RemoveDrillHours is gated by CanRemoveDrillHours. Completion is signalled by the
        /// "DrillsRemoved" message, which calls RefreshAfterDrillsRemoved.
        /// </summary>
        public RelayCommand RemoveDrillHoursCommand => _removeDrillHoursCommand ?? (_removeDrillHoursCommand = new RelayCommand(RemoveDrillHours, CanRemoveDrillHours));

        #endregion

        #endregion

        #region - Constructors -

        /// <summary>
        /// Passes the same text as title and name, plus the crew icon, to the navigation base.
        /// Message subscriptions are made before the design-mode check, so they are in place at
        /// runtime and in the designer alike.
        /// </summary>
        public CrewMonthlyHoursViewModel() : base("Monthly Hours", "Monthly Hours", new ResourceIcon("WorkAndRestCrew"))
        {
            // Messenger routes by message type and token together. A List<TransactionComments>
            // sent with "CommentAdded" reaches RefreshCommentsAgainstWarning.
            Messenger.Default.Register<List<TransactionComments>>(this, "CommentAdded", RefreshCommentsAgainstWarning);
            // A single CrewMonthHistoryResponse sent with its own token goes to an overload of
            // RefreshCommentsAgainstWarning. This covers comments made against blank hours rather
            // than against a warning.
            Messenger.Default.Register<CrewMonthHistoryResponse>(this, "CommentAddedForBlankHours", RefreshCommentsAgainstWarning);
            // This shares the "CommentAdded" token with the list registration but uses the bool
            // type. Sending true with "CommentAdded" therefore calls only
            // RefreshAfterCommentsAdded, while sending a comment list calls only
            // RefreshCommentsAgainstWarning.
            Messenger.Default.Register<bool>(this, "CommentAdded", RefreshAfterCommentsAdded);
            Messenger.Default.Register<bool>(this, "DrillsRemoved", RefreshAfterDrillsRemoved);
            // The updated crew member is handed to RefreshMonthlyHours so the grid reloads for
            // that crew.
            Messenger.Default.Register<VesselCrewMember>(this, "CrewUpdated", RefreshMonthlyHours);
            // The new RegimeDetail is applied by UpdateRegime.
            Messenger.Default.Register<RegimeDetail>(this, "ChangeRegimeSuccessfully", UpdateRegime);

            // Delivers the rank default hours chosen elsewhere to SetDefaultHours.
            Messenger.Default.Register<RankDefaultHoursViewModel>(this, "Set Default Hours", SetDefaultHours);

            Messenger.Default.Register<RankDefaultHoursViewModel>(this, "Set Default Hours", SetDefaultHours);

            // True only when the view is hosted by a designer. At runtime the constructor ends
            // after the message registrations and the properties below stay unset.
            if (IsInDesignMode)
            {
                // A design-time navigation context is created and shared by the sample position
                // and the sample rows that need one.
                var navigationContext = Common.Services.Default.NavigationContext.DesignContext();

                // Sample crew with a fixed rank, nationality and service window. The dates give
                // the designer a start and end to display.
                CrewDetails = new VesselCrewMember
                {
                    WrkId = "GLAS00000020",
                    CrewPersonalDetailId = null,
                    CrewId = "MANI00016458",
                    FirstName = "ALEX",
                    MiddleName = "MARIN",
                    Surname = "EXAMPLE",
                    Gender = "Male",
                    DateOfBirth = new System.DateTime(1974, 02, 18),
                    RnkId = "RALVARIX00000071",
                    NatId = "PHL",
                    IsSyncedCrewMember = true,
                    StartDate = new System.DateTime(2017, 04, 01),
                    EndDate = new System.DateTime(2017, 12, 31)
                };
                VesselName = "Four Butterfly";
                // Builds "FirstName, Surname". For first name "A" and surname "B", the result is
                // "A, B"; the middle name is left out.
                CrewName = CrewDetails.FirstName + ", " + CrewDetails.Surname;

                // Wraps a sample vessel position in its view model so the next-port area of the
                // screen has values to bind to.
                VesselNextPosition = new VesselPostionViewModel(new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition
                {
                    VesId = "GLAS00008047",
                    PosId = "TSMR00000043",
                    VesName = "Vessel GLAS00008047",
                    CountryName = "Ireland",
                    DateOfArrival = new System.DateTime(2017, 04, 01),
                    DateOfDeparture = new System.DateTime(2017, 12, 31),
                    FromPort = "Moneypoint",
                    PortCode = "IEMOT",
                    ToPort = "To Port",
                    RemainingDaysforArrival = 30,
                    Status = "Good",
                    LocationBerth = "Moneypoint Coal unloading jetty",
                    Activity = "DISPORT"
                }, navigationContext);

                // A full sample row: each of the 24 hour cells, Hour00 through Hour23, has a
                // HourColumnName matching its two-digit hour and a mix of rest and work states.
                // All of them have IsHourError false, so the designer shows states without error
                // marking.
                var workAndRestDetail = new CrewMonthHistoryResponseViewModel(navigationContext)
                {
                    ApprovedDate = new System.DateTime(2017, 04, 01),
                    Comment = "test",
                    CommentCount = 1,
                    Comments = new List<TransactionComments>
                    {
                        new TransactionComments{
                            // Sample comment for the row, which matches CommentCount being 1.
                            IsDeleted = false,
                            RnkId = "RALVARIX00000008",
                            TransactionComment = "Overrtime"
                        }
                    },
                    CrewErrorsCount = 1,
                    DepartmentName = "Deck",
                    Hour00 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "00",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour01 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "01",
                        HourStat = WorkAndRestHourState.FullRest,
                        IsHourError = false
                    },
                    Hour02 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "02",
                        HourStat = WorkAndRestHourState.FullRest,
                        IsHourError = false
                    },
                    Hour03 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "03",
                        HourStat = WorkAndRestHourState.FullRest,
                        IsHourError = false
                    },
                    Hour04 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "04",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour05 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "05",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour06 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "06",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour07 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "07",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour08 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "08",
                        HourStat = WorkAndRestHourState.Work,
                        IsHourError = false
                    },
                    Hour09 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "09",
                        HourStat = WorkAndRestHourState.Work,
                        IsHourError = false
                    },
                    Hour10 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "10",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour11 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "11",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour12 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "12",
                        HourStat = WorkAndRestHourState.WorkAtAnchor,
                        IsHourError = false
                    },
                    Hour13 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "13",
                        HourStat = WorkAndRestHourState.WorkAtAnchor,
                        IsHourError = false
                    },
                    Hour14 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "14",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour15 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "15",
                        HourStat = WorkAndRestHourState.WorkinPort,
                        IsHourError = false
                    },
                    Hour16 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "16",
                        HourStat = WorkAndRestHourState.WorkinPort,
                        IsHourError = false
                    },
                    Hour17 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "17",
                        HourStat = WorkAndRestHourState.WorkinPort,
                        IsHourError = false
                    },
                    Hour18 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "18",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour19 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "19",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour20 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "20",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour21 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "21",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour22 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "22",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    },
                    Hour23 = new Common.Module.ViewModelBase.WorkAndRest.
                        CrewHourStateViewModel
                    {
                        HourColumnName = "23",
                        HourStat = WorkAndRestHourState.NoRest,
                        IsHourError = false
                    }
                };

                // A second sample row with the same comment data but no hour cells and IsWatch
                // set. The designer therefore also shows a watch row whose hour columns are empty.
                var workAndRestDetail1 = new CrewMonthHistoryResponseViewModel(navigationContext)
                {
                    ApprovedDate = new System.DateTime(2017, 04, 01),
                    Comment = "test",
                    CommentCount = 1,
                    Comments = new List<TransactionComments>
                    {
                        new TransactionComments{
                            IsDeleted = false,
                            RnkId = "RALVARIX00000008",
                            TransactionComment = "Overrtime"
                        }
                    },
                    CrewErrorsCount = 1,
                    DepartmentName = "Deck",
                    IsWatch = true
                };

                // Both sample rows go into the collection type the grid binds to, built with the
                // design navigation context.
                var item = new SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel>(navigationContext)
                            {
                                workAndRestDetail,workAndRestDetail1
                            };

                // Assigning the list is what makes the sample rows appear in the design-time grid.
                WorkAndRestDetailsList = item;
            }
        }
        #endregion
    }
}
