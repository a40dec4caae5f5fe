/*
 * Holds one editable row of crew rank, nationality and expected wage, and raises property-change
 * notifications through Set. Only wage edits mark the row dirty, and only after
 * IsStartMarkingDirty has been turned on.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpectedWagesMaintainer
{
    public class ProtoExpectedWagesViewModel : BaseViewModel
    {
        private string _crewRank;
        private string _crewNationality;
        private double _expectedWages;

        private bool _isStartMarkingDirty;

        public string CrewRank
        {
            get { return _crewRank; }
            set
            {
                Set(() => CrewRank, ref _crewRank, value);
            }
        }

        public string CrewNationality
        {
            get { return _crewNationality; }
            set
            {
                Set(() => CrewNationality, ref _crewNationality, value);
            }
        }
        
        public double ExpectedWages
        {
            get { return _expectedWages; }
            set
            {
                 Set(() => ExpectedWages, ref _expectedWages, value);
                // AddIsDirty is called whenever the flag is on, even if Set found the value
                // unchanged. Wages set during loading, before the flag is true, leave the row
                // clean.
                if (this.IsStartMarkingDirty)
                {
                    AddIsDirty();
                }
            }
        }

        public bool IsStartMarkingDirty
        {
            get { return _isStartMarkingDirty; }
            set
            {
                Set(() => IsStartMarkingDirty, ref _isStartMarkingDirty, value);
            }
        }
    }
}
