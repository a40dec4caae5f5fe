/*
 * Attribute holding one string; UPCIdentifier and the public _UPCIdentifier property read and
 * write the same value.
 */
using System;
namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class UserPreferenceCategoryAttribute : Attribute
    {
        public string _UPCIdentifier { get; set; }
        public string UPCIdentifier
        {
            get { return _UPCIdentifier; }
            set { _UPCIdentifier = value; }
        }
    }
}
