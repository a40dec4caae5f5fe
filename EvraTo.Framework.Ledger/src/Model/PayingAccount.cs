/*
 * A bindable holder for an account code, a description and an integer Aux value. Each setter goes
 * through MvvmLight's Set, which stores the value and raises PropertyChanged only when it differs
 * from the current one.
 */
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Ledger.Model
{
    public class PayingAccount : ObservableObject
    {
        private string postTypeAccCode;

        public string PostTypeAccCode
        {
            get { return postTypeAccCode; }
            set { Set(() => this.PostTypeAccCode, ref postTypeAccCode, value); }
        }

        private string chd_Desc;

        public string CHD_Desc
        {
            get { return chd_Desc; }
            set { Set(() => this.CHD_Desc, ref chd_Desc, value); }
        }
        private int aux;

        public int Aux
        {
            get { return aux; }
            set { Set(() => this.Aux, ref aux, value); }
        }

    }
}
