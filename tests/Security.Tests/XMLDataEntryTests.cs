/*
 * Exercises AlviNia.XML's data-entry members and reads the invoice back two ways: through the
 * iXML.ZUGFeRD structure from get_ZUGFeRD_Structure and through the get_ getters. The tests cover
 * line numbering, invariant number formatting under a German culture, refusals that return -1,
 * false or "" and set Last_Error, and the reset done by a second Create_Invoice. No licence is
 * applied, so all these members are used on an unlicensed XML.
 */
using System;
using System.Globalization;
using System.Threading;
using AlviNia;
using Xunit;

namespace Security.Tests
{
    public class XMLDataEntryTests
    {
        /// <summary>
        /// Adds one "Widget" line: 2 at 10.00 EUR, VAT category S at 19, line total 20.00. The
        /// position string lets a test repeat a position. The call returns the item index, or -1
        /// when the position is refused.
        /// </summary>
        static int AddWidget(XML x, string position)
        {
            return x.AddProduct_Comfort(position, "", "A-1", "2", "H87", "Widget", "", "10.00", "EUR", "", "", false, "", "", "", "10.00", "EUR", "", "", "VAT", "S", "19", "", "20.00", "EUR");
        }

        [Fact]
        public void An_invoice_built_through_the_data_entry_members_reads_back_through_the_structure_and_the_getters()
        {
            XML x = new XML();
            x.Create_Invoice("RE-1", "Thanks", "20240131", "", "Rechnung", "de", "EUR");
            x.WriteSeller("Seller GmbH", "10115", "Berlin", "Str. 1", "", "DE", "DE123456789");
            x.WriteSellerContactPerson("Anna", "Sales", "a@seller.de");
            x.AddSellerTAX("201/113/40209", "FC");
            x.set_URIUniversalCommunication("a@seller.de", "EM");
            x.WriteBuyer("Buyer AG", "80331", "Munich", "Weg 2", "", "DE", "K-7", "DE987654321", "04011000-12345-67");
            x.WriteBuyerContactPerson("Bert", "", "b@buyer.de");
            // This overload takes the position as an int. It returns the 0-based index of the new
            // line, not its position.
            int first = x.AddProduct_Comfort(1, "note", "A-1", "2", "H87", "Widget", "", "10.00", "EUR", "", "", false, "", "", "", "10.00", "EUR", "", "", "VAT", "S", "19", "", "20.00", "EUR");
            int second = x.AddProduct_Comfort_Quick("Service", "", "S-1", "", 1, "HUR", 50, "EUR", 0, "", "19", "VAT", "", "S");
            x.AddTradeTax("13.30", "EUR", "70.00", "EUR", "VAT", "S", "19");
            x.AddTradeAllowanceCharge(false, "70.00", "EUR", "5.00", "EUR", "VAT", "S", "19", "loyalty");
            x.AddPaymentMeans("58", "pay", "DE02120300000000202051", "Seller GmbH", "", "BYLADEM1001");
            x.AddTradePaymentTerms("30 days", "20240301");
            // The totals go in as doubles. GetMonetarySummation returns them as two-decimal
            // strings, so 83.3 reads back as "83.30" and 13.3 as "13.30".
            x.WriteTotals(70, 83.3, 83.3, 70, 13.3);
            // The contract reference is attached to the line at index second, which is 1.
            Assert.True(x.Add_ReferencedDocument(iXML.WhichReferencedDocument.ContractReferencedDocument, second, "C-5", "1"));

            iXML.ZUGFeRD z = x.get_ZUGFeRD_Structure();
            // PaymentReference is never set directly here, yet it must equal the document ID
            // "RE-1". Document_Note[0] holds the "Thanks" text from Create_Invoice.
            Assert.Equal(new[] { "RE-1", "RE-1", "Rechnung", "20240131", "DE", "Thanks", "EUR" }, new[] { x.get_Document_ID(), z.TradeSettlement.PaymentReference, x.get_Document_Name(), x.get_Document_Date(), x.get_Document_Language(), z.HeaderExchangedDocument.Document_Note[0].Content, z.TradeSettlement.InvoiceCurrencyCode });
            Assert.Equal(iXML.DocumentType.Invoice, x.get_Document_Type());
            // The VAT ID passed as WriteSeller's last argument becomes TAX[0] with type "VA".
            // AddSellerTAX appends TAX[1] with the type it was given, "FC".
            Assert.Equal(new[] { "Seller GmbH", "Berlin", "Anna", "DE123456789", "VA", "201/113/40209", "FC" }, new[] { z.Seller.Name, z.Seller.City, z.Seller.PersonName, z.Seller.TAX[0].TAXNumber, z.Seller.TAX[0].TAXType, z.Seller.TAX[1].TAXNumber, z.Seller.TAX[1].TAXType });
            string scheme = "";
            Assert.Equal("a@seller.de", x.get_URIUniversalCommunication(true, ref scheme));
            Assert.Equal("EM", scheme);
            // WriteBuyer's last argument is what get_BuyerReference returns, and the one before it
            // becomes the buyer's first tax number.
            Assert.Equal(new[] { "Buyer AG", "K-7", "04011000-12345-67", "DE987654321", "b@buyer.de" }, new[] { z.Buyer.Name, z.Buyer.ID, x.get_BuyerReference(), z.Buyer.TAX[0].TAXNumber, z.Buyer.email });
            // Indexes and LineIDs differ: the lines sit at indexes 0 and 1 but carry positions "1"
            // and "2".
            Assert.Equal(new[] { 0, 1 }, new[] { first, second });
            Assert.Equal(new[] { "1", "2" }, new[] { z.TradeItems[0].PositionNumber_LineID, x.get_SingleTradeItem(second).PositionNumber_LineID });
            // get_Trade_Item(1) and get_SingleTradeItem(second) address the same line.
            Assert.Equal("Service", x.get_Trade_Item(1).TradeProduct.Name.Value);
            Assert.Equal("note", z.TradeItems[0].Note[0].Content[0]);
            Assert.Equal(new[] { "19", "70.00", "5.00", "loyalty", "DE02120300000000202051", "30 days", "20240301", "C-5" }, new[] { x.get_TradeTaxPercent(0), x.get_TradeTaxBasisAmount(0), z.TradeSettlement.TradeAllowanceCharge[0].ActualAmount.Value, z.TradeSettlement.TradeAllowanceCharge[0].Reason, z.TradeSettlement.PaymentMeans[0].CreditorFinancialAccount.IBANID, x.get_PaymentTermsDescription(0), x.get_PaymentTermsDate(0), x.get_SingleTradeItem(second).TradeAgreement.ContractReferencedDocument.IssuerAssignedID });
            // AddPaymentMeans was given the code "58", which reads back as the enum value
            // SEPA_credit_transfer.
            Assert.Equal(iXML.Payment_Means.SEPA_credit_transfer, z.TradeSettlement.PaymentMeans[0].TypeCode);
            Assert.Equal(new[] { "83.30", "13.30", "70.00", "EUR" }, new[] { x.GetMonetarySummation(iXML.SummationType.GrandTotalAmount), x.GetMonetarySummation(iXML.SummationType.TaxTotalAmount), z.TradeSettlement.MonetarySummation.LineTotalAmount.Value, z.TradeSettlement.MonetarySummation.DuePayableAmount.CurrencyID });
        }

