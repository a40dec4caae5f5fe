/*
 * Binds two nullable fields of the wrapped spare detail, DeletedOn and RemainingOnBoard, as table
 * columns; each setter writes through to the entity, calls AddConditionalIsDirty only on a real
 * change, then raises change notification.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Table;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RetrieveSpareDetailViewModel : BaseEntityWrapper<RetrieveSpareDetail>
    {
        #region Public Properties

        [TableColumnDisplay(IsDateTime = true, InitialWidth = 100)]
        public DateTime? DeletedOn
        {
            get
            {
                // Returns null both when no entity is wrapped and when the entity's own date is
                // unset, so callers can't tell those apart here.
                return this.Entity?.DeletedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!this.Entity.DeletedOn.Equals(value))
                    {
                        this.Entity.DeletedOn = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DeletedOn);
                }
            }
        }

        [TableColumnDisplay(IsNumeric = true, InitialWidth = 100)]
        public int? RemainingOnBoard
        {
            get
            {
                return this.Entity?.RemainingOnBoard;
            }
            set
            {
                if (Entity != null)
                {
                    // Nullable equality treats null and null as equal, so assigning null to an
                    // empty count leaves dirty state untouched, while going from null to 5 calls
                    // AddConditionalIsDirty.
                    if (!this.Entity.RemainingOnBoard.Equals(value))
                    {
                        this.Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }

        #endregion
    }
}
