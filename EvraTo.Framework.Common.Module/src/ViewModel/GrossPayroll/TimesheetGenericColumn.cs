/*
 * A timesheet grid column that holds a pay-scale value and copies it into the parent view model's
 * entity. Setting PayScaleValue adds a CrewTimesheetPayscaleDetail entry keyed by this column's
 * Identifier, or updates the existing one, but only once the parent is loaded. Cleanup also cleans
 * up the parent.
 */
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Controls;


namespace EvraTo.Framework.Common.Module.ViewModel.GrossPayroll
{
   public class TimesheetGenericColumn : GenericColumn
    {
        public TimesheetGenericColumn(EvraTo.Framework.Common.Services.INavigationContext navigationContext, CrewTimesheetTrackerDetailsViewModel parent)
            : base(navigationContext)
        {
            _parent = parent;
        }

        private CrewTimesheetTrackerDetailsViewModel _parent;
        private decimal? _payScaleValue;
        public decimal? PayScaleValue
        {
            get { return _payScaleValue; }
            set
            {
                // OnPayScaleChanged runs on every set, even when Set finds the value unchanged.
                Set(() => PayScaleValue, ref _payScaleValue, value);
                OnPayScaleChanged();
            }
        }
        private string _cellStyle;

        public string CellStyle
        {
            get { return _cellStyle; }
            set { Set(() => CellStyle, ref _cellStyle, value); }
        }

        private void OnPayScaleChanged()
        {
            // The detail list is created on first use, even before the parent is loaded.
            if (_parent != null && _parent.Entity != null && _parent.Entity.CrewPayscaleDetail == null)
            {
                _parent.Entity.CrewPayscaleDetail = new System.Collections.Generic.List<Contracts.Custom.ZENNOZA.CrewTimesheetPayscaleDetail>();
            }
            // Adds an entry only when none has this column's Identifier, using the header as the
            // pay-scale name and the parent's PtsId.
            if (_parent != null && _parent.Entity != null && _parent.Entity.CrewPayscaleDetail != null && _parent.Entity.CrewPayscaleDetail.Any(x => x.PsnId == Identifier) == false && _parent.IsLoaded)
            {
                _parent.Entity.CrewPayscaleDetail.Add(new Contracts.Custom.ZENNOZA.CrewTimesheetPayscaleDetail() { PsnId = Identifier, PayscaleName = Header, PayscaleValue = PayScaleValue ,PtsId=_parent.PtsId,PspCancelled=false});
            }
            if (_parent != null && _parent.Entity != null && _parent.Entity.CrewPayscaleDetail != null && _parent.Entity.CrewPayscaleDetail.Any(x => x.PsnId == Identifier) == true && _parent.IsLoaded)
            {
                // The assignment runs inside Select, and FirstOrDefault enumerates only the first
                // match, so only the first entry with this PsnId is updated.
                _parent.Entity.CrewPayscaleDetail.Where(x => x.PsnId == Identifier).Select(x => x.PayscaleValue = PayScaleValue).FirstOrDefault();
            }
        }

        public override void Cleanup()
        {
            if (_parent != null)
            {
                // Cleaning up the column cleans up the parent view model too.
                _parent.Cleanup();
                _parent = null;
            }
        }
    }
}
