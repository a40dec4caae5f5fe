/*
 * Groups the default remarks of one time slot: the display text that identifies the slot and the
 * equipment tabs beneath it. It is the top level of the tree that LogBookRemarksViewModel builds,
 * and it is the object matched by display text when the noted-condition dialog is opened.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks
{
    public class LogBookRemarksTimeSlot : BaseViewModel
    {
        private string _timeSlotDisplayText;

        public string TimeSlotDisplayText
        {
            get { return _timeSlotDisplayText; }
            set { Set(() => TimeSlotDisplayText, ref _timeSlotDisplayText, value); }
        }

        private List<LogBookRemarksEquipments> _listOfEquipments;

        public List<LogBookRemarksEquipments> ListOfEquipments
        {
            get { return _listOfEquipments; }
            set { Set(() => ListOfEquipments, ref _listOfEquipments, value); }
        }

        public LogBookRemarksTimeSlot(INavigationContext navigationContext) : base(navigationContext)
        {



        }

        public override void Cleanup()
        {
            // Cleanup cascades down the tree: each equipment cleans up its own component rows
            // before this list is cleared and set to null.
            if(_listOfEquipments != null)
            {
                _listOfEquipments.ForEach(x => x.Cleanup());
                _listOfEquipments.Clear();
                _listOfEquipments = null;
            }

            base.Cleanup();
        }

    }
}
