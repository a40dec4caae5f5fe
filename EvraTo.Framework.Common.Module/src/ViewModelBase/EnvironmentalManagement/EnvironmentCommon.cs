/*
 * Holds two public flags and a private report type ID, which IsOfType tests for membership in a
 * set of candidate type strings.
 */
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement
{
    public class EnvironmentCommon
    {
        public bool IsClosed { get; set; }
        public bool IsPassengerVessel { get; set; }
        private string ReportTypeID { get; set; }

        private bool IsOfType(params string[] environmentType)
        {
            // True only if ReportTypeID equals one of the arguments; no arguments returns false.
            return new List<string>(environmentType).Contains(ReportTypeID);
        }

        public EnvironmentCommon()
        {
        }
    }
}
