/*
 * Attribute pairing a Message string with a Code string on plain properties; either one reads as
 * null when the usage leaves it out.
 */
using System;

namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class EnumExceptionDataAttribute : Attribute
    {
        private string _message;
        private string _code;
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }
}
