/*
 * Builds the command menus and filter controls for a browse list of logbook entries. The logbook
 * type key comes from the start parameter and falls back to the ODS logbook key when none is
 * given. GetProcessActions uses that key, or each annexure type's key, to build Approve, Sign Off
 * and Reopen entries. The Get…Command methods map each key to a matching RelayCommand.
 * GetOtherFilters creates toggle buttons whose callbacks update shared filter state
 * (_dischargeMethod, AttachmentRequired, the active/inactive pair) and then call OnFilterChange.
 * OnFilterChange reloads the list through Refresh.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel : SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        #region Private Methods

        /// <summary>
        /// Builds the group as Delete Event, then Approve, then Sign Off if the logbook is
        /// activated, then Reopen. These are either drop-downs with one entry per annexure type or
        /// single buttons for the current logbook type.
        /// </summary>
        private Common.ViewModel.Menu.MenuItemGroup GetProcessActions()
        {
            var processActions = new Common.ViewModel.Menu.MenuItemGroup("Process Actions");

            // Delete Event is added before the type check, so it heads the group for every logbook
            // type.
            processActions.Items.Add(new Common.ViewModel.Menu.MenuItem("Delete Event", "Delete Event", ResourceImages.IconResourceKeys.DeactivateRiskAssessmentGeometry.ToString(), DeActivateDischargeCommand)
            {
                DisplaySize = DisplaySize.Medium
            });

            // When there is no start parameter, `?.` yields null and IsNullOrWhiteSpace is true,
            // so the ODS logbook key is used. An empty or blank LogbookTypeId gets the same
            // default.
            var EalId = string.IsNullOrWhiteSpace(_startParameter?.LogbookTypeId) ? EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSLogBook) : _startParameter.LogbookTypeId;

            // Per-annexure drop-downs are built only when the key is the ODS annexure-part key and
            // the annexure list has entries. With an empty or null list the same key falls to the
            // single-button branch. There the mappers resolve it to the ODS record book commands.
            if (EalId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSRecordBookAnnexurePart) && _annexureTypeList != null && _annexureTypeList.Any())
            {
                //Define Drop Down Items
                var approveDrop = new MenuItemDropDownButton("Approve", ResourceImages.IconResourceKeys.AuthorisedGeometry.ToString()) { DisplaySize = DisplaySize.Medium };
                var logSignOffDrop = new MenuItemDropDownButton("Logbook Sign Off", ResourceImages.IconResourceKeys.Tec01FormGeometry.ToString()) { DisplaySize = DisplaySize.Medium };
                var reopenDrop = new MenuItemDropDownButton("Reopen", ResourceImages.IconResourceKeys.AsyncCrewGeometry.ToString()) { DisplaySize = DisplaySize.Medium };

                // add approval, sign off and reopen commands for each annexure type
                _annexureTypeList.ForEach(x =>
                {
                    // Each annexure entry resolves its own key through the mappers, and entries
                    // appear in list order. For example, a list holding PartA then PartB gives
                    // Approve items wired to ApproveODSRBCommand and then
                    // ApproveODSRBAnnexureCommand. An entry whose key matches no branch gets a
                    // null command.
                    approveDrop.Items.Add(new Common.ViewModel.Menu.MenuItem(x.Description, x.Description, null, GetApprovalCommand(x.EalId)));
                    logSignOffDrop.Items.Add(new Common.ViewModel.Menu.MenuItem(x.Description, x.Description, null, GetSignOffCommand(x.EalId)));
                    reopenDrop.Items.Add(new Common.ViewModel.Menu.MenuItem(x.Description, x.Description, null, GetReopenCommand(x.EalId)));
                });

                //add dropdown items to group
                processActions.Items.Add(approveDrop);
                // The sign-off drop-down is always filled but is added only when the logbook is
                // activated. That placement keeps it between Approve and Reopen.
                if (IsLogbookActivated)
                {
                    processActions.Items.Add(logSignOffDrop);
                }
                processActions.Items.Add(reopenDrop);
            }
            else
            {
                // The buttons are created with a null command and get their commands in the steps
                // below. This overload also takes the navigation context, unlike the drop-down
                // entries.
                var approveButton = new Common.ViewModel.Menu.MenuItem(base.NavigationContext, "Approve", "Approve", ResourceImages.IconResourceKeys.AuthorisedGeometry.ToString(), null)
                {
                    DisplaySize = DisplaySize.Medium
                };
                var logSignOffButton = new Common.ViewModel.Menu.MenuItem(base.NavigationContext, "Logbook Sign Off", "Logbook Sign Off", ResourceImages.IconResourceKeys.Tec01FormGeometry.ToString(), null)
                {
                    DisplaySize = DisplaySize.Medium
                };
                var reopenButton = new Common.ViewModel.Menu.MenuItem(base.NavigationContext, "Reopen", "Reopen", ResourceImages.IconResourceKeys.AsyncCrewGeometry.ToString(), null)
                {
                    DisplaySize = DisplaySize.Medium
                };

                // A key that none of the mappers recognise leaves all three buttons with a null
                // command.
                approveButton.Command = GetApprovalCommand(EalId);
                logSignOffButton.Command = GetSignOffCommand(EalId);
                reopenButton.Command = GetReopenCommand(EalId);

                processActions.Items.Add(approveButton);
                if (IsLogbookActivated)
                {
                    processActions.Items.Add(logSignOffButton);
                }
                processActions.Items.Add(reopenButton);
            }

            return processActions;
        }

        /// <summary>
        /// The key is compared against each known logbook or annexure key in turn, and the first
        /// match returns its reopen command. The ODS annexure-part key and ODSAnnexure.PartA share
        /// a branch, while PartB has its own. Any unrecognised key returns null.
        /// </summary>
        private RelayCommand GetReopenCommand(string ealId)
        {
            if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSLogBook))
            {
                return ReopenCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ORBPartA))
            {
                return ReopenORBPartBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.GarbageRecordBook))
            {
                return ReopenGarbageRBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.SewageLogBook))
            {
                return ReopenSewageRBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSRecordBookAnnexurePart) || ealId == EnumsHelper.GetKeyValue(ODSAnnexure.PartA))
            {
                return ReopenODSRBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(ODSAnnexure.PartB))
            {
                return ReopenODSRBAnnexureCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.WaterBallastManagement))
            {
                return ReopenWaterBallastCommand;
            }
            return null;
        }

        /// <summary>
        /// Follows the same key order and grouping as GetReopenCommand, returning the sign-off
        /// command for the first matching key. An unrecognised key returns null.
        /// </summary>
        private RelayCommand GetSignOffCommand(string ealId)
        {
            if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSLogBook))
            {
                return LogSignOffCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ORBPartA))
            {
                return LogSignOffORbPartBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.GarbageRecordBook))
            {
                return LogSignOffGarbageRBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.SewageLogBook))
            {
                return LogSignOffSewageRBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSRecordBookAnnexurePart) || ealId == EnumsHelper.GetKeyValue(ODSAnnexure.PartA))
            {
                return LogSignOffODSRBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(ODSAnnexure.PartB))
            {
                return LogSignOffODSRBAnnexureCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.WaterBallastManagement))
            {
                return LogSignOffWaterBallastCommand;
            }
            return null;
        }

        /// <summary>
        /// Follows the same key order and grouping as GetReopenCommand, returning the approval
        /// command for the first matching key. An unrecognised key returns null.
        /// </summary>
        private RelayCommand GetApprovalCommand(string ealId)
        {
            if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSLogBook))
            {
                return ApproveDischargeCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ORBPartA))
            {
                return ApproveORBPartBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.GarbageRecordBook))
            {
                return ApproveGarbageRBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.SewageLogBook))
            {
                return ApproveSewageRBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSRecordBookAnnexurePart) || ealId == EnumsHelper.GetKeyValue(ODSAnnexure.PartA))
            {
                return ApproveODSRBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(ODSAnnexure.PartB))
            {
                return ApproveODSRBAnnexureCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.WaterBallastManagement))
            {
                return ApproveWaterBallastCommand;
            }
            return null;
        }

        /// <summary>
        /// Builds the same four large entries whatever the logbook type: Advance Notification, the
        /// Inadequacy drop-down, Emission Control Area and Refresh, in that order.
        /// </summary>
        private Common.ViewModel.Menu.MenuItemGroup GetOtherActions()
        {
            var otherActions = new Common.ViewModel.Menu.MenuItemGroup("Other Actions");

            otherActions.Items.Add(new Common.ViewModel.Menu.MenuItem("Adv. Notification", "Advance Notification", ResourceImages.IconResourceKeys.AdvNotificationGeometry.ToString(), AdvNotificationCommand)
            {
                DisplaySize = DisplaySize.Large
            });

            // The Inadequacy drop-down holds two entries, Add and View Details, each bound to its
            // own command.
            otherActions.Items.Add(new Common.ViewModel.Menu.MenuItemDropDownButton(
                    "Inadequacy",
                    ResourceImages.IconResourceKeys.InadequacyGeometry.ToString(),
                new Common.ViewModel.Menu.MenuItem[]
                {
                        new Common.ViewModel.Menu.MenuItem("Add","Add", ResourceImages.IconResourceKeys.PlusGeometry.ToString(), InadequacyAddCommand),
                        new Common.ViewModel.Menu.MenuItem("View Details","View Details", ResourceImages.IconResourceKeys.ViewGeometry.ToString(), InadequacySearchCommand)
                })
            {
                DisplaySize = DisplaySize.Large
            });

            otherActions.Items.Add(new Common.ViewModel.Menu.MenuItem("RENTEVIA", "Emission Control Area", ResourceImages.IconResourceKeys.SECAGeometry.ToString(), SECACommand)
            {
                DisplaySize = DisplaySize.Large
            });

            otherActions.Items.Add(new Common.ViewModel.Menu.MenuItem("Refresh", "Refresh", ResourceImages.IconResourceKeys.RefreshGeometry.ToString(), RefreshCommand)
            {
                DisplaySize = DisplaySize.Large
            });

            return otherActions;
        }

        /// <summary>
        /// Maps a logbook key to a log-view command. The ODS logbook, garbage, ORB and water
        /// ballast keys all share LogViewCommand. The ODS annexure-related keys and the sewage key
        /// each have their own command. Any other key returns null.
        /// </summary>
        private RelayCommand GetLogViewCommand(string ealId)
        {
            if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSLogBook))
            {
                return LogViewCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.GarbageRecordBook))
            {
                return LogViewCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSRecordBookAnnexurePart) || ealId == EnumsHelper.GetKeyValue(ODSAnnexure.PartA))
            {
                return LogVieODSRBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(ODSAnnexure.PartB))
            {
                return LogVieODSRBAnnexureCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.SewageLogBook))
            {
                return LogVieSewageRBCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ORBPartA))
            {
                return LogViewCommand;
            }
            else if (ealId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.WaterBallastManagement))
            {
                return LogViewCommand;
            }
            return null;
        }

        /// <summary>
        /// A changed filter reloads the list with the filters as they now stand.
        /// </summary>
        private void OnFilterChange()
        {
            Refresh();
        }

        /// <summary>
        /// Returns the filter controls in this order: event type filter (if any), At Sea, At Port,
        /// Active, Inactive, Attachment O/S, then status filter (if any).
        /// </summary>
        private SpecialisedObservableCollection<object> GetOtherFilters()
        {
            // Declaring the toggles as null first lets each callback capture the other toggle's
            // variable. The At Sea callback reads atPortToggle, which is assigned afterwards.
            // Because the closure reads the variable when it runs, it sees the assigned toggle.
            MenuItemToggleButton atSeaToggle = null;
            MenuItemToggleButton atPortToggle = null;
            MenuItemToggleButton unauthorsizedToggle = null;

            atSeaToggle = new MenuItemToggleButton(
                EnumsHelper.GetDescription(DischargeMethod.AtSea),
                null,
                (menuItem, isChecked) =>
                {
                    // The method filter is derived from both toggles together: this toggle's new
                    // state comes from the callback argument, and the other toggle's state from
                    // its IsChecked.
                    _dischargeMethod = GetDischargeMethod(isChecked, atPortToggle.IsChecked);
                    OnFilterChange();
                })
            {
                // At Sea and At Port both start checked.
                IsChecked = true,
                Icon = ResourceImages.IconResourceKeys.AtSeaGeometry.ToString()
            };

            atPortToggle = new MenuItemToggleButton(
                EnumsHelper.GetDescription(DischargeMethod.AtPort),
                null,
                (menuItem, isChecked) =>
                {
                    // Mirror of the At Sea callback, with this toggle's new state passed as the
                    // second argument.
                    _dischargeMethod = GetDischargeMethod(atSeaToggle.IsChecked, isChecked); ;
                    OnFilterChange();
                })
            {
                IsChecked = true,
                Icon = ResourceImages.IconResourceKeys.AtPortGeometry.ToString()
            };

            unauthorsizedToggle = new MenuItemToggleButton(
               "Attachment O/S",
               null,
               (menuItem, isChecked) =>
               {
                   AttachmentRequired = isChecked;
                   OnFilterChange();
               })
            {
                // A null _isAttachmentRequired starts the toggle unchecked. Its callback then
                // writes the chosen state through the AttachmentRequired property before
                // reloading.
                IsChecked = _isAttachmentRequired ?? false,
                Icon = ResourceImages.IconResourceKeys.AttachmentGeometry.ToString(),
                DisplaySize = DisplaySize.Large
            };

            // These handlers are assigned here so they can reach the local toggles. Each call to
            // GetOtherFilters replaces them with handlers bound to the toggles it just created.
            // The total-count handler passes no method, while the at-sea and at-port handlers pass
            // their own.
            OnTotalDischargeCountSelected = () =>
            {
                SetDichargeMethodSyncWithFilter(atSeaToggle, atPortToggle);
            };

            OnAtSeaDischargeCountSelected = () =>
            {
                SetDichargeMethodSyncWithFilter(atSeaToggle, atPortToggle, DischargeMethod.AtSea);
            };

            OnAtPortDischargeCountSelected = () =>
            {
                SetDichargeMethodSyncWithFilter(atSeaToggle, atPortToggle, DischargeMethod.AtPort);
            };

            // Declared as null first for the same mutual capture as the method toggles. Each
            // callback passes the clicked item and its partner to SetActiveInactiveMenu.
            MenuItemToggleButton activeMenu = null;
            MenuItemToggleButton deactiveMenu = null;

            activeMenu = new MenuItemToggleButton(
                "Active",
                null,
                (menuItem, isChecked) =>
                {
                    // Order matters here. The active/inactive pair is updated first, then command
                    // availability is re-raised, and only then is the list reloaded under the new
                    // state.
                    SetActiveInactiveMenu(menuItem, deactiveMenu);
                    RaiseCommandChange();
                    OnFilterChange();
                })
            {
                // Active starts checked and Inactive does not.
                Icon = ResourceImages.IconResourceKeys.ActivateRiskAssessmentGeometry.ToString(),
                IsChecked = true
            };

            deactiveMenu = new MenuItemToggleButton(
                "Inactive",
                null,
                (menuItem, isChecked) =>
                {
                    SetActiveInactiveMenu(menuItem, activeMenu);
                    RaiseCommandChange();
                    OnFilterChange();
                })
            {
                Icon = ResourceImages.IconResourceKeys.DeactivateRiskAssessmentGeometry.ToString(),
            };

            SpecialisedObservableCollection<object> otherFilters = new SpecialisedObservableCollection<object>();

            // Uses the same default as GetProcessActions: a missing or blank logbook type id means
            // the ODS logbook key.
            var EalId = string.IsNullOrWhiteSpace(_startParameter?.LogbookTypeId) ? EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSLogBook) : _startParameter.LogbookTypeId;

            // An event type filter is added only when event types are loaded. The water ballast
            // logbook uses the grouped tree, added only if it is non-null after grouping. Every
            // other logbook type uses GetEventFilter.
            if (_eventTypeList != null && _eventTypeList.Any())
            {
                if (EalId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.WaterBallastManagement))
                {
                    InitEventTypeFilter();
                    if (HeaderTypeEventTypeTree != null)
                    {
                        otherFilters.Add(HeaderTypeEventTypeTree);
                    }
                }
                else
                {
                    otherFilters.Add(GetEventFilter());
                }

            }

            otherFilters.Add(atSeaToggle);
            otherFilters.Add(atPortToggle);
            otherFilters.Add(activeMenu);
            otherFilters.Add(deactiveMenu);
            otherFilters.Add(unauthorsizedToggle);

            // The status filter goes last and only when statuses are loaded.
            if (_statusList != null && _statusList.Any())
            {
                otherFilters.Add(GetStatusFilter());
            }

            return otherFilters;
        }

        private void InitEventTypeFilter()
        {
            // Groups _eventTypeList by header. GetOtherFilters reads HeaderTypeEventTypeTree right
            // after this call.
            GroupEvenTypeByHeader(_eventTypeList);
        }
        #endregion
    }
}
