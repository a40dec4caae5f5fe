/*
 * Describes the XML shape read or written by XmlSerializer for a list of operator inspection
 * reports. An OperatorInspections root element in no namespace holds repeated ReportName elements.
 * Each ReportName carries its data as attributes and its text content in Value.
 */
namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    using System.Xml.Serialization;


    /// <summary>
    /// The root element takes the class name with an empty namespace; IsNullable false stops it
    /// from being written with xsi:nil.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class OperatorInspections
    {
        private OperatorInspectionsReportName[] reportNameField;

        /// <summary>
        /// ReportName elements sit directly under the root with no wrapping element, one per array
        /// entry.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ReportName")]
        public OperatorInspectionsReportName[] ReportName
        {
            get
            {
                return this.reportNameField;
            }
            set
            {
                this.reportNameField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OperatorInspectionsReportName
    {
        /// <summary>
        /// Kept as a string, so the serializer does not parse the inspection date, whereas
        /// InspectionLastModDate below must be a valid XML dateTime.
        /// </summary>
        private string inspectionDateField;

        private string vesselField;

        private string companyField;

        /// <summary>
        /// Numeric attributes must parse into their types, so a negative or too large Type or IMO
        /// value makes deserialization fail.
        /// </summary>
        private ushort typeField;

        private System.DateTime inspectionLastModDateField;

        private uint iMOField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InspectionDate
        {
            get
            {
                return this.inspectionDateField;
            }
            set
            {
                this.inspectionDateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Vessel
        {
            get
            {
                return this.vesselField;
            }
            set
            {
                this.vesselField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Company
        {
            get
            {
                return this.companyField;
            }
            set
            {
                this.companyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime InspectionLastModDate
        {
            get
            {
                return this.inspectionLastModDateField;
            }
            set
            {
                this.inspectionLastModDateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint IMO
        {
            get
            {
                return this.iMOField;
            }
            set
            {
                this.iMOField = value;
            }
        }

        /// <summary>
        /// Text content of the ReportName element, read alongside its attributes.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }


}
