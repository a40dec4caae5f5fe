/*
 * Drives the sales invoice template screen for one accounting company. Refresh takes the selected
 * company preview, tears down the previous state and loads five things concurrently on one
 * cancellation token: template strings, template origin, logo positions, the company's country and
 * the blank image. It then loads the tax codes and the position images, and starts dirty tracking.
 * Six position selections are mirrored into the TemplateLogoList entries (TlpId 1 to 6) and into
 * six ImageSource slots. Their setters clear conflicting positions and fetch images only while
 * _isAllImageLoaded is true. SaveDetails sends strings, origin and logo entities in one request
 * and reloads on success.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.SalesInvoiceTemplate
{
    using System;
    using EvraTo.Framework.Common.Extensions;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Media;

    using GalaSoft.MvvmLight.Command;

    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Purchasing;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.DataServices.WebApiServices;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.SalesInvoicing.Model;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

    /// <summary>
    /// Every load brackets its awaits with AddIsBusy and a RemoveIsBusy in a finally block, so the
    /// busy count drops back even when a call is cancelled. Per-company state is rebuilt by Refresh
    /// and released by Reset and Cleanup.
    /// </summary>
    public class SalesInvoiceTemplateStartItemViewModel : DetailViewModel
    {
        #region Fields
        /// <summary>
        /// Rebuilt from scratch on every SaveDetails call; only its Entity is passed to the save
        /// service.
        /// </summary>
        private InvoiceTemplateRequestViewModel _invoiceTemplateRequest;
        /// <summary>
        /// Filled once from the constructor through GetDropdownList and kept sorted by Description.
        /// </summary>
        private List<Lookup> _invoiceRoutingList;
        private List<Lookup> _failedLogoList;
        /// <summary>
        /// Backing value for the template type; Refresh sets it from the loaded origin's ItlId, or
        /// from the first enum entry when no origin exists.
        /// </summary>
        private InvoiceTemplateTypes _selectedInvoiceTemplateValue;
        /// <summary>
        /// The list most recently passed to ClearInvalidLogos by GetInvalidLogos.
        /// </summary>
        private List<Lookup> _invalidInvoiceLogoList;
        private List<Lookup> _invoiceLogoList;
        /// <summary>
        /// Wrapper around the company's template strings; Refresh subscribes to its PropertyChanged
        /// so edits re-evaluate Save.
        /// </summary>
        private InvoiceTemplateStringMainViewModel _templateStrings;
        /// <summary>
        /// Wrapper around the company's template origin, which carries ItlId and DefaultTaxAccount.
        /// </summary>
        private InvoiceAccCompanyApinhOriginMainViewModel _templateApinhOrigin;
        /// <summary>
        /// One entry per logo position, keyed by TlpId 1 to 6, whose IlgId holds the logo
        /// identifier stored for that position.
        /// </summary>
        private List<InvoiceCompanyLogoMainViewModel> _templateLogoList;
        private List<InvoiceCompanyLogoMainViewModel> _invalidTemplateLogoList;
        /// <summary>
        /// Set by GetInvalidLogos from InvoiceLogoList, and reset to the full InvoiceLogoList by
        /// Cancel.
        /// </summary>
        private List<Lookup> _valideLogoList;
        /// <summary>
        /// Guard for the six selected-value setters. While it is false, assigning a selection only
        /// stores it, without clearing other positions, touching TemplateLogoList or fetching
        /// images. Refresh and RefreshOnChange hold it false while they populate values.
        /// </summary>
        private bool _isAllImageLoaded;
        private SpecialisedObservableCollection<TaxCodeAndRateViewModel> _taxCodeList;
        private ChartDetailAccountLookupControlViewModel _taxAccountLookup;
        private bool _isEditable;
        private SpecialisedObservableCollection<MenuItem> _viewActions;
        /// <summary>
        /// Company id seen by the previous Refresh, used to detect a company switch.
        /// </summary>
        private string _oldCoyId;
        /// <summary>
        /// Comma-separated descriptions of the logos being cleared, built by ClearInvalidLogos for
        /// the dialog text.
        /// </summary>
        private string _errorMessage;

        /// <summary>
        /// Image for the "GLAS00000001" identifier, loaded by Refresh. Positions holding that
        /// identifier display it, and the logo fetchers return it without a service call once it is
        /// set.
        /// </summary>
        private ImageSource _defaultBlankImage;
        /// <summary>
        /// Displayed images for the six positions; each is paired with a selected-value property of
        /// the same position.
        /// </summary>
        private ImageSource _invoiceLogoTopLeft;
        private ImageSource _invoiceLogoBottomLeft;
        private ImageSource _invoiceLogoTopCenter;
        private ImageSource _invoiceLogoBottomCenter;
        private ImageSource _invoiceLogoTopRight;
        private ImageSource _invoiceLogoBottomRight;
        /// <summary>
        /// Logo identifier chosen for each position; SaveDetails writes these into the matching
        /// TemplateLogoList entity, substituting "GLAS00000001" for null.
        /// </summary>
        private string _invoiceLogoTopLeftSelectedvalue;
        private string _invoiceLogoBottomLeftSelectedvalue;
        private string _invoiceLogoTopCenterSelectedvalue;
        private string _invoiceLogoBottomCenterSelectedvalue;
        private string _invoiceLogoTopRightSelectedvalue;
        private string _invoiceLogoBottomRightSelectedvalue;
        /// <summary>
        /// Commands are created lazily on first get, so a command that was never read is still null
        /// (RaiseCommandChanges relies on this).
        /// </summary>
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _invoiceOperationsCommand;
        private RelayCommand _manageScheduleCommand;
        private RelayCommand _administrativeTools;
        private RelayCommand _configureRateScheduleCommand;
        private RelayCommand _uploadLogoCommand;
        #endregion

        #region Properties
        public InvoiceTemplateRequestViewModel InvoiceTemplateRequest
        {
            get => this._invoiceTemplateRequest;
            set => this.Set(() => this.InvoiceTemplateRequest, ref this._invoiceTemplateRequest, value);
        }

        public List<Lookup> InvoiceRoutingList
        {
            get => this._invoiceRoutingList;
            set => this.Set(() => this.InvoiceRoutingList, ref this._invoiceRoutingList, value);
        }

        public IEnumerable<KeyValuePair<InvoiceTemplateTypes, string>> InvoiceTemplateTypesList
        {
            // Rebuilt from the enum on every get; Refresh takes the first pair as the default
            // template type.
            get => EnumsHelper.GetEnumDataSource<InvoiceTemplateTypes>();
        }

        public InvoiceTemplateTypes SelectedInvoiceTemplateValue
        {
            get => this._selectedInvoiceTemplateValue;
            set
            {
                // Set returns true only when the value actually changed, so an unchanged value, or
                // a missing origin, leaves ItlId alone.
                if (this.Set(() => this.SelectedInvoiceTemplateValue, ref this._selectedInvoiceTemplateValue, value) && this.TemplateApinhOrigin != null)
                {
                    // Keeps the origin entity's ItlId in step with the chosen enum so the saved
                    // origin carries the selected template type.
                    this.TemplateApinhOrigin.ItlId = value.GetKeyValue();
                }
            }
        }

        public List<Lookup> InvoiceLogoList
        {
            get => this._invoiceLogoList;
            set => this.Set(() => this.InvoiceLogoList, ref this._invoiceLogoList, value);
        }

        public InvoiceTemplateStringMainViewModel TemplateStrings
        {
            get => this._templateStrings;
            set => this.Set(() => this.TemplateStrings, ref this._templateStrings, value);
        }

        public InvoiceAccCompanyApinhOriginMainViewModel TemplateApinhOrigin
        {
            get => this._templateApinhOrigin;
            set => this.Set(() => this.TemplateApinhOrigin, ref this._templateApinhOrigin, value);
        }

        public List<InvoiceCompanyLogoMainViewModel> TemplateLogoList
        {
            get => this._templateLogoList;
            set => this.Set(() => this.TemplateLogoList, ref this._templateLogoList, value);
        }

        public List<Lookup> ValideLogoList
        {
            get => this._valideLogoList;
            set => this.Set(() => this.ValideLogoList, ref this._valideLogoList, value);
        }

        public SpecialisedObservableCollection<TaxCodeAndRateViewModel> TaxCodeList
        {
            get => this._taxCodeList;
            set => this.Set(() => this.TaxCodeList, ref this._taxCodeList, value);
        }

        public ChartDetailAccountLookupControlViewModel TaxAccountLookup
        {
            get => this._taxAccountLookup;
            set => this.Set(() => this.TaxAccountLookup, ref this._taxAccountLookup, value);
        }

        public bool IsEditable
        {
            get => _isEditable;
            set => this.Set(() => this.IsEditable, ref this._isEditable, value);
        }

        public SpecialisedObservableCollection<MenuItem> ViewActions
        {
            get
            {
                // Built once on first access, so the Upload Logo permission check in GetAllActions
                // is evaluated only at that moment.
                return this._viewActions ?? (this._viewActions = new SpecialisedObservableCollection<MenuItem>(this.GetAllActions()));
            }
        }

        public ImageSource DefaultBlankImage
        {
            get => this._defaultBlankImage;
            set => this.Set(() => this.DefaultBlankImage, ref this._defaultBlankImage, value);
        }

        public ImageSource InvoiceLogoTopLeft
        {
            get => this._invoiceLogoTopLeft;
            set => this.Set(() => this.InvoiceLogoTopLeft, ref this._invoiceLogoTopLeft, value);
        }

        public ImageSource InvoiceLogoBottomLeft
        {
            get => this._invoiceLogoBottomLeft;
            set => this.Set(() => this.InvoiceLogoBottomLeft, ref this._invoiceLogoBottomLeft, value);
        }

        public ImageSource InvoiceLogoTopCenter
        {
            get => this._invoiceLogoTopCenter;
            set => this.Set(() => this.InvoiceLogoTopCenter, ref this._invoiceLogoTopCenter, value);
        }

        public ImageSource InvoiceLogoBottomCenter
        {
            get => this._invoiceLogoBottomCenter;
            set => this.Set(() => this.InvoiceLogoBottomCenter, ref this._invoiceLogoBottomCenter, value);
        }

        public ImageSource InvoiceLogoTopRight
        {
            get => this._invoiceLogoTopRight;
            set => this.Set(() => this.InvoiceLogoTopRight, ref this._invoiceLogoTopRight, value);
        }

        public ImageSource InvoiceLogoBottomRight
        {
            get => this._invoiceLogoBottomRight;
            set => this.Set(() => this.InvoiceLogoBottomRight, ref this._invoiceLogoBottomRight, value);
        }

        public string InvoiceLogoTopLeftSelectedvalue
        {
            get => this._invoiceLogoTopLeftSelectedvalue;
            set
            {
                // Only this setter is gated on Set reporting a change; assigning the same value
                // again does nothing here, unlike the other five positions.
                if (this.Set(() => this.InvoiceLogoTopLeftSelectedvalue, ref this._invoiceLogoTopLeftSelectedvalue, value))
                {
                    // Top left and top center are mutually exclusive. Choosing a logo here nulls
                    // TopCenterSelectedvalue, which runs that setter's clearing branch, blanking
                    // the top center image and setting the TlpId 2 entry to "GLAS00000001". The
                    // TlpId 1 entry then gets the new id.
                    if (!string.IsNullOrWhiteSpace(this.InvoiceLogoTopLeftSelectedvalue) && this._isAllImageLoaded)
                    {
                        this.InvoiceLogoTopCenterSelectedvalue = null;
                        this.InvoiceLogoTopCenter = null;

                        // The Any check prevents First from throwing when TemplateLogoList lacks a
                        // TlpId 1 entry.
                        if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 1))
                        {
                            this.TemplateLogoList.Where(x => x.TlpId == 1).First().IlgId = this.InvoiceLogoTopLeftSelectedvalue;
                        }

                        // The TemplateLogoList change may alter dirtiness, so Save's CanExecute is
                        // re-queried.
                        this.RaiseCommandChanges();

                        // Fire-and-forget fetch; the image slot is assigned whenever the service
                        // call completes, after this setter has returned.
                        this.GetInvoiceLogoTopLeft(this.InvoiceLogoTopLeftSelectedvalue);
                    }
                    else if (string.IsNullOrWhiteSpace(this.InvoiceLogoTopLeftSelectedvalue) && this._isAllImageLoaded)
                    {
                        // Clearing the selection blanks the displayed image and stores
                        // "GLAS00000001" for the position rather than an empty id.
                        this.InvoiceLogoTopLeft = null;

                        if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 1))
                        {
                            this.TemplateLogoList.Where(x => x.TlpId == 1).First().IlgId = "GLAS00000001";
                        }
                    }
                }
            }
        }

        public string InvoiceLogoBottomLeftSelectedvalue
        {
            get => this._invoiceLogoBottomLeftSelectedvalue;
            set
            {
                // The branches below run on every assignment, even when the value is unchanged, so
                // re-assigning the same id with the guard on refetches the image.
                this.Set(() => this.InvoiceLogoBottomLeftSelectedvalue, ref this._invoiceLogoBottomLeftSelectedvalue, value);

                if (!string.IsNullOrWhiteSpace(this.InvoiceLogoBottomLeftSelectedvalue) && this._isAllImageLoaded)
                {
                    // Any bottom logo excludes the other two bottom positions. For example,
                    // setting "X" here nulls bottom right and bottom center, whose setters set
                    // TlpId 6 and 5 to "GLAS00000001". TlpId 4 then becomes "X" and its image is
                    // fetched.
                    this.InvoiceLogoBottomRightSelectedvalue = null;
                    this.InvoiceLogoBottomCenterSelectedvalue = null;
                    this.InvoiceLogoBottomRight = null;
                    this.InvoiceLogoBottomCenter = null;

                    if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 4))
                    {
                        this.TemplateLogoList.Where(x => x.TlpId == 4).First().IlgId = this.InvoiceLogoBottomLeftSelectedvalue;
                    }

                    this.RaiseCommandChanges();

                    this.GetInvoiceLogoBottomLeft(this.InvoiceLogoBottomLeftSelectedvalue);
                }
                else if (string.IsNullOrWhiteSpace(this.InvoiceLogoBottomLeftSelectedvalue) && this._isAllImageLoaded)
                {
                    this.InvoiceLogoBottomLeft = null;

                    if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 4))
                    {
                        this.TemplateLogoList.Where(x => x.TlpId == 4).First().IlgId = "GLAS00000001";
                    }
                }
            }
        }

        public string InvoiceLogoTopCenterSelectedvalue
        {
            get => this._invoiceLogoTopCenterSelectedvalue;
            set
            {
                this.Set(() => this.InvoiceLogoTopCenterSelectedvalue, ref this._invoiceLogoTopCenterSelectedvalue, value);

                // Mirror of the top left rule: a top center logo clears the top left image and
                // selection, which in turn stores "GLAS00000001" for TlpId 1.
                if (!string.IsNullOrWhiteSpace(this.InvoiceLogoTopCenterSelectedvalue) && this._isAllImageLoaded)
                {
                    this.InvoiceLogoTopLeft = null;
                    this.InvoiceLogoTopLeftSelectedvalue = null;

                    if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 2))
                    {
                        this.TemplateLogoList.Where(x => x.TlpId == 2).First().IlgId = this.InvoiceLogoTopCenterSelectedvalue;
                    }

                    this.RaiseCommandChanges();

                    this.GetInvoiceLogoTopCenter(this.InvoiceLogoTopCenterSelectedvalue);
                }
                else if (string.IsNullOrWhiteSpace(this.InvoiceLogoTopCenterSelectedvalue) && this._isAllImageLoaded)
                {
                    this.InvoiceLogoTopCenter = null;

                    if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 2))
                    {
                        this.TemplateLogoList.Where(x => x.TlpId == 2).First().IlgId = "GLAS00000001";
                    }
                }
            }
        }

        public string InvoiceLogoBottomCenterSelectedvalue
        {
            get => this._invoiceLogoBottomCenterSelectedvalue;
            set
            {
                this.Set(() => this.InvoiceLogoBottomCenterSelectedvalue, ref this._invoiceLogoBottomCenterSelectedvalue, value);

                // A bottom center logo clears both bottom left and bottom right, resetting TlpId 4
                // and 6 through their own setters.
                if (!string.IsNullOrWhiteSpace(this.InvoiceLogoBottomCenterSelectedvalue) && this._isAllImageLoaded)
                {
                    this.InvoiceLogoBottomRightSelectedvalue = null;
                    this.InvoiceLogoBottomLeftSelectedvalue = null;
                    this.InvoiceLogoBottomRight = null;
                    this.InvoiceLogoBottomLeft = null;

                    if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 5))
                    {
                        this.TemplateLogoList.Where(x => x.TlpId == 5).First().IlgId = this.InvoiceLogoBottomCenterSelectedvalue;
                    }

                    this.RaiseCommandChanges();

                    this.GetInvoiceLogoBottomCenter(this.InvoiceLogoBottomCenterSelectedvalue);
                }
                else if (string.IsNullOrWhiteSpace(this.InvoiceLogoBottomCenterSelectedvalue) && this._isAllImageLoaded)
                {
                    this.InvoiceLogoBottomCenter = null;

                    if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 5))
                    {
                        this.TemplateLogoList.Where(x => x.TlpId == 5).First().IlgId = "GLAS00000001";
                    }
                }
            }
        }

        public string InvoiceLogoTopRightSelectedvalue
        {
            get => this._invoiceLogoTopRightSelectedvalue;
            set
            {
                this.Set(() => this.InvoiceLogoTopRightSelectedvalue, ref this._invoiceLogoTopRightSelectedvalue, value);

                // Top right is independent; choosing it clears no other position.
                if (!string.IsNullOrWhiteSpace(this.InvoiceLogoTopRightSelectedvalue) && this._isAllImageLoaded)
                {
                    if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 3))
                    {
                        this.TemplateLogoList.Where(x => x.TlpId == 3).First().IlgId = this.InvoiceLogoTopRightSelectedvalue;
                    }

                    this.RaiseCommandChanges();

                    this.GetInvoiceLogoTopRight(this.InvoiceLogoTopRightSelectedvalue);
                }
                else if (string.IsNullOrWhiteSpace(this.InvoiceLogoTopRightSelectedvalue) && this._isAllImageLoaded)
                {
                    this.InvoiceLogoTopRight = null;

                    if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 3))
                    {
                        this.TemplateLogoList.Where(x => x.TlpId == 3).First().IlgId = "GLAS00000001";
                    }
                }
            }
        }

        public string InvoiceLogoBottomRightSelectedvalue
        {
            get => this._invoiceLogoBottomRightSelectedvalue;
            set
            {
                this.Set(() => this.InvoiceLogoBottomRightSelectedvalue, ref this._invoiceLogoBottomRightSelectedvalue, value);

                // A bottom right logo clears bottom center and bottom left through their setters
                // before TlpId 6 is updated.
                if (!string.IsNullOrWhiteSpace(this.InvoiceLogoBottomRightSelectedvalue) && this._isAllImageLoaded)
                {
                    this.InvoiceLogoBottomCenterSelectedvalue = null;
                    this.InvoiceLogoBottomLeftSelectedvalue = null;
                    this.InvoiceLogoBottomCenter = null;
                    this.InvoiceLogoBottomLeft = null;

                    if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 6))
                    {
                        this.TemplateLogoList.Where(x => x.TlpId == 6).First().IlgId = this.InvoiceLogoBottomRightSelectedvalue;
                    }

                    this.RaiseCommandChanges();

                    this.GetInvoiceLogoBottomRight(this.InvoiceLogoBottomRightSelectedvalue);
                }
                else if (string.IsNullOrWhiteSpace(this.InvoiceLogoBottomRightSelectedvalue) && this._isAllImageLoaded)
                {
                    this.InvoiceLogoBottomRight = null;

                    if (TemplateLogoList != null && TemplateLogoList.Any(x => x.TlpId == 6))
                    {
                        this.TemplateLogoList.Where(x => x.TlpId == 6).First().IlgId = "GLAS00000001";
                    }
                }
            }
        }
        public RelayCommand SaveCommand
        {
            get
            {
                // Save is enabled only while CanSaveDetails finds something dirty;
                // RaiseCommandChanges re-queries it.
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.SaveDetails, this.CanSaveDetails));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(this.Cancel));
            }
        }

        public RelayCommand InvoiceOperationsCommand
        {
            get
            {
                return this._invoiceOperationsCommand ?? (this._invoiceOperationsCommand = new RelayCommand(this.NavInvoiceOperations));
            }
        }

        public RelayCommand ManageScheduleCommand
        {
            get
            {
                return this._manageScheduleCommand ?? (this._manageScheduleCommand = new RelayCommand(this.NavManageSchedule));
            }
        }

        public RelayCommand AdministrativeTools
        {
            get
            {
                return this._administrativeTools ?? (this._administrativeTools = new RelayCommand(this.NavAdministrativeTools));
            }
        }

        public RelayCommand ConfigureRateScheduleCommand
        {
            get
            {
                return this._configureRateScheduleCommand ?? (this._configureRateScheduleCommand = new RelayCommand(this.NavConfigureRateSchedule));
            }
        }

        public RelayCommand UploadLogoCommand
        {
            get
            {
                return this._uploadLogoCommand ?? (this._uploadLogoCommand = new RelayCommand(this.NavUploadLogo));
            }
        }
        #endregion
        /// <summary>
        /// Refresh runs GetInvalidLogos only while this is false; a company switch and Cancel both
        /// set it to false.
        /// </summary>
        private bool _isCanceled = false;
        /// <summary>
        /// Design-time constructor: with a design context it only fills sample routing entries for
        /// the designer and loads nothing.
        /// </summary>
        public SalesInvoiceTemplateStartItemViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                this.InvoiceRoutingList = new List<Lookup>();
                this.InvoiceRoutingList.Add(new Lookup { Description = "None" });
                this.InvoiceRoutingList.Add(new Lookup { Description = "B&W Logo" });
                this.InvoiceRoutingList.Add(new Lookup { Description = "BCI" });
                this.InvoiceRoutingList.Add(new Lookup { Description = "New BGI Inv Logo" });
                this.InvoiceRoutingList.Add(new Lookup { Description = "New CISM Inv Logo" });
            }
        }

        /// <summary>
        /// Runtime constructor: starts the shared dropdown loads without awaiting them and reads
        /// the edit permission once.
        /// </summary>
        public SalesInvoiceTemplateStartItemViewModel(INavigationContext context)
            : base(context)
        {
            // Async void, so InvoiceLogoList and InvoiceRoutingList may still be loading when the
            // first Refresh runs.
            this.GetDropdownList();

            // IsEditable is the permission flag of a module security key looked up by the module
            // name and a fixed key id.
            this.IsEditable = this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "AA7EA429-1CFB-4F31-B766-B490458E1324").Permission;
        }

        /// <summary>
        /// Creates the tax account lookup before base.Initialise, so it exists before any Refresh
        /// sets its ChartHeaderId.
        /// </summary>
        public override void Initialise()
        {
            // The callback writes the chosen account into TemplateApinhOrigin.DefaultTaxAccount.
            this.TaxAccountLookup = new ChartDetailAccountLookupControlViewModel(this.NavigationContext, this.TaxAccountLookup_SelectedItemChanged, string.Empty);

            // Active tax-out accounts only; control and retained-earnings accounts are restricted
            // when their security key exists and lacks permission, and left unrestricted when the
            // key is missing.
            this.TaxAccountLookup.Filter = new ChartAccountDetailRequest
            {
                ChdPosting = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.AccountType.None),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
                IsDebtorAccountRequired = false,
                IsAccountTaxOutRequired = true,
                IsZPDiscarded = true,
                RestrictControlAccounts = this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null ? !this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false,
                RestrictRetEarningsAccounts = this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") != null ? !this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false
            };

            // The base call runs last, after the lookup and its filter are in place.
            base.Initialise();
        }

        /// <summary>
        /// Async void entry point called by navigation, Save and Cancel. The service loads finish
        /// before the template origin and images are applied. Dirty tracking and event
        /// subscriptions are set up at the end, so loaded values form the clean baseline.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // Releases the prior token and the prior company's view models and images, so handlers
            // from the earlier load are detached before new ones attach.
            this.Reset();
            // Keeps the selection setters passive while positions are populated below; it is set
            // back to true only after all images are assigned.
            this._isAllImageLoaded = false;

            // Any other parameter type skips all loading, yet the code after the company block
            // still runs.
            var accountingCompany = parameter as SalesInvoicingAccountingCompanyPreviewViewModel;

            if (accountingCompany != null)
            {
                Task<InvoiceAccCompanyApinhOriginMain> templateOriginTask = null;
                Task<string> countryIdTask = null;
                Task<Dictionary<string, ImageSource>> defaultBlankImageTask = null;
                string coyId = accountingCompany.AccountingCompanyId;

                // Switching to a different company re-enables the invalid-logo check for it.
                if (!string.IsNullOrEmpty(_oldCoyId) && coyId != _oldCoyId)
                {
                    _isCanceled = false;
                }

                _oldCoyId = coyId;

                // One token is shared by every load in this refresh, so releasing it in the next
                // Reset cancels them together.
                var token = this.GetCurrentCancellationToken();

                /////////////Setting up the lookups with filter descriptors ///

                if (this.TaxAccountLookup != null)
                {
                    // Restricts the tax account lookup to the chart of the selected company and
                    // drops the previous selection.
                    if (this.TaxAccountLookup.Filter != null)
                    {
                        this.TaxAccountLookup.Filter.ChartHeaderId = accountingCompany.ChartHeaderId;
                    }

                    if (this.TaxAccountLookup.SelectedItem != null)
                    {
                        this.TaxAccountLookup.SelectedItem.Cleanup();
                        this.TaxAccountLookup.SelectedItem = null;
                    }
                }

                /////////////Setting up the lookups with filter descriptors ///

                this.AddIsBusy();

                try
                {
                    // The five loads run concurrently. The template origin, the country id and the
                    // blank image are kept as tasks for their results, while strings and logo
                    // positions assign properties themselves. A cancellation from any of them
                    // lands in the catch below.
                    await Task.WhenAll
                          (
                             GetTemplateStrings(token, coyId),
                             (templateOriginTask = GetTemplateApinhOrigin(token, coyId)),
                             GetTemplateLogoList(token, coyId),
                             (countryIdTask = GetCountryIdAsync(coyId, token)),
                             (defaultBlankImageTask = GetInvoiceLogoWithCancelToken("GLAS00000001", token)));

                    // Tax codes need the country id, so they load only after WhenAll completes.
                    if (countryIdTask != null)
                    {
                        await GetTaxCodeAsync(countryIdTask.Result, token);
                    }

                    // Runs before any images are fetched, so positions it resets to "GLAS00000001"
                    // get the blank image below instead of their former logo.
                    if (!_isCanceled)
                    {
                        this.GetInvalidLogos();
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // With a stored origin the view model wraps it, and the setter writes ItlId back
                // only if the parsed enum differs from the current value.
                if (templateOriginTask != null && templateOriginTask.Result != null)
                {
                    this.TemplateApinhOrigin = new InvoiceAccCompanyApinhOriginMainViewModel(templateOriginTask.Result, this.NavigationContext, false);
                    // ItlId is mapped to an enum member name through EnumsHelper, then parsed into
                    // the enum.
                    this.SelectedInvoiceTemplateValue =
                        (InvoiceTemplateTypes)Enum.Parse(typeof(InvoiceTemplateTypes),
                                                            EnumsHelper.GetEnumItemFromKeyValue(typeof(InvoiceTemplateTypes), templateOriginTask.Result.ItlId));
                }
                else
                {
                    // With no stored origin the first template type becomes the default;
                    // TemplateApinhOrigin is still null here, so the setter skips ItlId and the
                    // new entity gets it directly.
                    this.SelectedInvoiceTemplateValue = this.InvoiceTemplateTypesList.FirstOrDefault().Key;

                    // Default origin for a company without one: Attribute 1, the Invoices
                    // department key and the default template type.
                    this.TemplateApinhOrigin = new InvoiceAccCompanyApinhOriginMainViewModel(
                                                                        new InvoiceAccCompanyApinhOriginMain
                                                                        {
                                                                            Attribute = 1,
                                                                            DepId = Departments.Invoices.GetKeyValue(),
                                                                            ItlId = this.SelectedInvoiceTemplateValue.GetKeyValue()
                                                                        }, this.NavigationContext, false);
                }

                // Leaves DefaultBlankImage unset when the blank image failed to load.
                if (defaultBlankImageTask != null && defaultBlankImageTask.Result != null && defaultBlankImageTask.Result.ContainsKey("GLAS00000001"))
                {
                    this.DefaultBlankImage = defaultBlankImageTask.Result["GLAS00000001"];
                }

                // Falls back to empty strings when none were loaded, so later code and SaveDetails
                // have an object to work with.
                if (this.TemplateStrings == null)
                {
                    this.TemplateStrings = new InvoiceTemplateStringMainViewModel(new InvoiceTemplateStringMain(), this.NavigationContext,false);
                }

                // Covers the case where the default-origin branch above did not run.
                if (this.TemplateApinhOrigin == null)
                {
                    this.TemplateApinhOrigin = new InvoiceAccCompanyApinhOriginMainViewModel(new InvoiceAccCompanyApinhOriginMain(),this.NavigationContext,false);
                }

                // Positions exist only when the service returned at least one; otherwise six blank
                // positions are built below.
                if (this.TemplateLogoList != null)
                {
                    var otherImageTask = new List<Task<Dictionary<string, ImageSource>>>();

                    // Only the keys are used, giving one fetch per distinct logo id; for positions
                    // A, A, "GLAS00000001" and B, two fetches run.
                    var imageDictionary = new Dictionary<string, Task<ImageSource>>();

                    if (this.TemplateLogoList.Any(x => x.IlgId != "GLAS00000001"))
                    {
                        foreach (var img in this.TemplateLogoList.Where(x => x.IlgId != "GLAS00000001"))
                        {
                            if (!imageDictionary.ContainsKey(img.IlgId))
                            {
                                imageDictionary.Add(img.IlgId, null);
                            }
                        }
                    }

                    if (imageDictionary.Any())
                    {
                        // Each fetch returns a one-entry dictionary keyed by its id, which lets
                        // the results be matched back to positions.
                        otherImageTask.AddRange(imageDictionary.Select(x => this.GetInvoiceLogoWithCancelToken(x.Key, token)).ToList());

                        this.AddIsBusy();

                        try
                        {
                            await Task.WhenAll(otherImageTask).WithCatchCancellation();
                        }
                        catch (OperationCanceledException)
                        {

                        }
                        finally
                        {
                            this.RemoveIsBusy();
                        }
                    }

                    // Assigns images and selections while _isAllImageLoaded is false, so the
                    // setters only store values and trigger no clearing or fetching.
                    foreach (var item in this.TemplateLogoList)
                    {
                        ImageSource positionImage = null;

                        // Blank positions reuse DefaultBlankImage rather than fetching.
                        if (item.IlgId == "GLAS00000001")
                        {
                            positionImage = this.DefaultBlankImage;
                        }
                        else
                        {
                            // A fetch that failed or was cancelled leaves positionImage null for
                            // that id.
                            if (otherImageTask != null && otherImageTask.Any(x => x.Result != null && x.Result.ContainsKey(item.IlgId)))
                            {
                                positionImage = otherImageTask.Where(x => x.Result != null && x.Result.ContainsKey(item.IlgId)).FirstOrDefault().Result[item.IlgId];
                            }
                        }

                        // If a position has no image, whether because the blank image or that
                        // logo failed to load, that position is skipped and the remaining
                        // positions are still shown.
                        if (positionImage != null)
                            switch (item.TlpId)
                            {
                                // TlpId 1 to 3 are the top row and 4 to 6 the bottom row; any
                                // other TlpId is ignored.
                                case 1: this.InvoiceLogoTopLeft = positionImage;
                                    this.InvoiceLogoTopLeftSelectedvalue = item.IlgId;
                                    break;
                                case 2: this.InvoiceLogoTopCenter = positionImage;
                                    this.InvoiceLogoTopCenterSelectedvalue = item.IlgId;
                                    break;
                                case 3: this.InvoiceLogoTopRight = positionImage;
                                    this.InvoiceLogoTopRightSelectedvalue = item.IlgId;
                                    break;
                                case 4: this.InvoiceLogoBottomLeft = positionImage;
                                    this.InvoiceLogoBottomLeftSelectedvalue = item.IlgId;
                                    break;
                                case 5: this.InvoiceLogoBottomCenter = positionImage;
                                    this.InvoiceLogoBottomCenterSelectedvalue = item.IlgId;
                                    break;
                                case 6: this.InvoiceLogoBottomRight = positionImage;
                                    this.InvoiceLogoBottomRightSelectedvalue = item.IlgId;
                                    break;
                            }
                        else
                            continue;

                        positionImage = null;
                    }
                }
                else
                {
                    // No stored positions: builds six entries, TlpId 1 to 6, all holding
                    // "GLAS00000001".
                    this.TemplateLogoList = new List<InvoiceCompanyLogoMainViewModel>();

                    for (int i = 1; i <= 6; i++)
                    {
                        this.TemplateLogoList.Add(new InvoiceCompanyLogoMainViewModel(new InvoiceCompanyLogoMain { TlpId = Convert.ToByte(i), IlgId = "GLAS00000001" }, this.NavigationContext));
                    }
                }
            }

            // From here on, user changes to position selections cascade and fetch images.
            this._isAllImageLoaded = true;

            // The lookup is searched by the stored account, and dirty tracking for the origin
            // waits until that search completes.
            if (this.TemplateApinhOrigin != null && !string.IsNullOrWhiteSpace(this.TemplateApinhOrigin.DefaultTaxAccount))
            {
                this.TaxAccountLookup.SearchBySearchText(this.TemplateApinhOrigin.DefaultTaxAccount);

                // Subscribed after the search starts; OnTaxAccountLoaded removes the handler
                // itself.
                this.TaxAccountLookup.OnRefreshComplete += this.OnTaxAccountLoaded;
            }
            else
            {
                // With no stored tax account, the origin's dirty baseline is taken at once.
                this.OnTaxAccountLoaded();
            }

            // The baseline is taken before subscribing, so only later edits count as changes.
            if (this.TemplateStrings != null)
            {
                this.TemplateStrings.SetStartMarkDirty();
                this.TemplateStrings.PropertyChanged += this.TemplateStringsPropertyChanged;
            }

            if (this.TemplateLogoList != null)
            {
                // Marks each position entry's current state as its clean baseline.
                this.TemplateLogoList.ForEach(x => x.SetStartMarkDirty());
            }

            base.Refresh(parameter);

            // Re-queries Save now that baselines are set, which normally disables it.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// The selected values are cleared before the position list is released, so those setters
        /// still reach the old entries when the guard is true.
        /// </summary>
        private void Reset()
        {
            // Cancels any loads still running from the previous company.
            this.ReleaseCurrentCancelationToken();
            TemplateStringsCleanUp();
            TemplateApinhOriginCleanUp();
            InvoiceLogoCleanUp();
            TemplateLogoListCleanUp();
        }

        /// <summary>
        /// Edits to template strings re-evaluate whether Save is enabled.
        /// </summary>
        private void TemplateStringsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            this.RaiseCommandChanges();
        }
        private void TemplateApinhOriginPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Callback from the Upload Logo dialog: reloads the shared logo list and then restores the
        /// six selections.
        /// </summary>
        private async void RefreshOnChange()
        {
            this._isAllImageLoaded = false;

            string previousValueInvoiceLogoTopLeftSelectedvalue = InvoiceLogoTopLeftSelectedvalue;
            string previousValueInvoiceLogoTopCenterSelectedvalue = InvoiceLogoTopCenterSelectedvalue;
            string previousValueInvoiceLogoTopRightSelectedvalue = InvoiceLogoTopRightSelectedvalue;
            string previousValueInvoiceInvoiceLogoBottomLeftSelectedvalue = InvoiceLogoBottomLeftSelectedvalue;
            string previousValueInvoiceLogoBottomCenterSelectedvalue = InvoiceLogoBottomCenterSelectedvalue;
            string previousValueInvoiceLogoBottomRightSelectedvalue = InvoiceLogoBottomRightSelectedvalue;

            // Uses a fresh, uncancellable token, independent of the Refresh token.
            await GetInvoiceLogoList(new CancellationToken());

            // Values captured before the list is replaced are written back with the guard off, so
            // restoring them neither clears neighbouring positions nor refetches images.
            InvoiceLogoTopCenterSelectedvalue = previousValueInvoiceLogoTopCenterSelectedvalue;
            InvoiceLogoTopLeftSelectedvalue = previousValueInvoiceLogoTopLeftSelectedvalue;
            InvoiceLogoTopRightSelectedvalue = previousValueInvoiceLogoTopRightSelectedvalue;
            InvoiceLogoBottomLeftSelectedvalue = previousValueInvoiceInvoiceLogoBottomLeftSelectedvalue;
            InvoiceLogoBottomCenterSelectedvalue = previousValueInvoiceLogoBottomCenterSelectedvalue;
            InvoiceLogoBottomRightSelectedvalue = previousValueInvoiceLogoBottomRightSelectedvalue;

            this._isAllImageLoaded = true;

            RaiseCommandChanges();
        }

        /// <summary>
        /// Takes the origin's clean baseline and starts forwarding its changes to Save, then
        /// detaches itself so a later lookup refresh does not repeat this.
        /// </summary>
        private void OnTaxAccountLoaded()
        {
            if (this.TemplateApinhOrigin != null)
            {
                this.TemplateApinhOrigin.SetStartMarkDirty();
                this.TemplateApinhOrigin.PropertyChanged += TemplateApinhOriginPropertyChanged;
            }

            if (this.TaxAccountLookup != null)
            {
                this.TaxAccountLookup.OnRefreshComplete -= this.OnTaxAccountLoaded;
            }
        }

        /// <summary>
        /// Lookup callback: clears DefaultTaxAccount first, so clearing the lookup selection also
        /// clears the stored account.
        /// </summary>
        void TaxAccountLookup_SelectedItemChanged(ChartAccountDetailResponseViewModel obj)
        {
            if (TemplateApinhOrigin != null)
            {
                TemplateApinhOrigin.DefaultTaxAccount = null;

                if (obj != null)
                {
                    TemplateApinhOrigin.DefaultTaxAccount = obj.AccountId;
                }
            }
        }

        /// <summary>
        /// Only the Save command has a CanExecute; if it has not been created yet there is nothing
        /// to notify.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// On cancellation the list keeps its previous value, which is then re-sorted by
        /// Description.
        /// </summary>
        private async Task GetInvoiceRoutingList(CancellationToken token)
        {
            try
            {
                this.InvoiceRoutingList = await this.VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter { IsValidForEntity = true }, false, token);
            }
            catch (OperationCanceledException)
            {

            }

            if (this.InvoiceRoutingList != null)
            {
                this.InvoiceRoutingList = this.InvoiceRoutingList.OrderBy(x => x.Description).ToList();
            }
        }

        /// <summary>
        /// Assigns TemplateStrings only when the service returns data; Refresh supplies an empty
        /// one otherwise.
        /// </summary>
        private async Task GetTemplateStrings(CancellationToken token, string coyId)
        {
            InvoiceTemplateStringMain templateStrings = null;

            try
            {
                templateStrings = await this.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceTemplateStringDetail(coyId, token);
            }

            catch (OperationCanceledException)
            {

            }

            if (templateStrings != null)
            {
                this.TemplateStrings = new InvoiceTemplateStringMainViewModel(templateStrings, this.NavigationContext, false);
            }
        }

        /// <summary>
        /// No catch here; a cancellation propagates to the WhenAll in Refresh.
        /// </summary>
        private async Task<InvoiceAccCompanyApinhOriginMain> GetTemplateApinhOrigin(CancellationToken token, string coyId)
        {
            var templateApinhOrigin = await this.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceAPOriginByCoy(coyId, token);

            return templateApinhOrigin;
        }

        /// <summary>
        /// An empty or null result leaves TemplateLogoList null, which makes Refresh build six
        /// blank positions.
        /// </summary>
        private async Task GetTemplateLogoList(CancellationToken token, string coyId)
        {
            List<InvoiceCompanyLogoMain> result = null;

            try
            {
                result = await this.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceCompanyLogoDetails(coyId, token);
            }
            catch (OperationCanceledException)
            {

            }

            if (result != null && result.Any())
            {
                this.TemplateLogoList = new List<InvoiceCompanyLogoMainViewModel>(result.Select(x => new InvoiceCompanyLogoMainViewModel(x, this.NavigationContext, false)));
            }
        }

        /// <summary>
        /// Cancellation is not caught here, so it reaches the caller: GetDropdownList catches it,
        /// and RefreshOnChange does not.
        /// </summary>
        private async Task GetInvoiceLogoList(CancellationToken token)
        {
            this.InvoiceLogoList = await this.VMService.DataService.AccountsServiceCoreAPI.GetSalesInvoiceLogoList(token);
        }

        /// <summary>
        /// Depends on InvoiceLogoList from the constructor's unawaited load; if that list is still
        /// null or empty, nothing is changed.
        /// </summary>
        private void GetInvalidLogos()
        {
            if (this.InvoiceLogoList != null && this.InvoiceLogoList.Any())
            {
                var invalidLogoList = this.InvoiceLogoList.Where(x => !x.IsAccessible).ToList();

                this.ValideLogoList = invalidLogoList;

                if (this.TemplateLogoList != null)
                {
                    var failedLogoList = this.InvoiceLogoList.Where(x => this.TemplateLogoList.Any(y => y.IlgId == x.Identifier && x.IsAccessible)).ToList();
                    this._invalidInvoiceLogoList = failedLogoList;

                    // The selected entries are reported and their positions reset to the blank id.
                    this.ClearInvalidLogos(this._invalidInvoiceLogoList);
                }
            }
        }

        /// <summary>
        /// Reports the given logos in one dialog, then resets every position that uses one of them
        /// to "GLAS00000001".
        /// </summary>
        private void ClearInvalidLogos(List<Lookup> invalidLogoList)
        {
            var invalidLogoIdList = invalidLogoList.Select(x => x.Identifier).ToList();

            this._errorMessage = string.Empty;

            if (invalidLogoList != null && invalidLogoList.Any())
            {
                foreach (var item in invalidLogoList)
                {
                    // Builds the dialog text: for descriptions "Alpha" and "Beta" this gives
                    // "Alpha, Beta, ", and the trailing two characters are removed below.
                    this._errorMessage += $"{item.Description}, ";
                }
                // Leaves "Alpha, Beta" for the example above.
                this._errorMessage= this._errorMessage.Substring(0, _errorMessage.Length - 2);

                var dialogParameter = new DialogParameters
                {
                    Content = string.Format(Messages.InvalidLogoMessage, _errorMessage),
                    OkButtonContent = "OK"
                };
                // Shown through Confirm with only an OK button, so the dialog merely informs.
                this.VMService.DialogService.Confirm(dialogParameter);
            }

            // Nested loops reset every position that uses a listed logo; the same logo in two
            // positions resets both.
            foreach (var logo in invalidLogoList)
            {
                foreach (var item in this.TemplateLogoList)
                {
                    if (logo.Identifier == item.IlgId)
                    {
                        item.IlgId ="GLAS00000001";

                        // Called from Refresh while the guard is false, so these assignments only
                        // store the id without cascading.
                        switch (item.TlpId)
                        {
                            case 1: this.InvoiceLogoTopLeftSelectedvalue = item.IlgId;
                                break;
                            case 2: this.InvoiceLogoTopCenterSelectedvalue = item.IlgId;
                                break;
                            case 3: this.InvoiceLogoTopRightSelectedvalue = item.IlgId;
                                break;
                            case 4: this.InvoiceLogoBottomLeftSelectedvalue = item.IlgId;
                                break;
                            case 5: this.InvoiceLogoBottomCenterSelectedvalue = item.IlgId;
                                break;
                            case 6: this.InvoiceLogoBottomRightSelectedvalue = item.IlgId;
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Get dropdown list
        /// </summary>
        private async void GetDropdownList()
        {
            // Loads the logo and routing lists concurrently with a default token, so neither load
            // can be cancelled from this view.
            var cancelToken = new CancellationToken();

            try
            {
                this.AddIsBusy();
                await Task.WhenAll(GetInvoiceLogoList(cancelToken), GetInvoiceRoutingList(cancelToken));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Used by the per-position fetchers. The blank id returns the cached image. Otherwise it
        /// uses the current Refresh token and returns null if the call is cancelled.
        /// </summary>
        private async Task<ImageSource> GetInvoiceLogo(string imageId)
        {
            // The shortcut applies only once DefaultBlankImage is loaded; before that the blank id
            // is fetched like any other.
            if (imageId == "GLAS00000001" && this.DefaultBlankImage != null)
            {
                return this.DefaultBlankImage;
            }

            var cancelToken = this.GetCurrentCancellationToken();

            ImageSource image = null;

            this.AddIsBusy();

            try
            {
                image = await this.VMService.DataService.SolmeLixDocumentServiceAPI.GetSalesInvoiceTemplateLogo(imageId, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            return image;
        }

        /// <summary>
        /// Returns the image inside a one-entry dictionary keyed by its id. Cancellation is not
        /// caught here, so it propagates to the awaiting WhenAll.
        /// </summary>
        private async Task<Dictionary<string, ImageSource>> GetInvoiceLogoWithCancelToken(string imageId, CancellationToken cancelToken)
        {
            var returnValue = new Dictionary<string, ImageSource>();

            if (imageId == "GLAS00000001" && this.DefaultBlankImage != null)
            {
                returnValue.Add(imageId, this.DefaultBlankImage);
                return returnValue;
            }

            var image = await this.VMService.DataService.SolmeLixDocumentServiceAPI.GetSalesInvoiceTemplateLogo(imageId, cancelToken);

            returnValue.Add(imageId, image);

            return returnValue;
        }

        /// <summary>
        /// Async void helpers started by the selection setters; each writes its slot when the fetch
        /// completes and gives the caller nothing to await.
        /// </summary>
        private async void GetInvoiceLogoTopLeft(string imageId)
        {
            this.InvoiceLogoTopLeft = await this.GetInvoiceLogo(imageId);
        }

        private async void GetInvoiceLogoTopCenter(string imageId)
        {
            this.InvoiceLogoTopCenter = await this.GetInvoiceLogo(imageId);
        }

        private async void GetInvoiceLogoTopRight(string imageId)
        {
            this.InvoiceLogoTopRight = await this.GetInvoiceLogo(imageId);
        }

        private async void GetInvoiceLogoBottomLeft(string imageId)
        {
            this.InvoiceLogoBottomLeft = await this.GetInvoiceLogo(imageId);
        }

        private async void GetInvoiceLogoBottomCenter(string imageId)
        {
            this.InvoiceLogoBottomCenter = await this.GetInvoiceLogo(imageId);
        }

        private async void GetInvoiceLogoBottomRight(string imageId)
        {
            this.InvoiceLogoBottomRight = await this.GetInvoiceLogo(imageId);
        }

        /// <summary>
        /// Save the data
        /// </summary>
        private async void SaveDetails()
        {
            // The request starts with empty DTOs, which are then replaced by the current view
            // model entities.
            this.InvoiceTemplateRequest = new InvoiceTemplateRequestViewModel();
            this.InvoiceTemplateRequest.InvoiceTemplateString = new EvraTo.Contracts.DtoClasses.InvoiceTemplateStringMain();
            this.InvoiceTemplateRequest.InvoiceAccCompanyApinhOrigin = new EvraTo.Contracts.DtoClasses.InvoiceAccCompanyApinhOriginMain();
            this.InvoiceTemplateRequest.Entity = new EvraTo.Contracts.Custom.Accounts.InvoiceTemplateRequest();

            // Requires the last Refresh parameter to be a company preview; the company id comes
            // from it.
            this.InvoiceTemplateRequest.CoyId = (this.Parameter as SalesInvoicingAccountingCompanyPreviewViewModel).AccountingCompanyId;
            this.InvoiceTemplateRequest.InvoiceTemplateString = this.TemplateStrings.Entity;
            this.InvoiceTemplateRequest.InvoiceAccCompanyApinhOrigin = this.TemplateApinhOrigin.Entity;

            // Writes each position's current selection into its entity, defaulting to
            // "GLAS00000001"; for example, a bottom center selection of null saves TlpId 5 as
            // "GLAS00000001".
            foreach (var item in this.TemplateLogoList.Select(x => x.Entity))
            {
                if (item.TlpId == Convert.ToByte(InvoiceTemplateLogoPositionEnum.LogoPosTopLeft.GetKeyValue()))
                {
                    item.IlgId = this.InvoiceLogoTopLeftSelectedvalue ?? "GLAS00000001";
                }

                if (item.TlpId == Convert.ToByte(InvoiceTemplateLogoPositionEnum.LogoPosTopCenter.GetKeyValue()))
                {
                    item.IlgId = this.InvoiceLogoTopCenterSelectedvalue ?? "GLAS00000001";
                }

                if (item.TlpId == Convert.ToByte(InvoiceTemplateLogoPositionEnum.LogoPosTopRight.GetKeyValue()))
                {
                    item.IlgId = this.InvoiceLogoTopRightSelectedvalue ?? "GLAS00000001";
                }

                if (item.TlpId == Convert.ToByte(InvoiceTemplateLogoPositionEnum.LogoPosBottomLeft.GetKeyValue()))
                {
                    item.IlgId = this.InvoiceLogoBottomLeftSelectedvalue ?? "GLAS00000001";
                }

                if (item.TlpId == Convert.ToByte(InvoiceTemplateLogoPositionEnum.LogoPosBottomCenter.GetKeyValue()))
                {
                    item.IlgId = this.InvoiceLogoBottomCenterSelectedvalue ?? "GLAS00000001";
                }

                if (item.TlpId == Convert.ToByte(InvoiceTemplateLogoPositionEnum.LogoPosBottomRight.GetKeyValue()))
                {
                    item.IlgId = this.InvoiceLogoBottomRightSelectedvalue ?? "GLAS00000001";
                }
            }

            // The position entities are sent as part of request.Entity, which is what the service
            // receives.
            this.InvoiceTemplateRequest.Entity.InvoiceCompanyLogo = new List<EvraTo.Contracts.DtoClasses.InvoiceCompanyLogoMain>();
            this.InvoiceTemplateRequest.Entity.InvoiceCompanyLogo.AddRange(this.TemplateLogoList.Select(x => x.Entity));

            var token = this.GetCurrentCancellationToken();

            this.AddIsBusy();

            var isSuccessful = false;

            try
            {
                // A cancelled save leaves isSuccessful false, so the user sees the failure
                // message.
                isSuccessful = await this.VMService.DataService.AccountsServiceCoreAPI.SaveInvoiceTemplateByCoyId(this.InvoiceTemplateRequest.Entity, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // On success the dirty flag is cleared and the screen reloads from the server, which
            // also resets every baseline.
            if (isSuccessful)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Sales template saved successfully.");

                if (this.IsDirty)
                {
                    this.ClearIsDirty();
                }

                this.Refresh(this.Parameter);
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save sales template.");
            }
        }

        /// <summary>
        /// True when the view itself, the origin, the strings or any single logo position reports
        /// dirty.
        /// </summary>
        private bool CanSaveDetails()
        {
            return this.IsDirty || (this.TemplateApinhOrigin != null && this.TemplateApinhOrigin.IsDirty) || (this.TemplateStrings != null && this.TemplateStrings.IsDirty) || (this.TemplateLogoList != null && this.TemplateLogoList.Any(x => x.IsDirty));
        }

        /// <summary>
        /// Discards edits by clearing the dirty flag, restoring the full logo list and reloading
        /// the same company.
        /// </summary>
        private void Cancel()
        {
            if (this.IsDirty)
            {
                this.ClearIsDirty();
            }

            // Restores ValideLogoList to the whole InvoiceLogoList.
            this.ValideLogoList = this.InvoiceLogoList;

            _isCanceled = false;

            this.Refresh(this.Parameter);
        }

        /// <summary>
        /// Walks from accounting company to its company id and then to that company's country id;
        /// an empty string at any missing step makes GetTaxCodeAsync skip loading.
        /// </summary>
        private async Task<string> GetCountryIdAsync(string cmpId, CancellationToken token)
        {
            var supplierId = await this.GetSupplierIdAsync(cmpId, token);

            if (!string.IsNullOrWhiteSpace(supplierId))
            {
                // The supplier company lookup uses the same token, so it stops when the refresh is
                // cancelled.
                CompanyEntityDetails supplierCompany = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(supplierId, token);

                return supplierCompany != null ? supplierCompany.CntId : "";
            }

            return "";
        }

        /// <summary>
        /// Empty string when either the accounting company or its Company is missing.
        /// </summary>
        private async Task<string> GetSupplierIdAsync(string cmpId, CancellationToken token)
        {
            AccCompanyDetail acccompany = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(cmpId, token);

            return acccompany != null && acccompany.Company != null ? acccompany.Company.CmpId : string.Empty;
        }

        /// <summary>
        /// An empty country id leaves TaxCodeList untouched; a null service result empties the
        /// existing list instead of replacing it.
        /// </summary>
        private async Task GetTaxCodeAsync(string countryId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(countryId))
            {
                var result = await this.VMService.DataService.AccountsServiceCoreAPI.GetTaxCodesAndRates(countryId, token);

                if (result != null)
                {
                    // The old collection is Reset before being dropped, and a new collection is
                    // assigned rather than refilled.
                    if (this.TaxCodeList != null)
                    {
                        this.TaxCodeList.Reset();
                        this.TaxCodeList = null;
                    }

                    this.TaxCodeList = new SpecialisedObservableCollection<TaxCodeAndRateViewModel>(result.Select(x => new TaxCodeAndRateViewModel(x, this.NavigationContext)).ToList());
                }
                else
                {
                    if (this.TaxCodeList != null)
                    {
                        this.TaxCodeList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Four navigation actions are always present; Upload Logo is added only when its security
        /// key grants permission.
        /// </summary>
        private List<MenuItem> GetAllActions()
        {
            var actions = new List<MenuItem>();

            actions.Add(new MenuItem { Command = this.InvoiceOperationsCommand, Label = "Invoice Operations", ToolTip = "Invoice Operations", DisplaySize = DisplaySize.Both, Icon = "InvoiceManagementGeometry" });
            actions.Add(new MenuItem { Command = this.ManageScheduleCommand, Label = "Manage Schedule", ToolTip = "Manage Schedule", DisplaySize = DisplaySize.Both, Icon = "ScheduleGeometry" });
            actions.Add(new MenuItem { Command = this.AdministrativeTools, Label = "Administrative Tools", ToolTip = "Administrative Tools", DisplaySize = DisplaySize.Both, Icon = "WorkAndRestAdminGeometry" });
            actions.Add(new MenuItem { Command = this.ConfigureRateScheduleCommand, Label = "Configure Rate Schedule", ToolTip = "Configure Rate Schedule", DisplaySize = DisplaySize.Both, Icon = "ConfigureRateScheduleGeometry" });

            if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "98DF9B27-E0EC-4F8D-82EF-9B2F685909F8").Permission)
            {
                actions.Add(new MenuItem { Command = this.UploadLogoCommand, Label = "Upload Logo", ToolTip = "Upload Logo", DisplaySize = DisplaySize.Both, Icon = "PlusGeometry" });
            }
            return actions;
        }
        /// <summary>
        /// Navigation handlers delegate to the module navigation service; only Manage Schedule and
        /// Upload Logo pass this view's context.
        /// </summary>
        private void NavInvoiceOperations()
        {
            this.VMService.ModuleNavigationService.SalesInvoicing.NavigateToInvoiceOperationsView();
        }
        private void NavManageSchedule()
        {
            this.VMService.ModuleNavigationService.SalesInvoicing.ManageScheduleDialog(this.NavigationContext);
        }
        private void NavAdministrativeTools()
        {
            this.VMService.ModuleNavigationService.SalesInvoicing.NavigateToAdministrativeToolView();
        }
        private void NavConfigureRateSchedule()
        {
            this.VMService.ModuleNavigationService.SalesInvoicing.NavigateToConfigureRateScheduleView();
        }
        private void NavUploadLogo()
        {
            // RefreshOnChange is passed as the callback, so the logo list reloads without losing
            // the current position selections.
            this.VMService.ModuleNavigationService.SalesInvoicing.UploadLogoDialog(this.NavigationContext, this.RefreshOnChange);
        }

        /// <summary>
        /// Unsubscribes before cleaning up, so the discarded view model no longer reaches this
        /// view's Save notifications.
        /// </summary>
        public void TemplateStringsCleanUp()
        {
            if (this.TemplateStrings != null)
            {
                this.TemplateStrings.PropertyChanged -= this.TemplateStringsPropertyChanged;
                this.TemplateStrings.Cleanup();
                this.TemplateStrings = null;
            }
        }

        /// <summary>
        /// Clears the backing field directly, so no change notification is raised.
        /// </summary>
        public void InvoiceLogoListCleanUp()
        {
            if (this._invoiceLogoList != null)
            {
                this._invoiceLogoList.Clear();
                this._invoiceLogoList = null;
            }
        }

        /// <summary>
        /// Same pattern as TemplateStringsCleanUp: unsubscribe, clean up, drop the reference.
        /// </summary>
        public void TemplateApinhOriginCleanUp()
        {
            if (this.TemplateApinhOrigin != null)
            {
                this.TemplateApinhOrigin.PropertyChanged -= this.TemplateApinhOriginPropertyChanged;
                this.TemplateApinhOrigin.Cleanup();
                this.TemplateApinhOrigin = null;
            }
        }

        /// <summary>
        /// Each position view model is cleaned up before the list is cleared and dropped.
        /// </summary>
        public void TemplateLogoListCleanUp()
        {
            if (this.TemplateLogoList != null)
            {
                this.TemplateLogoList.ForEach(x => x.Cleanup());
                this.TemplateLogoList.Clear();
                this.TemplateLogoList = null;
            }
        }

        /// <summary>
        /// Nulling the selections runs each setter's clearing branch when the guard is true, which
        /// writes "GLAS00000001" into the still-present TemplateLogoList entries.
        /// </summary>
        public void InvoiceLogoCleanUp()
        {
            this.InvoiceLogoBottomCenter = null;
            this.InvoiceLogoBottomLeft = null;
            this.InvoiceLogoBottomRight = null;
            this.InvoiceLogoTopCenter = null;
            this.InvoiceLogoTopLeft = null;
            this.InvoiceLogoTopRight = null;
            this.InvoiceLogoBottomCenterSelectedvalue = null;
            this.InvoiceLogoBottomLeftSelectedvalue = null;
            this.InvoiceLogoBottomRightSelectedvalue = null;
            this.InvoiceLogoTopCenterSelectedvalue = null;
            this.InvoiceLogoTopLeftSelectedvalue = null;
            this.InvoiceLogoTopRightSelectedvalue = null;
        }

        /// <summary>
        /// Final teardown: the same per-company cleanups as Reset, plus the shared lists, lookup,
        /// tax codes, actions and commands.
        /// </summary>
        public override void Cleanup()
        {
            this.TemplateStringsCleanUp();
            this.TemplateApinhOriginCleanUp();
            this.TemplateLogoListCleanUp();
            this.InvoiceLogoCleanUp();
            this.InvoiceLogoListCleanUp();

            if (this._invoiceTemplateRequest != null)
            {
                this._invoiceTemplateRequest.Cleanup();
                this._invoiceTemplateRequest = null;
            }

            if (this.TaxCodeList != null)
            {
                this.TaxCodeList.Cleanup();
                this.TaxCodeList = null;
            }

            if (this._taxAccountLookup != null)
            {
                this._taxAccountLookup.Cleanup();
                this._taxAccountLookup = null;
            }

            if (this._invoiceRoutingList != null)
            {
                this._invoiceRoutingList.Clear();
                this._invoiceRoutingList = null;
            }

            if (this._viewActions != null)
            {
                this._viewActions.Clear();
                this._viewActions = null;
            }

            // Only the Save and Cancel commands are dropped; the navigation commands keep their
            // instances.
            this._saveCommand = null;
            this._cancelCommand = null;
            this.DefaultBlankImage = null;

            // Base cleanup runs last, after every owned object has been released.
            base.Cleanup();
        }
    }
}
