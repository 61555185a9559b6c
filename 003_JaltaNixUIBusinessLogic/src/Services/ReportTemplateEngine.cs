using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System.IO;
using System.Globalization;
using DrawingMl = DocumentFormat.OpenXml.Drawing;
using EmuDrawing = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using Pic = DocumentFormat.OpenXml.Drawing.Pictures;

namespace JaltaNix.UI.BusinessLogic.Services;

/// <summary>
/// Takes DOCX bytes, replaces placeholders and returns the modified DOCX as a byte array.
/// No files are written to disk.
/// Placeholders are written as (KEY) in the DOCX.
/// </summary>
public static class ReportTemplateEngine
{
    /// <summary>
    /// Works entirely in memory. No files are written to disk.
    /// Returns the processed DOCX bytes.
    /// </summary>
    public static byte[] Process(
        byte[] templateBytes,
        Dictionary<string, string> placeholders,
        Dictionary<string, byte[]>? imagePlaceholders = null)
    {
        // WordprocessingDocument.Open with isEditable needs a resizable stream, and a MemoryStream
        // built directly over the byte array is fixed-size, so the template is copied into an
        // expandable one.
        using var ms = new MemoryStream();
        ms.Write(templateBytes, 0, templateBytes.Length);
        ms.Position = 0;

        // The package is disposed before ms.ToArray() so that every part is flushed into the
        // stream. ToArray still works on a closed MemoryStream.
        using (var doc = WordprocessingDocument.Open(ms, isEditable: true))
        {
            MainDocumentPart mainPart = doc.MainDocumentPart!;

            // 0. Imágenes
            if (imagePlaceholders?.Count > 0)
                ReplaceImagePlaceholders(mainPart, mainPart.Document.Body!, imagePlaceholders);

            // 1. document body
            ReplacePlaceholders(mainPart.Document.Body!, placeholders);

            // 2. headers
            foreach (HeaderPart header in mainPart.HeaderParts)
                ReplacePlaceholders(header.Header, placeholders);

            // 3. footers
            foreach (FooterPart footer in mainPart.FooterParts)
                ReplacePlaceholders(footer.Footer, placeholders);

            mainPart.Document.Save();
        }

        // Return the modified bytes
        return ms.ToArray();
    }

    // -------------------------------------------------------------------------
    // Imágenes
    // -------------------------------------------------------------------------

