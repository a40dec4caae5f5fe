/*
 * Shows a list of engine parameter entries that were passed in through navigation and flagged as
 * invalid or missing. Refresh reads the list from the navigation dictionary, subscribes to the
 * view's Closed event and then runs the base refresh. Closing the view sends a messenger
 * notification. Cleanup empties and drops the list before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Model.Menu;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class InvalidEngineDetailsViewModel : BaseNavigationViewModel
    {
        private List<InvalidEngineParameterDetails> _engineDetailList;

        public List<InvalidEngineParameterDetails> EngineDetailList
        {
            get => _engineDetailList;
            set => Set(() => EngineDetailList, ref _engineDetailList, value);
        }

        public InvalidEngineDetailsViewModel()
            : base("Invalid / Missing Engine Details", "Invalid / Missing Engine Details")
        {

        }

        protected override void Refresh(object parameter)
        {
           
            var dictParameter = parameter as Dictionary<string, object>;
            // The parameter must be a Dictionary<string, object> that contains the
            // "EngineDetailList" key. The pattern match rejects null or any other type and leaves
            // EngineDetailList unchanged.
            if (dictParameter["EngineDetailList"] is List<InvalidEngineParameterDetails> engineDetailList)
            {
                // An empty list is ignored, so the property keeps its previous value, which is
                // null the first time.
                if (engineDetailList != null && engineDetailList.Any())
                {
                    // The caller's list instance is stored by reference, not copied.
                    EngineDetailList = engineDetailList;                                              
                }
            }

            this.Closed += InvalidGeneratorParameter_Closed;         

            //Do this last
            base.Refresh(parameter);
        }

        private void InvalidGeneratorParameter_Closed(object sender, EventArgs e)
        {
            // The payload is an empty string, and only receivers registered on this token string
            // get the message.
            Messenger.Default.Send(string.Empty, "PreviousValidMainGeneratorToken");
        }

        public override void Cleanup()
        {
            if (EngineDetailList != null)
            {
                // Clear also empties the list object that the caller put in the navigation
                // dictionary, because that same instance is stored here.
                EngineDetailList.Clear();
                EngineDetailList = null;
            }
            base.Cleanup();
        }
    }
}
