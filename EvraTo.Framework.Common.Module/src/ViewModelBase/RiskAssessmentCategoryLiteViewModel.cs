/*
 * Wraps a lightweight risk assessment category for grid rows, exposing IsInternalCategory as the
 * second, 310-wide, searchable column with change tracking that writes through to the entity.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Table;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for Category required for Grid Row
    /// </summary>
    public partial class RiskAssessmentCategoryLiteViewModel : BaseEntityWrapper<RiskAssessmentCategoryLite>
    {
        /// <summary>
        /// Is Internal Category
        /// </summary>
        [TableColumnDisplay(ColumnOrder = 2, InitialWidth = 310, AddSearchFilter = true)]
        public bool? IsInternalCategory
        {
            get { return this.Entity?.IsInternalCategory; }
            set
            {
                if (Entity != null)
                {
                    // Null, false and true are three distinct states here: null to false counts as
                    // a change and calls AddConditionalIsDirty, null to null does not.
                    if (!this.Entity.IsInternalCategory.Equals(value))
                    {
                        this.Entity.IsInternalCategory = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsInternalCategory);
                }
            }
        }
    }
}