    private static void ReplaceImagePlaceholders(
        MainDocumentPart mainPart,
        Body body,
        Dictionary<string, byte[]> imagePlaceholders)
    {
        // Image markers are replaced before text markers because both use the same "(KEY)" form.
        // If a key appeared in both dictionaries, text replacement would otherwise consume the
        // marker first.
        uint nextDocPrId = mainPart.Document.Descendants<EmuDrawing.DocProperties>()
            .Concat(mainPart.HeaderParts.SelectMany(h => h.Header.Descendants<EmuDrawing.DocProperties>()))
            .Concat(mainPart.FooterParts.SelectMany(f => f.Footer.Descendants<EmuDrawing.DocProperties>()))
            .Select(d => d.Id?.Value ?? 0U).DefaultIfEmpty(0U).Max() + 1;
        foreach (var (key, imageBytes) in imagePlaceholders)
        {
            // Null or empty image data leaves its marker in place, so the text pass can still
            // replace it if the same key is in placeholders.
            if (imageBytes == null || imageBytes.Length == 0) continue;

            string token         = $"({key})";     // sin tamaño
            string tokenPrefix   = $"({key}:";     // con tamaño: ({KEY:WxH})

            // Iterar sobre párrafos que contengan el token
            // Each pass replaces one marker and removes its text, so every marker of the key in a
            // paragraph gets its own image.
            foreach (Paragraph paragraph in body.Descendants<Paragraph>().ToList())
            while (true)
            {
                // Only direct Run children are read, so a marker inside a hyperlink or other
                // wrapper element is not seen here.
                string paraText = string.Concat(paragraph.Elements<Run>().Select(r => r.InnerText));
                bool hasSimple  = paraText.Contains(token);
                bool hasSized   = paraText.Contains(tokenPrefix);

                if (!hasSimple && !hasSized) break;

                // Determinar tamaño: valor por defecto o valor del token
                long widthEmu  = CmToEmu(3.0);
                // The default size is 3 x 4 cm, which is 1 080 000 x 1 440 000 EMU.
                long heightEmu = CmToEmu(4.0);

                if (hasSized)
                {
                    int tokenStart = paraText.IndexOf(tokenPrefix);
                    // The size is read from the first sized marker in the paragraph, up to the
                    // first ')' after it.
                    int tokenEnd   = paraText.IndexOf(')', tokenStart);
                    if (tokenEnd > tokenStart)
                    {
                        // For "(LOGO:5x2.5)" the inner text is "5x2.5", giving 1 800 000 x 900 000
                        // EMU.
                        string inner = paraText.Substring(tokenStart + tokenPrefix.Length,
                                                          tokenEnd - tokenStart - tokenPrefix.Length);
                        // inner = "3x4" -> splitea por 'x'
                        string[] parts = inner.Split('x', 'X');
                        // Invariant culture means the decimal separator is '.'. If either part
                        // fails to parse, or there are not exactly two parts, the default size is
                        // kept.
                        if (parts.Length == 2 &&
                            double.TryParse(parts[0], NumberStyles.Any, CultureInfo.InvariantCulture, out double wCm) &&
                            double.TryParse(parts[1], NumberStyles.Any, CultureInfo.InvariantCulture, out double hCm))
                        {
                            widthEmu  = CmToEmu(wCm);
                            heightEmu = CmToEmu(hCm);
                        }
                    }
                }

                // Detectar tipo de imagen
                string   contentType = DetectContentType(imageBytes);
                // A new image part is added for every marker, even when the bytes are
                // the same.
                ImagePart imgPart = mainPart.AddImagePart(contentType);
                using (var imgStream = new MemoryStream(imageBytes))
                    imgPart.FeedData(imgStream);

                string relationshipId = mainPart.GetIdOfPart(imgPart);

                // The key is also used as the picture name.
                var drawing = BuildInlineImage(relationshipId, widthEmu, heightEmu, key!);
                drawing.Inline!.DocProperties!.Id = nextDocPrId++;
                var imgRun  = new Run(drawing);

                // Sustituir sólo el marcador por un Run con la imagen, conservando el resto del texto
                int mStart = hasSized ? paraText.IndexOf(tokenPrefix) : paraText.IndexOf(token);
                int mEnd   = hasSized ? paraText.IndexOf(')', mStart) + 1 : mStart + token.Length;
                if (mEnd <= mStart) mEnd = paraText.Length;
                int pos = 0;
                foreach (Run r in paragraph.Elements<Run>().ToList())
                {
                    string t = r.InnerText;
                    int rStart = pos, rEnd = pos + t.Length;
                    pos = rEnd;
                    if (rEnd <= mStart || rStart >= mEnd) continue;
                    RunProperties? props = r.GetFirstChild<RunProperties>();
                    if (rStart < mStart) r.InsertBeforeSelf(CreateRun(props, t.Substring(0, mStart - rStart)));
                    if (rStart <= mStart) r.InsertBeforeSelf(imgRun);
                    if (rEnd > mEnd) r.InsertAfterSelf(CreateRun(props, t.Substring(mEnd - rStart)));
                    r.Remove();
                }
            }
        }
    }

    /// <summary>Centímetros a EMU (1 cm = 360 000 EMU).</summary>
    private static long CmToEmu(double cm) => (long)(cm * 360_000);

