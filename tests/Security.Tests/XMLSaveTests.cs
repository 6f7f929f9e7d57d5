/*
 * Tests that an invoice filled through the data-entry members is saved as ZUGFeRD 1.0 or 2.x XML,
 * and reads each file back with XPath to check the parties, line totals, tax, sums and guideline
 * ID. Invoice builds the data. Save writes it to a new file and returns a namespace manager whose
 * rsm and ram prefixes match the dialect actually written, which Guideline and the asserts use.
 * Further tests cover what auto picks, a direct-debit creditor ID that survives a reload, and the
 * false answers for unlicensed, empty-path and missing-folder saves.
 */
using System;
using System.IO;
using System.Xml;
using AlviNia;
using Xunit;

namespace Security.Tests
{
    public class XMLSaveTests
    {
        /// <summary>
        /// Created once, when the class is first used; CreateDirectory returns an existing folder
        /// unchanged, so runs reuse it, and Save's GUID file names keep tests from overwriting each
        /// other.
        /// </summary>
        static readonly string Folder = Directory.CreateDirectory(Path.Combine(TestCertificates.Folder, "xmlsave")).FullName;

        // An invoice built with the data-entry members: two lines of 10.00 and 7.50, 19 % VAT.
        internal static XML Invoice(iXML.ZUGFeRDProfile Profile = iXML.ZUGFeRDProfile.comfort)
        {
            // The unlicensed test shows that a bare new XML refuses to save with "Not Licensed",
            // so every invoice that is to be written goes through Licence.Licensed first.
            XML x = Licence.Licensed(new XML());
            x.Create_Invoice("R-1", "Danke", "20240131", "102", "", "DE", "EUR");
            x.WriteSeller("Seller GmbH", "10115", "Berlin", "Hauptstr. 1", "", "DE", "DE123456789");
            x.WriteBuyer("Käufer AG", "80331", "München", "Marienplatz 1", "", "DE");
            // The 2 and the 5 here, and the 1 and the 7.5 on the next line, give the line totals
            // 10.00 and 7.50 that the first test expects.
            x.AddProduct_Comfort_Quick("Apfel", "", "A1", "", 2, "C62", 5, "EUR", 0, "", "19", "VAT", "", "S");
            x.AddProduct_Comfort_Quick("Birne", "", "B1", "", 1, "C62", 7.5, "EUR", 0, "", "19", "VAT", "", "S");
            // 17.50 × 19 % = 3.325, which rounds to 3.33; these strings must agree with the
            // numbers passed to WriteTotals.
            x.AddTradeTax("3.33", "EUR", "17.50", "EUR", "VAT", "S", "19");
            // The values satisfy 17.5 + 3.33 = 20.83, which the tests read back as TaxTotalAmount
            // 3.33 and GrandTotalAmount 20.83.
            x.WriteTotals(17.5, 20.83, 20.83, 17.5, 3.33);
            // Set last, directly on the data, because the profile decides the guideline ID
            // written: comfort gives the 1.0 comfort URN or, in 2.x, the plain EN16931 ID.
            x.ZUGFeRDData.SpecifiedExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter = Profile;
            return x;
        }

        // Saves in the standard asked for (the ref gives back the one written) and reads the file back
        // with rsm/ram bound to the namespaces of the dialect written.
        static XmlNamespaceManager Save(XML x, ref iXML.ZUGFeRDVersion Standard, out XmlDocument Doc)
        {
            string path = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".xml");
            // Last_Error is the assertion message, so a failed save shows its reason.
            Assert.True(x.SaveXML(path, "", ref Standard), x.Last_Error);
            // Read from the ref after saving, so an auto request is resolved to the dialect
            // actually written before the namespaces are chosen.
            bool v1 = Standard == iXML.ZUGFeRDVersion.ZUGFeRD;
            Doc = new XmlDocument();
            Doc.Load(path);
            XmlNamespaceManager ns = new XmlNamespaceManager(Doc.NameTable);
            // The two dialects use different root and ram namespace URIs, so binding the same
            // prefixes to whichever was written lets the XPath strings differ only in element
            // names.
            ns.AddNamespace("rsm", v1 ? "urn:ferd:CrossIndustryDocument:invoice:1p0" : "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100");
            ns.AddNamespace("ram", "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:" + (v1 ? "12" : "100"));
            return ns;
        }

        static string Guideline(XmlDocument Doc, XmlNamespaceManager ns)
        {
            return Doc.SelectSingleNode("/*/*/ram:GuidelineSpecifiedDocumentContextParameter/ram:ID", ns).InnerText;
        }

