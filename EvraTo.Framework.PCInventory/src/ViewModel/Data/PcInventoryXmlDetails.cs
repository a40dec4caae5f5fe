/*
 * Describes one workstation as an XML document root named Workstation with no namespace, for use
 * with XmlSerializer. Scalar properties carry hardware, operating system, network and audit
 * fields, and with no attributes XmlSerializer names each element after its property. Three lists
 * are wrapped in named container elements: Drives holding Drive items, PhysicalDrives holding
 * PhysicalDrive items, and Software holding File items. The constructor creates all three lists
 * empty, so a new instance can be filled without null checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvraTo.Contracts.Custom.PcInventory;

namespace EvraTo.Framework.PCInventory.ViewModel.Data
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "Workstation", IsNullable = false)]
    public class PcInventoryXmlDetails
    {
        public PcInventoryXmlDetails()
        {
            // Lists start empty rather than null, so callers can add drives and software to a new
            // instance directly.
            this.DriveDetails = new List<PcInventoryDriveDetails>();
            this.PhysicalDriveDetails = new List<PhysicalDriveDetails>();
            this.SoftwareDetails = new List<PcInventorySoftwareDetails>();
        }

       

      
        public System.Nullable<System.DateTime> AuditDate { get; set; }

       
        public string Comments { get; set; }

        public string Cpu { get; set; }

        public string DisplAdapt { get; set; }


        /// <summary>
        /// Serialized as a File element directly under Workstation; this is separate from the File
        /// items, which sit inside the Software wrapper.
        /// </summary>
        public string File { get; set; }

        
        public string GuId { get; set; }

        public System.Nullable<bool> IsDeleted { get; set; }

        public string Keyboard { get; set; }

        public string Location { get; set; }

        public string Manufact { get; set; }

        public string Model { get; set; }

        public string Monitor { get; set; }

     
        public System.Nullable<System.DateTime> InstalledDate { get; set; }

        
        public string Name { get; set; }

        public System.Nullable<bool> Net { get; set; }

        public string NetCard1 { get; set; }

        public string NetCard2 { get; set; }

       
            public string NetIp { get; set; }

        public string NetMac { get; set; }

        public string NetName { get; set; }

        public string NetUser { get; set; }

        public string Os { get; set; }

       
        public string OsProdId { get; set; }

        public string OsServPack { get; set; }

        public string OsVers { get; set; }

       
        public string PciId { get; set; }

        public string Ram { get; set; }

        public string SerNo { get; set; }

      
        public string UpdatedBy { get; set; }

      
        /// <summary>
        /// Not nullable, unlike AuditDate and InstalledDate, so when left unset it holds
        /// DateTime.MinValue rather than being absent.
        /// </summary>
        public System.DateTime UpdatedOn { get; set; }


        public string VesId { get; set; }

      
        public string Hardware { get; set; }

        
        public string Mouse { get; set; }


        /// <summary>
        /// Each entry becomes a Drive element inside a Drives wrapper; IsNullable false means a
        /// null entry is not written as a nil element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Drive", IsNullable = false)]
        [System.Xml.Serialization.XmlArray(ElementName = "Drives")]
        public List<PcInventoryDriveDetails> DriveDetails{ get; set; }


        /// <summary>
        /// Produces a PhysicalDrives wrapper around PhysicalDrive elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("PhysicalDrive", IsNullable = false)]
        [System.Xml.Serialization.XmlArray(ElementName = "PhysicalDrives")]
        public List<PhysicalDriveDetails> PhysicalDriveDetails { get; set; }

       
        /// <summary>
        /// Software entries are written as File elements inside a Software wrapper, so the element
        /// names do not match the property name.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("File", IsNullable = false)]
        [System.Xml.Serialization.XmlArray(ElementName = "Software")]
        public List<PcInventorySoftwareDetails> SoftwareDetails { get; set; }

    }

}
