/*
 * Drives the dialog that adds, copies or edits one rate line of an invoice rate schedule, where
 * the line is priced either by HOB rank or by HOB category. Refresh reads the navigation
 * parameters, loads the dropdown lists in parallel, builds the lookup controls, wraps the incoming
 * entity in RateDetails, then loads the description columns and restores earlier selections.
 * Ticked description columns are kept as a bitmask through an AttributeManager, and the ad hoc
 * column is held apart because choosing it unticks the rest. Choosing a receivable account asks
 * the server which HFM auxiliaries apply and unlocks or clears those lookups. Save validates,
 * normalises the calculation-by fields, sends RateDetails.Entity, and on success broadcasts the
 * wrapper and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Crew;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
	public partial class AddInvoiceRateScheduleDetailForHOBRatesDialogViewModel : BaseNavigationViewModel
	{
		#region Private Members
		/// <summary>
		/// Set through IsNew in Refresh; true for both the add and the copy titles, so a copied
		/// line is also saved as a new row.
		/// </summary>
		private bool _isNew;
		/// <summary>
		/// True only for the copy title; with _isNew it decides between seeding default attributes
		/// and restoring the stored values.
		/// </summary>
		private bool _isCopy;
		/// <summary>
		/// Holds the description column bitmask; built in GetSalesInvoiceHeaderAttributeList from
		/// RateDetails.FnlDescAttribute, and read by ChangeAttributeValue, so columns must be
		/// loaded before any column is toggled.
		/// </summary>
		private AttributeManager<InvoiceScheduleRateDetailDescriptionAttribute> _attributeManager;
		/// <summary>
		/// Crew service type codes, used to turn an account's crew type id into its description
		/// when a receivable account is picked.
		/// </summary>
		private List<FNAttributeLookupCodeDetails> _crewSpecificAccountType;
		/// <summary>
		/// Wrapper over the entity passed in; created only when the parameters carry a detail, and
		/// read by the Set helpers for stored UOM, category, rank, account and HFM values.
		/// </summary>
		private InvoiceSchRateDetailsWrapperViewModel _rateScheduleDetail;
		private string _chartHeaderId;
		private string _coyId;
		private List<TableAttribute> _attributeDefinitionsForInvSRDetails;
		/// <summary>
		/// The ad hoc description column, taken out of DescriptionList; IsAdhocSelected ticks and
		/// unticks it directly.
		/// </summary>
		private TableAttributeViewModel _adHocAttribute;
		/// <summary>
		/// The editable line that Save sends; most setters and lookup callbacks write into it.
		/// </summary>
		private AddRateForHOBDetailViewModel _ratedDetails;
		private ChartDetailAccountLookupControlViewModel _receivableAccountLookup;
		private AuxiliaryListLookupControlViewModel _hfmC3Lookup;
		private AuxiliaryListLookupControlViewModel _salesInvoiceLookup;
		private RankLookupControlViewModel _hobRankLookup;
		private List<UnitOfMeasureMain> _invUomList;
		private List<Lookup> _currencyList;
		private List<InvoiceScheduleRateDetailsAttribute> _rateDetailTypeList;
		private List<Lookup> _serviceTypeList;
		private List<Lookup> _nationalityTypeList;
		private List<Lookup> _crewServiceTypeLists;
		private List<Lookup> _calculationTypeList;
		private List<Lookup> _hobCategoryList;
		/// <summary>
		/// Description columns shown as checkboxes, excluding the ad hoc column.
		/// </summary>
		private SpecialisedObservableCollection<TableAttributeViewModel> _descriptionList;
        private string _nationalitySelected;
		private InvoiceScheduleRateDetailsAttribute? _rateDetailTypeSelected;
		private string _serviceTypeSelected;
		private string _crewType;
		private TableAttributeViewModel _selectedDesc;
		private decimal? _rate;
		private bool _isTypeReadOnly;
		private bool _isRankAuxReadOnly;
		private bool _isHobRank;
		private bool _isHobCategory;
		private bool _isHFMC3AuxReadOnly;
		private bool _isReceivableAccReadOnly;
		private bool _isAdhocSelected;
		private bool _isActualDayChecked;
		private AuxiliaryListLookupControlViewModel _hfmC1Lookup;
		private bool _isHFMC1AuxReadOnly;
		private RelayCommand _saveCommand;
		private RelayCommand _additionalColumnCheckUnchecked;

		#endregion

		#region Public Properties
		public bool IsNew
		{
			get { return _isNew; }
			set { Set(() => IsNew, ref _isNew, value); }
		}

		public AddRateForHOBDetailViewModel RateDetails
		{
			get
			{
				return _ratedDetails;
			}
			set
			{
				Set(() => RateDetails, ref _ratedDetails, value);
			}
		}
		public ChartDetailAccountLookupControlViewModel ReceivableAccountLookup
		{
			get
			{
				return _receivableAccountLookup;
			}
			set
			{
				Set(() => ReceivableAccountLookup, ref _receivableAccountLookup, value);
			}
		}

		public AuxiliaryListLookupControlViewModel HfmC3Lookup
		{
			get
			{
				return _hfmC3Lookup;
			}
			set
			{
				Set(() => HfmC3Lookup, ref _hfmC3Lookup, value);
			}
		}

		public AuxiliaryListLookupControlViewModel SalesInvoiceLookup
		{
			get
			{
				return _salesInvoiceLookup;
			}
			set
			{
				Set(() => SalesInvoiceLookup, ref _salesInvoiceLookup, value);
			}
		}

		public RankLookupControlViewModel HobRankLookup
		{
			get
			{
				return _hobRankLookup;
			}
			set
			{
				Set(() => HobRankLookup, ref _hobRankLookup, value);
			}
		}

		public List<UnitOfMeasureMain> InvUomList
		{
			get { return _invUomList; }
			set { Set(() => InvUomList, ref _invUomList, value); }
		}

		public List<Lookup> CurrencyList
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

		public List<InvoiceScheduleRateDetailsAttribute> RateDetailTypeList
		{
			get
			{
				return _rateDetailTypeList;
			}
			set
			{
				Set(() => RateDetailTypeList, ref _rateDetailTypeList, value);
			}
		}

		public List<Lookup> ServiceTypeList
		{
			get
			{
				return _serviceTypeList;
			}
			set
			{
				Set(() => ServiceTypeList, ref _serviceTypeList, value);
			}
		}

		public List<Lookup> NationalityTypeList
		{
			get
			{
				return _nationalityTypeList;
			}
			set
			{
				Set(() => NationalityTypeList, ref _nationalityTypeList, value);
			}
		}

		public List<Lookup> CrewServiceTypeLists
		{
			get
			{
				return _crewServiceTypeLists;
			}
			set
			{
				Set(() => CrewServiceTypeLists, ref _crewServiceTypeLists, value);
			}
		}

		public List<Lookup> CalculationTypeList
		{
			get
			{
				return _calculationTypeList;
			}
			set
			{
				Set(() => CalculationTypeList, ref _calculationTypeList, value);
			}
		}

		public List<Lookup> HobCategoryList
		{
			get
			{
				return _hobCategoryList;
			}
			set
			{
				Set(() => HobCategoryList, ref _hobCategoryList, value);
			}
		}

		public SpecialisedObservableCollection<TableAttributeViewModel> DescriptionList
		{
			get
			{
				return _descriptionList;
			}
			set
			{
				Set(() => DescriptionList, ref _descriptionList, value);
			}
		}

        public string NationalitySelected
		{
			get { return _nationalitySelected; }
			set { Set(() => NationalitySelected, ref _nationalitySelected, value); }
		}

		public InvoiceScheduleRateDetailsAttribute? RateDetailTypeSelected
		{
			get { return _rateDetailTypeSelected; }
			set { Set(() => RateDetailTypeSelected, ref _rateDetailTypeSelected, value); }
		}

		/// <summary>
		/// Mirrors the choice into RateDetails.FcsId. A blank or null service type locks the
		/// receivable account and clears its selection, so an account cannot stay chosen without a
		/// service type; a non-empty value unlocks it.
		/// </summary>
		public string ServiceTypeSelected
		{
			get { return _serviceTypeSelected; }
			set
			{
				Set(() => ServiceTypeSelected, ref _serviceTypeSelected, value);
				if (RateDetails != null)
				{
					RateDetails.FcsId = value;
				}

				if (value != null && !string.IsNullOrEmpty(value))
				{
					IsReceivableAccReadOnly = false;
				}
				else
				{
					IsReceivableAccReadOnly = true;
					if (ReceivableAccountLookup != null)
					{
						ReceivableAccountLookup.SelectedItem = null;
					}
				}
			}
		}

		public string CrewType
		{
			get { return _crewType; }
			set { Set(() => CrewType, ref _crewType, value); }
		}

		public TableAttributeViewModel SelectedDesc
		{
			get { return _selectedDesc; }
			set { Set(() => SelectedDesc, ref _selectedDesc, value); }
		}

		/// <summary>
		/// Rounds to two decimals with Math.Round's default midpoint rule, so 12.345 is stored as
		/// 12.34 and 12.355 as 12.36; a null input is stored as 0 rather than null.
		/// </summary>
		public decimal? Rate
		{
			get { return _rate; }
			set
			{
				if (value.HasValue)
				{
					_rate = Math.Round(value.Value, 2);
				}
				else
				{
					_rate = 0;
				}
			}
		}

		public bool IsTypeReadOnly
		{
			get { return _isTypeReadOnly; }
			set { Set(() => IsTypeReadOnly, ref _isTypeReadOnly, value); }
		}

		public bool IsRankAuxReadOnly
		{
			get { return _isRankAuxReadOnly; }
			set { Set(() => IsRankAuxReadOnly, ref _isRankAuxReadOnly, value); }
		}


		/// <summary>
		/// Setting true writes the HOBRank key into RateDetails.FnlCalBy; setting false leaves
		/// FnlCalBy as it is, and Save later settles it from both flags.
		/// </summary>
		public bool IsHobRank
		{
			get { return _isHobRank; }
			set
			{
				Set(() => IsHobRank, ref _isHobRank, value);
				if (RateDetails != null && value)
				{
					RateDetails.FnlCalBy = EnumsHelper.GetKeyValue<HOBCalculateBy>(HOBCalculateBy.HOBRank);
				}
			}
		}

		/// <summary>
		/// Same pattern as IsHobRank, writing the HOBCategory key when set true.
		/// </summary>
		public bool IsHobCategory
		{
			get { return _isHobCategory; }
			set
			{
				Set(() => IsHobCategory, ref _isHobCategory, value);
				if (RateDetails != null && value)
				{
					RateDetails.FnlCalBy = EnumsHelper.GetKeyValue<HOBCalculateBy>(HOBCalculateBy.HOBCategory);
				}
			}
		}

		public bool IsHFMC3AuxReadOnly
		{
			get { return _isHFMC3AuxReadOnly; }
			set { Set(() => IsHFMC3AuxReadOnly, ref _isHFMC3AuxReadOnly, value); }
		}

		public bool IsReceivableAccReadOnly
		{
			get { return _isReceivableAccReadOnly; }
			set
			{
				Set(() => IsReceivableAccReadOnly, ref _isReceivableAccReadOnly, value);
			}
		}
		/// <summary>
		/// Ad hoc text excludes the other columns: setting true clears SelectedDesc, unticks every
		/// listed column and removes its bit, recounts, then sets the ad hoc bit. Setting false
		/// clears RateDetails.AdhocDesc and removes the ad hoc bit. Both branches expect
		/// DescriptionList and _adHocAttribute to be loaded already.
		/// </summary>
		public bool IsAdhocSelected
		{
			get { return _isAdhocSelected; }
			set
			{
				Set(() => IsAdhocSelected, ref _isAdhocSelected, value);
				if (value)
				{
					SelectedDesc = null;

					foreach (var item in DescriptionList)
					{
						item.IsSelected = false;
						ChangeAttributeValue(item);
					}
					// Recounted before the ad hoc bit is set; the ad hoc column is not in
					// DescriptionList, so the count here ends at zero.
					SetSelectedColumnsNumber();
                    _adHocAttribute.IsSelected = true;
                    ChangeAttributeValue(_adHocAttribute);
                }
				else
				{
					// Dropping ad hoc also drops its typed text, so a stale description is not
					// saved with the line.
					if (RateDetails != null)
					{
						RateDetails.AdhocDesc = null;
					}
					_adHocAttribute.IsSelected = false;
					ChangeAttributeValue(_adHocAttribute);
				}
			}
		}

		public bool IsActualDayChecked
		{
			get { return _isActualDayChecked; }
			set
			{
				Set(() => IsActualDayChecked, ref _isActualDayChecked, value);
			}
		}
		public AuxiliaryListLookupControlViewModel HfmC1Lookup
		{
			get { return _hfmC1Lookup; }
			set { Set(() => HfmC1Lookup, ref _hfmC1Lookup, value); }
		}

		public bool IsHFMC1AuxReadOnly
		{
			get { return _isHFMC1AuxReadOnly; }
			set { Set(() => IsHFMC1AuxReadOnly, ref _isHFMC1AuxReadOnly, value); }
		}

		/// <summary>
		/// Created on first use; CanSave enables it only while the navigation context is dirty, and
		/// RaiseCommandChanges re-evaluates it.
		/// </summary>
		public RelayCommand SaveCommand
		{
			get
			{
				return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
			}
		}
		/// <summary>
		/// Bound to column checkboxes so the selected-column count stays current when a box is
		/// ticked or unticked.
		/// </summary>
		public RelayCommand AdditionalColumnCheckUnchecked
		{
			get
			{
				return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Design-time sample data is built only in the designer; validation rules are registered
		/// for every instance.
		/// </summary>
		public AddInvoiceRateScheduleDetailForHOBRatesDialogViewModel()
		{
			int gridRate = 50;
			if (IsInDesignMode)
			{
				RateDetails = new AddRateForHOBDetailViewModel(NavigationContext, new InvoiceScheduleRateDetailsMain(), new List<TableAttribute>(), false);
				RateDetails.Rate = gridRate;
				RateDetails.ArAccId = "786456";
				RateDetails.CurId = "USD";
			}
			AddValidation();
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Expects a dictionary with the keys RateScheduleDetail, ChartHeaderId, InvScheduleRateId,
		/// Coy Id and attributeDefinitionsForInvSRDetails; only Title is looked up with
		/// ContainsKey. The order of steps matters: lists, then lookup controls, then RateDetails,
		/// then description columns, then restored selections.
		/// </summary>
		protected override async void Refresh(object parameter)
		{
			var inputParameter = parameter as Dictionary<string, object>;

			InvoiceScheduleRateDetailsMain rateScheduleDetail = null;
			string invScheduleRateId = null;
			if (inputParameter != null)
			{
				rateScheduleDetail = (InvoiceScheduleRateDetailsMain)inputParameter["RateScheduleDetail"];

                // When the line uses actual month days, a fixed day count is dropped so the two
                // options are not both set.
                if (rateScheduleDetail.IsActMonDays.HasValue && rateScheduleDetail.IsActMonDays.Value)
                {
                    rateScheduleDetail.NoOfDays = null;
                }
                _chartHeaderId = (string)inputParameter["ChartHeaderId"];
				// Without a Title the dialog keeps its current IsNew value and _isCopy keeps its
				// earlier value.
				if (inputParameter.ContainsKey("Title"))
				{
					IsNew = ((RateDetailTitle)inputParameter["Title"] == RateDetailTitle.AddRateDetail || (RateDetailTitle)inputParameter["Title"] == RateDetailTitle.CopyRateDetail);
					_isCopy = (RateDetailTitle)inputParameter["Title"] == RateDetailTitle.CopyRateDetail;
					Title = ((RateDetailTitle)inputParameter["Title"]).GetDescription();
				}

				invScheduleRateId = (string)inputParameter["InvScheduleRateId"];
				_coyId = (string)inputParameter["Coy Id"];
				_attributeDefinitionsForInvSRDetails = (List<TableAttribute>)inputParameter["attributeDefinitionsForInvSRDetails"];
			}
			// Replaces the shared cancellation token so all seven loads below run under one fresh
			// token.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

			// The loads run in parallel; each swallows cancellation, so WhenAll still completes
			// and a cancelled list simply stays as it was.
			await Task.WhenAll(
				GetUnitOfMeasureListList(token),
				GetCurrencies(token),
				GetServiceType(token),
				GetNationality(token),
				GetCategories(token),
				GetCalculationTypeList(token),
				GetAsyncCrewSpecificAccountType(token));

			// Lookup controls must exist before SetRateScheduleDetails assigns their selections
			// and before HfmC1Lookup and HfmC3Lookup are read further down.
			BindLookControls();

			if (rateScheduleDetail != null)
			{
				// Built only when a detail was passed; later steps read _rateScheduleDetail, so
				// every mode relies on a detail being in the parameters.
				_rateScheduleDetail = new InvoiceSchRateDetailsWrapperViewModel(rateScheduleDetail, NavigationContext, _attributeDefinitionsForInvSRDetails, false);
			}
			RateDetails = new AddRateForHOBDetailViewModel(NavigationContext, rateScheduleDetail, _attributeDefinitionsForInvSRDetails, false);

			// If only new then set default attribute
			if (_isNew && !_isCopy)
			{
				// For a fresh line the attribute mask is seeded with the Uom and Description
				// flags; copies and edits keep the stored mask.
				var attributeManager = new AttributeManager<InvoiceScheduleRateDetailsAttribute>(_rateScheduleDetail.AttributeDefinitionsForInvSRDetails, _rateScheduleDetail.Attribute);
				attributeManager.AddAttribute(InvoiceScheduleRateDetailsAttribute.Uom);
				attributeManager.AddAttribute(InvoiceScheduleRateDetailsAttribute.Description);

				RateDetails.Attribute = (int)attributeManager.CurrentAttributeValue;
			}
			else
			{
				// Re-raised so bindings pick up values restored from the entity.
				RaisePropertyChanged(() => ServiceTypeSelected);
				RaisePropertyChanged(() => NationalitySelected);
			}

			// A line without a schedule rate id, such as a new one, takes the id passed by the
			// caller.
			if (string.IsNullOrEmpty(RateDetails.IsrId))
			{
				RateDetails.IsrId = invScheduleRateId;
			}

			// Runs after RateDetails exists because the column mask is read from
			// RateDetails.FnlDescAttribute.
			await GetSalesInvoiceHeaderAttributeList(token);

			// Restores the rank or category flag from the stored FnlCalBy and copies the matching
			// id from the incoming entity; any other stored value leaves both flags untouched.
			if (RateDetails.FnlCalBy == EnumsHelper.GetKeyValue<HOBCalculateBy>(HOBCalculateBy.HOBRank))
			{
				IsHobRank = true;
				IsHobCategory = false;
				if (rateScheduleDetail != null)
				{
					RateDetails.RnkId = rateScheduleDetail.RnkId;
				}
			}
			else if (RateDetails.FnlCalBy == EnumsHelper.GetKeyValue<HOBCalculateBy>(HOBCalculateBy.HOBCategory))
			{
				IsHobRank = false;
				IsHobCategory = true;
				if (rateScheduleDetail != null)
				{
					RateDetails.CcaId = rateScheduleDetail.CcaId;
				}
			}
			if (rateScheduleDetail != null)
			{
				RateDetails.NatId = rateScheduleDetail.NatId;
			}

			// The type list is fixed to these four entries.
			RateDetailTypeList = new List<InvoiceScheduleRateDetailsAttribute>
			{
			InvoiceScheduleRateDetailsAttribute.Rate,
			InvoiceScheduleRateDetailsAttribute.Nationality,
			InvoiceScheduleRateDetailsAttribute.Description,
			InvoiceScheduleRateDetailsAttribute.Service
			};

			// Lines with no auxiliary description default to the Description type.
			if (RateDetails.Entity.AuxDescription == null)
			{
				RateDetailTypeSelected = InvoiceScheduleRateDetailsAttribute.Description;
			}


			if (RateDetails.CrewType != null)
			{
				CrewType = RateDetails.CrewType;
			}
			// Restores dropdown and lookup selections for edit or copy, then the HFM lookups, the
			// receivable account and the type are locked; the HFM lookups reopen just below when
			// they hold a value, and the account reopens when a service type is chosen.
			SetRateScheduleDetails();
			IsHFMC3AuxReadOnly = true;
			IsHFMC1AuxReadOnly = true;
			IsReceivableAccReadOnly = true;
			IsTypeReadOnly = true;
			RateDetails.ScheduleRateType = ScheduleRateType.RateDetail;
			// Any change on the line re-evaluates whether Save is enabled.
			RateDetails.PropertyChanged += RateDetails_PropertyChanged;
			RaisePropertyChanged(() => DescriptionList);

			// An existing HFM value marks the line as changed and keeps its lookup editable.
			if (HfmC3Lookup.SelectedItem != null)
			{
				RateDetails.AddIsDirty();
				IsHFMC3AuxReadOnly = false;
			}
			if (HfmC1Lookup.SelectedItem != null)
			{
				RateDetails.AddIsDirty();
				IsHFMC1AuxReadOnly = false;
			}
			// Called only after every restoring assignment above has run.
			RateDetails.SetStartMarkDirty();
			base.Refresh(parameter);
		}

		public override void RaiseCommandChanges()
		{
			// The command may not exist yet if the view never read SaveCommand.
			if (_saveCommand != null) { _saveCommand.RaiseCanExecuteChanged(); }
			base.RaiseCommandChanges();
		}

		public override bool CanClose()
		{
			// The dialog cannot close while any load or save still holds the busy count.
			return !IsBusy && base.CanClose();
		}
		#endregion

		#region Private Methods

		#region Events
		private void RateDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			RaiseCommandChanges();
		}
		#endregion

		#region Api Calls
		/// <summary>
		/// Gets UOM list
		/// </summary>
		/// <returns></returns>
		private async Task GetUnitOfMeasureListList(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				// Every loader pairs AddIsBusy with RemoveIsBusy in finally, so the busy count
				// returns to its start even when the call is cancelled.
				InvUomList = await VMService.DataService.AccountsServiceCoreAPI.GetUnitOfMeasureList(token);
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
		}
		public async Task GetCurrencies(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				var lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
				// Descriptions read as identifier, dash, text, for example "EUR - Euro"; a null
				// result leaves the list unchanged.
				if (lookups != null)
					CurrencyList = lookups.Select(l => new Lookup
					{
						Identifier = l.Identifier,
						Description = l.Identifier + " - " + l.Description
					}).ToList();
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
		/// Gets Service type for dropdown
		/// </summary>
		private async Task GetServiceType(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				// Service types are mapped to lookups by FcsId and FcsDescription.
				var lookups = await VMService.DataService.SSFinanceAPI.GetCrewServiceType(true, true, token);
				if (lookups != null)
					CrewServiceTypeLists = lookups.Select(l => new Lookup
					{
						Identifier = l.FcsId,
						Description = l.FcsDescription
					}).ToList();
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
		/// Gets Nationality Type for dropdown
		/// </summary>
		/// <returns></returns>
		private async Task GetNationality(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				var lookups = await VMService.DataService.CrewingDataserviceAPI.GetNationalities(token);
				// Same identifier-dash-description format as currencies.
				if (lookups != null)
					NationalityTypeList = lookups.Select(l => new Lookup
					{
						Identifier = l.Identifier,
						Description = l.Identifier + " - " + l.Description
					}).ToList();
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
		}

		public async Task GetCategories(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				var lookups = await VMService.DataService.CrewingDataserviceAPI.GetRankCategory(token);
				// Categories keep the plain description, without the identifier prefix.
				if (lookups != null)
					HobCategoryList = lookups.Select(l => new Lookup
					{
						Identifier = l.Identifier,
						Description = l.Description
					}).ToList();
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
		/// Gets Calculation Type List for dropdown
		/// </summary>
		/// <returns></returns>
		/// <summary>
		/// Loads the line description columns and marks those held in the line's description mask.
		/// The ad hoc column is kept apart from the list, as ad hoc text excludes the others.
		/// </summary>
		private async Task GetSalesInvoiceHeaderAttributeList(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				var descriptionAttributes = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(EvraTo.Framework.SalesInvoicing.Model.Constant.InvsrDetailDesc, token);
				if (descriptionAttributes != null && descriptionAttributes.Any())
				{
					// The mask starts from the stored FnlDescAttribute, or 0 when none is stored.
					// A column is ticked when its bit is in the mask: with mask 5, a column whose
					// BitValue is 4 gives 5 & 4 = 4 and is ticked, one whose BitValue is 2 gives 0
					// and is not.
					_attributeManager = new AttributeManager<InvoiceScheduleRateDetailDescriptionAttribute>(descriptionAttributes, RateDetails.FnlDescAttribute ?? 0);
					var columns = descriptionAttributes.Select(x => new TableAttributeViewModel(x, NavigationContext, false)
					{
						IsSelected = (_attributeManager.CurrentAttributeValue & x.BitValue) > 0,
						IsSelectedChanged = ChangeAttributeValue
					}).ToList();
					// The ad hoc column is found by matching its name to the ADHocDesc enum name.
					_adHocAttribute = columns.FirstOrDefault(x => x.AttributeName == InvoiceScheduleRateDetailDescriptionAttribute.ADHocDesc.ToString());
					DescriptionList = new SpecialisedObservableCollection<TableAttributeViewModel>(NavigationContext, columns.Where(x => x != _adHocAttribute));
					// The backing field is set directly and the change raised by hand, so the
					// IsAdhocSelected setter's unticking logic does not run while loading.
					_isAdhocSelected = _adHocAttribute != null && _adHocAttribute.IsSelected;
					RaisePropertyChanged(() => IsAdhocSelected);
					SelectedDesc = DescriptionList.FirstOrDefault(x => x.IsSelected);
					SetSelectedColumnsNumber();
				}
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		private async Task GetCalculationTypeList(CancellationToken token)
		{
			// Requests only the CalculationType lookup code; results map FlnId and FlnDescription
			// to lookup entries.
			var FnlLookupCode = new List<FinanceAttributeLookupCode> { FinanceAttributeLookupCode.CalculationType };
			AddIsBusy();
			try
			{
				var lookups = await VMService.DataService.AccountsServiceCoreAPI.GetFinanceAttributeByLookupCode(new GetFinanceAttributeByLookupCodeRequest
				{
					LookupCodeList = FnlLookupCode
				}, token);
				if (lookups != null)
					CalculationTypeList = lookups.Select(l => new Lookup
					{
						Identifier = l.FlnId,
						Description = l.FlnDescription
					}).ToList();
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
		/// Gets the crew service type for see-mail lookup item.
		/// </summary>
		/// <param name="token">The cancellation token.</param>
		/// <returns></returns>
		private async Task GetAsyncCrewSpecificAccountType(CancellationToken token)
		{
			// Requests the CrewServiceType code and keeps the raw rows, which the account callback
			// matches by FlnId.
			List<FinanceAttributeLookupCode> financeAttributeLookupCodes = new List<FinanceAttributeLookupCode>() { FinanceAttributeLookupCode.CrewServiceType };
			if (financeAttributeLookupCodes != null)
			{
				AddIsBusy();
				try
				{
					_crewSpecificAccountType = await VMService.DataService.AccountsServiceCoreAPI.GetFinanceAttributeByLookupCode(new GetFinanceAttributeByLookupCodeRequest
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
		#endregion

		/// <summary>
		/// Binds the lookup controls viewmodel.
		/// </summary>
		public void BindLookControls()
		{
			// The account lookup shows active posting debtor accounts of the current chart. Each
			// Restrict flag is true only when its security key exists and its Permission is false;
			// a missing key leaves the restriction off.
			ReceivableAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, ReceivableAccountLookupChanged, "Sales Invoicing")
			{
				Filter = new ChartAccountDetailRequest()
				{
					ChartHeaderId = _chartHeaderId,
					ChdPosting = EnumsHelper.GetKeyValue<AccountType>(AccountType.Posting),
					IsPayingAccount = false,
					FetchOnlyActiveAccounts = true,
					IsDebtorAccountRequired = true,
					IsZPDiscarded = true,
					IsForEntityCrewInvoice = true,
					RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null
						? !VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission
						: false,

					RestrictRetEarningsAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") != null
						? !VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission
						: false
				}
			};

			// Both HFM lookups are scoped to the accounting company passed in Refresh.
			HfmC1Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.HFM1, _coyId, HfmC1LookupChanged);
			HfmC3Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.HFM3, _coyId, HfmC3LookupChanged);
			HobRankLookup = new RankLookupControlViewModel(NavigationContext, HobRankLookupChanged);
		}

		/// <summary>
		/// Called once receivable account is changed to update accordingly.
		/// </summary>
		/// <param name="selectedItem">The selected item.</param>
		private void ReceivableAccountLookupChanged(ChartAccountDetailResponseViewModel selectedItem)
		{
			// A chosen account updates ArAccId, refreshes the HFM flags and maps the account's
			// crew type id to a description; with several matching rows the last one wins. No crew
			// type or no crew rows sets CrewType to null, while rows with no match leave CrewType
			// as it was. Clearing the account only clears ArAccId.
			if (selectedItem != null)
			{
				RateDetails.ArAccId = selectedItem.AccountId;
				if (!(string.IsNullOrEmpty(RateDetails.ArAccId)))
				{
					CheckIfHFMExists(selectedItem.AccountId);
					if (_crewSpecificAccountType != null && _crewSpecificAccountType.Any() && !string.IsNullOrWhiteSpace(selectedItem.CrewType))
					{
						foreach (var crewType in _crewSpecificAccountType)
						{
							if (crewType.FlnId == selectedItem.CrewType)
							{
								CrewType = crewType.FlnDescription;
							}

						}
					}
					else
					{
						CrewType = null;
					}
				}
			}
			else
			{
				RateDetails.ArAccId = null;
			}
		}

		/// <summary>
		/// Called when HFM C3 is changed.
		/// </summary>
		/// <param name="auxType">Type of the aux.</param>
		/// <param name="param">The parameter.</param>
		private void HfmC3LookupChanged(Auxiliary auxType, AuxiliaryListLookupWrapper param)
		{
			// Stores the short code of the chosen HFM C3 item, or null when nothing or a blank
			// code is chosen.
			RateDetails.IsrHfmc3 = param != null && param.Entity != null && !string.IsNullOrEmpty(param.Entity.ShortCode) ? param.Entity.ShortCode : null;
		}

		/// <summary>
		/// Called when HFM C1 is changed
		/// </summary>
		/// <param name="auxType"></param>
		/// <param name="param"></param>
		private void HfmC1LookupChanged(Auxiliary auxType, AuxiliaryListLookupWrapper param)
		{
			// Same as the C3 callback, writing IsrHfmc1.
			RateDetails.IsrHfmc1 = param != null && param.Entity != null && !string.IsNullOrEmpty(param.Entity.ShortCode) ? param.Entity.ShortCode : null;
		}
		/// <summary>
		/// Called when user changes the HOB Rank.
		/// </summary>
		/// <param name="selectedItem">The selected item.</param>
		private void HobRankLookupChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
		{
			// Reads the rank from the lookup itself rather than the argument; an empty lookup
			// clears RnkId.
			if (RateDetails != null && HobRankLookup != null && HobRankLookup.SelectedItem != null)
			{
				RateDetails.RnkId = HobRankLookup.SelectedItem.Entity.RankId;
			}
			else
			{
				RateDetails.RnkId = null;
			}
		}

		/// <summary>
		/// Calls the API to fetch flag if HFM C1 and C3 are to be enabled.
		/// </summary>
		/// <param name="accountId">The account identifier.</param>
		private async void CheckIfHFMExists(string accountId)
		{
			// Swaps the shared cancellation token, then asks which HFM auxiliaries the account
			// uses. A missing flag counts as false, so for example a null Hfmc1 locks the C1
			// lookup and clears its selection.
			var auxRequest = new AuxiliarySearchRequest();
			auxRequest.AccountId = accountId;
			auxRequest.AccountingCompanyId = _coyId;
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();
			ApplicableAccountAuxiliaries accountAuxFlags = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, token);
			if (accountAuxFlags != null)
			{
				IsHFMC1AuxReadOnly = !accountAuxFlags.Hfmc1.GetValueOrDefault();
				if (IsHFMC1AuxReadOnly)
				{
					HfmC1Lookup.SelectedItem = null;
				}
				IsHFMC3AuxReadOnly = !accountAuxFlags.Hfmc3.GetValueOrDefault();
				if (IsHFMC3AuxReadOnly)
				{
					HfmC3Lookup.SelectedItem = null;
				}
			}
		}

		/// <summary>
		/// Calls the API to fetch the crew service type of the account.
		/// </summary>
		/// <param name="accountId">The account identifier.</param>
		private async void CheckIfCrewTypeExists(string accountId)
		{
			// Asks for the account's auxiliaries and copies the crew service type description; a
			// null description clears CrewType, while a null response leaves it unchanged.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();
			AddIsBusy();
			var auxRequest = new AuxiliarySearchRequest();
			auxRequest.AccountId = accountId;
			auxRequest.AccountingCompanyId = _coyId;
			ApplicableAccountAuxiliaries accountAuxFlags = null;
			try
			{
				accountAuxFlags = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, token);
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
			if (accountAuxFlags != null)
			{
				if (accountAuxFlags.CrewServiceTypeDesc != null)
				{
					CrewType = accountAuxFlags.CrewServiceTypeDesc;
				}
				else
				{
					CrewType = null;
				}
			}
		}

		/// <summary>
		/// Sets Uom list for item.
		/// </summary>
		/// <param name="uom">UOM.</param>
		private void SetUOM(string uom)
		{
			// The argument only gates the lookup; the match itself uses the wrapper's UOMID.
			if (!string.IsNullOrWhiteSpace(uom))
				if (InvUomList != null && InvUomList.Where(x => x.UnitOfMeasureId == _rateScheduleDetail.UOMID).Any())
					RateDetails.InvUomSelected = InvUomList.Where(x => x.UnitOfMeasureId == _rateScheduleDetail.UOMID).First();
		}
		/// <summary>
		/// Sets the HOB category for item.
		/// </summary>
		/// <param name="category">The category.</param>
		private void SetHobCategory(string category)
		{
			// Like SetUOM, the argument gates and the wrapper's CcaId decides the match; expects
			// the category list to be loaded.
			if (!string.IsNullOrWhiteSpace(category))
				if (HobCategoryList.Where(x => x.Identifier == _rateScheduleDetail.CcaId).Any())
					RateDetails.CategorySelected = HobCategoryList.Where(x => x.Identifier == _rateScheduleDetail.CcaId).First();
		}

		/// <summary>
		/// Sets the calculation type.
		/// </summary>
		/// <param name="calType">Type of the cal.</param>
		private void SetCalculationType(string calType)
		{
			// Matches by the given identifier; an unknown or blank value leaves the current
			// selection.
			if (!string.IsNullOrWhiteSpace(calType))
				if (CalculationTypeList.Where(x => x.Identifier == calType).Any())
					RateDetails.CalTypeSelected = CalculationTypeList.Where(x => x.Identifier == calType).First();
		}

		/// <summary>
		/// Sets the rate schedule details.
		/// </summary>
		private void SetRateScheduleDetails()
		{
			// Only edits and copies restore values; a fresh line keeps empty selections.
			IsReceivableAccReadOnly = true;
			if (_isNew == false || _isCopy)
			{
				SetUOM(_ratedDetails.LineItemUom);
				SetHobCategory(_ratedDetails.CcaId);
				SetCalculationType(_ratedDetails.CalculationType);
				// The stored final calculation type is used when the line's own calculation type
				// has no match in the list.
				if (RateDetails.CalTypeSelected == null)
				{
					SetCalculationType(_ratedDetails.FnlCalType);
				}
				ServiceTypeSelected = RateDetails.FcsId;
				IsReceivableAccReadOnly = true;
				RateDetails.CalculationType = RateDetails.CalculationType ?? RateDetails.FnlCalType;
				if (RateDetails != null)
				{
					if (RateDetails.FnlCalBy == EnumsHelper.GetKeyValue<HOBCalculateBy>(HOBCalculateBy.HOBRank))
					{
						IsHobRank = true;
						IsHobCategory = false;
						if (_rateScheduleDetail != null)
						{
							RateDetails.RnkId = _rateScheduleDetail.RnkId;
						}
						if (HobRankLookup != null)
						{
							// The rank selection is rebuilt from stored id, description and
							// category so it shows without a search.
							HobRankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankId = _rateScheduleDetail.RnkId, RankDescription = _rateScheduleDetail.RankDesc, RankCategory = _rateScheduleDetail.RankCategoryDesc });
						}
					}
					else if (RateDetails.FnlCalBy == EnumsHelper.GetKeyValue<HOBCalculateBy>(HOBCalculateBy.HOBCategory))
					{
						IsHobRank = false;
						IsHobCategory = true;
						if (_rateScheduleDetail != null)
						{
							RateDetails.CcaId = _rateScheduleDetail.CcaId;
						}
					}
					if (!String.IsNullOrEmpty(RateDetails.FcsId))
					{
						IsReceivableAccReadOnly = false;
					}
					if (ReceivableAccountLookup != null)
					{
						// The account and HFM selections are rebuilt from stored ids and short
						// codes, with the current CrewType carried on the account item.
						ReceivableAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
						{
							AccountId = _rateScheduleDetail.ArAccId,
							ChartHeaderId = _chartHeaderId,
							CrewType = CrewType
						}, NavigationContext);
					}
					if (HfmC3Lookup != null)
					{
						HfmC3Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse
						{
							ShortCode = _rateScheduleDetail.IsrHfmc3
						}, Auxiliary.HFM3);
					}
					if (HfmC1Lookup != null)
					{
						HfmC1Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse
						{
							ShortCode = _rateScheduleDetail.IsrHfmc1
						}, Auxiliary.HFM1);
					}
				}
			}
		}

		/// <summary>
		/// Checks can command execute for save
		/// </summary>
		/// <returns></returns>
		private bool CanSave()
		{
			return NavigationContext != null && NavigationContext.IsDirty;
		}

		/// <summary>
		/// Saves this instance.
		/// </summary>
		private async void Save()
		{
			// Nothing is sent or marked busy unless validation passes.
			if (ValidationsCheck())
			{
				ReleaseCurrentCancelationToken();
				var token = CreateCurrentCancelationToken();
				AddIsBusy();

				List<string> errors = null;

				// Only one pricing basis is kept: rank clears CcaId, category clears RnkId, and
				// neither flag clears FnlCalBy.
				if (IsHobRank)
				{
					RateDetails.FnlCalBy = EnumsHelper.GetKeyValue<HOBCalculateBy>(HOBCalculateBy.HOBRank);
					IsHobCategory = false;
					RateDetails.CcaId = null;
				}
				else if (IsHobCategory)
				{
					RateDetails.FnlCalBy = EnumsHelper.GetKeyValue<HOBCalculateBy>(HOBCalculateBy.HOBCategory);
					IsHobRank = false;
					RateDetails.RnkId = null;
				}
				else
				{
					RateDetails.FnlCalBy = null;
				}
				// The final calculation type mirrors the chosen one so both fields agree when
				// saved.
				RateDetails.FnlCalType = RateDetails.CalculationType;
				try
				{
					if (_isNew)
					{
						// New and copied lines get a fresh row guid; edits keep theirs.
						RateDetails.Entity.Rowguid = Guid.NewGuid();
					}
					errors = await VMService.DataService.AccountsServiceCoreAPI.SaveInvScheduleRateDetails(new SaveInvScheduleRateDetailRequest
					{
						ScheduleRateDetail = RateDetails.Entity,
						IsNewScheduleRateDetail = _isNew
					}, token);
				}
				catch (OperationCanceledException)
				{

				}
				finally
				{
					RemoveIsBusy();
				}

				// An empty error list means success; a null list, as after cancellation, shows
				// nothing and keeps the dialog open.
				if (errors != null && !errors.Any())
				{
					VMService.DialogService.AlertOnUI(MessageType.Success, "Rate schedule detail saved successfully.");
					// Listeners registered for this token receive the wrapper before the dialog
					// closes.
					Messenger.Default.Send(_rateScheduleDetail, "Add Update Rate Schedule Detail Token");
					CloseAfterSave();
				}
				else if (errors != null)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, string.Join("\n", errors).Trim());
				}
			}

		}

		/// <summary>
		/// Makes sure all items are validated fine for saving.
		/// </summary>
		/// <returns></returns>
		private bool ValidationsCheck()
		{
			if (RateDetails != null)
			{
				// Both validators run before either result is checked, so all field errors show in
				// one pass.
				var isValidRateDetails = RateDetails.Validate();
				var isValid = Validate();

				if (!isValidRateDetails || !isValid)
				{
					return false;
				}

				// The rule checks below each alert and count instead of returning early, so every
				// broken rule is reported at once.
				var count = 0;
				// With the AndGreater calculation type a line needs either actual month days or a
				// non-zero day count; a null count counts as 0.
				if (!RateDetails.IsActualMonDays && RateDetails.NoOfDays.GetValueOrDefault() == 0 && RateDetails.CalculationType == EnumsHelper.GetKeyValue<HOBCalculationType>(HOBCalculationType.AndGreater))
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, "Select one of the two options to calculate No. of Days.");
					count++;
				}

				if (RateDetails.FnlCalBy == null)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, "Select one of the two options for Calculation By.");
					count++;
				}

				if (IsAdhocSelected && string.IsNullOrWhiteSpace(RateDetails.AdhocDesc))
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, "Adhoc Description cannot be blank.");
					count++;
				}

				if (count > 0)
					return false;
			}
			else
				return false;

			return true;
		}

		public void SetSelectedColumnsNumber()
		{
			// The count covers ticked listed columns only, never the ad hoc one.
			if (DescriptionList != null)
			{
				DescriptionList.SelectedItemCount = DescriptionList.Where(x => x.IsSelected).Count();
			}
		}

		/// <summary>
		/// Changes the attribute value.
		/// </summary>
		/// <param name="attribute">The attribute.</param>
		private void ChangeAttributeValue(TableAttributeViewModel attribute)
		{
			InvoiceScheduleRateDetailDescriptionAttribute line;
			// Column names are parsed into the description enum to find the bit to add or remove.
			Enum.TryParse(attribute.AttributeName, out line);

			if (attribute.IsSelected)
			{
				_attributeManager.AddAttribute(line);
			}
			else
			{
				_attributeManager.RemoveAttribute(line);
			}

			// The new mask is written back to the line and the first ticked column becomes
			// SelectedDesc, or null when none is ticked.
			RateDetails.FnlDescAttribute = (int)_attributeManager.CurrentAttributeValue;
			SelectedDesc = DescriptionList.Where(x => x.IsSelected).FirstOrDefault();
		}

		public void AddValidation()
		{
			// Line description passes when ad hoc is chosen or at least one listed column is
			// ticked; the service type rule fails on blank or whitespace.
			AddPropertyValidation(() => SelectedDesc, () =>
			{
				return IsAdhocSelected || (SelectedDesc != null && DescriptionList.Where(x => x.IsSelected).Any()) ? string.Empty : "Line Description is missing.";
			});
			AddPropertyValidation(() => ServiceTypeSelected, () =>
			{
				return string.IsNullOrWhiteSpace(ServiceTypeSelected) ? "Service Type is missing." : string.Empty;
			});
		}

		#region IDisposable Support
		public override void Cleanup()
		{
			// Child view models are cleaned up and released before the base class cleans up.
			if (_ratedDetails != null)
			{
				_ratedDetails.Cleanup();
				_ratedDetails = null;
			}

			if (_rateScheduleDetail != null)
			{
				_rateScheduleDetail.Cleanup();
				_rateScheduleDetail = null;
			}

			if (_receivableAccountLookup != null)
			{
				_receivableAccountLookup.Cleanup();
				_receivableAccountLookup = null;
			}
			if (_currencyList != null)
			{
				_currencyList.Clear();
				_currencyList = null;
			}
			if (_hobRankLookup != null)
			{
				_hobRankLookup.Cleanup();
				_hobRankLookup = null;
			}
			if (_hfmC1Lookup != null)
			{
				_hfmC1Lookup.Cleanup();
				_hfmC1Lookup = null;
			}
			if (_hfmC3Lookup != null)
			{
				_hfmC3Lookup.Cleanup();
				_hfmC3Lookup = null;
			}
			_saveCommand = null;

			base.Cleanup();
		}
		#endregion
		#endregion
	}

}
