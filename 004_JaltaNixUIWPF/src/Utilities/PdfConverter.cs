using System;
using System.IO;
using System.Runtime.InteropServices;

namespace JaltaNix.UI.WPF.Utilities
{
	/// <summary>
	/// Convierte un documento DOCX a PDF usando Microsoft Word vía COM.
	/// Requiere que Microsoft Word esté instalado en la máquina.
	/// </summary>
	public static class PdfConverter
	{
		private const int	WdFormatPdf = 17;

        /// <summary>
        /// Convierte un archivo DOCX a PDF usando Microsoft Word.
        /// Devuelve (true, rutaPdf) si la conversión fue exitosa, con el PDF en el mismo directorio,
        /// o (false, ruta DOCX) en caso contrario.
        /// </summary>
        public static (bool Success, string PdfPath) TryConvertToPdf(string docxFilePath)
        {
            // The PDF keeps the input's folder and base name, so "C:\docs\a.docx" becomes
            // "C:\docs\a.pdf".
            string pdfPath = Path.ChangeExtension(docxFilePath, ".pdf");

            try
            {
                Type word = Type.GetTypeFromProgID("Word.Application");
                // A null type means Word is not registered. The caller then gets the original path
                // back and can offer that file instead.
                if (word == null) return (false, docxFilePath);

                dynamic app = Activator.CreateInstance(word);
                try
                {
                    app.Visible       = false;
                    // With alerts off, a hidden Word instance raises no dialogs that nobody could
                    // answer.
                    app.DisplayAlerts = 0;

                    // The source opens read-only and stays off Word's recent files list.
                    dynamic doc = app.Documents.Open(docxFilePath, ReadOnly: true, AddToRecentFiles: false);
                    doc.SaveAs2(pdfPath, WdFormatPdf);
                    doc.Close(false);

                    return (true, pdfPath);
                }
                finally
                {
                    app.Quit(false);
                    Marshal.ReleaseComObject(app);
                }
            }
            catch
            {
                // Any failure, including a COM error partway through, is reported as failure with
                // the original path rather than thrown.
                return (false, docxFilePath);
            }
        }

        /// <summary>
        /// Convierte los bytes de un DOCX a PDF dejando el resultado escrito en
        /// <paramref name="outputPdfPath"/>. Lanza excepción si Word no está disponible
        /// o si ocurre cualquier error durante la conversión.
        /// </summary>
        public static void ConvertToPdf(byte[] docxBytes, string outputPdfPath)
        {
            // A fresh GUID name keeps concurrent calls from sharing a temporary file.
            string tempDocxPath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.docx");
            try
            {
                File.WriteAllBytes(tempDocxPath, docxBytes);
                var wordType = Type.GetTypeFromProgID("Word.Application")
                    ?? throw new InvalidOperationException("Microsoft Word no está instalado. Es necesario para generar el PDF.");

                dynamic wordApp = Activator.CreateInstance(wordType);
                try
                {
                    wordApp.Visible       = false;
                    wordApp.DisplayAlerts = 0;
                    dynamic doc = wordApp.Documents.Open(tempDocxPath, ReadOnly: true, AddToRecentFiles: false);
                    doc.SaveAs2(outputPdfPath, WdFormatPdf);
                    doc.Close(false);
                }
                finally
                {
                    wordApp.Quit(false);
                    Marshal.ReleaseComObject(wordApp);
                }
            }
            finally
            {
                // The temporary DOCX is removed on success and on failure, and any exception still
                // reaches the caller.
                if (File.Exists(tempDocxPath)) File.Delete(tempDocxPath);
            }
        }

		/// <summary>
		/// Convierte los bytes de un DOCX a PDF usando Microsoft Word.
		/// Devuelve (true, rutaPdf) si la conversión tuvo éxito, o (false, ruta DOCX) si Word
		/// no está disponible. El llamador es responsable de borrar los archivos temporales.
		/// </summary>
		public static (bool Success, string PdfPath) TryConvertToPdf(byte[] docxBytes, string baseName)
        {
            // The temp name comes only from baseName, so two calls with the same baseName write
            // the same file. On success the PDF is written next to it.
            string tempDocxPath = Path.Combine(Path.GetTempPath(), baseName + ".docx");
            File.WriteAllBytes(tempDocxPath, docxBytes);
            return TryConvertToPdf(tempDocxPath);
        }
	}
}
