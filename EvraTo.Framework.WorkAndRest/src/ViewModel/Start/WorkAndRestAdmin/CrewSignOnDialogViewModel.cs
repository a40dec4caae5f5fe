/*
 * Runs a two-tab sign-on dialog that puts crew members onto the vessel whose id arrives through
 * Refresh, either by ticking office records or by entering or matching a new crew member.
 * Initialise builds both tabs and passes each one the RaiseCommandChanged callback, so a change on
 * one tab can disable the other and re-check whether Save may run. SaveCrewSignOn walks the tabs
 * and validates the chosen rows. It stamps them with the stored vessel id and hands them to
 * CommonSaveService, which calls the vessel service, reports the outcome and closes the dialog.
 * Initialise must build Items before Refresh, the callback or Save use it.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Hosts the sign-on tabs in Items; the vessel id from the last Refresh is the one written onto
    /// the records it saves.
    /// </summary>
    public class CrewSignOnDialogViewModel : BaseNavigationViewModel
    {
        #region field

        private TabCollectionViewModel _items;
        /// <summary>
        /// SaveCommand builds this on first access and Cleanup drops it, so the next access after
        /// Cleanup creates a new command.
        /// </summary>
        private RelayCommand _saveCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Items
        /// </summary>
        public TabCollectionViewModel Items { get { return _items; } set { Set(() => Items, ref _items, value); } }
        #endregion

        /// <summary>
        /// Save command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSaveCrewSignOn decides whether the command can run, and RaiseCommandChanged
                // asks the command to check it again.
                return _saveCommand ?? (_saveCommand = new RelayCommand(() => SaveCrewSignOn(), CanSaveCrewSignOn));
            }
        }

        private List<CrewServiceDetailResponse> _officeData = null;

        /// <summary>
        /// Only Refresh sets this, and SaveCrewSignOn copies it into VesId on the records it sends.
        /// </summary>
        private string _vesselId = null;
        #region ctor
        /// <summary>
        /// Default constructor
        /// </summary>
        public CrewSignOnDialogViewModel() : base("Sign On", "Sign On")
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion
        #region Override

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // A parameter that is not a string leaves the vessel id null, and records are then
            // sent with a null VesId.
            _vesselId = parameter as string;
            // Items is created in Initialise, so Initialise must run first.
            Items.Refresh(parameter);
        }

        /// <summary>
        /// Perform common initialisation
        /// </summary>
        protected override void Initialise()
        {
            // Both tabs get RaiseCommandChanged as their change callback, which is how one tab
            // learns of edits on the other.
            Items = new TabCollectionViewModel(NavigationContext, new SignOnFromOfficeViewModel(NavigationContext, RaiseCommandChanged), new SignOnCreateNewViewModel(NavigationContext, RaiseCommandChanged));
        }

        /// <summary>
        /// A tab calls this with itself as the argument. The sender's state decides whether the
        /// other tab stays enabled, and then Save's availability is checked again.
        /// </summary>
        public void RaiseCommandChanged(object _fromOffice)
        {
            if (Items != null)
            {
                foreach (var vm in Items)
                {
                    // Exact type comparison, so a derived tab type would match neither branch.
                    if (_fromOffice.GetType() == typeof(SignOnFromOfficeViewModel) && vm.GetType() == typeof(SignOnCreateNewViewModel))
                    {
                        var createNewModel = vm as SignOnCreateNewViewModel;
                        var type = _fromOffice as SignOnFromOfficeViewModel;
                        // Ticking any office row disables the create-new tab, and clearing every
                        // tick enables it again. For example, ticking one of three rows disables
                        // it, and unticking that row enables it again.
                        if (createNewModel != null && type != null && type.OfficeList.Any(x => x.IsChecked))
                        {
                            createNewModel.IsTabEnabled = false;
                        }
                        else
                        {
                            createNewModel.IsTabEnabled = true;
                        }
                    }
                    else if (_fromOffice.GetType() == typeof(SignOnCreateNewViewModel) && vm.GetType() == typeof(SignOnFromOfficeViewModel))
                    {
                        var y = vm as SignOnFromOfficeViewModel;
                        var type = _fromOffice as SignOnCreateNewViewModel;
                        // The office tab is disabled as soon as any create-new field holds a value
                        // or any potential match is ticked. For example, entering only a date of
                        // birth is enough.
                        if ((y != null && type != null
                                && !(string.IsNullOrWhiteSpace(type.MiddleName) && string.IsNullOrWhiteSpace(type.PcnNumber)
                                && string.IsNullOrWhiteSpace(type.SeamanNumber) && string.IsNullOrWhiteSpace(type.LastName)
                                && string.IsNullOrWhiteSpace(type.FirstName) && string.IsNullOrWhiteSpace(type.SelectedGender)
                                && !type.DateOfBirth.HasValue && type.SelectedCountry == null
                                && type.SelectedDepartment == null && type.SelectedRank == null
                                && !type.DateOfSignOn.HasValue && !type.DateOfSignOff.HasValue))
                            || (type.PotentialMatches != null && type.PotentialMatches.Any(x => x.IsChecked)))
                        {
                            y.IsTabEnabled = false;
                        }
                        else if ((y != null && type != null && string.IsNullOrWhiteSpace(type.MiddleName)
                            && string.IsNullOrWhiteSpace(type.PcnNumber) && string.IsNullOrWhiteSpace(type.SeamanNumber)
                            && string.IsNullOrWhiteSpace(type.LastName) && string.IsNullOrWhiteSpace(type.FirstName))
                            || type.PotentialMatches == null
                            || (type.PotentialMatches != null && !type.PotentialMatches.Any(x => x.IsChecked)))
                        {
                            // Reached only when the first test failed, that is, every create-new
                            // field is empty and no match is ticked, so the office tab is enabled
                            // again.
                            y.IsTabEnabled = true;
                        }
                    }
                }
            }

            // Tab changes can alter CanSaveCrewSignOn's answer, so the command is told to check it
            // again.
            SaveCommand.RaiseCanExecuteChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// To check the validations in CrewSignOnDialogViewModel.
        /// </summary>
        /// <returns></returns>
        private bool CanSaveCrewSignOn()
        {
            // Returns true as soon as one tab has a selection: a ticked office row, a ticked
            // potential match, or at least one entry in CrewMember. It runs no validation;
            // SaveCrewSignOn does that.
            if (Items != null)
            {
                foreach (var vm in Items)
                {
                    if (vm.GetType() == typeof(SignOnFromOfficeViewModel))
                    {
                        var officeModel = (SignOnFromOfficeViewModel)vm;
                        if (officeModel != null && officeModel.OfficeList != null && officeModel.OfficeList.Any(x => x.IsChecked))
                        {
                            return true;
                        }
                    }
                    else if (vm.GetType() == typeof(SignOnCreateNewViewModel))
                    {
                        var createModel = (SignOnCreateNewViewModel)vm;
                        if (createModel != null && ((createModel.PotentialMatches != null && createModel.PotentialMatches.Any(x => x.IsChecked)) || (createModel.CrewMember != null && createModel.CrewMember.Any())))
                        {
                            return true;
                        }
                    }
                }
            }
            // Also reached when Items is null, for example after Cleanup.
            return false;
        }
        #endregion

        #region Method      
        /// <summary>
        /// To save the crew sign on.
        /// </summary>

        private void SaveCrewSignOn()
        {
            // Each tab is checked on its own, and every tab that qualifies starts its own save.
            List<CrewServiceDetailResponse> selectedCrewMembers = null;
            foreach (var vm in Items)
            {
                if (vm.GetType() == typeof(SignOnFromOfficeViewModel))
                {
                    var officeModel = vm as SignOnFromOfficeViewModel;
                    if (officeModel != null && officeModel.OfficeList != null && officeModel.OfficeList.Any(x => x.IsChecked))
                    {
                        var checkedOfficeMembers = officeModel.OfficeList
                                   .Where(x => x.IsChecked).ToList();
                        if (checkedOfficeMembers != null && checkedOfficeMembers.Any())
                        {
                            // Set to 1 at the first checked row that fails Validate; one failure
                            // means none of the checked rows is saved.
                            var isInValid = 0;
                            foreach (var item in checkedOfficeMembers)
                            {
                                if (!item.Validate())
                                {
                                    isInValid = 1;
                                    break;
                                }
                            }
                            if (isInValid == 0)
                            {
                                // The Entity of each checked row is what gets sent, and every one
                                // gets VesId.
                                selectedCrewMembers = checkedOfficeMembers.ToList().Select(x => x.Entity).ToList();
                                selectedCrewMembers.ForEach(x => x.VesId = _vesselId);
                                // Office sign-ons pass showConfirmation true, so on success the
                                // user-account notice with the count is shown as well.
                                var saveResult = CommonSaveService(selectedCrewMembers, showConfirmation: true);
                            }
                        }
                    }
                }
                else if (vm.GetType() == typeof(SignOnCreateNewViewModel))
                {
                    var createModel = vm as SignOnCreateNewViewModel;
                    // The tab's own Validate must pass before either create-new route is tried.
                    if (createModel != null && createModel.Validate())
                    {
                        // A non-empty CrewMember takes precedence over the potential-matches
                        // route.
                        if (createModel.CrewMember != null && createModel.CrewMember.Any() && createModel.CrewMember.FirstOrDefault() != null)
                        {
                            // Only the first entry gets VesId here, while the Entity of every
                            // entry is sent.
                            createModel.CrewMember.FirstOrDefault().VesId = _vesselId;
                            selectedCrewMembers = createModel.CrewMember.Select(x => x.Entity).ToList();
                            var saveResult = CommonSaveService(selectedCrewMembers, showConfirmation: false);
                        }
                        else if (createModel.PotentialMatches != null && createModel.PotentialMatches.Any() && createModel.PotentialMatches.Count(x => x.IsChecked) == 1)
                        {
                            // This route runs only when exactly one match is ticked; with two
                            // ticked matches nothing is saved.
                            var isInvalid = 0;
                            // Only ticked potential matches are validated, so one invalid ticked
                            // row blocks the save.
                            foreach (var item in createModel.PotentialMatches.Where(x => x.IsChecked))
                            {
                                if (!item.Validate())
                                {
                                    isInvalid++;
                                    break;
                                }
                            }
                            if (isInvalid == 0)
                            {
                                selectedCrewMembers = createModel.PotentialMatches.Where(x => x.IsChecked).ToList().Select(y => y.Entity).ToList();
                                // With exactly one ticked match the list holds one entity, so this
                                // sets VesId on it.
                                selectedCrewMembers.FirstOrDefault().VesId = _vesselId;
                                var saveResult = CommonSaveService(selectedCrewMembers, showConfirmation: false);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Common method for saving.
        /// </summary>
        /// <param name="selectedCrewMembers"></param>
        /// <param name="showConfirmation"></param>
        private async Task CommonSaveService(List<CrewServiceDetailResponse> selectedCrewMembers, bool showConfirmation)
        {
            // A null or empty list does nothing: no service call, no alert, and the dialog stays
            // open.
            if (selectedCrewMembers != null && selectedCrewMembers.Any())
            {
                // Drops the time of day; a missing StartDate becomes the date part of
                // default(DateTime).
                selectedCrewMembers.ForEach(x => x.StartDate = x.StartDate.GetValueOrDefault().Date);
                var saveOfficeCrewStatus = new UpdateResponse<List<CrewServiceDetailResponse>>();
                // Releases the current cancellation token before taking a new one for this call.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // Busy state is added here and removed in finally, so it is cleared whether the
                // call succeeds, is cancelled or throws.
                AddIsBusy();
                try
                {
                    saveOfficeCrewStatus = await VMService.DataService.VesselServiceCoreAPI.SaveCrewServiceDetail(selectedCrewMembers, false, token);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled call is reported like a failed one: the null result leads to the
                    // error alert below.
                    saveOfficeCrewStatus = null;
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Any non-null response counts as success; its contents are not checked.
                if (saveOfficeCrewStatus != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "The selected crew members were signed on successfully.");
                    // The dialog is closed on both outcomes, before the confirmation and Cleanup.
                    CloseAfterSave();
                    if (showConfirmation)
                    {
                        VMService.DialogService.Alert(string.Format("You have signed on {0} crew member to Work and Rest.This has also created a new user account allowing the seafarer to login to ShipSure.\nThe seafarer login uses their registered Email Address or PCN, this can be maintained via \"Security/Manage Users\"", selectedCrewMembers.Count));
                    }
                    // Cleanup nulls Items and the save command, so Initialise must run again
                    // before this view model is used again.
                    Cleanup();
                    // Sends true under the "CrewAddEdit" token to any recipient registered for it;
                    // this happens only on success.
                    Messenger.Default.Send(true, "CrewAddEdit");
                }
                else
                {
                    // On failure the dialog still closes, but Cleanup is not called here, so the
                    // tabs keep their state.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The signing on of selected crew members failed.");
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Every step checks for null, so Cleanup can run more than once, for example once from
            // CommonSaveService and again later.
            if (_officeData != null)
            {
                _officeData.Clear();
                _officeData = null;
            }
            if (Items != null)
            {
                // Tab view models are cleaned up through the collection before the reference is
                // dropped.
                Items.Cleanup(); Items = null;
            }
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
        #endregion
    }
}
