/*
 * Releases the ledger view model's child action groups on teardown and offers a helper that turns
 * a string into compressed Base64 text. Cleanup works through each group in turn, then drops two
 * held references and hands off to the base class last. The compression helper encodes the text as
 * UTF-8, deflates it at the fastest level and Base64-encodes the resulting bytes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    public partial class LedgerViewModel : BaseScrollItem<LedgerCustomEntity>
    {
        /// <summary>
        /// Each group is checked for null because any of them may not exist yet. Each group has its
        /// own Cleanup called before Clear empties it.
        /// </summary>
        public override void Cleanup()
        {
            if (AddActions != null)
            {
                AddActions.Cleanup();
                AddActions.Clear();
            }
            if (VoucherActions != null)
            {
                VoucherActions.Cleanup();
                VoucherActions.Clear();
            }
            if (InvoiceActions != null)
            {
                InvoiceActions.Cleanup();
                InvoiceActions.Clear();
            }
            if (ManageVoucher != null)
            {
                ManageVoucher.Cleanup();
                ManageVoucher.Clear();
            }
            if (ViewActions != null)
            {
                ViewActions.Cleanup();
                ViewActions.Clear();
            }
            if (ReportActions != null)
            {
                ReportActions.Cleanup();
                ReportActions.Clear();
            }
            if (ImportActions != null)
            {
                ImportActions.Cleanup();
                ImportActions.Clear();
            }
            if (Actions != null)
            {
                // Actions is handled differently from the other groups: its items are cleaned
                // first, then the collection itself, and Clear is not called.
                Actions.CleanupItems();
                Actions.Cleanup();
            }
            if (PostBankFile != null)
            {
                PostBankFile.Cleanup();
                PostBankFile.Clear();
            }
            _parameterFromAP = null;
            VesselVoucherLineExcelRequest = null;
            // The base cleanup runs last, after every group above and both references have been
            // released.
            base.Cleanup();
        }

        private string CompressToMemoryStream(string uncompressedString)
        {
            byte[] compressedBytes;
            using (var inputStream = new MemoryStream(Encoding.UTF8.GetBytes(uncompressedString)))
            {
                using (var outputStream = new MemoryStream())
                {
                    // leaveOpen is true so that disposing the deflate stream, which writes its
                    // final compressed block, does not also close outputStream before ToArray
                    // reads it.
                    using (var deflateStream = new DeflateStream(outputStream, CompressionLevel.Fastest, true))
                    {
                        inputStream.CopyTo(deflateStream);
                    }
                    // ToArray is called only after the deflate stream's using block ends, so the
                    // bytes include the flushed final block.
                    compressedBytes = outputStream.ToArray();
                }
            }
            return Convert.ToBase64String(compressedBytes);
        }
    }
}
