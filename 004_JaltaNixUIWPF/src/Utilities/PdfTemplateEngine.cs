using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.IO;

namespace JaltaNix.UI.WPF.Utilities
{
    /// <summary>
    /// Rellena un formulario rellenable PDF asignando a cada campo de texto del
    /// AcroForm el valor que le corresponde por nombre en el diccionario.
    ///
    /// Uso de PdfSharp:
    ///   PdfDocument  → handle del documento PDF
    ///   PdfArray     → arrai de /Fields de AcroForm
    ///   PdfDictionary→ cada campo individual del arrai
    ///   PdfReference → referencia a objetos indirectos que contienen los campos
    /// </summary>
    public static class PdfTemplateEngine
    {
        /// <summary>
        /// Abre un PDF con campos AcroForm, sustitúe os valores dos campos por nome cos valores
        /// correspondentes (placeholders) e devolve o PDF resultante como byte[].
        /// </summary>
        public static byte[] Fill(byte[] templateBytes, Dictionary<string, string> placeholders)
        {
            // Each temp file gets its own GUID so concurrent fills never collide. Both files are
            // deleted in the finally block.
            string tempIn  = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.pdf");
            string tempOut = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}_filled.pdf");
            try
            {
                File.WriteAllBytes(tempIn, templateBytes);
                // Modify mode is required so the edited document can be saved.
                using (PdfDocument document = PdfReader.Open(tempIn, PdfDocumentOpenMode.Modify))
                {
                    PdfDictionary acroForm = ResolveAcroForm(document);
                    // A PDF with no AcroForm is still saved and returned, with no fields changed.
                    if (acroForm != null)
                    {
                        PdfArray fields = acroForm.Elements.GetObject("/Fields") as PdfArray;
                        if (fields != null)
                            FillFieldsArray(fields, placeholders);

                        // Only /V is written, not appearance streams. This flag asks viewers to
                        // redraw fields from their values, and it is set even when /Fields is
                        // absent.
                        acroForm.Elements.SetBoolean("/NeedsAppearances", true);
                    }
                    document.Save(tempOut);
                }
                // The output is read only after the document is disposed.
                return File.ReadAllBytes(tempOut);
            }
            finally
            {
                if (File.Exists(tempIn))  File.Delete(tempIn);
                if (File.Exists(tempOut)) File.Delete(tempOut);
            }
        }

        // ──────────────────────────────────────────────────────────────────────
        // Helpers
        // ──────────────────────────────────────────────────────────────────────

        private static PdfDictionary ResolveAcroForm(PdfDocument document)
        {
            // The catalog entry may be a direct dictionary or an indirect reference, so it is
            // resolved either way.
            PdfItem item = document.Internals.Catalog.Elements["/AcroForm"];
            return ResolveDictionary(item);
        }

        /// <summary>
        /// Percorre recursivamente un arrai /Fields, substituíndo o valor de cada campo
        /// (/V) cara ao placeholder correspondiente se existe no dicionario.
        /// </summary>
        private static void FillFieldsArray(PdfArray fields, Dictionary<string, string> placeholders)
        {
            foreach (PdfItem item in fields.Elements)
            {
                PdfDictionary field = ResolveDictionary(item);
                // Entries that do not resolve to a dictionary are skipped.
                if (field == null) continue;

                string name = field.Elements.GetString("/T");
                // Matching uses the field's own partial name (/T), not the dotted full name, with
                // the caller's dictionary comparer. A null value is written as an empty string.
                if (name != null && placeholders.TryGetValue(name, out string value))
                    field.Elements.SetString("/V", value ?? string.Empty);

                // Campos pueden tener hijos (/Kids) en la estructura AcroForm
                PdfArray kids = field.Elements.GetObject("/Kids") as PdfArray;
                // Children are visited after the parent, so a parent and a child with the same
                // partial name both receive the value. Kids without /T are left unchanged.
                if (kids != null)
                    FillFieldsArray(kids, placeholders);
            }
        }
        /// <summary>
        /// Resolve un PdfItem a PdfDictionary.
        /// Se o item é un PdfReference desreferencia co seu Value.
        /// </summary>
        private static PdfDictionary ResolveDictionary(PdfItem item) =>
            item switch
            {
                PdfDictionary d                => d,
                PdfSharp.Pdf.Advanced.PdfReference r => r.Value as PdfDictionary,
                _                              => null
            };

    }
}
