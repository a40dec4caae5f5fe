/*
 * Runs the Add/Edit dialog for one company early-payment discount and the offices it applies to.
 * RefreshAsync reads a dictionary of navigation parameters, wraps a copy of the discount entity,
 * loads the company details and builds the available/mapped office lists. Changes to the discount
 * or to the office lists feed back into RaiseCommandChanges, which re-evaluates Save. Save writes
 * the office choice and the rounded discount onto the copied entity and hands it to the caller's
 * callback, together with the add/edit flag. The dialog then closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts.ManageDiscount
{
    public partial class AddEditManageCommonDiscountsDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Holds two lists, the offices not yet chosen (the collection itself) and MappedOffices;
        /// it calls RaiseChanges whenever offices move between them.
        /// </summary>
        private CommonOfficeAvailableMappedCollectionViewModel _availableOffices;
        private CompanyEarlyPaymentDiscountDetailViewModel _discountDetail;
        private CompanyEntityDetails _companyDetail;
        /// <summary>
        /// Caller's callback, invoked by Save with the edited entity and the add/edit flag.
        /// </summary>
        private Action<object, object> _onSaveAction;
        private bool _fromAdd;
        private bool _isForAllOffices;

        /// <summary>
        /// Set at the end of RefreshAsync, once the lists are built and dirty tracking has started.
        /// </summary>
        bool _isLoaded;

        #endregion

        #region Commands
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region IViewModel
        /// <summary>
        /// The steps run in order. The entity is copied first, then the company is loaded and the
        /// office lists are built from the copy. Only after that is the change handler attached and
        /// the start state marked, so the loading itself does not count as a user change. A null
        /// parameter leaves the dialog empty.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // Set parameter props to local props
                var navigationParameter = parameter as Dictionary<string, object>;
                if (navigationParameter.ContainsKey("DiscountDetail"))
                {
                    var discountDetailEntity = (CompanyEarlyPaymentDiscountDetail)navigationParameter["DiscountDetail"];
                    // The entity is copied, so edits in the dialog touch only the copy; the
                    // caller's entity changes only through its own callback on Save.
                    DiscountDetail = new CompanyEarlyPaymentDiscountDetailViewModel(CloneProperties(discountDetailEntity), NavigationContext, false);
                    IsForAllOffices = DiscountDetail.IsForAllOffice;
                }

                if (navigationParameter.ContainsKey("ActionDetail"))
                {
                    _onSaveAction = (Action<object, object>)navigationParameter["ActionDetail"];
                }

                // When "IsAdd" is absent, _fromAdd keeps its last value and the dialog opens as
                // "Edit".
                if (navigationParameter.ContainsKey("IsAdd"))
                {
                    _fromAdd = (bool)navigationParameter["IsAdd"];
                }

                if (_fromAdd)
                {
                    Title = "Add";
                }
                else
                {
                    Title = "Edit";
                }

                // This uses DiscountDetail, so the "DiscountDetail" key must be present in the
                // parameters.
                await GetCompanyDetailsAsync(DiscountDetail.Entity.CmpId);
                AvailableOffices = new CommonOfficeAvailableMappedCollectionViewModel(NavigationContext, DiscountDetail.Entity.ApplicableOfficeIds, DiscountDetail.Entity.IsForAllOffice, RaiseChanges);
                await AvailableOffices.RefreshCollection();
                DiscountDetail.PropertyChanged += DiscountDetail_PropertyChanged;
                DiscountDetail.SetStartMarkDirty();
                _isLoaded = true;
            }
        }

        /// <summary>
        /// Keeps the all-offices flag in line with the lists. For example, with 3 offices all moved
        /// to MappedOffices and none left available, the flag turns on. With offices available and
        /// none mapped, it turns off. In every other case it is left alone. The field is written
        /// directly and a single change notification is raised at the end.
        /// </summary>
        private void SetIsForAllOfficesBasedonCollectionData()
        {
            if (AvailableOffices != null &&
                !AvailableOffices.Any() &&
                AvailableOffices.MappedOffices != null &&
                AvailableOffices.MappedOffices.Any() &&
                !IsForAllOffices)
            {
                _isForAllOffices = true;
            }
            else if (AvailableOffices != null &&
                AvailableOffices.Any() &&
                AvailableOffices.MappedOffices != null &&
                !AvailableOffices.MappedOffices.Any() &&
                IsForAllOffices)
            {
                _isForAllOffices = false;
            }

            RaisePropertyChanged(() => IsForAllOffices);
        }

        /// <summary>
        /// Moves offices between the lists to match the flag. When the flag is on, every available
        /// office is added to MappedOffices and the available list is emptied; when it is off,
        /// every mapped office is moved back to the available list.
        /// </summary>
        private void IsForAllOfficesChanged()
        {
            if (IsForAllOffices)
            {
                if (AvailableOffices != null &&
                AvailableOffices.Any() &&
                AvailableOffices.MappedOffices != null)
                {
                    AvailableOffices.MappedOffices.AddRange(AvailableOffices);
                    AvailableOffices.Clear();
                }
            }
            else
            {
                if (AvailableOffices != null &&
                AvailableOffices.MappedOffices != null &&
                AvailableOffices.MappedOffices.Any())
                {
                    AvailableOffices.AddRange(AvailableOffices.MappedOffices);
                    AvailableOffices.MappedOffices.Clear();
                }
            }
        }

        /// <summary>
        /// Replaces any earlier load: the previous token is released before a new one is made.
        /// CompanyDetail is set to null first, so a cancelled load leaves it null rather than
        /// holding the old company. The busy count is always released in finally.
        /// </summary>
        private async Task GetCompanyDetailsAsync(string companyId)
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            CompanyDetail = null;

            try
            {
                CompanyDetail = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Save needs all three parts present and a change in at least one of the navigation
        /// context, the discount, or the office lists.
        /// </summary>
        private bool CanSave()
        {
            return (NavigationContext != null) &&
                (DiscountDetail != null) &&
                (AvailableOffices != null) &&
                ((NavigationContext.IsDirty || DiscountDetail.IsDirty) ||
                (AvailableOffices.IsDirty));
        }
        /// <summary>
        /// The same checks are repeated here because Save can be called directly. When the discount
        /// validation or the office validation fails, nothing is written and the dialog stays open.
        /// </summary>
        private void Save()
        {
            if (CanSave() &&
                DiscountDetail.Entity != null &&
                AvailableOffices.MappedOffices != null)
            {
                if (DiscountDetail.Validate() && ValidateMappedOffices())
                {
                    // The busy count is held while the callback runs; CanClose refuses to close
                    // while busy.
                    AddIsBusy();

                    if (IsForAllOffices)
                    {
                        // Empty the ApplicableOfficeIds if IsForAllOffices
                        DiscountDetail.Entity.ApplicableOfficeIds = new List<string>();
                    }
                    else
                    {
                        // Add mapped offices if not IsForAllOffices
                        DiscountDetail.Entity.ApplicableOfficeIds = AvailableOffices.MappedOffices.Select(x => x.Entity.CompanyId).ToList();
                    }

                    // Rounded to two decimal places with Math.Round's default midpoint-to-even
                    // rule, for example 12.3456 becomes 12.35.
                    DiscountDetail.Entity.Discount = System.Math.Round(DiscountDetail.Discount, 2);
                    DiscountDetail.Entity.IsForAllOffice = IsForAllOffices;

                    if (_onSaveAction != null)
                    {
                        _onSaveAction.Invoke(DiscountDetail.Entity, _fromAdd);
                    }

                    RemoveIsBusy();
                    // The dirty state is cleared before closing, so the saved dialog no longer
                    // reports changes.
                    ClearIsDirty();
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Passes when all offices are chosen or at least one office is mapped; otherwise it shows
        /// an alert and returns false.
        /// </summary>
        private bool ValidateMappedOffices()
        {
            if (IsForAllOffices || (AvailableOffices != null && AvailableOffices.MappedOffices != null && AvailableOffices.MappedOffices.Any()))
            {
                return true;
            }

            VMService.DialogService.Alert("Atleast one office must be mapped.");

            return false;
        }

        /// <summary>
        /// Copies only these six fields and the office ids. The office ids go into a new list, so
        /// changes to the copy's list do not reach the source entity's list.
        /// </summary>
        private CompanyEarlyPaymentDiscountDetail CloneProperties(CompanyEarlyPaymentDiscountDetail discountDetailEntity)
        {
            CompanyEarlyPaymentDiscountDetail cloned = new CompanyEarlyPaymentDiscountDetail();

            cloned.PddId = discountDetailEntity.PddId;
            cloned.IsDeleted = discountDetailEntity.IsDeleted;
            cloned.Days = discountDetailEntity.Days;
            cloned.Discount = discountDetailEntity.Discount;
            cloned.CmpId = discountDetailEntity.CmpId;
            cloned.IsForAllOffice = discountDetailEntity.IsForAllOffice;
            cloned.ApplicableOfficeIds = new List<string>();
            if (discountDetailEntity.ApplicableOfficeIds != null
                && discountDetailEntity.ApplicableOfficeIds.Any())
            {
                cloned.ApplicableOfficeIds.AddRange(discountDetailEntity.ApplicableOfficeIds.Select(x => x));
            }

            return cloned;
        }

        public override bool CanClose()
        {
            return base.CanClose() && !IsBusy;
        }

        /// <summary>
        /// The handler is detached before the discount view model is cleaned up and dropped, so no
        /// change events reach this dialog after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (DiscountDetail != null)
            {
                DiscountDetail.PropertyChanged -= DiscountDetail_PropertyChanged;

                _discountDetail.Cleanup();
                _discountDetail = null;
            }

            _saveCommand = null;

            if (_availableOffices != null)
            {
                _availableOffices.Cleanup();
                _availableOffices = null;
            }

            if (_companyDetail != null)
            {
                _companyDetail = null;
            }

            _onSaveAction = null;

            base.Cleanup();
        }

        #endregion

        public CommonOfficeAvailableMappedCollectionViewModel AvailableOffices
        {
            get { return _availableOffices; }
            set
            {
                _availableOffices = value;
                RaisePropertyChanged(() => AvailableOffices);
            }
        }

        public CompanyEarlyPaymentDiscountDetailViewModel DiscountDetail
        {
            get { return _discountDetail; }
            set
            {
                _discountDetail = value;
                RaisePropertyChanged(() => DiscountDetail);
            }
        }

        public CompanyEntityDetails CompanyDetail
        {
            get { return _companyDetail; }
            set
            {
                _companyDetail = value;
                RaisePropertyChanged(() => CompanyDetail);
            }
        }

        /// <summary>
        /// The setter only stores the value and notifies; it does not move offices between the
        /// lists.
        /// </summary>
        public bool IsForAllOffices
        {
            get { return _isForAllOffices; }
            set
            {
                _isForAllOffices = value;
                RaisePropertyChanged(() => IsForAllOffices);
            }
        }

        /// <summary>
        /// Offices moved between the lists: the all-offices flag follows the lists and Save is
        /// re-evaluated.
        /// </summary>
        private void RaiseChanges()
        {
            SetIsForAllOfficesBasedonCollectionData();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Any property change on the discount re-evaluates whether Save is allowed.
        /// </summary>
        private void DiscountDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
    }
}
