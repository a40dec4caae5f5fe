/*
 * Drives a dialog that creates or edits an advance or an agent invoice. Refresh loads allowed
 * document extensions, global settings and departments, then either builds a blank InvoiceHeader
 * or loads an existing one by company and voucher. The vessel, agent, port and voyage lookups
 * write their selections into that shared header. For agent invoices, approved advances picked in
 * AgentAdvancesLookup go into SelectedInvoiceList, whose change handler copies their detail lines
 * into the header. Dropped or chosen documents are merged into one PDF, validated and previewed;
 * Save validates, checks the invoice number for duplicates, posts the header and then uploads the
 * merged file.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Spire.Pdf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Invoicing.ViewModel.Lookups;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice;
using EvraTo.Framework.Common.Model.GlobalSettings;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.AgentsAdvancesOrInvoice
{
	/// <summary>
	/// Starts titled "Register Advances". Refresh changes the title and group-box text for agent
	/// invoices, and in edit mode it puts the invoice number and accounting company into the title.
	/// </summary>
	public class AddEditAgentsAdvancesOrInvoiceDialogViewModel : BaseNavigationViewModel
	{
		#region Private Fields
		/// <summary>
		/// Files waiting to be merged. Each Lookup holds a full path in Identifier and a display
		/// name in Description. MergeDocument replaces the contents, RejectDocumentAction and "add
		/// another" clear them, and OpenFileAsync sends them to the add-document view.
		/// </summary>
		private List<Lookup> _documentPath;
		/// <summary>
		/// Dropped files that passed DropFile's checks. OpenFileAsync appends them after
		/// _documentPath when it opens the add-document view in drop mode.
		/// </summary>
		private List<Lookup> _draggedFiles;
		/// <summary>
		/// Local path of the stored document that GetDocumentPathToMerge downloaded. While it is
		/// set, OpenFileWithDrag stops asking whether to append. UploadDocument deletes the file
		/// after an upload.
		/// </summary>
		private string _oldFilePath;
		/// <summary>
		/// Set once the user has answered the append question, so it is asked at most once until
		/// "add another" resets it.
		/// </summary>
		private bool _isDocumentDecisiionMade;
		private VesselLookupControlViewModel _vesselLookupControl;
		private BaseScrollItem<VesselLookupWrapper> _selectedVessel;
		private CompanyLookupControlViewModel _supplierLookup;
		private BaseScrollItem<CompanySearchResponse> _supplierLookupSelectedItem;
		private EditInvoiceHeaderViewModel _invoiceHeader;
		/// <summary>
		/// Company and voucher come from the navigation parameters. A voucher together with a
		/// company means edit mode; no voucher means a new record.
		/// </summary>
		private string _accountingCompanyId = null;
		private string _voucherNumber = null;
		private List<Lookup> _departmentList;
		private bool _isVoyageLookupReadOnly;
		private Lookup _selectedDepartment;
		private InvoiceDetailsControlViewModel _invoiceDetailsControlViewModel;
		private List<string> _currencyList;
		private bool _forAgentInvoices;
		/// <summary>
		/// InhIndid of the loaded invoice. The UploadFileName getter falls back to it while no new
		/// file is chosen, so the mandatory-document rule passes for an invoice that already has a
		/// document.
		/// </summary>
		private string _agentsOldFileName;
		/// <summary>
		/// Currency of the loaded invoice. GetCurrencyListByCompany reapplies it after it rebuilds
		/// the supplier's currency list.
		/// </summary>
		private string _existingCurrency;
		private string _uploadFileName;
		private string _invoiceHeaderGroupbox;
		private PortLookupControlViewModel _portLookup;
		private PortLookupWrapper _selectedPort;
		private VoyageLookupControlViewModel _voyageLookUp;
		private VoyageSearchResponseViewModel _selectetalteFen;
		private int _originalRecordsCount;
		private bool _canViewDocument;
		/// <summary>
		/// Set to true after "add another" clears the validation rules. Save then re-adds them
		/// before it validates.
		/// </summary>
		private bool _addValidationRules;
		private ProgressIndicator _progress;
		private AgentAdvancesLookupControlViewModel _agentAdvancesLookup;
		private bool _allowSelectionOfAdvances;
		private SpecialisedObservableCollection<InvoiceHeaderViewModel> _selectedInvoiceList;
		/// <summary>
		/// Stays false until Refresh has finished. Advances that are relinked while an existing
		/// invoice loads therefore do not mark the form dirty or enable Save.
		/// </summary>
		private bool _allowToMarkDirty;
		private string _loggedInUser;
		private string _priAccContactUser;
		/// <summary>
		/// Days of grace after a vessel's management end date, read from global settings and used
		/// in VesselChanged.
		/// </summary>
		private int _vesselExtensionDays;
		private string _priAccContactUserName;
		/// <summary>
		/// Maximum number of advances that SelectedInvoiceList accepts, from global settings. At 0,
		/// before settings load or if the setting is empty, no advance can be linked through the
		/// lookup.
		/// </summary>
		private int _advancesLinkedLimit;
		#endregion Private Fields

		#region Commands

		private RelayCommand<DragEventArgs> _dropFileCommand;

		private RelayCommand _openFileCommand;

		private RelayCommand _saveCommand;

		private RelayCommand _viewDocumentCommand;

		private RelayCommand _displayBankDetailCommand;

		#endregion Commands
		/// <summary>
		/// Allowed upload extensions, each with a display name and a maximum size in bytes. They
		/// build the file-dialog filter and the per-extension size limit in MergeDocument,
		/// DropFile, Save and UploadDocument.
		/// </summary>
		private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
		private CloudDocumentDetailsSearchResponse _cloudSearchRes;
		/// <summary>
		/// Document entity id from the navigation parameters. It is sent as EttId when the stored
		/// invoice document is downloaded.
		/// </summary>
		private string _docEttId;

		#region Constructor
		public AddEditAgentsAdvancesOrInvoiceDialogViewModel()
			: base("Register Advances", "Register Advances", null)
		{
			// These amounts feed only the design-time sample header and lines below.
			int amount = 15960;
			int amount1 = 500;

			InvoiceHeaderGroupbox = "Advances Header";
			_advancesLinkedLimit = 0;
			// At design time the dialog gets a sample header and two sample detail lines so the
			// designer can show a layout; no data services are called.
			if (IsInDesignMode)
			{
				this.InvoiceHeader = new EditInvoiceHeaderViewModel(NavigationContext, null, AccountingCompanyType.Management, null,
					ForAgentInvoices ? AwaitingApprovalInvoiceTypeEnum.OutstandingAgentInvoice : AwaitingApprovalInvoiceTypeEnum.OutstandingAdvances, isMultiInvoiceNonPo: false)
				{
					CoyId = "IMO!",
					InhVoucher = "19289V1",
					InhDateSupPay = new DateTime(2018, 1, 2),
					InhVessel = "Flash",
					Company = new AccountCompanyDetail() { CmpName = "STARK Enterprises" },
					InhDateSupInv = new DateTime(2016, 2, 10),
					InhSupInv = "GLW-2019-789",
					InhDateRec = new DateTime(2018, 4, 2),
					InhText = "STARK Enterprises",
					InhTotalCurr = amount,
					CurId = "EUR"
				};

				List<InvoiceDetailEntityDetail> detailsEntity = new List<InvoiceDetailEntityDetail>();
				detailsEntity.Add(new InvoiceDetailEntityDetail() { AccId = "1100158", IndAmountCurr = amount1, IndText1 = "test" });
				detailsEntity.Add(new InvoiceDetailEntityDetail() { AccId = "1100258", IndAmountCurr = amount1, IndText1 = "test" });

				this.InvoiceDetailsControlViewModel = new InvoiceDetailsControlViewModel(false, false, true, false);
				this.InvoiceDetailsControlViewModel.InvoiceDetails = new LineDetailsCollectionViewModel(NavigationContext, detailsEntity, InvoiceHeader, null, RaiseCommandChanges, string.Empty, false, AccountingCompanyType.Management, false, false, null);
				this.InvoiceDetailsControlViewModel.ForAgentInvoices = _forAgentInvoices;
			}

			// The token includes this instance's ID, so a message sent for another dialog instance
			// is not received here. Cleanup unregisters the same token.
			Messenger.Default.Register<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);
		}

		/// <summary>
		/// Handles the list of documents chosen in the add-document view. It replaces _documentPath
		/// with copies of the list and merges the PDFs on a worker thread into one file under
		/// AppData. It then checks the merged file for being in use, its extension and its size,
		/// and sets UploadFileName only when every check passes, which opens the preview. An empty
		/// or null list leaves _documentPath empty, so nothing else runs and UploadFileName is
		/// unchanged.
		/// </summary>
		private async void MergeDocument(List<Lookup> selectedItems)
		{
			if (_documentPath == null)
				_documentPath = new List<Lookup>();

			// Clearing first makes each message replace the earlier selection instead of adding to
			// it.
			if (_documentPath.Any())
				_documentPath.Clear();

			if (selectedItems != null && selectedItems.Any())
				_documentPath.AddRange(selectedItems.Select(x => new Lookup() { Identifier = x.Identifier, Description = x.Description }).ToList());

			if (_documentPath != null && _documentPath.Any())
			{
				var _encryptedFilePath = "";

				// The outer and inner busy counters are each paired with a RemoveIsBusy in a
				// finally block, so the count returns to its start even when merging fails.
				AddIsBusy();

				try
				{
					await Task.Run(() =>
					{
						var _appdataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
						// The previous merged file is deleted before a new one is written. Errors
						// are swallowed so that a locked old file does not stop the merge.
						try
						{
							if (!string.IsNullOrWhiteSpace(UploadFileName) && File.Exists(UploadFileName))
								File.Delete(UploadFileName);
						}
						catch (Exception)
						{

						}

						string tmpFileName = "";
						// The name comes from the first document's description. For example,
						// "Inv123" becomes "Inv123_MergedVesselAdvance.pdf", or
						// "Inv123_MergedVesselAgen.pdf" for agent invoices.
						if (_documentPath != null && _documentPath.Any())
						{
							if (ForAgentInvoices)
								tmpFileName = _documentPath.FirstOrDefault().Description + "_MergedVesselAgen.pdf";
							else
								tmpFileName = _documentPath.FirstOrDefault().Description + "_MergedVesselAdvance.pdf";
						}
						string nextFileName = GetNextFileName(tmpFileName);
						_encryptedFilePath = Path.Combine(_appdataFolder, nextFileName);

						AddIsBusy();
						try
						{
							// Files are merged in _documentPath order, so the first one selected
							// becomes the first pages. Any failure is swallowed; no file is then
							// written, and the else branch below clears the selection.
							PdfDocumentBase mergedpdf = PdfDocument.MergeFiles(_documentPath.Select(x => x.Identifier).ToArray());

							mergedpdf.Save(_encryptedFilePath);

							mergedpdf.Close();
							mergedpdf.Dispose();

						}
						catch (Exception)
						{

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


				if (!string.IsNullOrWhiteSpace(_encryptedFilePath) && File.Exists(_encryptedFilePath))
				{
					string attachmentUploadFilefilter = "";

					// Builds an Open-dialog filter. For example, entries ("PDF", ".pdf") and
					// ("Image", ".jpg") give "PDF|*.pdf|Image|*.jpg|", and the trim removes the
					// trailing bar.
					if(_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
                    {
						foreach(var detail in _cloudEntityExtensionDetails)
                        {
							attachmentUploadFilefilter += detail.DetName + "|*" + detail.DetExtension + "|";
                        }

						attachmentUploadFilefilter = attachmentUploadFilefilter.Trim('|');
					}

					var fileparemeters = new FileDialogParameters(true) { Filter = attachmentUploadFilefilter, Title = "Open", Multiselect = true };
					var invalidReason = string.Empty;

					List<string> validFileNames = new List<string>();

					var fileValid = true;
					fileparemeters.FileName = _encryptedFilePath;
					var fileValidateMessage = fileparemeters.IsFileinUse();
					// Converts bytes to megabytes (1048576 bytes each). For example, 5,242,880
					// bytes gives 5.0.
					var fileSize = new FileInfo(_encryptedFilePath).Length / 1048576.0;
					// The limit is 10 MB unless the file's extension has an entry.
					// CteMaxUploadSize is in bytes, so 20,971,520 gives a 20 MB limit.
					double allowedMaxSize = 10;

					if(_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_encryptedFilePath).Extension.ToLower()))
                    {
						var ext = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(_encryptedFilePath).Extension.ToLower());
						if (ext != null)
							allowedMaxSize = Convert.ToDouble(ext.CteMaxUploadSize) / 1048576;
                    }

					// Type and size are checked only when the file is not in use. An in-use
					// message replaces those checks, and every message found is shown together.
					if (string.IsNullOrWhiteSpace(fileValidateMessage))
					{
						if (string.IsNullOrEmpty(Path.GetExtension(fileparemeters.FileName)) || !fileparemeters.ValidateSelectedFileForExtension())
						{
							invalidReason += string.Format("Sorry! File {0} is not an acceptable type.", _encryptedFilePath) + Environment.NewLine;
							fileValid = false;
						}
						if (fileSize > allowedMaxSize)
						{
							invalidReason += string.Format("File {0} is greater than {1} MB!", _encryptedFilePath, Math.Round(allowedMaxSize, 2)) + Environment.NewLine;
							fileValid = false;
						}
						else if (fileSize <= 0)
						{
							invalidReason += string.Format("Sorry! Size of file {0} is 0 bytes.", _encryptedFilePath) + Environment.NewLine;
							fileValid = false;
						}
					}
					else
					{
						invalidReason += fileValidateMessage;
						fileValid = false;
					}

					// Clearing first means that setting the same path again still counts as a
					// change, so the preview reopens.
					UploadFileName = null;

					if (!String.IsNullOrWhiteSpace(invalidReason))
						VMService.DialogService.AlertOnUI(MessageType.Alert,
							invalidReason);

					// Setting a non-blank name opens the preview through OnUploadFileNameChanged,
					// marks the form dirty and refreshes the commands.
					if (fileValid)
					{
						UploadFileName = _encryptedFilePath;
					}
				}
				else
				{
					// The merge produced no file, so both the upload name and the pending
					// selection are dropped.
					UploadFileName = null;

					if (_documentPath != null && _documentPath.Any())
						_documentPath.Clear();
				}
			}
		}

		/// <summary>
		/// Returns a name that File.Exists does not find. If "a.pdf" exists it tries "a(1).pdf",
		/// then "a(2).pdf" by replacing "(1).pdf" with "(2).pdf", and so on. A name that does not
		/// exist comes back unchanged.
		/// </summary>
		private String GetNextFileName(String fileName)
		{
			var ext = Path.GetExtension(fileName);
			var count = 0;
			while (File.Exists(fileName))
			{
				if (count == 0)
					fileName = fileName.Replace(ext, "(" + ++count + ")" + ext);
				else
					fileName = fileName.Replace("(" + count + ")" + ext, "(" + ++count + ")" + ext);
			}
			return fileName;
		}
		#endregion Constructor

		#region Properties
		public VesselLookupControlViewModel VesselLookupControl
		{
			get { return _vesselLookupControl; }
			set
			{
				Set(() => VesselLookupControl, ref _vesselLookupControl, value);
			}
		}

		/// <summary>
		/// VesselChanged runs only when Set reports a real change, so assigning the same item again
		/// does nothing.
		/// </summary>
		public BaseScrollItem<VesselLookupWrapper> SelectedVessel
		{
			get
			{
				return _selectedVessel;
			}
			set
			{
				if (Set(() => SelectedVessel, ref _selectedVessel, value))
				{
					VesselChanged(value);

				}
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
				if (Set(() => SupplierLookupSelectedItem, ref _supplierLookupSelectedItem, value))
				{

					// SupplierChanged starts and is not awaited. The setter returns before the
					// currency list has loaded.
					var x = SupplierChanged(value);
				}
			}
		}

		public EditInvoiceHeaderViewModel InvoiceHeader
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

		public bool IsVoyageLookupReadOnly
		{
			get
			{
				return _isVoyageLookupReadOnly;
			}
			set
			{
				Set(() => IsVoyageLookupReadOnly, ref _isVoyageLookupReadOnly, value);
			}
		}

		public List<Lookup> DepartmentList
		{
			get { return _departmentList; }
			set
			{
				Set(() => DepartmentList, ref _departmentList, value);
			}
		}

		/// <summary>
		/// Refresh and VesselChanged write _selectedDepartment directly and raise the change by
		/// hand. This setter runs only for a selection made in the view, and it copies that
		/// department into the header.
		/// </summary>
		public Lookup SelectedDepartment
		{
			get { return _selectedDepartment; }
			set
			{
				if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
				{
					OnDepartmentListSelectionChanged(value);
					RaiseCommandChanges();
				}
			}
		}

		public InvoiceDetailsControlViewModel InvoiceDetailsControlViewModel
		{
			get
			{
				return _invoiceDetailsControlViewModel;
			}
			private set
			{
				Set(() => InvoiceDetailsControlViewModel, ref _invoiceDetailsControlViewModel, value);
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

		public bool ForAgentInvoices
		{
			get
			{
				return _forAgentInvoices;
			}
			set
			{
				Set(() => ForAgentInvoices, ref _forAgentInvoices, value);
			}
		}

		/// <summary>
		/// The getter falls back to the loaded invoice's stored document name (_agentsOldFileName).
		/// Setting a blank value therefore shows the stored document again rather than nothing.
		/// </summary>
		public string UploadFileName
		{
			get
			{
				return !string.IsNullOrWhiteSpace(_uploadFileName) ? _uploadFileName : _agentsOldFileName;
			}
			set
			{
				// The preview opens only for a non-blank name. Any change, including clearing,
				// marks the dialog dirty so Save becomes available.
				if (Set(() => UploadFileName, ref _uploadFileName, value))
				{
					if (!string.IsNullOrWhiteSpace(value))
						OnUploadFileNameChanged();

					AddIsDirty();
					RaiseCommandChanges();
				}
			}

		}

		public string InvoiceHeaderGroupbox
		{
			get
			{
				return _invoiceHeaderGroupbox;
			}
			set
			{
				Set(() => InvoiceHeaderGroupbox, ref _invoiceHeaderGroupbox, value);
			}
		}

		public PortLookupControlViewModel PortLookup
		{
			get
			{
				return _portLookup;
			}
			set
			{
				Set(() => PortLookup, ref _portLookup, value);
			}
		}
		public PortLookupWrapper SelectedPort
		{
			get
			{
				return _selectedPort;
			}
			set
			{
				Set(() => SelectedPort, ref _selectedPort, value);
			}
		}

		public VoyageLookupControlViewModel VoyageLookUp
		{
			get
			{
				return _voyageLookUp;
			}
			set
			{
				Set(() => VoyageLookUp, ref _voyageLookUp, value);
			}
		}

		public VoyageSearchResponseViewModel SelectetalteFen
		{
			get
			{
				return _selectetalteFen;
			}
			set
			{
				Set(() => SelectetalteFen, ref _selectetalteFen, value);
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

		/// <summary>
		/// Read on each access from the module's global settings. AddValidationRules uses it to
		/// decide whether a missing document blocks Save.
		/// </summary>
		public bool IsInvoiceDocumentMandatory
		{
			get
			{
				return VMService.ModuleService.GlobalSettings.IsInvoiceDocumentMandatory;
			}
		}

		public AgentAdvancesLookupControlViewModel AgentAdvancesLookup
		{
			get
			{
				return _agentAdvancesLookup;
			}
			set
			{
				Set(() => AgentAdvancesLookup, ref _agentAdvancesLookup, value);
			}
		}

		public bool AllowSelectionOfAdvances
		{
			get
			{
				return _allowSelectionOfAdvances;
			}
			set
			{
				Set(() => AllowSelectionOfAdvances, ref _allowSelectionOfAdvances, value);
			}
		}

		public SpecialisedObservableCollection<InvoiceHeaderViewModel> SelectedInvoiceList
		{
			get
			{
				return _selectedInvoiceList;
			}
			set
			{
				Set(() => SelectedInvoiceList, ref _selectedInvoiceList, value);
			}
		}

		/// <summary>
		/// True once any advance is linked. It is raised by hand after each list change and after
		/// loading, because it is computed rather than stored.
		/// </summary>
		public bool IsAgentReadOnly
		{
			get
			{
				return SelectedInvoiceList != null && SelectedInvoiceList.Any();
			}
		}
		public int AdvancesLinkedLimit
		{
			get
			{
				return _advancesLinkedLimit;
			}
		}
		#endregion Properties

		#region Public Commands
		public RelayCommand<DragEventArgs> DropFileCommand
		{
			get
			{
				// Commands are created on first access. RaiseCommandChanges checks the backing
				// fields, so a command the view has not bound yet is skipped.
				return _dropFileCommand ?? (_dropFileCommand = new RelayCommand<DragEventArgs>(DropFile));
			}
		}

		public RelayCommand OpenFileCommand
		{
			get
			{
				return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile));
			}
		}

		public RelayCommand SaveCommand
		{
			get
			{
				// Save stays disabled until the navigation context is dirty, which happens through
				// AddIsDirty on document or advance changes and through the header's own change
				// tracking.
				return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
			}
		}

		public RelayCommand ViewDocumentCommand
		{
			get
			{
				// Viewing is possible only when the header has a stored document id (InhIndid).
				return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand(DownloadDocument, CanDownloadDocument));
			}
		}
		public RelayCommand DisplayBankDetailCommand
		{
			get { return _displayBankDetailCommand ?? (_displayBankDetailCommand = new RelayCommand(ShowBankDetail, CanShowBankDetail)); }
		}
		#endregion Public Commands

		#region Methods
		/// <summary>
		/// Order matters. Extensions and global settings load first, concurrently, because
		/// validation and advance limits need them. Then the parameters are read, departments load,
		/// and the dialog builds either a blank header or loads the existing one. A voucher without
		/// a company leaves InvoiceHeader null, which skips everything from the details control's
		/// setup onward, including base.Refresh.
		/// </summary>
		protected async override void Refresh(object parameter)
		{
			await Task.WhenAll(GetAllowedExtension(), GetGlobalSettingsAsync());
			#region Handles Navigation approach
			string invoiceNumber = null;
			if (parameter != null)
			{
				// Only an exact Dictionary<string, object> is read; any other parameter type is
				// ignored.
				if (parameter.GetType().Equals(typeof(Dictionary<string, object>)))
				{
					var paramContext = parameter as Dictionary<string, object>;

					if (paramContext.ContainsKey("ForAgentInvoices")) ForAgentInvoices = (bool)paramContext["ForAgentInvoices"];

					if (paramContext.ContainsKey("CoyId")) _accountingCompanyId = (string)paramContext["CoyId"];
					if (paramContext.ContainsKey("VoucherNumber")) _voucherNumber = (string)paramContext["VoucherNumber"];
					if (paramContext.ContainsKey("InvoiceNumber")) invoiceNumber = (string)paramContext["InvoiceNumber"];
					if (paramContext.ContainsKey("EttId")) _docEttId = (string)paramContext["EttId"];

					if (ForAgentInvoices)
					{
						Title = "Create Agent Invoice";
						InvoiceHeaderGroupbox = "Agent Invoices Header";
					}

				}
			}
			#endregion

			await GetDepartmentList();

			// New record: a blank header is subscribed for command refreshes, given the journal
			// type for advances or agent invoices, and told to call CheckCurrency when its
			// currency change must be undone.
			if (string.IsNullOrEmpty(_voucherNumber))
			{
				InvoiceHeader = new EditInvoiceHeaderViewModel(NavigationContext, RaiseCommandChanges, AccountingCompanyType.Management, null, 
					ForAgentInvoices ? AwaitingApprovalInvoiceTypeEnum.OutstandingAgentInvoice : AwaitingApprovalInvoiceTypeEnum.OutstandingAdvances, isMultiInvoiceNonPo: false);
				this.InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;
				InvoiceHeader.InhJournalType = ForAgentInvoices ? EnumsHelper.GetKeyValue(JournalType.AgentInvoice) : EnumsHelper.GetKeyValue(JournalType.AdvanceInvoice);
				InvoiceHeader.SetOnCurrencyChangedAction(CheckCurrency);
				InitialiseLookups();
			}
			else if (!string.IsNullOrEmpty(_accountingCompanyId))
			{
				Title = ForAgentInvoices ? string.Format("Edit Agent Invoice - {0} ({1})", invoiceNumber, _accountingCompanyId)
				: string.Format("Edit Advance - {0} ({1})", invoiceNumber, _accountingCompanyId);
				InitialiseLookups();
				// Edit mode: the lookups must exist before Refresh() loads the invoice, because it
				// preselects vessel, supplier, port and voyage in them.
				await this.Refresh();
			}

			// The details control shares the header's InvoiceDetails collection, so lines added
			// from linked advances appear in the grid directly.
			this.InvoiceDetailsControlViewModel = new InvoiceDetailsControlViewModel(false, false, true, ForAgentInvoices);
			if (this.InvoiceHeader != null)
			{
				this.InvoiceDetailsControlViewModel.InvoiceDetails = this._invoiceHeader.InvoiceDetails;
				// Lines copied from a linked advance keep their account read-only; other lines
				// stay editable.
				this.InvoiceDetailsControlViewModel.InvoiceDetails.ToList().ForEach(x => x.IsAccountReadOnly = !string.IsNullOrEmpty(x.AdvanceVoucherNo));
				AddValidationRules();
				// A new record without a department defaults to TECH, written straight into the
				// entity. An existing record selects its own DepId from the list.
				if (string.IsNullOrEmpty(InvoiceHeader.InhId) && string.IsNullOrEmpty(InvoiceHeader.DepId))
				{
					if (DepartmentList != null && DepartmentList.Any())
					{
						_selectedDepartment = DepartmentList.Where(x => x.Identifier == "TECH").FirstOrDefault();
						_invoiceHeader.Entity.DepId = _selectedDepartment != null ? _selectedDepartment.Identifier : null;
					}
				}
				else if(!string.IsNullOrEmpty(InvoiceHeader.DepId))
                {
					if (DepartmentList != null && DepartmentList.Any())
					{
						_selectedDepartment = DepartmentList.Where(x => x.Identifier == InvoiceHeader.DepId).FirstOrDefault();
					}
				}

				RaisePropertyChanged(() => SelectedDepartment);

				await this.InvoiceHeader.GetCurrencyRates();
				// Only a saved invoice can have a stored document, so viewing is turned off for
				// new records.
				if (this.InvoiceHeader != null && this.InvoiceHeader.IsNew)
				{
					CanViewDocument = false;
				}
				else
				{
					CanViewDocument = true;
				}

				// From here on, linking or unlinking advances marks the form dirty.
				// SetStartMarkDirty begins the header's dirty tracking only after every load-time
				// assignment above.
				_allowToMarkDirty = true;
				this.InvoiceHeader.SetStartMarkDirty();
				base.Refresh(parameter);
			}
		}

		/// <summary>
		/// Called by the header when the currency must not change. Once the alert is closed with a
		/// result, the header's previous currency is put back, so the invoice and its linked
		/// advances keep the same currency.
		/// </summary>
		private void CheckCurrency()
		{
			DialogParameters parameters = new DialogParameters();
			parameters.Content = "Unlink advances to select different currency.";
			parameters.OkButtonContent = "OK";

			parameters.Closed = (returnValue) =>
			{
				if (returnValue.HasValue)
				{
					if(this.InvoiceHeader != null)
						this.InvoiceHeader.CurId = this.InvoiceHeader.PreviousCurrencySelection;
				}
			};
			VMService.DialogService.Alert(parameters);
		}

		/// <summary>
		/// Loads the invoice and then fills the lookups from it. The vessel whose aux code matches
		/// InhVessel is preselected, falling back to the company's first vessel. The supplier comes
		/// from CmpId and its currencies are awaited. For agent invoices the linked advances are
		/// rebuilt, then port, voyage and stored document name are set. The busy count is released
		/// only at the end.
		/// </summary>
		public async Task Refresh()
		{
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();

			AddIsBusy();

			await GetInvoice(token);

			if (this._accountingCompanyId != null)
			{
				AccCompanyDetail accountingCompany = null;

				// A fresh token cancels any earlier request still holding the current one.
				ReleaseCurrentCancelationToken();
				token = CreateCurrentCancelationToken();

				try
				{
					accountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(_accountingCompanyId, token);
				}
				catch (OperationCanceledException)
				{
				}


				if (accountingCompany != null && accountingCompany.VesselManagementDetail.Any() && InvoiceHeader != null)
				{
					var vesManagement = accountingCompany.VesselManagementDetail.Where(x => x.WelnerenAuxcode == InvoiceHeader.InhVessel).FirstOrDefault();
					if (vesManagement == null)
						vesManagement = accountingCompany.VesselManagementDetail.FirstOrDefault();

					// The Any() test above means at least one management entry exists, so
					// vesManagement is not null here.
					var vesName = vesManagement.WelnerenVesselName;

					if (VesselLookupControl != null)
					{
						VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
						{
							Entity = new VesselLookupWrapper(new ManagementVesselDetail()
							{
								AccountingCompanyId = _accountingCompanyId,
								VesselId = vesManagement.VesId,
								VesselName = vesName
							})
						};
					}
				}

				if (this.InvoiceHeader != null)
				{
					_existingCurrency = InvoiceHeader.CurId;
					CompanySearchResponse selectedSupplier = new CompanySearchResponse();
					selectedSupplier.CompanyId = InvoiceHeader.CmpId;
					selectedSupplier.CompanyName = InvoiceHeader.Company.CmpName;
					if (SupplierLookup != null)
					{
						// The backing field is set instead of the property so that the setter's
						// unawaited SupplierChanged is not started. It is awaited explicitly below
						// so the currency list is ready before the advances lookup is built.
						_supplierLookupSelectedItem = new BaseScrollItem<CompanySearchResponse>(selectedSupplier);
						SupplierLookup.SelectedItem = _supplierLookupSelectedItem;
						await this.SupplierChanged(_supplierLookupSelectedItem);
					}

					if (ForAgentInvoices)
					{
						// Each distinct AdvanceVoucherNo on the detail lines becomes one linked
						// advance. For example, lines with V1, V1 and V2 give two entries.
						List<InvoiceHeaderViewModel> selectedAdvances = new List<InvoiceHeaderViewModel>();
						if (InvoiceHeader.InvoiceDetails != null && InvoiceHeader.InvoiceDetails.Any(x => !string.IsNullOrWhiteSpace(x.AdvanceVoucherNo)))
						{
							var selectedItems = InvoiceHeader.InvoiceDetails.Where(x => !string.IsNullOrWhiteSpace(x.AdvanceVoucherNo));
							if (selectedItems != null && selectedItems.Any())
							{
								foreach (var item in selectedItems)
								{
									if (!selectedAdvances.Any(x => x.VoucherNumber == item.AdvanceVoucherNo))
										selectedAdvances.Add(new InvoiceHeaderViewModel(NavigationContext, false)
										{
											AccountingCompanyID = _accountingCompanyId,
											VoucherNumber = item.AdvanceVoucherNo,
											InvoiceNumber = item.AdvInvoiceNumber
										});
								}
							}

							// This creates SelectedInvoiceList if needed. If AddRange raises an
							// Add event, the change handler finds these vouchers already on the
							// detail lines and fetches nothing. Because _allowToMarkDirty is still
							// false, nothing is marked dirty.
							InitialiseAgentAdvancesLookup();
							if (SelectedInvoiceList != null && AgentAdvancesLookup != null)
							{
								SelectedInvoiceList.AddRange(new SpecialisedObservableCollection<InvoiceHeaderViewModel>(selectedAdvances));
								AgentAdvancesLookup.UpdateSelectedInvoiceList(new SpecialisedObservableCollection<InvoiceHeaderViewModel>(selectedAdvances));
							}
							RaisePropertyChanged(() => IsAgentReadOnly);

						}
					}

					if (!string.IsNullOrWhiteSpace(InvoiceHeader.PrtId))
					{
						PortLookup.SelectedItem = new PortLookupWrapper(new PortDetail()
						{
							CountryCode = InvoiceHeader.CountryId,
							PortIdentifier = InvoiceHeader.PrtId,
							PortName = InvoiceHeader.PortName
						});
					}
					if (!string.IsNullOrWhiteSpace(InvoiceHeader.VoyId))
					{
						VoyageLookUp.SelectedItem = new VoyageSearchResponseViewModel(new VoyageSearchResponse()
						{
							VoyageId = InvoiceHeader.VoyId,
							ShipVoyageNumber = InvoiceHeader.VoyageNumber
						}, NavigationContext, false);
					}

					// Raising UploadFileName lets the view show the stored document name through
					// the getter's fallback.
					_agentsOldFileName = InvoiceHeader.Entity.InhIndid;
					RaisePropertyChanged(() => UploadFileName);
				}
			}

			RemoveIsBusy();
		}

		/// <summary>
		/// Clears the header first, so a failed or cancelled load leaves InvoiceHeader null.
		/// Callers check for that.
		/// </summary>
		private async Task GetInvoice(CancellationToken token)
		{
			InvoiceHeader = null;

			if (_accountingCompanyId != null && _voucherNumber != null)
			{

				try
				{
					InvoiceHeaderEntityDetail _invoice = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceByCoyAndVoucher(_accountingCompanyId, _voucherNumber, token);
					if (_invoice != null)
					{
						InvoiceHeader = new EditInvoiceHeaderViewModel(_invoice, NavigationContext, isQuickAccountAllocation: false, raiseDialogCommandChanges: this.RaiseCommandChanges, coyType: AccountingCompanyType.Management, 
							isCopyCreditNote: false, eGroupINVCurrRestriction: null, invoiceSourceType: 
							ForAgentInvoices? AwaitingApprovalInvoiceTypeEnum.OutstandingAgentInvoice : AwaitingApprovalInvoiceTypeEnum.OutstandingAdvances, isMultiInvoiceNonPo: false);

						// Detail line count captured when an existing invoice is loaded.
						_originalRecordsCount = this.InvoiceHeader.InvoiceDetails.Count;

						this.InvoiceHeader.SetOnCurrencyChangedAction(CheckCurrency);

					}
				}
				catch (OperationCanceledException)
				{
				}

				if (InvoiceHeader != null)
				{
					if (_openFileCommand != null)
						OpenFileCommand.RaiseCanExecuteChanged();

					if (_viewDocumentCommand != null)
						ViewDocumentCommand.RaiseCanExecuteChanged();

					RaiseCommandChanges();

					// The header and every loaded line are subscribed, so any edit re-evaluates
					// commands and syncs the advances lookup's currency.
					this.InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;
					InvoiceHeader.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged += InvoiceHeader_PropertyChanged);
				}
			}

		}

		/// <summary>
		/// Each rule is registered only when its control exists, so a missing control cannot block
		/// Save. The department rule is skipped for invoices created outside invoice approval. The
		/// flag is reset because the rules are now in place.
		/// </summary>
		private void AddValidationRules()
		{
			if (IsInvoiceDocumentMandatory)
				AddPropertyValidation(() => UploadFileName, () =>
				{
					return string.IsNullOrWhiteSpace(UploadFileName) ? "Document is missing." : null;
				});


			if(VesselLookupControl != null)
				AddPropertyValidation(() => SelectedVessel, () =>
				{
					// An empty string rather than null is returned when a value is present; both
					// mean no error for these rules.
					return SelectedVessel == null ? "Accounting company is missing." : "";
				});

			if(SupplierLookup != null)
				AddPropertyValidation(() => SupplierLookupSelectedItem, () =>
				{
					return SupplierLookupSelectedItem == null ? "Agent is missing." : "";
				});

			if (this._invoiceHeader != null && !this._invoiceHeader.IsInvoiceCreatedOutsideInvoiceApproval)
			{
				AddPropertyValidation(() => SelectedDepartment, () =>
				{
					return SelectedDepartment == null ? "Department is missing." : null;
				});
			}

			_addValidationRules = false;
		}

		/// <summary>
		/// Removes all four rules so that "add another" starts with a clean form. Save re-adds them
		/// because _addValidationRules is set.
		/// </summary>
		private void ClearValidationRules()
		{
			this.RemovePropertyValidation(() => this.UploadFileName);
			this.RemovePropertyValidation(() => this.SelectedVessel);
			this.RemovePropertyValidation(() => this.SupplierLookupSelectedItem);
			this.RemovePropertyValidation(() => this.SelectedDepartment);
		}

		/// <summary>
		/// Runs from the SelectedVessel setter and is not awaited. For a vessel whose management
		/// has ended, it fetches the current user and the primary accounts contact concurrently.
		/// For any other user, it blocks once the grace days have also passed: with 30 extension
		/// days, an end 10 days ago is allowed and one 40 days ago shows an alert and closes the
		/// dialog. A missing contact counts as a different user.
		/// </summary>
		private async void VesselChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
		{
			if (selectedVessel != null)
			{
				if (selectedVessel.Entity != null && selectedVessel.Entity.ManagementEndDate.HasValue &&
							selectedVessel.Entity.ManagementEndDate.Value.Date < DateTime.Now.Date)
				{
					await Task.WhenAll(GetCurrentUser(), GetVesselResponsibility(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.VesselId));

					if (_loggedInUser != _priAccContactUser)
					{
						var val = selectedVessel.Entity.ManagementEndDate.Value.AddDays(_vesselExtensionDays);
						if (selectedVessel.Entity.ManagementEndDate.Value.AddDays(_vesselExtensionDays) < DateTime.Now.Date)
						{
							if (!String.IsNullOrWhiteSpace(_priAccContactUser))
								await GetUserDetailsAsync(_priAccContactUser);

							VMService.DialogService.Alert(new DialogParameters
							{
								Content = string.Format("The vessel has left management past {0} days. Please contact VFC{1} for invoice processing.",
								_vesselExtensionDays,
								string.IsNullOrEmpty(_priAccContactUserName) ? "" : " " + _priAccContactUserName),
								OkButtonContent = "OK",
								Closed = (response) =>
								{
									base.CloseAfterSave();
								}
							});

						}
					}
				}

				// A chosen vessel unlocks the voyage lookup.
				IsVoyageLookupReadOnly = false;
				if (selectedVessel.Entity.Entity != null)
				{
					if (DepartmentList != null && DepartmentList.Any())
					{
						if (selectedVessel.Entity.Entity != null && !string.IsNullOrEmpty(selectedVessel.Entity.Entity.VesselManagementOfficeTypeDescription))
						{
							// The department follows the vessel's management office type: "Crew
							// Mgmt" selects CREW and anything else selects TECH. No change is made
							// when the type is blank.
							if (selectedVessel.Entity.Entity.VesselManagementOfficeTypeDescription == "Crew Mgmt")
							{
								_selectedDepartment = DepartmentList.Where(x => x.Identifier == "CREW").FirstOrDefault();
							}
							else
							{
								_selectedDepartment = DepartmentList.Where(x => x.Identifier == "TECH").FirstOrDefault();
							}
							if (_selectedDepartment != null)
							{
								OnDepartmentListSelectionChanged(_selectedDepartment);
							}
						}

						RaisePropertyChanged(() => SelectedDepartment);
					}
				}

				// The accounting company is fetched only when it differs from the one already on
				// the header, which avoids a service call when another vessel of the same company
				// is chosen.
				if (this.InvoiceHeader.Acccompany == null || this.InvoiceHeader.Acccompany.CoyId != selectedVessel.Entity.AccountingCompanyId)
				{
					ReleaseCurrentCancelationToken();
					CancellationToken token = CreateCurrentCancelationToken();
					AccCompanyDetail accountingCompany = null;

					try
					{
						accountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(selectedVessel.Entity.AccountingCompanyId, token);
					}
					catch (OperationCanceledException)
					{
					}

					if (accountingCompany != null && accountingCompany.VesselManagementDetail.Any())
					{
						// A company needs a chart of accounts (ChhId) before it is accepted.
						// Otherwise the selection is reset, which re-enters this method with null
						// and clears the company and locks the voyage lookup.
						if (!string.IsNullOrWhiteSpace(accountingCompany.ChhId))
						{
							// InhVessel takes the aux code of the management entry for the chosen
							// vessel, or of the company's first entry if none matches.
							var vesManagement = accountingCompany.VesselManagementDetail.Where(x => x.VesId == selectedVessel.Entity.VesselId).FirstOrDefault();
							if (vesManagement == null)
								vesManagement = accountingCompany.VesselManagementDetail.FirstOrDefault();

							InvoiceHeader.Acccompany = accountingCompany;
							InvoiceHeader.InhVessel = vesManagement.WelnerenAuxcode;
							InvoiceHeader.CoyId = accountingCompany.CoyId;
						}
						else
						{
							VMService.DialogService.AlertOnUI(MessageType.Alert,
							"Selected accounting company does not have chart of accounts mapped.");
							SelectedVessel = null;
							InvoiceHeader.Acccompany = null;
							InvoiceHeader.CoyId = null;
						}
					}
				}
			}
			else
			{
				if (InvoiceHeader != null)
				{
					InvoiceHeader.Acccompany = null;
					InvoiceHeader.CoyId = null;
				}
					

				IsVoyageLookupReadOnly = true;
			}

			RaiseCommandChanges();

			// The advances lookup depends on company, supplier and currency, so it is rebuilt
			// after each vessel change.
			if (_forAgentInvoices)
			{
				InitialiseAgentAdvancesLookup();
			}
		}

		private async Task GetCurrentUser()
		{
			ReleaseCurrentCancelationToken();

			AddIsBusy();

			try
			{
				User user = await VMService.UserSessionData.GetCurrentUser();
				// A null user leaves _loggedInUser null, which VesselChanged then compares with
				// the contact id.
				_loggedInUser = user != null ? user.UserId : null;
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
		/// Asks for the vessel's primary accounts contact and keeps the first user id returned. An
		/// empty result leaves the previous value in place.
		/// </summary>
		private async Task GetVesselResponsibility(string accountingCompanyId, string vesselId)
		{
			EvraTo.Framework.Common.Model.Finance.VesselResponsibilityRequest request =
				new EvraTo.Framework.Common.Model.Finance.VesselResponsibilityRequest();
			request.CoyId = accountingCompanyId;
			request.VesselId = vesselId;
			request.VesselRespTypeId = EnumsHelper.GetKeyValue(VesselResponsibilityType.PrimaryAccountsContact);

			List<VesselResponsibilityResponse> result = new List<VesselResponsibilityResponse>();

			CancellationToken token = GetCurrentCancellationToken();

			AddIsBusy();

			try
			{
				result = await VMService.DataService.VesselServiceOMNI.GetVesselReponsibility2(request, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			if (result != null && result.Any())
			{
				_priAccContactUser = result.Select(x => x.UserId).FirstOrDefault();
			}
		}

		/// <summary>
		/// Reads the vessel grace days and the advance link limit. A null setting value converts to
		/// 0, so no grace period applies and no advance can be linked.
		/// </summary>
		private async Task GetGlobalSettingsAsync()
		{
			GlobalSettings result = new GlobalSettings();

			CancellationToken token = GetCurrentCancellationToken();

			AddIsBusy();

			try
			{
				result = await VMService.DataService.GlobalSettingAPI.GetGlobalSetting(token);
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
				_vesselExtensionDays = Convert.ToInt32(result.GblSettings["GBL_FN_VesselInvoiceExtensionDays"]);
				_advancesLinkedLimit = Convert.ToInt32(result.GblSettings["GBL_FN_AdvancesLinkedLimit"]);
			}
		}

		/// <summary>
		/// Looks up one user and keeps the display name of the entry whose id matches.
		/// VesselChanged uses it to name the contact in its alert.
		/// </summary>
		private async Task GetUserDetailsAsync(string userId)
		{
			UserDetailRequest request = new UserDetailRequest() { userIds = new List<string>() {  userId } };
			List<UserDetailResponse> response = null;

			CancellationToken token = GetCurrentCancellationToken();

			AddIsBusy();

			try
			{
				response = await VMService.DataService.SSSharedAPI.GetUserDetails(request, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			if (response != null && response.Any())
			{
				var sortedResponse = response.Where(r => r.userId == userId).FirstOrDefault();

				if (sortedResponse != null)
				{
					_priAccContactUserName = sortedResponse.userName;
				}
			}
		}

		/// <summary>
		/// Passed to the header and its line collection as their change callback, so any edit
		/// re-evaluates Save and bank-detail availability and refreshes the lines' computed
		/// properties.
		/// </summary>
		public override void RaiseCommandChanges()
		{
			if (_saveCommand != null)
				_saveCommand.RaiseCanExecuteChanged();

			if (DisplayBankDetailCommand != null)
				DisplayBankDetailCommand.RaiseCanExecuteChanged();

			if (InvoiceHeader != null && InvoiceHeader.InvoiceDetails != null)
				InvoiceHeader.InvoiceDetails.RaiseCustomProperties();
		}

		/// <summary>
		/// Writes both the department id and a Department object built from the lookup, so header
		/// validation and display agree. A null selection clears both.
		/// </summary>
		private void OnDepartmentListSelectionChanged(Lookup selectedValue)
		{
			if (selectedValue != null)
			{
				this.InvoiceHeader.DepId = selectedValue.Identifier;
				this.InvoiceHeader.Department = new DepartmentEntityDetail() { DepId = selectedValue.Identifier };
				this.InvoiceHeader.Department.DepName = selectedValue.Description;
			}
			else
			{
				this.InvoiceHeader.DepId = null;
				this.InvoiceHeader.Department = null;
			}
		}

		/// <summary>
		/// Clears the currency list, then loads the supplier's currencies. A new record takes the
		/// supplier name as its text. Credit days, supplier id and company are copied only when the
		/// form is already dirty, so loading an existing invoice does not overwrite its saved
		/// supplier details. A null or empty selection clears the header's supplier.
		/// </summary>
		private async Task SupplierChanged(BaseScrollItem<CompanySearchResponse> selectedSupplier)
		{
			CurrencyList = null;
			if (selectedSupplier != null && selectedSupplier.Entity != null && !string.IsNullOrEmpty(selectedSupplier.Entity.CompanyId))
			{
				AddIsBusy();
				try
				{
					await GetCurrencyListByCompany(selectedSupplier.Entity.CompanyId);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}

				if (InvoiceHeader != null)
				{
					if (InvoiceHeader.IsNew)
					{
						InvoiceHeader.InhText = selectedSupplier.Entity.CompanyName;
					}

					if (NavigationContext.IsDirty)
					{
						InvoiceHeader.CreditDays = selectedSupplier.Entity.CreditDays;
						InvoiceHeader.CmpId = selectedSupplier.Entity.CompanyId;
						InvoiceHeader.Company =
							new AccountCompanyDetail()
							{
								CmpId = selectedSupplier.Entity.CompanyId,
								CmpName = selectedSupplier.Entity.CompanyName,
								CmpCoyId = selectedSupplier.Entity.AccountingCompanyId
							};
					}
				}
			}
			else
			{
				if (InvoiceHeader != null)
				{
					InvoiceHeader.CmpId = null;
					InvoiceHeader.Company = null;
				}

			}
			RaiseCommandChanges();

			if (_forAgentInvoices)
			{
				InitialiseAgentAdvancesLookup();
			}
		}

		/// <summary>
		/// Queries by SupplierLookupSelectedItem's company, which the setter has already stored. If
		/// the header's current currency is missing from the list it is added, so it stays
		/// selectable. The list is sorted by CmcDefault descending. An existing invoice gets its
		/// original currency back if that is still listed; otherwise, or for a blank new record,
		/// the first entry is chosen.
		/// </summary>
		private async Task GetCurrencyListByCompany(string companyId)
		{
			ReleaseCurrentCancelationToken();
			CancellationToken cancelToken = CreateCurrentCancelationToken();
			try
			{
				if (SupplierLookupSelectedItem != null && SupplierLookupSelectedItem.Entity != null)
				{
					string defaultInterGroupCurrency = null;
					var supplierIds = new List<string>() { this.SupplierLookupSelectedItem.Entity.CompanyId };
					var supplierCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(supplierIds, cancelToken);
					if (supplierCurrencyList != null && supplierCurrencyList.Any())
					{
						// A cancelled or failed load leaves CurrencyList null and the header's
						// currency unchanged.
						bool invoiceCurrencyFound = supplierCurrencyList.Any(ac => ac.CurId == this.InvoiceHeader.CurId);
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

						this.CurrencyList = supplierCurrencyList.OrderByDescending(x => x.CmcDefault).Select(x => x.CurId).ToList();

						this.InvoiceHeader.AvailableCurrencies = this.CurrencyList;

						if (this.InvoiceHeader.IsSupplierEgroupCompany && this.InvoiceHeader.Acccompany != null && this.InvoiceHeader.Acccompany.CoyCoyType == AccountingCompanyType.Shore)
						{
							defaultInterGroupCurrency = null;
						}

						if (InvoiceHeader != null && !InvoiceHeader.IsNew)
						{
							InvoiceHeader.CurId = CurrencyList.Where(x => x == _existingCurrency).FirstOrDefault();
						}

						if(InvoiceHeader != null &&  InvoiceHeader.CurId == null)
                        {
							if(defaultInterGroupCurrency == null)
								InvoiceHeader.CurId = CurrencyList.FirstOrDefault();
							else
								InvoiceHeader.CurId = CurrencyList.Where(x => x == defaultInterGroupCurrency).FirstOrDefault();
						}
					}
				}
			}
			catch (OperationCanceledException)
			{

			}
		}

		/// <summary>
		/// Builds new lookup view models each time it is called; "add another" calls it again to
		/// reset them. Suppliers are limited to supplier companies with activated accounting
		/// companies and active service types, and credit is shown. The voyage lookup stays locked
		/// until a vessel is chosen.
		/// </summary>
		private void InitialiseLookups()
		{
			#region Sets payable supplier to be used of accounting company as well

			CompanyLookupParameters supplierLookupParameters = new CompanyLookupParameters();
			supplierLookupParameters.CompanyTypes = new List<CompanyTypeEnum>()
			{
				CompanyTypeEnum.Supplier,
			};
			supplierLookupParameters.ShowCredit = true;
			supplierLookupParameters.FetchOnlyActivatedAccountingCompanies = true;
			supplierLookupParameters.FetchActiveCompServType = true;
			SupplierLookup = new CompanyLookupControlViewModel(NavigationContext, supplierLookupParameters, SupplierLookup_SelectedItemChanged, false);

			#endregion Sets payable supplier to be used of accounting company as well

			VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged, false, false, false, true, enableMultiSelection: true);

			#region Port Control
			PortLookup = new PortLookupControlViewModel(NavigationContext, null, null, SelectedPortChanged);
			#endregion Port Control

			#region Voyage Control
			VoyageLookUp = new VoyageLookupControlViewModel(NavigationContext, enableForPort: true, enableForAdhoc: false, selectetalteFenChanged: SelectetalteFenChanged);
			IsVoyageLookupReadOnly = true;
			#endregion Voyage Control
		}

		/// <summary>
		/// Gives three outcomes. With vessel, agent and currency set, a new lookup is scoped to the
		/// vessel's company, the agent and the currency, and selection is allowed. With no
		/// currency, the user is alerted and selection is blocked. Otherwise the lookup is removed.
		/// SelectedInvoiceList is created and subscribed only once, so advances already linked
		/// survive a rebuild.
		/// </summary>
		private void InitialiseAgentAdvancesLookup()
		{
			if (SelectedVessel != null && SelectedVessel.Entity != null && SupplierLookupSelectedItem != null && SupplierLookupSelectedItem.Entity != null &&
				InvoiceHeader != null && !string.IsNullOrWhiteSpace(InvoiceHeader.CurId))
			{
				AgentAdvancesLookup = new AgentAdvancesLookupControlViewModel(NavigationContext, AgentAdvancesLookup_SelectedItemChanged,
						new InvoiceLookupRequest()
						{
							AccountingCompanyId = SelectedVessel.Entity.AccountingCompanyId,
							SupplierId = SupplierLookupSelectedItem.Entity.CompanyId
						},
						InvoiceHeader.CurId,
						SelectMultipleAgents);
				if (SelectedInvoiceList == null)
				{
					SelectedInvoiceList = new SpecialisedObservableCollection<InvoiceHeaderViewModel>();
					SelectedInvoiceList.CollectionChanged += SelectedInvoiceList_CollectionChanged;
				}

				AllowSelectionOfAdvances = true;
			}
			else if (SelectedVessel != null && SelectedVessel.Entity != null && SupplierLookupSelectedItem != null && SupplierLookupSelectedItem.Entity != null &&
				InvoiceHeader != null && string.IsNullOrWhiteSpace(InvoiceHeader.CurId))
			{
				VMService.DialogService.Alert("The Selected agent has no currencies mapped to it. Please select another supplier.");
				AllowSelectionOfAdvances = false;
			}
			else
			{
				AgentAdvancesLookup = null;
				AllowSelectionOfAdvances = false;
			}
		}

		/// <summary>
		/// Callback from the lookup for adding advances. The item is added straight to
		/// SelectedInvoiceList, which starts the change handler, and the lookup is given the
		/// updated list.
		/// </summary>
		private void SelectMultipleAgents(InvoiceHeaderViewModel agentAdvance)
		{
			if (agentAdvance != null)
			{
				if (SelectedInvoiceList != null)
				{
					SelectedInvoiceList.Add(agentAdvance);
					AgentAdvancesLookup.UpdateSelectedInvoiceList(SelectedInvoiceList);
				}
			}
		}

		/// <summary>
		/// Accepts an advance only if its currency equals the invoice currency and its status is
		/// Approved. It must also be new to the list and the list must be below
		/// AdvancesLinkedLimit. With a limit of 5 and five linked, an alert is shown; a duplicate
		/// under the limit is silently ignored. Other failures list each reason.
		/// </summary>
		private void AgentAdvancesLookup_SelectedItemChanged(InvoiceHeaderViewModel selectedInvoice)
		{
			if (selectedInvoice != null && AgentAdvancesLookup != null && SelectedInvoiceList != null)
			{
				if (InvoiceHeader != null && !string.IsNullOrWhiteSpace(InvoiceHeader.CurId))
				{
					if (selectedInvoice.Currency == InvoiceHeader.CurId && selectedInvoice.StatusNo.ToString() == EnumsHelper.GetKeyValue(InvoiceStatus.Approved))
					{
						if (!SelectedInvoiceList.Any(x => x.VoucherNumber == selectedInvoice.VoucherNumber) && SelectedInvoiceList.Count < AdvancesLinkedLimit)
						{
							SelectedInvoiceList.Add(selectedInvoice);
							AgentAdvancesLookup.UpdateSelectedInvoiceList(SelectedInvoiceList);
						}
						else if(SelectedInvoiceList.Count >= AdvancesLinkedLimit)
                        {
							VMService.DialogService.Alert(string.Format("Cannot link more than {0} advances.", AdvancesLinkedLimit));
                        }
					}
					else
					{
						StringBuilder messageToDisplay = new StringBuilder();
						messageToDisplay.Append("Selected Advance invalid for following reason(s).\n");
						if (selectedInvoice.Currency != InvoiceHeader.CurId)
						{
							messageToDisplay.Append(GetWrapMessageWithBulletAndNewLineCharacter(
								string.Format("Advance currency '{0}' is different from invoice currency '{1}'.", selectedInvoice.Currency, InvoiceHeader.CurId)));
						}
						if (selectedInvoice.StatusNo.ToString() != EnumsHelper.GetKeyValue(InvoiceStatus.Approved))
						{
							messageToDisplay.Append(GetWrapMessageWithBulletAndNewLineCharacter(
								"Only invoices with status as 30 can be selected."));
						}

						VMService.DialogService.Alert(messageToDisplay.ToString());
					}
				}

				// Clearing the lookup's selection lets the same advance be picked again and fire
				// this handler.
				AgentAdvancesLookup.SelectedItem = null;
			}
		}

		/// <summary>
		/// Formats one reason as a bulleted line for the rejection alert.
		/// </summary>
		private string GetWrapMessageWithBulletAndNewLineCharacter(string message)
		{
			return "● " + message + "\n";
		}

		/// <summary>
		/// Add: finds the new advance; when the event carries old items too, it picks the new item
		/// whose voucher is not among them. It fetches that advance and copies its lines into the
		/// header unless lines with that voucher already exist. Remove: asks for confirmation. Yes
		/// removes the advance's lines; No puts the item back, and that re-add finds its lines
		/// still present, so nothing is fetched again.
		/// </summary>
		private async void SelectedInvoiceList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgument)
		{
			if (eventArgument != null && SelectedInvoiceList != null)
			{
				if (eventArgument.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
				{
					InvoiceHeaderViewModel item = null;
					if (eventArgument.NewItems != null && eventArgument.NewItems.Count > 0)
					{
						if (eventArgument.OldItems != null && eventArgument.OldItems.Count > 0)
						{
							IEnumerable<InvoiceHeaderViewModel> oldItems =
								eventArgument.OldItems.Cast<InvoiceHeaderViewModel>();
							IEnumerable<InvoiceHeaderViewModel> newItems =
								eventArgument.NewItems.Cast<InvoiceHeaderViewModel>();
							item =
								newItems.Where(x => !oldItems.Where(y => y.VoucherNumber == x.VoucherNumber).Any()).ToList().FirstOrDefault();
						}
						else
						{
							item = eventArgument.NewItems[0] as InvoiceHeaderViewModel;
						}
					}

					if (item != null && InvoiceHeader != null && InvoiceHeader.InvoiceDetails != null)
					{
						if (!InvoiceHeader.InvoiceDetails.Any(x => x.AdvanceVoucherNo == item.VoucherNumber))
						{
							ReleaseCurrentCancelationToken();
							CancellationToken token = CreateCurrentCancelationToken();
							AddIsBusy();
							InvoiceHeaderEntityDetail entityToAdd = null;
							try
							{
								entityToAdd = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceByCoyAndVoucher(item.AccountingCompanyID, item.VoucherNumber, token);
							}
							catch (OperationCanceledException)
							{
							}
							finally
							{
								RemoveIsBusy();
							}
							if (entityToAdd != null && entityToAdd.InvoiceDetails != null && entityToAdd.InvoiceDetails.Any())
							{
								InvoiceHeader.InvoiceDetails.UpdateInvoiceDetails(entityToAdd, true);

								InvoiceHeader.InvoiceDetails.UpdateInvoiceDetails(entityToAdd, false);

								// Lines linked while an existing invoice is loading do not count
								// as user changes.
								if (_allowToMarkDirty)
								{
									AddIsDirty();
									RaiseCommandChanges();

								}
							}
						}
					}
				}
				else if (eventArgument.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
				{
					DialogParameters dialogParameters = new DialogParameters();
					dialogParameters.Content = "Are you sure you want to remove this linked advance?";
					dialogParameters.CancelButtonContent = "No";
					dialogParameters.OkButtonContent = "Yes";
					dialogParameters.Closed = (returnValue) =>
					{
						// The removed item is read from the original event inside the callback,
						// after the user has answered.
						var item = GetItemToRemove(eventArgument);

						if (returnValue.HasValue && returnValue.Value)
						{
							RemoveFromInvoiceDetails(item);

							AgentAdvancesLookup.UpdateSelectedInvoiceList(SelectedInvoiceList);

							if (_allowToMarkDirty)
							{
								AddIsDirty();
								RaiseCommandChanges();
							}
						}
						else
						{
							_selectedInvoiceList.Add(item);
						}
					};

					VMService.DialogService.Confirm(dialogParameters);
				}
			}

			RaisePropertyChanged(() => IsAgentReadOnly);
		}

		/// <summary>
		/// Removes every detail line whose AdvanceVoucherNo equals the unlinked advance's voucher,
		/// both from the line collection and from its entity.
		/// </summary>
		private void RemoveFromInvoiceDetails(InvoiceHeaderViewModel item)
		{
			if (item != null)
			{
				var detailsToRemove = InvoiceHeader.InvoiceDetails.Where(x => x.AdvanceVoucherNo == item.VoucherNumber).ToList();
				InvoiceHeader.InvoiceDetails.UpdateInvoiceDetails(detailsToRemove);

				InvoiceHeader.InvoiceDetails.UpdateInvoiceDetailEntity(detailsToRemove);
			}
		}

		/// <summary>
		/// Mirrors the Add case: it returns the old item whose voucher is missing from the new
		/// items, or the first old item when there are no new items. It returns null when there are
		/// no old items.
		/// </summary>
		private InvoiceHeaderViewModel GetItemToRemove(System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgument)
		{
			InvoiceHeaderViewModel item = null;
			if (eventArgument.OldItems != null && eventArgument.OldItems.Count > 0)
			{
				if (eventArgument.NewItems != null && eventArgument.NewItems.Count > 0)
				{
					IEnumerable<InvoiceHeaderViewModel> oldItems = eventArgument.OldItems.Cast<InvoiceHeaderViewModel>();
					IEnumerable<InvoiceHeaderViewModel> newItems = eventArgument.NewItems.Cast<InvoiceHeaderViewModel>();
					item = oldItems.Where(x => !newItems.Where(y => y.VoucherNumber == x.VoucherNumber).Any()).ToList().FirstOrDefault();
				}
				else
				{
					item = eventArgument.OldItems[0] as InvoiceHeaderViewModel;
				}
			}
			return item;
		}

		/// <summary>
		/// Fires for the header and for every subscribed line. It re-evaluates commands and keeps
		/// the advances lookup filtered by the invoice's current currency.
		/// </summary>
		private void InvoiceHeader_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaiseCommandChanges();

			if(_forAgentInvoices && SelectedInvoiceList != null && this.InvoiceHeader != null && AgentAdvancesLookup != null && AgentAdvancesLookup.CurrencyId != InvoiceHeader.CurId)
            {
				AgentAdvancesLookup.CurrencyId = InvoiceHeader.CurId;
            }
		}

		private void SupplierLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
		{
			// Routes the lookup's callback through the property so validation and SupplierChanged
			// run.
			SupplierLookupSelectedItem = selectedItem;
		}

		private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
		{
			SelectedVessel = selectedVessel;
			// Voyage search is scoped to the chosen vessel. A cleared selection clears the
			// vessel filter.
			VoyageLookUp.VesselId = selectedVessel != null && selectedVessel.Entity != null ? selectedVessel.Entity.VesselId : null;
		}

		/// <summary>
		/// Loads only departments valid for AP invoices. A cancelled request leaves DepartmentList
		/// as it was.
		/// </summary>
		public async Task GetDepartmentList()
		{
			ReleaseCurrentCancelationToken();
			CancellationToken token = GetCurrentCancellationToken();

			AddIsBusy();

			try
			{
				DepartmentList = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter() { IsValidAPInvoice = true }, false, token);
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
		/// Handles only file drops. Each dropped path is checked for being in use, its extension
		/// and its size against its extension's limit. A path that no longer exists has size 0 and
		/// is reported as 0 bytes. Reasons for every rejected file are shown in one alert, and the
		/// accepted files are stored and the add-document view opens in drop mode.
		/// </summary>
		private void DropFile(DragEventArgs dragEvent)
		{
			if (_draggedFiles == null)
				_draggedFiles = new List<Lookup>();

			if (_draggedFiles != null && _draggedFiles.Any())
				_draggedFiles.Clear();

			// Marking the event handled stops the drop from reaching other handlers.
			dragEvent.Handled = true;

			if (dragEvent.Data.GetDataPresent(DataFormats.FileDrop))
			{
				var _draggedFilesListOfStrings = (string[])dragEvent.Data.GetData(DataFormats.FileDrop);

				string attachmentUploadFilefilter = "";

				if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
				{
					foreach (var detail in _cloudEntityExtensionDetails)
					{
						attachmentUploadFilefilter += detail.DetName + "|*" + detail.DetExtension + "|";
					}

					attachmentUploadFilefilter = attachmentUploadFilefilter.Trim('|');
				}

				var fileparemeters = new FileDialogParameters(true) { Filter = attachmentUploadFilefilter, Title = "Open", Multiselect = true };
				if (fileparemeters != null)
					fileparemeters.FileNames = _draggedFilesListOfStrings;
				var invalidReason = string.Empty;

				List<string> validFileNames = new List<string>();

				foreach (var item in _draggedFilesListOfStrings)
				{
					var fileValid = true;
					fileparemeters.FileName = item;
					var fileValidateMessage = fileparemeters.IsFileinUse();
					double fileSize = File.Exists(item) ? new FileInfo(item).Length / 1048576.0 : 0;
					double allowedMaxSize = 10;

					if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null &&
					x.DetExtension.ToLower() == new FileInfo(item).Extension.ToLower()))
					{
						var ext = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null &&
							x.DetExtension.ToLower() == new FileInfo(item).Extension.ToLower());
						if (ext != null)
							allowedMaxSize = Convert.ToDouble(ext.CteMaxUploadSize) / 1048576;
					}

					if (string.IsNullOrWhiteSpace(fileValidateMessage))
					{
						if (string.IsNullOrEmpty(Path.GetExtension(fileparemeters.FileName)) || !fileparemeters.ValidateSelectedFileForExtension())
						{
							invalidReason += string.Format("Sorry! File {0} is not an acceptable type.", item) + Environment.NewLine;
							fileValid = false;
						}
						if (fileSize > allowedMaxSize)
						{
							invalidReason += string.Format("File {0} is greater than {1} MB!", item, Math.Round(allowedMaxSize, 2)) + Environment.NewLine;
							fileValid = false;
						}
						else if (fileSize <= 0)
						{
							invalidReason += string.Format("Sorry! Size of file {0} is 0 bytes.", item) + Environment.NewLine;
							fileValid = false;
						}
					}
					else
					{
						invalidReason += fileValidateMessage;
						fileValid = false;
					}

					if (fileValid)
						validFileNames.Add(item);
				}

				if (!String.IsNullOrWhiteSpace(invalidReason))
					VMService.DialogService.AlertOnUI(MessageType.Alert,
						invalidReason);

				if (validFileNames != null && validFileNames.Any())
				{
					if (_draggedFiles == null)
						_draggedFiles = new List<Lookup>();

					_draggedFiles.AddRange(validFileNames.Select(x => new Lookup()
					{
						Identifier = x,
						Description = Path.GetFileNameWithoutExtension(x)
					}));

					OpenFileWithDrag(true);
				}
			}
		}

		private void OpenFile()
		{
			OpenFileWithDrag(false);
		}

		/// <summary>
		/// Offers to append only when editing an invoice whose stored document is still the upload
		/// name, meaning no new file was chosen, none was downloaded yet and the question was not
		/// answered. Yes downloads the stored document so it is merged in. No, or closing the
		/// dialog without a value, starts with an empty set.
		/// </summary>
		private void OpenFileWithDrag(bool isDrag)
		{
			if (this.InvoiceHeader != null && !string.IsNullOrWhiteSpace(this.InvoiceHeader.InhIndid) && string.Equals(UploadFileName, this.InvoiceHeader.InhIndid) &&
								string.IsNullOrWhiteSpace(_oldFilePath) && !_isDocumentDecisiionMade)
			{
				DialogParameters dialogParameters = new DialogParameters();
				dialogParameters.Content = "Do you want to append to the existing document?";
				dialogParameters.CancelButtonContent = "No";
				dialogParameters.OkButtonContent = "Yes";
				dialogParameters.Closed = (value) =>
				{
					Task x = OpenFileAsync(value.GetValueOrDefault(), isDrag);
					_isDocumentDecisiionMade = true;
				};

				VMService.DialogService.Confirm(dialogParameters);
			}
			else
			{
				Task x = OpenFileAsync(false, isDrag);
			}
		}

		/// <summary>
		/// Builds the attachment list for the add-document view: the current _documentPath entries
		/// first, including a downloaded stored document, then the dropped files in drop mode.
		/// Copies are sent so the view cannot change this dialog's lists. ParentId carries this
		/// instance's ID.
		/// </summary>
		private async Task OpenFileAsync(bool isFetchDocument, bool isDrop)
		{
			if (_documentPath == null)
				_documentPath = new List<Lookup>();

			if (isFetchDocument)
			{
				await GetDocumentPathToMerge(UploadFileName);
				if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
				{
					if (_documentPath == null)
						_documentPath = new List<Lookup>();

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
				filesToUpload.AddRange(_documentPath.Select(x => new Lookup()
				{
					Identifier = x.Identifier,
					Description = x.Description
				}));
			}

			if (isDrop)
			{
				if (_draggedFiles != null && _draggedFiles.Any())
				{
					filesToUpload.AddRange(_draggedFiles.Select(x => new Lookup()
					{
						Identifier = x.Identifier,
						Description = x.Description
					}));
				}
			}

			var parameter = new Dictionary<string, object>();
			parameter.Add("Attachments", filesToUpload);
			parameter.Add("ParentId", ID);
			parameter.Add("IsDrop", isDrop);
			parameter.Add("IsOpenPreviousSelectedLocation", false);
			parameter.Add("CloudDocExtensions", _cloudEntityExtensionDetails);
			VMService.ModuleNavigationService.Invoicing.NavigateEntityAddNonPoDocument(this.NavigationContext, parameter);
		}

		/// <summary>
		/// Runs only for a saved invoice with a company and voucher. It downloads the stored
		/// document to AppData as "&lt;stored name&gt;.pdf" and keeps the returned path in
		/// _oldFilePath, or null if none comes back.
		/// </summary>
		private async Task GetDocumentPathToMerge(string uploadInvoiceFileName)
		{
			if (!string.IsNullOrEmpty(uploadInvoiceFileName) && !string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(this.InvoiceHeader.InhVoucher))
			{
				AddIsBusy();
				try
				{
					var attachmentsForAgentInvoiceDocuments = string.Empty;
					CustomQueueRequest customQueueRequest = new CustomQueueRequest()
					{
						HideDownloadedDocumentOnUI = true,
						FilePath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _agentsOldFileName + ".pdf")
					};

					attachmentsForAgentInvoiceDocuments = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(
					new DownloadInvoiceDocumentRequest()
					{
						EttId = _docEttId,
						CoyId = _accountingCompanyId,
						InhVoucher = this.InvoiceHeader.InhVoucher,
					},
					customQueueRequest,
					GetCurrentCancellationToken());

					if (!string.IsNullOrWhiteSpace(attachmentsForAgentInvoiceDocuments))
						_oldFilePath = attachmentsForAgentInvoiceDocuments;
					else
						_oldFilePath = null;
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

		private void OnUploadFileNameChanged()
		{
			// Previews the single merged file. Cancelling the preview calls RejectDocumentAction,
			// which drops the upload.
			DocumentPreviewRequest _requestParameter = new DocumentPreviewRequest() { Files = new List<string> { UploadFileName }, CanAddNewFiles = false, CloseOnCancelAction = RejectDocumentAction };
			VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, _requestParameter);
		}

		private bool CanDownloadDocument()
		{
			return InvoiceHeader != null && !string.IsNullOrEmpty(InvoiceHeader.InhIndid);
		}

		private void DownloadDocument()
		{
			var x = GetInvoiceDocument(_docEttId);
		}

		/// <summary>
		/// Downloads the stored document and opens the returned local path with Process.Start.
		/// Nothing opens when no path comes back.
		/// </summary>
		private async Task GetInvoiceDocument(string doctEttId)
		{
			if (this.InvoiceHeader != null)
			{
				AddIsBusy();
				try
				{
					ReleaseCurrentCancelationToken();
					CancellationToken cancelToken = CreateCurrentCancelationToken();

					string attachmentsForAgentInvoiceDocuments = string.Empty;

					attachmentsForAgentInvoiceDocuments = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(
						new DownloadInvoiceDocumentRequest()
						{
							EttId = doctEttId,
							CoyId = this.InvoiceHeader.CoyId,
							InhVoucher = this.InvoiceHeader.InhVoucher
						},
						null,
						GetCurrentCancellationToken());

					if (!string.IsNullOrWhiteSpace(attachmentsForAgentInvoiceDocuments))
						Process.Start(attachmentsForAgentInvoiceDocuments);
				}
				catch (System.OperationCanceledException)
				{
				}

				RemoveIsBusy();
			}
		}

		private bool CanSave()
		{
			return NavigationContext != null && NavigationContext.IsDirty;
		}

		/// <summary>
		/// Checks that a newly chosen file is not in use; the backing field is read, so a stored
		/// document is not checked. Save then validates lines, header and dialog, and requires at
		/// least one detail line. It checks the supplier invoice number for duplicates and posts.
		/// Any failure stops before posting.
		/// </summary>
		private async void Save()
		{
			var fileInUseError = String.Empty;

			if (!string.IsNullOrWhiteSpace(_uploadFileName))
			{
				string attachmentUploadFilefilter = "";

				if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
				{
					foreach (var detail in _cloudEntityExtensionDetails)
					{
						attachmentUploadFilefilter += detail.DetName + "|*" + detail.DetExtension + "|";
					}

					attachmentUploadFilefilter = attachmentUploadFilefilter.Trim('|');
				}

				var fileParameters = new FileDialogParameters(true) { Filter = attachmentUploadFilefilter, Title = "Open", Multiselect = false };

				if (fileParameters != null)
				{
					fileParameters.FileName = _uploadFileName;
					fileInUseError = fileParameters.IsFileinUse();
					fileParameters = null;
				}
			}

			if (string.IsNullOrEmpty(fileInUseError))
			{
				if (_addValidationRules)
					AddValidationRules();

				if (InvoiceHeader != null)
				{
					if (this.InvoiceHeader.InvoiceDetails != null && this.InvoiceHeader.InvoiceDetails.Any())
					{
						// Every line is validated before the header, so each line shows its own
						// errors; any invalid line stops the save without a message.
						if (!this.InvoiceHeader.InvoiceDetails.ToList().All(x => x.Validate()))
							return;
					}

					// The single bar makes both the header and the dialog validations run, so both
					// show their errors before the method returns.
					if (!InvoiceHeader.Validate() | !Validate() || !this.InvoiceHeader.InvoiceDetails.Any())
					{
						// The missing-lines message names "Advance" or "Agent Invoice" from the
						// journal type.
						if (!this.InvoiceHeader.InvoiceDetails.Any())
							VMService.DialogService.AlertOnUI(MessageType.Alert, string.Format("{0} detail line(s) is missing.",
								InvoiceHeader.InhJournalType == EnumsHelper.GetKeyValue(JournalType.AdvanceInvoice) ? "Advance" : "Agent Invoice"));

						return;
					}

					var duplicateInvoiceNumberErrorMessage = await ValidateForDuplicateInvoiceNumber();

					if (!string.IsNullOrWhiteSpace(duplicateInvoiceNumberErrorMessage))
					{
						// On a duplicate, the header shows the server's message and the invoice
						// number is cleared so it must be re-entered; a later clean check clears
						// the message.
						this.InvoiceHeader.DuplicateInvoiceMessage = duplicateInvoiceNumberErrorMessage;
						this.InvoiceHeader.InhSupInv = null;
						return;
					}
					else
					{
						if (!string.IsNullOrWhiteSpace(this.InvoiceHeader.DuplicateInvoiceMessage))
							this.InvoiceHeader.DuplicateInvoiceMessage = null;
					}

					await SaveAdvance();
				}
			}
			else
			{
				VMService.DialogService.Alert(fileInUseError);
			}
		}

		/// <summary>
		/// A new record gets a source type of advances or agent intermediary. After trimming and a
		/// company-rate check, the entity is posted. An empty error list counts as success: the
		/// document is uploaded if a new file was attached and a document id came back, and a new
		/// record asks whether to add another. Errors are joined with spaces and shown.
		/// </summary>
		private async Task SaveAdvance()
		{
			if (InvoiceHeader.IsNew)
			{
				this.InvoiceHeader.AstId = ForAgentInvoices ? EnumsHelper.GetKeyValue(AccountsSourceType.VesselAgenIntermediary) : EnumsHelper.GetKeyValue(AccountsSourceType.Advances);
			}

			InvoiceHeaderEntityDetail _entity = this._invoiceHeader.Entity;

			//to trim, in case of invoiceheader/comments as user might enter space
			if (_entity.InhSupInv != null)
			{
				_entity.InhSupInv = _entity.InhSupInv.Trim();
			}
			if (_entity.InhText != null)
			{
				_entity.InhText = _entity.InhText.Trim();
			}

			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();
			AddIsBusy();
			PostingResult saveResult = null;

			List<AccCompanyApplicableRateRes> accCompRateApplicable = await IsAccountingCompanyRateApplicable(
				new List<string>() { InvoiceHeader.CoyId }, token);

			// For example, a result list with an entry for the header's CoyId and
			// IsAccCompanyRateApplicable true sets the flag; an empty list, also returned on
			// failure, leaves it false.
			var isAccRateApplicable = accCompRateApplicable != null && accCompRateApplicable.Any(x => x.IsAccCompanyRateApplicable == true && x.CoyId == InvoiceHeader.CoyId);

			try
			{
				saveResult = await VMService.DataService.AccountsServiceCoreAPI.SaveAgentAdvance(
					new SaveInvoiceReq
					{
						EditedInvoice = _entity,
						IsNewDocumentAttached = !string.IsNullOrWhiteSpace(_uploadFileName),
						IsApplicableForAccCompanyRate = isAccRateApplicable
					},
					token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			if (saveResult != null && saveResult.ValidationErrors != null && !saveResult.ValidationErrors.Any())
			{
				if (!string.IsNullOrWhiteSpace(saveResult.InvoiceDocumentId) && !string.IsNullOrWhiteSpace(_uploadFileName))
				{
					// UploadDocument is not awaited, so the confirmation below can appear while
					// the upload is still running.
					UploadDocument(saveResult.InvoiceDocumentId, _entity.CoyId, saveResult.VoucherNumber);
				}

				if (this.InvoiceHeader != null && this.InvoiceHeader.IsNew)
				{
					var dialogParameters = new DialogParameters();
					dialogParameters.OkButtonContent = "Yes";
					dialogParameters.CancelButtonContent = "No";
					dialogParameters.Content = string.Format("{0} '{1}' created successfully. \nVoucher No: {2} \n\nDo you want to add another {3}?", ForAgentInvoices ? "Agent Invoice" : "Advance", InvoiceHeader.InhSupInv, saveResult.VoucherNumber, ForAgentInvoices ? "Agent Invoice" : "Advance");
					// "Add another" resets the dialog in place. The vessel field is cleared
					// without the setter so VesselChanged does not run. A fresh header is wired
					// like a new one and keeps the current department. The lookups, advance list
					// and agent are reset, and the rules are removed and flagged for Save to
					// re-add.
					dialogParameters.Closed = (response) =>
					{
						if (response.HasValue && response.Value)
						{
							if (_selectedVessel != null)
							{
								_selectedVessel.Cleanup();
								_selectedVessel = null;
							}

							if (_documentPath != null && _documentPath.Any())
								_documentPath.Clear();

							_oldFilePath = null;
							_isDocumentDecisiionMade = false;
							CleanupInvoice();
							this.InvoiceHeader = new EditInvoiceHeaderViewModel(NavigationContext, RaiseCommandChanges, AccountingCompanyType.Management, null,
								ForAgentInvoices ? AwaitingApprovalInvoiceTypeEnum.OutstandingAgentInvoice : AwaitingApprovalInvoiceTypeEnum.OutstandingAdvances, isMultiInvoiceNonPo: false);
							this.InvoiceHeader.InhJournalType =
							this.InvoiceHeader.InhJournalType = ForAgentInvoices ? EnumsHelper.GetKeyValue(JournalType.AgentInvoice) : EnumsHelper.GetKeyValue(JournalType.AdvanceInvoice);
							this.InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;
							InvoiceHeader.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged += InvoiceHeader_PropertyChanged);
							this.InvoiceHeader.SetOnCurrencyChangedAction(CheckCurrency);
							this.InvoiceHeader.Entity.DepId = SelectedDepartment.Identifier;
							InitialiseLookups();
							if (SelectedInvoiceList != null)
							{
								SelectedInvoiceList.Cleanup();
								SelectedInvoiceList.Clear();
								SelectedInvoiceList = null;
							}
							if (SupplierLookupSelectedItem != null)
							{
								SupplierLookupSelectedItem.Cleanup();
								SupplierLookupSelectedItem = null;
							}

							InitialiseAgentAdvancesLookup();
							UploadFileName = null;
							this.InvoiceDetailsControlViewModel.InvoiceDetails = this._invoiceHeader.InvoiceDetails;
							this.InvoiceDetailsControlViewModel.InvoiceDetails.ToList().ForEach(x => x.IsAccountReadOnly = !string.IsNullOrEmpty(x.AdvanceVoucherNo));
							ClearValidationRules();
							_addValidationRules = true;
						}
						else
						{
							// Declining "add another" tells the parent list about the new record,
							// then closes.
							SendSaveResult(saveResult);
							this.CloseAfterSave();
						}
					};

					VMService.DialogService.Confirm(dialogParameters);
				}
				else
				{
					if (this.InvoiceHeader != null && !this.InvoiceHeader.IsNew)
					{
						SendSaveResult(saveResult);
						VMService.DialogService.Alert(string.Format("{3} updated successfully. \nCoyId : {0} \n{3} number : {1} \nVoucher number : {2}.", InvoiceHeader.CoyId, InvoiceHeader.InhSupInv,
							saveResult.VoucherNumber, ForAgentInvoices ? "Agent Invoice" : "Advance"));
						this.CloseAfterSave();
					}
					else
					{
						this.CloseAfterSave();
					}
				}

			}
			else if (saveResult != null && saveResult.ValidationErrors != null)
			{
				// Server-side validation errors are joined into one alert and the dialog stays
				// open.
				var errorsToDisplay = string.Join(" ", saveResult.ValidationErrors);

				VMService.DialogService.AlertOnUI(MessageType.Alert,
					errorsToDisplay);
			}
		}

		/// <summary>
		/// Returns the server's duplicate message, or null when the number is blank, nothing is
		/// found or the request is cancelled. It sends the header id, company, supplier and number.
		/// </summary>
		public async Task<string> ValidateForDuplicateInvoiceNumber()
		{
			string duplicateInvoiceNumberErrorMessage = null;

			if (this.InvoiceHeader != null && !string.IsNullOrWhiteSpace(this.InvoiceHeader.InhSupInv))
			{
				ReleaseCurrentCancelationToken();
				CancellationToken token = this.CreateCurrentCancelationToken();

				this.AddIsBusy();
				try
				{
					duplicateInvoiceNumberErrorMessage =
						await this.VMService.DataService.AccountsServiceCoreAPI.CheckDuplicateInvoiceNumber(
							new CheckDuplicateInvoiceNumberRequest
							{
								InvoiceHeaderId = this.InvoiceHeader.InhId,
								AccountingCompanyId = this.InvoiceHeader.CoyId,
								SupplierId = this.InvoiceHeader.CmpId,
								InvoiceNumber = this.InvoiceHeader.InhSupInv
							}, token);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					this.RemoveIsBusy();
				}
			}

			return duplicateInvoiceNumberErrorMessage;
		}

		/// <summary>
		/// Broadcasts an Added message carrying a list item built from the new voucher, company and
		/// department, addressed by the parent context's ID so the parent list can refresh.
		/// </summary>
		private void SendSaveResult(PostingResult saveResult)
		{
			IMessenger m = Messenger.Default;

			var procItem =
				new Start.InvoiceManagement.NonPO.NonPOInvoiceForApprovalViewModel(
					new InvoiceForApproval()
					{
						InvoiceVoucherNumber = saveResult.VoucherNumber,
						AccountingCompanyId = InvoiceHeader.CoyId,
						DepartmentName = InvoiceHeader.DepId
					},
					NavigationContext.ParentNavigationContext, null, null, false, null);

			m.Send(new EntityChangedMessage<Start.InvoiceManagement.NonPO.NonPOInvoiceForApprovalViewModel>
				(
					procItem,
					ChangeTypes.Added,
					NavigationContext != null ? NavigationContext.ParentNavigationContext.ID : string.Empty
				)
			);
		}

		/// <summary>
		/// The upload name is copied at the start, so "add another" clearing UploadFileName cannot
		/// change the file being sent. It finds the extension's settings and looks up the cloud
		/// entry for the saved document. It uploads under that entry, marks the document's cloud
		/// status on success and fetches audit-log data. The local merged and downloaded files are
		/// deleted afterward, and any failure shows one alert.
		/// </summary>
		private async void UploadDocument(string invoiceDocumentId, string coyId, string inhVoucher)
		{
			bool result = false;
			bool response = false;
			CloudEntityExtensionDetail extDetail = null;

			string uploadFileName = _uploadFileName;
			string documentDescription = !string.IsNullOrEmpty(_uploadFileName) ? _uploadFileName.Split('\\').Last() : null;

			CloudDocumentDetailsSearchRequest cloudRequest = new CloudDocumentDetailsSearchRequest()
			{
				MatchedIdentifiers = new List<string>() { invoiceDocumentId },
				DocumentCategories = new List<string>() { EnumsHelper.GetKeyValue(DocumentCategory.JournalDocument) }
			};


			if (!string.IsNullOrEmpty(invoiceDocumentId) && !string.IsNullOrEmpty(_uploadFileName))
			{
				CreateProgess();

				// A default token is never cancelled, so the upload is not stopped by later token
				// releases in this dialog.
				CancellationToken cancellationToken = new CancellationToken();

				try
				{
					if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null
					&& x.DetExtension.ToLower() == new FileInfo(_uploadFileName).Extension.ToLower()))
					{
						extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null
						 && x.DetExtension.ToLower() == new FileInfo(_uploadFileName).Extension.ToLower());
					}

					var cloudSearchRes = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearchFirst(cloudRequest, cancellationToken);
					_cloudSearchRes = cloudSearchRes;

					var cloudDocument = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(
						new CloudFileRequestNew()
						{
							CoyId = coyId,
							EttId = cloudSearchRes?.CloudDocumentIdentifier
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
							FileType = extDetail != null ? extDetail.DetExtension : Path.GetExtension(uploadFileName)
						};
						response = await VMService.DataService.SSFinanceAPI.UpdateCloudStatusForInvoiceDocument(request, cancellationToken);
					}
				}
				catch (OperationCanceledException)
				{
					VMService.DialogService.Alert("Failed to upload the invoice document.");
				}
				catch (Exception)
				{
					result = false;
				}

				if (result)
				{
					if (inhVoucher != null && coyId != null && documentDescription != null)
					{
						try
						{
							var auditLogResult = await VMService.DataService.AccountsServiceCoreAPI.GetDocumentDataForInvoiceAuditLog(
									new GetDocumentDataForInvoiceAuditLogRequest()
									{
										CoyId = coyId,
										InvoiceVoucherId = inhVoucher,
										DocumentDescription = documentDescription
									}, cancellationToken);
						}
						catch (OperationCanceledException)
						{

						}
					}
				}
				CleanupProgess();

				// Local copies are removed whether or not the upload succeeded; a file in use is
				// left without an error.
				try
				{
					if (!string.IsNullOrWhiteSpace(uploadFileName) && File.Exists(uploadFileName))
						File.Delete(uploadFileName);

					if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
						File.Delete(_oldFilePath);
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

		/// <summary>
		/// Creates the progress indicator once and removes it again when it reports completion or
		/// the upload ends.
		/// </summary>
		private void CreateProgess()
		{
			if (_progress == null)
			{
				_progress = new ProgressIndicator();
				_progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
			}
		}

		private void CleanupProgess()
		{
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

		/// <summary>
		/// Copies the port id to the header, or clears it when the port or the selection is null.
		/// </summary>
		private void SelectedPortChanged(PortLookupWrapper selectedPort)
		{
			SelectedPort = selectedPort;

			if (InvoiceHeader != null && selectedPort != null)
			{
				InvoiceHeader.PrtId = selectedPort.Entity.PortIdentifier;
			}
			else
				if (InvoiceHeader != null)
				InvoiceHeader.PrtId = null;
		}

		/// <summary>
		/// Copies the voyage id to the header, or clears it when the selection is null.
		/// </summary>
		private void SelectetalteFenChanged(VoyageSearchResponseViewModel selectedItem)
		{
			if (InvoiceHeader != null && selectedItem != null)
			{
				InvoiceHeader.VoyId = selectedItem.VoyageId;
			}
			else
				if (InvoiceHeader != null)
				InvoiceHeader.VoyId = null;
		}

		public override bool CanClose()
		{
			// The dialog cannot close while any load, save or upload still holds the busy count.
			return !IsBusy;
		}

		/// <summary>
		/// The bank details need a chosen agent with a company id.
		/// </summary>
		public bool CanShowBankDetail()
		{
			return SupplierLookupSelectedItem != null && SupplierLookupSelectedItem.Entity != null && SupplierLookupSelectedItem.Entity.CompanyId != null;
		}

		public void ShowBankDetail()
		{
			VMService.ModuleNavigationService.Common.NavigateBankDetailView(this.NavigationContext,
				this.SupplierLookupSelectedItem.Entity.CompanyId, this.SupplierLookupSelectedItem.Entity.CompanyName);
		}

		/// <summary>
		/// Runs when the preview is cancelled. The upload name is cleared, so the getter falls back
		/// to the stored document. Only a downloaded stored document stays in _documentPath, so the
		/// next open still offers it for merging.
		/// </summary>
		private void RejectDocumentAction()
		{
			UploadFileName = string.Empty;
			if (_documentPath != null && _documentPath.Any())
			{
				_documentPath.Clear();

				if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
				{
					_documentPath.Add(new Lookup { Description = Path.GetFileNameWithoutExtension(_oldFilePath), Identifier = _oldFilePath });
				}
			}
		}

		private async Task GetAllowedExtension()
		{
			CancellationToken token = GetCurrentCancellationToken();
			AddIsBusy();
			try
			{
				// Loads the allowed extensions for the document entity given by this fixed id;
				// cancellation leaves the list as it was.
				_cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("SYST00000001", null, token);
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
		/// Asks once per distinct company whether the company rate applies. Any exception or empty
		/// input returns an empty list, so callers treat the rate as not applicable.
		/// </summary>
		private async Task<List<AccCompanyApplicableRateRes>> IsAccountingCompanyRateApplicable(List<string> coyIds, CancellationToken cancellationToken)
		{
			List<AccCompanyApplicableRateRes> result = null;
			try
			{
				if (coyIds != null && coyIds.Any())
				{
					result = await VMService.DataService.AccountsServiceCoreAPI.IsAccountingCompanyRateApplicable(coyIds.Distinct().ToList(), cancellationToken);
				}
			}
			catch (System.Exception)
			{
			}
			return result ?? new List<AccCompanyApplicableRateRes>();
		}
		#endregion Methods

		/// <summary>
		/// Unregisters the merge message first so no late message reaches a half-cleaned dialog. It
		/// then cleans and drops child view models, lists and commands, clears the dirty state, and
		/// calls the base last.
		/// </summary>
		public override void Cleanup()
		{
			Messenger.Default.Unregister<List<Lookup>>(this, ID + "AddNonPODocumentToken", MergeDocument);

			if (_documentPath != null)
			{
				if (_documentPath.Any())
					_documentPath.Clear();

				_documentPath = null;
			}

			if (_draggedFiles != null)
			{
				if (_draggedFiles.Any())
					_draggedFiles.Clear();

				_draggedFiles = null;
			}

			if (SelectedInvoiceList != null)
			{
				SelectedInvoiceList.Cleanup();
				SelectedInvoiceList.Clear();
				SelectedInvoiceList = null;
			}

			if (AgentAdvancesLookup != null)
			{
				AgentAdvancesLookup.Cleanup();
				AgentAdvancesLookup.Clear();
				AgentAdvancesLookup = null;
			}

			if(VesselLookupControl != null)
            {
				VesselLookupControl.Cleanup();
				VesselLookupControl = null;
            }

			if(_selectedVessel!=null)
            {
				_selectedVessel.Cleanup();
				_selectedVessel = null;
            }

			if (SupplierLookup != null)
			{	
				SupplierLookup.Cleanup();
				SupplierLookup = null;
			}

			if (PortLookup != null)
			{
				PortLookup.Cleanup();
				PortLookup.Clear();
				PortLookup = null;
			}

			if (SelectedPort != null)
			{
				SelectedPort.Cleanup();
				SelectedPort = null;
			}

			if (CurrencyList != null)
			{
				CurrencyList.Clear();
				CurrencyList = null;
			}

			if (DepartmentList != null)
			{
				DepartmentList.Clear();
				DepartmentList = null;
			}

			CleanupInvoice();

			if (_supplierLookupSelectedItem != null)
			{
				_supplierLookupSelectedItem.Cleanup();
				_supplierLookupSelectedItem = null;
			}

			if (_invoiceDetailsControlViewModel != null)
			{
				_invoiceDetailsControlViewModel.Cleanup();
				_invoiceDetailsControlViewModel = null;
			}

			_dropFileCommand = null;
			_openFileCommand = null;
			_saveCommand = null;
			_viewDocumentCommand = null;
			_displayBankDetailCommand = null;
			_selectedDepartment = null;
			if(_cloudEntityExtensionDetails != null)
            {
				_cloudEntityExtensionDetails.Clear();
				_cloudEntityExtensionDetails = null;
            }
			_cloudSearchRes = null;
			ClearIsDirty();
			base.Cleanup();
		}

		/// <summary>
		/// Unsubscribes the header and each line before cleaning the header, so nothing calls back
		/// into this dialog during or after cleanup.
		/// </summary>
		private void CleanupInvoice()
		{
			if (InvoiceHeader != null)
			{
				InvoiceHeader.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged -= InvoiceHeader_PropertyChanged);
				InvoiceHeader.PropertyChanged -= InvoiceHeader_PropertyChanged;
				InvoiceHeader.Cleanup();
				InvoiceHeader = null;
			}
		}
	}
}
