/*
 * Backs an add/edit dialog for one company contact: it loads the department and contact-type
 * lookups, can load an existing contact, validates the form fields and saves the contact through
 * the purchasing data service. RefreshAsync must run first. It reads the company id, contact id
 * and list-refresh callback from a dictionary parameter, then creates CurrentCompanyContactEntity,
 * subscribes to its changes and registers the validation rules. SaveCommand stays disabled until
 * that entity reports itself dirty. On success Save refreshes the caller's list and closes the
 * dialog, and Cleanup unsubscribes and releases the lists and the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Contacts
{
    public partial class CompanyMaintainerCommonAddEditContactsViewModel : BaseNavigationViewModel
    {
        private string _companyId;
        private Action _closeAction;
        private Action _refreshList;
        private SpecialisedObservableCollection<Lookup> _departmentList;
        private List<CmpContactType> _accountTypeList;
        private CmpContactType _selectedAccountType;
        private Lookup _selectedDepartment;
        private string _position;
        private string _firstName;
        private string _lastName;
        private string _email;
        private CompanyContactViewModel _currentCompanyContactEntity;
        private RelayCommand _saveCommand;
        /// <summary>
        /// Case-insensitive email pattern used by the Email validation rule, and only after that
        /// rule's empty check has passed.
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
        public CompanyMaintainerCommonAddEditContactsViewModel()
            : base("Add / Edit Contact", "Add / Edit Contact", null)
        {
        }
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access and cached. CanSave is re-queried through
                // RaiseCanExecuteChanged whenever the contact entity raises PropertyChanged, and
                // Cleanup drops the cached instance so a later access builds a new one.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private void AddValidationRules()
        {
            // Rules are registered only when a contact entity exists, which is why RefreshAsync
            // calls this after creating the entity. Each rule returns an error message for its
            // property, or null when the value is acceptable.
            if (CurrentCompanyContactEntity != null)
            {
                ValidationRules.Add(GetPropertyName(() => FirstName), () =>
                {
                    if (string.IsNullOrEmpty(FirstName))
                    {
                        return string.Format("{0} cannont be empty.", "FirstName");
                    }
                    return null;
                });

                ValidationRules.Add(GetPropertyName(() => LastName), () =>
                {
                    if (string.IsNullOrEmpty(LastName))
                    {
                        return string.Format("{0} cannont be empty.", "LastName");
                    }
                    return null;
                });

                // Checked by selection rather than by text, so a loaded contact whose DepartmentId
                // matched no entry in DepartmentList fails this rule.
                ValidationRules.Add(GetPropertyName(() => SelectedDepartment), () =>
                {
                    if (SelectedDepartment == null)
                    {
                        return string.Format("{0} cannont be empty.", "Department");
                    }
                    return null;
                });

                ValidationRules.Add(GetPropertyName(() => Position), () =>
                {
                    if (string.IsNullOrEmpty(Position))
                    {
                        return string.Format("{0} cannont be empty.", "Position");
                    }
                    return null;
                });

                ValidationRules.Add(GetPropertyName(() => Email), () =>
                {
                    if (string.IsNullOrEmpty(Email))
                    {
                        return string.Format("{0} cannont be empty.", "Email");
                    }
                    // The empty check above runs first, so an empty Email gets the empty message
                    // rather than the format one. A whitespace-only value is not empty, so it goes
                    // on to the regex and fails there.
                    if (!string.IsNullOrWhiteSpace(Email) && !_emailRegex.IsMatch(Email))
                    {
                        return "Entered email address is invalid.";
                    }
                    return null;
                });
            }
        }
        /// <summary>
        /// Fills DepartmentList from the shared API. Any failure is swallowed and leaves
        /// DepartmentList as it was (null on a first load), so RefreshAsync then skips preselecting
        /// a department.
        /// </summary>
        private async Task GetDepartmentList(CancellationToken token)
        {
            // Each AddIsBusy is paired with the RemoveIsBusy in the finally block, so the busy
            // count is released even when the call throws.
            AddIsBusy();
            try
            {
                var departmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter(), true, token);

                DepartmentList = new SpecialisedObservableCollection<Lookup>(departmentList);
            }
            catch (Exception)
            {
                // swallow
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private async Task GetAccType(CancellationToken token)
        {
            // Reset to an empty list before the call, so a failed load leaves AccountTypeList
            // empty rather than null or holding earlier values.
            AccountTypeList = new List<CmpContactType>();
            AddIsBusy();
            try
            {
                AccountTypeList = await VMService.DataService.ShipsureMaintainerService.GetCmpContactTypes(token);

            }
            catch (Exception)
            {
                // swallow
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Save is enabled only for an existing, dirty entity. This is re-evaluated only when the
        /// entity itself raises PropertyChanged, not when this view model's own FirstName, Position
        /// or similar properties change.
        /// </summary>
        private bool CanSave()
        {
            return CurrentCompanyContactEntity != null && CurrentCompanyContactEntity.IsDirty;
        }

        /// <summary>
        /// async void because it serves as the RelayCommand action; exceptions from the save call
        /// are caught inside.
        /// </summary>
        private async void Save()
        {
            if (CurrentCompanyContactEntity != null && Validate())
            {
                // A new contact has no CompanyId yet and takes the company from RefreshAsync's
                // parameter, while an existing contact keeps its own.
                if (CurrentCompanyContactEntity != null && string.IsNullOrEmpty(CurrentCompanyContactEntity.CompanyId))
                {
                    CurrentCompanyContactEntity.CompanyId = _companyId;
                }
                // Replaces the view model's current token with a fresh one that is used for this
                // save.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                AddIsBusy();
                var saveCompleted = false;
                // Any exception from the save leaves saveCompleted false, so a failure is reported
                // through the error alert below.
                try
                {
                    saveCompleted = await VMService.DataService.PurchasingDataserviceAPI.SaveCompanyContact(CurrentCompanyContactEntity.Entity, token);

                }
                catch (OperationCanceledException)
                {
                    // swallow
                }
                catch (Exception)
                {
                    // reported through the error alert below
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled save also leaves saveCompleted false, so it reaches the failure
                // alert as well.
                if (saveCompleted)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} saved successfully", "Company Contact"));
                    // The dirty flags on the entity and the navigation context are cleared first,
                    // then the caller's list is reloaded through the callback taken in
                    // RefreshAsync, and only then is the dialog closed.
                    CurrentCompanyContactEntity.ClearIsDirty();

                    if (NavigationContext != null)
                    {
                        NavigationContext.ClearIsDirty();
                    }

                    if (_refreshList != null)
                    {
                        _refreshList();
                    }
                    this.CloseAfterSave();
                }
                else
                {
                    // Reached on a false result, on any exception or on cancellation. The entity
                    // stays dirty, so SaveCommand remains enabled.
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} save failed", "Company Contact"));
                }
            }
        }
        /// <summary>
        /// Any property change on the entity re-queries CanSave. The null check skips this when the
        /// command has not been requested yet or has been dropped by Cleanup.
        /// </summary>
        private void CurrentCompanyContactEntity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgument)
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Expects a dictionary holding CmpId, CcoId and Action. These keys are read with the
        /// indexer, so a dictionary missing any of them throws KeyNotFoundException. A null or
        /// non-dictionary parameter leaves CurrentCompanyContactEntity unset, so no handler or
        /// validation rules are attached.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            // Both lookups load concurrently and are awaited before the contact is read, because
            // the department and contact-type selections below are matched against these lists.
            await Task.WhenAll(GetDepartmentList(token), GetAccType(token));

            if (parameter != null)
            {
                if (parameter is Dictionary<string, object>)
                {
                    var parameterDictionary = parameter as Dictionary<string, object>;

                    _companyId = parameterDictionary["CmpId"] as string;

                    var ccoId = parameterDictionary["CcoId"] as string;

                    // Direct cast: a null value is accepted, but a value that is not an Action
                    // throws InvalidCastException.
                    _refreshList = (Action)parameterDictionary["Action"];

                    CompanyContact result = null;

                    // A null CcoId means a new contact, and only a non-null id triggers the
                    // lookup.
                    if (ccoId != null)
                    {
                        AddIsBusy();
                        try
                        {
                            // Failures are swallowed and leave result null, which sends the flow
                            // into the not-found branch.
                            result = await VMService.DataService.PurchasingDataserviceAPI.GetContactByContactId(ccoId, CreateCurrentCancelationToken());
                        }
                        catch (Exception)
                        {
                            // swallow
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }


                    if (result != null)
                    {
                        CurrentCompanyContactEntity = new CompanyContactViewModel(result, NavigationContext);

                        // The form fields are copied from the loaded entity so the dialog opens
                        // showing the stored values.
                        FirstName = CurrentCompanyContactEntity.FirstName;
                        LastName = CurrentCompanyContactEntity.LastName;
                        if (DepartmentList != null && DepartmentList.Any())
                        {
                            // Matched by Identifier against DepartmentId. No match sets
                            // SelectedDepartment to null, while a null or empty list leaves it
                            // unchanged.
                            SelectedDepartment = DepartmentList.Where(x => x.Identifier == CurrentCompanyContactEntity.DepartmentId).FirstOrDefault();
                        }
                        Position = CurrentCompanyContactEntity.JobTitle;
                        Email = CurrentCompanyContactEntity.Email;
                        if (AccountTypeList != null && AccountTypeList.Any())
                        {
                            // The same matching for the contact type, compared on CctId.
                            SelectedAccountType = AccountTypeList.Where(x => x.CctId == CurrentCompanyContactEntity.CctId).FirstOrDefault();
                        }
                    }
                    else
                    {
                        // A contact id that returned nothing reports an error and closes the
                        // dialog.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "The entity not found.");
                        _closeAction();
                        this.CloseAfterSave();
                    }
                    }

                    // Reached for a new contact and also after a failed lookup, giving the form an
                    // empty entity bound to the same navigation context.
                    if (CurrentCompanyContactEntity == null)
                    {
                        CurrentCompanyContactEntity = new CompanyContactViewModel(NavigationContext);
                    }

                }
            }

            if (CurrentCompanyContactEntity != null)
            {
                // Lets SaveCommand follow the entity's dirty state. Cleanup removes this handler.
                CurrentCompanyContactEntity.PropertyChanged += CurrentCompanyContactEntity_PropertyChanged;
            }
            AddValidationRules();
            base.Refresh(parameter);
        }

        /// <summary>
        /// The entity's dirty flag is cleared and its handler detached before the reference is
        /// dropped, so it no longer drives this view model's command. _accountTypeList and
        /// _selectedAccountType are reset through their fields, so no change notification is raised
        /// for them, unlike DepartmentList and SelectedDepartment.
        /// </summary>
        public override void Cleanup()
        {
            if (DepartmentList != null)
            {
                DepartmentList.CleanupItems();
                DepartmentList.Clear();
                DepartmentList.Cleanup();
                DepartmentList = null;
            }

            if (CurrentCompanyContactEntity != null)
            {
                CurrentCompanyContactEntity.ClearIsDirty();

                CurrentCompanyContactEntity.PropertyChanged -= CurrentCompanyContactEntity_PropertyChanged;

                CurrentCompanyContactEntity = null;
            }
            if (_accountTypeList != null)
            {
                _accountTypeList.Clear();
                _accountTypeList = null;
            }
            _selectedAccountType = null;

            SelectedDepartment = null;

            _saveCommand = null;

            _refreshList = null;

            base.Cleanup();
        }

        public SpecialisedObservableCollection<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set
            {
                _departmentList = value;
                RaisePropertyChanged(() => DepartmentList);
            }
        }

        public List<CmpContactType> AccountTypeList
        {
            get { return _accountTypeList; }
            set
            {
                _accountTypeList = value;
                RaisePropertyChanged(() => AccountTypeList);
            }
        }

        public CmpContactType SelectedAccountType
        {
            get { return _selectedAccountType; }
            set
            {
                _selectedAccountType = value;
                RaisePropertyChanged(() => SelectedAccountType);
            }
        }

        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                _selectedDepartment = value;
                RaisePropertyChanged(() => SelectedDepartment);
            }
        }

        public string Position
        {
            get { return _position; }
            set
            {
                _position = value;
                RaisePropertyChanged(() => Position);
            }
        }

        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                RaisePropertyChanged(() => FirstName);
            }
        }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                RaisePropertyChanged(() => LastName);
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                RaisePropertyChanged(() => Email);
            }
        }

        /// <summary>
        /// The entity that Save sends. The setter does not move the PropertyChanged subscription;
        /// RefreshAsync attaches the handler and Cleanup detaches it.
        /// </summary>
        public CompanyContactViewModel CurrentCompanyContactEntity
        {
            get { return _currentCompanyContactEntity; }
            set
            {
                _currentCompanyContactEntity = value;
                RaisePropertyChanged(() => CurrentCompanyContactEntity);
            }
        }
    }
}
