/*
 * Attribute carrying three independent strings, Name, KeyValue and LiveKeyValue, each over a
 * private field; none is validated, and any left out where the attribute is applied reads as null.
 */
using System;

namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class EnumValueDataAttribute : Attribute
    {
        private string _name;
        private string _keyValue;
        private string _liveKeyValue;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string KeyValue
        {
            get { return _keyValue; }
            set { _keyValue = value; }
        }
        public string LiveKeyValue
        {
            get { return _liveKeyValue; }
            set { _liveKeyValue = value; }
        }
    }
}
