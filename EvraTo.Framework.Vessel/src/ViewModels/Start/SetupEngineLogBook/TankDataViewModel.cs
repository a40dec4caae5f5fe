/*
 * Holds one entry in a tank-name list: a numbered prompt label (`TankLabel`) and the name the user
 * enters (`TankName`). The constructor chooses the label from the tank kind and an optional custom
 * prefix.
 */
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public class TankDataViewModel : Framework.Common.ViewModel.BaseViewModel
    {
        private int _labelCount;

        private string _tankLabel;

        private string _tankName;

        public int LabelCount
        {
            get { return _labelCount; }
            set { this.Set(() => LabelCount, ref _labelCount, value); }
        }

        public string TankLabel
        {
            get { return _tankLabel; }
            set { this.Set(() => TankLabel, ref _tankLabel, value); }
        }

        public string TankName
        {
            get { return _tankName; }
            set { this.Set(() => TankName, ref _tankName, value); }
        }

        public TankDataViewModel(INavigationContext context, bool isMarpol, string label, int tankCountLabel) : base(context)
        {
            this.LabelCount = tankCountLabel;
            // Example with `tankCountLabel` 3. A marpol tank gives "Name of Marpol Tank No. 3" and
            // ignores `label`. A non-marpol tank with a null or empty label gives "Name of F.W.
            // Tank No. 3". Label "Sludge" gives "Sludge 3".
            if (isMarpol)
            {
                TankLabel = "Name of Marpol Tank No. "+ tankCountLabel;
            }
            else
            {
                if (string.IsNullOrEmpty(label))
                {
                    this.TankLabel = "Name of F.W. Tank No. " + tankCountLabel;
                }
                else
                {
                    this.TankLabel = label + " " + tankCountLabel;
                }
            }
        }
    }
}
