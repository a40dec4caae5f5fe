/*
 * Builds a grid model of ten payroll rows and eleven amount columns from fixed figures. SetData
 * fills _dataList with ten lists of eleven DeductionGenericColumn cells. GenerateColumns defines
 * the headers, header groups and footer totals, and each footer sums one position across all
 * lists. Refresh adds one row per list and hands that list to the row as its cells. SetData must
 * run before GenerateColumns and Refresh, because both read _dataList. Cleanup releases the
 * columns and the lists, and after that neither can run again.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using System.Linq;
using System.Threading;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
	/// <summary>
	/// Row collection of wrapper view models. The column layout lives once in DynamicColumnList,
	/// while each row carries only its own cell amounts in Columns.
	/// </summary>
	public class AwaitingReviewEarningDeductionCollectionViewModel : BaseEntityCollection<AwaitingReviewEarningDeductionWrapperViewModel>
	{
		#region Properties
		/// <summary>
		/// Holds one list per row, each of eleven cells. The list at index i feeds row i in
		/// Refresh, and position j of every list feeds footer j. It is null before SetData and
		/// after Cleanup.
		/// </summary>
		private List<List<DeductionGenericColumn>> _dataList;

		/// <summary>
		/// Column definitions in the same order as the positions in each row's list, so column j's
		/// footer is the sum of position j. GenerateColumns replaces the whole collection, and
		/// Cleanup sets it to null.
		/// </summary>
		private SpecialisedObservableCollection<DeductionGenericColumn> _dynamicColumnList;
		public SpecialisedObservableCollection<DeductionGenericColumn> DynamicColumnList
		{
			get
			{
				return _dynamicColumnList;
			}
			set
			{
				Set(() => DynamicColumnList, ref _dynamicColumnList, value);
			}
		}

		#endregion
		/// <summary>
		/// Template key given to every generated column. As a field initializer it is assigned
		/// before any constructor body runs, so GenerateColumns always sees it.
		/// </summary>
		string contentTemplateValue = "AmountCellTemplate";

		/// <summary>
		/// Builds the row data, then the columns, then hands the instance to AddRange.
		/// </summary>
		public AwaitingReviewEarningDeductionCollectionViewModel(INavigationContext navigationContext)
			: base(navigationContext)
		{
			#region Dynamic Columns
			// Must come before GenerateColumns: the footer totals are summed from _dataList, which
			// stays null until SetData runs.
			SetData();
			GenerateColumns();
			AddRange(this);
			#endregion	
		}

		/// <summary>
		/// Prepares the same row data and column definitions as the other constructor, but does not
		/// call AddRange.
		/// </summary>
		public AwaitingReviewEarningDeductionCollectionViewModel(INavigationContext navigationContext, AwaitingReviewEarningDeductionWrapperViewModel entity)
			: base(navigationContext)
		{			
			#region Dynamic Columns
			SetData();
			GenerateColumns();			
			#endregion
		}

		/// <summary>
		/// Appends ten fixed rows, the i-th built on _dataList[i] for i from 0 to 9, so _dataList
		/// must hold at least ten lists. After Cleanup the field is null and indexing it would
		/// throw. Nothing here removes earlier rows, so each call adds another ten. BuiltDate takes
		/// DateTime.Now at the moment of each call.
		/// </summary>
		protected async override Task Refresh(CancellationToken token)
		{
			Add(new AwaitingReviewEarningDeductionWrapperViewModel()
			{
				ClientName = "NORTHWIND MARINE",
				CrewCount = 4,
				VesselName = "Champion Princess",
				Age = "10 years",
				BuiltDate = DateTime.Now,
				IMO = 948803,
				Type = "Container > 3500 TEU",
				Status = "In Management",
				Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(_dataList[0])
			});

			Add(new AwaitingReviewEarningDeductionWrapperViewModel()
			{
				ClientName = "BLUEHARBOR FLEET SERVICES",
				CrewCount = 3,
				VesselName = "ALICE I",
				Age = "5 years",
				BuiltDate = DateTime.Now,
				IMO = 41803,
				Type = "Container > 3500 TEU",
				Status = "Left Management",
				Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(_dataList[1])
			});

			// Only this row's neighbours at the first, second and eighth positions assign
			// CrewCount. Rows like this one leave it unassigned.
			Add(new AwaitingReviewEarningDeductionWrapperViewModel()
			{
				ClientName = "CORALBAY HAULAGE",
				VesselName = "AMI I",
				Age = "10 years",
				BuiltDate = DateTime.Now,
				IMO = 948803,
				Type = "Container > 3500 TEU",
				Status = "In Management",
				Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(_dataList[2])
			});

			Add(new AwaitingReviewEarningDeductionWrapperViewModel()
			{
				ClientName = "Chief Officer Engineer",
				VesselName = "AQUA",
				Age = "10 years",
				BuiltDate = DateTime.Now,
				IMO = 948803,
				Type = "Container > 3500 TEU",
				Status = "In Management",
				Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(_dataList[3])
			});

			Add(new AwaitingReviewEarningDeductionWrapperViewModel()
			{
				ClientName = "Westmere Carriers",
				VesselName = "ARTANIA",
				Age = "10 years",
				BuiltDate = DateTime.Now,
				IMO = 948803,
				Type = "Container > 3500 TEU",
				Status = "In Management",
				Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(_dataList[4])
			});

			Add(new AwaitingReviewEarningDeductionWrapperViewModel()
			{
				ClientName = "Jordan Ellery",
				VesselName = "ATHENIAN PHOENIX",
				Age = "10 years",
				BuiltDate = DateTime.Now,
				IMO = 948803,
				Type = "Container > 3500 TEU",
				Status = "In Management",
				Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(_dataList[5])
			});

			Add(new AwaitingReviewEarningDeductionWrapperViewModel()
			{
				ClientName = "Buenos Aires",
				VesselName = "AVENGERS",
				Age = "10 years",
				BuiltDate = DateTime.Now,
				IMO = 948803,
				Type = "Container > 3500 TEU",
				Status = "In Management",
				Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(_dataList[6])
			});

			Add(new AwaitingReviewEarningDeductionWrapperViewModel()
			{
				ClientName = "Sunward Cruise Holdings",
				CrewCount = 3,
				VesselName = "Champion Prince",
				Age = "10 years",
				BuiltDate = DateTime.Now,
				IMO = 948803,
				Type = "Container > 3500 TEU",
				Status = "In Management",
				Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(_dataList[7])
			});

			Add(new AwaitingReviewEarningDeductionWrapperViewModel()
			{
				ClientName = "KESTREL BULK CARRIERS",
				VesselName = "AMI I",
				Age = "10 years",
				BuiltDate = DateTime.Now,
				IMO = 948803,
				Type = "Container > 3500 TEU",
				Status = "In Management",
				Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(_dataList[8])
			});

			Add(new AwaitingReviewEarningDeductionWrapperViewModel()
			{
				ClientName = "Harborlight Tankers",
				VesselName = "CORINTHIAN PHOENIX",
				Age = "10 years",
				BuiltDate = DateTime.Now,
				IMO = 948803,
				Type = "Container > 3500 TEU",
				Status = "In Management",
				Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(_dataList[9])
			});
		}
		/// <summary>
		/// Creates fresh cells for every row and stores them in a new _dataList, replacing any
		/// earlier one. Cells are placed by position only. The numeric suffix on a local does not
		/// decide which list it lands in: data5 starts with cashAdvance4, data6 with finalBalance4
		/// and data9 with balance8. Every list receives exactly eleven cells to match the eleven
		/// columns from GenerateColumns. A shorter list would make GetSumFooterValue throw for the
		/// missing position.
		/// </summary>
		private void SetData()
		{
			var earning1 = 11882;
			var cashAdvance1 = 1000;
			var otherDeduction1 = 412;
			var fixedAllotment1 = 512;
			var extraAllotment1 = 1312;
			var totalDeduction1 = 7812;
			var expense1 = 142;
			var balance1 = 1254;
			var previousBalance1 = 1256;
			var finalBalance1 = 128;


			var earning2 = 4144;
			var cashAdvance2 = 2420;
			var otherDeduction2 = 4512;
			var fixedAllotment2 = 7512;
			var extraAllotment2 = 2312;
			var totalDeduction2 = 1322;
			var expense2 = 123;
			var balance2 = 612;

			var earning3 = 9148;
			var cashAdvance3 = 4620;
			var otherDeduction3 = 4712;
			var fixedAllotment3 = 1271;
			var extraAllotment3 = 177;
			var totalDeduction3 = 987;
			var expense3 = 4812;
			var previousBalance3 = 182;

			var earning4 = 8812;
			var cashAdvance4 = 75891;
			var otherDeduction4 = 2750;
			var fixedAllotment4 = 1265;
			var extraAllotment4 = 1245;
			var totalDeduction4 = 1298;
			var expense4 = 19892;
			var balance4 = 192;
			var previousBalance4 = 1268;
			var finalBalance4 = 9871;

			var earning5 = 207;
			var cashAdvance5 = 1142;
			var otherDeduction5 = 112;
			var fixedAllotment5 = 1102;
			var extraAllotment5 = 172;
			var totalDeduction5 = 789;
			var expense5 = 563;
			var balance5 = 257;
			var previousBalance5 = 768;

			var earning6 = 79855;
			var cashAdvance6 = 452;
			var otherDeduction6 = 542;
			var fixedAllotment6 = 24;
			var extraAllotment6 = 5567;
			var totalDeduction6 = 1214;
			var expense6 = 4324;
			var balance6 = 1276;
			var previousBalance6 = 1277;
			var finalBalance6 = 1872;
			var earning7 = 3178;

			var earning8 = 2230;
			var cashAdvance8 = 1332;
			var otherDeduction8 = 1221;
			var fixedAllotment8 = 1295;
			var extraAllotment8 = 1562;
			var totalDeduction8 = 1264;
			var expense8 = 1246;
			var balance8 = 98971;
			var previousBalance8 = 2930;
			var finalBalance8 = 1632;
			var earning9 = 1232;

			var earning10 = 1462;
			var cashAdvance10 = 1236;
			var otherDeduction10 = 1942;
			var fixedAllotment10 = 1244;
			var extraAllotment10 = 2095;
			var totalDeduction10 = 1492;
			var expense10 = 4612;
			var balance10 = 1642;
			var previousBalance10 = 14692;
			var finalBalance10 = 1482;
			var earning11 = 712;


			var earning12 = 7182;
			var cashAdvance12 = 9781;
			var otherDeduction12 = 290;
			var fixedAllotment12 = 912;
			var extraAllotment12 = 9412;
			var totalDeduction12 = 312;
			var expense12 = 1212;
			var balance12 = 132;



			// The capacity of 20 is only a starting size; ten lists are added below.
			_dataList = new List<List<DeductionGenericColumn>>(20);

			List<DeductionGenericColumn> data1 = new List<DeductionGenericColumn>();
			data1.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning1 });
			data1.Add(new DeductionGenericColumn(NavigationContext) { Amount = cashAdvance1 });
			// Position 2 of each list is a cell with no Amount assigned here. In data2 that
			// position is set to 0 explicitly instead.
			data1.Add(new DeductionGenericColumn(NavigationContext));
			data1.Add(new DeductionGenericColumn(NavigationContext) { Amount = otherDeduction1 });
			data1.Add(new DeductionGenericColumn(NavigationContext) { Amount = fixedAllotment1 });
			data1.Add(new DeductionGenericColumn(NavigationContext) { Amount = extraAllotment1 });
			data1.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction1 });
			data1.Add(new DeductionGenericColumn(NavigationContext) { Amount = expense1 });
			data1.Add(new DeductionGenericColumn(NavigationContext) { Amount = balance1 });
			data1.Add(new DeductionGenericColumn(NavigationContext) { Amount = previousBalance1 });
			data1.Add(new DeductionGenericColumn(NavigationContext) { Amount = finalBalance1 });			
			_dataList.Add(data1);
			
						
			List<DeductionGenericColumn> data2 = new List<DeductionGenericColumn>();
			data2.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning2 });
			data2.Add(new DeductionGenericColumn(NavigationContext) { Amount = cashAdvance2 });
			// data3 is a second reference to the same list as data2, not a new list, so the cell
			// added through it becomes position 2 of data2. Only data2 reaches _dataList, which is
			// why the names skip data3 yet ten lists are still added.
			List<DeductionGenericColumn> data3 = data2;
			data3.Add(new DeductionGenericColumn(NavigationContext) { Amount = 0 });
			data2.Add(new DeductionGenericColumn(NavigationContext) { Amount = otherDeduction2 });
			// data2 reuses totalDeduction1 here and balance1 further down, so these values come
			// from the first group's locals.
			data2.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction1 });
			data2.Add(new DeductionGenericColumn(NavigationContext) { Amount = fixedAllotment2 });
			data2.Add(new DeductionGenericColumn(NavigationContext) { Amount = extraAllotment2 });
			data2.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction2 });
			data2.Add(new DeductionGenericColumn(NavigationContext) { Amount = expense2 });
			data2.Add(new DeductionGenericColumn(NavigationContext) { Amount = balance1 });
			data2.Add(new DeductionGenericColumn(NavigationContext) { Amount = balance2 });
			_dataList.Add(data2);

			List<DeductionGenericColumn> data4 = new List<DeductionGenericColumn>();
			data4.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning3 });
			data4.Add(new DeductionGenericColumn(NavigationContext) { Amount = cashAdvance3 });
			data4.Add(new DeductionGenericColumn(NavigationContext));
			data4.Add(new DeductionGenericColumn(NavigationContext) { Amount = otherDeduction3 });
			data4.Add(new DeductionGenericColumn(NavigationContext) { Amount = fixedAllotment3 });
			data4.Add(new DeductionGenericColumn(NavigationContext) { Amount = extraAllotment3 });
			data4.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction3 });
			data4.Add(new DeductionGenericColumn(NavigationContext) { Amount = expense3 });
			// Positions 8 and 9 of this list take earning4 and fixedAllotment2, values that belong
			// to other groups by name.
			data4.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning4 });
			data4.Add(new DeductionGenericColumn(NavigationContext) { Amount = fixedAllotment2 });
			data4.Add(new DeductionGenericColumn(NavigationContext) { Amount = previousBalance3 });			
			_dataList.Add(data4);

			List<DeductionGenericColumn> data5 = new List<DeductionGenericColumn>();
			data5.Add(new DeductionGenericColumn(NavigationContext) { Amount = cashAdvance4 });
			data5.Add(new DeductionGenericColumn(NavigationContext) { Amount = otherDeduction4 });
			data5.Add(new DeductionGenericColumn(NavigationContext));
			data5.Add(new DeductionGenericColumn(NavigationContext) { Amount = fixedAllotment4 });
			data5.Add(new DeductionGenericColumn(NavigationContext) { Amount = extraAllotment4 });
			data5.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction4 });
			data5.Add(new DeductionGenericColumn(NavigationContext) { Amount = expense4 });
			data5.Add(new DeductionGenericColumn(NavigationContext) { Amount = balance4 });
			data5.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction4 });
			data5.Add(new DeductionGenericColumn(NavigationContext) { Amount = previousBalance4 });
			// previousBalance3 appears here as well as at the end of data4, so both lists end with
			// the same amount, 182.
			data5.Add(new DeductionGenericColumn(NavigationContext) { Amount = previousBalance3 });
			_dataList.Add(data5);


			List<DeductionGenericColumn> data6 = new List<DeductionGenericColumn>();
			data6.Add(new DeductionGenericColumn(NavigationContext) { Amount = finalBalance4 });
			data6.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning5 });
			data6.Add(new DeductionGenericColumn(NavigationContext));
			data6.Add(new DeductionGenericColumn(NavigationContext) { Amount = cashAdvance5 });
			data6.Add(new DeductionGenericColumn(NavigationContext) { Amount = otherDeduction5 });
			data6.Add(new DeductionGenericColumn(NavigationContext) { Amount = fixedAllotment5 });
			data6.Add(new DeductionGenericColumn(NavigationContext) { Amount = extraAllotment5 });
			data6.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction5 });
			data6.Add(new DeductionGenericColumn(NavigationContext) { Amount = expense5 });
			data6.Add(new DeductionGenericColumn(NavigationContext) { Amount = balance5 });
			data6.Add(new DeductionGenericColumn(NavigationContext) { Amount = previousBalance5 });
			_dataList.Add(data6);


			List<DeductionGenericColumn> data7 = new List<DeductionGenericColumn>();
			data7.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning6 });
			data7.Add(new DeductionGenericColumn(NavigationContext) { Amount = cashAdvance6 });
			data7.Add(new DeductionGenericColumn(NavigationContext));
			data7.Add(new DeductionGenericColumn(NavigationContext) { Amount = otherDeduction6 });
			data7.Add(new DeductionGenericColumn(NavigationContext) { Amount = fixedAllotment6 });
			data7.Add(new DeductionGenericColumn(NavigationContext) { Amount = extraAllotment6 });
			data7.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction6 });
			data7.Add(new DeductionGenericColumn(NavigationContext) { Amount = expense6 });
			data7.Add(new DeductionGenericColumn(NavigationContext) { Amount = balance6 });
			data7.Add(new DeductionGenericColumn(NavigationContext) { Amount = previousBalance6 });
			data7.Add(new DeductionGenericColumn(NavigationContext) { Amount = finalBalance6 });
			_dataList.Add(data7);


			List<DeductionGenericColumn> data8 = new List<DeductionGenericColumn>();
			data8.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning7 });
			data8.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning8 });
			data8.Add(new DeductionGenericColumn(NavigationContext));
			data8.Add(new DeductionGenericColumn(NavigationContext) { Amount = cashAdvance8 });
			data8.Add(new DeductionGenericColumn(NavigationContext) { Amount = otherDeduction8 });
			data8.Add(new DeductionGenericColumn(NavigationContext) { Amount = fixedAllotment8 });
			data8.Add(new DeductionGenericColumn(NavigationContext) { Amount = extraAllotment8 });
			data8.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction8 });
			data8.Add(new DeductionGenericColumn(NavigationContext) { Amount = previousBalance1 });
			data8.Add(new DeductionGenericColumn(NavigationContext) { Amount = fixedAllotment4 });
			data8.Add(new DeductionGenericColumn(NavigationContext) { Amount = expense8 });
			_dataList.Add(data8);


			List<DeductionGenericColumn> data9 = new List<DeductionGenericColumn>();
			// balance8 is the largest single cell, 98971, and dominates footer 0. earning9 appears
			// twice in this list, at positions 4 and 8.
			data9.Add(new DeductionGenericColumn(NavigationContext) { Amount = balance8 });
			data9.Add(new DeductionGenericColumn(NavigationContext) { Amount = previousBalance8 });
			data9.Add(new DeductionGenericColumn(NavigationContext));
			data9.Add(new DeductionGenericColumn(NavigationContext) { Amount = finalBalance8 });
			data9.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning9 });
			data9.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning10 });
			data9.Add(new DeductionGenericColumn(NavigationContext) { Amount = extraAllotment8 });
			data9.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction4 });
			data9.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning9 });
			data9.Add(new DeductionGenericColumn(NavigationContext) { Amount = cashAdvance10 });
			data9.Add(new DeductionGenericColumn(NavigationContext) { Amount = otherDeduction10 });
			_dataList.Add(data9);


			List<DeductionGenericColumn> data10 = new List<DeductionGenericColumn>();
			data10.Add(new DeductionGenericColumn(NavigationContext) { Amount = fixedAllotment10 });
			data10.Add(new DeductionGenericColumn(NavigationContext) { Amount = extraAllotment10 });
			data10.Add(new DeductionGenericColumn(NavigationContext));
			data10.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction10 });
			data10.Add(new DeductionGenericColumn(NavigationContext) { Amount = expense10 });
			data10.Add(new DeductionGenericColumn(NavigationContext) { Amount = balance10 });
			data10.Add(new DeductionGenericColumn(NavigationContext) { Amount = previousBalance10 });
			data10.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction10 });
			data10.Add(new DeductionGenericColumn(NavigationContext) { Amount = finalBalance10 });
			data10.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning11 });
			data10.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning12 });
			_dataList.Add(data10);


			List<DeductionGenericColumn> data11 = new List<DeductionGenericColumn>();
			data11.Add(new DeductionGenericColumn(NavigationContext) { Amount = cashAdvance12 });
			data11.Add(new DeductionGenericColumn(NavigationContext) { Amount = otherDeduction12 });
			data11.Add(new DeductionGenericColumn(NavigationContext));
			data11.Add(new DeductionGenericColumn(NavigationContext) { Amount = fixedAllotment12 });
			data11.Add(new DeductionGenericColumn(NavigationContext) { Amount = extraAllotment12 });
			// data11 borrows otherDeduction1 and otherDeduction5 here, and earning11 at its end;
			// earning11 also closes data10.
			data11.Add(new DeductionGenericColumn(NavigationContext) { Amount = otherDeduction1 });
			data11.Add(new DeductionGenericColumn(NavigationContext) { Amount = otherDeduction5 });
			data11.Add(new DeductionGenericColumn(NavigationContext) { Amount = totalDeduction12 });
			data11.Add(new DeductionGenericColumn(NavigationContext) { Amount = expense12 });
			data11.Add(new DeductionGenericColumn(NavigationContext) { Amount = balance12 });
			data11.Add(new DeductionGenericColumn(NavigationContext) { Amount = earning11 });
			_dataList.Add(data11);
		}


		/// <summary>
		/// Builds eleven column definitions in display order inside a new collection. Column 0 has
		/// no header group. Columns 1 to 5 share the group name Earning and show DEDUCTION, and
		/// columns 6 to 10 share total and show TOTAL (USD). Each footer is a string computed once
		/// here, so later changes to cell amounts are not reflected unless this method runs again.
		/// </summary>
		private void GenerateColumns()
		{
			#region Dynamic Columns

			DynamicColumnList = new SpecialisedObservableCollection<DeductionGenericColumn>();
			// A newline in a header splits it over two lines. Footer 0 sums position 0 of all ten
			// lists: 11882+4144+9148+75891+9871+79855+3178+98971+1244+9781 = 303965.
			DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { ContentTemplate = contentTemplateValue, Header = "TOTAL\nEARNINGS", FooterStyle = "GridViewDataColumnFooterStyle", FooterValue = GetSumFooterValue(0) });
			// The index passed to GetSumFooterValue must match the column's place in the list.
			// Moving a column without changing its index would show another column's total.
			DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { HeaderGroupName = "Earning", ContentTemplate = contentTemplateValue, Header = "CASH\nADVANCE", HeaderGroupText = "DEDUCTION", FooterStyle = "GridViewDataColumnFooterStyle", FooterValue = GetSumFooterValue(1) });
			DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { HeaderGroupName = "Earning", ContentTemplate = contentTemplateValue, Header = "OTHER\nDEDUCTION", HeaderGroupText = "DEDUCTION", FooterStyle = "GridViewDataColumnFooterStyle", FooterValue = GetSumFooterValue(2) });
			DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { HeaderGroupName = "Earning", ContentTemplate = contentTemplateValue, Header = " FIXED \nALLOTMENT", HeaderGroupText = "DEDUCTION", FooterStyle = "GridViewDataColumnFooterStyle", FooterValue = GetSumFooterValue(3) });
			DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { HeaderGroupName = "Earning", ContentTemplate = contentTemplateValue, Header = "EXTRA \nALLOTMENT", HeaderGroupText = "DEDUCTION", FooterStyle = "GridViewDataColumnFooterStyle", FooterValue = GetSumFooterValue(4) });
			DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { HeaderGroupName = "Earning", ContentTemplate = contentTemplateValue, Header = "TOTAL\nDEDUCTIONS", HeaderGroupText = "DEDUCTION", FooterStyle = "GridViewDataColumnFooterStyle", FooterValue = GetSumFooterValue(5) });
			// From here on the columns switch to the second header group. HeaderGroupName and
			// HeaderGroupText change together, so a column moved between groups needs both
			// updated.
			DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { HeaderGroupName = "total", ContentTemplate = contentTemplateValue, Header = "EXPENSE", HeaderGroupText = "TOTAL (USD)", FooterStyle = "GridViewDataColumnFooterStyle", FooterValue = GetSumFooterValue(6) });
			DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { HeaderGroupName = "total", ContentTemplate = contentTemplateValue, Header = "CONTRIBUTIONS", HeaderGroupText = "TOTAL (USD)", FooterStyle = "GridViewDataColumnFooterStyle", FooterValue = GetSumFooterValue(7) });
			DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { HeaderGroupName = "total", ContentTemplate = contentTemplateValue, Header = "BALANCE", HeaderGroupText = "TOTAL (USD)", FooterStyle = "GridViewDataColumnFooterStyle", FooterValue = GetSumFooterValue(8) });
			DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { HeaderGroupName = "total", ContentTemplate = contentTemplateValue, Header = "PREVIOUS\n BALANCE", HeaderGroupText = "TOTAL (USD)", FooterStyle = "GridViewDataColumnFooterStyle", FooterValue = GetSumFooterValue(9) });
			DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext) { HeaderGroupName = "total", ContentTemplate = contentTemplateValue, Header = "FINAL\n BALANCE", HeaderGroupText = "TOTAL (USD)", FooterStyle = "GridViewDataColumnFooterStyle", FooterValue = GetSumFooterValue(10) });
		
			#endregion
		}

		/// <summary>
		/// Sums Amount at columnIndex over every row list and formats the result with
		/// Convert.ToString, which uses the current culture. For example, index 1 gives
		/// 1000+2420+4620+2750+207+452+2230+2930+2095+290 = 18994. An empty _dataList sums to zero.
		/// A list with no entry at columnIndex throws ArgumentOutOfRangeException, and a null
		/// _dataList makes Sum throw ArgumentNullException.
		/// </summary>
		private string GetSumFooterValue(int columnIndex)
		{
			return Convert.ToString(_dataList.Sum(x => x[columnIndex].Amount));
		}
		#region memory clean process
		/// <summary>
		/// Releases the column definitions and the row data, then the base state. The null checks
		/// let a repeated call skip parts already released. Afterwards Refresh and
		/// GetSumFooterValue cannot run, since both index into _dataList.
		/// </summary>
		public override void Cleanup()
		{
			if (DynamicColumnList != null)
			{
				// Each column collection is cleaned before its reference is dropped. The null
				// assignment goes through the property setter, like any other assignment to
				// DynamicColumnList.
				DynamicColumnList.Cleanup();
				DynamicColumnList = null;
			}

			if (_dataList != null)
			{
				// Clear empties only the outer list; the cell objects it held get no cleanup call
				// here.
				_dataList.Clear();
				_dataList = null;
			}

			// Base cleanup runs last, after this class has released its own fields.
			base.Cleanup();
		}
		#endregion
	}
}
