/*
 * Observable row for a single debit/credit entry in which setting some properties also sets
 * others. Assigning DrAccount forces Draux to 3, assigning CrAccount forces Craux to 2, and
 * assigning OriginalAmt copies it into FunctionalAmount. Because these follow-on writes happen on
 * every assignment, an aux or functional value set by hand is overwritten whenever its account or
 * original amount is assigned afterwards. Set the account or amount first, then adjust the
 * dependent value.
 */
using System;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Ledger.Model
{
    /// <summary>
    /// This model is set for testing data entry (it will not used in production as function/stored procedure is being used for data entry)
    /// </summary>
    public class LedgerDataEntry : ObservableObject
    {
        private DateTime? dateAndTime;
        private bool enable;
        private string drAccount;
        private int draux;
        private string crAccount;
        private int craux;
        private int originalAmt;
        private string configurationData;
        private double functionalAmount;
        private string _ref;
        private string text;
        private string attachment;
        private string rr;

        public DateTime?
            DateAndTime
        {
            get { return dateAndTime; }
            set
            {
                Set(() => DateAndTime, ref dateAndTime, value);
            }
        }

        public bool
            Enable
        {
            get { return enable; }
            set { Set(() => Enable, ref enable, value); }
        }

        public string
            DrAccount
        {
            get { return drAccount; }
            set
            {
                Set(() => DrAccount, ref drAccount, value);
                // Runs after Set whether or not the account actually changed, so reassigning the
                // same account still resets Draux.
                SetDraux();
            }
        }
        private void SetDraux()
        {
            Draux = 3;
        }

        public int
            Draux
        {
            get { return draux; }
            set { Set(() => Draux, ref draux, value); }
        }

        public string
            CrAccount
        {
            get { return crAccount; }
            set
            {
                Set(() => CrAccount, ref crAccount, value);
                // As on the debit side, this runs on every assignment and resets Craux even when
                // the account is unchanged.
                SetCraux();
            }
        }
        private void SetCraux()
        {
            Craux = 2;
        }

        public int
            Craux
        {
            get { return craux; }
            set { Set(() => Craux, ref craux, value); }
        }

        public int
            OriginalAmt
        {
            get { return originalAmt; }
            set
            {
                Set(() => OriginalAmt, ref originalAmt, value);
                UpdateFunctional();
            }
        }

        private void UpdateFunctional()
        {
            // Copies the whole-number original amount straight into the double with no rate
            // applied, so OriginalAmt 150 gives FunctionalAmount 150.0.
            FunctionalAmount = OriginalAmt;
        }

        public string
            ConfigurationDataObject
        {
            // ConfigurationDataObject reads and writes the configurationData field; the names
            // differ but they hold one value.
            get { return configurationData; }
            set { Set(() => ConfigurationDataObject, ref configurationData, value); }
        }
        public double
            FunctionalAmount
        {
            get { return functionalAmount; }
            set { Set(() => FunctionalAmount, ref functionalAmount, value); }
        }
        public string
            Ref
        {
            get { return _ref; }
            set
            {
                Set(() => Ref, ref _ref, value);
            }

        }
        public string
            Text
        {
            get { return text; }
            set { Set(() => Text, ref text, value); }
        }
        public string
            Attachment
        {
            get { return attachment; }
            set { Set(() => Attachment, ref attachment, value); }
        }
        public string Rr
        {
            get { return rr; }
            set { Set(() => Rr, ref rr, value); }
        }
    }
}
