using System;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input
{
    /// <summary>
    /// A report parameter that takes the current date: hidden, as the value comes from the clock and
    /// not from input.
    /// </summary>
    public partial class ReportCurrentDate : ReportInput
    {
        public ReportCurrentDate(ReportParameter entity, INavigationContext context, Action raiseCommandChange)
            : base(entity, context, raiseCommandChange, null, default(DateTime))
        {
            this.IsVisible = false;
            this.SetValuesForBasicDataType(DateTime.Now);
        }
    }
}
