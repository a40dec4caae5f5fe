/*
 * Wraps a ChangeLogResponse entity and passes LogCreatedDate through to it; without an entity the
 * getter yields default(DateTime) and the setter does nothing. The constructor delegates to the
 * three-argument overload with true, then raises UpdatedOnDate's change notification so bindings
 * re-read it once construction finishes.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew.Generated
{
    /// <summary>
    /// ChangeLogResponseViewModel wraps Model ChangeLogResponse with indicate-changes, validation.
    /// </summary>
    public partial class ChangeLogResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.DataServiceContracts.Custom.Crew.ChangeLogResponse>
    {
        public DateTime LogCreatedDate { get { return (this.Entity == null) ? default(DateTime) : this.Entity.LogCreatedDate; } set { if(this.Entity != null) { if(!Object.Equals(this.Entity.LogCreatedDate, value)) {this.Entity.LogCreatedDate = value;this.AddConditionalIsDirty(); }this.RaisePropertyChanged(() => LogCreatedDate); } } }

        public ChangeLogResponseViewModel(EvraTo.Framework.Common.DataServiceContracts.Custom.Crew.ChangeLogResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : this(entity, context, true)
        {
            // Your own code
            #region KeepExempt:o3FGtAln8x1eBl0ZBn9fNfFn5req
			this.RaisePropertyChanged(() => UpdatedOnDate);
            #endregion
        }
    }
}
