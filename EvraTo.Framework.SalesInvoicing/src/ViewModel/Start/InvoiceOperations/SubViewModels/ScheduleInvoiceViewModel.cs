/*
 * Turns a chosen invoice schedule into dated child invoices on a
 * SalesInvoiceScheduleCreateRequestViewModel. The constructor starts an asynchronous load of
 * schedule definitions. For a master invoice with a parent id, it also fetches the parent
 * invoice's lines and header values; FillMasterInvoiceDataLocally can supply these instead.
 * Picking a schedule sets defaults, enabled flags and display names by its frequency and copies
 * its id onto the request. ViewCommand validates the inputs and computes one date per occurrence.
 * It then either replaces the request's child invoices or merges the new dates into them, after a
 * Yes/No prompt when some already exist.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;
using Telerik.Windows.Controls.Calendar;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
	public class ScheduleInvoiceViewModel : BaseViewModel
	{
		#region Declaration

		/// <summary>
		/// Shared with the caller that passed it in; schedule selection, grouping and generated
		/// child invoices are all written into it, and Cleanup calls its Cleanup.
		/// </summary>
		private SalesInvoiceScheduleCreateRequestViewModel _scheduleRequest;
		private List<InvoiceDetailTemporaryMain> _masterInvoiceDetail;
		private List<ScheduleTimingMainViewModel> _schedulesList;
		private ScheduleTimingMainViewModel _selectedSchedule;
		private int? _occurrence;
		private DateTime? _firstInvoiceDate;
		private string _description;
		private DateSelectionMode _dateSelectionType;
		private bool _isOccurranceEnabled;
		private bool _isFirstInvoiceDateEnabled;
		private List<ScheduleGroupType> _scheduleGroupTypeList;
		private bool _isMasterInvoice;
		private string _scheduleTypeName;
		private string _occurrenceName;
		private string _weekDay;
		private string _dateOfMonth;
		private bool _isGroupingEnabled;
		private string _accountingCompanyId;
		private string _invoiceHeaderCurrency;
		private string _parentInvoiceSupplierId;
		private RelayCommand<ScheduleGroupType> _selectedGroupedTypeCommand;
		private RelayCommand _viewCommand;
		private List<TableAttribute> _attributes;
		/// <summary>
		/// Filled by GetDayUsingAttribute from the selected schedule's Interval bit mask: one
		/// weekday, and for OnDayOfMonth one week position.
		/// </summary>
		private Intervals? _selectedScheduleDay;
		private Intervals? _selectedScheduleWeekCount;
		private List<Intervals> _scheduleDay;
		private List<Intervals> _scheduleWeekCount;

		#endregion

		#region Properties

		public SalesInvoiceScheduleCreateRequestViewModel ScheduleRequest
		{
			get => _scheduleRequest;
			set => Set(nameof(ScheduleRequest), ref _scheduleRequest, value);
		}
		public List<ScheduleTimingMainViewModel> SchedulesList
		{
			get => _schedulesList;
			set => Set(() => SchedulesList, ref _schedulesList, value);
		}
		public ScheduleTimingMainViewModel SelectedSchedule
		{
			get => _selectedSchedule;
			// Set stores the new schedule before ChangeVisiblity runs, so the date snapping that
			// ChangeVisiblity triggers already reads the new schedule's DateOfMonth.
			set
			{
				if (Set(() => SelectedSchedule, ref _selectedSchedule, value))
				{
					if (value != null)
					{
						ChangeVisiblity(value);
					}
				}
			}
		}
		public int? Occurrence
		{
			get => _occurrence;
			set => Set(() => Occurrence, ref _occurrence, value);
		}
		public DateTime? FirstInvoiceDate
		{
			get => _firstInvoiceDate;
			// For an OnDateOfMonth schedule, any picked date is moved to the schedule's day in
			// that month. With DateOfMonth 31, picking 10 Feb 2025 gives 28 Feb 2025. The nested
			// set computes 28 Feb again, Set reports no change, and the recursion stops.
			set
			{
				if (Set(() => FirstInvoiceDate, ref _firstInvoiceDate, value))
				{
					if (value.HasValue && SelectedSchedule != null && SelectedSchedule.Frequency == Convert.ToInt32(EnumsHelper.GetKeyValue(ScheduleType.OnDateOfMonth)))
					{
						FirstInvoiceDate = GetScheduleDateInMonth(value.Value.Year, value.Value.Month);
					}
				}
			}
		}
		public string Description
		{
			get => _description;
			set => Set(() => Description, ref _description, value);
		}
		public DateSelectionMode DateSelectionType
		{
			get => _dateSelectionType;
			set => Set(() => DateSelectionType, ref _dateSelectionType, value);
		}
		public bool IsOccurranceEnabled
		{
			get => _isOccurranceEnabled;
			set => Set(() => IsOccurranceEnabled, ref _isOccurranceEnabled, value);
		}
		public bool IsFirstInvoiceDateEnabled
		{
			get => _isFirstInvoiceDateEnabled;
			set => Set(() => IsFirstInvoiceDateEnabled, ref _isFirstInvoiceDateEnabled, value);
		}
		public List<ScheduleGroupType> ScheduleGroupTypeList
		{
			get => _scheduleGroupTypeList;
		}
		public bool IsMasterInvoice
		{
			get => _isMasterInvoice;
			set => Set(() => IsMasterInvoice, ref _isMasterInvoice, value);
		}

		public string ScheduleTypeName
		{
			get => _scheduleTypeName;
			set => Set(() => ScheduleTypeName, ref _scheduleTypeName, value);
		}
		public string OccurrenceName
		{
			get => _occurrenceName;
			set => Set(() => OccurrenceName, ref _occurrenceName, value);
		}
		public string WeekDay
		{
			get => _weekDay;
			set => Set(() => WeekDay, ref _weekDay, value);
		}
		public string DateOfMonth
		{
			get => _dateOfMonth;
			set => Set(() => DateOfMonth, ref _dateOfMonth, value);
		}

		public bool IsGroupingEnabled
		{
			get => _isGroupingEnabled;
			// Turning grouping off also forces the request's IsGrouped to false; turning it on
			// leaves IsGrouped as it was.
			set
			{
				Set(() => IsGroupingEnabled, ref _isGroupingEnabled, value);

				if (!IsGroupingEnabled)
				{
					if (ScheduleRequest != null)
					{
						ScheduleRequest.IsGrouped = false;
					}
				}
			}
		}
		/// <summary>
		/// Both commands are built lazily on first read, and Cleanup drops them so a later read
		/// would build fresh ones.
		/// </summary>
		public RelayCommand<ScheduleGroupType> SelectedGroupedTypeCommand
		{
			get
			{
				return _selectedGroupedTypeCommand
					?? (_selectedGroupedTypeCommand = new RelayCommand<ScheduleGroupType>(
										   OnSelectedGroupedType));
			}
		}
		public RelayCommand ViewCommand
		{
			get
			{
				return _viewCommand
					?? (_viewCommand = new RelayCommand(
										   ViewSchedules));
			}
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Order matters here: the request must be stored before IsGroupingEnabled is set to false
		/// below, so that the setter can reset its IsGrouped flag.
		/// </summary>
		public ScheduleInvoiceViewModel(
			INavigationContext context,
			string parentInvoiceId,
			bool isMasterInvoice,
			SalesInvoiceScheduleCreateRequestViewModel scheduleRequest)
			: base(context)
		{
			IsMasterInvoice = isMasterInvoice;
			IsGroupingEnabled = true;
			_scheduleRequest = scheduleRequest;
			// GetSchedules is async void: it runs up to its service call and then returns, so the
			// rest of the constructor runs before SchedulesList is filled.
			GetSchedules();
			IsOccurranceEnabled = true;
			IsFirstInvoiceDateEnabled = true;
			// No schedule is selected yet, so this sets today's date without any month-day
			// snapping.
			FirstInvoiceDate = DateTime.Now.Date;
			_scheduleGroupTypeList = EnumsHelper.GetValues<ScheduleGroupType>().ToList();
			InitialiseAttributes();
			Occurrence = 1;
			if (IsMasterInvoice)
			{
				IsGroupingEnabled = false;
				// The parent id only decides whether to fetch; the fetch itself reads
				// ParentInvoiceId from the request.
				if (!string.IsNullOrWhiteSpace(parentInvoiceId))
				{
					FillMasterInvoiceDetail();
				}
			}
			AddValidationRules();
		}

		public ScheduleInvoiceViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
			IsMasterInvoice = true;
			_scheduleRequest = new SalesInvoiceScheduleCreateRequestViewModel();
			_scheduleRequest.IsGrouped = true;
			IsOccurranceEnabled = true;
			IsFirstInvoiceDateEnabled = true;
			FirstInvoiceDate = DateTime.Now.Date;
			Description = "Create Schedule";
			Occurrence = 3;
			SelectedSchedule = SchedulesList.ToList().FirstOrDefault();
			_scheduleGroupTypeList = EnumsHelper.GetValues<ScheduleGroupType>().ToList();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Fire-and-forget load of the parent invoice. A cancelled call is swallowed and leaves
		/// invoice null, so the four cached header and detail values keep whatever they held
		/// before.
		/// </summary>
		private async void FillMasterInvoiceDetail()
		{
			var cancellationToken = GetCurrentCancellationToken();
			SalesInvoiceHeaderDetail invoice = null;
			try
			{
				invoice = await VMService.DataService.AccountsServiceCoreAPI.GetSalesInvoiceHeaderDetail(_scheduleRequest.ParentInvoiceId, cancellationToken);
			}
			catch (OperationCanceledException)
			{ }
			if (invoice != null)
			{
				_parentInvoiceSupplierId = invoice.InvoiceTemporaryHeader.SupplierCompanyId;
				_masterInvoiceDetail = invoice.InvoiceTemporaryDetail;
				_accountingCompanyId = invoice.InvoiceTemporaryHeader.SupplierAccountingCompanyId;
				_invoiceHeaderCurrency = invoice.InvoiceTemporaryHeader.CurrencyId;
			}
		}
		/// <summary>
		/// Fills the same cached values as FillMasterInvoiceDetail from rows already in memory,
		/// with no service call. Each row with both an Entity and an AccountFlag first gets the
		/// nine flags copied onto its Entity. All rows' entities are kept, including any null
		/// Entity.
		/// </summary>
		public void FillMasterInvoiceDataLocally(SpecialisedObservableCollection<InvoiceDetailTemporaryMainWrapperViewModel> masterInvoiceDetails, string accountingCompanyId, string invoiceHeaderCurrency, string companyId)
		{
			masterInvoiceDetails.ToList().ForEach(x =>
			{
				if (x.Entity != null && x.AccountFlag != null)
				{
					x.Entity.IsVessel = x.AccountFlag.Vessel;
					x.Entity.IsDepartment = x.AccountFlag.Department;
					x.Entity.IsEmployee = x.AccountFlag.Employee;
					x.Entity.IsProject = x.AccountFlag.Project;
					x.Entity.IsGroup = x.AccountFlag.Group;
					x.Entity.IsExpense = x.AccountFlag.Expense;
					x.Entity.IsAux7 = x.AccountFlag.Aux7;
					x.Entity.IsAux8 = x.AccountFlag.Aux8;
					x.Entity.IsAux9 = x.AccountFlag.Aux9;
				}
			});
			_parentInvoiceSupplierId = companyId;
			_masterInvoiceDetail = masterInvoiceDetails.Select(x => x.Entity).ToList();
			_accountingCompanyId = accountingCompanyId;
			_invoiceHeaderCurrency = invoiceHeaderCurrency;
		}

		/// <summary>
		/// Marks the view model busy for the duration of the call and replaces the current
		/// cancellation token before requesting the schedule list. RemoveIsBusy sits in finally, so
		/// the busy count drops even when the call throws.
		/// </summary>
		private async void GetSchedules()
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			var cancellationToken = CreateCurrentCancelationToken();
			List<ScheduleTimingMain> schedulesList = null;
			try
			{
				schedulesList = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceScheduleList(cancellationToken);
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}
			// A null, cancelled or empty result all leave SchedulesList null rather than an empty
			// list. Otherwise each definition is wrapped in its own ScheduleTimingMainViewModel.
			if (schedulesList != null && schedulesList.Any())
			{
				SchedulesList = new List<ScheduleTimingMainViewModel>(schedulesList.Select(schedule => new ScheduleTimingMainViewModel(schedule, NavigationContext)).ToArray());
			}
			else
			{
				SchedulesList = null;
			}
		}
		/// <summary>
		/// Matches the schedule's Frequency against each ScheduleType key in turn. The match resets
		/// FirstInvoiceDate, enables the inputs, picks single or multiple calendar selection and
		/// fills the display names. OneTime also disables Occurrence and forces it to 1. A
		/// Frequency matching no branch leaves all of these as they were; only the schedule id is
		/// copied below.
		/// </summary>
		private void ChangeVisiblity(ScheduleTimingMainViewModel schdeuleDetails)
		{
			if (schdeuleDetails != null)
			{
				if (schdeuleDetails.Frequency == Convert.ToInt32(EnumsHelper.GetKeyValue(ScheduleType.EveryDay)))
				{
					IsOccurranceEnabled = true;
					IsFirstInvoiceDateEnabled = true;
					FirstInvoiceDate = DateTime.Now.Date;
					DateSelectionType = DateSelectionMode.Single;
					ScheduleTypeName = EnumsHelper.GetDescription(ScheduleType.EveryDay).ToString();
					OccurrenceName = null;
					DateOfMonth = null;
					WeekDay = null;
				}
				else if (schdeuleDetails.Frequency == Convert.ToInt32(EnumsHelper.GetKeyValue(ScheduleType.OnDateOfMonth)))
				{
					IsOccurranceEnabled = true;
					IsFirstInvoiceDateEnabled = true;
					FirstInvoiceDate = GetScheduleDateInMonth(DateTime.Now.Year, DateTime.Now.Month);
					DateSelectionType = DateSelectionMode.Multiple;
					ScheduleTypeName = EnumsHelper.GetDescription(ScheduleType.OnDateOfMonth).ToString();
					OccurrenceName = null;
					DateOfMonth = schdeuleDetails.DateOfMonth.ToString();
					WeekDay = null;

				}
				else if (schdeuleDetails.Frequency == Convert.ToInt32(EnumsHelper.GetKeyValue(ScheduleType.OnDayOfMonth)))
				{
					IsOccurranceEnabled = true;
					IsFirstInvoiceDateEnabled = true;
					FirstInvoiceDate = DateTime.Now.Date;
					DateSelectionType = DateSelectionMode.Multiple;
					// Must run before the names below, which read the weekday and week position it
					// sets.
					GetDayUsingAttribute();
					ScheduleTypeName = EnumsHelper.GetDescription(ScheduleType.OnDayOfMonth).ToString();
					OccurrenceName = EnumsHelper.GetDescription(_selectedScheduleWeekCount.Value).ToString();
					DateOfMonth = null;
					WeekDay = EnumsHelper.GetDescription(_selectedScheduleDay.Value).ToString();
				}
				else if (schdeuleDetails.Frequency == Convert.ToInt32(EnumsHelper.GetKeyValue(ScheduleType.OnDayOfWeek)))
				{
					IsOccurranceEnabled = true;
					IsFirstInvoiceDateEnabled = true;
					FirstInvoiceDate = DateTime.Now.Date;
					DateSelectionType = DateSelectionMode.Single;
					GetDayUsingAttribute();
					ScheduleTypeName = EnumsHelper.GetDescription(ScheduleType.OnDayOfWeek).ToString();
					OccurrenceName = null;
					DateOfMonth = null;
					WeekDay = EnumsHelper.GetDescription(_selectedScheduleDay.Value).ToString();
				}
				else if (schdeuleDetails.Frequency == Convert.ToInt32(EnumsHelper.GetKeyValue(ScheduleType.OneTime)))
				{
					IsOccurranceEnabled = false;
					Occurrence = 1;
					IsFirstInvoiceDateEnabled = true;
					FirstInvoiceDate = DateTime.Now.Date;
					DateSelectionType = DateSelectionMode.Single;
					ScheduleTypeName = EnumsHelper.GetDescription(ScheduleType.OneTime).ToString();
					OccurrenceName = null;
					DateOfMonth = null;
					WeekDay = null;
				}
				else if (schdeuleDetails.Frequency == Convert.ToInt32(EnumsHelper.GetKeyValue(ScheduleType.Quarterly)))
				{
					FirstInvoiceDate = DateTime.Now.Date;
					IsOccurranceEnabled = true;
					IsFirstInvoiceDateEnabled = true;
					DateSelectionType = DateSelectionMode.Single;
					ScheduleTypeName = EnumsHelper.GetDescription(ScheduleType.Quarterly).ToString();
					OccurrenceName = null;
					DateOfMonth = null;
					WeekDay = null;
				}
				// Copied for every non-null schedule, whichever branch ran.
				if (ScheduleRequest != null)
				{
					ScheduleRequest.InvoiceScheduleId = schdeuleDetails.InvoiceScheduleId;
				}
			}
		}
		private void OnSelectedGroupedType(ScheduleGroupType selectedtype)
		{
			// The chosen group type is stored straight on the request as its CopyType.
			_scheduleRequest.CopyType = selectedtype;
		}
		/// <summary>
		/// Does nothing unless every rule from AddValidationRules passes. When no child invoices
		/// exist yet, dates are added directly with a full clear. Otherwise the user is asked
		/// whether to clear them.
		/// </summary>
		private void ViewSchedules()
		{
			if (Validate())
			{
				DialogParameters parameters = new DialogParameters
				{
					Content = "Clear existing data?",
					CancelButtonContent = "No",
					OkButtonContent = "Yes",
					Closed = returnValue =>
					{
						// Yes passes true (replace all), No passes false (merge), and a null
						// result adds nothing.
						if (returnValue != null)
						{
							AddSchedules(returnValue.Value);
						}
					},

				};
				if (_scheduleRequest.ChildInvoices.Any())
				{
					VMService.DialogService.Confirm(parameters);
				}
				else
				{
					AddSchedules(true);
				}
			}
		}
		/// <summary>
		/// Builds the date list for the selected schedule type, then either clears the request's
		/// child invoices or removes only those on a clashing date, and appends one child invoice
		/// per new date. Any type without a case yields no dates, so nothing is added.
		/// </summary>
		private void AddSchedules(bool clearExisting)
		{
			if (SelectedSchedule != null)
			{
				List<DateTime> invoiceDate = new List<DateTime>();
				// Maps the numeric Frequency back to its ScheduleType name through the enum's key
				// values, then parses that name.
				var scheduleType = (ScheduleType)Enum.Parse(typeof(ScheduleType),
										   EnumsHelper.GetEnumItemFromKeyValue(typeof(ScheduleType), SelectedSchedule.Frequency.ToString()));
				switch (scheduleType)
				{
					case ScheduleType.OneTime:
						invoiceDate.Add(FirstInvoiceDate.Value);
						break;
					case ScheduleType.EveryDay:

						// Consecutive days: a first date of 1 Mar with Occurrence 3 gives 1, 2 and
						// 3 Mar.
						for (int i = 0; i < Occurrence; i++)
						{
							invoiceDate.Add(FirstInvoiceDate.Value.AddDays(i));
						}
						break;
					case ScheduleType.OnDayOfWeek:
						{
							GetDayUsingAttribute();
							// The Intervals weekday name is parsed as a System.DayOfWeek, so the
							// two enums' day names must match.
							var dayOfWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), Enum.GetName(typeof(Intervals), _selectedScheduleDay));
							var nextScheduledDate = FirstInvoiceDate.Value.NextDayOfWeek(dayOfWeek);
							for (int i = 0; i < Occurrence; i++)
							{
								// Starts from the date NextDayOfWeek returns for the first invoice
								// date, then steps by whole weeks.
								invoiceDate.Add(nextScheduledDate.AddDays(i * 7));
							}
						}
						break;
					case ScheduleType.Quarterly:
						var month = FirstInvoiceDate.Value;
						for (int i = 0; i < Occurrence; i++)
						{
							// Each date is offset from the first date rather than from the
							// previous one, so month-end clamping does not accumulate. 31 Jan 2025
							// gives 31 Jan, 30 Apr, 31 Jul and 31 Oct.
							invoiceDate.Add(month.AddMonths(i * 3));
						}
						break;
					case ScheduleType.OnDateOfMonth:
						// OnDateOfMonth dates all keep the schedule's day number: a first date of
						// 17 Mar with DateOfMonth 5 gives 5 Mar, 5 Apr, 5 May. A day number above
						// the length of a month gives that month's last day.
						var date = new DateTime(FirstInvoiceDate.Value.Year, FirstInvoiceDate.Value.Month, 1);
						for (int i = 0; i < Occurrence; i++)
						{
							var monthStart = date.AddMonths(i);
							invoiceDate.Add(GetScheduleDateInMonth(monthStart.Year, monthStart.Month));
						}
						break;
					case ScheduleType.OnDayOfMonth:
						{
							GetDayUsingAttribute();
							var dayOfWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), Enum.GetName(typeof(Intervals), _selectedScheduleDay));
							// The week-position enum's numeric value plus one is the occurrence
							// number handed to NextDayOfWeekOccurance.
							int occurrence = (int)_selectedScheduleWeekCount.Value + 1;
							// Each month's search starts from its first day. When the first
							// month's match falls before the first invoice date, the next month is used.
							var currentDate = new DateTime(FirstInvoiceDate.Value.Year, FirstInvoiceDate.Value.Month, 1);
							if (currentDate.NextDayOfWeekOccurance(dayOfWeek, occurrence) < FirstInvoiceDate.Value.Date)
							{
								currentDate = currentDate.AddMonths(1);
							}
							for (int i = 0; i < Occurrence; i++)
							{
								invoiceDate.Add(currentDate.NextDayOfWeekOccurance(dayOfWeek, occurrence));
								currentDate = currentDate.AddMonths(1);
							}
						}
						break;
				}

				// On merge, only existing child invoices whose PreviewInvoiceDate equals a new
				// date are removed, so no date appears twice and other existing dates stay.
				if (!clearExisting)
				{
					var newWeekDays = _scheduleRequest.ChildInvoices.Join(invoiceDate, oldDate => oldDate.PreviewInvoiceDate.Value, newDate => newDate, (oldDate, newDate) => oldDate).ToArray();
					_scheduleRequest.ChildInvoices.RemoveRange(newWeekDays);
				}
				else
				{
					_scheduleRequest.ChildInvoices.Clear();
				}

				// Each new child invoice gets the current Description and a date whose Kind is set
				// to Unspecified. AddIsDirty then flags the view model as changed.
				_scheduleRequest.ChildInvoices.AddRange((invoiceDate.Select(newDate => new CreateScheduleChildInvoiceDetailViewModel(NavigationContext, new CreateScheduleChildInvoiceDetail
				{
					NoteDescription = Description,
					PreviewInvoiceDate = DateTime.SpecifyKind(newDate, DateTimeKind.Unspecified)
				}))).ToArray());
				AddIsDirty();
			}
		}
		/// <summary>
		/// Clamps the schedule's day number to the month's length: DateOfMonth 31 in Feb 2024 gives
		/// 29 Feb, in Apr gives 30 Apr. Needs a selected schedule whose DateOfMonth has a value.
		/// </summary>
		private DateTime GetScheduleDateInMonth(int year, int month)
		{
			return new DateTime(year, month, Math.Min(SelectedSchedule.DateOfMonth.Value, DateTime.DaysInMonth(year, month)));
		}
		/// <summary>
		/// Decodes SelectedSchedule.Interval through the bit values from InitialiseAttributes, so
		/// it must run after that method and with a schedule selected. Of the decoded members, the
		/// first one in the weekday list becomes the day and the first one in the week-position
		/// list becomes the position; each stays null when none match.
		/// </summary>
		private void GetDayUsingAttribute()
		{
			var manager = new AttributeManager<Intervals>(_attributes, SelectedSchedule.Interval);
			var selectedAttributes = manager.GetSelectedAttributeEnums();
			_selectedScheduleDay = selectedAttributes.Join(_scheduleDay, schedules => schedules, weed => weed, (schedules, weed) => schedules).FirstOrDefault();
			_selectedScheduleWeekCount = selectedAttributes.Join(_scheduleWeekCount, block => block, week => week, (block, week) => block).FirstOrDefault();
		}
		/// <summary>
		/// The two lists split the Intervals members into weekdays and week positions, the two
		/// groups GetDayUsingAttribute looks up.
		/// </summary>
		private void InitialiseAttributes()
		{
			_scheduleDay = new List<Intervals>
				{
					Intervals.Monday,
					Intervals.Tuesday,
					Intervals.Wednesday,
					Intervals.Thursday,
					Intervals.Friday,
					Intervals.Saturday,
					Intervals.Sunday
				};
			_scheduleWeekCount = new List<Intervals>
				{
					Intervals.First,
					Intervals.Second,
					Intervals.Third,
					Intervals.Fourth,
					Intervals.Last
				};
			var values = Enum.GetValues(typeof(Intervals));
			_attributes = new List<TableAttribute>();

			foreach (Intervals block in values)
			{
				// One entry per Intervals member, pairing its description with its key value
				// parsed as a bit. long.Parse throws if a key value is not numeric.
				_attributes.Add(new TableAttribute
				{
					AttributeName = EnumsHelper.GetDescription(block),
					BitValue = long.Parse(EnumsHelper.GetKeyValue(block))
				});
			}
		}
		/// <summary>
		/// Each rule is keyed by property name and added only when the key is absent, so repeated
		/// calls register nothing twice. A rule returns its message on failure and null when the
		/// value is valid.
		/// </summary>
		private void AddValidationRules()
		{
			var SelectedScheduleToken = ObservableObject.GetPropertyName(() => SelectedSchedule);
			if (!ValidationRules.ContainsKey(SelectedScheduleToken))
			{
				ValidationRules.Add(SelectedScheduleToken, () =>
				{
					if (SelectedSchedule == null)
					{
						return "Schedule is missing.";
					}
					return null;
				});
			}

			var FirstInvoiceDatelToken = ObservableObject.GetPropertyName(() => FirstInvoiceDate);
			if (!ValidationRules.ContainsKey(FirstInvoiceDatelToken))
			{
				ValidationRules.Add(FirstInvoiceDatelToken, () =>
				{
					// A missing date and a date before today's date both fail; today itself
					// passes.
					if (!FirstInvoiceDate.HasValue)
					{
						return "First invoice date is missing.";
					}
					else if (FirstInvoiceDate.HasValue && FirstInvoiceDate.Value.Date < DateTime.Now.Date)
					{
						return "The date you have chosen is earlier than today.";
					}
					return null;
				});
			}

			var OccurrenceToken = ObservableObject.GetPropertyName(() => Occurrence);
			if (!ValidationRules.ContainsKey(OccurrenceToken))
			{
				ValidationRules.Add(OccurrenceToken, () =>
				{
					// Null and zero fail; any other value passes this rule.
					if (!Occurrence.HasValue || (Occurrence.HasValue && Occurrence.Value == 0))
					{
						return "Occurrence is missing.";
					}
					return null;
				});
			}
		}
		public void ScheduleInvoiceForEachCustomers()
		{
			var companyList = new List<KeyValuePair<string, string>>();
			if (ScheduleRequest.CompanyList.SelectedItems != null)
			{
				ScheduleRequest.CompanyList.SelectedItems.ToList().ForEach(x => companyList.Add(new KeyValuePair<string, string>(x.Entity.CompanyId, x.Entity.CompanyName)));
			}
		}
		/// <summary>
		/// Routes through the IsGroupingEnabled setter, so passing false also clears the request's
		/// IsGrouped flag.
		/// </summary>
		public void RaiseCustomerListCommands(bool isGroupingEnabled)
		{
			IsGroupingEnabled = isGroupingEnabled;
		}
		/// <summary>
		/// Counts the nine nullable flags that are true; null and false both count as zero, so the
		/// result is from 0 to 9. A row with only IsVessel and IsProject true gives 2.
		/// </summary>
		public int GetAuxCount(InvoiceDetailTemporaryMain invoiceDetail)
		{
			int invisibleAux = 0;
			if (invoiceDetail != null)
			{
				if (invoiceDetail.IsAux7 != null && invoiceDetail.IsAux7 != false)
				{
					invisibleAux = invisibleAux + 1;
				}
				if (invoiceDetail.IsAux8 != null && invoiceDetail.IsAux8 != false)
				{
					invisibleAux = invisibleAux + 1;
				}
				if (invoiceDetail.IsAux9 != null && invoiceDetail.IsAux9 != false)
				{
					invisibleAux = invisibleAux + 1;
				}
				if (invoiceDetail.IsDepartment != null && invoiceDetail.IsDepartment != false)
				{
					invisibleAux = invisibleAux + 1;
				}
				if (invoiceDetail.IsEmployee != null && invoiceDetail.IsEmployee != false)
				{
					invisibleAux = invisibleAux + 1;
				}
				if (invoiceDetail.IsExpense != null && invoiceDetail.IsExpense != false)
				{
					invisibleAux = invisibleAux + 1;
				}
				if (invoiceDetail.IsGroup != null && invoiceDetail.IsGroup != false)
				{
					invisibleAux = invisibleAux + 1;
				}
				if (invoiceDetail.IsProject != null && invoiceDetail.IsProject != false)
				{
					invisibleAux = invisibleAux + 1;
				}
				if (invoiceDetail.IsVessel != null && invoiceDetail.IsVessel != false)
				{
					invisibleAux = invisibleAux + 1;
				}
			}
			return invisibleAux;
		}
		/// <summary>
		/// Empties and drops the lists, cleans up and releases the shared request, and forgets the
		/// selection and both commands before the base cleanup runs last.
		/// </summary>
		public override void Cleanup()
		{

			if (_scheduleGroupTypeList != null)
			{
				_scheduleGroupTypeList.Clear();
				_scheduleGroupTypeList = null;
			}
			if (_attributes != null)
			{
				_attributes.Clear();
				_attributes = null;
			}
			if (_scheduleRequest != null)
			{
				_scheduleRequest.Cleanup();
				_scheduleRequest = null;
			}
			if (_scheduleDay != null)
			{
				_scheduleDay.Clear();
				_scheduleDay = null;
			}
			if (_scheduleWeekCount != null)
			{
				_scheduleWeekCount.Clear();
				_scheduleWeekCount = null;
			}
			if (_schedulesList != null)
			{
				_schedulesList.Clear();
				_schedulesList = null;
			}
			if (_selectedSchedule != null)
			{
				_selectedSchedule = null;
			}
			if(_masterInvoiceDetail != null)
			{
				_masterInvoiceDetail.Clear();
				_masterInvoiceDetail = null;
			}
			_selectedGroupedTypeCommand = null;
			_viewCommand = null;
			base.Cleanup();
		}
		#endregion
	}
}