        [Fact]
        public void SaveXML_licensed_writes_the_invoice_as_ZUGFeRD_1_0_and_2x()
        {
            // The same invoice is saved once per dialect; v1 then picks each element name that
            // differs between 1.0 and 2.x.
            foreach (iXML.ZUGFeRDVersion version in new[] { iXML.ZUGFeRDVersion.ZUGFeRD, iXML.ZUGFeRDVersion.xInvoice })
            {
                bool v1 = version == iXML.ZUGFeRDVersion.ZUGFeRD;
                iXML.ZUGFeRDVersion written = version;
                XmlNamespaceManager ns = Save(Invoice(), ref written, out XmlDocument doc);
                // An explicit version must come back unchanged through the ref.
                Assert.Equal(version, written);
                // "/rsm:*" only matches a root in the bound namespace, so a root in any other
                // namespace gives null and the test throws.
                Assert.Equal(v1 ? "CrossIndustryDocument" : "CrossIndustryInvoice", doc.SelectSingleNode("/rsm:*", ns).LocalName);
                Assert.Equal(v1 ? "urn:ferd:CrossIndustryDocument:invoice:1p0:comfort" : "urn:cen.eu:en16931:2017", Guideline(doc, ns));
                string tr = v1 ? "/*/rsm:SpecifiedSupplyChainTradeTransaction/" : "/*/rsm:SupplyChainTradeTransaction/";
                // head is a prefix that the asserts finish with "Agreement" or "Settlement",
                // giving ApplicableSupplyChainTradeAgreement in 1.0 or
                // ApplicableHeaderTradeAgreement in 2.x.
                string head = tr + (v1 ? "ram:ApplicableSupplyChainTrade" : "ram:ApplicableHeaderTrade");
                Assert.Equal("Seller GmbH", doc.SelectSingleNode(head + "Agreement/ram:SellerTradeParty/ram:Name", ns).InnerText);
                Assert.Equal("Käufer AG", doc.SelectSingleNode(head + "Agreement/ram:BuyerTradeParty/ram:Name", ns).InnerText);
                // Nodes come back in document order, so index 0 is the Apfel line (2 × 5) and
                // index 1 the Birne line.
                XmlNodeList lines = doc.SelectNodes(tr + "ram:IncludedSupplyChainTradeLineItem/" + (v1 ? "ram:SpecifiedSupplyChainTradeSettlement/ram:SpecifiedTradeSettlementMonetarySummation" : "ram:SpecifiedLineTradeSettlement/ram:SpecifiedTradeSettlementLineMonetarySummation") + "/ram:LineTotalAmount", ns);
                Assert.Equal(2, lines.Count);
                // The text is compared as written, so the amounts must carry exactly two decimals.
                Assert.Equal("10.00", lines[0].InnerText);
                Assert.Equal("7.50", lines[1].InnerText);
                Assert.Equal("3.33", doc.SelectSingleNode(head + "Settlement/ram:ApplicableTradeTax/ram:CalculatedAmount", ns).InnerText);
                Assert.Equal("19", doc.SelectSingleNode(head + "Settlement/ram:ApplicableTradeTax/ram:" + (v1 ? "ApplicablePercent" : "RateApplicablePercent"), ns).InnerText);
                string sum = head + "Settlement/" + (v1 ? "ram:SpecifiedTradeSettlementMonetarySummation/" : "ram:SpecifiedTradeSettlementHeaderMonetarySummation/");
                // The cast to XmlElement is needed for GetAttribute on currencyID.
                XmlElement tax = (XmlElement)doc.SelectSingleNode(sum + "ram:TaxTotalAmount", ns);
                Assert.Equal("3.33", tax.InnerText);
                Assert.Equal("EUR", tax.GetAttribute("currencyID"));
                XmlElement total = (XmlElement)doc.SelectSingleNode(sum + "ram:GrandTotalAmount", ns);
                Assert.Equal("20.83", total.InnerText);
                // RoundingAmount is 2.x only (EN16931 here)
                Assert.Equal(v1, doc.SelectSingleNode(sum + "ram:RoundingAmount", ns) == null);
                // 1.0 puts currencyID on every amount, 2.x only on TaxTotalAmount
                Assert.Equal(v1 ? "EUR" : "", total.GetAttribute("currencyID"));
            }
        }

