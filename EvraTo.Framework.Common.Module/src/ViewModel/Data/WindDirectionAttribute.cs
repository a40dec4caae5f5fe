/*
 * Attribute that carries one wind direction in degrees, set as a named argument where it is
 * applied.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public sealed class WindDirectionAttribute : Attribute
    {
        private double _WindDirectionDeg;

        public double WindDirectionDeg
        {
            get { return _WindDirectionDeg; }
            set { _WindDirectionDeg = value; }
        }
    }
}
