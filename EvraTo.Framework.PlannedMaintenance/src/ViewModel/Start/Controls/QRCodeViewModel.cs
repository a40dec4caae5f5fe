/*
 * Builds one text block for a QR code from key/value pairs given at construction, one pair per
 * line, with each key written directly before its value.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Controls
{
    public class QRCodeViewModel : BaseViewModel
    {
        #region Members
        string _barcodeText;
        #endregion
        #region Public Properties
        public string BarCodeText
        {
            get
            {
                return _barcodeText;
            }

            set
            {
                Set(() => BarCodeText, ref _barcodeText, value);
            }
        }

        #endregion

        /* ========================================================================================================== */
        #region Constructor
        public QRCodeViewModel(INavigationContext context, Dictionary<string, string> qrCodeParameters) : base(context)
        {
            if (qrCodeParameters != null && qrCodeParameters.Any())
            {
                foreach (var parameter in qrCodeParameters)
                {
                    // BarCodeText starts null, and null joined with a string gives that string;
                    // e.g. {A:1, B:2} yields "A1", newline, "B2", newline.
                    BarCodeText = BarCodeText + parameter.Key + parameter.Value + Environment.NewLine;
                }
            }
            // Trim removes the trailing newline left by the loop; a null or empty dictionary
            // leaves BarCodeText null.
            if (!string.IsNullOrWhiteSpace(BarCodeText))
            {
                BarCodeText = BarCodeText.Trim();
            }
        }

        #endregion

    }
}
