/*
 * Runs the dialog that registers, edits or copies a non-PO entity invoice or credit note. Refresh
 * first loads reference data in parallel. It then builds an empty header when a "Title" key is
 * passed, or loads an existing invoice by accounting company and voucher. Choosing an accounting
 * company or a supplier fetches company details, supplier currencies, intergroup status and
 * withholding-tax eligibility into the shared InvoiceHeader. Attachments are merged into one PDF
 * in the application-data folder, validated, and held in UploadInvoiceFileName. Save validates
 * header, lines and seafarer recovery, checks the supplier invoice number for duplicates, posts
 * the entity, then uploads the document and either resets for another invoice or notifies the
 * parent and closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice
{
	public class EntityAddEditNonPOInvoiceDialogViewModel
		: BaseNavigationViewModel
	{
		
		#region Constructor + Fields
		/// <summary>
		/// True from the start of Refresh until its header setup ends. While it is set, a supplier
		/// or accounting company change keeps the tax code and net value. The withholding-tax flag
		/// is also forced on if the loaded header already carries them.
		/// </summary>
		private bool _isInitialLoad;
		/// <summary>
		/// Source files for the merged PDF. Each MergeDocument message rebuilds it, and the append
		/// choice in OpenFileAsync can add the downloaded existing document. It is cleared when a
		/// merge fails, when the preview is rejected, and when the dialog is reset for another
		/// invoice.
		/// </summary>
		private List<Lookup> _documentPath;
		/// <summary>
		/// Valid files from the last drop. OpenFileAsync sends them only when it is called with
		/// isDrop set.
		/// </summary>
		private List<Lookup> _draggedFiles;
		/// <summary>
		/// Local path of the existing invoice document downloaded by GetDocumentPath. While it is
		/// set, OpenFileWithDrag no longer asks whether to append.
		/// </summary>
		private string _oldFilePath;
		/// <summary>
		/// Set once the append question has been answered, so it is asked at most once per invoice.
		/// It is reset when a new invoice is started after a save.
		/// </summary>
		private bool _isDocumentDecisiionMade;
		/// <summary>
		/// Table name passed to GetTableAttributesByName when the header attributes are read.
		/// </summary>
		private const string invoiceHeader = "InvoiceHdr";
		/// <summary>
		/// Read from the CreatedInInvoiceApproval attribute. It is passed to every new header as
		/// Attribute through Convert.ToInt32, which throws OverflowException above int range, and
		/// to every EntityNonPOInvoiceForApprovalViewModel sent to the parent.
		/// </summary>
		private long _createdInInvoiceApproval;
		/// <summary>
		/// Currency of the loaded invoice. GetCurrencyListByCompany uses it to reselect that
		/// currency for an existing invoice after the supplier's list is fetched.
		/// </summary>
		private string _existingCurrency;
		/// <summary>
		/// Set only on the edit and copy path from the "CoyId" parameter. While it is null,
		/// GetInvoice, the company load in GetInvoiceHeaderAndDetails and GetDocumentPath all do
		/// nothing.
		/// </summary>
		private string _accountingCompanyId;
		/// <summary>
		/// When this is Approved or AwaitingApproval and the line count differs from
		/// _originalRecordsCount, Save asks for confirmation before saving.
		/// </summary>
		private InvoiceApprovalStatus _groupApprovalStatus;
		private string _voucherNumber;
		private bool _isAgent;
		public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
		private AccountingCompanyPreviewViewModel _selectedAccountingCompany;
		/// <summary>
		/// Created once in the constructor. EntityChanged, SupplierChanged and
		/// GetInvoiceHeaderAndDetails keep its AccountingCompanyId and SupplierId in step with the
		/// current selections.
		/// </summary>
		private readonly InvoiceLookupRequestViewModel _invoiceLookupRequest;
		private AddEditEntityInvoiceHeaderViewModel _invoiceHeader;
		private CompanyLookupControlViewModel _supplierLookup;
		private BaseScrollItem<CompanySearchResponse> _supplierLookupSelectedItem;
		private List<string> _currencyList;
		private List<Lookup> _departmentList;
		private Lookup _selectedDepartment;
		private bool _canViewDocument;
		private bool _isInvoiceCreatedInInvoiceApprovalEnabled = true;
		/// <summary>
		/// Read once in the constructor from global settings. It is handed to every header and used
		/// as the default currency when the supplier is intergroup.
		/// </summary>
		private readonly string _eGroupINVCurrRestriction;
		/// <summary>
		/// Set from the "IsCopyToCreditNote" parameter. It makes the load clear the document,
		/// supplier invoice number and voucher, skips credit-day defaults in SupplierChanged, and
		/// saves a copied entity. It also drops the invoice id from the duplicate check.
		/// </summary>
		private bool _isCopyToCreditNote;
		/// <summary>
		/// Document id of the existing invoice (InhIndid). UploadInvoiceFileName falls back to it
		/// while no new file has been chosen.
		/// </summary>
		private string _invoiceOldFileName;
		private string _uploadInvoiceFileName;
		private bool _isCreditNote;
		private ProgressIndicator _progress;
		/// <summary>
		/// Detail-line count taken after the load. Save compares the current count with it to
		/// detect changes to a grouped invoice.
		/// </summary>
		private int _originalRecordsCount;
		private bool _allowRecharge;
		private bool _allowRecovery;
		private DateTime _selectableInvoiceEndDate;
		/// <summary>
		/// Set after the dialog is reset for another invoice, so SaveConfirmation re-adds the
		/// cleared validation rules on the next save.
		/// </summary>
		private bool _addValidationRules;
		/// <summary>
		/// When the new-invoice parameters carry this flag as true, Refresh skips
		/// InvoiceHeader.SetStartMarkDirty.
		/// </summary>
		private bool _isNavigatedWithAccountingCompanyId;
		private bool _isPOOrderNumberFieldVisible;
		private string _orderNumber;
		private int _paymentTerms;
		private List<FNAttributeLookupCodeDetails> _crewSpecificAccountType;
		private bool _isValidForWithholdingTax;
		public AlphanumericTaxCodeLookupControlViewModel _alphanumericTaxCodeLookup;
		public bool _isNetValue;
		private bool _isValidForKID;
		/// <summary>
		/// KID number remembered while the currency is "NOK". CheckforIsValidForKid puts it back
		/// after the currency leaves NOK and returns.
		/// </summary>
		private string _prevKIDValue;
		/// <summary>
		/// Set by SaveConfirmation so that the header change events raised during saving do not
		/// rerun the KID check. It is reset only when the dialog is reset for another invoice.
		/// </summary>
		private bool _isForSave;

		/// <summary>
		/// Builds the dialog state that exists before Refresh runs: the dirty-change hook, the
		/// lookup request object, the intergroup currency setting, and the messenger subscription
		/// that receives selected documents.
		/// </summary>
		public EntityAddEditNonPOInvoiceDialogViewModel()
			: base("Register Entity Invoice / Credit Note", null)
		{
			const int netTotal = 70;
			const int ivmTotal = 110;

			// Design-time only: the header is filled with fixed values so the designer shows
			// populated fields. None of this runs at runtime.
			if (IsInDesignMode)
			{
				InvoiceHeader = new AddEditEntityInvoiceHeaderViewModel(NavigationContext, null, null, AwaitingApprovalInvoiceTypeEnum.NonPo)
				{
					CoyId = "TQAH",
					InhVoucher = "971778GL",
					InhDateSupPay = new DateTime(2016, 6, 25),
					InhVessel = "Silver",
					CmpName = "Sample Marine Insurer",
					InhDateSupInv = new DateTime(2016, 2, 10),
					InhSupInv = "I99797",
					InhDateRec = new DateTime(2016, 4, 22),
					InhText = "Sample Marine Insurer",
					InhTotalCurr = netTotal,
					CurId = "EUR"
				};
				IsInvoiceCreatedInInvoiceApprovalEnabled = false;
				IsCreditNote = true;
				InvoiceHeader.InhTotalBase = netTotal;
				InvoiceHeader.Recharge = ivmTotal;
			}

			if (NavigationContext != null)
			{
				// CanSave reads NavigationContext.IsDirty, so every dirty change must re-evaluate
				// the command states.
				NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
			}

			_invoiceLookupRequest =
				new InvoiceLookupRequestViewModel(NavigationContext);

			_eGroupINVCurrRestriction= VMService.ModuleService.GlobalSettings.EGroupINVCurrRestriction;

			// MergeDocument runs whenever a List<Lookup> arrives on the token built from ID plus
			// "AddNonPODocumentToken". Cleanup unregisters the same token.
			Messenger.Default.Register<List<Lookup>>(this, ID + "AddNonPODocumentToken",
				MergeDocument);
		}
		#endregion

		#region Public Properties
		public bool IsAgent
		{
			get
			{
				return _isAgent;
			}
			set
			{
				Set(() => IsAgent, ref _isAgent, value);
			}
		}

		public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
		{
			get
			{
				return _accountingCompanyLookup;
			}
			set
			{
				Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value);
			}
		}

		public AccountingCompanyPreviewViewModel SelectedAccountingCompany
		{
			get
			{
				return _selectedAccountingCompany;
			}
			set
			{
				// EntityChanged runs only when the reference actually changes. It is async void,
				// so the setter returns before the company details arrive.
				if (Set(() => SelectedAccountingCompany, ref _selectedAccountingCompany, value))
				{
					EntityChanged(value);
				}
			}
		}

		public AddEditEntityInvoiceHeaderViewModel InvoiceHeader
		{
			get
			{
				return _invoiceHeader;
			}
			set
			{
				Set(() => InvoiceHeader, ref _invoiceHeader, value);
			}
		}

		public CompanyLookupControlViewModel SupplierLookup
		{
			get
			{
				return _supplierLookup;
			}
			set
			{
				Set(() => SupplierLookup, ref _supplierLookup, value);
			}
		}

		public BaseScrollItem<CompanySearchResponse> SupplierLookupSelectedItem
		{
			get
			{
				return _supplierLookupSelectedItem;
			}
			set
			{
				// SupplierChanged runs only on a real change. GetInvoiceHeaderAndDetails writes
				// the backing field directly so that loading a supplier does not go through this
				// path.
				if (Set(() => SupplierLookupSelectedItem, ref _supplierLookupSelectedItem, value))
				{
					SupplierChanged(value);
				}
			}
		}

		public List<string> CurrencyList
		{
			get
			{
				return _currencyList;
			}
			set
			{
				Set(() => CurrencyList, ref _currencyList, value);
			}
		}

		public List<Lookup> DepartmentList
		{
			get
			{
				return _departmentList;
			}
			set
			{
				Set(() => DepartmentList, ref _departmentList, value);
			}
		}

		public Lookup SelectedDepartment
		{
			get
			{
				return _selectedDepartment;
			}
			set
			{
				// A real change copies the department into the header, marks the dialog dirty and
				// refreshes commands. Refresh assigns the backing field for its default choice, so
				// that choice skips AddIsDirty.
				if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
				{
					OnDepartmentListSelectionChanged(value);
					AddIsDirty();
					RaiseCommandChanges();
				}
			}
		}

		public bool CanViewDocument
		{
			get
			{
				return _canViewDocument;
			}
			set
			{
				Set(() => CanViewDocument, ref _canViewDocument, value);
			}
		}

		public string UploadInvoiceFileName
		{
			get
			{
				// Returns the newly chosen file if there is one, otherwise the existing document
				// id. OpenFileWithDrag compares the result with InhIndid to tell whether the
				// existing document is still the current one.
				return !String.IsNullOrWhiteSpace(_uploadInvoiceFileName) ?
					_uploadInvoiceFileName : _invoiceOldFileName;
			}
			set
			{
				if (Set(() => UploadInvoiceFileName, ref _uploadInvoiceFileName, value))
				{
					// Only a non-blank new value opens the preview. Clearing the value to null or
					// empty still marks the dialog dirty.
					if (!String.IsNullOrWhiteSpace(value))
					{
						OnInvoiceFileNameChanged();
					}
					AddIsDirty();
					RaiseCommandChanges();
				}
			}
		}

		public bool IsCreditNote
		{
			get
			{
				return _isCreditNote;
			}
			set
			{
				if (Set(() => IsCreditNote, ref _isCreditNote, value))
				{
					if (InvoiceHeader != null)
					{
						// The journal type key follows the flag, so Save and the header agree on
						// invoice versus credit note. CreditNoteCode depends on the flag and is
						// raised after every change.
						if (value)
						{
							InvoiceHeader.InhJournalType =
								EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.CreditedInvoice);
						}
						else
						{
							InvoiceHeader.InhJournalType =
								EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.Invoice);
						}
					}

					RaisePropertyChanged(() => CreditNoteCode);
				}
			}
		}

		public string CreditNoteCode
		{
			get
			{
				// Short marker for the view: "Cr" for a credit note, otherwise empty.
				return IsCreditNote ? "Cr" : String.Empty;
			}
		}

		public bool AllowRecharge
		{
			get
			{
				return _allowRecharge;
			}
			set
			{
				Set(() => AllowRecharge, ref _allowRecharge, value);
			}
		}

		public bool AllowRecovery
		{
			get
			{
				return _allowRecovery;
			}
			set
			{
				Set(() => AllowRecovery, ref _allowRecovery, value);
			}
		}

		public bool IsInvoiceCreatedInInvoiceApprovalEnabled
		{
			get
			{
				return _isInvoiceCreatedInInvoiceApprovalEnabled;
			}
			private set
			{
				Set(() => IsInvoiceCreatedInInvoiceApprovalEnabled,
					ref _isInvoiceCreatedInInvoiceApprovalEnabled, value);
			}
		}

		public DateTime SelectableInvoiceEndDate
		{
			get
			{
				return _selectableInvoiceEndDate;
			}
			set
			{
				Set(() => SelectableInvoiceEndDate, ref _selectableInvoiceEndDate, value);
			}
		}

		public bool IsPOOrderNumberFieldVisible
		{
			get
			{
				return _isPOOrderNumberFieldVisible;
			}
			set
			{
				Set(() => IsPOOrderNumberFieldVisible, ref _isPOOrderNumberFieldVisible, value);
			}
		}

		public string OrderNumber
		{
			get
			{
				return _orderNumber;
			}
			set
			{
				if (Set(() => OrderNumber, ref _orderNumber, value))
				{
					AddIsDirty();
					// Only a non-null value starts the order lookup, without waiting for it.
					// GetOrderDetails later sets the property back to null, which marks the dialog
					// dirty again but does not start another lookup.
					if (value != null)
					{
						Task r = OnPurchaseOrderChanged();
					}
				}
			}
		}

		public int PaymentTerms
		{
			get
			{
				return _paymentTerms;
			}
			set
			{
				Set(() => PaymentTerms, ref _paymentTerms, value);
			}
		}

		public int MinPaymentTerms
		{
			get
			{
				// Negated payment terms, for example 30 gives -30.
				return _paymentTerms * -1;
			}
		}

		public bool IsValidForWithholdingTax
		{
			get
			{
				return _isValidForWithholdingTax;
			}
			set
			{
				Set(() => IsValidForWithholdingTax, ref _isValidForWithholdingTax, value);
			}
		}

		public AlphanumericTaxCodeLookupControlViewModel AlphanumericTaxCodeLookup
		{
			get
			{
				return _alphanumericTaxCodeLookup;
			}
			set
			{
				Set(() => AlphanumericTaxCodeLookup, ref _alphanumericTaxCodeLookup, value);
			}
		}

		public bool IsNetValue
		{
			get { return _isNetValue; }
			set
			{
				Set(() => IsNetValue, ref _isNetValue, value);
			}
		}

		public bool IsValidForKID
		{
			get
			{
				return _isValidForKID;
			}
			set
			{
				Set(() => IsValidForKID, ref _isValidForKID, value);
			}
		}

		public EntityProjectLookupControlViewModel ProjectLookupControl
		{
			get
			{
				return _projectLookupControl;
			}
			set
			{
				Set(() => ProjectLookupControl, ref _projectLookupControl, value);
			}
		}

        public bool IsInvoiceDocumentMandatory
        {
            get
            {
                // Read live from global settings on each access. AddValidationRules adds the
                // "Document is missing." rule only while this is true.
                return VMService.ModuleService.GlobalSettings.IsInvoiceDocumentMandatory;
            }
        }

        /// <summary>
        /// Allowed upload extensions loaded by GetAllowedExtension. They drive the file-dialog
        /// filter, the per-extension size limit and the extension detail passed to the upload. When
        /// the list is null or empty, the filter is empty and the limit stays at 10 MB.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
		private CloudDocumentDetailsSearchResponse _cloudSearchRes;
		private EntityProjectLookupControlViewModel _projectLookupControl;
		#endregion

		#region Unit Methods
		/// <summary>
		/// Handles selected documents sent on the messenger token. It replaces _documentPath with
		/// copies of the items and merges them into one PDF on a worker thread. It then validates
		/// the result like a dropped file and assigns it to UploadInvoiceFileName, which opens the
		/// preview. A null or empty list only empties _documentPath.
		/// </summary>
		private async void MergeDocument(List<Lookup> selectedItems)
		{
			if (_documentPath == null)
			{
				_documentPath = new List<Lookup>();
			}

			if (_documentPath.Any())
			{
				_documentPath.Clear();
			}

			if (selectedItems != null && selectedItems.Any())
			{
				// New Lookup instances are created so that _documentPath shares no item objects
				// with the list carried by the message.
				_documentPath.AddRange(selectedItems.Select(x => new Lookup
				{
					Identifier = x.Identifier,
					Description = x.Description
				}).ToList());
			}

			if (_documentPath != null && _documentPath.Any())
			{
				string encryptedFilePath = "";

				// Busy is raised once here and once more inside the worker. Each has its own
				// finally block with RemoveIsBusy, so the two calls stay paired even when the
				// merge throws.
				AddIsBusy();
				try
				{
					await Task.Run(() =>
					{
						string localAppDataPath =
							Environment.GetFolderPath(
								Environment.SpecialFolder.ApplicationData);

						try
						{
							// Removes whatever file UploadInvoiceFileName currently points to, so
							// an earlier merged output is not left behind. A failed delete is
							// ignored.
							if (!string.IsNullOrWhiteSpace(UploadInvoiceFileName)
								&& File.Exists(UploadInvoiceFileName))
							{
								File.Delete(UploadInvoiceFileName);
							}
						}
						catch (Exception)
						{

						}

						string mergedFileName = "";
						if (_documentPath != null && _documentPath.Any())
						{
							// The output name comes from the first item, for example Description
							// "inv01" gives "inv01_MergedEntity.pdf".
							mergedFileName = _documentPath.FirstOrDefault().Description + "_MergedEntity.pdf";
						}
						string fileName = GetNextFileName(mergedFileName);
						
						encryptedFilePath = Path.Combine(localAppDataPath, fileName);
						AddIsBusy();
						try
						{
							try
							{
								// Spire.PDF merges the files in list order, so the first
								// attachment becomes the first pages of the uploaded document. If
								// the merge throws, the path is cleared and the File.Exists check
								// below sends the flow to the branch that clears the selection.
								Spire.Pdf.PdfDocumentBase targetPdf =
						Spire.Pdf.PdfDocument.MergeFiles(_documentPath.Select(x => x.Identifier).ToArray());
								// Save writes the merged document to disk before Close releases
								// it, so the file is complete before the existence check below.
								targetPdf.Save(encryptedFilePath, Spire.Pdf.FileFormat.PDF);
								targetPdf.Close();
							}
							catch (Exception ex)
							{
								encryptedFilePath = "";
								VMService.DialogService.AlertOnUI(MessageType.Error, SharedFunctions.GetSpirePdfMergeExceptionMessage(ex));
							}
						}
						finally
						{
							RemoveIsBusy();
						}
					});
				}
				catch (Exception)
				{
				}
				finally
				{
					RemoveIsBusy();
				}

            	// The rest runs only when the merge produced a file that exists. Otherwise the
            	// selection is cleared in the else branch.
            	if (!string.IsNullOrWhiteSpace(encryptedFilePath) && File.Exists(encryptedFilePath))
                {
					string attachmentUploadFilefilter = "";
					if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
					{
						foreach (CloudEntityExtensionDetail ext in _cloudEntityExtensionDetails)
						{
							// Builds a file-dialog filter of "Name|*ext" pairs and trims the
							// trailing bar. For example, DetName "PDF" with DetExtension ".pdf"
							// gives "PDF|*.pdf".
							attachmentUploadFilefilter = attachmentUploadFilefilter + ext.DetName + "|*" + ext.DetExtension + "|";
						}
						attachmentUploadFilefilter = attachmentUploadFilefilter.Trim(new Char[] { '|' });
					}

					FileDialogParameters fileParameters =
            		new FileDialogParameters(true)
            		{
					    Filter = attachmentUploadFilefilter,
            			Title = "Open",
            			Multiselect = true
            		};

            		string invalidReason = String.Empty;

            		List<string> validFileNames = new List<string>();
            		bool isValid = true;

					fileParameters.FileName = encryptedFilePath;
            		// A non-blank message from IsFileinUse is treated as the failure reason, and
            		// the type and size checks are skipped.
            		string fileValidateMessage = fileParameters.IsFileinUse();

					// Converts bytes to megabytes, for example 5,242,880 bytes gives 5.0.
					double size = new FileInfo(encryptedFilePath).Length / (1024.0 * 1024.0); // In MB
            		double maxSize = 10;
            		// The 10 MB default is replaced by the limit of the first extension entry
            		// matching case-insensitively. For example, a CteMaxUploadSize of 20,971,520
            		// bytes gives 20 MB.
            		if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower()))
            		{
						var extension = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower());
            			if (extension != null)
            			{
							maxSize = (extension.CteMaxUploadSize / (1024.0 * 1024.0));
            			}
            		}
            		if (String.IsNullOrWhiteSpace(fileValidateMessage))
            		{
						if (String.IsNullOrEmpty(Path.GetExtension(fileParameters.FileName))
									|| !fileParameters.ValidateSelectedFileForExtension())
						{
							invalidReason =
								invalidReason + string.Format("Sorry! File {0} is not an acceptable type.", encryptedFilePath)
								+ Environment.NewLine;
							isValid = false;
						}
            			// The type message and a size message can both be added. Only one size
            			// message is possible, because the zero-byte check runs only when the file
            			// is not too large.
            			if (size > maxSize)
            			{
            				invalidReason =
								invalidReason + string.Format("File {0} is greater than {1} MB!", encryptedFilePath, Math.Round(maxSize, 2))
            					+ Environment.NewLine;
            				isValid = false;
            			}
            			else if (size <= 0)
            			{
            				invalidReason =
								invalidReason + string.Format("Sorry! Size of file {0} is 0 bytes.", encryptedFilePath)
            					+ Environment.NewLine;
            				isValid = false;
            			}
            		}
            		else
            		{
            			invalidReason = invalidReason + fileValidateMessage;
            			isValid = false;
            		}

					// Cleared first so that assigning a valid path afterwards is always a change
					// and opens the preview. An invalid result leaves the name null.
					UploadInvoiceFileName = null;
            		if (!String.IsNullOrWhiteSpace(invalidReason))
            		{
						VMService.DialogService.AlertOnUI(MessageType.Warning, invalidReason);
            		}

            		if (isValid)
            		{
            			UploadInvoiceFileName = encryptedFilePath;
            		}
            	}
				else
                {
					// The merge failed or produced no file, so the document selection is dropped
					// as well.
					UploadInvoiceFileName = null;
					if (_documentPath != null && _documentPath.Any())
					{
						_documentPath.Clear();
					}
				}
            }
		}

		/// <summary>
		/// Adds a counter before the extension until no existing file has that name. For example,
		/// "a.pdf" becomes "a(1)" plus the extension and then "a(2)" plus the extension. An empty
		/// name comes back empty, because File.Exists on "" is false.
		/// </summary>
		private string GetNextFileName(string fileName)
		{
			string extension = Path.GetExtension(fileName);

			int i = 0;
			while (File.Exists(fileName))
			{
				if (i == 0)
					fileName = fileName.Replace(extension, "(" + ++i + ")" + extension);
				else
					fileName = fileName.Replace("(" + i + ")" + extension, "(" + ++i + ")" + extension);
			}

			return fileName;
		}

		private async Task OnPurchaseOrderChanged()
		{
			// Replaces the shared cancellation token before the order lookup, so this request gets
			// its own current token.
			ReleaseCurrentCancelationToken();
			CancellationToken cancelToken = CreateCurrentCancelationToken();

			await GetOrderDetails(cancelToken);
		}

		

		/// <summary>
		/// Looks up the order typed into OrderNumber and decides whether the dialog hands over to
		/// the manual order-invoice flow. It reads InvoiceHeader.CoyId at once, so the header must
		/// exist. Busy is raised for the whole method and lowered at its end.
		/// </summary>
		private async Task GetOrderDetails(CancellationToken cancelToken)
		{
			CreateEntityInvoiceOrderDetails CreateInvoiceOrderDetails = null;

			AddIsBusy();
			if (!String.IsNullOrEmpty(InvoiceHeader.CoyId) && !String.IsNullOrEmpty(OrderNumber))
			{
				try
				{
					GetEntityOrderDetailsToCreateInvoiceRequest request = new GetEntityOrderDetailsToCreateInvoiceRequest
					{
						AccountingCompanyId = InvoiceHeader.CoyId,
						OrderNumber = OrderNumber
					};
					CreateInvoiceOrderDetails =
						await VMService.DataService.PurchasingDataserviceAPI
							.GetEntityOrderDetailsToCreateInvoice(request, cancelToken);
				}
				catch (OperationCanceledException)
				{
				}
				if (!(CreateInvoiceOrderDetails != null
					&& !(CreateInvoiceOrderDetails.OrderStatus ==
					EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.AcceptedForDelivery)
					|| CreateInvoiceOrderDetails.OrderStatus ==
					EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.AcceptedForDeliveryWithRestrictions))
					) || CreateInvoiceOrderDetails.OrderStatus ==
					EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.PendingApprovalByAccountDepartment))
				{
					// On this branch the order is rejected: the alert shows company and order, and
					// the field is emptied.
					VMService.DialogService.Alert(String.Format("Invalid PO Number {0} - {1}.",
						InvoiceHeader.CoyId, OrderNumber));
					OrderNumber = null;
				}
				else
				{
					// The hand-over needs a PO currency. If invoice-approval creation is disabled,
					// the order number is simply cleared.
					if (!string.IsNullOrEmpty(CreateInvoiceOrderDetails.PurchaseOrderCurrency))
					{
						if (_isInvoiceCreatedInInvoiceApprovalEnabled)
						{
							// The plain prompt is used for a new invoice or when the currencies
							// match. Otherwise the prompt names both currencies, for example order
							// "USD" and invoice "EUR".
							DialogParameters dialogParameters = new DialogParameters
							{
								CancelButtonContent = "No",
								OkButtonContent = "Yes",

								Content = InvoiceHeader != null && InvoiceHeader.IsNewInvoice
									||
									InvoiceHeader.CurId == CreateInvoiceOrderDetails.PurchaseOrderCurrency
									?
								"Data entry will switch to Comparator mode.\nAre you sure you want to continue?"
									:
								string.Format("Data entry will switch to Comparator mode.\nOrder currency '{0}' is different from invoice currency '{1}'.\n" +
								"Are you sure you want to continue?",
								CreateInvoiceOrderDetails.PurchaseOrderCurrency, InvoiceHeader.CurId),
								Closed = (response) =>
								{
									if (response != null && (bool)response)
									{
										// Subscribes before navigating, so a bool later sent on
										// the NavigationContext.ID token runs CloseDialogView.
										// CloseDialogView unregisters it again.
										Messenger.Default.Register<bool>(this,
											NavigationContext.ID, CloseDialogView);

										var parameters = new Dictionary<string, object>();
										parameters.Add("CoyId", InvoiceHeader.CoyId);
										parameters.Add("OrderNumber", OrderNumber);
										parameters.Add("IsFromFinanceModule", true);
										parameters.Add("JournalTypeIsCreditInvoice", IsCreditNote);
										// The invoice id, dates, references, amount and supplier
										// are passed only for an invoice that has already been
										// saved.
										if (!string.IsNullOrWhiteSpace(InvoiceHeader.InhId))
										{
											parameters.Add("InvoiceId", InvoiceHeader.InhId);
											parameters.Add("InvoiceDate", InvoiceHeader.InhDateSupInv);
											parameters.Add("InvoiceVoucher", InvoiceHeader.InhVoucher);
											parameters.Add("SuuplierReferenceNumber", InvoiceHeader.InhSupInv);
											parameters.Add("DocumentId", InvoiceHeader.InhIndid);
											parameters.Add("InvoiceCurrency", InvoiceHeader.CurId);

											int sign = -1;
											// A credit note passes the amount negated, for example
											// InhTotalCurr 250 becomes -250.
											parameters.Add("Amount", IsCreditNote ? sign * InvoiceHeader.InhTotalCurr : InvoiceHeader.InhTotalCurr);

											if (SupplierLookup != null && SupplierLookup.SelectedItem != null && SupplierLookup.SelectedItem.Entity != null)
											{
												if (!string.IsNullOrEmpty(SupplierLookup.SelectedItem.Entity.CompanyId))
												{
													parameters.Add("SupplierId", SupplierLookup.SelectedItem.Entity.CompanyId);
												}
												if (!string.IsNullOrEmpty(SupplierLookup.SelectedItem.Entity.CompanyName))
												{
													parameters.Add("SupplierName", SupplierLookup.SelectedItem.Entity.CompanyName);
												}
											}
										}
										VMService.ModuleNavigationService.Common.NavigateEntityOrderCreateInvoiceManually(NavigationContext,
										parameters);
									}
									// Runs for both answers. Because null is assigned, the
									// OrderNumber setter starts no further lookup.
									OrderNumber = null;
								}
							};

							VMService.DialogService.Confirm(dialogParameters);
						}
						else
						{
							OrderNumber = null;
						}
					}
				}
			}
			
			RemoveIsBusy();

		}

		private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
		{
			// Keeps Save's CanExecute, which reads IsDirty, in step with the navigation context.
			RaiseCommandChanges();
		}

		/// <summary>
		/// Validates each dropped file on its own. Only the valid ones are stored in _draggedFiles
		/// and passed to OpenFileWithDrag. When none is valid, nothing is opened.
		/// </summary>
		private void DropFile(DragEventArgs drgevent)
		{
			if (_draggedFiles == null)
			{
				_draggedFiles = new List<Lookup>();
			}

			if (_draggedFiles != null && _draggedFiles.Any())
			{
				_draggedFiles.Clear();
			}

			// The event is marked handled before the data is checked, so it does not propagate
			// further even when it carries no files.
			drgevent.Handled = true;
			if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] droppedFiles = (string[])drgevent.Data.GetData(DataFormats.FileDrop);

				string attachmentUploadFilefilter = "";
				if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
				{
					foreach (CloudEntityExtensionDetail ext in _cloudEntityExtensionDetails)
					{
						attachmentUploadFilefilter = attachmentUploadFilefilter + ext.DetName + "|*" + ext.DetExtension + "|";
					}
					attachmentUploadFilefilter = attachmentUploadFilefilter.Trim(new Char[] { '|' });
				}
				FileDialogParameters fileParameters =
					new FileDialogParameters(true)
					{
						Filter = attachmentUploadFilefilter,
						Title = "Open",
						Multiselect = true
					};
				fileParameters.FileNames = droppedFiles;
				string invalidReason = String.Empty;

				List<string> validFileNames = new List<string>();

				foreach (string fileName in droppedFiles)
				{
					bool isValid = true;
					fileParameters.FileName = fileName;
					string fileValidateMessage = fileParameters.IsFileinUse();

					// A path that no longer exists gets size 0 and therefore fails the zero-byte
					// check.
					double size = File.Exists(fileName) ? new FileInfo(fileName).Length / (1024.0 * 1024.0) : 0; // In MB
					double maxSize = 10;

					// Same extension-based limit as in MergeDocument: the first case-insensitive
					// match replaces the 10 MB default.
					if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileName).Extension.ToLower()))
					{
						var extension = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileName).Extension.ToLower());
						if (extension != null)
						{
							maxSize = (extension.CteMaxUploadSize / (1024.0 * 1024.0));
						}
					}
					if (String.IsNullOrWhiteSpace(fileValidateMessage))
					{
						if (String.IsNullOrEmpty(Path.GetExtension(fileParameters.FileName))
									|| !fileParameters.ValidateSelectedFileForExtension())
						{
							invalidReason =
								invalidReason + string.Format("Sorry! File {0} is not an acceptable type.", fileName)
								+ Environment.NewLine;
							isValid = false;
						}
						if (size > maxSize)
						{
							invalidReason =
							invalidReason + string.Format("File {0} is greater than {1} MB!", fileName, Math.Round(maxSize, 2))
								+ Environment.NewLine;
							isValid = false;
						}
						else if (size <= 0)
						{
							invalidReason =
							invalidReason + string.Format("Sorry! Size of file {0} is 0 bytes.", fileName)
								+ Environment.NewLine;
							isValid = false;
						}
					}
					else
					{
						invalidReason = invalidReason + fileValidateMessage;
						isValid = false;
					}

					if (isValid)
					{
						validFileNames.Add(fileName);
					}
				}

				if (validFileNames != null && validFileNames.Any())
				{
					if (_draggedFiles == null)
					{
						_draggedFiles = new List<Lookup>();
					}

					// Description is the file name without folder or extension, for example
					// "inv.pdf" gives "inv".
					_draggedFiles.AddRange(
						validFileNames.Select(
							x => new Lookup
							{
								Identifier = x,
								Description = Path.GetFileNameWithoutExtension(x)
							}
						)
					);

					OpenFileWithDrag(true);
				}
			}
		}

		

		/// <summary>
		/// Receives the bool sent back after the manual order-invoice flow. It first sends an edit
		/// change message with an empty result to the parent and clears the parent's dirty flag.
		/// False closes the dialog. True rebuilds the dialog for a new invoice.
		/// </summary>
		private void CloseDialogView(bool response)
		{
			if (NavigationContext != null)
			{
				Messenger.Default.Send(
					new EntityChangedMessage<EntityNonPOInvoiceForApprovalViewModel>(
						new EntityNonPOInvoiceForApprovalViewModel(
							new EntityCostApprovalDetailsResult()
							, NavigationContext.ParentNavigationContext, null,
							_createdInInvoiceApproval),
						ChangeTypes.Edit, NavigationContext != null ?
						NavigationContext.ParentNavigationContext.ID : string.Empty
					)
				);

				if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
				{
					NavigationContext.ParentNavigationContext.ClearIsDirty();
				}
			}

			if (response == false)
			{
				// Both branches unregister the handler registered in GetOrderDetails, so one
				// answer is handled only once.
				Messenger.Default.Unregister<bool>(this,
					NavigationContext.ID, CloseDialogView);

				CloseAfterSave();
			}
			else
			{
				Messenger.Default.Unregister<bool>(this,
					NavigationContext.ID, CloseDialogView);
				ClearValidationRules();

				// Must run before the selections are cleared. It detaches this view model from the
				// header's events, so the resets below do not raise header callbacks.
				CleanupInvoice();

					if (SupplierLookupSelectedItem != null)
					{
						SupplierLookupSelectedItem.Cleanup();
						SupplierLookupSelectedItem = null;
					}

					// Release SelectedAccountingCompany for new invoice
					if (SelectedAccountingCompany != null)
					{
						SelectedAccountingCompany.Cleanup();
						SelectedAccountingCompany = null;
					}

				if (!string.IsNullOrEmpty(UploadInvoiceFileName))
				{
					// Writes the backing fields directly so the setter neither marks the dialog
					// dirty nor opens a preview. The change is then raised once.
					_uploadInvoiceFileName = null;
					_invoiceOldFileName = null;
					RaisePropertyChanged(() => UploadInvoiceFileName);
				}

				// A dictionary with a "Title" key sends Refresh down the new-invoice branch.
				Refresh(
					new Dictionary<string, object>
                    {
                        {"Title", "Register Entity Invoice / Credit Note" },
                        { "IsCalledForEntitynvoiceManagement", false}
                    });
				

			}
		}

		/// <summary>
		/// Callback from the accounting-company lookup. Assigning SelectedAccountingCompany
		/// triggers EntityChanged, and the withholding-tax eligibility is rechecked for the new
		/// supplier and company pair.
		/// </summary>
		private void AccountingCompanyLookup_SelectedItemChanged(
			AccountingCompanyPreviewViewModel accountingCompany)
		{
			SelectedAccountingCompany = accountingCompany;
			CheckForWithholdingTax();
            RaiseCommandChanges();

            // After the initial load, a company change drops the tax code and net value, because
            // they were chosen for the previous company.
            if (!_isInitialLoad && AlphanumericTaxCodeLookup.SelectedItem != null)
            {
                AlphanumericTaxCodeLookup.SelectedItem = null;
                InvoiceHeader.AtcId = null;
                InvoiceHeader.AtcCode = null;
            }
            if (!_isInitialLoad && InvoiceHeader.NetValue != null)
            {
               InvoiceHeader.NetValue = null;
               InvoiceHeader.NetValue = null;
            }

			// The project lookup is parameterised with the chosen company id, so its searches use
			// that company.
			if (SelectedAccountingCompany != null)
			{
				ProjectLookupControl.SetParameters(SelectedAccountingCompany.AccountingCompanyId);
			}
        }

		/// <summary>
		/// Copies the chosen project's SopId to the header. A null or blank selection clears
		/// ProjectId.
		/// </summary>
		private void ProjectLookupControl_SelectedItemChanged(EntityProjectLookupViewModel model)
		{
			if (model != null && InvoiceHeader != null && !string.IsNullOrWhiteSpace(model.SopId))
			{
				InvoiceHeader.ProjectId = model.SopId;
			}
			else if (InvoiceHeader != null)
			{
				InvoiceHeader.ProjectId = null;
			}
		}

		/// <summary>
		/// Loads details for a newly selected accounting company into the header. Nothing is
		/// fetched when the header already has that CoyId, for example after an existing invoice is
		/// loaded. A cancelled fetch leaves the header unchanged. A null company clears the ids and
		/// the project selection.
		/// </summary>
		private async void EntityChanged(
			AccountingCompanyPreviewViewModel entityAccountingCompany)
		{
			if (entityAccountingCompany != null)
			{
				_invoiceLookupRequest.AccountingCompanyId = entityAccountingCompany.AccountingCompanyId;

				if (InvoiceHeader.CoyId != entityAccountingCompany.AccountingCompanyId)
				{
					ReleaseCurrentCancelationToken();
					CancellationToken token =
						CreateCurrentCancelationToken();

					AccCompanyDetail accountingCompany = null;

					AddIsBusy();
					try
					{
						accountingCompany =
							await VMService.DataService.AccountsServiceCoreAPI
								.GetAccountingCompanyById(
								entityAccountingCompany.AccountingCompanyId
								, token);
					}
					catch (OperationCanceledException)
					{
					}

					RemoveIsBusy();

					if (accountingCompany != null)
					{
						// Only a company with a ChhId is accepted. Its currencies, id, ChhId and
						// customer company id are copied to the header.
						if (!string.IsNullOrWhiteSpace(accountingCompany.ChhId))
						{
							InvoiceHeader.CoyCurr = accountingCompany.CoyCurr;
							InvoiceHeader.CoyLocalCurr = accountingCompany.CoyLocalCurr;
							InvoiceHeader.CoyId = accountingCompany.CoyId;
							InvoiceHeader.ChhId = accountingCompany.ChhId;
							InvoiceHeader.CustomerCmpId = accountingCompany.Company!= null ? accountingCompany.Company.CmpId : null;
						}
						else
						{
							VMService.DialogService.AlertOnUI(MessageType.Warning,
								"Selected accounting company does not have chart of accounts mapped.");
							// Assigning null re-enters the setter, which runs EntityChanged(null).
							// That clears the lookup request's company and the project selection
							// before the header fields are reset here.
							SelectedAccountingCompany = null;
							InvoiceHeader.CoyId = null;
							InvoiceHeader.CoyCurr = null;
							InvoiceHeader.CoyLocalCurr = null;
							InvoiceHeader.ChhId = null;
							InvoiceHeader.CustomerCmpId = null;
						}
					}
				}
			}
			else
			{
				_invoiceLookupRequest.AccountingCompanyId = null;
				if (InvoiceHeader != null)
				{
					InvoiceHeader.CoyId = null;
				}
				if (ProjectLookupControl != null)
				{
					ProjectLookupControl.SelectedItem = null;
				}
			}
		}

		private void InvoiceHeader_PropertyChanged(
			object sender, PropertyChangedEventArgs e)
		{
			// Handles changes from the header and from every detail line. A CurId change reruns
			// the KID check, and every change refreshes the command states.
			if (e.PropertyName == ObservableObject.GetPropertyName(() => InvoiceHeader.CurId))
			{
				CheckforIsValidForKid();
			}
			RaiseCommandChanges();
		}

		private void SupplierLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
		{
			// Routes the lookup's choice through the property, so SupplierChanged runs only when
			// the supplier really changes.
			SupplierLookupSelectedItem = selectedItem;
		}

		private async void SupplierChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
		{
			// The currency list is cleared first, so the previous supplier's list is never shown
			// while the new one loads.
			CurrencyList = null;
			if (selectedItem != null && selectedItem.Entity != null &&
			    !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
			{
				// After the initial load, a supplier change drops the tax code and net value
				// chosen for the previous supplier.
				if (!_isInitialLoad && this.AlphanumericTaxCodeLookup.SelectedItem != null)
			    {
                    this.AlphanumericTaxCodeLookup.SelectedItem = null;
				    InvoiceHeader.AtcId = null;
				    InvoiceHeader.AtcCode = null;
			    }
			    if (!_isInitialLoad && InvoiceHeader.NetValue != null)
			    {
			        InvoiceHeader.NetValue = null;
			    }
				_invoiceLookupRequest.SupplierId = selectedItem.Entity.CompanyId;
				// Intergroup status must be known before the currency default is picked, so the
				// intergroup flag is loaded first and the currency list after it.
				await SetIsEGroupCompany(selectedItem.Entity.CompanyId);
				await GetCurrencyListByCompany();

				if (InvoiceHeader != null)
				{
					// Only a new invoice takes the supplier name as its text. An existing invoice
					// keeps its own text.
					if (InvoiceHeader.IsNewInvoice)
						InvoiceHeader.InhText = selectedItem.Entity.CompanyName;

					// Credit days, supplier id and name are written only while the context is
					// dirty. Otherwise these header values stay as they were loaded.
					if (NavigationContext != null && NavigationContext.IsDirty == true)
					{
						if (!_isCopyToCreditNote)
						{
							// A supplier without credit days gets the header default, for example
							// CreditDays null gives DefaultCreditDays.
							if (!selectedItem.Entity.CreditDays.HasValue)
								InvoiceHeader.CreditDays = InvoiceHeader.DefaultCreditDays;
							else
								InvoiceHeader.CreditDays = selectedItem.Entity.CreditDays.Value;
						}
						InvoiceHeader.CmpId = selectedItem.Entity.CompanyId;
						InvoiceHeader.CmpName = selectedItem.Entity.CompanyName;
					}
				}
                CheckForWithholdingTax();
				CheckforIsValidForKid();
			}
			else
			{
				_invoiceLookupRequest.SupplierId = null;
				if (InvoiceHeader != null)
				{
					InvoiceHeader.CmpId = null;
				}
			}

			
		}


		/// <summary>
		/// Loads the invoice for _accountingCompanyId and _voucherNumber and restores the lookups
		/// from it. This covers company, project, supplier and tax code, plus the
		/// copy-to-credit-note adjustments. It stops early when GetInvoice leaves InvoiceHeader
		/// null, and both exits lower the busy state raised here.
		/// </summary>
		public async Task GetInvoiceHeaderAndDetails()
		{
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();

			AddIsBusy();
			await GetInvoice(token);

			string matchingInvoiceId = null;

			if (InvoiceHeader == null)
			{
				RemoveIsBusy();
				return;
			}


			if (_accountingCompanyId != null)
			{
				
				AccCompanyDetail accountinCompany = null;

				// A fresh token is created for the company request, so it does not reuse the token
				// from the invoice load.
				ReleaseCurrentCancelationToken();
				token = CreateCurrentCancelationToken();
				try
				{
					accountinCompany =
						await VMService.DataService.AccountsServiceCoreAPI
							.GetAccountingCompanyById(
							_accountingCompanyId
							, token);

				}
				catch (OperationCanceledException)
				{
				}

                if (accountinCompany != null && accountinCompany.VesselManagementDetail.Any() && InvoiceHeader != null)
                {
					var vesManagement = accountinCompany.VesselManagementDetail.Where(x => x.WelnerenAuxcode == InvoiceHeader.InhVessel).FirstOrDefault();
					if (vesManagement == null)
					{
						vesManagement = accountinCompany.VesselManagementDetail.FirstOrDefault();
					}
					string vesName = vesManagement.WelnerenVesselName;
                }
                if (accountinCompany != null)
                {
					if (AccountingCompanyLookup != null)
					{
						// Shows the loaded company in the lookup through a preview built from the
						// stored id and the fetched name.
						AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel
						{
							Entity = new AccountingCompanyPreview
							{
								AccountingCompanyId = _accountingCompanyId,
								AccountingCompanyName = accountinCompany.CoyName
							}
						};
					}
                }
                if (!String.IsNullOrEmpty(InvoiceHeader.ProjectId))
				{
					// The project selection is rebuilt from the id, company and description stored
					// on the header.
					ProjectLookupControl.SelectedItem = new EntityProjectLookupViewModel(new EntityProjectLookupSearchResponse() { SopId = InvoiceHeader.ProjectId, CoyId = InvoiceHeader.CoyId, SopDesc = InvoiceHeader.ProjectDesc }, NavigationContext);
				}
				if (InvoiceHeader != null)
				{
					AccountsPayableInvoice matchingInvoice = null;

					if (!string.IsNullOrEmpty(matchingInvoiceId))
					{
						matchingInvoice = await VMService.DataService.
							AccountsServiceCoreAPI.GetInvoiceHeaderByInvoiceId(matchingInvoiceId, token);
					}

					_invoiceLookupRequest.SupplierId = InvoiceHeader.CmpId;
					_invoiceLookupRequest.AccountingCompanyId = InvoiceHeader.CoyId;

					_existingCurrency = InvoiceHeader.CurId;

					// The supplier is shown from the id and name stored on the header. The backing
					// field is set directly, so SupplierChanged is not triggered by this
					// assignment.
					CompanySearchResponse selectedSupplier = new CompanySearchResponse();
					selectedSupplier.CompanyId = InvoiceHeader.CmpId;
					selectedSupplier.CompanyName = InvoiceHeader.CmpName;
					if (SupplierLookup != null)
					{
						SupplierLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(selectedSupplier);
						_supplierLookupSelectedItem = SupplierLookup.SelectedItem;
					}

					if (!string.IsNullOrWhiteSpace(InvoiceHeader.AtcCode))
					{
						if (AlphanumericTaxCodeLookup != null)
						{
							AlphanumericTaxCodeLookup.SelectedItem = new ATCMaintainerResponseViewModel(
								new ATCMaintainerResponse
								{
									ATCCode = InvoiceHeader.AtcCode,
									ACCID = InvoiceHeader.AtcId
								}, NavigationContext);
						}
					}

					// A copy becomes a new credit note: the document, file name, supplier invoice
					// number and voucher are cleared. Setting IsCreditNote also sets the
					// CreditedInvoice journal type, and missing credit days get the header
					// default.
					if (_isCopyToCreditNote)
					{
						InvoiceHeader.InhIndid = null;
						UploadInvoiceFileName = null;
						InvoiceHeader.InhSupInv = null;
						IsCreditNote = true;
						InvoiceHeader.InhVoucher = string.Empty;

						if (!InvoiceHeader.CreditDays.HasValue)
							InvoiceHeader.CreditDays = InvoiceHeader.DefaultCreditDays;
					}

                    if (accountinCompany != null && accountinCompany.Company != null)
                    {
                        InvoiceHeader.CustomerCmpId =  accountinCompany.Company.CmpId;
                    }

                    // The existing document id becomes the fallback for UploadInvoiceFileName. The
                    // change is raised because the getter's result depends on this field.
                    _invoiceOldFileName = InvoiceHeader.Entity.InhIndid;
					RaisePropertyChanged(() => UploadInvoiceFileName);
				}
			}

			RemoveIsBusy();
		}

		/// <summary>
		/// Prepares the dialog for either a new invoice or an existing one. The parameter may be
		/// JSON text or a Dictionary&lt;string, object&gt;. After the header exists, it adds
		/// validation rules, picks the department, loads currency rates, ends the initial-load
		/// phase and calls the base Refresh.
		/// </summary>
		protected override async void Refresh(object parameter)
		{
			_isInitialLoad = true;
			CancellationToken token = GetCurrentCancellationToken();

			// These must finish before the header is built. The header takes
			// _createdInInvoiceApproval and _crewSpecificAccountType, the department default reads
			// DepartmentList, and the file checks read the allowed extensions.
			await Task.WhenAll(GetAttributes(token), GetDepartmentList(token), GetGlobalSettingsAsync(token),
				GetAsyncCrewSpecificAccountType(token), GetAllowedExtension(token));

			Type paramType = parameter.GetType();
			Dictionary<string, object> parameters = new Dictionary<string, object>();

			if (parameter != null)
			{
				// A non-generic parameter is parsed from its ToString() text as JSON. A generic
				// one is cast with as, which gives null for any other generic type.
				if (!paramType.IsGenericType)
				{
					parameters = SharedFunctions.ConvertJsonToObject<Dictionary<string, object>>(parameter.ToString());
				}
				else
				{
					parameters = parameter as Dictionary<string, object>;
				}
			}

			// A "Title" key means a new invoice. Otherwise the parameters must contain "CoyId",
			// "InvoiceNumber", "IsCopyToCreditNote", "IsInvoiceCreatedInInvoiceApproval",
			// "InvoiceApprovalStatus" and "VoucherNumber", and the direct casts throw on a missing
			// key or a wrong type.
			if (parameters != null && parameters.ContainsKey("Title"))
			{
				IsInvoiceCreatedInInvoiceApprovalEnabled = true;

				InvoiceHeader = new AddEditEntityInvoiceHeaderViewModel(
					new InvoiceHeaderEditEntityResponse
					{
						Attribute = Convert.ToInt32(_createdInInvoiceApproval)
					}, NavigationContext, false,
					RaiseCommandChanges, _isCopyToCreditNote, _eGroupINVCurrRestriction, AwaitingApprovalInvoiceTypeEnum.NonPo, _crewSpecificAccountType);

				// Recharge and recovery each need both the security key permission and their own
				// global setting.
				AllowRecharge = VMService.ModuleService.GetSecurityKey("Invoicing",
					"E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission && VMService.ModuleService.GlobalSettings.AccEntityRecharges;

				AllowRecovery = VMService.ModuleService.GetSecurityKey("Invoicing",
					"E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission && VMService.ModuleService.GlobalSettings.AccEntityRecoveries;

				InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;

				IsCreditNote = false;

				Title = (string)parameters["Title"];
				InitialiseLookups();

				if (parameters.ContainsKey("CoyId"))
				{
					// When a new invoice is opened with "CoyId", the parameters must also carry
					// "IsNavigatedWithAccountingCompanyId".
					_isNavigatedWithAccountingCompanyId = (bool)parameters["IsNavigatedWithAccountingCompanyId"];
				}

				// PaymentTerms was set by GetGlobalSettingsAsync during the parallel load. It
				// stays 0 if that load produced no settings.
				InvoiceHeader.MaxPaymentTerms = PaymentTerms;
			}
			else
			{

				_accountingCompanyId = (string)parameters["CoyId"];
				string invoiceNumber = (string)parameters["InvoiceNumber"];
				_isCopyToCreditNote = (bool)parameters["IsCopyToCreditNote"];
				AllowRecharge = VMService.ModuleService.GetSecurityKey("Invoicing",
					"E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission && VMService.ModuleService.GlobalSettings.AccEntityRecharges;

				AllowRecovery = VMService.ModuleService.GetSecurityKey("Invoicing",
					"E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission && VMService.ModuleService.GlobalSettings.AccEntityRecoveries;

				// The backing field is written and the change raised explicitly, so the view sees
				// the value taken from the parameters.
				_isInvoiceCreatedInInvoiceApprovalEnabled = (bool)parameters["IsInvoiceCreatedInInvoiceApproval"];
				RaisePropertyChanged(
					() => IsInvoiceCreatedInInvoiceApprovalEnabled
				);

				if (!_isCopyToCreditNote)
				{
					// For example, invoice "I100" of company "C1" gives the title "Edit Invoice /
					// Credit Note - I100 (C1)".
					Title = string.Format("Edit Invoice / Credit Note - {0} ({1})",
						invoiceNumber,
						_accountingCompanyId);
				}
				else
				{
					Title = "Register Entity Invoice / Credit Note";
				}

				_groupApprovalStatus = (InvoiceApprovalStatus)parameters["InvoiceApprovalStatus"];

				_voucherNumber = (string)parameters["VoucherNumber"];

				InitialiseLookups();

				await GetInvoiceHeaderAndDetails();
				invoiceNumber = null;
			}


			if (InvoiceHeader != null)
			{
				// The PO field is shown only when invoice-approval creation is enabled and the
				// header status text is not the ForApproval key.
				IsPOOrderNumberFieldVisible = this._isInvoiceCreatedInInvoiceApprovalEnabled && this._invoiceHeader.InhStatus.ToString() != EnumsHelper.GetKeyValue(InvoiceStatus.ForApproval);
				if (InvoiceHeader.EntityInvoiceDetailsControlViewModel != null)
				{
					// Snapshot of the loaded line count, 0 for no lines, which Save compares
					// against later.
					_originalRecordsCount =
					InvoiceHeader.EntityInvoiceDetailsControlViewModel == null ||
					!InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any() ? 0 :
					InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Count;
					InvoiceHeader.EntityInvoiceDetailsControlViewModel.IsEntityAndQuickAccountAllocation = true;
				}

				// Added only after the lookups and header exist, because each rule depends on a
				// lookup being non-null or reads the header.
				AddValidationRules();

				// A new invoice without a department defaults to the list entry with identifier
				// "ACCT", or to none if it is missing. An existing department is reselected from
				// the list by its id.
				if (string.IsNullOrEmpty(InvoiceHeader.InhId) && string.IsNullOrEmpty(InvoiceHeader.DepId))
				{
					if (DepartmentList != null && DepartmentList.Any())
					{
						_selectedDepartment =
						   DepartmentList.Where(x => x.Identifier == "ACCT").FirstOrDefault();
						InvoiceHeader.Entity.DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : null;
						InvoiceHeader.Entity.DepName = SelectedDepartment != null ? SelectedDepartment.Description : null;
					}
				}
				else if (!string.IsNullOrEmpty(InvoiceHeader.DepId))
				{
					if (DepartmentList != null && DepartmentList.Any())
					{
						_selectedDepartment =
							DepartmentList.Where(x => x.Identifier == InvoiceHeader.DepId).FirstOrDefault();
					}
				}

				// The backing field was set directly above, so the view is told explicitly.
				RaisePropertyChanged(() => SelectedDepartment);

                await InvoiceHeader.GetCurrencyRates();

				// Viewing the stored document makes sense only for a saved invoice, so it is
				// disabled for new invoices and copies.
				if (_isCopyToCreditNote || (InvoiceHeader != null && InvoiceHeader.IsNewInvoice))
				{
					CanViewDocument = false;
				}
				else
				{
					CanViewDocument = true;
				}

				// From here on, supplier and company changes clear the tax code and net value.
				_isInitialLoad = false;

				if (!_isNavigatedWithAccountingCompanyId)
				{
					InvoiceHeader.SetStartMarkDirty();
				}

				base.Refresh(parameter);
			}
		}

		//API Request
		private async Task GetAttributes(CancellationToken token)
		{


			// Reads the invoice-header table attributes to get the CreatedInInvoiceApproval value.
			// A cancelled request leaves _createdInInvoiceApproval unchanged.
			AddIsBusy();
			List<TableAttribute> result = null;
			try
			{
				result =
					await VMService.DataService.SSSharedAPI.GetTableAttributesByName(invoiceHeader, token);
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
				AttributeManager<InvoiceHeaderAttribute> attributeManager =
					result == null
						? null
						: new AttributeManager<InvoiceHeaderAttribute>(result);

				_createdInInvoiceApproval =
					attributeManager.GetAttributeValue(InvoiceHeaderAttribute.CreatedInInvoiceApproval);

			}
		}

		private void InitialiseLookups()
		{
			// Recreates the four lookups with their callbacks. Suppliers are limited to the
			// Supplier company type, with credit and active service types fetched.
			SupplierLookup = new CompanyLookupControlViewModel(NavigationContext,
				new CompanyLookupParameters
				{
					CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Supplier },
					ShowCredit = true,
					FetchActiveCompServType = true
				},
				SupplierLookup_SelectedItemChanged);

			ProjectLookupControl = new EntityProjectLookupControlViewModel(NavigationContext,
				ProjectLookupControl_SelectedItemChanged);

			AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext,
				AccountingCompanyLookup_SelectedItemChanged);

			AlphanumericTaxCodeLookup = new AlphanumericTaxCodeLookupControlViewModel(NavigationContext, AtcCodeLookup_SelectedItemChanged);
		}

		//API Request
		private async Task GetCurrencyListByCompany()
		{
			
			// The current token is released without being cancelled and replaced by a new one;
			// SupplierChanged awaits SetIsEGroupCompany before this runs.
			ReleaseCurrentCancelationToken();
			CancellationToken cancelToken = CreateCurrentCancelationToken();

			try
			{
				// Does nothing without a selected supplier. Otherwise it fetches that supplier's
				// currencies, publishes the list to the header and picks the invoice currency.
				if (SupplierLookupSelectedItem != null)
				{
					string defaultInterGroupCurrency = null;
					List<string> supplierIds = new List<string> { SupplierLookupSelectedItem.Entity.CompanyId };
					List<CmpCurrDetail> supplierCurrencyList =
						await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(supplierIds, cancelToken);

					if (supplierCurrencyList != null && supplierCurrencyList.Any())
					{

						bool invoiceCurrencyFound = supplierCurrencyList.Any(ac => ac.CurId == InvoiceHeader.CurId);

						// A header currency the supplier no longer lists is appended, so it stays
						// selectable. For example, a supplier with EUR and USD plus a header in
						// GBP gives EUR, USD, GBP.
						if (!invoiceCurrencyFound)
						{
							if (InvoiceHeader != null && !string.IsNullOrEmpty(InvoiceHeader.CurId))
							{
								supplierCurrencyList.Add(new CmpCurrDetail
								{
									CurId = InvoiceHeader.CurId
								});
							}
						}

						// Entries with the highest CmcDefault come first, so FirstOrDefault below
						// picks the supplier's default.
						CurrencyList = supplierCurrencyList.OrderByDescending(x => x.CmcDefault).Select(
							x => x.CurId).ToList();

						 InvoiceHeader.AvailableCurrencies = CurrencyList;

					     if (InvoiceHeader.IsSupplierEgroupCompany)
					    {
						    defaultInterGroupCurrency = _eGroupINVCurrRestriction;
					    }

						// An existing invoice reselects the currency it was loaded with. If that
						// currency is not in the list, CurId becomes null and falls through to the
						// default below.
						if (InvoiceHeader != null && !InvoiceHeader.IsNewInvoice)
						{
							InvoiceHeader.CurId = CurrencyList.Where(x => x == _existingCurrency).
								FirstOrDefault();
						}
						// Without a currency, a normal supplier gets the first entry. An
						// intergroup supplier gets _eGroupINVCurrRestriction, or null if the list
						// lacks it.
						if (InvoiceHeader != null && InvoiceHeader.CurId == null)
						{
							if (defaultInterGroupCurrency == null)
							{
								InvoiceHeader.CurId = CurrencyList.FirstOrDefault();
							}
							else
							{
								InvoiceHeader.CurId = CurrencyList.Where(x => x == defaultInterGroupCurrency).
									FirstOrDefault();
							}
						}
					}
					else
					{
						// With no supplier currencies, the list holds only the header's current
						// currency.
						CurrencyList = new List<string> { InvoiceHeader.CurId };
					}
				}
			}
			catch (OperationCanceledException)
			{
			}
		}

		//API Request
		private async Task SetIsEGroupCompany(string companyId)
		{
            // A supplier counts as intergroup when any of its services has the IntergroupSupplier
            // type key. When the request is cancelled, the flag and CmpId are left unchanged.
            List<CompanyService> companyServices = await GetCompanyServicesByCompanyId(companyId);

            if (companyServices != null)
            {
                InvoiceHeader.IsSupplierEgroupCompany =
                    companyServices.Any(cs => cs.CmtId == EnumsHelper.GetKeyValue(CompanyTypeEnum.IntergroupSupplier));
                InvoiceHeader.CmpId = companyId;

            }
        }

        private async Task<List<CompanyService>> GetCompanyServicesByCompanyId(string companyId)
        {

            // Replaces the shared token, so this request runs under a new current token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            List<CompanyService> companyServices = null;
			try
			{
                companyServices =
					await VMService.DataService.ShipsureMaintainerService.GetCompanyServices(companyId, cancelToken);
			}
			catch (OperationCanceledException)
			{
			}
			return companyServices;
		}

		//API Request
		private async Task GetDepartmentList(CancellationToken token)
		{
			// The departments are loaded only once. Later refreshes reuse the list until Cleanup
			// nulls it.
			if (DepartmentList == null)
			{
				AddIsBusy();
				try
				{
					DepartmentList =
						await VMService.DataService.SSSharedAPI.GetDepartmentList(
							new DepartmentFilter
							{
								IsValidAPInvoice = true
							},false, token);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
			}
		}

		private void OnDepartmentListSelectionChanged(Lookup selectedValue)
		{
			// A null selection leaves the header's department unchanged.
			if (selectedValue != null)
			{
				InvoiceHeader.DepId = selectedValue.Identifier;
				InvoiceHeader.DepName = selectedValue.Description;
			}
		}

		//API Request
		private async Task GetInvoice(CancellationToken token)
		{
			// The header is cleared first, so GetInvoiceHeaderAndDetails can detect a failed or
			// cancelled load by a null InvoiceHeader. Loading needs both the company id and the
			// voucher number.
			InvoiceHeader = null;

			if (_accountingCompanyId != null && _voucherNumber != null)
			{
				InvoiceHeaderEditEntityResponse invoice = null;

				try
				{
					invoice =
						await VMService.DataService.AccountsServiceCoreAPI
							.GetEntityInvoiceByCoyAndVoucher(new EntityInvoiceByCoyAndVoucherRequest
							{
                                AccountingCompanyId= _accountingCompanyId,
                                VoucherNumber= _voucherNumber
							
							}, token);
				}
				catch (OperationCanceledException)
				{
				}

				if (invoice != null)
				{
					InvoiceHeader = new AddEditEntityInvoiceHeaderViewModel(invoice,
						NavigationContext, false, RaiseCommandChanges,
						_isCopyToCreditNote, _eGroupINVCurrRestriction, AwaitingApprovalInvoiceTypeEnum.NonPo,
						_crewSpecificAccountType);
				}
				invoice = null;

				if (InvoiceHeader != null)
				{

					// The stored journal type sets IsCreditNote. A null type is treated as a plain
					// invoice.
					if (InvoiceHeader.InhJournalType != null)
					{
						InvoiceTypeToggled(InvoiceHeader.InhJournalType);
					}
					else
					{
						InvoiceTypeToggled(EnumsHelper.GetKeyValue(JournalType.Invoice));
					}



					RaiseInvoiceCommandChanges();

					// The header and each existing line report changes to
					// InvoiceHeader_PropertyChanged. CleanupInvoice removes these subscriptions.
					InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;

					InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.ToList().
						ForEach(id => id.PropertyChanged += InvoiceHeader_PropertyChanged);
				}
			}
		}

		private void RaiseInvoiceCommandChanges()
		{
			// Only commands that have already been created are refreshed, so their lazy getters
			// are not triggered here.
			if (_openFileCommand != null)
			{
				OpenFileCommand.RaiseCanExecuteChanged();
			}
			if (_viewDocumentCommand != null)
			{
				ViewDocumentCommand.RaiseCanExecuteChanged();
			}
		}

		private bool CanOpenFile()
		{
			return true;
		}

		private void OpenFile()
		{
			OpenFileWithDrag(false);
		}

		/// <summary>
		/// If the existing document is still the current file and has not been downloaded or
		/// decided on, the user is asked whether to append to it. Yes downloads it and includes it
		/// with the new files, and No opens the dialog without it.
		/// </summary>
		private void OpenFileWithDrag(bool isDrag)
		{
			if (InvoiceHeader != null && !String.IsNullOrWhiteSpace(InvoiceHeader.InhIndid)
				&& String.Equals(UploadInvoiceFileName, InvoiceHeader.InhIndid)
		   && String.IsNullOrWhiteSpace(_oldFilePath) && !_isDocumentDecisiionMade)
			{
				DialogParameters dialogParameters = new DialogParameters
				{
					Content = "Do you want to append to the existing document?",
					CancelButtonContent = "No",
					OkButtonContent = "Yes",
					Closed = (value) =>
					{
						// A closed dialog without an answer counts as No through
						// GetValueOrDefault. Either way the question is not asked again for this
						// invoice.
						Task r = OpenFileAsync(value.GetValueOrDefault(), isDrag);
						_isDocumentDecisiionMade = true;
					}
				};
				VMService.DialogService.Confirm(dialogParameters);
			}
			else
			{
				Task r = OpenFileAsync(false, isDrag);
			}
		}

		/// <summary>
		/// Assembles the attachment list for the document dialog. It holds the current
		/// _documentPath entries, including the downloaded existing document when requested,
		/// followed by the dropped files when isDrop is set. The dialog is then opened with the
		/// allowed extensions.
		/// </summary>
		private async Task OpenFileAsync(bool isFetchDocument, bool isDrop)
		{
			if (_documentPath == null)
			{
				_documentPath = new List<Lookup>();
			}

			if (isFetchDocument)
			{
				await GetDocumentPath(UploadInvoiceFileName);

				if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
				{
					if (_documentPath == null)
					{
						_documentPath = new List<Lookup>();
					}
					_documentPath.Add(new Lookup
					{
						Description = Path.GetFileNameWithoutExtension(_oldFilePath),
						Identifier = _oldFilePath
					});
				}
			}

			List<Lookup> filesToUpload = new List<Lookup>();
			if (_documentPath != null && _documentPath.Any())
			{
				// Sends copies, so the dialog's list shares no Lookup objects with _documentPath
				// or _draggedFiles.
				filesToUpload.AddRange(_documentPath.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }));
			}
			if (isDrop)
			{
				if (_draggedFiles != null && _draggedFiles.Any())
				{
					filesToUpload.AddRange(_draggedFiles.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }));
				}
			}

			Dictionary<string, object> paramters = new Dictionary<string, object>();

			paramters.Add("Attachments", filesToUpload);
			paramters.Add("ParentId", ID);
			paramters.Add("IsDrop", isDrop);
			paramters.Add("IsOpenPreviousSelectedLocation", true);
			paramters.Add("CloudDocExtensions", _cloudEntityExtensionDetails);

			VMService.ModuleNavigationService.Invoicing.NavigateEntityAddNonPoDocument(
			NavigationContext, paramters);
		}

        private async Task GetDocumentPath(string uploadInvoiceFileName)
		{
			// A download needs a document name, the accounting company id and a voucher. New
			// invoices therefore never fetch a previous document.
			if (!String.IsNullOrEmpty(uploadInvoiceFileName)
				&& !String.IsNullOrWhiteSpace(_accountingCompanyId)
				&& !String.IsNullOrWhiteSpace(InvoiceHeader.InhVoucher))
			{
				AddIsBusy();
				try
				{
					string path = string.Empty;

					// Asks for the document to be stored in the application-data folder as
					// _invoiceOldFileName plus ".pdf", without showing the download in the UI.
					var request = new CustomQueueRequest
					{
						HideDownloadedDocumentOnUI = true,
						FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _invoiceOldFileName + ".pdf")
					};

					path =
						await VMService.DataService.SolmeLixDocumentServiceAPI
							.DownloadInvoiceDocument(
								new DownloadInvoiceDocumentRequest
								{
									EttId = InvoiceHeader.InvoiceDocEttId,
									CoyId = _accountingCompanyId,
									InhVoucher = InvoiceHeader.InhVoucher
								}, request, GetCurrentCancellationToken());
					if (!string.IsNullOrWhiteSpace(path))
					{
						// A blank path clears _oldFilePath, which leaves the append question open
						// for a later attempt.
						_oldFilePath = path;
					}
					else
					{
						_oldFilePath = null;
					}
				}
				catch (OperationCanceledException)
				{
				}

				RemoveIsBusy();
			}
		}

		private void OnInvoiceFileNameChanged()
		{
			// Previews only the chosen file and allows no additions. Cancelling the preview runs
			// RejectDocumentAction.
			DocumentPreviewRequest docRequest = new DocumentPreviewRequest
			{
				Files = new List<string> { UploadInvoiceFileName },
				CanAddNewFiles = false,
				CloseOnCancelAction = RejectDocumentAction,
			};

			VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, docRequest);
		}

		public override bool CanClose()
		{
			// Closing is refused while any operation holds the busy state.
			return (!IsBusy);
		}



		/// <summary>
		/// First stage of saving. It rejects a chosen file that is in use and stamps new invoices
		/// with the non-PO source and journal type. It validates the lines and copies them into the
		/// entity, then either warns, asks about a grouped invoice, or goes straight on to
		/// SaveConfirmation.
		/// </summary>
		private void Save()
		{
            string validateMessage = string.Empty;

            // Reads the backing field, so only a newly chosen file is checked and not the existing
            // document id.
            if (!string.IsNullOrWhiteSpace(_uploadInvoiceFileName))
            {
				string attachmentUploadFilefilter = "";
				if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
				{
					foreach (CloudEntityExtensionDetail ext in _cloudEntityExtensionDetails)
					{
						attachmentUploadFilefilter = attachmentUploadFilefilter + ext.DetName + "|*" + ext.DetExtension + "|";
					}
					attachmentUploadFilefilter = attachmentUploadFilefilter.Trim(new Char[] { '|' });
				}
				FileDialogParameters fileParameters =
					new FileDialogParameters(false)
					{
						Filter = attachmentUploadFilefilter,
						Title = "Open",
						Multiselect = true
					};
				if (fileParameters != null)
				{
                	fileParameters.FileName = _uploadInvoiceFileName;
                	validateMessage = fileParameters.IsFileinUse();

                	fileParameters = null;
				}
			}

            if (string.IsNullOrEmpty(validateMessage))
            {
	            if (InvoiceHeader.IsNewInvoice)
	            {
		            InvoiceHeader.AstId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AccountsSourceType.NonPoInvoice);

		            InvoiceHeader.InhJournalType = InvoiceHeader.InhJournalType =
			            IsCreditNote ? EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.CreditedInvoice) :
				            EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.Invoice);
	            }

	            if (InvoiceHeader != null && InvoiceHeader.EntityInvoiceDetailsControlViewModel != null &&
		            InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null &&
		            InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any())
	            {


		            if (InvoiceHeader.EntityInvoiceDetailsControlViewModel != null &&
			            InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null &&
			            InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any())
		            {
			            // All stops at the first invalid line, and Save returns without a message
			            // of its own.
			            if (!InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.
				            ToList().All(x => x.Validate()))
			            {
				            return;
			            }
		            }

		            // The entity's detail list is refilled from the line view models so it matches
		            // what is on screen.
		            if (InvoiceHeader.Entity.InvoiceDetail != null)
		            {
			            InvoiceHeader.Entity.InvoiceDetail.Clear();
		            }
		            else
		            {
			            InvoiceHeader.Entity.InvoiceDetail = new List<InvoiceDetailEditEntityResponse>();
		            }
		            InvoiceHeader.Entity.InvoiceDetail.AddRange(
			            InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Select(x => x.Entity).ToList());
	            }


	            if (InvoiceHeader != null && InvoiceHeader.EntityInvoiceDetailsControlViewModel != null &&
		            InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.IsInEditMode)
	            {
		            VMService.DialogService.AlertOnUI(MessageType.Warning,
			            "Commit invoice detail row before save.");
	            }
	            else if ((_groupApprovalStatus == InvoiceApprovalStatus.Approved
		              || _groupApprovalStatus == InvoiceApprovalStatus.AwaitingApproval)
		             && _originalRecordsCount !=
		             InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Count)
	            {
		            VMService.DialogService.Confirm(
			            "The invoice you are changing is a master invoice. If it is changed, its entire group of invoices will have to be coded individually. Do you wish to proceed?",
			            SaveConfirmation);
	            }
	            else
	            {
		            SaveConfirmation(true);
	            }
            }
            else
            {
				VMService.DialogService.Alert(validateMessage);
            }
		}
		/// <summary>
		/// Second stage of saving, run only on an explicit Yes. It fetches existing seafarer
		/// recovery for saved invoices. It validates the header and the dialog, runs the recovery
		/// checks in order, then checks for a duplicate supplier invoice number. Each failing check
		/// shows its warning and stops the save.
		/// </summary>
		private async void SaveConfirmation(bool? reply)
		{
			if (reply.HasValue && reply.Value)
			{
				if (_addValidationRules)
				{
					// Restores the rules that were cleared when the dialog was reset for another
					// invoice.
					AddValidationRules();
					_addValidationRules = false;
				}
				if (InvoiceHeader != null)
				{
					_isForSave = true;

					if (InvoiceHeader != null && string.IsNullOrWhiteSpace(InvoiceHeader.InhKidNumber))
					{
						// A blank KID is sent as null.
						InvoiceHeader.InhKidNumber = null;
					}

					List<SeafarerRecoveryDetailsForConsumeResponse> allHederSeafarerRecovery = null;
					if (!string.IsNullOrWhiteSpace(InvoiceHeader.InhId) &&
						InvoiceHeader.EntityInvoiceDetailsControlViewModel != null
						&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null
						&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails != null
						&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails.Any())
					{
						AddIsBusy();
						try
						{
							allHederSeafarerRecovery = await VMService.DataService.SSFinanceAPI.GetSeafarerRecoveryDetailsForConsume(null, InvoiceHeader.InhId, GetCurrentCancellationToken());

						}
						catch (OperationCanceledException)
						{
						}
						finally
						{
							RemoveIsBusy();
						}
					}
					// The non-short-circuit & makes both validations run, so errors from the
					// header and from this view model appear together.
					if (InvoiceHeader.Validate()
						&
						Validate())
					{
						if (InvoiceHeader.EntityInvoiceDetailsControlViewModel != null &&
						!InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any())
						{
							VMService.DialogService.AlertOnUI(MessageType.Warning,
								"{0} detail line(s) is missing.");
						}
						else if (InvoiceHeader.EntityInvoiceDetailsControlViewModel != null && InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null 
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails != null
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails.Any()
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any(
							x => x.IsSeafarerRecoveryAvailable == true
							&& x.IsSeafarerRecoveryConsumed == true
							&& x.IsSeafarerExpenseLine == false))
						{
							// This warning shows when a line still has available recovery that is
							// already consumed and is not a seafarer expense line.
							VMService.DialogService.AlertOnUI(MessageType.Warning,
								"Can not consume seafarer recovery. Seafarer recovery on some lines are already consumed.");
						}
						else if (InvoiceHeader.EntityInvoiceDetailsControlViewModel != null && InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails != null
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails.Any()
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any(
							x => x.IsSeafarerRecoveryAvailable == true
							&& x.IsSeafarerRecoverySelected == false
							&& x.IsSeafarerExpenseLine == false))
						{
							// This warning shows when a line has available recovery that is not
							// selected and is not a seafarer expense line.
							VMService.DialogService.AlertOnUI(MessageType.Warning,
								"Please consume all seafarer recovery. Seafarer recovery on some lines are not consumed.");
						}
						else if (InvoiceHeader.EntityInvoiceDetailsControlViewModel != null && InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails != null
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails.Any()
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any(
							x => x.IsSeafarerRecoveryAvailable == true
							&& x.IsSeafarerRecoverySelected == true
							&& x.AccId == "ZP"))
						{
							// This warning shows when a line with selected recovery has the
							// account code "ZP".
							VMService.DialogService.AlertOnUI(MessageType.Warning,
								"Can not consume seafarer recovery for invoice line having account code 'ZP'.");
						}
						else if (InvoiceHeader.EntityInvoiceDetailsControlViewModel != null && InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails != null
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails.Any()
							&& allHederSeafarerRecovery != null && allHederSeafarerRecovery.Any(r => string.IsNullOrWhiteSpace(r.IndId)))
						{
							// This warning shows when a recovery record fetched from the server
							// has a blank IndId.
							VMService.DialogService.AlertOnUI(MessageType.Warning,
								"Can not consume seafarer recovery. Some seafarer recovery line are not linked to invoice line.");
						}
						else if (InvoiceHeader.EntityInvoiceDetailsControlViewModel != null && InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails != null
							&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails.Any()
							&&
							allHederSeafarerRecovery != null && allHederSeafarerRecovery.Any(r => !InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails.Select(x => x.SeafarerRecoveryId).ToList().Contains(r.SeafarerRecoveryId)))
						{
							// This warning shows when a recovery record fetched from the server
							// has no matching SeafarerRecoveryId in the consume list.
							VMService.DialogService.AlertOnUI(MessageType.Warning,
								"Please consume all seafarer recovery. Seafarer recovery on some lines are not consumed.");
						}
						else
						{
							var duplicateInvoiceNumberErrorMessage = await ValidateForDuplicateInvoiceNumber();
							if (!string.IsNullOrWhiteSpace(duplicateInvoiceNumberErrorMessage))
							{
								// A duplicate keeps the server message on the header and clears
								// the supplier invoice number, so the user must enter a new one.
								InvoiceHeader.DuplicateInvoiceMessage = duplicateInvoiceNumberErrorMessage;
								InvoiceHeader.InhSupInv = null;
							}
							else
							{
								if(!string.IsNullOrWhiteSpace(InvoiceHeader.DuplicateInvoiceMessage))
									InvoiceHeader.DuplicateInvoiceMessage = null;
								await SaveNonPOInvoice();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Posts the header entity, or a credit-note copy when copying. It trims the text fields
		/// and attaches recovery consume details. Success means ValidationErrors is non-null and
		/// empty. A success uploads the new document and then, depending on the case, resets for
		/// another invoice, reports, or closes. A cancelled save returns null and shows nothing.
		/// </summary>
		private async Task SaveNonPOInvoice()
		{
			bool isSeafarerRecoveryConsumed = false;
			// Without withholding-tax eligibility the tax code and net value are not saved.
			if (!IsValidForWithholdingTax)
			{
				InvoiceHeader.AtcId = null;
                InvoiceHeader.AtcCode = null;
				InvoiceHeader.NetValue = null;
			}

			InvoiceHeaderEditEntityResponse entity = new InvoiceHeaderEditEntityResponse();
			entity = InvoiceHeader.Entity;



			if (_isCopyToCreditNote)
			{
				// A copy posts a separate entity, so the loaded header entity is not the one
				// saved.
				entity = InvoiceHeader.CopyEntityForCreateCreditNote();
			}

			if (entity.InhSupInv != null)
			{
				entity.InhSupInv = entity.InhSupInv.Trim();
			}
			if (entity.InhText != null)
			{
				entity.InhText = entity.InhText.Trim();
			}
			if (entity.InhKidNumber != null)
			{
				entity.InhKidNumber = entity.InhKidNumber.Trim();
			}

			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();

			AddIsBusy();
			EntityPostingResult saveResult = null;
			try
			{
				if(InvoiceHeader.EntityInvoiceDetailsControlViewModel != null && InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null
					&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails != null
					&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails.Any())
				{
					entity.OcrRecoveryToConsumeDetails = new List<OCRRecoveryToConsumeDetails>();
					foreach (var item in InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.SeafarerRecoveryConsumeDetails)
					{
						entity.OcrRecoveryToConsumeDetails.Add(new OCRRecoveryToConsumeDetails
						{
							FcrAction = item.SeafarerAction,
							FcrId = item.SeafarerRecoveryId,
							IndId = item.IndId,
							Text = item.Text
						});
					}
					isSeafarerRecoveryConsumed = true;
				}


				// Tells the server whether a new file is being attached. An existing document id
				// alone does not count.
				entity.IsNewDocumentAttached = !string.IsNullOrWhiteSpace(_uploadInvoiceFileName);
				saveResult =
					await VMService.DataService.AccountsServiceCoreAPI.SaveEntityInvoice(
					entity, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			if (saveResult != null &&
				saveResult.ValidationErrors != null &&
				!saveResult.ValidationErrors.Any())
			{
				if (!string.IsNullOrWhiteSpace(saveResult.InvoiceDocumentId) && !string.IsNullOrWhiteSpace(_uploadInvoiceFileName))
				{
					// The upload runs without being awaited, so the dialog carries on while the
					// document is sent.
					UploadDocument(saveResult.InvoiceDocumentId, entity.CoyId, saveResult.VoucherNumber);
				}

				if (InvoiceHeader != null && InvoiceHeader.IsNewInvoice)
				{
					// Refreshes the crew-specific account types before a fresh header is built
					// with them.
					await GetAsyncCrewSpecificAccountType(token);

					DialogParameters dialogParameters = new DialogParameters
					{
						OkButtonContent = "Yes",
						CancelButtonContent = "No",
						Content =
							string.Format("Invoice '{0}' created successfully. \nVoucher No: {1} \n\nDo you want to add another invoice?",
							InvoiceHeader.InhSupInv, saveResult.VoucherNumber)
						,
						Closed = (response) =>
						{
							if (response == true)
							{

								if (_selectedAccountingCompany != null)
								{
									_selectedAccountingCompany.Cleanup();
									_selectedAccountingCompany = null;
								}

								if (_projectLookupControl != null && _projectLookupControl.SelectedItem != null)
								{
									_projectLookupControl.SelectedItem = null;
								}

								if (_documentPath != null && _documentPath.Any())
								{
									_documentPath.Clear();
								}

								_oldFilePath = null;
								_isDocumentDecisiionMade = false;
								CleanupInvoice();

								// Builds the next empty header the same way Refresh's new-invoice
								// branch does and hooks its change events.
								InvoiceHeader = new AddEditEntityInvoiceHeaderViewModel(new InvoiceHeaderEditEntityResponse
								{
									Attribute = Convert.ToInt32(_createdInInvoiceApproval)
								}, NavigationContext, false, RaiseCommandChanges, 
								_isCopyToCreditNote, _eGroupINVCurrRestriction, AwaitingApprovalInvoiceTypeEnum.NonPo,
							  _crewSpecificAccountType);

								InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;
								if (InvoiceHeader.EntityInvoiceDetailsControlViewModel != null
									&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null
									&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any())
								{
									InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.ToList().
										ForEach(id => id.PropertyChanged += InvoiceHeader_PropertyChanged);
								}

								InvoiceHeader.InhJournalType = InvoiceHeader.InhJournalType =
									IsCreditNote ? EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.CreditedInvoice) :
										EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.Invoice);
								// Keeps the department of the previous invoice. SelectedDepartment
								// must be non-null here, or this line throws.
								InvoiceHeader.Entity.DepId = SelectedDepartment.Identifier;
								InvoiceHeader.Entity.DepName = SelectedDepartment.Description;

								SupplierLookupSelectedItem = null;
								UploadInvoiceFileName = null;
								if (AlphanumericTaxCodeLookup != null)
								{
									AlphanumericTaxCodeLookup.SelectedItem = null;
								}
								IsValidForWithholdingTax = false;
								IsValidForKID = false;
								if (!string.IsNullOrWhiteSpace(_prevKIDValue))
								{
									_prevKIDValue = null;
								}
								_isForSave = false;
								InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails = _invoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails;
								ClearValidationRules();
								// The rules cleared above are added again on the next
								// SaveConfirmation.
								_addValidationRules = true;
							}
							else
							{
								// Answering No reports the save to the parent and closes.
								SendSaveResult(saveResult);
								CloseAfterSave();
							}
						}
					};

					VMService.DialogService.Confirm(dialogParameters);

				}
				else if (_isCopyToCreditNote)
				{
					// {3} reads "Credit note" or "Invoice", for example "Credit note created
					// successfully." followed by company, number and voucher.
					VMService.DialogService.Alert(string.Format("{3} created successfully. \nCoyId : {0} \n{3} number : {1} \nVoucher number : {2}.",
					InvoiceHeader.CoyId, InvoiceHeader.InhSupInv, saveResult.VoucherNumber, IsCreditNote ? "Credit note": "Invoice" ));

					SendSaveResult(saveResult);
					CloseAfterSave();
				}
				else if (!InvoiceHeader.IsNewInvoice)
				{
					VMService.DialogService.Alert(string.Format("{3} updated successfully. \nCoyId : {0} \n{3} number : {1} \nVoucher number : {2}.",
						InvoiceHeader.CoyId, InvoiceHeader.InhSupInv, saveResult.VoucherNumber, IsCreditNote ? "Credit note" : "Invoice"));

					SendSaveResult(saveResult);
					CloseAfterSave();
				}
				else
				{
					CloseAfterSave();
				}
			}
			else if (saveResult != null && saveResult.ValidationErrors != null)
			{
				// Each server validation error gets its own warning.
				foreach (string error in saveResult.ValidationErrors)
				{
					VMService.DialogService.AlertOnUI(MessageType.Warning, error);
				}
			}
			if (isSeafarerRecoveryConsumed)
			{
				// Runs whenever recovery details were sent, even if the save failed, so listeners
				// on "RefreshSeafarerRecovery" reload for that company.
				Messenger.Default.Send(entity.CoyId, "RefreshSeafarerRecovery");
			}
		}
        /// <summary>
        /// Asks the server whether the supplier invoice number is already used for this company and
        /// supplier. It returns the server message, or null when there is no number or the request
        /// is cancelled. A copy sends no invoice id, so the original invoice also counts as a
        /// match.
        /// </summary>
        public async Task<string> ValidateForDuplicateInvoiceNumber()
        {
            string duplicateInvoiceNumberErrorMessage = null;
            if (InvoiceHeader != null && !string.IsNullOrWhiteSpace(InvoiceHeader.InhSupInv))
            {
                var invoiceHeaderId = _isCopyToCreditNote ? null : InvoiceHeader.InhId;

                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                AddIsBusy();

                try
                {
                    duplicateInvoiceNumberErrorMessage = await VMService.DataService.AccountsServiceCoreAPI.CheckDuplicateInvoiceNumber(new CheckDuplicateInvoiceNumberRequest
                    {
                        InvoiceHeaderId = invoiceHeaderId,
                        AccountingCompanyId = InvoiceHeader.CoyId,
                        SupplierId = InvoiceHeader.CmpId,
                        InvoiceNumber = InvoiceHeader.InhSupInv
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return duplicateInvoiceNumberErrorMessage;
        }

        private void SendSaveResult(EntityPostingResult saveResult)
		{
			// Tells the parent view that this voucher changed. The department field carries the
			// department id.
			Messenger.Default.Send(
				new EntityChangedMessage<EntityNonPOInvoiceForApprovalViewModel>(
					new EntityNonPOInvoiceForApprovalViewModel(
						new EntityCostApprovalDetailsResult
						{
							InvoiceVoucherNumber = saveResult.VoucherNumber,
							AccountingCompanyId = InvoiceHeader.CoyId,
							DepartmentName = InvoiceHeader.DepId
						}, NavigationContext.ParentNavigationContext, null,
						_createdInInvoiceApproval),
					ChangeTypes.Edit,
					NavigationContext != null ? NavigationContext.ParentNavigationContext.ID : string.Empty
				)
			);
		}

		/// <summary>
		/// Uploads the newly chosen file after a successful save. It searches for the cloud
		/// document linked to invoiceDocumentId, uploads under that identifier, then records the
		/// cloud status and the audit-log entry. The local file is deleted afterwards whatever the
		/// outcome, and a failure ends in an alert. The default CancellationToken used here can
		/// never be cancelled.
		/// </summary>
		private async void UploadDocument(string invoiceDocumentId, string coyId, string inhVoucher)
		{
			bool result = false;
            bool response = false;
			// Captured before any await, so later changes to _uploadInvoiceFileName do not affect
			// this upload or the delete at the end.
			string uploadFileName = _uploadInvoiceFileName;

            CloudEntityExtensionDetail extDetail = null;
			// The description is the part after the last backslash, for example "dir\inv.pdf"
			// gives "inv.pdf".
			string documentDescription = !string.IsNullOrEmpty(_uploadInvoiceFileName) ? _uploadInvoiceFileName.Split('\\').Last() : null;
            CloudDocumentDetailsSearchRequest cloudRequest = new CloudDocumentDetailsSearchRequest
			{
				MatchedIdentifiers = new List<string> { invoiceDocumentId },
				DocumentCategories = new List<string>() { EnumsHelper.GetKeyValue(DocumentCategory.InvoiceDocumentEntity) }
			};

			if (!string.IsNullOrEmpty(invoiceDocumentId) && !string.IsNullOrEmpty(_uploadInvoiceFileName))
			{
				
				CreateProgess();
				CancellationToken cancellationToken = new CancellationToken();
				try
				{
					if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_uploadInvoiceFileName).Extension.ToLower()))
					{
						extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_uploadInvoiceFileName).Extension.ToLower());
					}

					// The search result's identifier becomes the upload's EttId. When the search
					// returns null, EttId is null.
					_cloudSearchRes = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearchFirst(cloudRequest, cancellationToken);

					ApiCloudDocumentUploadResponse cloudDocument =
						await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(
							new CloudFileRequestNew
							{
								CoyId = coyId,
								EttId = _cloudSearchRes?.CloudDocumentIdentifier
							},
							invoiceDocumentId,
							uploadFileName,
							documentDescription,
							false,
							extDetail,
							cancellationToken);
					result = (cloudDocument != null && cloudDocument.OperationSuccess);

					if (result)
					{
                        CloudStatusForInvoiceDocumentRequest request = new CloudStatusForInvoiceDocumentRequest()
                        {
                            IndId = invoiceDocumentId,
                            CloudStatus = 2,
							FileType = extDetail?.DetExtension ?? new FileInfo(uploadFileName).Extension
                        };

                        response = await VMService.DataService.SSFinanceAPI.UpdateCloudStatusForInvoiceDocument(request, cancellationToken);

                    }
				}
				catch (OperationCanceledException)
				{
					VMService.DialogService.Alert("Failed to upload the invoice document.");
				}

				if (result)
				{
					ReleaseCurrentCancelationToken();
					CancellationToken token = CreateCurrentCancelationToken();

					// The audit-log request needs voucher, company and description. Its result is
					// not used further.
					if (inhVoucher != null && coyId != null && documentDescription != null)
					{
						try
						{
							GetDocumentDataForInvoiceAuditLogRequest request = new GetDocumentDataForInvoiceAuditLogRequest()
							{
								CoyId = coyId,
								InvoiceVoucherId = inhVoucher,
								DocumentDescription = documentDescription
							};

							bool success =
							await VMService.DataService.AccountsServiceCoreAPI.GetDocumentDataForInvoiceAuditLog(request, token);
						}
						catch (OperationCanceledException)
						{
						}
					}
				}

				CleanupProgess();

				try
				{
					// The temporary file is removed after the attempt. A failed delete is ignored.
					if (!string.IsNullOrWhiteSpace(uploadFileName)
						&& File.Exists(uploadFileName))
					{
						File.Delete(uploadFileName);
					}
				}
				catch (Exception)
				{
					
				}
			}

            if (!result)
			{
				VMService.DialogService.Alert("Failed to upload the invoice document.");
			}
		}

		private void CreateProgess()
		{
			// Creates the indicator only once and subscribes, so its completion event runs
			// CleanupProgess.
			if (_progress == null)
			{
				_progress = new ProgressIndicator();

				_progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
			}
		}

		private void CleanupProgess()
		{
			// Unsubscribes before dropping the reference, so a completed indicator cannot call
			// back again.
			if (_progress != null)
			{
				_progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
				_progress = null;
			}
		}

		private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
		{
			CleanupProgess();
		}

		#endregion

		#region Delegate Commands
		private RelayCommand _openFileCommand;

		private RelayCommand _viewDocumentCommand;

		private RelayCommand<string> _invoiceTypeToggleCommand;
		private RelayCommand _saveCommand;
		private RelayCommand _displayBankDetailCommand;
		private RelayCommand<DragEventArgs> _dropFileCommand;
        private RelayCommand _additionalDocumentDialogCommand;
        #endregion

        #region Command Handlers
        public RelayCommand ViewDocumentCommand
		{
			get
			{
				// The command can run only while the header has a document id.
				return _viewDocumentCommand ??
					   (_viewDocumentCommand = new RelayCommand(DownloadDocument, CanDownloadDocument));
			}
		}

		public RelayCommand<string> InvoiceTypeToggleCommand
		{
			get
			{
				return _invoiceTypeToggleCommand ??
				       (_invoiceTypeToggleCommand = new RelayCommand<string>(InvoiceTypeToggled));
			}
		}

		public RelayCommand OpenFileCommand
		{
			get
			{
				// Each command is created on first access. Cleanup nulls the fields, so a later
				// access creates a new instance.
				return _openFileCommand ??
				       (_openFileCommand = new RelayCommand(OpenFile, CanOpenFile));
			}
		}

		public RelayCommand SaveCommand
		{
			get
			{
				// Enabled only while the navigation context is dirty.
				// OnNavigationContextIsDirtyChanged keeps this current.
				return _saveCommand ??
				       (_saveCommand = new RelayCommand(Save, CanSave));
			}
		}

		public RelayCommand DisplayBankDetailCommand
		{
			get
			{
				return _displayBankDetailCommand ??
					   (_displayBankDetailCommand = new RelayCommand(ShowBankDetail, CanShowBankDetail));
			}
		}

		public RelayCommand<DragEventArgs> DropFileCommand
		{
			get
			{
				return _dropFileCommand ??
					   (_dropFileCommand = new RelayCommand<DragEventArgs>(DropFile));
			}
		}

        public RelayCommand AdditionalDocumentDialogCommand
        {
            get
            {
                return
                    _additionalDocumentDialogCommand ??
                    (_additionalDocumentDialogCommand = new RelayCommand(OpenAdditionalDocumentDialog, CanOpenAdditionalDocumentDialog));
            }
        }

        #endregion

        #region Private / Public void Methods
        /// <summary>
        /// Plain and group invoice keys clear IsCreditNote, and the two credited keys set it. Any
        /// other value leaves it unchanged.
        /// </summary>
        private void InvoiceTypeToggled(string journalType)
		{
			if (journalType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.Invoice) ||
				journalType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.GroupInvoice))
			{
				IsCreditNote = false;
			}
			else if (journalType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.CreditedInvoice) ||
				journalType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.CreditedGroupInvoice))
			{
				IsCreditNote = true;
			}
		}

		private bool CanDownloadDocument()
		{
			return InvoiceHeader != null && !string.IsNullOrEmpty(InvoiceHeader.InhIndid);
		}

		private void DownloadDocument()
		{
			Task r = GetInvoiceDocument(InvoiceHeader.InhIndid);
		}

		/// <summary>
		/// Downloads the stored invoice document and passes the returned path to Process.Start. A
		/// blank path or a cancelled download opens nothing.
		/// </summary>
		private async Task GetInvoiceDocument(string documentId)
		{
			if (InvoiceHeader != null)
			{
				AddIsBusy();
				string path = null;
				try
				{
					path =
						await VMService.DataService.SolmeLixDocumentServiceAPI
							.DownloadInvoiceDocument(
								new DownloadInvoiceDocumentRequest
								{
									EttId = InvoiceHeader.InvoiceDocEttId,
									CoyId = InvoiceHeader.CoyId,
									InhVoucher = InvoiceHeader.InhVoucher
								}, null, GetCurrentCancellationToken());
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}

				if (!String.IsNullOrWhiteSpace(path))
				{
					Process.Start(path);
				}
			}
		}

		private bool CanSave()
		{
			return NavigationContext != null ? NavigationContext.IsDirty : false;
		}

		private void AddValidationRules()
		{
			// Adds rules only for what applies. The document rule needs the mandatory setting, the
			// company and supplier rules need their lookups, and the department rule applies only
			// to invoices not created outside invoice approval.
			if (IsInvoiceDocumentMandatory)
			{
				AddPropertyValidation(() => UploadInvoiceFileName, () =>
				{
					return string.IsNullOrWhiteSpace(UploadInvoiceFileName) ? "Document is missing." : null;
				});
			}

			if (AccountingCompanyLookup != null)
			{
				AddPropertyValidation(() => SelectedAccountingCompany,
					() =>
					{
						return SelectedAccountingCompany == null ? "Accounting company is missing." : "";
					});
			}

			if (SupplierLookup != null)
			{
				AddPropertyValidation(() => SupplierLookupSelectedItem,
					() =>
					{
						return SupplierLookupSelectedItem == null ? "Supplier is missing." : "";
					});
			}

			if (InvoiceHeader != null && !InvoiceHeader.IsInvoiceCreatedOutsideInvoiceApproval)
			{
				AddPropertyValidation(() => SelectedDepartment,
				() =>
				{
					return SelectedDepartment == null ? "Department is missing." : null;
				});
			}

			_addValidationRules = false;
		}

		private void ClearValidationRules()
		{
			// All four rules are removed unconditionally, whether or not they were added.
			RemovePropertyValidation(() => UploadInvoiceFileName);
			RemovePropertyValidation(() => SelectedAccountingCompany);
			RemovePropertyValidation(() => SupplierLookupSelectedItem);
			RemovePropertyValidation(() => SelectedDepartment);
		}

		/// <summary>
		/// Also passed to each header as its callback. It refreshes the save, bank-detail and
		/// additional-document commands, and the line grid's custom properties and recharge
		/// command.
		/// </summary>
		public override void RaiseCommandChanges()
		{
			if (_saveCommand != null)
			{
				_saveCommand.RaiseCanExecuteChanged();
			}
			if (_displayBankDetailCommand != null)
			{
				_displayBankDetailCommand.RaiseCanExecuteChanged();
			}

			if (InvoiceHeader != null && InvoiceHeader.EntityInvoiceDetailsControlViewModel != null
				&& InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null)
			{
				InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RaiseCustomProperties();
				InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.RaiseRechargeCommand();
			}

            if (_additionalDocumentDialogCommand != null)
            {
                _additionalDocumentDialogCommand.RaiseCanExecuteChanged();
            }
        }

        public bool CanShowBankDetail()
		{
			// Bank details need a selected supplier with a company id.
			return SupplierLookupSelectedItem != null && SupplierLookupSelectedItem.Entity != null && SupplierLookupSelectedItem.Entity.CompanyId != null;
		}

		public void ShowBankDetail()
		{
			VMService.ModuleNavigationService.Common.NavigateBankDetailView(NavigationContext,
				SupplierLookupSelectedItem.Entity.CompanyId,
				SupplierLookupSelectedItem.Entity.CompanyName);
		}

		private void RejectDocumentAction()
		{
			// Called when the preview is cancelled. The empty name makes UploadInvoiceFileName
			// fall back to the existing document id. _documentPath is reduced to the downloaded
			// existing document, if one is on disk.
			UploadInvoiceFileName = String.Empty;
			if (_documentPath != null && _documentPath.Any())
			{
				_documentPath.Clear();
				if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
				{
					_documentPath.Add(new Lookup
					{
						Description = Path.GetFileNameWithoutExtension(_oldFilePath),
						Identifier = _oldFilePath
					});
				}
			}
		}

		private async Task GetGlobalSettingsAsync(CancellationToken token)
		{

			GlobalSettings settings = null;
			AddIsBusy();
			try
			{
				// A missing or cancelled result leaves PaymentTerms unchanged.
				settings = await VMService.UserSessionData.GetGlobalSettings();
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			if (settings != null)
			{
				PaymentTerms = settings.PaymentTerms;
			}
		}

		private async Task GetAsyncCrewSpecificAccountType(CancellationToken token)
		{

			// Only the CrewSpecific lookup code is requested. The result is passed to each header
			// built later.
			List<FinanceAttributeLookupCode> financeAttributeLookupCodes = new List<FinanceAttributeLookupCode>()
			{
				FinanceAttributeLookupCode.CrewSpecific

			};


			if (financeAttributeLookupCodes != null)
			{

				AddIsBusy();

				try
				{
					_crewSpecificAccountType =
						await VMService.DataService.AccountsServiceCoreAPI.GetFinanceAttributeByLookupCode(
							new GetFinanceAttributeByLookupCodeRequest
							{
								LookupCodeList = financeAttributeLookupCodes
							}, token);
				}
				catch (OperationCanceledException)
				{
				}

				finally
				{
					RemoveIsBusy();
				}



			}
		}

		private void CheckForWithholdingTax()
		{
			// The eligibility check needs both a supplier and an accounting company. Without
			// either, the flag is cleared at once.
			if (SupplierLookupSelectedItem != null && SupplierLookupSelectedItem.Entity != null
			&& !string.IsNullOrWhiteSpace(SupplierLookupSelectedItem.Entity.CompanyId)
				&& SelectedAccountingCompany != null
				&& !string.IsNullOrWhiteSpace(SelectedAccountingCompany.AccountingCompanyId)
				)
            {
				WithholdingValidationReq request = new WithholdingValidationReq
				{
					SupplierId = SupplierLookupSelectedItem.Entity.CompanyId,
                    CustomerCoyId = SelectedAccountingCompany.AccountingCompanyId
				};
				Task r = ValidForWithholdingTax(request);
            }
            else
            {
                IsValidForWithholdingTax = false;
            }

            // During the initial load, an invoice that already has a tax code or a nonzero net
            // value is treated as eligible. ValidForWithholdingTax repeats this after its await,
            // because the server answer can arrive after this line.
            if (_isInitialLoad && InvoiceHeader != null && (!string.IsNullOrWhiteSpace(InvoiceHeader.AtcId) || (InvoiceHeader.NetValue.HasValue && InvoiceHeader.NetValue.Value != decimal.Zero)))
            {
                IsValidForWithholdingTax = true;
			}
		}

		/// <summary>
		/// Sets the flag from the server's answer. An incomplete request clears the flag and the
		/// tax code fields. A cancelled request leaves the flag as it was.
		/// </summary>
		private async Task ValidForWithholdingTax(WithholdingValidationReq request)
		{
			if (request != null && !String.IsNullOrEmpty(request.SupplierId) && !string.IsNullOrWhiteSpace(request.CustomerCoyId))
			{
				AddIsBusy();
				try
				{
                    bool isForWithHoldingTax =
						await VMService.DataService.SSFinanceAPI
							.IsValidForWithholdingTax(request, GetCurrentCancellationToken());

                    IsValidForWithholdingTax = isForWithHoldingTax;

                }
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}

			}
			else
			{
				IsValidForWithholdingTax = false;
				if (InvoiceHeader != null)
				{
					InvoiceHeader.AtcId = null;
                    InvoiceHeader.AtcCode = null;
				}
			}

			if (_isInitialLoad && InvoiceHeader != null && (!string.IsNullOrWhiteSpace(InvoiceHeader.AtcId) || (InvoiceHeader.NetValue.HasValue && InvoiceHeader.NetValue.Value != decimal.Zero)))
			{
				IsValidForWithholdingTax = true;
			}

		}

		/// <summary>
		/// Copies the chosen tax code to the header and turns IsNetValue on. Clearing the selection
		/// clears both fields and turns it off.
		/// </summary>
		private void AtcCodeLookup_SelectedItemChanged(ATCMaintainerResponseViewModel selectedItem)
		{
			if (InvoiceHeader != null)
			{
                if (selectedItem != null)
                {
                    InvoiceHeader.AtcId = selectedItem.ACCID;
                    InvoiceHeader.AtcCode = selectedItem.ATCCode;
					IsNetValue = true;
                }
                else
                {
                    InvoiceHeader.AtcId = null;
                    InvoiceHeader.AtcCode = null;
					IsNetValue = false;
                }
            }
            
		}

        private bool CanOpenAdditionalDocumentDialog()
        {
            // Additional documents need a saved invoice, one with an InhId.
            return _invoiceHeader != null && !string.IsNullOrWhiteSpace(_invoiceHeader.InhId);
        }

        private void OpenAdditionalDocumentDialog()
        {
            if (_invoiceHeader != null && !string.IsNullOrWhiteSpace(_invoiceHeader.InhId))
            {
                VMService.ModuleNavigationService.Common.NavigateEntityAdditionalDocumentsDialogView(NavigationContext,
                     _invoiceHeader.InhId);
            }
        }

		#endregion

		/// <summary>
		/// The KID field applies only to a supplier invoice in "NOK". For example, KID "123" in NOK
		/// is remembered. Switching to EUR clears it, and switching back with a blank KID restores
		/// "123". The check is skipped while a save is in progress.
		/// </summary>
		private void CheckforIsValidForKid()
		{
			if (!_isForSave)
			{
				if (SupplierLookupSelectedItem != null && SupplierLookupSelectedItem.Entity != null
					&& InvoiceHeader.CurId != null)
				{
					if (InvoiceHeader.CurId == "NOK")
					{
						IsValidForKID = true;
						if (string.IsNullOrWhiteSpace(_prevKIDValue))
						{
							_prevKIDValue = !string.IsNullOrWhiteSpace(InvoiceHeader.InhKidNumber) ? InvoiceHeader.InhKidNumber : null;
						}
						else
						{
							InvoiceHeader.InhKidNumber = !string.IsNullOrWhiteSpace(InvoiceHeader.InhKidNumber) ? InvoiceHeader.InhKidNumber : _prevKIDValue;
						}
					}
					else
					{
						IsValidForKID = false;
						InvoiceHeader.InhKidNumber = null;
					}
				}
				else
				{
					IsValidForKID = false;
				}
			}
		}

		private async Task GetAllowedExtension(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				// Loads the allowed extensions for the fixed identifier passed here. A cancelled
				// request keeps the previous list.
				_cloudEntityExtensionDetails =
					await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("SYST00000001", null, token);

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
		/// Releases everything this view model subscribed to or created. That includes the
		/// messenger token, lookups, collections, the header and its handlers, and the commands. It
		/// also clears the parent's dirty flag and its own before the base cleanup.
		/// </summary>
		public override void Cleanup()
		{
			Messenger.Default.Unregister<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);

			if (_invoiceLookupRequest != null)
			{
				_invoiceLookupRequest.Cleanup();
			}

			if (_documentPath != null)
			{
				if (_documentPath.Any())
				{
					_documentPath.Clear();
				}
				_documentPath = null;
			}

			if (_draggedFiles != null)
			{
				if(_draggedFiles.Any())
				{
					_draggedFiles.Clear();
				}
				_draggedFiles = null;
			}

			if (SupplierLookup != null)
			{
				SupplierLookup.Cleanup();
				SupplierLookup = null;
			}

			if (CurrencyList != null)
			{
				CurrencyList.Clear();
				CurrencyList = null;
			}

			if (_selectedDepartment != null)
			{
				_selectedDepartment = null;
			}

			if (DepartmentList != null)
			{
				DepartmentList.Clear();
				DepartmentList = null;
			}
			// Runs before SelectedAccountingCompany is cleared below. The EntityChanged(null) that
			// follows then finds a null header and leaves it alone.
			CleanupInvoice();

			if (_supplierLookupSelectedItem != null)
			{
				_supplierLookupSelectedItem.Cleanup();
				_supplierLookupSelectedItem = null;
			}

			if (AccountingCompanyLookup != null)
			{
				AccountingCompanyLookup.Cleanup();
				AccountingCompanyLookup = null;
			}

			if (SelectedAccountingCompany != null)
			{
				SelectedAccountingCompany.Cleanup();
				// This setter runs EntityChanged(null), which still reaches ProjectLookupControl
				// because that lookup is cleaned up only further down.
				SelectedAccountingCompany = null;
			}
			
			if (_crewSpecificAccountType != null)
			{
				_crewSpecificAccountType.Clear();
				_crewSpecificAccountType = null;
			}

			_openFileCommand = null;
			_viewDocumentCommand = null;
			_invoiceTypeToggleCommand = null;
			_saveCommand = null;
			_displayBankDetailCommand = null;
			_dropFileCommand = null;
			_additionalDocumentDialogCommand = null;

			if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
			{
				NavigationContext.ParentNavigationContext.ClearIsDirty();
			}

			if (_cloudEntityExtensionDetails != null)
			{
				_cloudEntityExtensionDetails.Clear();
				_cloudEntityExtensionDetails = null;
			}

			if (_projectLookupControl != null)
			{
				_projectLookupControl.Cleanup();
				_projectLookupControl = null;
			}
			
			_cloudSearchRes = null;
			ClearIsDirty();
			base.Cleanup();
			
		}

		/// <summary>
		/// Detaches the handlers from every line and from the header before cleaning the header up.
		/// After that, neither the old header nor its lines call back into this view model.
		/// </summary>
		private void CleanupInvoice()
		{
			if (InvoiceHeader != null)
			{
				if (InvoiceHeader.EntityInvoiceDetailsControlViewModel != null
					&&
					InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails != null
					&&
					InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.Any())
				{
					InvoiceHeader.EntityInvoiceDetailsControlViewModel.InvoiceDetails.ToList()
						.ForEach(
							id => id.PropertyChanged -= InvoiceHeader_PropertyChanged
						);
				}                    
                InvoiceHeader.PropertyChanged -= InvoiceHeader_PropertyChanged;
                InvoiceHeader.Cleanup();

                InvoiceHeader = null;
            }
		}
	}
}
