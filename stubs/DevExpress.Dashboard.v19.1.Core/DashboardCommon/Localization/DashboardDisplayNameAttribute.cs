// Stand-in for the DevExpress dashboard's localized display name attribute.
using System;
using System.ComponentModel;

namespace DevExpress.DashboardCommon.Localization
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DashboardDisplayNameAttribute : DisplayNameAttribute
    {
        public DashboardDisplayNameAttribute(DashboardStringId stringId, string suffix)
            : this(stringId, suffix, null)
        {
        }

        /// <summary>
        /// The name reads prefix, the localized text, then suffix, e.g. "Include " + "Export Filters" + ": ".
        /// </summary>
        public DashboardDisplayNameAttribute(DashboardStringId stringId, string suffix, string prefix)
            : base((prefix ?? string.Empty) + DashboardLocalizer.GetString(stringId) + (suffix ?? string.Empty))
        {
        }
    }
}
