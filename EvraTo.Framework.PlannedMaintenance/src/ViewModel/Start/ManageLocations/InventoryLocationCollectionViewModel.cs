/*
 * Shows a vessel's mapped inventory locations as a three-level tree of detail view models (group,
 * subgroup, leaf), loaded from the inventory API in Refresh, and counts the leaves that carry a
 * non-blank PltId. Every command works on leaves that are selected and have a non-blank PltId:
 * edit needs exactly one such leaf, while re-map and delete need at least one. Each top-level
 * detail view model is given RaiseCommandChanges so that command states can be re-evaluated. Bool
 * messages sent on this instance's ID are relayed to the _parentId channel, and a successful
 * delete relays the same way. Cleanup removes that registration and drops the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations
{
    public class InventoryLocationCollectionViewModel : BaseEntityCollection<VesselInventoryLocationDetailViewModel>
    {
        #region Variables
            /// <summary>
            /// Messenger token that RefreshDetails sends on, so the owner of this list is notified
            /// when locations change.
            /// </summary>
            private string _parentId;
            private string _vesselId;
            private string _vesselName;
            /// <summary>
            /// Written only by Refresh, which rebuilds it from zero each time. LocationCount has no
            /// setter, so its change notification is raised by hand.
            /// </summary>
            private int _locationCount;

            private RelayCommand _reMapLocationCommand;
            private RelayCommand _deleteLocationCommand;
        #endregion

        #region Properties

            public string VesselId
            {
                get
                {
                    return _vesselId;
                }
                set
                {
                    Set(() => VesselId, ref _vesselId, value);
                }
            }

            public string VesselName
            {
                get
                {
                    return _vesselName;
                }
                set
                {
                    Set(() => VesselName, ref _vesselName, value);
                }
            }

            public int LocationCount { get { return _locationCount; } }

            public RelayCommand ReMapLocationCommand
            {
                get
                {
                    // Created on first access and then cached, with CanReMapLocation as its
                    // CanExecute. Cleanup clears the field, so a later access would build a new
                    // command.
                    return _reMapLocationCommand ?? (_reMapLocationCommand = new RelayCommand(ReMapLocation, CanReMapLocation));
                }
            }

            public RelayCommand DeleteLocationCommand
            {
                get
                {
                    // Built lazily in the same way as the re-map command, guarded by
                    // CanDeleteLocations.
                    return _deleteLocationCommand ?? (_deleteLocationCommand = new RelayCommand(DeleteLocations, CanDeleteLocations));
                }
            }

        #endregion

        #region Constructor
            public InventoryLocationCollectionViewModel(INavigationContext context, string parentId) : base(context)
            {
                _parentId = parentId;
                // Listens for bool messages addressed to this instance's ID, the token that the
                // add, edit and map navigations are given. Cleanup must remove this registration
                // with the same token and handler.
                Messenger.Default.Register<bool>(this, ID, RefreshDetails);
            }

            /// <summary>
            /// Parameterless constructor for the designer. It adds one sample row only in design
            /// mode, leaves _parentId unset and registers no message handler.
            /// </summary>
            public InventoryLocationCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
            {
                if (IsInDesignMode)
                {
                    Add(new VesselInventoryLocationDetailViewModel(
                        new VesselInventoryLocationDetail()
                        {
                            Name = "Forward Store",
                            PigId = "PG898898867",
                            TotalMappedSpares = 1
                        }, NavigationContext.DesignContext()));
                }
            }

        #endregion

        #region Methods

            #region Overrides 
                /// <summary>
                /// Wraps the API call in the busy indicator. A cancellation is swallowed and leaves
                /// mappedLocations null, so no rows are added and LocationCount ends at 0. Any
                /// other exception still runs RemoveIsBusy before it propagates.
                /// </summary>
                protected override async Task Refresh(CancellationToken token)
                {
                    List<VesselInventoryLocationDetail> mappedLocations = null;
                    AddIsBusy();

                    try
                    {
                        mappedLocations = await VMService.DataService.SSMarinePMSInventoryAPI.GetMappedInventoryLocations(VesselId, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Only third-level entries are counted; groups and subgroups are not. For
                    // example, one group whose two subgroups hold leaves with PltIds "A", " " and
                    // "B", "C" gives 3, because the blank id is skipped.
                    _locationCount = 0;
                    if (mappedLocations != null && mappedLocations.Any())
                        {
                            AddRange(mappedLocations.Select(x => new VesselInventoryLocationDetailViewModel(x, NavigationContext, RaiseCommandChanges)).ToList());

                            foreach (VesselInventoryLocationDetailViewModel selectedItem in Items.Where(x => x.SubGroupLocationDetails != null))
                            {
                                foreach (VesselInventoryLocationDetailViewModel subGroup in selectedItem.SubGroupLocationDetails.Where(x => x.SubGroupLocationDetails != null))
                                {
                                    _locationCount += subGroup.SubGroupLocationDetails.Count(x => !string.IsNullOrWhiteSpace(x.PltId));
                                }
                            }
                        }

                    RaisePropertyChanged(() => LocationCount);
                }

                protected override void RaiseCommandChanges()
                {
                    // Reading these properties creates the commands if they don't exist yet. Each
                    // one then re-queries its CanExecute before the base class refreshes its own
                    // commands.
                    if (ReMapLocationCommand != null)
                        ReMapLocationCommand.RaiseCanExecuteChanged();

                    if (DeleteLocationCommand != null)
                        DeleteLocationCommand.RaiseCanExecuteChanged();

                    base.RaiseCommandChanges();
                }

                protected override void ExecuteAdd()
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddInventoryLocation(NavigationContext, _vesselId, ID);
                }

                /// <summary>
                /// Counts selected leaves with a non-blank PltId across the whole tree, and allows
                /// edit only when the count is exactly 1. An empty list, no selection or two or
                /// more selections all give false.
                /// </summary>
                protected override bool CanEdit()
                {
                    var count = 0;
                    if (Items != null && Items.Any())
                    {
                        foreach (VesselInventoryLocationDetailViewModel grp in Items.Where(x => x.SubGroupLocationDetails != null && x.SubGroupLocationDetails.Any()))
                        {
                            foreach (VesselInventoryLocationDetailViewModel subGroup in grp.SubGroupLocationDetails.Where(x => x.SubGroupLocationDetails != null && x.SubGroupLocationDetails.Any()))
                            {
                                count += subGroup.SubGroupLocationDetails.Count(x => !string.IsNullOrWhiteSpace(x.PltId) && x.IsSelected == true);
                            }
                        }
                    }

                    var result = count == 1;
                    return result;
                }

                /// <summary>
                /// Checks CanEdit again because the command can fire after the selection has
                /// changed. It collects the PltIds of the selected leaves, which CanEdit has
                /// limited to one, and navigates with the first, passing ID so that later messages
                /// on that token reach this instance.
                /// </summary>
                protected override void ExecuteEdit(VesselInventoryLocationDetailViewModel item)
                {
                    if (CanEdit())
                    {
                        List<string> pltIds = new List<string>();
                        foreach (var group in Items.Where(x => x.SubGroupLocationDetails != null))
                        {
                            foreach (var subGroup in group.SubGroupLocationDetails.Where(x => x.SubGroupLocationDetails != null))
                            {
                                pltIds.AddRange(subGroup.SubGroupLocationDetails.Where(x => x.IsSelected == true && !string.IsNullOrWhiteSpace(x.PltId)).Select(y => y.PltId).ToList());
                            }
                        }

                        if (pltIds.FirstOrDefault() != null)
                        {
                            VMService.ModuleNavigationService.PlannedMaintenance.NavigateEditInventoryLocation(NavigationContext, pltIds.FirstOrDefault(), ID);
                        }
                    }
                }
            #endregion

            /// <summary>
            /// True as soon as any leaf is selected and has a non-blank PltId. Unlike edit, any
            /// number of selected leaves is allowed.
            /// </summary>
            private bool CanReMapLocation()
            {
                return Items != null && Items.Any(x => x.SubGroupLocationDetails != null && x.SubGroupLocationDetails.Any(
                                                    y => y.SubGroupLocationDetails != null && y.SubGroupLocationDetails.Any(z => z.IsSelected == true && !string.IsNullOrWhiteSpace(z.PltId))));
            }

            /// <summary>
            /// Passes the selected leaf view models themselves, not just their ids, together with
            /// the vessel id and name and this instance's ID.
            /// </summary>
            private void ReMapLocation()
            {
                if (CanReMapLocation())
                {
                    List<VesselInventoryLocationDetailViewModel> mappedLocations = new List<VesselInventoryLocationDetailViewModel>();
                    foreach (var group in Items.Where(x => x.SubGroupLocationDetails != null))
                    {
                        foreach (var subGroup in group.SubGroupLocationDetails.Where(x => x.SubGroupLocationDetails != null))
                        {
                            mappedLocations.AddRange(subGroup.SubGroupLocationDetails.Where(x => x.IsSelected == true && !string.IsNullOrWhiteSpace(x.PltId)));
                        }
                    }

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateMapInventoryLocation(NavigationContext, VesselId, VesselName, ID, mappedLocations);
                }
            }

            /// <summary>
            /// The incoming flag is not used. A true message is always sent on _parentId, so
            /// whatever listens on that token handles the reload.
            /// </summary>
            private void RefreshDetails(bool isSuccess)
            {
                Messenger.Default.Send(true, _parentId);
            }

            /// <summary>
            /// The selected leaves are gathered inside the confirm callback, so the delete uses the
            /// selection as it stands when the user answers yes. Any answer other than true does
            /// nothing.
            /// </summary>
            private void DeleteLocations()
            {
                if (CanDeleteLocations())
                {
                    VMService.DialogService.Confirm(
                        "Do you want to delete mapped location?",
                        (obj) =>
                        {
                            if (obj == true)
                            {
                                List<VesselInventoryLocationDetailViewModel> mappedLocations = new List<VesselInventoryLocationDetailViewModel>();
                                foreach (var group in Items.Where(x => x.SubGroupLocationDetails != null))
                                {
                                    foreach (var subGroup in group.SubGroupLocationDetails.Where(x => x.SubGroupLocationDetails != null))
                                    {
                                        mappedLocations.AddRange(subGroup.SubGroupLocationDetails.Where(x => x.IsSelected == true && !string.IsNullOrWhiteSpace(x.PltId)).ToList());
                                    }
                                }

                                #pragma warning disable CS4014
                                // Started without awaiting, so the dialog callback returns at
                                // once. The busy indicator and the result alert are handled inside
                                // the async method.
                                DelateLocationsAsync(mappedLocations.Select(x => x.PltId).ToList());
                                #pragma warning restore CS4014
                            }
                        });
                }
            }

            /// <summary>
            /// Shows the busy indicator and swaps the current cancellation token for a fresh one
            /// before calling the delete API for this vessel's location ids.
            /// </summary>
            private async Task DelateLocationsAsync(List<string> locationIds)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                // Pre-set to a new response so that, if the call is cancelled and the exception
                // swallowed, response stays that fresh instance rather than null.
                UpdateResponse<bool> response = new UpdateResponse<bool>();
                try
                {
                    DeleteLocationsRequest request = new DeleteLocationsRequest();
                    request.VesselId = _vesselId;
                    request.LocationIds = locationIds;
                    response = await VMService.DataService.VesselServiceCoreAPI.DeleteLocations(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Shows the success alert and notifies the parent only when the service reports
                // success. Otherwise nothing is shown here.
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "All selected locations have been deleted.");
                    RefreshDetails(response.OperationSuccess);
                }
            }

            /// <summary>
            /// Uses the same rule as CanReMapLocation: at least one selected leaf with a non-blank
            /// PltId.
            /// </summary>
            private bool CanDeleteLocations()
            {
                return Items != null && Items.Any(x => x.SubGroupLocationDetails !=null && x.SubGroupLocationDetails.Any(y => y.SubGroupLocationDetails != null && y.SubGroupLocationDetails.Any(
                                                                z => z.IsSelected == true && !string.IsNullOrWhiteSpace(z.PltId))));
            }

            /// <summary>
            /// Removes the message registration made in the constructor, using the same token and
            /// handler, then clears both cached commands before the base class cleanup runs.
            /// </summary>
            public override void Cleanup()
            {
                Messenger.Default.Unregister<bool>(this, ID, RefreshDetails);
                if(_reMapLocationCommand != null)
                {
                    _reMapLocationCommand = null;
                }

                if (_deleteLocationCommand != null)
                {
                    _deleteLocationCommand = null;
                }

                base.Cleanup();
            }
        #endregion
    }
}