        [Fact]
        public void AddProduct_Comfort_Quick_computes_net_price_and_line_total_invariantly_and_restores_the_culture()
        {
            // The old culture is saved so the finally block can put it back for later tests on
            // this thread.
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator. The expected strings below use dots, so
            // the method must format invariantly.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                XML x = new XML();
                x.Create_Invoice("RE-2");
                // Worked numbers: gross 10 minus allowance 1.5 gives net 8.50, and 3 × 8.50 gives
                // line total 25.50. No tax type is passed, yet the type reads back as "VAT", and
                // the position "7" is kept as the LineID.
                iXML.TradeItem item = x.get_SingleTradeItem(x.AddProduct_Comfort_Quick("7", "Screw", "", "S-9", "", 3, "H87", 10, "EUR", 1.5, "bulk", "19"));
                Assert.Equal(new[] { "7", "3.00", "10.00", "1.50", "8.50", "25.50", "VAT" }, new[] { item.PositionNumber_LineID, item.TradeDelivery.BilledQuantity.BasisQuantity, item.TradeAgreement.GrossPriceProductTradePrice.ChargeAmount.Value, item.TradeAgreement.GrossPriceProductTradePrice.AppliedTradeAllowanceCharge[0].ActualAmount.Value, item.TradeAgreement.NetPriceProductTradePrice.ChargeAmount.Value, item.TradeSettlement.Monetary_Summation.LineTotalAmount.Value, item.TradeSettlement.TradeTax.TypeCode });
                // The call must not leave a different culture set on the thread.
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Fact]
        public void A_position_number_used_twice_is_refused_with_an_error()
        {
            XML x = new XML();
            x.Create_Invoice("RE-3");
            Assert.Equal(0, AddWidget(x, "1"));
            // A second line at position "1" is refused with -1. Last_Error explains why, and
            // TradeItems still holds one line.
            Assert.Equal(-1, AddWidget(x, "1"));
            Assert.Contains("can only exist once per position", x.Last_Error);
            Assert.Single(x.get_ZUGFeRD_Structure().TradeItems);
        }