    /// <summary>Construye el árbol Drawing necesario para una imagen inline.</summary>
    private static Drawing BuildInlineImage(
        string relationshipId,
        long   widthEmu,
        long   heightEmu,
        string name)
    {
        // Extent and Extents carry the same size. DocProperties Id is set to 1 here and is
        // reassigned by the caller so that every inserted image gets its own id.
        return new Drawing(
            new EmuDrawing.Inline(
                new EmuDrawing.Extent { Cx = widthEmu, Cy = heightEmu },
                new EmuDrawing.EffectExtent
                {
                    LeftEdge = 0, TopEdge = 0, RightEdge = 0, BottomEdge = 0
                },
                new EmuDrawing.DocProperties { Id = 1U, Name = name },
                new EmuDrawing.NonVisualGraphicFrameDrawingProperties(
                    new DrawingMl.GraphicFrameLocks { NoChangeAspect = true }),
                new DrawingMl.Graphic(
                    new DrawingMl.GraphicData(
                        new Pic.Picture(
                            new Pic.NonVisualPictureProperties(
                                new Pic.NonVisualDrawingProperties { Id = 0U, Name = name },
                                new Pic.NonVisualPictureDrawingProperties()),
                            new Pic.BlipFill(
                                new DrawingMl.Blip
                                {
                                    Embed            = relationshipId,
                                    CompressionState = DrawingMl.BlipCompressionValues.Print
                                },
                                new DrawingMl.Stretch(new DrawingMl.FillRectangle())),
                            new Pic.ShapeProperties(
                                new DrawingMl.Transform2D(
                                    new DrawingMl.Offset { X = 0, Y = 0 },
                                    new DrawingMl.Extents { Cx = widthEmu, Cy = heightEmu }),
                                new DrawingMl.PresetGeometry(new DrawingMl.AdjustValueList())
                                {
                                    Preset = DrawingMl.ShapeTypeValues.Rectangle
                                })
                        )
                    )
                    { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }
                )
            )
            {
                // Zero distances mean no padding is placed around the inline image.
                DistanceFromTop    = 0U,
                DistanceFromBottom = 0U,
                DistanceFromLeft   = 0U,
                DistanceFromRight  = 0U
            }
        );
    }

    /// <summary>Detecta el content-type MIME para PNG o JPEG por los magic bytes.</summary>
    private static string DetectContentType(byte[] bytes)
    {
        // JPEG starts with FF D8
        if (bytes.Length >= 3 && bytes[0] == 0xFF && bytes[1] == 0xD8)
            return ImagePartType.Jpeg.ContentType;

        // PNG starts with 89 50 4E 47
        if (bytes.Length >= 4 &&
            bytes[0] == 0x89 && bytes[1] == 0x50 && bytes[2] == 0x4E && bytes[3] == 0x47)
            return ImagePartType.Png.ContentType;

        // Por defecto JPEG
        return ImagePartType.Jpeg.ContentType;
    }

    // -------------------------------------------------------------------------
    private static void ReplacePlaceholders(OpenXmlElement element, Dictionary<string, string> placeholders)
    {
        // Descendants also reaches paragraphs nested in tables and text boxes.
        foreach (Paragraph paragraph in element.Descendants<Paragraph>())
            ReplaceParagraphText(paragraph, placeholders);
    }

