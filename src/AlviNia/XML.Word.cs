/*
 * Fills a Word invoice from a ZUGFeRD XML file and hands Word documents to Word for PDF/A
 * conversion. CreateDocFromXML parses the XML into a separate XML instance and copies a template
 * (given, or written by WriteInternalTemplate) to the output path. Table rows that hold an Item
 * field are cloned and filled once per trade item, and then the rest of the body is filled.
 * MergeFieldName maps an instruction to a key of DocMergeFields, ComplexFields groups begin-to-end
 * runs, and FillMergeFields swaps simple and complex fields for plain runs from ValueRun. After
 * the licence check, failures return false with a message in Last_Error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
    internal partial class XML
    {
        /// <summary>
        /// The merge fields CreateDocFromXML fills: invoice values, and the item values (names
        /// starting with "Item") of a table row that is repeated once per line item.
        /// </summary>
        private static readonly Dictionary<string, Func<iXML.ZUGFeRD, iXML.TradeItem, string>> DocMergeFields = new Dictionary<string, Func<iXML.ZUGFeRD, iXML.TradeItem, string>>(StringComparer.OrdinalIgnoreCase)
        {
            { "InvoiceNumber", (z, i) => z.HeaderExchangedDocument.Document_ID },
            { "InvoiceDate", (z, i) => z.HeaderExchangedDocument.Document_Date },
            { "Currency", (z, i) => z.TradeSettlement.InvoiceCurrencyCode },
            { "SellerName", (z, i) => z.Seller.Name },
            { "BuyerName", (z, i) => z.Buyer.Name },
            { "TaxTotal", (z, i) => z.TradeSettlement.MonetarySummation.TaxTotalAmount.Value },
            { "GrandTotal", (z, i) => z.TradeSettlement.MonetarySummation.GrandTotalAmount.Value },
            { "ItemPosition", (z, i) => i.PositionNumber_LineID },
            { "ItemName", (z, i) => i.TradeProduct.Name.Value },
            { "ItemQuantity", (z, i) => i.TradeDelivery.BilledQuantity.BasisQuantity },
            { "ItemNetPrice", (z, i) => i.TradeAgreement.NetPriceProductTradePrice.ChargeAmount.Value },
            { "ItemLineTotal", (z, i) => i.TradeSettlement.Monetary_Summation.LineTotalAmount.Value },
        };

        /// <summary>
        /// A .docx of the invoice in XMLPath: each MERGEFIELD of the template named in
        /// DocMergeFields gets its value, a table row with item fields is repeated per item. An
        /// empty DocxTemplatePath uses the internal template, written into TempFolder; the ref
        /// gives back the template used. AdditionalAttachment is added to the package as an
        /// embedded part of the main document.
        /// </summary>
        public bool CreateDocFromXML(string XMLPath, string OutputDocPath, [Optional, DefaultParameterValue("")] ref string DocxTemplatePath, [Optional, DefaultParameterValue("")] string Licensekey, [Optional, DefaultParameterValue(true)] bool DoOverWrite, [Optional, DefaultParameterValue("")] string AdditionalAttachment)
        {
            if (!CheckLicense(Licensekey))
            {
                return false;
            }
            try
            {
                // DoOverWrite is honoured only here, because the copy below always overwrites.
                if (File.Exists(OutputDocPath) && !DoOverWrite)
                {
                    Last_Error = "file exists: " + OutputDocPath;
                    return false;
                }
                // Parsing uses a fresh XML instance, and its Last_Error is copied across when
                // parsing fails.
                XML reader = new XML();
                if (!reader.FillZUGFeRD_Structure(XMLPath))
                {
                    Last_Error = reader.Last_Error;
                    return false;
                }
                iXML.ZUGFeRD invoice = reader.ZUGFeRDData;
                if (string.IsNullOrEmpty(DocxTemplatePath))
                {
                    // The ref parameter receives the written template's path, so a caller that
                    // passes "" learns which template was used.
                    DocxTemplatePath = WriteInternalTemplate();
                }
                // Fields are replaced in the copy, never in the template. A failure after this
                // line leaves the copied file at OutputDocPath.
                File.Copy(DocxTemplatePath, OutputDocPath, true);
                using (WordprocessingDocument doc = WordprocessingDocument.Open(OutputDocPath, true))
                {
                    Body body = doc.MainDocumentPart.Document.Body;
                    // ToList takes the rows before any clone is added, so clones are not visited
                    // and the original row can be removed inside the loop. A row is an item row
                    // when any known field in it starts with "Item".
                    foreach (TableRow row in body.Descendants<TableRow>().Where(r => MergeFieldNames(r).Any(n => n.StartsWith("Item", StringComparison.OrdinalIgnoreCase))).ToList())
                    {
                        // Each clone goes before the template row, so items keep their order: with
                        // three items the rows read 1, 2, 3, then the template row, which is then
                        // removed. With no items (or a null TradeItems), the row is simply
                        // removed.
                        foreach (iXML.TradeItem item in invoice.TradeItems ?? new iXML.TradeItem[0])
                        {
                            FillMergeFields(row.Parent.InsertBefore((TableRow)row.CloneNode(true), row), invoice, item);
                        }
                        row.Remove();
                    }
                    // Fields left in the body, including item fields outside repeated rows, are
                    // filled with a blank TradeItem.
                    FillMergeFields(body, invoice, new iXML.TradeItem());
                    if (!string.IsNullOrEmpty(AdditionalAttachment))
                    {
                        using (FileStream attachment = File.OpenRead(AdditionalAttachment))
                        {
                            // AddEmbeddedObjectPart adds the relationship from the main document
                            // part, but no element of the body refers to the part here.
                            doc.MainDocumentPart.AddEmbeddedObjectPart("application/octet-stream").FeedData(attachment);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown inside a value lambda, ends here with its
                // message in Last_Error.
                ProjectData.SetProjectError(ex);
                Last_Error = ex.Message;
                ProjectData.ClearProjectError();
                return false;
            }
        }

        /// <summary>
        /// Word's conversion (PDF.WordToPDFA); an empty output path becomes the input's path with
        /// .pdf and is given back. An existing output is replaced only with DoOverWrite.
        /// </summary>
        public bool ConvertDOCX2PDF(string Input_DOCX_Path, [Optional, DefaultParameterValue("")] ref string Output_PDF_Path, [Optional, DefaultParameterValue(true)] bool DoOverWrite, [Optional, DefaultParameterValue("")] string Licensekey)
        {
            if (!CheckLicense(Licensekey))
            {
                return false;
            }
            if (string.IsNullOrEmpty(Output_PDF_Path))
            {
                // For example, "C:\in\bill.docx" becomes "C:\in\bill.pdf", which the ref returns
                // to the caller.
                Output_PDF_Path = Path.ChangeExtension(Input_DOCX_Path, ".pdf");
            }
            if (File.Exists(Output_PDF_Path) && !DoOverWrite)
            {
                Last_Error = "file exists: " + Output_PDF_Path;
                return false;
            }
            // Last_Error is passed by ref, so WordToPDFA's message lands in it directly; on
            // success it is left as it was.
            return PDF.WordToPDFA(Input_DOCX_Path, Output_PDF_Path, ref Last_Error);
        }

        private static string MergeFieldName(string Instruction)
        {
            // Example: ` MERGEFIELD "ItemName" \* MERGEFORMAT` gives ItemName, and switches after
            // the name are ignored. The name is returned as the document spells it, and the
            // case-insensitive lookup still finds it. Unknown names give null, so those fields are
            // left untouched.
            Match m = Regex.Match(Instruction ?? "", "^\\s*MERGEFIELD\\s+\"?([^\\s\"]+)");
            return m.Success && DocMergeFields.ContainsKey(m.Groups[1].Value) ? m.Groups[1].Value : null;
        }

        private static IEnumerable<string> MergeFieldNames(OpenXmlElement Root)
        {
            // The sequence is lazy and holds the known names of both simple and complex fields.
            return Root.Descendants<SimpleField>().Select(f => MergeFieldName(f.Instruction?.Value)).Concat(ComplexFields(Root).Select(f => MergeFieldName(f.Key))).Where(n => n != null);
        }

        /// <summary>
        /// The complex fields under Root: each the runs from its begin to its end mark, keyed by its
        /// code, the text of all its instrText runs before the separate mark (Word may split it).
        /// </summary>
        private static List<KeyValuePair<string, List<Run>>> ComplexFields(OpenXmlElement Root)
        {
            List<KeyValuePair<string, List<Run>>> fields = new List<KeyValuePair<string, List<Run>>>();
            foreach (FieldChar begin in Root.Descendants<FieldChar>().Where(c => c.FieldCharType?.Value == FieldCharValues.Begin))
            {
                List<Run> runs = new List<Run>();
                string code = "";
                bool separated = false;
                // NextSibling<Run> skips siblings that are not runs, such as bookmarks. The walk
                // stays inside the begin run's parent, so a field whose end lies in another
                // paragraph keeps only the runs up to its parent's last run.
                for (Run run = begin.Parent as Run; run != null; run = run.NextSibling<Run>())
                {
                    runs.Add(run);
                    FieldCharValues? mark = run.GetFirstChild<FieldChar>()?.FieldCharType?.Value;
                    // After the separate mark, runs hold the displayed result rather than code, so
                    // their text is not added. Example: begin, " MERGEFIELD ", "ItemName ",
                    // separate, "«ItemName»", end gives the key " MERGEFIELD ItemName " with all
                    // six runs.
                    separated |= mark == FieldCharValues.Separate;
                    code += separated ? "" : string.Concat(run.Elements<FieldCode>().Select(c => c.Text));
                    // The walk stops at the first end mark it meets, so the run lists of nested
                    // fields overlap.
                    if (mark == FieldCharValues.End)
                    {
                        break;
                    }
                }
                fields.Add(new KeyValuePair<string, List<Run>>(code, runs));
            }
            return fields;
        }

        /// <summary>
        /// Replaces each known merge field under Root, simple (w:fldSimple) or complex (the runs
        /// from its begin to its end mark), by a run with its value.
        /// </summary>
        private static void FillMergeFields(OpenXmlElement Root, iXML.ZUGFeRD Invoice, iXML.TradeItem Item)
        {
            // ToList fixes the list before ReplaceChild changes the tree. The fldSimple, together
            // with its result runs, becomes a single value run.
            foreach (SimpleField field in Root.Descendants<SimpleField>().ToList())
            {
                string name = MergeFieldName(field.Instruction?.Value);
                if (name != null)
                {
                    field.Parent.ReplaceChild(ValueRun(Invoice, Item, name), field);
                }
            }
            // ComplexFields builds its whole list before any run is removed.
            foreach (KeyValuePair<string, List<Run>> field in ComplexFields(Root))
            {
                string name = MergeFieldName(field.Key);
                // A field whose begin run was already removed with an earlier field's runs in this
                // pass has no parent and is skipped.
                if (name == null || field.Value[0].Parent == null)
                {
                    continue;
                }
                // The value run takes the begin mark's place and carries none of the removed runs'
                // run properties.
                field.Value[0].InsertBeforeSelf(ValueRun(Invoice, Item, name));
                field.Value.ForEach(run => run.Remove());
            }
        }

        private static Run ValueRun(iXML.ZUGFeRD Invoice, iXML.TradeItem Item, string Name)
        {
            // A null value becomes "". Preserve keeps leading and trailing spaces that would
            // otherwise be dropped.
            return new Run(new Text(DocMergeFields[Name](Invoice, Item) ?? "") { Space = SpaceProcessingModeValues.Preserve });
        }

        /// <summary>
        /// The internal template: number, date, seller, buyer, one item row (position, name,
        /// quantity, net price, line total), tax and grand total.
        /// </summary>
        private string WriteInternalTemplate()
        {
            // Every call uses the same file name in TempFolder.
            string path = Path.Combine(TempFolder, "ZUGFeRD-invoice-template.docx");
            // A string part becomes a text run and a string[] part becomes a fldSimple named by
            // its first element. For example, {"Invoice ", {"InvoiceNumber"}} gives a run "Invoice
            // " and then " MERGEFIELD InvoiceNumber ". These fields hold no result text.
            Func<object[], Paragraph> line = parts => new Paragraph(parts.Select(p => p is string text ? (OpenXmlElement)new Run(new Text(text) { Space = SpaceProcessingModeValues.Preserve }) : new SimpleField { Instruction = " MERGEFIELD " + ((string[])p)[0] + " " }));
            Func<object[], TableCell> cell = parts => new TableCell(line(parts));
            using (WordprocessingDocument doc = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                // The header row has no fields and stays. The second row has an Item field in
                // every cell, so it is the row CreateDocFromXML repeats.
                doc.AddMainDocumentPart().Document = new Document(new Body(
                    line(new object[] { "Invoice ", new[] { "InvoiceNumber" }, " of ", new[] { "InvoiceDate" } }),
                    line(new object[] { "Seller: ", new[] { "SellerName" } }),
                    line(new object[] { "Buyer: ", new[] { "BuyerName" } }),
                    new Table(
                        new TableRow(cell(new object[] { "Position" }), cell(new object[] { "Item" }), cell(new object[] { "Quantity" }), cell(new object[] { "Net price" }), cell(new object[] { "Line total" })),
                        new TableRow(cell(new object[] { new[] { "ItemPosition" } }), cell(new object[] { new[] { "ItemName" } }), cell(new object[] { new[] { "ItemQuantity" } }), cell(new object[] { new[] { "ItemNetPrice" } }), cell(new object[] { new[] { "ItemLineTotal" } }))),
                    line(new object[] { "Tax: ", new[] { "TaxTotal" }, " ", new[] { "Currency" } }),
                    line(new object[] { "Total: ", new[] { "GrandTotal" }, " ", new[] { "Currency" } })));
            }
            return path;
        }
    }
}
