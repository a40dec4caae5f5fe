/*
 * Wraps a LandingFormDetail entity as an editable view model for a landing or receiving form.
 * Wrapper properties write straight to the entity, mark the form dirty on a real change and raise
 * change notifications, and ExecuteSave sends the entity to the vessel PMS service. Port calls are
 * linked through a navigation dialog or messenger messages, and each selection rebuilds a port
 * header view model from the chosen report. Company contact details are fetched on demand, cached
 * per role and copied to the clipboard as formatted text. Attachments and the free-text freight
 * and supplier company details are child view models held here, and Cleanup releases them along
 * with message registrations and callbacks.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.LandingForm;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LandingFormDetailViewModel : BaseEntityWrapper<LandingFormDetail>
    {
        /// <summary>
        /// Does no work of its own and relies on the base class's parameterless constructor, so
        /// whether Entity is set depends on the base class. While Entity is null every
        /// Entity-backed wrapper getter returns null and every wrapper setter does nothing.
        /// </summary>
        public LandingFormDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingFormDetailViewModel(LandingFormDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingFormDetailViewModel(LandingFormDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingFormDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingFormDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LandingFormDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Plain public delegate fields rather than events: assigning with = replaces any handler
        /// set earlier, and each is invoked behind a null check, so an unset callback is simply
        /// skipped. ExternalChanges is raised through RaiseExternalChanges, which is also handed to
        /// the freight and supplier company detail view models built in this class, so edits inside
        /// them reach the same listener.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Invoked only by RaiseReceivedDateChanged. The ReceivedDate setter calls the partial
        /// OnReceivedDateChanged hook instead, so this fires when RaiseReceivedDateChanged is
        /// called and not merely because the date was set.
        /// </summary>
        public Action ReceivedDateChanged;

        /// <summary>
        /// Each receives the new flag value after the matching property has really changed:
        /// NotInCompanyListChanged from OnNotInCompanyListChanged, SupplierNotInCompanyListChanged
        /// from OnSupplierNotInCompanyListChanged, and SameAsLandingDetailsChanged from the
        /// SameAsLandingDetails setter.
        /// </summary>
        public Action<bool> NotInCompanyListChanged;
        public Action<bool> SupplierNotInCompanyListChanged;
        public Action<bool> SameAsLandingDetailsChanged;
        /// <summary>
        /// Invoked after the linked landing port call id, the landed-with company id or the
        /// landed-with company name changes, so a listener can refresh anything derived from those
        /// three values.
        /// </summary>
        public Action OnLandingPortAndCompanyDetailsChanged;

        /// <summary>
        /// Cached company details for each role, filled by the matching Get...CompanyDetailsAsync
        /// method and read by the copy commands. A non-null value lets the next copy skip the
        /// fetch. The landed-with, forwarding and supplier caches are cleaned up and nulled by
        /// their Cleanup helpers.
        /// </summary>
        private CompanyEntityDetailsViewModel _landedWithCompanyDetails, _forwardingCompanyDetails, _supplierCompanyDetails, _receivingCompanyDetails;
        /// <summary>
        /// Headers for the linked landing and receiving port calls. They are either built locally
        /// by SetPortHeader and SetReceivingPortHeader or loaded by GetPortHeaderDetails and
        /// GetReceivingPortHeaderDetails, and the set methods call Cleanup on the previous header
        /// before replacing it.
        /// </summary>
        private PortPlanningHeaderDetailViewModel _portHeader;
        private PortPlanningHeaderDetailViewModel _receivingPortHeader;
        /// <summary>
        /// Created by InitialiseAttachments and null before that and after Cleanup.
        /// UploadAttachments and IsAnyAttachmentDirty both check for null before use.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        /// <summary>
        /// Backed by fields rather than by Entity, so ExecuteSave, which sends only the entity,
        /// does not carry these values. ParentId is passed on as the parent when navigating to the
        /// copy-agent view.
        /// </summary>
        private string _responsiblePersonId;
        private string _parentId;
        private CompanyMainViewModel _forwardingCompany;
        /// <summary>
        /// Flags for the free-text company switches. Their setters run the change handlers only
        /// when Set reports a real change.
        /// </summary>
        private bool _notInCompanyList;
        private bool _sameAsLandingDetails;
        private CompanyMainViewModel _supplierCompany;
        private bool _supplierNotInCompanyList;
        /// <summary>
        /// Chooses the popup title in LinkPortCall and is not stored on Entity.
        /// </summary>
        private bool _isReceiveForm;
        /// <summary>
        /// Free-text company records for freight and supplier. They are wrapped at load by
        /// OnInitialised when the entity already has them, rebuilt or dropped by the not-in-list
        /// handlers, and cleaned up in Cleanup.
        /// </summary>
        private LandingFormCompanyDetailViewModel _freightCompanyDetails;
        private LandingFormCompanyDetailViewModel _supplierCompanyDetail;
        #region Context properties
        /// <summary>
        /// True when either the agent name or the company name has text. The same rule applies to
        /// the forwarding and supplier flags below.
        /// </summary>
        public bool HasLandedWithDetails => !string.IsNullOrWhiteSpace(LandedWithAgentName) || !string.IsNullOrWhiteSpace(LandedWithAgentCompanyName);

        /// <summary>
        /// Same rule as HasLandedWithDetails, applied to the forwarding agent and its company name;
        /// CanCopyForwardingCompanyDetails returns it directly.
        /// </summary>
        public bool HasForwardingDetails => !string.IsNullOrWhiteSpace(ForwardingAgentName) || !string.IsNullOrWhiteSpace(ForwardingAgentCompanyName);

        public bool HasSupplierDetails => !string.IsNullOrWhiteSpace(SupplierAgentName) || !string.IsNullOrWhiteSpace(SupplierAgentCompanyName);
        /// <summary>
        /// True when the loaded entity carries a supplier company record, whether or not that
        /// record is flagged deleted. OnInitialised uses it to wrap the record at load, and
        /// HasFreightEntity applies the same check to freight.
        /// </summary>
        public bool HasSupplierEntity => Entity != null && Entity.SupplierCompanyDetails != null;
        public bool HasFreightEntity => Entity != null && Entity.FreightCompanyDetails != null;
        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first access through ?? and cached in its backing field, so
        /// bindings get the same instance until Cleanup drops the cache. The four Get commands are
        /// built without a CanExecute predicate, so they can always run.
        /// </summary>
        private RelayCommand _getLandedWithCompanyDetailsCommand;
        public RelayCommand GetLandedWithCompanyDetailsCommand => _getLandedWithCompanyDetailsCommand
            ?? (_getLandedWithCompanyDetailsCommand = new RelayCommand(GetLandedWithCompanyDetails));
        private RelayCommand _getForwardingCompanyDetailsCommand;
        public RelayCommand GetForwardingCompanyDetailsCommand => _getForwardingCompanyDetailsCommand
            ?? (_getForwardingCompanyDetailsCommand = new RelayCommand(GetForwardingCompanyDetails));

        private RelayCommand _getSupplierCompanyDetailsCommand;
        public RelayCommand GetSupplierCompanyDetailsCommand => _getSupplierCompanyDetailsCommand
            ?? (_getSupplierCompanyDetailsCommand = new RelayCommand(GetSupplierCompanyDetails));

        private RelayCommand _getRecevingCompanyDetailsCommand;
        public RelayCommand GetReceivingCompanyDetailsCommand => _getRecevingCompanyDetailsCommand
            ?? (_getRecevingCompanyDetailsCommand = new RelayCommand(GetReceivingCompanyDetails));

        private RelayCommand _copyLandedWithDetailsCommand;
        /// <summary>
        /// The copy commands carry a CanExecute predicate, so a bound control is enabled only while
        /// the matching name or id check passes. RaiseCommandChanges requeries the landed-with,
        /// forwarding, supplier and agent copy commands.
        /// </summary>
        public RelayCommand CopyLandedWithDetailsCommand => _copyLandedWithDetailsCommand
            ?? (_copyLandedWithDetailsCommand = new RelayCommand(CopyLandedWithDetails, CanCopyLandedWithDetails));

        private RelayCommand _copyForwardingCompanyDetailsCommand;
        public RelayCommand CopyForwardingCompanyDetailsCommand => _copyForwardingCompanyDetailsCommand
            ?? (_copyForwardingCompanyDetailsCommand = new RelayCommand(CopyForwardingCompanyDetails, CanCopyForwardingCompanyDetails));

        private RelayCommand _copySupplierCompanyDetailsCommand;
        public RelayCommand CopySupplierCompanyDetailsCommand => _copySupplierCompanyDetailsCommand
            ?? (_copySupplierCompanyDetailsCommand = new RelayCommand(CopySupplierCompanyDetails, CanCopySupplierCompanyDetails));

        private RelayCommand _copyReceivingCompanyDetailsCommand;
        public RelayCommand CopyReceivingCompanyDetailsCommand => _copyReceivingCompanyDetailsCommand
            ?? (_copyReceivingCompanyDetailsCommand = new RelayCommand(CopyReceivingCompanyDetails, CanCopyReceivingCompanyDetails));

        /// <summary>
        /// Enabled only while a landing port call id is linked; see CanCopyAgentDetails.
        /// </summary>
        private RelayCommand _copyAgentDetailCommand;
        public RelayCommand CopyAgentDetailCommand => _copyAgentDetailCommand
            ?? (_copyAgentDetailCommand = new RelayCommand(CopyAgentDetails, CanCopyAgentDetails));

        /// <summary>
        /// Both link commands need a vessel id, because the dialog is opened for that vessel.
        /// </summary>
        private RelayCommand _linkPortCallCommand;
        public RelayCommand LinkPortCallCommand => _linkPortCallCommand
            ?? (_linkPortCallCommand = new RelayCommand(LinkPortCall, CanLinkPortCall));

        private RelayCommand _linkReceivingPortCommand;
        public RelayCommand LinkReceivingPortCommand => _linkReceivingPortCommand
            ?? (_linkReceivingPortCommand = new RelayCommand(LinkReceivingPort, CanLinkReceivingPort));

        #endregion

        /// <summary>
        /// Saving goes through the vessel PMS service. The token lets the base class cancel an
        /// in-flight save.
        /// </summary>
        protected override async Task<UpdateResponse<LandingFormDetail>> ExecuteSave(LandingFormDetail entity, System.Threading.CancellationToken token)
            => await VMService.DataService.VesselPMSService.AddEditLandingFormDetail(entity, token);

        /// <summary>
        /// Requeries CanExecute for the landed-with, forwarding, agent and supplier copy commands,
        /// then lets the base class refresh its own commands. It is called after every company
        /// fetch, after either port call is set and after the landed-with company id changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Commands that were never created are skipped, so refreshing does not build them
            // through the lazy getters.
            if (_copyForwardingCompanyDetailsCommand != null)
                CopyForwardingCompanyDetailsCommand.RaiseCanExecuteChanged();

            if (_copyLandedWithDetailsCommand != null)
                CopyLandedWithDetailsCommand.RaiseCanExecuteChanged();

            if (_copyAgentDetailCommand != null)
                CopyAgentDetailCommand.RaiseCanExecuteChanged();

            if (_copySupplierCompanyDetailsCommand != null)
                CopySupplierCompanyDetailsCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Virtual, so a derived class can replace or extend the rules; OnInitialised calls it
        /// once. The validator returns an empty string when the value is valid and the message
        /// otherwise, so a description of "   " gives "Description cannot be blank."
        /// </summary>
        protected virtual void CreateValidations()
        {
            // Description is required. Whitespace-only text counts as blank.
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
        }
        /// <summary>
        /// Handlers are attached before Refresh, so changes raised by the initial load are
        /// observed.
        /// </summary>
        private void InitialiseAttachments()
        {
            // The parameters are built from the current LfdId and VesId. For an unsaved form
            // SourceId is therefore null until UploadAttachments writes the saved ids onto them.
            Attachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters());
            Attachments.OnDocumentCollectionChanged += OnDocumentCollectionChanged;
            Attachments.OnPropertyValuesChanged += OnPropertyValuesChanged;
            Attachments.Refresh();
        }
        private AttachmentParameters GetAttachmentParameters()
        {
            // Identifies the attachment set by document category, sub-module, source record and
            // vessel, together with a fixed EtxId value.
            return new AttachmentParameters
            {
                Category = DocumentCategory.LandingForm,
                DocumentSubModule = SubModule.LandingFormDetail,
                SourceId = LfdId,
                VesselId = VesId,
                EtxId = "GLAS00000154"
            };
        }
        /// <summary>
        /// Writes the given ids onto the attachment parameters before uploading, so new attachments
        /// attach to the saved record.
        /// </summary>
        public async Task UploadAttachments(string vesselId, string lfdId)
        {
            // With no attachments view model there is nothing to upload, and the task completes at
            // once. When Parameters is null the ids still reach the upload through its arguments.
            if (_attachments != null)
            {
                if (_attachments.Parameters != null)
                {
                    _attachments.Parameters.SourceId = lfdId;
                    _attachments.Parameters.VesselId = vesselId;
                }
                await _attachments.UploadAttachments(vesselId, lfdId, DocumentCategory.LandingForm);
            }
        }
        /// <summary>
        /// Counts as dirty if the collection itself or any single attachment is dirty. With no
        /// attachments view model, this is false.
        /// </summary>
        public bool IsAnyAttachmentDirty() => _attachments != null && (_attachments.IsDirty || _attachments.Any(attachment => attachment.IsDirty));
       
        /// <summary>
        /// Each of these four command handlers starts the matching async fetch and discards the
        /// task, so the command returns at once while the busy count is kept inside the fetch. The
        /// caller does not wait for the fetch to finish.
        /// </summary>
        private void GetLandedWithCompanyDetails()
        {
            _ = GetLandedWithCompanyDetailsAsync();
        }

        private void GetForwardingCompanyDetails()
        {
            _ = GetForwardingCompanyDetailsAsync();
        }

        private void GetSupplierCompanyDetails()
        {
            _ = GetSupplierCompanyDetailsAsync();
        }

        private void GetReceivingCompanyDetails()
        {
            _ = GetReceivingCompanyDetailsAsync();
        }

        /// <summary>
        /// A company's details can be copied once the form names its agent or company.
        /// </summary>
        private bool CanCopyLandedWithDetails()
        {
            return HasLandedWithDetails;
        }

        private bool CanCopyForwardingCompanyDetails()
        {
            return HasForwardingDetails;
        }

        private bool CanCopySupplierCompanyDetails()
        {
            return HasSupplierDetails;
        }

        /// <summary>
        /// Unlike the other three company checks, only the receiving company name is tested here,
        /// not an agent name.
        /// </summary>
        private bool CanCopyReceivingCompanyDetails()
        {
            return !string.IsNullOrWhiteSpace(ReceivingAgentCompanyName);
        }

        /// <summary>
        /// Agent details need a linked port call.
        /// </summary>
        private bool CanCopyAgentDetails()
        {
            return !string.IsNullOrWhiteSpace(PosId);
        }

        /// <summary>
        /// A port call can be linked once the form knows its vessel.
        /// </summary>
        private bool CanLinkPortCall()
        {
            return !string.IsNullOrWhiteSpace(VesId);
        }

        private bool CanLinkReceivingPort()
        {
            // Same rule as CanLinkPortCall, because the receiving port is also picked for the
            // form's vessel.
            return !string.IsNullOrWhiteSpace(VesId);
        }

        /// <summary>
        /// An attachment was added or removed, or one of its values changed: the form has unsaved changes.
        /// </summary>
        private void OnDocumentCollectionChanged()
        {
            // Uses the same AddConditionalIsDirty call that the wrapper setters make on a real
            // change, so attachment edits and field edits mark the form in the same way.
            AddConditionalIsDirty();
        }

        private void OnPropertyValuesChanged()
        {
            AddConditionalIsDirty();
        }

        /// <summary>
        /// Copies straight from the cache when landed-with details are already loaded, and
        /// otherwise fetches them first. If no company id is set, the fetch makes no service call,
        /// the cache stays null and nothing is copied, even though a name alone enabled the
        /// command.
        /// </summary>
        private void CopyLandedWithDetails()
        {
            if (_landedWithCompanyDetails != null)
                CopyCompanyDetailsToClipboard(LandedWithCompanyDetails, "Landed with company details copied to the clipboard.");
            else
                _ = CopyLandedWithDetailsAsync();
        }
        /// <summary>
        /// Awaits the fetch before copying, so the clipboard gets the freshly loaded details. If
        /// the fetch was cancelled the cache is still null, and the copy does nothing.
        /// </summary>
        private async Task CopyLandedWithDetailsAsync()
        {
            await GetLandedWithCompanyDetailsAsync();
            CopyCompanyDetailsToClipboard(LandedWithCompanyDetails, "Landed with company details copied to the clipboard.");
        }
        /// <summary>
        /// Forwarding counterpart of CopyLandedWithDetails: copies from the cache when it is
        /// filled, and otherwise fetches by ForwardingAgentCmpId and then copies.
        /// </summary>
        private void CopyForwardingCompanyDetails()
        {
            if (_forwardingCompanyDetails != null)
                CopyCompanyDetailsToClipboard(ForwardingCompanyDetails, "Forwarding company details copied to the clipboard.");
            else
                _ = CopyForwardingCompanyDetailsAsync();
        }
        private async Task CopyForwardingCompanyDetailsAsync()
        {
            await GetForwardingCompanyDetailsAsync();
            CopyCompanyDetailsToClipboard(ForwardingCompanyDetails, "Forwarding company details copied to the clipboard.");
        }
        /// <summary>
        /// Supplier and receiving counterparts of CopyLandedWithDetailsAsync, with the same
        /// fetch-then-copy order and the same silent outcome when nothing is loaded.
        /// </summary>
        private async Task CopySupplierCompanyDetailsAsync()
        {
            await GetSupplierCompanyDetailsAsync();
            CopyCompanyDetailsToClipboard(SupplierCompanyDetails, "Supplier company details copied to the clipboard.");
        }
        private async Task CopyReceivingCompanyDetailsAsync()
        {
            await GetReceivingCompanyDetailsAsync();
            CopyCompanyDetailsToClipboard(ReceivingCompanyDetails, "Receiving company details copied to the clipboard.");
        }
        /// <summary>
        /// Builds the text in a fixed order: name, address, town/state/postcode line, country, then
        /// labelled fax, mobile, telephone, telex, email, website and notes. A null company does
        /// nothing.
        /// </summary>
        private void CopyCompanyDetailsToClipboard(CompanyEntityDetailsViewModel company, string successMessage)
        {
            // Every part is optional. A value that is null, empty or whitespace is left out
            // together with its line break and label.
            System.Text.StringBuilder companyNameBuilder = new System.Text.StringBuilder();
            if (company != null)
            {
                if (!string.IsNullOrWhiteSpace(company.CmpName))
                    companyNameBuilder.Append(company.CmpName);
                // Tabs, line feeds and carriage returns are removed from the address rather than
                // replaced, so "1 Dock St\r\nLeith" is written as "1 Dock StLeith". Because each
                // later part begins with Environment.NewLine, a blank company name makes the text
                // start with a line break.
                if (!string.IsNullOrWhiteSpace(company.CmpAddr))
                    companyNameBuilder.Append(Environment.NewLine + System.Text.RegularExpressions.Regex.Replace(company.CmpAddr, @"\t|\n|\r", ""));
                // One line break is written before the town, state and postcode group if any of
                // them has a value, so those three share one line.
                if (!string.IsNullOrWhiteSpace(company.CmpTown) || !string.IsNullOrWhiteSpace(company.CmpState) || !string.IsNullOrWhiteSpace(company.CmpPostCode))
                    companyNameBuilder.Append(Environment.NewLine);
                // Each of town, state and postcode is followed by a space, so "Leith",
                // "Midlothian" and "EH6 7XX" give "Leith Midlothian EH6 7XX " with a trailing
                // space.
                if (!string.IsNullOrWhiteSpace(company.CmpTown))
                    companyNameBuilder.Append(company.CmpTown + " ");
                if (!string.IsNullOrWhiteSpace(company.CmpState))
                    companyNameBuilder.Append(company.CmpState + " ");
                if (!string.IsNullOrWhiteSpace(company.CmpPostCode))
                    companyNameBuilder.Append(company.CmpPostCode + " ");
                // The country is written from its description, and only when the Country object is
                // present and that description has text.
                if (company.Country != null && !string.IsNullOrWhiteSpace(company.Country.CntDesc))
                    companyNameBuilder.Append(Environment.NewLine + company.Country.CntDesc);
                // Each contact field goes on its own line after its label, so fax "0131 555"
                // becomes "Fax 0131 555", and the labels appear in the fixed order fax, mobile,
                // telephone, telex, email, website, notes.
                if (!string.IsNullOrWhiteSpace(company.CmpFax))
                    companyNameBuilder.Append(Environment.NewLine + "Fax " + company.CmpFax);
                if (!string.IsNullOrWhiteSpace(company.CmpMobile))
                    companyNameBuilder.Append(Environment.NewLine + "Mobile " + company.CmpMobile);
                if (!string.IsNullOrWhiteSpace(company.CmpTelephone))
                    companyNameBuilder.Append(Environment.NewLine + "Telephone " + company.CmpTelephone);
                if (!string.IsNullOrWhiteSpace(company.CmpTelex))
                    companyNameBuilder.Append(Environment.NewLine + "Telex " + company.CmpTelex);
                if (!string.IsNullOrWhiteSpace(company.CmpEmail))
                    companyNameBuilder.Append(Environment.NewLine + "Email " + company.CmpEmail);
                if (!string.IsNullOrWhiteSpace(company.CmpWww))
                    companyNameBuilder.Append(Environment.NewLine + "Website " + company.CmpWww);
                if (!string.IsNullOrWhiteSpace(company.CmpNote))
                    companyNameBuilder.Append(Environment.NewLine + "Notes " + company.CmpNote);
                // If every field is blank, nothing is copied and no alert is shown. The clipboard
                // keeps its previous content.
                if (!string.IsNullOrWhiteSpace(companyNameBuilder.ToString()))
                {
                    // Puts the text on the system clipboard through Windows Forms. The information
                    // alert is shown only after that call returns.
                    System.Windows.Forms.Clipboard.SetDataObject(companyNameBuilder.ToString());
                    VMService.DialogService.AlertOnUI(MessageType.Information, successMessage);
                }
            }
        }
        /// <summary>
        /// Supplier counterpart of CopyLandedWithDetails, using the SupplierCompanyDetails cache
        /// and SupplierAgentCmpId for the fetch.
        /// </summary>
        private void CopySupplierCompanyDetails()
        {
            if (_supplierCompanyDetails != null)
                CopyCompanyDetailsToClipboard(SupplierCompanyDetails, "Supplier company details copied to the clipboard.");
            else
                _ = CopySupplierCompanyDetailsAsync();
        }
        /// <summary>
        /// Receiving counterpart of CopyLandedWithDetails, using the ReceivingCompanyDetails cache
        /// and ReceivingAgentCmpId for the fetch.
        /// </summary>
        private void CopyReceivingCompanyDetails()
        {
            if (_receivingCompanyDetails != null)
                CopyCompanyDetailsToClipboard(ReceivingCompanyDetails, "Receiving company details copied to the clipboard.");
            else
                _ = CopyReceivingCompanyDetailsAsync();
        }
        /// <summary>
        /// Loads the forwarding agent's company details once and caches them in
        /// ForwardingCompanyDetails. It follows the same pattern as the other three company
        /// fetches.
        /// </summary>
        public async Task GetForwardingCompanyDetailsAsync()
        {
            // The busy count goes up first, so the busy state covers the whole method, including
            // the cache check that may skip the service call.
            AddIsBusy();
            // Stays null when no call is made, when the call is cancelled or when the service
            // returns nothing. In each of those cases the cache is left as it was.
            CompanyEntityDetails company = null;
            // The current token is released and a fresh one is created before the fetch, so a
            // fetch started earlier under that token is no longer the one being tracked.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The service is only called when there is a company id and no details are cached
                // yet. Changing the landed-with company id clears the cache, which forces a
                // reload.
                if (!string.IsNullOrWhiteSpace(ForwardingAgentCmpId) && ForwardingCompanyDetails == null)
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(ForwardingAgentCmpId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy count is released in finally so it balances AddIsBusy even on
                // cancellation or error.
                RemoveIsBusy();
            }
            // A result is wrapped in a view model bound to this form's navigation context, and
            // assigning it through the property raises PropertyChanged for bound views.
            if (company != null)
                ForwardingCompanyDetails = new CompanyEntityDetailsViewModel(company, NavigationContext);
            // The copy commands depend on whether details are loaded, so their CanExecute is
            // refreshed after every attempt.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Supplier version of the forwarding fetch: it is looked up by SupplierAgentCmpId, is
        /// skipped when SupplierCompanyDetails is already filled, and caches into that property.
        /// </summary>
        public async Task GetSupplierCompanyDetailsAsync()
        {
            AddIsBusy();
            CompanyEntityDetails company = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(SupplierAgentCmpId) && SupplierCompanyDetails == null)
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(SupplierAgentCmpId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (company != null)
                SupplierCompanyDetails = new CompanyEntityDetailsViewModel(company, NavigationContext);
            RaiseCommandChanges();
        }
        /// <summary>
        /// Receiving version of the forwarding fetch: it is looked up by ReceivingAgentCmpId and
        /// cached in ReceivingCompanyDetails, and it is skipped when that cache is already filled.
        /// </summary>
        public async Task GetReceivingCompanyDetailsAsync()
        {
            AddIsBusy();
            CompanyEntityDetails company = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(ReceivingAgentCmpId) && ReceivingCompanyDetails == null)
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(ReceivingAgentCmpId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (company != null)
                ReceivingCompanyDetails = new CompanyEntityDetailsViewModel(company, NavigationContext);
            RaiseCommandChanges();
        }
        /// <summary>
        /// Landed-with version of the forwarding fetch. Its cache is also cleared by
        /// OnLandedWithAgentCmpIdChanged, so a new company id leads to a fresh lookup the next time
        /// details are needed.
        /// </summary>
        public async Task GetLandedWithCompanyDetailsAsync()
        {
            AddIsBusy();
            CompanyEntityDetails company = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(LandedWithAgentCmpId) && LandedWithCompanyDetails == null)
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(LandedWithAgentCmpId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (company != null)
                LandedWithCompanyDetails = new CompanyEntityDetailsViewModel(company, NavigationContext);
            RaiseCommandChanges();
        }
        /// <summary>
        /// Links the form to the chosen landing port call and rebuilds PortHeader from it. A null
        /// selection unlinks it.
        /// </summary>
        public void SetPortHeader(PortPlanningReportViewModel selectedPort)
        {
            // The link is cleared first, so a null selection leaves the form with no landing port
            // call. Port id, port name and country are only overwritten when a port is given.
            PosId = null;
            LandingDate = null;
            // Any previous header view model is cleaned up before it is replaced or dropped.
            if (_portHeader != null)
            {
                _portHeader.Cleanup();
                _portHeader = null;
            }
            if (selectedPort != null)
            {
                // Because PosId was just cleared, choosing the same port call again still makes
                // two real changes, to null and back. The form is marked dirty and OnPosIdChanged
                // runs twice.
                PosId = selectedPort.PosId;
                LandingDate = selectedPort.EospDate;
                LandingPortId = selectedPort.PortId;
                LandingPortName = selectedPort.PortName;
                // CountryName receives the report's country code, which is also the value written
                // to the header's CountryCode.
                CountryName = selectedPort.CountryCode;
                // Builds the header locally from the selected report instead of fetching it from
                // the port planning service. Event lists are copied, and empty ones are stored as
                // null.
                PortHeader = new PortPlanningHeaderDetailViewModel(new EvraTo.Contracts.Custom.PortPlanning.PortPlanningHeaderDetail
                {
                    ActivityId = selectedPort.ActivityId,
                    ActivityName = selectedPort.ActivityName,
                    CharterCompanyCode = selectedPort.CharterCompanyCode,
                    CharterId = selectedPort.CharterId,
                    CharterNumber = selectedPort.CharterNumber,
                    CharterType = selectedPort.CharterType,
                    CharterVessel = selectedPort.CharterVessel,
                    CharterVoyage = selectedPort.CharterVoyage,
                    CountryCode = selectedPort.CountryCode,
                    StartDate = selectedPort.EospDate,
                    EndDate = selectedPort.EtdDate,
                    EventCodes = selectedPort.Entity != null && selectedPort.Entity.EventCodes != null && selectedPort.Entity.EventCodes.Any() ? selectedPort.Entity.EventCodes.ToList() : null,
                    EventDates = selectedPort.Entity != null && selectedPort.Entity.EventDates != null && selectedPort.Entity.EventDates.Any() ? selectedPort.Entity.EventDates.ToList() : null,
                    Events = selectedPort.Entity != null && selectedPort.Entity.Events != null && selectedPort.Entity.Events.Any() ? selectedPort.Entity.Events.ToList() : null,
                    HasPortAgent = selectedPort.HasPortAgent,
                    HasPortAlert = selectedPort.HasPortAlert,
                    IsEditable = selectedPort.IsEditable,
                    PortId = selectedPort.PortId,
                    PortName = selectedPort.PortName,
                    PosId = selectedPort.PosId,
                    VesselId = selectedPort.VesselId,
                    NumberOfAgents = selectedPort.NumberOfAgents,
                }, NavigationContext);
            }
            // Selecting a landing port call also passes the same selection to the receiving-port
            // handler.
            OnSelectedReceivingPortCallChanged(selectedPort);
            // The receiving handler ignores null, so a null landing selection leaves the receiving
            // link as it was. This refresh then requeries CanCopyAgentDetails, which depends on
            // the PosId just set or cleared.
            RaiseCommandChanges();
        }


        /// <summary>
        /// Reloads the landing header from the port planning service with the current cancellation
        /// token, rather than creating a new one as the company fetches do. A cancelled or empty
        /// lookup keeps the existing header.
        /// </summary>
        public async Task GetPortHeaderDetails()
        {
            AddIsBusy();
            EvraTo.Contracts.Custom.PortPlanning.PortPlanningHeaderDetail result = null;
            try
            {
                // Without both a vessel id and a port call id there is nothing to look up, and the
                // current header is kept.
                if (!string.IsNullOrWhiteSpace(VesId) && !string.IsNullOrWhiteSpace(PosId))
                    result = await VMService.DataService.PortPlanningService.GetPortHeaderDetails(PosId, VesId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
                PortHeader = new PortPlanningHeaderDetailViewModel(result, NavigationContext);
        }
        /// <summary>
        /// Receiving counterpart of GetPortHeaderDetails, keyed by ReceivingPosId and writing
        /// ReceivingPortHeader. It needs both VesId and ReceivingPosId.
        /// </summary>
        public async Task GetReceivingPortHeaderDetails()
        {
            AddIsBusy();
            EvraTo.Contracts.Custom.PortPlanning.PortPlanningHeaderDetail result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(VesId) && !string.IsNullOrWhiteSpace(ReceivingPosId))
                    result = await VMService.DataService.PortPlanningService.GetPortHeaderDetails(ReceivingPosId, VesId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
                ReceivingPortHeader = new PortPlanningHeaderDetailViewModel(result, NavigationContext);
        }
        /// <summary>
        /// Landing and receiving headers are fetched concurrently. Each one sets its own property
        /// when it returns.
        /// </summary>
        public async Task GetPortHeaders()
        {
            // Both tasks start before either is awaited, so the busy count rises twice and falls
            // as each one finishes. If either throws, Task.WhenAll surfaces the exception after
            // both have completed.
            await Task.WhenAll(GetPortHeaderDetails(), GetReceivingPortHeaderDetails());
        }
        protected void RaiseExternalChanges()
        {
            // The null-conditional invoke does nothing when no handler is set, including after
            // Cleanup has cleared the delegate.
            ExternalChanges?.Invoke();
        }
        /// <summary>
        /// Joins forename, surname and rank, adding a space only between two names and ", " only
        /// before a rank that follows a name. For example, forename "Ann", surname "Lee" and rank
        /// "Master" give "Ann Lee, Master", while a rank alone gives "Master". The middle name is
        /// not used.
        /// </summary>
        private string GetCrewNameWithRank()
        {
            string crewName = string.Empty;
            if (!string.IsNullOrWhiteSpace(CrewForeName))
                crewName += CrewForeName;
            if (!string.IsNullOrWhiteSpace(CrewForeName) && !string.IsNullOrWhiteSpace(CrewSurname))
                crewName += " ";
            if (!string.IsNullOrWhiteSpace(CrewSurname))
                crewName += CrewSurname;
            // The comma test looks at the name built so far, so a forename or surname made only of
            // whitespace adds nothing and the rank stands alone. Surname "Lee" with no forename or
            // rank gives "Lee".
            if (!string.IsNullOrWhiteSpace(crewName) && !string.IsNullOrWhiteSpace(CrewRankDescription))
                crewName += ", ";
            if (!string.IsNullOrWhiteSpace(CrewRankDescription))
                crewName += CrewRankDescription;
            return crewName;
        }

        /// <summary>
        /// Raised only if something has subscribed to it.
        /// </summary>
        private void RaiseReceivedDateChanged()
        {
            if (ReceivedDateChanged != null)
            {
                ReceivedDateChanged();
            }
        }
        private void CopyAgentDetails()
        {
            // PortActivityDetail is null when no header has been built or loaded yet, for example
            // while GetPortHeaders is still running after load, even though PosId alone enables
            // the command.
            CommonViewNavigationParameter navigationParameter = new CommonViewNavigationParameter
            {
                VesselId = VesId,
                PosId = PosId,
                PortId = LandingPortId,
                ParentId = ParentId,
                PortActivityDetail = PortHeader?.Entity,
            };
            // The copy-agent view receives only these identifiers and the header entity, and this
            // method reads nothing back from it.
            VMService.ModuleNavigationService.Common.NavigateToCopyAgentDetailView(NavigationContext, navigationParameter);
        }
        /// <summary>
        /// The popup title follows the form type. The selected call is passed back through
        /// OnPortCallSelected.
        /// </summary>
        private void LinkPortCall()
        {
            // ParentId here is this form's own ID, whereas CopyAgentDetails passes the separate
            // ParentId property.
            LandingFormNavigationParameter navigationParameter = new LandingFormNavigationParameter
            {
                VesselId = VesId,
                ParentId = ID,
                PopupTitle = IsReceiveForm ? "Select Receiving Port" : "Select Landing Port",
                OnPortCallSelected = OnPortCallSelected,
            };
            VMService.ModuleNavigationService.Common.NavigateLinkLandingPortDialog(NavigationContext, navigationParameter);
        }
        /// <summary>
        /// Closing the dialog without a choice passes null, which leaves the current link
        /// unchanged.
        /// </summary>
        private void OnPortCallSelected(EvraTo.Contracts.Custom.PortPlanning.PortPlanningReport selectedPortCall)
        {
            if (selectedPortCall != null)
            {
                // Wrapping the report gives SetPortHeader the same input type it receives from
                // messenger messages.
                PortPlanningReportViewModel selectedPort = new PortPlanningReportViewModel(selectedPortCall, NavigationContext);
                OnSelectedPortCallChanged(selectedPort);
            }
        }
        /// <summary>
        /// Shared by the dialog callback and by messenger messages sent with this form's ID as the
        /// token. Null is ignored here, so the clearing path of SetPortHeader is reached only when
        /// SetPortHeader is called directly.
        /// </summary>
        private void OnSelectedPortCallChanged(PortPlanningReportViewModel selectedPortCall)
        {
            if (selectedPortCall != null)
            {
                SetPortHeader(selectedPortCall);
            }
        }

        /// <summary>
        /// Reached from SetPortHeader, from the receiving dialog callback and from messages on the
        /// ID + "ReceivingPortUpdate" token. A null selection leaves the receiving link unchanged.
        /// </summary>
        private void OnSelectedReceivingPortCallChanged(PortPlanningReportViewModel selectedPortCall)
        {
            if (selectedPortCall != null)
            {
                SetReceivingPortHeader(selectedPortCall);
            }
        }

        private void LinkReceivingPort()
        {
            // Always titled for a receiving port and flagged with IsReceivePort. Its callback
            // updates only the receiving link, so the landing port call is left alone.
            LandingFormNavigationParameter navigationParameter = new LandingFormNavigationParameter
            {
                VesselId = VesId,
                ParentId = ID,
                PopupTitle = "Select Receiving Port",
                OnPortCallSelected = OnReceivingPortCallSelected,
                IsReceivePort = true,
            };
            VMService.ModuleNavigationService.Common.NavigateLinkLandingPortDialog(NavigationContext, navigationParameter);
        }
        /// <summary>
        /// A null selection is ignored here, so the existing receiving link stays in place.
        /// </summary>
        private void OnReceivingPortCallSelected(EvraTo.Contracts.Custom.PortPlanning.PortPlanningReport selectedPortCall)
        {
            if (selectedPortCall != null)
            {
                PortPlanningReportViewModel selectedPort = new PortPlanningReportViewModel(selectedPortCall, NavigationContext);
                OnSelectedReceivingPortCallChanged(selectedPort);
            }
        }
        /// <summary>
        /// Receiving counterpart of SetPortHeader. A null selection clears ReceivingPosId and
        /// ReceivingEtaDate, and the header is rebuilt from the selected report.
        /// </summary>
        public void SetReceivingPortHeader(PortPlanningReportViewModel selectedPort)
        {
            // As on the landing side, clearing first means that choosing the same call again still
            // marks the form dirty, and OnReceivingPosIdChanged raises HasReceivingPortDetails
            // twice.
            ReceivingPosId = null;
            ReceivingEtaDate = null;
            if (_receivingPortHeader != null)
            {
                _receivingPortHeader.Cleanup();
                _receivingPortHeader = null;
            }
            if (selectedPort != null)
            {
                ReceivingPosId = selectedPort.PosId;
                // ReceivingEtaDate is taken from the report's EospDate, the same value that the
                // rebuilt header uses as its StartDate.
                ReceivingEtaDate = selectedPort.EospDate;
                ReceivingPortId = selectedPort.PortId;
                ReceivingPortName = selectedPort.PortName;
                ReceivingCountryName = selectedPort.CountryCode;
                ReceivingPortHeader = new PortPlanningHeaderDetailViewModel(new EvraTo.Contracts.Custom.PortPlanning.PortPlanningHeaderDetail
                {
                    ActivityId = selectedPort.ActivityId,
                    ActivityName = selectedPort.ActivityName,
                    CharterCompanyCode = selectedPort.CharterCompanyCode,
                    CharterId = selectedPort.CharterId,
                    CharterNumber = selectedPort.CharterNumber,
                    CharterType = selectedPort.CharterType,
                    CharterVessel = selectedPort.CharterVessel,
                    CharterVoyage = selectedPort.CharterVoyage,
                    CountryCode = selectedPort.CountryCode,
                    StartDate = selectedPort.EospDate,
                    EndDate = selectedPort.EtdDate,
                    EventCodes = selectedPort.Entity != null && selectedPort.Entity.EventCodes != null && selectedPort.Entity.EventCodes.Any() ? selectedPort.Entity.EventCodes.ToList() : null,
                    EventDates = selectedPort.Entity != null && selectedPort.Entity.EventDates != null && selectedPort.Entity.EventDates.Any() ? selectedPort.Entity.EventDates.ToList() : null,
                    Events = selectedPort.Entity != null && selectedPort.Entity.Events != null && selectedPort.Entity.Events.Any() ? selectedPort.Entity.Events.ToList() : null,
                    HasPortAgent = selectedPort.HasPortAgent,
                    HasPortAlert = selectedPort.HasPortAlert,
                    IsEditable = selectedPort.IsEditable,
                    PortId = selectedPort.PortId,
                    PortName = selectedPort.PortName,
                    PosId = selectedPort.PosId,
                    VesselId = selectedPort.VesselId,
                    NumberOfAgents = selectedPort.NumberOfAgents
                }, NavigationContext);
            }
            // This method does not call back into the landing handler, so linking a receiving port
            // never changes the landing port call and the two set methods do not recurse.
            RaiseCommandChanges();
        }
        
        #region Company Selectors
        /// <summary>
        /// Switches freight between a listed company and a free-text company detail, then notifies
        /// listeners and marks the form as externally changed.
        /// </summary>
        private void OnNotInCompanyListChanged()
        {
            AddConditionalIsDirty();
            // Trace for a saved freight record with an LfcId: turning the flag on wraps that
            // record; turning it off flags it deleted and drops the view model; turning it on
            // again finds it deleted, so a blank detail is started instead.
            if (NotInCompanyList)
            {
                // Choosing "not in company list" drops the selected company id, so only the
                // free-text freight company is kept.
                ForwardingAgentCmpId = null;
                // An existing freight record is reused unless it is already flagged deleted. In
                // that case a blank company detail is started.
                if (Entity != null && Entity.FreightCompanyDetails != null && !Entity.FreightCompanyDetails.LfcDeleted)
                {
                    // MlaIdCompanyType tags the record with the freight company type key.
                    // ExternalChanges is wired to RaiseExternalChanges, so edits inside the detail
                    // reach this form's listeners.
                    FreightCompanyDetails = new LandingFormCompanyDetailViewModel(Entity.FreightCompanyDetails, NavigationContext, false)
                    {
                        MlaIdCompanyType = EnumsHelper.GetKeyValue(LandingFormCompanyType.FreightCompany),
                        ExternalChanges = RaiseExternalChanges
                    };
                }
                else
                {
                    // This method does not store the new record on Entity.FreightCompanyDetails;
                    // it is reachable through FreightCompanyDetails only.
                    FreightCompanyDetails = new LandingFormCompanyDetailViewModel(NavigationContext, false)
                    {
                        MlaIdCompanyType = EnumsHelper.GetKeyValue(LandingFormCompanyType.FreightCompany),
                        ExternalChanges = RaiseExternalChanges
                    };
                }
            }
            else
            {
                // Only a record that has an LfcId is flagged deleted, so the save can remove it.
                // An unsaved one is simply discarded by nulling the view model.
                if (Entity != null && Entity.FreightCompanyDetails != null && !string.IsNullOrWhiteSpace(Entity.FreightCompanyDetails.LfcId))
                    Entity.FreightCompanyDetails.LfcDeleted = true;
                // Nulling the view model leaves the record on Entity, where LfcDeleted carries the
                // removal to the save.
                FreightCompanyDetails = null;
            }
            // Listeners are told after FreightCompanyDetails has been set or cleared, so they see
            // the new state.
            NotInCompanyListChanged?.Invoke(NotInCompanyList);
            RaiseExternalChanges();
        }

        /// <summary>
        /// Supplier counterpart of OnNotInCompanyListChanged. It also creates or clears a
        /// SupplierCompany view model.
        /// </summary>
        private void OnSupplierNotInCompanyListChanged()
        {
            AddConditionalIsDirty();
            if (SupplierNotInCompanyList)
            {
                // A fresh, empty supplier company view model is created each time the flag turns
                // on, replacing any earlier one, and the listed supplier id is dropped.
                SupplierCompany = new CompanyMainViewModel(NavigationContext, false);
                SupplierAgentCmpId = null;
                if (Entity != null && Entity.SupplierCompanyDetails != null && !Entity.SupplierCompanyDetails.LfcDeleted)
                {
                    SupplierCompanyDetail = new LandingFormCompanyDetailViewModel(Entity.SupplierCompanyDetails, NavigationContext, false)
                    {
                        MlaIdCompanyType = EnumsHelper.GetKeyValue(LandingFormCompanyType.SupplierCompany),
                        ExternalChanges = RaiseExternalChanges,
                    };
                }
                else
                {
                    SupplierCompanyDetail = new LandingFormCompanyDetailViewModel(NavigationContext, false)
                    {
                        MlaIdCompanyType = EnumsHelper.GetKeyValue(LandingFormCompanyType.SupplierCompany),
                        ExternalChanges = RaiseExternalChanges,
                    };
                }
            }
            else
            {
                // Turning the flag off removes the supplier company view model and handles the
                // free-text supplier record the same way the freight branch does: a saved record
                // is flagged deleted and the view model is dropped.
                SupplierCompany = null;
                if (Entity != null && Entity.SupplierCompanyDetails != null && !string.IsNullOrWhiteSpace(Entity.SupplierCompanyDetails.LfcId))
                    Entity.SupplierCompanyDetails.LfcDeleted = true;
                SupplierCompanyDetail = null;
            }
            SupplierNotInCompanyListChanged?.Invoke(SupplierNotInCompanyList);
            // Raised after SupplierNotInCompanyListChanged, so the generic external-change
            // listener runs once the specific listener has seen the new flag.
            RaiseExternalChanges();
            // The new supplier company starts its dirty tracking only after the listeners and
            // external-change notification have run.
            if (SupplierCompany != null)
                SupplierCompany.SetStartMarkDirty();
        }

        /// <summary>
        /// Clears through the property so bound views see the details disappear.
        /// </summary>
        private void CleanupForwardingCompanyDetails()
        {
            if (_forwardingCompanyDetails != null)
            {
                _forwardingCompanyDetails.Cleanup();
                ForwardingCompanyDetails = null;
            }
        }
        /// <summary>
        /// Same pattern as CleanupForwardingCompanyDetails, applied to the supplier details cache.
        /// </summary>
        private void CleanupSupplierCompanyDetails()
        {
            if (_supplierCompanyDetails != null)
            {
                _supplierCompanyDetails.Cleanup();
                SupplierCompanyDetails = null;
            }
        }
        #endregion
        /// <summary>
        /// Same pattern for the landed-with cache. It also runs whenever LandedWithAgentCmpId
        /// changes, so the next copy or fetch loads details for the new company.
        /// </summary>
        private void CleanupLandedWithCompanyDetails()
        {
            if (_landedWithCompanyDetails != null)
            {
                _landedWithCompanyDetails.Cleanup();
                LandedWithCompanyDetails = null;
            }
        }
        /// <summary>
        /// Unregisters messages, detaches attachment events, cleans up owned child view models and
        /// clears callbacks before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The tokens must match the Register calls in OnInitialised exactly: ID for landing
            // port updates and ID + "ReceivingPortUpdate" for receiving.
            Messenger.Default.Unregister<PortPlanningReportViewModel>(this, ID, OnSelectedPortCallChanged);
            Messenger.Default.Unregister<PortPlanningReportViewModel>(this, ID + "ReceivingPortUpdate", OnSelectedReceivingPortCallChanged);
            if (_attachments != null)
            {
                // Handlers are detached before cleanup, so the attachments view model no longer
                // holds a reference back to this form.
                Attachments.OnDocumentCollectionChanged -= OnDocumentCollectionChanged;
                Attachments.OnPropertyValuesChanged -= OnPropertyValuesChanged;
                _attachments.Cleanup();
                _attachments = null;
            }
            if (ExternalChanges != null)
                ExternalChanges = null;
            // The landed-with, forwarding and supplier caches go through their helpers, which null
            // the properties and so raise PropertyChanged as they clear them.
            CleanupLandedWithCompanyDetails();
            CleanupForwardingCompanyDetails();
            CleanupSupplierCompanyDetails();
            // The landing header and the freight and supplier detail view models are cleaned up
            // and nulled through their fields, so no change notifications are raised for them.
            if (_portHeader != null)
            {
                _portHeader.Cleanup();
                _portHeader = null;
            }
            if (_freightCompanyDetails != null)
            {
                _freightCompanyDetails.Cleanup();
                _freightCompanyDetails = null;
            }
            if (_supplierCompanyDetail != null)
            {
                _supplierCompanyDetail.Cleanup();
                _supplierCompanyDetail = null;
            }
            // Dropping the cached commands makes the lazy properties build new ones if they are
            // accessed after cleanup.
            _getForwardingCompanyDetailsCommand = null;
            _getLandedWithCompanyDetailsCommand = null;
            _getSupplierCompanyDetailsCommand = null;
            _copyForwardingCompanyDetailsCommand = null;
            _copyLandedWithDetailsCommand = null;
            _copyAgentDetailCommand = null;
            _linkPortCallCommand = null;
            // The callbacks are dropped so this form no longer holds or invokes listeners after
            // cleanup.
            ReceivedDateChanged = null;
            ExternalChanges = null;
            NotInCompanyListChanged = null;
            // The base cleanup runs last, after this class has released what it holds.
            base.Cleanup();
        }
        #region Wrapper properties
        /// <summary>
        /// Wrapper setters do nothing when Entity is null. The dirty flag and any change hook run
        /// only when the value really differs, while PropertyChanged is raised on every set.
        /// </summary>
        public string VesId { get { return Entity?.VesId; } set { if (Entity != null) { if (!object.Equals(Entity.VesId, value)) { Entity.VesId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesId); } } }
        /// <summary>
        /// LfdId is the record id. It feeds the attachment parameters and decides in OnInitialised
        /// whether the port headers are loaded.
        /// </summary>
        public string LfdId { get { return Entity?.LfdId; } set { if (Entity != null) { if (!object.Equals(Entity.LfdId, value)) { Entity.LfdId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LfdId); } } }
        public string Description { get { return Entity?.Description; } set { if (Entity != null) { if (!object.Equals(Entity.Description, value)) { Entity.Description = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Description); } } }
        /// <summary>
        /// Changing the port call id also refreshes HasPortDetails and notifies landing-port
        /// listeners.
        /// </summary>
        public string PosId { get { return Entity?.PosId; } set { if (Entity != null) { if (!object.Equals(Entity.PosId, value)) { Entity.PosId = value; AddConditionalIsDirty(); OnPosIdChanged(); } RaisePropertyChanged(() => PosId); } } }
        public int? TotalPackages { get { return Entity?.TotalPackages; } set { if (Entity != null) { if (!object.Equals(Entity.TotalPackages, value)) { Entity.TotalPackages = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TotalPackages); } } }
        public string CrewId { get { return Entity?.CrewId; } set { if (Entity != null) { if (!object.Equals(Entity.CrewId, value)) { Entity.CrewId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewId); } } }
        public string CrewIdTp { get { return Entity?.CrewIdTp; } set { if (Entity != null) { if (!object.Equals(Entity.CrewIdTp, value)) { Entity.CrewIdTp = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewIdTp); } } }
        public string CrewForeName { get { return Entity?.CrewForeName; } set { if (Entity != null) { if (!object.Equals(Entity.CrewForeName, value)) { Entity.CrewForeName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewForeName); } } }
        public string CrewMiddleName { get { return Entity?.CrewMiddleName; } set { if (Entity != null) { if (!object.Equals(Entity.CrewMiddleName, value)) { Entity.CrewMiddleName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewMiddleName); } } }
        public string CrewSurname { get { return Entity?.CrewSurname; } set { if (Entity != null) { if (!object.Equals(Entity.CrewSurname, value)) { Entity.CrewSurname = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewSurname); } } }
        public string CrewRankId { get { return Entity?.CrewRankId; } set { if (Entity != null) { if (!object.Equals(Entity.CrewRankId, value)) { Entity.CrewRankId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewRankId); } } }
        public string CrewRankDescription { get { return Entity?.CrewRankDescription; } set { if (Entity != null) { if (!object.Equals(Entity.CrewRankDescription, value)) { Entity.CrewRankDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewRankDescription); } } }
        /// <summary>
        /// Set by SetPortHeader from the selected report's EospDate, and cleared there before a new
        /// port call is applied.
        /// </summary>
        public DateTime? LandingDate { get { return Entity?.LandingDate; } set { if (Entity != null) { if (!object.Equals(Entity.LandingDate, value)) { Entity.LandingDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LandingDate); } } }
        public string Comment { get { return Entity?.Comment; } set { if (Entity != null) { if (!object.Equals(Entity.Comment, value)) { Entity.Comment = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Comment); } } }
        public string LandedWithAgentName { get { return Entity?.LandedWithAgentName; } set { if (Entity != null) { if (!object.Equals(Entity.LandedWithAgentName, value)) { Entity.LandedWithAgentName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LandedWithAgentName); } } }
        public string LandedWithAgentPosition { get { return Entity?.LandedWithAgentPosition; } set { if (Entity != null) { if (!object.Equals(Entity.LandedWithAgentPosition, value)) { Entity.LandedWithAgentPosition = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LandedWithAgentPosition); } } }
        /// <summary>
        /// Changing the company id discards cached landed-with details, so stale contact data is
        /// never copied.
        /// </summary>
        public string LandedWithAgentCmpId { get { return Entity?.LandedWithAgentCmpId; } set { if (Entity != null) { if (!object.Equals(Entity.LandedWithAgentCmpId, value)) { Entity.LandedWithAgentCmpId = value; AddConditionalIsDirty(); OnLandedWithAgentCmpIdChanged(); } RaisePropertyChanged(() => LandedWithAgentCmpId); } } }
        public string LandedWithAgentCompanyName { get { return Entity?.LandedWithAgentCompanyName; } set { if (Entity != null) { if (!object.Equals(Entity.LandedWithAgentCompanyName, value)) { Entity.LandedWithAgentCompanyName = value; AddConditionalIsDirty(); OnLandedWithAgentCompanyNameChanged(); } RaisePropertyChanged(() => LandedWithAgentCompanyName); } } }
        public string StatusId { get { return Entity?.StatusId; } set { if (Entity != null) { if (!object.Equals(Entity.StatusId, value)) { Entity.StatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StatusId); } } }
        public string StatusShortCode { get { return Entity?.StatusShortCode; } set { if (Entity != null) { if (!object.Equals(Entity.StatusShortCode, value)) { Entity.StatusShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StatusShortCode); } } }
        public string StausDescription { get { return Entity?.StausDescription; } set { if (Entity != null) { if (!object.Equals(Entity.StausDescription, value)) { Entity.StausDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StausDescription); } } }
        public string ForwardingAgentName { get { return Entity?.ForwardingAgentName; } set { if (Entity != null) { if (!object.Equals(Entity.ForwardingAgentName, value)) { Entity.ForwardingAgentName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ForwardingAgentName); } } }
        /// <summary>
        /// On a real change this calls the partial OnForwardingAgentCmpIdChanged hook; a partial
        /// method with no implementing declaration does nothing when called.
        /// </summary>
        public string ForwardingAgentCmpId { get { return Entity?.ForwardingAgentCmpId; } set { if (Entity != null) { if (!object.Equals(Entity.ForwardingAgentCmpId, value)) { Entity.ForwardingAgentCmpId = value; AddConditionalIsDirty(); OnForwardingAgentCmpIdChanged(); } RaisePropertyChanged(() => ForwardingAgentCmpId); } } }
        public string ForwardingAgentCompanyName { get { return Entity?.ForwardingAgentCompanyName; } set { if (Entity != null) { if (!object.Equals(Entity.ForwardingAgentCompanyName, value)) { Entity.ForwardingAgentCompanyName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ForwardingAgentCompanyName); } } }
        public string MlaIdType { get { return Entity?.MlaIdType; } set { if (Entity != null) { if (!object.Equals(Entity.MlaIdType, value)) { Entity.MlaIdType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MlaIdType); } } }
        public string TypeDescription { get { return Entity?.TypeDescription; } set { if (Entity != null) { if (!object.Equals(Entity.TypeDescription, value)) { Entity.TypeDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TypeDescription); } } }
        public string LandingPortId { get { return Entity?.LandingPortId; } set { if (Entity != null) { if (!object.Equals(Entity.LandingPortId, value)) { Entity.LandingPortId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LandingPortId); } } }
        public string LandingPortName { get { return Entity?.LandingPortName; } set { if (Entity != null) { if (!object.Equals(Entity.LandingPortName, value)) { Entity.LandingPortName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LandingPortName); } } }
        public string CountryName { get { return Entity?.CountryName; } set { if (Entity != null) { if (!object.Equals(Entity.CountryName, value)) { Entity.CountryName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CountryName); } } }
        public string LandingPortStatus { get { return Entity?.LandingPortStatus; } set { if (Entity != null) { if (!object.Equals(Entity.LandingPortStatus, value)) { Entity.LandingPortStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LandingPortStatus); } } }
        public DateTime? DateOfArrival { get { return Entity?.DateOfArrival; } set { if (Entity != null) { if (!object.Equals(Entity.DateOfArrival, value)) { Entity.DateOfArrival = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DateOfArrival); } } }
        /// <summary>
        /// On a real change this calls the partial OnReceivedDateChanged hook, under the same
        /// partial-method rule as the forwarding company id.
        /// </summary>
        public DateTime? ReceivedDate { get { return Entity?.ReceivedDate; } set { if (Entity != null) { if (!object.Equals(Entity.ReceivedDate, value)) { Entity.ReceivedDate = value; AddConditionalIsDirty(); OnReceivedDateChanged(); } RaisePropertyChanged(() => ReceivedDate); } } }
        public string LandingFormReferenceNumber { get { return Entity?.LandingFormReferenceNumber; } set { if (Entity != null) { if (!object.Equals(Entity.LandingFormReferenceNumber, value)) { Entity.LandingFormReferenceNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LandingFormReferenceNumber); } } }
        /// <summary>
        /// Holds a whole CompanyMain object. object.Equals compares it by reference unless
        /// CompanyMain overrides Equals, so assigning an equal but separate instance counts as a
        /// change in that case.
        /// </summary>
        public CompanyMain ForwardingCompanyDetail { get { return Entity?.ForwardingCompanyDetail; } set { if (Entity != null) { if (!object.Equals(Entity.ForwardingCompanyDetail, value)) { Entity.ForwardingCompanyDetail = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ForwardingCompanyDetail); } } }
        public string CancellationRemark { get { return Entity?.CancellationRemark; } set { if (Entity != null) { if (!object.Equals(Entity.CancellationRemark, value)) { Entity.CancellationRemark = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CancellationRemark); } } }

        /// <summary>
        /// The person responsible for the landing.
        /// </summary>
        public string ResponsiblePersonId
        {
            get => _responsiblePersonId;
            // Set raises PropertyChanged only when the value differs. Unlike the wrapper
            // properties, this does not touch Entity or call AddConditionalIsDirty.
            set => Set(() => ResponsiblePersonId, ref _responsiblePersonId, value);
        }

        public string SupplierAgentName { get { return Entity?.SupplierAgentName; } set { if (Entity != null) { if (!object.Equals(Entity.SupplierAgentName, value)) { Entity.SupplierAgentName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SupplierAgentName); } } }
        /// <summary>
        /// On a real change this calls the partial OnSupplierAgentCmpIdChanged hook, under the same
        /// partial-method rule as the forwarding company id.
        /// </summary>
        public string SupplierAgentCmpId { get { return Entity?.SupplierAgentCmpId; } set { if (Entity != null) { if (!object.Equals(Entity.SupplierAgentCmpId, value)) { Entity.SupplierAgentCmpId = value; AddConditionalIsDirty(); OnSupplierAgentCmpIdChanged(); } RaisePropertyChanged(() => SupplierAgentCmpId); } } }
        public string SupplierAgentCompanyName { get { return Entity?.SupplierAgentCompanyName; } set { if (Entity != null) { if (!object.Equals(Entity.SupplierAgentCompanyName, value)) { Entity.SupplierAgentCompanyName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SupplierAgentCompanyName); } } }
        public string MlaIdLandingType { get { return Entity?.MlaIdLandingType; } set { if (Entity != null) { if (!object.Equals(Entity.MlaIdLandingType, value)) { Entity.MlaIdLandingType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MlaIdLandingType); } } }
        public string LandingFormType { get { return Entity?.LandingFormType; } set { if (Entity != null) { if (!object.Equals(Entity.LandingFormType, value)) { Entity.LandingFormType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LandingFormType); } } }
        public string ReceivingAgentCmpId { get { return Entity?.ReceivingAgentCmpId; } set { if (Entity != null) { if (!object.Equals(Entity.ReceivingAgentCmpId, value)) { Entity.ReceivingAgentCmpId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReceivingAgentCmpId); } } }
        public string ReceivingAgentCompanyName { get { return Entity?.ReceivingAgentCompanyName; } set { if (Entity != null) { if (!object.Equals(Entity.ReceivingAgentCompanyName, value)) { Entity.ReceivingAgentCompanyName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReceivingAgentCompanyName); } } }
        public DateTime? ReceivingEtaDate { get { return Entity?.ReceivingEtaDate; } set { if (Entity != null) { if (!object.Equals(Entity.ReceivingEtaDate, value)) { Entity.ReceivingEtaDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReceivingEtaDate); } } }
        /// <summary>
        /// A real change also raises HasReceivingPortDetails through OnReceivingPosIdChanged, so
        /// the receiving-port section follows the link.
        /// </summary>
        public string ReceivingPosId { get { return Entity?.ReceivingPosId; } set { if (Entity != null) { if (!object.Equals(Entity.ReceivingPosId, value)) { Entity.ReceivingPosId = value; AddConditionalIsDirty(); OnReceivingPosIdChanged(); } RaisePropertyChanged(() => ReceivingPosId); } } }
        /// <summary>
        /// Computed from PosId. The PosId setter raises it through OnPosIdChanged, and
        /// OnInitialised raises it once at load.
        /// </summary>
        public bool HasPortDetails => !string.IsNullOrWhiteSpace(PosId);

        public bool HasReceivingPortDetails => !string.IsNullOrWhiteSpace(ReceivingPosId);

        /// <summary>
        /// Receiving-port visibility follows whether a receiving port call is linked.
        /// </summary>
        private void OnReceivingPosIdChanged()
        {
            RaisePropertyChanged(() => HasReceivingPortDetails);
        }

        public string ReceivingPortId { get { return Entity?.ReceivingPortId; } set { if (Entity != null) { if (!object.Equals(Entity.ReceivingPortId, value)) { Entity.ReceivingPortId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReceivingPortId); } } }
        public string ReceivingPortName { get { return Entity?.ReceivingPortName; } set { if (Entity != null) { if (!object.Equals(Entity.ReceivingPortName, value)) { Entity.ReceivingPortName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReceivingPortName); } } }
        public string ReceivingCountryName { get { return Entity?.ReceivingCountryName; } set { if (Entity != null) { if (!object.Equals(Entity.ReceivingCountryName, value)) { Entity.ReceivingCountryName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReceivingCountryName); } } }
        public string ReceivingPortStatus { get { return Entity?.ReceivingPortStatus; } set { if (Entity != null) { if (!object.Equals(Entity.ReceivingPortStatus, value)) { Entity.ReceivingPortStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReceivingPortStatus); } } }
        public DateTime? ReceivingDateOfArrival { get { return Entity?.ReceivingDateOfArrival; } set { if (Entity != null) { if (!object.Equals(Entity.ReceivingDateOfArrival, value)) { Entity.ReceivingDateOfArrival = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReceivingDateOfArrival); } } }
        public string VesselName { get { return Entity?.VesselName; } set { if (Entity != null) { if (!object.Equals(Entity.VesselName, value)) { Entity.VesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselName); } } }

        #endregion
        #region Initialisation procedures
        /// <summary>
        /// Registers the port-call message handlers, adds validations, sets up attachments and
        /// wraps existing company records, then starts the header load. Cleanup must run afterwards
        /// to undo the registrations.
        /// </summary>
        private void OnInitialised()
        {
            // Landing and receiving port selections arrive as messages addressed by this form's
            // ID, so several open forms do not receive each other's selections.
            Messenger.Default.Register<PortPlanningReportViewModel>(this, ID, OnSelectedPortCallChanged);
            Messenger.Default.Register<PortPlanningReportViewModel>(this, ID + "ReceivingPortUpdate", OnSelectedReceivingPortCallChanged);
            CreateValidations();
            // Raised once because the entity arrives through the constructor without going through
            // the PosId and ReceivingPosId setters, so bound views would not otherwise learn the
            // initial state.
            RaisePropertyChanged(() => HasPortDetails);
            RaisePropertyChanged(() => HasReceivingPortDetails);
            // Attachments stays null until this call, so UploadAttachments and
            // IsAnyAttachmentDirty do nothing before OnInitialised has run.
            InitialiseAttachments();
            // Existing supplier and freight company records are wrapped at load, so their
            // free-text details are editable straight away.
            if (HasSupplierEntity)
            {
                SupplierCompanyDetail = new LandingFormCompanyDetailViewModel(Entity.SupplierCompanyDetails, NavigationContext, false)
                {
                    MlaIdCompanyType = EnumsHelper.GetKeyValue(LandingFormCompanyType.SupplierCompany),
                    ExternalChanges = RaiseExternalChanges
                };
            }
            if (HasFreightEntity)
            {
                FreightCompanyDetails = new LandingFormCompanyDetailViewModel(Entity.FreightCompanyDetails, NavigationContext, false)
                {
                    MlaIdCompanyType = EnumsHelper.GetKeyValue(LandingFormCompanyType.FreightCompany),
                    ExternalChanges = RaiseExternalChanges
                };
            }
            // Only a saved record (with an LfdId) has port calls to look up. The task runs without
            // being awaited.
            if (!string.IsNullOrWhiteSpace(LfdId))
            {
                _ = GetPortHeaders();
            }
        }
        /// <summary>
        /// Port-detail visibility and landing-port listeners both depend on the linked port call.
        /// </summary>
        private void OnPosIdChanged()
        {
            RaisePropertyChanged(() => HasPortDetails);
            if (OnLandingPortAndCompanyDetailsChanged != null)
                OnLandingPortAndCompanyDetailsChanged();
        }
        private void OnLandedWithAgentCmpIdChanged()
        {
            // The cache is dropped before listeners are notified, so a listener that reads
            // LandedWithCompanyDetails sees null rather than the old company. The copy command is
            // then requeried.
            CleanupLandedWithCompanyDetails();
            if (OnLandingPortAndCompanyDetailsChanged != null)
                OnLandingPortAndCompanyDetailsChanged();
            RaiseCommandChanges();
        }
        /// <summary>
        /// Listeners are notified of a company name change, but the cached company details are
        /// kept.
        /// </summary>
        private void OnLandedWithAgentCompanyNameChanged()
        {
            if (OnLandingPortAndCompanyDetailsChanged != null)
                OnLandingPortAndCompanyDetailsChanged();
        }
        #endregion
        /// <summary>
        /// Partial hooks called by the wrapper setters on a real change. A hook with no
        /// implementing declaration does nothing when called.
        /// </summary>
        partial void OnForwardingAgentCmpIdChanged();
        partial void OnReceivedDateChanged();
        partial void OnSupplierAgentCmpIdChanged();

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including the same value, and it
        /// neither subscribes nor unsubscribes the attachment events; InitialiseAttachments and
        /// Cleanup do that.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        /// <summary>
        /// These company detail setters have no equality check, mark nothing dirty and do not clean
        /// up the value they replace. The Cleanup helpers call Cleanup before nulling them.
        /// </summary>
        public CompanyEntityDetailsViewModel LandedWithCompanyDetails
        {
            get { return _landedWithCompanyDetails; }
            set
            {
                _landedWithCompanyDetails = value;
                RaisePropertyChanged(() => LandedWithCompanyDetails);
            }
        }

        public CompanyEntityDetailsViewModel ForwardingCompanyDetails
        {
            get { return _forwardingCompanyDetails; }
            set
            {
                _forwardingCompanyDetails = value;
                RaisePropertyChanged(() => ForwardingCompanyDetails);
            }
        }

        public CompanyEntityDetailsViewModel SupplierCompanyDetails
        {
            get { return _supplierCompanyDetails; }
            set
            {
                _supplierCompanyDetails = value;
                RaisePropertyChanged(() => SupplierCompanyDetails);
            }
        }

        public CompanyEntityDetailsViewModel ReceivingCompanyDetails
        {
            get { return _receivingCompanyDetails; }
            set
            {
                _receivingCompanyDetails = value;
                RaisePropertyChanged(() => ReceivingCompanyDetails);
            }
        }

        /// <summary>
        /// Assigned by SetPortHeader and GetPortHeaderDetails. SetPortHeader cleans up the previous
        /// header before this setter runs.
        /// </summary>
        public PortPlanningHeaderDetailViewModel PortHeader
        {
            get { return _portHeader; }
            set
            {
                _portHeader = value;
                RaisePropertyChanged(() => PortHeader);
            }
        }

        /// <summary>
        /// Assigned by SetReceivingPortHeader and GetReceivingPortHeaderDetails.
        /// SetReceivingPortHeader cleans up the previous header first.
        /// </summary>
        public PortPlanningHeaderDetailViewModel ReceivingPortHeader
        {
            get { return _receivingPortHeader; }
            set
            {
                _receivingPortHeader = value;
                RaisePropertyChanged(() => ReceivingPortHeader);
            }
        }

        /// <summary>
        /// Passed as ParentId to the copy-agent view and not stored on Entity.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        public bool NotInCompanyList
        {
            get { return _notInCompanyList; }
            set
            {
                // Set returns true only when the value differs, so assigning the current value
                // runs no handler and the free-text freight record is not rebuilt.
                if (Set(() => NotInCompanyList, ref _notInCompanyList, value))
                {
                    OnNotInCompanyListChanged();
                }
            }
        }

        public bool SameAsLandingDetails
        {
            get { return _sameAsLandingDetails; }
            set
            {
                if (Set(() => SameAsLandingDetails, ref _sameAsLandingDetails, value))
                {
                    // Listeners receive the new value, and nothing else on the form changes here.
                    SameAsLandingDetailsChanged?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Created or cleared by OnSupplierNotInCompanyListChanged, which also starts its dirty
        /// tracking after the listeners have run.
        /// </summary>
        public CompanyMainViewModel SupplierCompany
        {
            get { return _supplierCompany; }
            set
            {
                _supplierCompany = value;
                RaisePropertyChanged(() => SupplierCompany);
            }
        }

        public bool SupplierNotInCompanyList
        {
            get { return _supplierNotInCompanyList; }
            set
            {
                // Same rule as NotInCompanyList: the supplier handler runs only on a real change
                // of the flag.
                if (Set(() => SupplierNotInCompanyList, ref _supplierNotInCompanyList, value))
                {
                    OnSupplierNotInCompanyListChanged();
                }
            }
        }

        public bool IsReceiveForm
        {
            get { return _isReceiveForm; }
            set
            {
                // No equality check, so every assignment raises PropertyChanged. The value only
                // picks the popup title in LinkPortCall.
                _isReceiveForm = value;
                RaisePropertyChanged(() => IsReceiveForm);
            }
        }

        /// <summary>
        /// Replaced by OnInitialised and by OnNotInCompanyListChanged. Cleanup calls Cleanup on the
        /// current value through the field.
        /// </summary>
        public LandingFormCompanyDetailViewModel FreightCompanyDetails
        {
            get { return _freightCompanyDetails; }
            set
            {
                _freightCompanyDetails = value;
                RaisePropertyChanged(() => FreightCompanyDetails);
            }
        }

        /// <summary>
        /// Replaced by OnInitialised and by OnSupplierNotInCompanyListChanged. Cleanup calls
        /// Cleanup on the current value through the field.
        /// </summary>
        public LandingFormCompanyDetailViewModel SupplierCompanyDetail
        {
            get { return _supplierCompanyDetail; }
            set
            {
                _supplierCompanyDetail = value;
                RaisePropertyChanged(() => SupplierCompanyDetail);
            }
        }
    }
}