    private static void ReplaceParagraphText(Paragraph paragraph, Dictionary<string, string> placeholders)
    {
        List<Run> runs = paragraph.Elements<Run>().ToList();
        if (runs.Count == 0) return;

        string fullText = string.Concat(runs.Select(r => r.InnerText));
        // Paragraphs without any complete marker exit here, so their runs are left untouched.
        if (!placeholders.Any(p => fullText.Contains($"({p.Key})"))) return;

        // ---------------------------------------------------------------
        // Two-pass strategy
        //
        // PASS 1 – Fast path: if every placeholder lives entirely inside
        //   one run's Text element, replace in-place without touching
        //   run structure at all (preserves surrounding formatting).
        //
        // PASS 2 – Spanning path: if a placeholder crosses run boundaries,
        //   split the runs so the placeholder occupies its own run that
        //   inherits the formatting of the run where it *started*.
        // ---------------------------------------------------------------

        // --- PASS 1: single-run in-place replacement ---
        foreach (Run run in runs)
        {
            // Only the first Text element of a run is rewritten. Text held in later Text elements
            // of the same run is left to the spanning pass.
            Text? textEl = run.GetFirstChild<Text>();
            if (textEl == null) continue;

            string original = textEl.Text;
            string replaced = original;

            // Keys are applied in dictionary order. A value that itself contains "(OTHER)" may be
            // replaced again by a later key.
            foreach (var kvp in placeholders)
                replaced = replaced.Replace($"({kvp.Key})", kvp.Value ?? string.Empty);

            if (replaced != original)
            {
                textEl.Text = replaced;
                // Preserve keeps leading and trailing spaces in the replacement from being
                // collapsed.
                textEl.Space = SpaceProcessingModeValues.Preserve;
            }
        }

        // --- PASS 2: spanning replacement ---
        // Re-read runs and check whether any placeholder still survives.
        bool found = true; // loop until no changes are made
        // Each iteration replaces at most one spanning marker and then rebuilds the run map,
        // because the offsets become invalid once runs are split.
        while (found)
        {
            found = false;

            // Re-read live so we see updated text
            runs = paragraph.Elements<Run>().ToList();
            fullText = string.Concat(runs.Select(r => r.InnerText));

            // The loop also exits when no spanning marker produced a change. A marker still
            // confined to one run sets no flag, so the loop cannot run forever.
            if (!placeholders.Any(p => fullText.Contains($"({p.Key})"))) break;

            // Build a list of (Run, charOffset, charLen)
            var runMap = new List<(Run Run, int Start, int Len)>();
            int offset = 0;
            foreach (Run r in runs)
            {
                runMap.Add((r, offset, r.InnerText.Length));
                offset += r.InnerText.Length;
            }

            foreach (var kvp in placeholders)
            {
                string token = $"({kvp.Key})";
                string value = kvp.Value ?? string.Empty;

                // Only the first occurrence of a key is handled per iteration. Later occurrences
                // are found in following iterations.
                int tokenStart = fullText.IndexOf(token);
                if (tokenStart < 0) continue;

                int tokenEnd = tokenStart + token.Length;

                // Find runs that overlap [tokenStart, tokenEnd)
                var overlapping = runMap
                    .Where(r => r.Start < tokenEnd && r.Start + r.Len > tokenStart)
                    .ToList();

                // A marker found inside a single run is one that pass 1 could not replace, and it
                // is skipped here.
                if (overlapping.Count <= 1) continue;

                var firstEntry = overlapping.First();
                var lastEntry  = overlapping.Last();

                RunProperties? firstProps = firstEntry.Run.GetFirstChild<RunProperties>();
                RunProperties? lastProps  = lastEntry.Run.GetFirstChild<RunProperties>();

                // With runs "ab(NA" and "ME)cd" and the marker "(NAME)", tokenStart is 2 and
                // tokenEnd is 8, so the prefix is "ab". The last run starts at 5, giving
                // suffixStart 3 and the suffix "cd".
                int prefixLen = tokenStart - firstEntry.Start;
                string? prefix = prefixLen > 0 ? firstEntry.Run.InnerText.Substring(0, prefixLen) : null;

                int suffixStart = tokenEnd - lastEntry.Start;
                string? suffix = suffixStart < lastEntry.Len
                    ? lastEntry.Run.InnerText.Substring(suffixStart) : null;

                if (prefix != null)
                    firstEntry.Run.InsertBeforeSelf(CreateRun(firstProps, prefix));

                // The replacement value takes the formatting of the run where the marker starts.
                firstEntry.Run.InsertBeforeSelf(CreateRun(firstProps, value));

                if (suffix != null)
                    lastEntry.Run.InsertAfterSelf(CreateRun(lastProps, suffix));

                // Middle runs are removed whole, including any non-text content they held.
                foreach (var entry in overlapping)
                    entry.Run.Remove();

                found = true;
                break; // rebuild maps before each placeholder
            }
        }
    }

    /// <summary>Creates a new Run containing the given text, preserving RunProperties from a donor.</summary>
    private static Run CreateRun(RunProperties? props, string text)
    {
        // The properties are cloned because an element can belong to only one parent.
        var run = new Run();
        if (props != null)
            run.AppendChild((RunProperties)props.CloneNode(true));

        var t = new Text(text) { Space = SpaceProcessingModeValues.Preserve };
        run.AppendChild(t);
        return run;
    }
}