        [Fact]
        public void SaveXML_licensed_guideline_per_profile_and_auto_without_a_loaded_file_is_2x()
        {
            // A new XML with no file loaded is saved with auto; the ref must come back as
            // xInvoice.
            iXML.ZUGFeRDVersion written = iXML.ZUGFeRDVersion.auto;
            XmlNamespaceManager ns = Save(Invoice(iXML.ZUGFeRDProfile.basic), ref written, out XmlDocument doc);
            Assert.Equal(iXML.ZUGFeRDVersion.xInvoice, written);
            Assert.Equal("urn:cen.eu:en16931:2017#compliant#urn:factur-x.eu:1p0:basic", Guideline(doc, ns));
            // BASIC has no RoundingAmount
            Assert.Null(doc.SelectSingleNode("//ram:RoundingAmount", ns));

            // Set explicitly, because the ref holds whatever the previous save wrote; the
            // XRechnung save below reuses this value.
            written = iXML.ZUGFeRDVersion.xInvoice;
            ns = Save(Invoice(iXML.ZUGFeRDProfile.extended), ref written, out doc);
            Assert.Equal("urn:cen.eu:en16931:2017#conformant#urn:factur-x.eu:1p0:extended", Guideline(doc, ns));

            XML x = Invoice();
            // Set after Invoice() has filled the data; with it the guideline switches to the
            // XRechnung ID while the profile stays comfort.
            x.ZUGFeRDData.VersionProperties.IsXRechnung = true;
            ns = Save(x, ref written, out doc);
            Assert.Equal("urn:cen.eu:en16931:2017#compliant#urn:xoev-de:kosit:standard:xrechnung_2.3", Guideline(doc, ns));

            // The same extended profile in 1.0 yields the 1.0 URN instead of the EN16931
            // conformant one.
            written = iXML.ZUGFeRDVersion.ZUGFeRD;
            ns = Save(Invoice(iXML.ZUGFeRDProfile.extended), ref written, out doc);
            Assert.Equal("urn:ferd:CrossIndustryDocument:invoice:1p0:extended", Guideline(doc, ns));
        }

        [Fact]
        public void SaveXML_licensed_2x_direct_debit_writes_the_creditor_ID_read_back_and_only_the_payer_IBAN()
        {
            XML x = Invoice();
            // Payer IBAN and creditor ID go in through one AddPaymentMeans call with isDirectDebit
            // set.
            x.AddPaymentMeans(iXML.Payment_Means.SEPA_direct_debit, "Lastschrift", "DE02120300000000202051", "Käufer AG", "4711", isDirectDebit: true, DirectDebitID: "DE98ZZZ09999999999");
            iXML.ZUGFeRDVersion written = iXML.ZUGFeRDVersion.xInvoice;
            XmlNamespaceManager ns = Save(x, ref written, out XmlDocument doc);
            string stl = "//ram:ApplicableHeaderTradeSettlement/";
            Assert.Equal("DE98ZZZ09999999999", doc.SelectSingleNode(stl + "ram:CreditorReferenceID", ns).InnerText);
            XmlNode debtor = doc.SelectSingleNode(stl + "ram:SpecifiedTradeSettlementPaymentMeans/ram:PayerPartyDebtorFinancialAccount", ns);
            // Comparing the whole InnerXml means any further child of the payer account, besides
            // the single IBANID, fails the test.
            Assert.Equal("<ram:IBANID xmlns:ram=\"" + ns.LookupNamespace("ram") + "\">DE02120300000000202051</ram:IBANID>", debtor.InnerXml);

            // A fixed name, overwritten each run; the parsed document is saved again so LoadXML
            // reads exactly what was checked.
            string path = Path.Combine(Folder, "debit.xml");
            doc.Save(path);
            XML y = Licence.Licensed(new XML());
            Assert.NotNull(y.LoadXML(path));
            // The creditor ID must come back into TradeSettlement after a reload, not only appear
            // in the file.
            Assert.Equal("DE98ZZZ09999999999", y.ZUGFeRDData.TradeSettlement.CreditorReferenceID);
        }

        [Fact]
        public void SaveXML_unlicensed_without_a_path_or_into_a_missing_folder_answers_false()
        {
            iXML.ZUGFeRDVersion written = iXML.ZUGFeRDVersion.auto;
            XML x = new XML();
            string path = Path.Combine(Folder, "unlicensed.xml");
            // The licence check comes before any writing, so no file is left behind.
            Assert.False(x.SaveXML(path, "", ref written));
            Assert.Equal("Not Licensed", x.Last_Error);
            Assert.False(File.Exists(path));

            x = Invoice();
            // An empty path fails with an error that mentions "path".
            Assert.False(x.SaveXML("", "", ref written));
            Assert.Contains("path", x.Last_Error);

            x = Invoice();
            // The "missing" subfolder is never created, so the save must fail and name it in
            // Last_Error rather than create it.
            path = Path.Combine(Folder, "missing", "invoice.xml");
            Assert.False(x.SaveXML(path, "", ref written));
            Assert.Contains("missing", x.Last_Error);
            Assert.False(File.Exists(path));
        }
    }
}
