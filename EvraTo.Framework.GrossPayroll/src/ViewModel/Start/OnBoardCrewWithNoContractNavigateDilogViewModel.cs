/*
 * Supplies the data for a dialog listing crew on board a vessel, each row carrying department,
 * rank, nationality, sign-on and due-relief dates and a days-left count. The constructor fills
 * fixed vessel details, while the crew list is built only when the navigation base calls Refresh
 * with a vessel name. Refresh stores that name first and then rebuilds the list, so the build
 * always sees the current name. Every property raises change notification through the inherited
 * Set, and Cleanup releases the selected contract and the list before handing over to the base.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using Telerik.Windows.Controls;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Unity;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class OnBoardCrewWithNoContractNavigateDilogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Backing fields for the vessel header; InitialiseVesselDetails writes them once during
        /// construction and nothing else in this class changes them.
        /// </summary>
        private int _imo;
        private string _type;
        private DateTime _builtDate;
        private string _age;
        private string _status;
        private CrewContractDetails _crewContract;
        private SpecialisedObservableCollection<CrewContractDetails> _crewDetailsList;
        private string _vesselName;

        /// <summary>
        /// Each setter stores through the inherited Set so bound views receive a property-changed
        /// notification; assigning a field directly, as Cleanup does, raises none.
        /// </summary>
        public int IMO { get { return _imo; } set { Set(() => IMO, ref _imo, value); } }
        public string Type { get { return _type; } set { Set(() => Type, ref _type, value); } } 
        public DateTime BuiltDate { get { return _builtDate; } set { Set(() => BuiltDate, ref _builtDate, value); } }
        public string Age { get { return _age; } set { Set(() => Age, ref _age, value); } }
        public string Status { get { return _status; } set { Set(() => Status, ref _status, value); } }
        public CrewContractDetails CrewContract { get { return _crewContract; } set { Set(() => CrewContract, ref _crewContract, value); } }
        /// <summary>
        /// Holds null from construction until the first Refresh, so bindings to it must tolerate
        /// null; each Refresh replaces the whole collection rather than editing it.
        /// </summary>
        public SpecialisedObservableCollection<CrewContractDetails> CrewDetailsList { get { return _crewDetailsList; } set { Set(() => CrewDetailsList, ref _crewDetailsList, value); } }
        /// <summary>
        /// Setting VesselName alone does not rebuild CrewDetailsList; only Refresh pairs the two.
        /// </summary>
        public string VesselName { get { return _vesselName; } set { Set(() => VesselName, ref _vesselName, value); } }

        /// <summary>
        /// Only the vessel header is filled here; the crew list waits for Refresh.
        /// </summary>
        public OnBoardCrewWithNoContractNavigateDilogViewModel() : base("Onboard Crew With No Contract", "", null)
        {
            InitialiseVesselDetails();
        }

        private void InitialiseVesselDetails()
        {
            // Age is fixed text and is not derived from BuiltDate, which takes the moment of
            // construction, so the two never agree by calculation.
            Age = "10 years";
            BuiltDate = DateTime.Now;
            IMO = 948803;
            Type = "Container > 3500 TEU";
            Status = "In Management";
        }

        /// <summary>
        /// Builds a fresh list for the current VesselName by picking one of three branches with
        /// exact string comparison; any other name, including null, leaves the new list empty.
        /// </summary>
        private void InitialiseCrewDetailsList()
        {
            // A new instance each time means the view is notified of a replaced collection, and
            // rows from a previous vessel are never carried over.
            CrewDetailsList = new SpecialisedObservableCollection<CrewContractDetails>();
            // String == compares ordinally and case-sensitively, so a name differing only in case
            // or by a trailing space falls through to the empty list.
            if (VesselName == "Champion Princess")
            {
                CrewDetailsList.Clear();
                // This branch adds sixteen rows, several repeating the same values; DueRelief and
                // SignOn take the current time when the row is built, so they change on every
                // Refresh while DaysLeft stays at its fixed number.
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "DOE, JOHN ALAN", Dept = "Deck", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Master", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -304 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "Brown, Mark Henry", Dept = "Deck", DueRelief = DateTime.Now, Ext = "O D", Nat = "GBR", Notes = "", Rank = "1st Officer", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -107 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "ROE, Ravi Prakash", Rank = "Electrical Officer", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Dept = "Engg", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -194 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "MOE, SURESHRAO", Dept = "Engg", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Fitter", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -133 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "DOE, JOHN ALAN", Dept = "Deck", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Master", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -304 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "Brown, Mark Henry", Dept = "Deck", DueRelief = DateTime.Now, Ext = "O D", Nat = "GBR", Notes = "", Rank = "1st Officer", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -107 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "ROE, Ravi Prakash", Rank = "Electrical Officer", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Dept = "Engg", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -194 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "MOE, SURESHRAO", Dept = "Engg", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Fitter", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -133 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "DOE, JOHN ALAN", Dept = "Deck", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Master", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -304 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "Brown, Mark Henry", Dept = "Deck", DueRelief = DateTime.Now, Ext = "O D", Nat = "GBR", Notes = "", Rank = "1st Officer", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -107 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "ROE, Ravi Prakash", Rank = "Electrical Officer", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Dept = "Engg", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -194 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "MOE, SURESHRAO", Dept = "Engg", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Fitter", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -133 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "MOE, SURESHRAO", Dept = "Engg", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Fitter", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -133 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "MOE, SURESHRAO", Dept = "Engg", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Fitter", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -133 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "MOE, SURESHRAO", Dept = "Engg", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Fitter", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -133 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "MOE, SURESHRAO", Dept = "Engg", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Fitter", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -133 });
            }
            else if (VesselName == "ALICE I")
            {
                CrewDetailsList.Clear();
                // Three rows, identical in content to the first three rows of the first branch.
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "DOE, JOHN ALAN", Dept = "Deck", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Master", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -304 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "Brown, Mark Henry", Dept = "Deck", DueRelief = DateTime.Now, Ext = "O D", Nat = "GBR", Notes = "", Rank = "1st Officer", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -107 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "ROE, Ravi Prakash", Rank = "Electrical Officer", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Dept = "Engg", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -194 });
            }
            else if (VesselName == "Champion Prince")
            {
                CrewDetailsList.Clear();
                // Same three rows as the previous branch, so these two names produce equal lists.
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "DOE, JOHN ALAN", Dept = "Deck", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Rank = "Master", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -304 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "Brown, Mark Henry", Dept = "Deck", DueRelief = DateTime.Now, Ext = "O D", Nat = "GBR", Notes = "", Rank = "1st Officer", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -107 });
                CrewDetailsList.Add(new CrewContractDetails() { CrewName = "ROE, Ravi Prakash", Rank = "Electrical Officer", DueRelief = DateTime.Now, Ext = "O D", Nat = "IND", Notes = "", Dept = "Engg", Reliever = "", SignOn = DateTime.Now, Status = "", DaysLeft = -194 });
            }
        }

        /// <summary>
        /// A parameter that is not a string becomes null through the as cast, which then matches no
        /// branch and yields an empty list rather than an exception; VesselName is assigned before
        /// the build because the build reads it.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            VesselName = parameter as string;
            InitialiseCrewDetailsList();
        }

        public override void Cleanup()
        {
            // Fields are cleared directly, bypassing Set, so no change notifications are raised
            // during cleanup.
            if (_crewContract != null)
            {
                _crewContract.Cleanup();
                _crewContract = null;
            }

            if (_crewDetailsList != null)
            {
                // Cleanup on the collection runs before Clear, and the field is nulled afterwards
                // so a second Cleanup call skips this block.
                _crewDetailsList.Cleanup();
                _crewDetailsList.Clear();
                _crewDetailsList = null;
            }

            // The base runs last, after this class has released its own state.
            base.Cleanup();
        }
    }
}
