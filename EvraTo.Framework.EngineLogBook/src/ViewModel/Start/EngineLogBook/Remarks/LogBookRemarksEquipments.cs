/*
 * Represents one equipment tab inside a default-remarks time slot: a tab name and the component
 * rows listed under it. LogBookRemarksViewModel creates it with TabName set and fills
 * ListOfComponentsGroupData in a later pass, and LogBookRemarksTimeSlot.Cleanup calls its Cleanup.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks
{
    public class LogBookRemarksEquipments : BaseViewModel
    {
        private string _tabName;

        public string TabName
        {
            get { return _tabName; }
            set { Set(() => TabName, ref _tabName, value); }
        }

        private List<LogBookRemarksComponentsGroupData> _listOfComponentsGroupData;

        public List<LogBookRemarksComponentsGroupData> ListOfComponentsGroupData
        {
            get { return _listOfComponentsGroupData; }
            set { Set(() => ListOfComponentsGroupData, ref _listOfComponentsGroupData, value); }
        }

        public LogBookRemarksEquipments(INavigationContext navigationContext) : base(navigationContext)
        {



        }

        public override void Cleanup()
        {
            // The list stays null until GetEngineLogBookDefaultRemarks assigns it, hence the
            // guard; each row is cleaned up before the list is emptied and dropped, and the base
            // cleanup runs last.
            if(_listOfComponentsGroupData != null)
            {
                _listOfComponentsGroupData.ForEach(x => x.Cleanup());
                _listOfComponentsGroupData.Clear();
                _listOfComponentsGroupData = null;
            }

            base.Cleanup();
        }

    }
}
