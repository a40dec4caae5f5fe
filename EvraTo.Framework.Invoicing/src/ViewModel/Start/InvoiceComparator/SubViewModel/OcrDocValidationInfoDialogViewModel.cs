/*
 * Holds the OCR document validation details a dialog shows. Each refresh takes them from a
 * dictionary navigation parameter, and cleanup releases them.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

#nullable enable
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel;

public class OcrDocValidationInfoDialogViewModel : BaseNavigationViewModel
{
    #region Properties

    private OCRDocumentValidationDetails? _dataList = default;
    /// <summary>
    /// Gets or sets the OCR document validation details.
    /// </summary>
    public OCRDocumentValidationDetails? DataList
    {
        get => _dataList;
        set => Set(() => DataList, ref _dataList, value);
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="OcrDocValidationInfoDialogViewModel"/> class.
    /// </summary>
    public OcrDocValidationInfoDialogViewModel() : base("OCR Document Validation Info", "OCR Document Validation Info", icon: null)
    {
    }

    #endregion

    #region Methods

    protected override void Refresh(object parameter)
    {
        // Any parameter that is not such a dictionary leaves DataList as it was.
        if (parameter != null && parameter is Dictionary<string, object>)
        {
            Dictionary<string, object> param = parameter as Dictionary<string, object>;
            // The key must be present or the indexer throws KeyNotFoundException; a value of
            // another type sets DataList to null.
            DataList = param["Ocr Validation Detail"] as OCRDocumentValidationDetails;
        }

        base.Refresh(parameter);
    }

    /// <summary>
    /// Cleanup of the subscriptions and resources
    /// </summary>
    public override void Cleanup()
    {
        if (this._dataList != null)
        {
            // Writing the field directly raises no change notification for DataList.
            this._dataList = null;
        }

        base.Cleanup();
    }
    #endregion

}
