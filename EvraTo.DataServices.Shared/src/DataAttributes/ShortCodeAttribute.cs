/*
 * Attribute holding one ShortCode string, which reads as null unless set where applied.
 */
using System;
namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class ShortCodeAttribute : Attribute
    {
        private string _shortCode;
        public string ShortCode
        {
            get { return _shortCode; }
            set { _shortCode = value; }
        }
    }
}
