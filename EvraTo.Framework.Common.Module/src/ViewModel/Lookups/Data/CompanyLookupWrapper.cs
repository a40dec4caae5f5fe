/*
 * Wraps a company search result for a lookup list and adds a drag title. It also adds a
 * traffic-light status and a message for a management end date that has been reached. Both date
 * properties compare calendar dates only, using the local clock at read time.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class CompanyLookupWrapper :  CompanySearchResponseViewModel, IDragData
    {
        public CompanyLookupWrapper(INavigationContext context, CompanySearchResponse entity)
            : base(entity, context)
        {
        }

        #region Properties

        public KPI ManagementEndDateStatus
        {
            get
            {
                // Red when the end date is today or earlier. An end date of yesterday gives -1
                // days and today gives 0, both Red. Tomorrow gives 1 and stays None, and a missing
                // date is None.
                if (ManagementEndDate.HasValue ? ManagementEndDate.Value.Date.Subtract(DateTime.Now.Date).Days <= 0 : false)
                {
                    return KPI.Red;
                }
                return KPI.None;
            }
        }

        public string ManagementEndDateDescription
        {
            get
            {
                if (ManagementEndDateStatus == KPI.Red)
                {
                    // Reading Value is safe because Red is only returned when ManagementEndDate
                    // has a value. The count is days past the end, so a date that ended three days
                    // ago passes 3.
                    return string.Format(Messages.ManagementEndDateOverMessage(DateTime.Now.Date.Subtract(ManagementEndDate.Value.Date).Days));
                }
                else
                {
                    return null;
                }
            }
        }

        public string DragTitle
        {
            get
            {
                return CompanyName;
            }
        }

        #endregion Properties
    }
}
