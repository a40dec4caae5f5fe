/*
 * Empty view model marked Obsolete, so any use of it raises a build warning.
 */
using System;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    [Obsolete]
    class ActivitiesMainViewModel
    {
        public ActivitiesMainViewModel()
        {
        }
    }
}
