/*
 * A tab view model that shows a company's billing address and manages its link to an accounting
 * (billing) company. Refresh stores the incoming parameter and works out permission. It then loads
 * the country and communication lists, fetches the billing address for the company id (or starts
 * an empty one) and selects the stored preferred communication. Linking opens a company lookup
 * whose selection callback inserts a parent relation of type Account, and deleting asks for
 * confirmation before calling the delete service; either one reloads the tab through
 * RelationChanged when it succeeds. Every command's can-execute rule reads CompanyDetails and
 * _isReadOnly, so RaiseCommandChanges runs at the end of each Refresh.
 */
using System;
using System.ComponentModel;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Contracts.Custom.Purchasing;


namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    using PreferredCommunication = Enumeration.PreferredCommunication;
    using System;
    using System.Linq;

    public partial class CommonBillingCompanyViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        #region Constructors

        /// <summary>
        /// Both constructors fill _companiesTypes with every CompanyTypeEnum value, so the lookup
        /// opened by LinkChild is offered all company types.
        /// </summary>
        public CommonBillingCompanyViewModel(INavigationContext context) : base(context, "BILLING COMPANY", false)
        {
            _companiesTypes = new List<CompanyTypeEnum>();
            _companiesTypes.AddRange((CompanyTypeEnum[])Enum.GetValues(typeof(CompanyTypeEnum)));
        }

        /// <summary>
        /// Runs on the design navigation context; in design mode it seeds one country and the
        /// Email/Fax pair. Selecting Email goes through the property setter, which already sets
        /// IsEmailRequired; CompanyDetails is still null there, so nothing is written back.
        /// </summary>
        public CommonBillingCompanyViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "BILLING COMPANY", false)
        {
            _companiesTypes = new List<CompanyTypeEnum>();
            _companiesTypes.AddRange((CompanyTypeEnum[])Enum.GetValues(typeof(CompanyTypeEnum)));

            if (IsInDesignMode)
            {
                CountryList = new List<Lookup>()
                {
                    new Lookup(){ Description = "India", Identifier = "IND"},
                };

                SelectedCountry = CountryList.FirstOrDefault();

                PreferredCommunicationList = new List<PreferredCommunication>()
                {
                    PreferredCommunication.Email,PreferredCommunication.Fax
                };

                SelectedPreferredCommunication = PreferredCommunication.Email;

                IsEmailRequired = true;
            }
        }

        #endregion

        #region Commands

        public RelayCommand CancelCommand
        {
            get
            {
                // Created on first request; RaiseCommandChanges skips a command the view has not
                // asked for yet, since it is still null.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel,CanCancel));
            }
        }

        #endregion

        #region Link Command

        public RelayCommand LinkChildCommand
        {
            get
            {
                return _linkChildCommand ?? (_linkChildCommand = new RelayCommand(LinkChild,CanLinkChild));
            }
        }

        #endregion

        #region Delete Command

        public RelayCommand DeleteRelationCommand
        {
            get
            {
                return _deleteRelationCommand ?? (_deleteRelationCommand = new RelayCommand(DeleteRelation,CanDeleteRelation));
            }
        }

        #endregion

        #region Link Command

        /// <summary>
        /// The ids of the picked companies are collected and only the first becomes the parent id.
        /// An empty saveOutcome means success; a cancellation sets a non-empty text and so takes
        /// the error alert.
        /// </summary>
        private async void LinkCompany(List<CompanySearchResponse> selectedCompany,bool isParent)
        {
            string saveOutcome = string.Empty;
            List<string> companyToLinkId = new List<string>();

            foreach(var company in selectedCompany)
            {
                companyToLinkId.Add(company.CompanyId);
            }

            try
            {
                AddIsBusy();

                var parentComapanyId = companyToLinkId.FirstOrDefault();

                // A default CancellationToken can never be cancelled, so this insert is not tied
                // to the tab's current token the way Refresh and DeleteCompanyRelation are.
                var token = new CancellationToken();

                if (!isParent)
                {
                    InsertParentCompanyRequest request = new InsertParentCompanyRequest() 
                    {
                        CompanyId = _companyId,
                        ParentCompanyId = parentComapanyId,
                        RelationType = CompanyRelationType.Account
                    };

                    saveOutcome = await VMService.DataService.PurchasingDataserviceAPI.InsertParentCompany(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                saveOutcome = "Operation Cancelled";
            }

            RemoveIsBusy();

            // Success reloads the tab through RelationChanged; a failure alert appends the text
            // the service returned.
            if (string.IsNullOrWhiteSpace(saveOutcome))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} saved successfully", "Link Company"));
                RelationChanged();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} save failed", "Link Company") + " - " + saveOutcome);
            }
        }

        /// <summary>
        /// Linking needs loaded details for a company that is not itself a billing company.
        /// CanDeleteRelation is the opposite test, so while details exist exactly one of the two
        /// commands is enabled, and neither is while CompanyDetails is null.
        /// </summary>
        private bool CanLinkChild()
        {
            if(CompanyDetails != null && !CompanyDetails.IsBillingCopany)
            {
                return true;
            }

            return false;
        }

        private void LinkChild()
        {
            var parameter = new CompanyLookupParameters();
            parameter.CompanyTypes = _companiesTypes;
            // The lookup calls LinkAccountingChild with the company the user picks, which is what
            // starts LinkCompany.
            parameter.OnSelectedCompanyChange += LinkAccountingChild;
            parameter.IsAccountingCompanyOf = true;
            
            this.VMService.ModuleNavigationService.Common.NavigateCompanyLookupView(NavigationContext, parameter);
        }

        #endregion
     
        #region Delete Command

        private bool CanDeleteRelation()
        {
            if (CompanyDetails != null && CompanyDetails.IsBillingCopany)
            {
                return true;
            }

            return false;
        }

        private void DeleteRelation()
        {
            VMService.DialogService.Confirm("Are you sure you want to delete the relation?", DeleteParentRelationConfirmation);
        }

        /// <summary>
        /// Only an explicit true starts the delete; false or a null result from a dismissed dialog
        /// does nothing. The returned task is discarded, so the dialog callback does not wait for
        /// the delete.
        /// </summary>
        private void DeleteParentRelationConfirmation(bool? isConfirm)
        {
            if (isConfirm.HasValue && isConfirm.Value)
            {
                _ = DeleteCompanyRelation();
            }
        }

        private async Task DeleteCompanyRelation()
        {
            // Checked again because CompanyDetails can be replaced between showing the
            // confirmation and the user answering it.
            if (CanDeleteRelation())
            {
                // Refresh uses the same release-then-create pair, so whichever operation starts
                // last owns the current token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.PurchasingDataserviceAPI.DeleteCompanyRelation(_companyId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled call leaves response null and is reported as a failure, the same as
                // a false Result.
                if (response != null && response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Relation deleted successfully.");
                    RelationChanged();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Relation could not be deleted.");
                }
            }
        }

        #endregion


        /// <summary>
        /// Email sets IsEmailRequired and Fax sets IsFaxRequired, so for any chosen value at most
        /// one flag is true, and with no value both are cleared. Choosing Fax, for example, gives
        /// IsEmailRequired false and IsFaxRequired true. The choice is then stored on
        /// CompanyDetails as its key value, or as null when nothing is selected.
        /// </summary>
        private void OnSelectedPreferredCommunicationChanged()
        {
            if (SelectedPreferredCommunication.HasValue)
            {
                IsEmailRequired = SelectedPreferredCommunication == PreferredCommunication.Email;
                IsFaxRequired = SelectedPreferredCommunication == PreferredCommunication.Fax;
            }
            else
            {
                IsEmailRequired = false;
                IsFaxRequired = false;
            }

            if (CompanyDetails != null)
            {
                if (SelectedPreferredCommunication.HasValue)
                {
                    CompanyDetails.CmpPreferredCom = SelectedPreferredCommunication.Value.GetKeyValue();
                }
                else
                {
                    CompanyDetails.CmpPreferredCom = null;
                }
            }
        }

        /// <summary>
        /// Makes bound controls ask CanExecute again. This is needed after Refresh, because
        /// CompanyDetails and _isReadOnly change there without the commands noticing.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }

            if (_deleteRelationCommand != null)
            {
                _deleteRelationCommand.RaiseCanExecuteChanged();
            }

            if (_linkChildCommand != null)
            {
                _linkChildCommand.RaiseCanExecuteChanged();
            }
        }

        #region Cancel

        /// <summary>
        /// Discards edits by reloading the tab for the last parameter. When the navigation context
        /// is dirty, the reload waits for the user to confirm.
        /// </summary>
        private void Cancel()
        {
            if (NavigationContext.IsDirty)
            {
                var parameters = new DialogParameters()
                {
                    Content = "Do you want to abandon your unsaved changes?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        // Only an explicit true goes on to discard and reload; any other dialog
                        // result aborts.
                        if (!Equals(value, true))
                            return;

                        // The dirty flag is cleared before the reload so the freshly loaded data
                        // starts out clean.
                        NavigationContext.ClearIsDirty();
                        Refresh(_currentParameter);
                    }
                };

                VMService.DialogService.Confirm(parameters);
            }
            else
            {
                NavigationContext.ClearIsDirty();
                Refresh(_currentParameter);
            }
        }

        #endregion

        /// <summary>
        /// Saving and cancelling share one rule: the tab must not be read-only and the named
        /// security key must grant Permission.
        /// </summary>
        private bool CanSave()
        {
            return !_isReadOnly && this.VMService.ModuleService.GetSecurityKey("ProcurementMaintenance", "23CCDB27-B9B9-4E5D-99CC-771FAD401130").Permission;
        }

        private bool CanCancel()
        {
            return !_isReadOnly && this.VMService.ModuleService.GetSecurityKey("ProcurementMaintenance", "23CCDB27-B9B9-4E5D-99CC-771FAD401130").Permission;
        }


        #region Methods

        #region Member Variables

        private List<CompanyTypeEnum> _companiesTypes;

        /// <summary>
        /// Kept so that Cancel, RelationChanged and OnSelected can reload or re-address the same
        /// company without a new parameter.
        /// </summary>
        private CompanyMaintainerParameterWrapper _currentParameter;

        private string _companyId;
        /// <summary>
        /// Set from IsFromCompanyMaintainer. When it is true, HasPermission and the cancel command
        /// are both false whatever the security key says.
        /// </summary>
        private bool _isReadOnly;

        //Dialog Data
        private List<Lookup> _countryList;
        private Lookup _selectedCountry;

        private List<PreferredCommunication> _preferredCommunicationList;
        private PreferredCommunication? _selectedPreferredCommunication;

        //Company Details
        private EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.BillingAddress _companyDetails;

        private bool _isEmailRequired = false;
        private bool _isFaxRequired = false;
        private bool _hasPermission;

        #endregion
        private RelayCommand _cancelCommand;
        private RelayCommand _linkChildCommand;
        private RelayCommand _deleteRelationCommand;

        /// <summary>
        /// A null parameter or entity keeps the previous _companyId and _currentParameter, so the
        /// reload repeats the last company.
        /// </summary>
        public override async void Refresh(CompanyMaintainerParameterWrapper parameter)
        {

            if (parameter != null && parameter.Entity != null)
            {
                _companyId = parameter.Entity.CmpId;
                this._isReadOnly = parameter.IsFromCompanyMaintainer;

                _currentParameter = parameter;
                this.CallSetURL(parameter);
            }

            this.HasPermission = !_isReadOnly && this.VMService.ModuleService.GetSecurityKey("ProcurementMaintenance", "23CCDB27-B9B9-4E5D-99CC-771FAD401130").Permission;

            // Clearing first means that a failed or empty fetch leaves no details rather than the
            // previous company's data.
            if (CompanyDetails != null)
            {
                CompanyDetails = null;
            }

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The lists load before the details so that PreferredCommunicationList exists when the
            // stored choice is matched further down.
            await GetDialogSystemData(token);

            if (!string.IsNullOrWhiteSpace(_companyId))
            {
                AddIsBusy();
                try
                {
                    var companyDetails = await VMService.DataService.ShipsureMaintainerService.GetBillingAddressByCompanyId(new BankAccountRequest() { CompanyId = _companyId });

                    // A null result leaves CompanyDetails null, which disables both the link and
                    // delete commands.
                    if (companyDetails != null)
                    {
                        CompanyDetails = companyDetails;
                    }

                }
                catch (Exception e)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                // With no company id, an empty BillingAddress is created so that a new entry can
                // be edited.
                CompanyDetails = new EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.BillingAddress();
            }
            
            if (CompanyDetails != null)
            {       
                if (PreferredCommunicationList != null && PreferredCommunicationList.Any())
                {
                    // FirstOrDefault on a list of the non-nullable enum returns
                    // default(PreferredCommunication), not null, when no key matches. The setter
                    // then writes that value's key back into CmpPreferredCom.
                    SelectedPreferredCommunication = PreferredCommunicationList.FirstOrDefault(x => x.GetKeyValue() == CompanyDetails.CmpPreferredCom);
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Each time the tab is activated, the URL for the current company is set again before the
        /// base handling runs.
        /// </summary>
        protected override void OnSelected()
        {
            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                this.CallSetURL(_currentParameter);
            }

            base.OnSelected();
        }

        /// <summary>
        /// Gets the System data required to show the dialog.
        /// </summary>
        private async Task GetDialogSystemData(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // If the load is cancelled, CountryList keeps whatever it held before; the Email
                // and Fax pair is fixed and does not depend on the service.
                CountryList = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, token);

                PreferredCommunicationList = new List<PreferredCommunication>()
                {
                    PreferredCommunication.Email, PreferredCommunication.Fax
                };
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// Releases the lists and selections. SelectedPreferredCommunication is set to null before
        /// _companyDetails is dropped, so its handler first writes a null CmpPreferredCom into the
        /// current details object.
        /// </summary>
        public override void Cleanup()
        {
            if (CountryList != null)
            {
                CountryList.Clear();
                CountryList = null;
            }

            if (PreferredCommunicationList != null)
            {
                PreferredCommunicationList.Clear();
                PreferredCommunicationList = null;
            }

            SelectedCountry = null;
            SelectedPreferredCommunication = null;

            // The backing field is cleared directly, so no CompanyDetails change notification is
            // raised here.
            if(_companyDetails != null)
            {
                _companyDetails = null;
            }

            if(_companiesTypes != null)
            {
                _companiesTypes.Clear();
                _companiesTypes = null;
            }

            _cancelCommand = null;
            
            base.Cleanup();
        }
        #endregion

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public List<Lookup> CountryList
        {
            get { return _countryList; }
            set
            {
                _countryList = value;
                RaisePropertyChanged(() => CountryList);
            }
        }

        public Lookup SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                _selectedCountry = value;
                RaisePropertyChanged(() => SelectedCountry);
            }
        }

        public List<PreferredCommunication> PreferredCommunicationList
        {
            get { return _preferredCommunicationList; }
            set
            {
                _preferredCommunicationList = value;
                RaisePropertyChanged(() => PreferredCommunicationList);
            }
        }

        /// <summary>
        /// The setter runs the change handler on every assignment, even when the value is the same,
        /// so the required flags and CmpPreferredCom are always recomputed.
        /// </summary>
        public PreferredCommunication? SelectedPreferredCommunication
        {
            get { return _selectedPreferredCommunication; }
            set
            {
                _selectedPreferredCommunication = value;
                RaisePropertyChanged(() => SelectedPreferredCommunication);
                OnSelectedPreferredCommunicationChanged();
            }
        }

        public EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.BillingAddress CompanyDetails
        {
            get { return _companyDetails; }
            set
            {
                _companyDetails = value;
                RaisePropertyChanged(() => CompanyDetails);
            }
        }

        public bool IsEmailRequired
        {
            get { return _isEmailRequired; }
            set
            {
                _isEmailRequired = value;
                RaisePropertyChanged(() => IsEmailRequired);
            }
        }

        public bool IsFaxRequired
        {
            get { return _isFaxRequired; }
            set
            {
                _isFaxRequired = value;
                RaisePropertyChanged(() => IsFaxRequired);
            }
        }

        public bool HasPermission
        {
            get { return _hasPermission; }
            set
            {
                _hasPermission = value;
                RaisePropertyChanged(() => HasPermission);
            }
        }

        /// <summary>
        /// A changed company relation reloads the tab for the current company.
        /// </summary>
        private void RelationChanged()
        {
            // Reuses the last stored parameter; if none was ever stored, Refresh runs on the
            // previous _companyId.
            Refresh(_currentParameter);
        }

        /// <summary>
        /// The company picked in the lookup becomes this company's accounting (billing) company.
        /// </summary>
        private void LinkAccountingChild(CompanySearchResponse selectedCompany)
        {
            // A null selection is ignored. Otherwise the single company is passed with isParent
            // false, which sends an InsertParentCompanyRequest making the picked company this
            // company's Account parent.
            if (selectedCompany != null)
            {
                LinkCompany(new List<CompanySearchResponse> { selectedCompany }, false);
            }
        }
    }
}
