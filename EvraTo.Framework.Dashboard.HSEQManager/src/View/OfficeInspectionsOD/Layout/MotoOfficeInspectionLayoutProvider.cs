/*
 * Defines the grid columns for MOTO office inspection rows as a single XamDataGrid field layout.
 * The layout has seven fixed-width columns, from office name to assignee, and is sorted ascending
 * by office name. HandlesType accepts only MotoOfficeInspectionActivity, which ties this layout to
 * that row type.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.View.OfficeInspectionsOD.Layout
{
    using EvraTo.Framework.Dashboard.HSEQManager.Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Infragistics.Windows.DataPresenter;
    using EvraTo.Framework.Resource.Common.Behaviors;

    /// <summary>
    /// Layout provider for Office Inspections OD - MOTO tab
    /// </summary>
    internal class MotoOfficeInspectionLayoutProvider : IXamDataGridLayoutProvider
    {
        /// <summary>
        /// Create the field layouts for the grid
        /// </summary>
        /// <returns>List of field layouts</returns>
        public List<FieldLayout> CreateLayouts()
        {
            // Every call builds a new list and layout, so grids never share FieldLayout instances.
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
            // The false argument in the sort description turns off group-by, so rows are only
            // ordered and never grouped.
            fieldLayouts.Add(officeInspectionLayout);

            // The list always holds exactly one layout.
            return fieldLayouts;
        }

        public bool HandlesType(Type type)
        {
            // The type must match exactly, so subclasses and a null type both return false.
            return type == typeof(MotoOfficeInspectionActivity);
        }
    }
}
