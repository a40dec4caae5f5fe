/*
 * Plain data shape for a software row, with size held as a string and an install date that may be
 * null.
 */
using System;

namespace EvraTo.Framework.PCInventory.ViewModel.Data
{
    public class SoftwareDummyEntity
    {
        public string FileName { get; set; } 
        public string Version { get; set; } 
        public string Description { get; set; } 
        public string Vendor { get; set; } 
        public string ProductName { get; set; } 
        public DateTime? InstalledDate { get; set; } 
        public string Size { get; set; } 
    }
}
