namespace EvraTo.Framework.Dashboard.HSEQManager.View.OfficeInspectionsOD.Layout
{
	using System;
	using EvraTo.Framework.Dashboard.HSEQManager.Model;
	using System.Collections.Generic;
	using System.ComponentModel;
	using Infragistics.Windows.DataPresenter;
	using EvraTo.Framework.Resource.Common.Behaviors;

	/// <summary>
	/// Layout provider for Office Inspections OD - MOCO tab
	/// </summary>
	internal class MocoOfficeInspectionLayoutProvider : IXamDataGridLayoutProvider
	{
		/// <summary>
		/// Create the field layouts for the grid
		/// </summary>
		/// <returns>List of field layouts</returns>
		public List<FieldLayout> CreateLayouts()
		{
			// Returns a list with a single layout; the grid matches it to items of the type
			// accepted by HandlesType.
			var fieldLayouts = new List<FieldLayout>();

			// Main Office Inspection Layout
			FieldLayout officeInspectionLayout = new FieldLayout();

			// Office Name
			officeInspectionLayout.Fields.Add(new Field("OfficeName", "OFFICE NAME") { Width = new FieldLength(60) });

			// Company Name
			officeInspectionLayout.Fields.Add(new Field("CompanyName", "COMPANY NAME") { Width = new FieldLength(100) });

			// Inspection Type
			officeInspectionLayout.Fields.Add(new Field("InspectionType", "INSPECTION TYPE") { Width = new FieldLength(30) });

			// Inspection Date
			officeInspectionLayout.Fields.Add(new Field("InspectionDate", "INSPECTION DATE") { Width = new FieldLength(20) });

			// Due Date
			officeInspectionLayout.Fields.Add(new Field("DueDate", "DUE DATE") { Width = new FieldLength(20) });

			// Finding Type
			officeInspectionLayout.Fields.Add(new Field("InspectionFindingType", "FINDING TYPE") { Width = new FieldLength(20) });

			// Assigned To
			officeInspectionLayout.Fields.Add(new Field("AssignedTo", "ASSIGNED TO") { Width = new FieldLength(60) });

			// Sorting
			officeInspectionLayout.SortedFields.Add(new FieldSortDescription("OfficeName", ListSortDirection.Ascending, false));
			// The sort on OfficeName is stored in the layout, so rows are ordered by office as
			// soon as the grid applies it.
			fieldLayouts.Add(officeInspectionLayout);

			// A new list is built on every call, so callers never share field instances between
			// grids.
			return fieldLayouts;
		}

		public bool HandlesType(Type type)
		{
			// Exact type match only: a subclass of MocoOfficeInspectionActivity is not handled by
			// this provider.
			return type == typeof(MocoOfficeInspectionActivity);
		}
	}
}