        [Fact]
        public void A_missing_referenced_file_is_refused_with_false()
        {
            XML x = new XML();
            x.Create_Invoice("RE-6");
            int item = AddWidget(x, "1");
            string missing = System.IO.Path.Combine(TestCertificates.Folder, "none.pdf");
            // Both file-reference members return false for a path that does not exist and write
            // nothing. The buyer's reference stays null, and so does the line's reference ID.
            Assert.False(x.Add_AdditionalReferencedFile(missing, "A-1", "", "916"));
            Assert.False(x.Add_ReferencedFileVBA(1, item, missing, "A-1", "", "1", "916", "", "", "", "", "application/pdf"));
            Assert.Null(x.get_ZUGFeRD_Structure().Buyer.AdditionalReferencedDocument);
            Assert.Null(x.get_Trade_Item(item).TradeAgreement.AdditionalReferencedDocument.IssuerAssignedID);
        }

        [Fact]
        public void A_tax_index_past_the_end_reads_empty_writes_nothing_and_sets_the_error()
        {
            XML x = new XML();
            x.Create_Invoice("RE-7");
            x.AddTradeTax("1.90", "EUR", "10.00", "EUR", "VAT", "S", "19");
            // Clearing Last_Error first means any "out of range" text seen next comes from the
            // read at index 1 alone.
            x.Last_Error = "";
            // With one tax entry, index 1 is past the end, and the getter returns "" instead of
            // throwing.
            Assert.Equal("", x.get_TradeTaxPercent(1));
            Assert.Contains("out of range", x.Last_Error);
            // A write at the bad index changes nothing: one entry remains, and entry 0 keeps
            // category "S".
            x.set_TradeTaxCategory(1, "Z");
            Assert.Single(x.get_ZUGFeRD_Structure().TradeSettlement.TradeTAX);
            Assert.Equal("S", x.get_TradeTaxCategory(0));
        }

        [Fact]
        public void A_second_Create_Invoice_clears_the_first_invoice_and_its_position_numbers()
        {
            XML x = new XML();
            x.Create_Invoice("RE-4", "first", "20240131", "102", "", "", "EUR");
            x.WriteSeller("Seller GmbH", "10115", "Berlin", "Str. 1");
            AddWidget(x, "1");
            // Called with only an ID, Create_Invoice drops the lines, the seller name and the
            // notes. The date reads as today in yyyyMMdd form and the format as "102".
            x.Create_Invoice("RE-5");
            iXML.ZUGFeRD z = x.get_ZUGFeRD_Structure();
            Assert.Null(z.TradeItems);
            Assert.Null(z.Seller.Name);
            Assert.Null(z.HeaderExchangedDocument.Document_Note);
            Assert.Equal(new[] { "RE-5", DateTime.Now.ToString("yyyyMMdd"), "102" }, new[] { x.get_Document_ID(), x.get_Document_Date(), x.get_Document_DateFormat() });
            // Position "1" is free again, and the new line gets index 0.
            Assert.Equal(0, AddWidget(x, "1"));
        }
    }
}
