/*
 * Attribute carrying a Prefix string and a CloudFolder value; unset members read as null or the
 * enum's zero value, and nothing validates them.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Storage;

namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class CloudDocumentAttribute : Attribute
    {
        private string _prefix;
        private CloudFolder _folder;
        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }
        public CloudFolder CloudFolder
        {
            get { return _folder; }
            set { _folder = value; }
        }
    }
}
