/*
 * Supplies the XamDataGrid column layout for certificate rows. The grid behaviour asks each
 * IXamDataGridLayoutProvider whether it handles the bound item type through HandlesType, then
 * takes its field layouts from CreateLayouts. This provider answers only for CertificateDetails.
 * It returns one layout of six percent-width columns and keeps no state, so each call builds fresh
 * objects.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Layout
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using Infragistics.Windows.DataPresenter;
    using EvraTo.Framework.Resource.Common.Behaviors;

    internal class CertificationLayoutProvider : IXamDataGridLayoutProvider
    {
        /// <summary>
        /// Each call returns a new list holding a single FieldLayout, so callers never share layout
        /// instances between grids.
        /// </summary>
        public List<FieldLayout> CreateLayouts()
        {
            var returnList = new List<FieldLayout>();
            FieldLayout newLayout = new FieldLayout();
            // The first Field argument is the property name on the row object and the second is
            // the column header, so "VesselName" is shown under "VESSEL".
            newLayout.Fields.Add(new Field("VesselName", "VESSEL") { Width = new FieldLength(22, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("Certificate", "CERTIFICATE") { Width = new FieldLength(50, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("Code", "CODE") { Width = new FieldLength(20, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("ExpiryDate", "EXPIRATION") {Width = new FieldLength(20, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("IssueDate", "ISSUE DATE") { Width = new FieldLength(20, FieldLengthUnitType.Percent) });
            newLayout.Fields.Add(new Field("Validity", "VALIDITY") { Width = new FieldLength(15, FieldLengthUnitType.Percent) });
           
            returnList.Add(newLayout);

            return returnList;
        }

        /// <summary>
        /// The test is exact type equality, so a subclass of CertificateDetails is not matched by
        /// this provider.
        /// </summary>
        public bool HandlesType(Type type)
        {
            return type == typeof(Sdcontracts.DtoClasses.CertificateDetails);
        }
    }
}
