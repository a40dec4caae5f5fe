/*
 * Merges several PDF files into one with Spire.Pdf and saves the result at a path chosen by the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Spire.Pdf;
using Spire.Pdf.Annotations;
using Spire.Pdf.Annotations.Appearance;
using Spire.Pdf.Fields;
using Spire.Pdf.Graphics;
using Spire.Pdf.Tables;
using Spire.Pdf.General;

namespace EvraTo.Framework.Common.Module.Helper.Data
{
    public static class MergePDFHelper
    {
        /// <summary>
        /// The input paths are passed to MergeFiles in list order, and the merged document is saved
        /// as a PDF at mergedFilePath.
        /// </summary>
        public static string GetMregedPDF(List<string> pdfFilesPathToMerge, string mergedFilePath)
        {
            // Any exception, for example from a missing input file, is caught and discarded, and
            // doc.Close is then skipped. The path is returned either way, so only checking the
            // file shows whether the merge succeeded.
            try
            {
                PdfDocumentBase doc = PdfDocument.MergeFiles(pdfFilesPathToMerge.ToArray());
                doc.Save(mergedFilePath, Spire.Pdf.FileFormat.PDF);
                doc.Close();
            }
            catch (Exception)
            {
            }

            return mergedFilePath;
        }
    }
}
