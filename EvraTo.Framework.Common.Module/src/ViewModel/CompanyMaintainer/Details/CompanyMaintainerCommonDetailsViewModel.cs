/*
 * Backs the details tab for one company record. Refresh reads permissions and the incoming
 * parameter, then RefreshAsync runs seven loads in parallel under one shared cancellation token
 * and afterwards matches the stored reason, primary category and preferred communication back into
 * selection properties. Selection setters and dialog callbacks write into the CompanyMainViewModel
 * held in CompanyDetails, and command CanExecute states follow its dirty flag and the navigation
 * context's. Save validates, posts the entity, then saves the document template, any pending
 * client mappings and a picked logo in that order, and broadcasts a refresh message. Logo picks,
 * logo removal and mapping changes stay in fields until Save sends them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.Win32;
using System.IO;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.CompanyMaintainer;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Details
{
    public partial class CompanyMaintainerCommonDetailsViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        #region Private Variables
        /// <summary>
        /// Id of the loaded company. A blank value means a new company. Refresh sets it from the
        /// parameter, and Save fills it from the save response. Every load and every follow-up save
        /// is keyed on it.
        /// </summary>
        private string _companyId;
        /// <summary>
        /// Full path of a logo picked from disk. It is set only after the file decodes as an image
        /// and is cleared when the logo is removed. SaveLogo uploads only when this is non-blank.
        /// </summary>
        private string _logoFilePath;
        /// <summary>
        /// Set to true after a successful pick. It goes back to false when the upload finishes
        /// without an exception or when the logo is removed.
        /// </summary>
        private bool _uploaded;
        /// <summary>
        /// The last Refresh parameter that carried an entity. Cancel reloads from it, and
        /// OnSelected reuses it.
        /// </summary>
        private CompanyMaintainerParameterWrapper _currentParameter;
        /// <summary>
        /// The template service's own key for this company, which is separate from _companyId.
        /// GetCompanyDetailTemplate fills it.
        /// </summary>
        private int? _cmpID;

        /// <summary>
        /// Holds the pending result of the mapping dialog. It is null whenever no mapping result is
        /// waiting to be saved, and a non-null value disables AddMappedClientsCommand.
        /// </summary>
        private List<Lookup> clientMappingList;
        private List<Lookup> _countryList;
        private bool _canEditCompanyDetails;
        /// <summary>
        /// The options offered for preferred communication. The runtime constructor fills it with
        /// every enum value, and RefreshAsync later narrows it to Email and Fax.
        /// </summary>
        private List<Enumeration.PreferredCommunication> _preferredCommunicationList;
        private Enumeration.PreferredCommunication? _selectedPreferredCommunication;
        /// <summary>
        /// Wraps the company entity that the view edits. A load replaces the whole instance rather
        /// than updating fields.
        /// </summary>
        private CompanyMainViewModel _companyDetails;
        private string _imagePath;
        private ImageSource _companyLogo;
        /// <summary>
        /// Progress indicator for a logo upload. It exists only while an upload runs.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Copied from the Refresh parameter. It tells RefreshAsync whether to fetch the logo from
        /// the server when none was passed in.
        /// </summary>
        private bool _isLogoAvailable;
        /// <summary>
        /// These four flags choose which inclusion-detail input the view shows: free text, invoice
        /// number, RFQ reference, or no field.
        /// </summary>
        private bool _isShowOther;
        private bool _isShowInvoice;
        private bool _isShowRFQ;
        private bool _isHideField;

        private bool _isAllowSetupDetailsToEdit;
        private bool _isEdit;
        /// <summary>
        /// Cached reasons for inclusion. Once loaded, they are kept across refreshes.
        /// </summary>
        private List<TableAttribute> _reasonsForInclusion;
        private List<Lookup> _primaryCategory;
        /// <summary>
        /// Templates offered for the chosen primary category. When a template is already assigned,
        /// this list holds only that template.
        /// </summary>
        private List<VettingDefaultTemplate> _documentTemplateDetails;
        private VettingDefaultTemplate _selectedDocumentTemplate;
        private SpecialisedObservableCollection<Lookup> _supplierCategory;
        private TableAttribute _selectedReason;
        private Lookup _selectedPrimaryCategory;
        /// <summary>
        /// Copied from the Refresh parameter on each call.
        /// </summary>
        private bool _isEVESSServiceSelected;
        /// <summary>
        /// Vessel id and name are taken from the server response during conversion, not from the
        /// entity wrapper.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// True once a document template is assigned, either as loaded from the server or after an
        /// acknowledged save. While it is set, category changes do not replace the template list.
        /// </summary>
        private bool _isDocumentTemplateDisabled;
        private List<Lookup> _mappedClientsList;

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _uploadLogoCommand;
        private RelayCommand _removeLogoCommand;
        private RelayCommand<string> _showVesselDetailsCommand;
        private RelayCommand _addMappedClientsCommand;
        /// <summary>
        /// Starts true and becomes false when a logo comes from the server. It is set back to true
        /// after a save that deleted the logo. IconUpload uses it to decide whether to ask for
        /// confirmation.
        /// </summary>
        private bool _isAddMode = true;
        #endregion

        #region Constructor
        /// <summary>
        /// Runtime constructor. Unlike the parameterless constructor, it does not attach
        /// CompanyMaintainerDetailsViewModel_PropertyChanged. Instead, RefreshAsync and the other
        /// flows call RaiseCommandChanges themselves.
        /// </summary>
        public CompanyMaintainerCommonDetailsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "DETAILS",true)
        {
            PreferredCommunicationList = Enum.GetValues(typeof(Enumeration.PreferredCommunication)).Cast<Enumeration.PreferredCommunication>().ToList();
        }

        public CompanyMaintainerCommonDetailsViewModel():base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),"Details",false)
        {
            // Sample data is used only in the designer. At runtime this constructor only hooks the
            // property-change handler.
            if (IsInDesignMode)
            {
                // Designer-only sample data with a single country entry, so the country selector
                // has something to show.
                CountryList = new List<Lookup>
                {
                    new Lookup()
                    {
                        Description = "India",
                        Identifier = "IND"
                    }
                };
                PreferredCommunicationList = Enum.GetValues(typeof(Enumeration.PreferredCommunication)).Cast<Enumeration.PreferredCommunication>().ToList();
                SelectedPreferredCommunication = Enumeration.PreferredCommunication.Email;
                // Designer-only sample company, built on a design navigation context so the form
                // renders with filled fields.
                CompanyDetails = new CompanyMainViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
                {
                    CmpName = "Northwind Marine Services",
                    CmpAddr = "1 Sample Road\r\nA1A 1A1 Sampleville",
                    CmpTown = "Quebec",
                    CmpPostCode = "400078",
                    CntId = "IND",
                    CmpFax = "+1 555 010 0000",
                    CmpEmail = "contact@company.example",
                    CmpState = "Nova Scotia",
                    CmpMobile = "+1 555 010 0001",
                    CmpWww = "www.company.example",
                    CmpPreferredCom = "1",
                    CmpTitle = "Northwind",
                    CmpTaxnumber = "123 456 78988",
                    CmpImonumber = "100 Number"
                };

            }
            PropertyChanged += CompanyMaintainerDetailsViewModel_PropertyChanged;
        }
        #endregion

        #region Command
        /// <summary>
        /// Each command is created on first read of its property. Because Save runs through an
        /// async lambda, the command returns to the caller as soon as Save reaches its first await.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(async () => await Save(), CanSave)); }
        }

        /// <summary>
        /// CanCancel returns CanSave. Cancel is therefore enabled only when there is something to
        /// discard.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        /// <summary>
        /// Upload needs the edit permission read in Refresh and a loaded CompanyDetails.
        /// </summary>
        public RelayCommand UploadLogoCommand
        {
            get { return _uploadLogoCommand ?? (_uploadLogoCommand = new RelayCommand(IconUpload, CanUpload)); }
        }

        public RelayCommand RemoveLogoCommand
        {
            get { return _removeLogoCommand ?? (_removeLogoCommand = new RelayCommand(RemoveCompanyLogo, CanRemoveLogo)); }
        }

        /// <summary>
        /// This command has no CanExecute, so it is always enabled. ShowVesselDetails ignores blank
        /// ids.
        /// </summary>
        public RelayCommand<string> ShowVesselDetailsCommand
        {
            get { return _showVesselDetailsCommand ?? (_showVesselDetailsCommand = new RelayCommand<string>(ShowVesselDetails)); }
        }

        /// <summary>
        /// CanOpenClientMappingDialog blocks a second dialog while a mapping result is still
        /// unsaved.
        /// </summary>
        public RelayCommand AddMappedClientsCommand
        {
            get { return _addMappedClientsCommand ?? (_addMappedClientsCommand = new RelayCommand(OpenClientMappingDialog, CanOpenClientMappingDialog)); }
        }
        #endregion

        #region Event Handler
        void CompanyMaintainerDetailsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs eventArg)
        {
          // Only replacing CompanyDetails re-evaluates save, remove-logo and mapping commands.
          // Edits inside the entity go through CompanyDetailsOnPropertyChanged.
          if (!eventArg.PropertyName.Equals("CompanyDetails"))
              return;
            RaiseCommandChanges();
        }

        #endregion

        #region Property Changed Handlers
        private void OnSelectedPreferredCommunicationChanged()
        {
            if (CompanyDetails != null)
            {
                // Only a selected Fax makes the fax number required. Null or any other value falls
                // back to Email, so CmpPreferredCom always holds one of these two descriptions.
                if (SelectedPreferredCommunication.GetValueOrDefault() == Enumeration.PreferredCommunication.Fax
                    && SelectedPreferredCommunication.HasValue)
                {
                    // Inside this branch both operands are already true, so IsFaxRequired becomes
                    // true. For example, selecting Fax sets IsFaxRequired to true and stores the
                    // Fax description. Selecting Email sets it to false and stores the Email
                    // description.
                    CompanyDetails.IsFaxRequired =
                        SelectedPreferredCommunication.GetValueOrDefault() == Enumeration.PreferredCommunication.Fax &&
                        SelectedPreferredCommunication.HasValue;
                    CompanyDetails.CmpPreferredCom = EnumsHelper.GetDescription(Enumeration.PreferredCommunication.Fax);
                }
                else
                {
                    CompanyDetails.IsFaxRequired = false;
                    CompanyDetails.CmpPreferredCom = EnumsHelper.GetDescription(Enumeration.PreferredCommunication.Email);
                }
            }
        }
        #endregion

        #region Private Methods

        #region Data Load

        /// <summary>
        /// Loads the company first and then its primary category, both under the shared token. A
        /// blank _companyId creates an empty entity instead. If the first call is cancelled, result
        /// stays null and CompanyDetails keeps its previous instance.
        /// </summary>
        private async Task GetCompanyDataAsyc(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_companyId))
            {
                Lookup primaryCategory = null;
                CompanyResponse company = null;
                CompanyMain result = null;
                      try
                {

                    // The company call finishes before the category call starts. If cancellation
                    // hits during the category call, result is already set, so the company still
                    // loads with an empty category name.
                    company=
                         await VMService.DataService.ShipsureMaintainerService.GetCompanyDetailsById(_companyId, token);

                    // Besides building the entity, the conversion also sets VesselId and
                    // VesselName on this view model.
                    result = ConvertCompanyDetailsToExistingContract(company);
                    primaryCategory =
                        await VMService.DataService.PurchasingDataserviceAPI.GetCmpPrimaryCategory(_companyId, token);

                }

                catch (OperationCanceledException)
                {
                }

                if (result != null)
                {
                    // The category name is shown only when the primary category returned for the
                    // company matches the company's VcId. Otherwise an empty name is used.
                    var categoryName = (primaryCategory != null && primaryCategory.Identifier == result.VcId) ? primaryCategory.Description : "";
                    // Example: a returned category with Identifier "X" and a company VcId of "X"
                    // shows that category's description. A VcId of "Y" gives an empty name. A new
                    // CompanyDetails instance raises the CompanyDetails property change.
                    CompanyDetails = new CompanyMainViewModel(result, categoryName, NavigationContext);
                    // Supplier category is required only when the chosen primary category is
                    // accessible. With no primary category or an inaccessible one, an empty PucId
                    // passes.
                    CompanyDetails.AddPropertyValidation(() => CompanyDetails.Entity.PucId, () =>
                    {
                        if (SelectedPrimaryCategory != null
                           && SelectedPrimaryCategory.IsAccessible
                           && string.IsNullOrWhiteSpace(CompanyDetails.Entity.PucId))
                        {
                            return "Supplier Category cannot be empty";
                        }
                        return null;
                    });
                    // Loading a record must not count as an edit.
                    RemoveIsDirty();
                }
            }
            else
            {
                // For a new company, an empty entity is created and the same supplier-category
                // rule is attached to it.
                CompanyDetails = new CompanyMainViewModel(NavigationContext,false);
                // In this branch the rule is keyed on the wrapper's PucId. The edit branch above
                // keys it on Entity.PucId.
                CompanyDetails.AddPropertyValidation(() => CompanyDetails.PucId, () =>
                {
                    if (SelectedPrimaryCategory != null
                        && SelectedPrimaryCategory.IsAccessible
                        && string.IsNullOrWhiteSpace(CompanyDetails.PucId))
                    {
                        return "Supplier Category cannot be empty";
                    }
                    return null;
                });
            }

        }

        /// <summary>
        /// Copies the response field by field into a new CompanyMain. A null input returns an empty
        /// CompanyMain, and fields not listed here keep their defaults.
        /// </summary>
        private CompanyMain ConvertCompanyDetailsToExistingContract(CompanyResponse input)
        {
            CompanyMain result = new CompanyMain();
            if (input != null)
            {

                result.CmpAddr = input.CmpAddr;
                result.CmpB2Baccess = input.CmpB2Baccess;
                result.CmpB2Bcatering = input.CmpB2Bcatering;
                result.CmpB2Bfreight = input.CmpB2Bfreight;
                result.CmpB2Binvoice = input.CmpB2Binvoice;
                result.CmpB2Bquotes = input.CmpB2Bquotes;
                result.CmpDateActive = input.CmpDateActive;
                result.CmpDateExpiry = input.CmpDateExpiry;
                result.CmpDeleted = input.CmpDeleted;
                result.CmpEcommerceId = input.CmpEcommerceId;
                result.CmpEmail = input.CmpEmail;
                result.CmpFacebookId = input.CmpFacebookId;
                result.CmpFax = input.CmpFax;
                result.CmpId = input.CmpId;
                result.CmpImonumber = input.CmpImonumber;
                result.CmpInvoiceNo = input.CmpInvoiceNo;
                result.CmpBelvito = input.CmpBelvito;
                result.CmpMobile = input.CmpMobile;
                result.CmpName = input.CmpName;
                result.CmpNote = input.CmpNote;
                result.CmpPostCode = input.CmpPostCode;
                result.CmpPreferredCom = input.CmpPreferredCom;
                result.CmpReason = input.CmpReason;
                result.CmpRegno = input.CmpRegno;
                result.CmpRfqreference = input.CmpRfqreference;
                result.CmpSkypeId = input.CmpSkypeId;
                result.CmpState = input.CmpState;
                result.CmpSupportInformation = input.CmpSupportInformation;
                result.CmpTaxnumber = input.CmpTaxnumber;
                result.CmpTelephone = input.CmpTelephone;
                result.CmpTitle = input.CmpTitle;
                result.CmpTown = input.CmpTown;
                result.CmpWww = input.CmpWww;
                result.CntId = input.CntId;
                result.IsOneTimeSupplier = input.IsOneTimeSupplier;
                result.NonMarine = input.NonMarine;
                result.VcId = input.VcId;
                // The vessel fields go to this view model's properties, not into result. A null
                // input leaves them unchanged.
                VesselId = input.VesselId;
                VesselName = input.VesselName;
                result.PucId = input.PucId;
            }

           
            return result;
        }

        /// <summary>
        /// Countries are fetched only while CountryList is null. A cancelled or null result leaves
        /// it null, so the next refresh tries again.
        /// </summary>
        private async Task GetDialogSystemDataAsync(CancellationToken token)
        {
            if (CountryList == null)
            {
                List<Lookup> result = null;
                try
                {
                    result =
                        await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (result != null)
                {
                    CountryList = result;
                }
            }
        }

        /// <summary>
        /// Callback that the client-mapping dialog invokes with the user's chosen clients.
        /// </summary>
        private void OnMappedClientListSave(List<Lookup> _saveDetails)
        {
            if (_saveDetails != null && _saveDetails.Any())
            {
                // Both fields now reference the same list instance. AddIsDirty makes Save
                // available. RaiseCommandChanges then disables AddMappedClientsCommand because
                // clientMappingList is no longer null.
                MappedClientsList = _saveDetails;
                clientMappingList = _saveDetails;
                AddIsDirty();
                RaiseCommandChanges();
            }
            else
            {
                // An empty or null dialog result drops the pending mapping and reloads the list
                // from the server. This also re-enables AddMappedClientsCommand.
                clientMappingList = null;
                // This replaces the shared token, so any load still running under the old token is
                // cancelled.
                ReleaseCurrentCancelationToken();
                // The reload is not awaited, so this method returns before MappedClientsList is
                // refreshed.
                var token = CreateCurrentCancelationToken();
                GetMappedClientsListAsync(token);
            }
        }

        /// <summary>
        /// Called by RefreshAsync and by OnMappedClientListSave. It always leaves MappedClientsList
        /// as a list the view can bind to.
        /// </summary>
        private async Task GetMappedClientsListAsync(CancellationToken token)
        {
            List<Lookup> result = null;
            try
            {
                if(!string.IsNullOrWhiteSpace(_companyId))
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyServiceAndClientsMapping(_companyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            if (result != null)
            {
                MappedClientsList = result;
            }
            else
            {
                // With no company id or a cancelled call, the list is set to empty, never null.
                MappedClientsList = new List<Lookup>();
            }
        }

        #endregion


        #region UI Operation
        /// <summary>
        /// Clears dirty state at three levels: this tab, the navigation context and the entity.
        /// Afterwards CanSave, and therefore CanCancel, evaluate to false.
        /// </summary>
        private void ClearIsDirtyForAll()
        {
            ClearIsDirty();
            NavigationContext.ClearIsDirty();
            if (CompanyDetails != null)
            {
                CompanyDetails.ClearIsDirty();
            }
        }

        /// <summary>
        /// A command is notified only if its property getter has already created it. A command the
        /// view never read has no subscribers to update.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_removeLogoCommand != null)
            {
                _removeLogoCommand.RaiseCanExecuteChanged();
            }

            if (_addMappedClientsCommand != null)
            {
                _addMappedClientsCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// These two commands do not depend on loaded data, so they are raised separately from
        /// RaiseCommandChanges.
        /// </summary>
        private void RaiseCanExcecuteCommandChanges()
        {
            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }

            if (_uploadLogoCommand != null)
            {
                _uploadLogoCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Discards edits by reloading from _currentParameter. If no parameter with an entity was
        /// ever seen, that field is null, and Refresh then runs in add mode with the add
        /// permission.
        /// </summary>
        private void Cancel()
        {
            // With no unsaved company edits, the reload happens without asking.
            if (CompanyDetails != null && CompanyDetails.IsDirty)
            {
                var parameter = new DialogParameters
                    {
                        Content = "Do you want to abandon your unsaved changes?",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = (value) =>
                        {
                            // Only an explicit Yes discards the edits and reloads from the last
                            // parameter. No or a closed dialog keeps them.
                            if (!Equals(value, true))
                                return;
                            ClearIsDirtyForAll();
                            Refresh(_currentParameter);
                        }
                    };

                // Confirm does not block. The reload happens later, inside the Closed callback.
                VMService.DialogService.Confirm(parameter);
            }
            else
            {
                ClearIsDirtyForAll();
                Refresh(_currentParameter);
            }
        }

        private bool CanSave()
        {
            // Save is enabled either by entity edits or by a dirty navigation context, for example
            // a logo or mapping change that only called AddIsDirty.
            return (CompanyDetails != null && CompanyDetails.Entity != null && CompanyDetails.IsDirty) ||
                   (NavigationContext != null && NavigationContext.IsDirty);
        }

        /// <summary>
        /// Runs only when CompanyDetails validates. Before any follow-up step runs, the main entity
        /// save must return with OperationSuccess.
        /// </summary>
        private async Task Save()
        {
            if (Validate())
            {
                // Releasing the shared token first cancels any refresh load still running, so a
                // late load cannot overwrite the data being saved.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                EvraTo.DataServices.Shared.Contracts.UpdateResponse<CompanyMain> result = null;
                // The reason description and the primary category id are written into the entity
                // just before posting, so the saved values match the current selections.
                CompanyDetails.CmpReason = SelectedReason != null ? SelectedReason.AttributeDescription : null;
                CompanyDetails.VcId = SelectedPrimaryCategory !=null ? SelectedPrimaryCategory.Identifier : null;
                try
                {
                    // Only OperationCanceledException is caught around this call. Any other
                    // exception leaves Save after the finally block runs.
                    result =
                        await
                            VMService.DataService.PurchasingDataserviceAPI.SaveCompanyDetails(CompanyDetails.Entity,
                                token);
                    // For a new company the id comes from the save response. The template, client
                    // mappings and logo saved below all depend on _companyId being set first.
                    if (result.Result != null && !string.IsNullOrWhiteSpace(result.Result.CmpId) && string.IsNullOrWhiteSpace(_companyId)) {
                        _companyId = result.Result.CmpId;
                    }

                    // This is inside the same try as the main save, but it catches every exception
                    // itself. A failed template save therefore never stops the success path below.
                    await SaveComapnyDetailTemplate();
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The busy count drops whether the save succeeded, failed or was cancelled.
                    RemoveIsBusy();
                }

                // When the main save was cancelled or not successful, the follow-up saves are
                // skipped and the error alert is shown.
                if (result != null && result.OperationSuccess)
                {
                    // clientMappingList is non-null only after the mapping dialog returned a
                    // non-empty list, so unchanged mappings are never resent.
                    if (clientMappingList != null)
                    {
                        // SaveClientMappings sends _companyId, which for a new company was just
                        // taken from the save response.
                        await SaveClientMappings();
                        clientMappingList = null;
                    }
                    // The logo is uploaded only when one was picked from disk and _logoFilePath
                    // was set. A logo that was loaded from the server has no path, so SaveLogo
                    // does nothing for it.
                    if (CompanyLogo != null)
                    {

                        await SaveLogo();
                    }
                    /////Company Logo Delete
                    if (CompanyDetails != null && CompanyDetails.IsDeleteLogo)
                    {
                        // After the server copy has been deleted, the next upload goes straight to
                        // the file dialog without the override confirmation.
                        IsLogoAvailable = false;
                        _isAddMode = true;
                    }
                    // The success alert follows even when a follow-up save failed. Mapping and
                    // logo failures show their own error alerts first, and template failures show
                    // none.
                    VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} saved successfully", "Company Details"));
                    ClearIsDirtyForAll();
                    // With the dirty flags cleared, Save and Cancel are disabled. The mapping
                    // command is enabled again because clientMappingList was reset.
                    RaiseCommandChanges();
                 // Other views listen on the "RefreshCompanyMaintainer" token. The message carries
                 // the company id, which may be new, and the navigation context id.
                 GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<EvraTo.Framework.Common.Messaging.EntityChangedMessage<string>>(new EvraTo.Framework.Common.Messaging.EntityChangedMessage<string>(_companyId, EvraTo.Framework.Common.Messaging.ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ID : string.Empty), "RefreshCompanyMaintainer");
                }
                else
                {
                    // The dirty flags are not cleared on failure, so Save stays enabled for
                    // another attempt.
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} save failed", "Company Details"));
                }

            }
        }

        /// <summary>
        /// Sends the selected document template and the company identifier to the template service.
        /// It runs right after the main save returns, before OperationSuccess is checked, so it
        /// also runs when the main save reported failure.
        /// </summary>
        private async Task SaveComapnyDetailTemplate()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            CompanyDetailTemplateSavedResponse response;
            try
            {
                // Example: template id T1 named N with company id C gives tags
                // documentTemplateId=T1 and templateName=N, and identifiers shipsureCompanyId=C.
                // With no template selected, tags is empty.
                var tags = new List<CompanyKeyValue>();
                var identifiers = new List<CompanyKeyValue>();
                if (SelectedDocumentTemplate != null)
                {
                    var documentTemplate = new CompanyKeyValue();
                    documentTemplate.key = "documentTemplateId";
                    documentTemplate.value = SelectedDocumentTemplate.TemplateId;
                    var templateName = new CompanyKeyValue();
                    templateName.key = "templateName";
                    templateName.value = SelectedDocumentTemplate.TemplateName;
                    tags.Add(documentTemplate);
                    tags.Add(templateName);
                }
                // With no company id, the request is sent with no identifiers.
                if (_companyId != null)
                {
                    var companyTemplate = new CompanyKeyValue();
                    companyTemplate.key = "shipsureCompanyId";
                    companyTemplate.value = _companyId;
                    identifiers.Add(companyTemplate);
                }
                // Version, schema and status are sent as fixed values. companyId is the template
                // service key loaded earlier, and it is null when no template record was found.
                CompanyDetailTemplateRequest request = new CompanyDetailTemplateRequest
                {
                    companyId = _cmpID,
                    versionId = 1,
                    schemaId = 1,
                    status = 1,
                    tags = tags,
                    identifiers = identifiers
                };
                response =
                    await
                        VMService.DataService.VCompanyAPI.SaveCompanyDetailTemplate(request,
                            token);

                if (response != null)
                {
                    // Because IsDocumentTemplateDisabled is now true, later primary-category
                    // changes leave the saved template in place.
                    if (response.acknowledged)
                    {
                       // After the service acknowledges the save, the template can no longer be
                       // changed.
                       IsDocumentTemplateDisabled = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Sends only the identifiers of the pending client list, keyed by this company as
        /// supplier.
        /// </summary>
        private async Task SaveClientMappings()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            var result = new UpdateResponse<bool>();
            try
            {
                // Only cancellation is caught here. Other exceptions leave the method after
                // RemoveIsBusy runs and skip the failure alert.
                result =
                    await
                        VMService.DataService.ShipsureMaintainerService.SaveCmpSupplierClientMapping(new CmpClientSupplierMappingRequest()
                          {
                              SupplierCmpId = _companyId,
                              MappedClientList = clientMappingList.Select(x => x.Identifier).ToList()
                          }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // A null result or a successful one shows nothing. Only an explicit failure raises
                // the alert.
                if (!result.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} save failed", "Client Mapping"));
                }
            }
        }

        #region Upload Company logo

        private void IconUpload()
        {
            // Add mode stays true until a logo is loaded from the server. From then on, replacing
            // it needs confirmation, because it overrides the default logo used in reporting.
            if (_isAddMode)
            {
                BrowseAndUpload();
            }
            else
            {
                var parameter = new DialogParameters
                {
                    Content = "Please insert logo only if you wish to override the default logo used in reporting. Are you sure you want to continue?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // Only an explicit Yes continues. A closed dialog or No leaves the current
                        // logo unchanged.
                        if (Equals(value, true))
                        {
                            BrowseAndUpload();
                        }
                    }
                };
                // The dialog result arrives in Closed, so IconUpload returns before the user
                // answers.
                VMService.DialogService.Confirm(parameter);
            }
        }

        /// <summary>
        /// Checks run in this order: extension, maximum size, zero size, then file-name length. The
        /// first failing check shows its alert and nothing is stored.
        /// </summary>
        private void BrowseAndUpload()
        {
            var fileOpenDialog = new System.Windows.Forms.OpenFileDialog
            {
                Title = "Select a picture.",
                Filter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png"
            };

            // Any dialog result other than Cancel continues to the checks.
            var isSelected = fileOpenDialog.ShowDialog();

            if (isSelected == System.Windows.Forms.DialogResult.Cancel)
                return;

           
            {
                var fileName = fileOpenDialog.FileName;
                if (fileName != null)
                {
                    // The check compares "*" plus the extension, ignoring case.
                    // .bmp passes here even though the dialog filter does not offer it.
                    var fileExtList = new[] { "*.jpg", "*.jpeg", "*.png", "*.gif", "*.bmp" };
                    // GetExtension returns the dot form, so "logo.PNG" becomes "*.PNG" and matches
                    // "*.png" ignoring case. A file with no extension gives "*", which matches
                    // nothing and shows the invalid-file alert.
                    var fileExtension = Path.GetExtension(fileOpenDialog.FileName);
                    if (fileExtList.Any(s => s.Equals("*" + fileExtension, StringComparison.OrdinalIgnoreCase)))
                    {
                        var fileInfo = new FileInfo(fileOpenDialog.FileName);
                        var fileSizeInBytes = fileInfo.Length;
                        // 51200 bytes is 50 × 1024, the 50 KB in the message. A file of exactly
                        // 51200 bytes is still accepted.
                        if (fileSizeInBytes > 51200)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Maximum logo size allowed is 50 KB.");
                        }
                        else if (fileSizeInBytes == 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Logo file size has to be greater than zero byte.");
                        }
                        else if ((fileOpenDialog.FileName != null) &&
                            Path.GetFileName(fileOpenDialog.FileName).Length > 30)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Maximum logo file name length (with file extension) allowed is 30.");
                        }
                        else
                        {
                            // SafeFileName holds the name only, without its folder. The full path
                            // is kept separately in _logoFilePath for the upload.
                            ImagePath = fileOpenDialog.SafeFileName;

                            try
                            {
                                // Decoding happens here. A format that WPF cannot read surfaces as
                                // NotSupportedException and leaves CompanyLogo null.
                                CompanyLogo = new System.Windows.Media.Imaging.BitmapImage(
                                    new Uri(fileOpenDialog.FileName));
                            }
                            catch (NotSupportedException ntx)
                            {
                                CompanyLogo = null;
                                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("File cannot be opened. {0}.", ntx.Message));
                                return;
                            }


                            // The logo is marked dirty only after it decodes, so Save can run and
                            // upload it.
                            _logoFilePath = fileOpenDialog.FileName;
                            AddIsDirty();
                            _uploaded = true;
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid file selected");
                    }
                }
                // Runs after every pick, accepted or not, so RemoveLogoCommand reflects whether
                // CompanyLogo is now set.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Remove is available whenever any logo is shown, whether it came from the server or from
        /// a pick.
        /// </summary>
        private bool CanRemoveLogo()
        {
            return CompanyLogo != null;
        }
        /// <summary>
        /// Removal is local until Save. It clears the picked file and marks IsDeleteLogo on the
        /// entity, and RaiseCommandChanges then disables RemoveLogoCommand.
        /// </summary>
        private void RemoveCompanyLogo()
        {

            var parameter = new DialogParameters
            {
                Content = "If you remove company logo, default logo will be used in reporting. Are you sure you want to continue?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    if (Equals(value, true))
                    {
                        CompanyLogo = null;
                        _logoFilePath = null;
                        _uploaded = false;
                        if (CompanyDetails != null)
                        {
                            CompanyDetails.IsDeleteLogo = true;
                        }
                        RaiseCommandChanges();
                    }
                }
            };
            VMService.DialogService.Confirm(parameter);
        }

        /// <summary>
        /// Fetches the stored logo for an existing company. A blank _companyId does nothing.
        /// </summary>
        private async Task GetCompanyMaintainerLogo()
        {
            if (!string.IsNullOrWhiteSpace(_companyId))
            {
                ReleaseCurrentCancelationToken();
                AddIsBusy();
                try
                {

                    // The new token is created inline, so a later load or save cancels this logo
                    // fetch.
                    CompanyLogo = await VMService.DataService.SolmeLixDocumentServiceAPI.GetCompanyMaintainerLogo(_companyId, CreateCurrentCancelationToken());

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                    // A logo from the server switches uploads to confirm-before-override mode.
                    if (CompanyLogo != null)
                        _isAddMode = false;
            }
        }

        /// <summary>
        /// Reuses an existing indicator. The ProgressComplete handler removes it when the upload
        /// reports completion.
        /// </summary>
        private void CreateProgess()
        {
            if (ProgressBar == null)
            {
                ProgressBar = new ProgressIndicator();
                ProgressBar.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Uploads the picked file under its own file name, using a fresh shared token. A blank
        /// _logoFilePath, such as for a logo loaded from the server, means nothing is sent.
        /// </summary>
        private async Task SaveLogo()
        {
            if (!string.IsNullOrWhiteSpace(_logoFilePath))
            {
                // The file is checked again at save time. A file that is missing by then gives the
                // invalid-file alert and nothing is uploaded.
                if (File.Exists(_logoFilePath))
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // The progress indicator is created once and removed after the upload ends,
                    // whether it succeeded, failed or was cancelled.
                    CreateProgess();
                    {
                        try
                        {
                            await
                                VMService.DataService.DocumentService.UploadCompanyMaintainerLogo(_companyId,
                                    _logoFilePath, Path.GetFileName(_logoFilePath), ProgressBar, token);
                            // _uploaded is cleared only when the upload completes without an
                            // exception.
                            _uploaded = false;
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        catch (Exception)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to upload logo.");
                        }
                    }
                    // ProgressComplete may already have removed the indicator. CleanupProgess
                    // checks for null, so a second call does nothing.
                    CleanupProgess();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid file selected");
                }
            }
        }


        #endregion

        /// <summary>
        /// The loads read _companyId directly. Busy state wraps only the parallel loads, and the
        /// logo fetch manages its own.
        /// </summary>
        private async Task RefreshAsync(string parameter)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // All seven loads share one token, so the next Refresh or Save that releases it
            // cancels every load still running. Each load swallows OperationCanceledException, so
            // WhenAll finishes normally and the code below still runs on whatever data arrived.
            await System.Threading.Tasks.Task.WhenAll(GetDialogSystemDataAsync(token),
                      GetCompanyDataAsyc(token),
                      GetReasonForInclusionDataAsync(token),
                      GetReasonForPrimaryCategoryDataAsync(token),
                      GetSupplierCategory(token),
                      GetCompanyDetailTemplate(token),
                      GetMappedClientsListAsync(token));


            // Busy is dropped before the optional logo fetch, which raises and clears it again.
            RemoveIsBusy();

            // A logo passed in the parameter is kept as is. The server is asked only when none was
            // passed and the parameter says one exists.
            if (CompanyLogo == null)
            {
                if (IsLogoAvailable)
                {
                    await GetCompanyMaintainerLogo();
                }
                else
                {
                    CompanyLogo = null;
                }
            }

            // Replaces the full enum list set by the runtime constructor with the two supported
            // options.
            PreferredCommunicationList = new List<Enumeration.PreferredCommunication>() { Enumeration.PreferredCommunication.Email, Enumeration.PreferredCommunication.Fax };
            if (CompanyDetails != null)
            {
                // Only Email and Fax are offered. A stored key that matches neither leaves the
                // selection at the enum default that FirstOrDefault returns.
                SelectedPreferredCommunication = PreferredCommunicationList.FirstOrDefault(x => EnumsHelper.GetKeyValue(x) == CompanyDetails.CmpPreferredCom);
                // The handler is attached to whichever CompanyDetails instance is current after
                // the load.
                CompanyDetails.PropertyChanged += CompanyDetailsOnPropertyChanged;
            }
            // The reason is matched by description, ignoring case, because CmpReason stores the
            // description and not an id. No match gives null.
            if (_reasonsForInclusion != null && _reasonsForInclusion.Any() && CompanyDetails != null && !string.IsNullOrWhiteSpace(CompanyDetails.CmpReason))
                SelectedReason = _reasonsForInclusion.Where(x => string.Equals(x.AttributeDescription.ToLower(), CompanyDetails.CmpReason.ToLower())).FirstOrDefault();
            else
                SelectedReason = null;

            // The primary category is matched by exact identifier against VcId.
            if (PrimaryCategory != null && PrimaryCategory.Any() && CompanyDetails != null && !string.IsNullOrWhiteSpace(CompanyDetails.VcId))
                SelectedPrimaryCategory = PrimaryCategory.Where(x => string.Equals(x.Identifier, CompanyDetails.VcId)).FirstOrDefault();
            else
                SelectedPrimaryCategory = null;

            // Commands are re-evaluated against the freshly loaded CompanyDetails.
            RaiseCommandChanges();
            // This runs last, after the preferred communication, reason and primary category have
            // been written back into CompanyDetails by their selection handlers.
            if (CompanyDetails != null)
                CompanyDetails.SetStartMarkDirty();
        }

        /// <summary>
        /// Example: RFQ reference "R1" with invoice number "I1" shows only the RFQ field. All three
        /// detail values blank with reason "OTHER" shows the free-text field. All blank with any
        /// other reason sets IsHideField.
        /// </summary>
        private void SetInclusionDetailLabelText()
        {
            // The flags are mutually exclusive. An RFQ reference wins over an invoice number,
            // which wins over a note.
            IsShowOther = IsHideField = IsShowRFQ = IsShowInvoice = false;

            if (!string.IsNullOrWhiteSpace(CompanyDetails.CmpRfqreference))
            {
                IsShowRFQ = true;
            }
            else if (!string.IsNullOrWhiteSpace(CompanyDetails.CmpInvoiceNo))
            {
                IsShowInvoice = true;
            }
            else if(!string.IsNullOrWhiteSpace(CompanyDetails.CmpNote))
            {
                IsShowOther = true;
            }
            // With no stored detail, "Other" (ignoring case) still shows the free-text field. Any
            // other reason hides the field.
            if (string.IsNullOrWhiteSpace(CompanyDetails.CmpRfqreference) && string.IsNullOrWhiteSpace(CompanyDetails.CmpInvoiceNo) && string.IsNullOrWhiteSpace(CompanyDetails.CmpNote))
            {
                if (!string.IsNullOrWhiteSpace(CompanyDetails.CmpReason) && string.Equals(CompanyDetails.CmpReason.ToLower(), "Other".ToLower()))
                {
                    IsShowOther = true;
                }
                else
                {
                    IsHideField = true;
                }
            }

        }
 
        /// <summary>
        /// Maps a reason key to its detail field by comparing it, lowercased, with the key values
        /// of Other, INV and PURCH. For example, passing INV's key shows the invoice field.
        /// </summary>
        private void EnableTextBoxToInput(string id)
        {
            IsShowOther = IsShowRFQ = IsShowInvoice = IsHideField = false;

            // A blank id leaves all four flags false.
            if (!string.IsNullOrWhiteSpace(id))
            {
                if (id.ToLower() == EnumsHelper.GetKeyValue(Enumeration.ReasonForInclusion.Other).ToLower())
                {
                    IsShowOther = true;
                }
                else if (id.ToLower() == EnumsHelper.GetKeyValue(Enumeration.ReasonForInclusion.INV).ToLower())
                {
                    IsShowInvoice = true;
                }
                else if (id.ToLower() == EnumsHelper.GetKeyValue(Enumeration.ReasonForInclusion.PURCH).ToLower())
                {
                    IsShowRFQ = true;
                }
                else
                {
                    // A reason that is not Other, INV or PURCH shows no detail field at all.
                    IsShowOther = IsShowRFQ = IsShowInvoice = IsHideField = false;
                }
            }
        }

        private async Task GetReasonForInclusionDataAsync(CancellationToken token)
        {
            // Reasons, countries and primary categories are loaded once. Later refreshes keep the
            // cached lists.
            if (ReasonForInclusion == null)
            {
                List<TableAttribute> result = null;
                try
                {
                    // Requests the attributes of one table only, the reason-of-inclusion list.
                    result =await VMService.DataService.SSSharedAPI.GetTableAttributesForTableList(new List<string>(){"ViXReasonOfInclusion"}, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (result != null)
                {
                    ReasonForInclusion = result;
                }
            }
        }

        /// <summary>
        /// Primary categories are fetched only while the cached list is null. This call takes no
        /// token, so the shared cancellation does not reach it.
        /// </summary>
        private async Task GetReasonForPrimaryCategoryDataAsync(CancellationToken token)
        {
            if (PrimaryCategory == null)
            {
                List<Lookup> result = null;

                try
                {
                    result = await VMService.DataService.ShipsureMaintainerService.GetAllVettingCategory(false);
                }
                catch (OperationCanceledException)
                {
                }
                if (result != null)
                {
                    PrimaryCategory = result;
                }
            }

        }

        /// <summary>
        /// Returns the service's template list for a category. Cancellation returns the empty list
        /// created above, and a null from the service passes through to the caller.
        /// </summary>
        private async Task<List<VettingDefaultTemplate>> GetTemplatesAsync(string categoryId)
        {
            var data = new List<VettingDefaultTemplate>();
            try
            {
                data = await VMService.DataService.ShipsureMaintainerService.GetTemplateListByCategoryId(categoryId);
            }
            catch (OperationCanceledException)
            { }

            return data;
        }

      
        /// <summary>
        /// Runs synchronously from the SelectedPrimaryCategory setter up to the template await. The
        /// rest finishes after the setter has returned.
        /// </summary>
        private async void OnSelectedCategoryChanged()
        {
          
            if (CompanyDetails != null)
            {
                // Example: an accessible category keeps the current PucId. An inaccessible or null
                // category sets it to null.
                CompanyDetails.VcId = SelectedPrimaryCategory != null ? SelectedPrimaryCategory.Identifier : null;
                // Switching to an inaccessible or null primary category clears the supplier
                // category. This keeps the validation rule above consistent.
                CompanyDetails.PucId = (SelectedPrimaryCategory != null && SelectedPrimaryCategory.IsAccessible == true) ? CompanyDetails.PucId : null;
            }
            if (SelectedPrimaryCategory != null)
            {
                var selectedCategory = SelectedPrimaryCategory;
                var documentTemplates = new List<VettingDefaultTemplate>();
             
                
                // Only a selected category triggers a template fetch. Clearing the selection
                // leaves the template list as it was.
                documentTemplates = await GetTemplatesAsync(SelectedPrimaryCategory.Identifier);

                // available templates 
              
                if (!IsDocumentTemplateDisabled)
                {
                    DocumentTemplateDetails = documentTemplates != null && documentTemplates.Any() ? documentTemplates : new List<VettingDefaultTemplate>();
                    // An empty template list selects a new blank template instead of null.
                    // SaveComapnyDetailTemplate then sends tags with empty values.
                    SelectedDocumentTemplate = DocumentTemplateDetails != null && DocumentTemplateDetails.Any() ? DocumentTemplateDetails.FirstOrDefault() : new VettingDefaultTemplate();
                     
                }
            }
        }

        /// <summary>
        /// Writes the description, not an id, into CmpReason. RefreshAsync relies on this when it
        /// matches the reason by description.
        /// </summary>
        private void OnSelectedReasonhanged()
        {
            if (CompanyDetails != null)
            {
                CompanyDetails.CmpReason = SelectedReason != null ? SelectedReason.AttributeDescription : null;
            }
        }

        /// <summary>
        /// Opens the vessel listing item for the given id through module navigation.
        /// </summary>
        private void ShowVesselDetails(string vesselID)
        {
            if (!string.IsNullOrWhiteSpace(vesselID))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselID);
            }
        }

        /// <summary>
        /// The dialog receives this tab's navigation context and company id, and it reports back
        /// through OnMappedClientListSave.
        /// </summary>
        private void OpenClientMappingDialog()
        {
            VMService.ModuleNavigationService.Common.NavigateClientMappingDialog(NavigationContext, _companyId, OnMappedClientListSave);
        }

        private bool CanOpenClientMappingDialog()
        {
            // The dialog can be opened only while no mapping result is pending. Refresh and a
            // successful save reset the pending mapping to null.
            return clientMappingList == null;
        }

        /// <summary>
        /// Unlike countries and reasons, supplier categories are fetched again on every refresh.
        /// </summary>
        private async Task GetSupplierCategory(CancellationToken token)
        {
            List<Lookup> response = null;
           
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierCategory(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

            if (response != null)
            {
                // The collection is bound to the navigation context. On failure or cancellation it
                // is still created empty rather than left null.
                SupplierCategory = new SpecialisedObservableCollection<Lookup>(NavigationContext, response);
            }
            else
            {
                SupplierCategory = new SpecialisedObservableCollection<Lookup>(NavigationContext);
            }

        }

        /// <summary>
        /// Reads the template assignment for an existing company. With a blank _companyId, response
        /// stays null, so only _cmpID is reset and the current template selection is left as it
        /// was.
        /// </summary>
        private async Task GetCompanyDetailTemplate(CancellationToken token)
        {
            CompanyDetailTemplateResponse response = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_companyId))
                    response =
                    await VMService.DataService.VCompanyAPI.GetCompanyTemplateDetailsByCmpId(_companyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // This id from the template service is sent back as companyId when saving the
                // template. It is null when no template record exists.
                _cmpID = response.companyId;
                // A template counts as assigned only when a non-empty documentTemplateId tag
                // exists. The templateName tag is optional and defaults to an empty string.
                if (response.tags != null && response.tags.Any(x => x.key == "documentTemplateId" && !string.IsNullOrEmpty(x.value)))
                {
                    IsDocumentTemplateDisabled = true;
                    // Example: tags holding only documentTemplateId "T1" give a template with id
                    // T1 and an empty name.
                    var documentTemplate = new VettingDefaultTemplate() { TemplateId = response.tags.FirstOrDefault(x => x.key == "documentTemplateId").value, TemplateName = response.tags.FirstOrDefault(x => x.key == "templateName") != null ? response.tags.FirstOrDefault(x => x.key == "templateName").value : string.Empty };
                    DocumentTemplateDetails = new List<VettingDefaultTemplate>() { documentTemplate };
                    SelectedDocumentTemplate = DocumentTemplateDetails.FirstOrDefault();
                }
                else
                {
                    // Without an assigned template, the list is cleared and selection is allowed
                    // again. A later category choice refills it.
                    IsDocumentTemplateDisabled = false;
                    DocumentTemplateDetails = null;
                    SelectedDocumentTemplate = null;
                }
            }
            else
            {
                _cmpID = null;
            }

        }


        #endregion

        #region Overrides
        /// <summary>
        /// Sets permissions and copies the parameter into fields, then starts RefreshAsync. A null
        /// parameter keeps the previous company id, logo flags and vessel flag.
        /// </summary>
        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            // Edit mode depends only on the parameter carrying a non-blank CmpId. Edit and add
            // modes check different permission keys.
            IsEdit = parameter != null && parameter.Entity != null && !string.IsNullOrWhiteSpace(parameter.Entity.CmpId);
            if (IsEdit)
                CanEditCompanyDetails = VMService.ModuleService.GetSecurityKey(null, "7C891ABA-8E0C-4888-B02A-E25DF5F1BE95").Permission;
            else
            {
                CanEditCompanyDetails = VMService.ModuleService.GetSecurityKey("ProcurementMaintenance", "20EBC4D4-547F-427B-8034-E2A185A323B7").Permission;
            }

            // Every refresh starts with no pending client mappings.
            clientMappingList = null;

            // Read on every refresh, independent of edit or add mode.
            IsAllowSetupDetailsToEdit = VMService.ModuleService.GetSecurityKey(null, "F0B7D854-B6F7-4BC7-BC2D-64CBE97D2BA9").Permission;
            if (parameter != null)
            {
                if (parameter.Entity != null)
                {
                    // The parameter is remembered only when it carries an entity. Cancel reloads
                    // with this remembered value.
                    _currentParameter = parameter;
                    _companyId = parameter.Entity.CmpId;
                    CallSetURL(parameter);
                }
                IsLogoAvailable = parameter.IsLogoAvailable;
                // The logo is replaced even with null. A null logo lets RefreshAsync fetch it from
                // the server when IsLogoAvailable is set.
                CompanyLogo = parameter.CompanyLogo;
                IsEVESSServiceSelected = parameter.IsVesselServiceSelected;
            }

            // Cancel and upload depend on the permissions just read, so their CanExecute is raised
            // here. The other commands are raised after the load.
            RaiseCanExcecuteCommandChanges();
            // Not awaited, so Refresh returns while the loads run, and busy state covers the wait.
            RefreshAsync(_companyId);
        }

        #region knockout
        /// <summary>
        /// Each time the tab is selected, CallSetURL runs again for the remembered entity before
        /// the base handling.
        /// </summary>
        protected override void OnSelected()
        {
            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                CallSetURL(_currentParameter);
            }
            base.OnSelected();
        }
        #endregion

        /// <summary>
        /// Validation depends entirely on CompanyDetails and its registered rules, including the
        /// supplier-category rule.
        /// </summary>
        public override bool Validate()
        {
            return CompanyDetails.Validate();
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Unsubscribes before dropping the indicator, so a late ProgressComplete from the old
        /// indicator cannot reach this view model.
        /// </summary>
        private void CleanupProgess()
        {
            if (ProgressBar != null)
            {
                ProgressBar.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                ProgressBar = null;
            }
        }
        /// <summary>
        /// CompanyDetails is cleaned up through its own Cleanup before being dropped. Lists are
        /// cleared before being released.
        /// </summary>
        public override void Cleanup()
        {
            if (CompanyLogo != null)
                CompanyLogo = null;

            if (_countryList != null)
            {
                _countryList.Clear();
                _countryList = null;
            }

            if (_preferredCommunicationList != null)
            {
                _preferredCommunicationList.Clear();
                _preferredCommunicationList = null;
            }

            if (_companyDetails != null)
            {
                _companyDetails.Cleanup();
                _companyDetails = null;
            }

            if (_reasonsForInclusion != null)
            {
                _reasonsForInclusion.Clear();
                _reasonsForInclusion = null;
            }

            if (PrimaryCategory != null)
            {
                PrimaryCategory.Clear();
                PrimaryCategory = null;
            }

            if (_supplierCategory != null)
            {
                _supplierCategory.Cleanup();
                _supplierCategory = null;
            }

            if (_documentTemplateDetails != null)
            {
                _documentTemplateDetails.Clear();
                _documentTemplateDetails = null;
            }

            if (MappedClientsList != null)
            {
                MappedClientsList.Clear();
                MappedClientsList = null;
            }
            #region Cleanup Progress
            CleanupProgess();
            #endregion

            #region Command Cleanup
            // Nulling these fields means a getter read after Cleanup builds a new command.
            _saveCommand = null;
            _cancelCommand = null;
            _uploadLogoCommand = null;
            _removeLogoCommand = null;
            #endregion

            _currentParameter = null;
            _selectedReason = null;
            _selectedPrimaryCategory = null;
            _showVesselDetailsCommand = null;
            _selectedDocumentTemplate = null;

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion
        #endregion

        /// <summary>
        /// Each property setter below raises its change notification even when the value is
        /// unchanged.
        /// </summary>
        public List<Lookup> CountryList
        {
            get { return _countryList; }
            set
            {
                _countryList = value;
                RaisePropertyChanged(() => CountryList);
            }
        }

        public bool CanEditCompanyDetails
        {
            get { return _canEditCompanyDetails; }
            set
            {
                _canEditCompanyDetails = value;
                RaisePropertyChanged(() => CanEditCompanyDetails);
            }
        }

        public List<Enumeration.PreferredCommunication> PreferredCommunicationList
        {
            get { return _preferredCommunicationList; }
            set
            {
                _preferredCommunicationList = value;
                RaisePropertyChanged(() => PreferredCommunicationList);
            }
        }

        public Enumeration.PreferredCommunication? SelectedPreferredCommunication
        {
            get { return _selectedPreferredCommunication; }
            set
            {
                _selectedPreferredCommunication = value;
                RaisePropertyChanged(() => SelectedPreferredCommunication);
            }
        }

        /// <summary>
        /// The parameterless constructor's handler listens for this property name. Replacing the
        /// instance there re-evaluates the save, remove-logo and mapping commands.
        /// </summary>
        public CompanyMainViewModel CompanyDetails
        {
            get { return _companyDetails; }
            set
            {
                _companyDetails = value;
                RaisePropertyChanged(() => CompanyDetails);
            }
        }

        public string ImagePath
        {
            get { return _imagePath; }
            set
            {
                _imagePath = value;
                RaisePropertyChanged(() => ImagePath);
            }
        }

        /// <summary>
        /// Setting this does not re-evaluate RemoveLogoCommand by itself. Callers raise command
        /// changes where it matters.
        /// </summary>
        public ImageSource CompanyLogo
        {
            get { return _companyLogo; }
            set
            {
                _companyLogo = value;
                RaisePropertyChanged(() => CompanyLogo);
            }
        }

        public bool IsLogoAvailable
        {
            get { return _isLogoAvailable; }
            set
            {
                _isLogoAvailable = value;
                RaisePropertyChanged(() => IsLogoAvailable);
            }
        }

        public bool IsShowOther
        {
            get { return _isShowOther; }
            set
            {
                _isShowOther = value;
                RaisePropertyChanged(() => IsShowOther);
            }
        }

        public bool IsShowInvoice
        {
            get { return _isShowInvoice; }
            set
            {
                _isShowInvoice = value;
                RaisePropertyChanged(() => IsShowInvoice);
            }
        }

        public bool IsShowRFQ
        {
            get { return _isShowRFQ; }
            set
            {
                _isShowRFQ = value;
                RaisePropertyChanged(() => IsShowRFQ);
            }
        }

        public bool IsHideField
        {
            get { return _isHideField; }
            set
            {
                _isHideField = value;
                RaisePropertyChanged(() => IsHideField);
            }
        }

        public bool IsAllowSetupDetailsToEdit
        {
            get { return _isAllowSetupDetailsToEdit; }
            set
            {
                _isAllowSetupDetailsToEdit = value;
                RaisePropertyChanged(() => IsAllowSetupDetailsToEdit);
            }
        }

        public bool IsEdit
        {
            get { return _isEdit; }
            set
            {
                _isEdit = value;
                RaisePropertyChanged(() => IsEdit);
            }
        }

        public List<Lookup> PrimaryCategory
        {
            get { return _primaryCategory; }
            set
            {
                _primaryCategory = value;
                RaisePropertyChanged(() => PrimaryCategory);
            }
        }

        public List<VettingDefaultTemplate> DocumentTemplateDetails
        {
            get { return _documentTemplateDetails; }
            set
            {
                _documentTemplateDetails = value;
                RaisePropertyChanged(() => DocumentTemplateDetails);
            }
        }

        public VettingDefaultTemplate SelectedDocumentTemplate
        {
            get { return _selectedDocumentTemplate; }
            set
            {
                _selectedDocumentTemplate = value;
                RaisePropertyChanged(() => SelectedDocumentTemplate);
            }
        }

        public SpecialisedObservableCollection<Lookup> SupplierCategory
        {
            get { return _supplierCategory; }
            set
            {
                _supplierCategory = value;
                RaisePropertyChanged(() => SupplierCategory);
            }
        }

        public bool IsEVESSServiceSelected
        {
            get { return _isEVESSServiceSelected; }
            set
            {
                _isEVESSServiceSelected = value;
                RaisePropertyChanged(() => IsEVESSServiceSelected);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        public bool IsDocumentTemplateDisabled
        {
            get { return _isDocumentTemplateDisabled; }
            set
            {
                _isDocumentTemplateDisabled = value;
                RaisePropertyChanged(() => IsDocumentTemplateDisabled);
            }
        }

        public List<Lookup> MappedClientsList
        {
            get { return _mappedClientsList; }
            set
            {
                _mappedClientsList = value;
                RaisePropertyChanged(() => MappedClientsList);
            }
        }

        /// <summary>
        /// After notifying, the setter runs OnSelectedCategoryChanged, which updates VcId and PucId
        /// and may load templates.
        /// </summary>
        public Lookup SelectedPrimaryCategory
        {
            get { return _selectedPrimaryCategory; }
            set
            {
                _selectedPrimaryCategory = value;
                RaisePropertyChanged(() => SelectedPrimaryCategory);
                OnSelectedCategoryChanged();
            }
        }

        /// <summary>
        /// After notifying, the setter copies the reason's description into CmpReason.
        /// </summary>
        public TableAttribute SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                _selectedReason = value;
                RaisePropertyChanged(() => SelectedReason);
                OnSelectedReasonhanged();
            }
        }

        public ProgressIndicator ProgressBar
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => ProgressBar);
            }
        }

        /// <summary>
        /// Raised by the indicator at the end of an upload. It removes the indicator before
        /// SaveLogo's own cleanup call.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        public List<TableAttribute> ReasonForInclusion
        {
            get { return _reasonsForInclusion; }
            set
            {
                _reasonsForInclusion = value;
                RaisePropertyChanged(() => ReasonForInclusion);
            }
        }

        private bool CanCancel()
        {
            return CanSave();
        }

        /// <summary>
        /// Both the permission read in Refresh and a loaded entity are needed. Refresh raises this
        /// command's CanExecute after reading the permission.
        /// </summary>
        private bool CanUpload()
        {
            return CanEditCompanyDetails && CompanyDetails != null;
        }

        /// <summary>
        /// Edits inside the company details re-evaluate the save, cancel and logo commands.
        /// </summary>
        private void CompanyDetailsOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
    }
}
