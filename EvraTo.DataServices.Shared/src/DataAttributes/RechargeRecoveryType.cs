/*
 * Attribute holding one TypeCode string, which reads as null unless set where applied.
 */
using System;
namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class RechargeRecoveryType : Attribute
    {
        private string _typeCode;
        public string TypeCode
        {
            get { return _typeCode; }
            set { _typeCode = value; }
        }
    }
}
