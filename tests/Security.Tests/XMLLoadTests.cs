/*
 * Tests XML.LoadXML and the readers around it in three ways. A literal CII invoice is loaded and
 * checked field by field. An invoice built in code is saved, loaded into a new object and saved
 * again, and the two texts are compared. Foreign, malformed and missing files must be refused with
 * a message in Last_Error. All inputs are written into TestCertificates.Folder by Write. Loading
 * needs a licensed object; an unlicensed one returns null with "Not Licensed".
 */
using System.IO;
using AlviNia;
using Xunit;

namespace Security.Tests
{
    public class XMLLoadTests
    {
        const string Invoice2 = @"<?xml version='1.0' encoding='UTF-8'?>
<rsm:CrossIndustryInvoice xmlns:rsm='urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100' xmlns:ram='urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100' xmlns:udt='urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100'>
 <rsm:ExchangedDocumentContext><ram:GuidelineSpecifiedDocumentContextParameter><ram:ID>urn:cen.eu:en16931:2017#compliant#urn:xoev-de:kosit:standard:xrechnung_2.3</ram:ID></ram:GuidelineSpecifiedDocumentContextParameter></rsm:ExchangedDocumentContext>
 <rsm:ExchangedDocument><ram:ID>RE-4711</ram:ID><ram:TypeCode>380</ram:TypeCode><ram:IssueDateTime><udt:DateTimeString format='102'>20240131</udt:DateTimeString></ram:IssueDateTime></rsm:ExchangedDocument>
 <rsm:SupplyChainTradeTransaction>
  <ram:IncludedSupplyChainTradeLineItem><ram:AssociatedDocumentLineDocument><ram:LineID>1</ram:LineID></ram:AssociatedDocumentLineDocument><ram:SpecifiedTradeProduct><ram:Name>Bolt</ram:Name></ram:SpecifiedTradeProduct>
   <ram:SpecifiedLineTradeAgreement><ram:NetPriceProductTradePrice><ram:ChargeAmount>2.50</ram:ChargeAmount></ram:NetPriceProductTradePrice></ram:SpecifiedLineTradeAgreement>
   <ram:SpecifiedLineTradeDelivery><ram:BilledQuantity unitCode='H87'>4</ram:BilledQuantity></ram:SpecifiedLineTradeDelivery>
   <ram:SpecifiedLineTradeSettlement><ram:ApplicableTradeTax><ram:TypeCode>VAT</ram:TypeCode><ram:CategoryCode>S</ram:CategoryCode><ram:RateApplicablePercent>19</ram:RateApplicablePercent></ram:ApplicableTradeTax><ram:SpecifiedTradeSettlementLineMonetarySummation><ram:LineTotalAmount>10.00</ram:LineTotalAmount></ram:SpecifiedTradeSettlementLineMonetarySummation></ram:SpecifiedLineTradeSettlement></ram:IncludedSupplyChainTradeLineItem>
  <ram:IncludedSupplyChainTradeLineItem><ram:AssociatedDocumentLineDocument><ram:LineID>2</ram:LineID></ram:AssociatedDocumentLineDocument><ram:SpecifiedTradeProduct><ram:Name>Nut</ram:Name></ram:SpecifiedTradeProduct>
   <ram:SpecifiedLineTradeDelivery><ram:BilledQuantity unitCode='H87'>10</ram:BilledQuantity></ram:SpecifiedLineTradeDelivery>
   <ram:SpecifiedLineTradeSettlement><ram:SpecifiedTradeSettlementLineMonetarySummation><ram:LineTotalAmount>5.00</ram:LineTotalAmount></ram:SpecifiedTradeSettlementLineMonetarySummation></ram:SpecifiedLineTradeSettlement></ram:IncludedSupplyChainTradeLineItem>
  <ram:ApplicableHeaderTradeAgreement><ram:BuyerReference>04011000-1234512345-06</ram:BuyerReference>
   <ram:SellerTradeParty><ram:Name>Seller GmbH</ram:Name><ram:PostalTradeAddress><ram:PostcodeCode>10115</ram:PostcodeCode><ram:CityName>Berlin</ram:CityName><ram:CountryID>DE</ram:CountryID></ram:PostalTradeAddress><ram:SpecifiedTaxRegistration><ram:ID schemeID='VA'>DE123456789</ram:ID></ram:SpecifiedTaxRegistration></ram:SellerTradeParty>
   <ram:BuyerTradeParty><ram:ID>K-17</ram:ID><ram:Name>Buyer AG</ram:Name><ram:PostalTradeAddress><ram:CityName>Hamburg</ram:CityName></ram:PostalTradeAddress></ram:BuyerTradeParty></ram:ApplicableHeaderTradeAgreement>
  <ram:ApplicableHeaderTradeDelivery/>
  <ram:ApplicableHeaderTradeSettlement><ram:InvoiceCurrencyCode>EUR</ram:InvoiceCurrencyCode>
   <ram:ApplicableTradeTax><ram:CalculatedAmount>2.85</ram:CalculatedAmount><ram:TypeCode>VAT</ram:TypeCode><ram:BasisAmount>15.00</ram:BasisAmount><ram:CategoryCode>S</ram:CategoryCode><ram:RateApplicablePercent>19</ram:RateApplicablePercent></ram:ApplicableTradeTax>
   <ram:SpecifiedTradeSettlementHeaderMonetarySummation><ram:LineTotalAmount>15.00</ram:LineTotalAmount><ram:TaxBasisTotalAmount>15.00</ram:TaxBasisTotalAmount><ram:TaxTotalAmount currencyID='EUR'>2.85</ram:TaxTotalAmount><ram:GrandTotalAmount>17.85</ram:GrandTotalAmount><ram:DuePayableAmount>17.85</ram:DuePayableAmount></ram:SpecifiedTradeSettlementHeaderMonetarySummation>
  </ram:ApplicableHeaderTradeSettlement>
 </rsm:SupplyChainTradeTransaction>
</rsm:CrossIndustryInvoice>";

        /// <summary>
        /// Overwrites any earlier file of that name and returns the full path for the loaders.
        /// </summary>
        static string Write(string name, string text)
        {
            string path = Path.Combine(TestCertificates.Folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void Licensed_LoadXML_reads_a_2x_invoice_into_its_fields()
        {
            XML x = Licence.Licensed(new XML());
            // LoadXML returns non-null on success and fills ZUGFeRDData, which the asserts read.
            Assert.NotNull(x.LoadXML(Write("literal2.xml", Invoice2)));
            iXML.ZUGFeRD z = x.ZUGFeRDData;
            // ZUGFeRD_Version is a non-public instance field read through reflection. If it is
            // renamed, GetField returns null and this line throws. After loading, it must hold
            // xInvoice.
            Assert.Equal(iXML.ZUGFeRDVersion.xInvoice, (iXML.ZUGFeRDVersion)typeof(XML).GetField("ZUGFeRD_Version", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(x));
            // The xrechnung suffix in the guideline ID must set IsXRechnung.
            Assert.True(z.VersionProperties.IsXRechnung);
            // The same guideline ID maps to the comfort profile.
            Assert.Equal(iXML.ZUGFeRDProfile.comfort, z.SpecifiedExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter);
            Assert.Equal("RE-4711", z.HeaderExchangedDocument.Document_ID);
            Assert.Equal(iXML.DocumentType.Invoice, z.HeaderExchangedDocument.Document_Type);
            Assert.Equal("20240131", z.HeaderExchangedDocument.Document_Date);
            // "102" comes from the format attribute on DateTimeString.
            Assert.Equal("102", z.HeaderExchangedDocument.Document_DateFormat);
            Assert.Equal(2, z.TradeItems.Length);
            // TradeItems follows document order, so index 1 is the line with LineID 2.
            Assert.Equal("2", z.TradeItems[1].PositionNumber_LineID);
            Assert.Equal("Bolt", z.TradeItems[0].TradeProduct.Name.Value);
            // The unit comes from the unitCode attribute on BilledQuantity.
            Assert.Equal("H87", z.TradeItems[1].TradeDelivery.BilledQuantity.UnitCode);
            Assert.Equal("2.50", z.TradeItems[0].TradeAgreement.NetPriceProductTradePrice.ChargeAmount.Value);
            Assert.Equal("19", z.TradeItems[0].TradeSettlement.TradeTax.RateApplicablePercent);
            // The second line has no tax or price, but its line total must still be read.
            Assert.Equal("5.00", z.TradeItems[1].TradeSettlement.Monetary_Summation.LineTotalAmount.Value);
            Assert.Equal("2.85", z.TradeSettlement.TradeTAX[0].CalculatedAmount.Value);
            Assert.Equal("15.00", z.TradeSettlement.TradeTAX[0].BasisAmount.Value);
            Assert.Equal("EUR", z.TradeSettlement.InvoiceCurrencyCode);
            // This is the only amount in the file with a currencyID, so it checks that attributes
            // on amounts are read.
            Assert.Equal("EUR", z.TradeSettlement.MonetarySummation.TaxTotalAmount.CurrencyID);
            Assert.Equal("17.85", z.TradeSettlement.MonetarySummation.GrandTotalAmount.Value);
            Assert.Equal("Seller GmbH", z.Seller.Name);
            Assert.Equal("DE123456789", z.Seller.TAX[0].TAXNumber);
            Assert.Equal("VA", z.Seller.TAX[0].TAXType);
            // The city is read even though the buyer's address holds nothing else.
            Assert.Equal("Hamburg", z.Buyer.City);
            Assert.Equal("K-17", z.Buyer.ID);
            // BuyerReference sits directly under the header agreement in the XML but lands on
            // Buyer.BuyerReference in the structure.
            Assert.Equal("04011000-1234512345-06", z.Buyer.BuyerReference);
        }

        // build -> SaveXML -> LoadXML into a fresh object -> SaveXML gives the same XML: the reader reads every field written
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void Licensed_LoadXML_round_trip_gives_the_same_XML_in_ZUGFeRD_1_and_2x(int Dialect)
        {
            // Dialect is cast straight to ZUGFeRDVersion, and its ToString is used in the file
            // names at 413.
            iXML.ZUGFeRDVersion Standard = (iXML.ZUGFeRDVersion)Dialect;
            // A small CSV that is attached twice below, once to a line and once to the header.
            string file = Write("hours.csv", "day;hours\n1;8\n");
            // Starts from XMLSaveTests.Invoice with the extended profile and adds as many optional
            // fields as possible, so the round trip covers them.
            XML x = XMLSaveTests.Invoice(iXML.ZUGFeRDProfile.extended);
            // The test flag, process parameter and copy flag are set straight on ZUGFeRDData. The
            // writer must emit them and the reader must restore them.
            x.ZUGFeRDData.SpecifiedExchangedDocumentContext.TestIndicator = true;
            x.ZUGFeRDData.SpecifiedExchangedDocumentContext.BusinessProcessSpecifiedDocumentContextParameter = "urn:process";
            x.ZUGFeRDData.HeaderExchangedDocument.Document_IsCopy = true;
            x.AddDocumentNote("second", "AAI", "ST1");
            x.WriteSellerContactPerson("Eva", "Sales", "eva@seller.de", "030 1", "030 2");
            x.WriteBuyerContactPerson("Max", "Purchase", "max@buyer.de", "089 1", "089 2");
            x.AddSellerGlobalID("4000001000005", "0088");
            x.AddBuyerTAX("DE987654321", "VA");
            x.set_URIUniversalCommunication("buyer@buyer.de", "EM", false);
            x.WriteShipToTradeParty("Lager", "20095", "Hamburg", "Kai 1", "Tor 2", "DE", "L-1");
            x.WriteInvoiceeTradeParty("Buchhaltung", "80331", "München", "Weg 3", "", "DE", "B-9", "DE111111111");
            // Worked numbers: gross 2.00 minus allowance 0.10 gives net 1.90, and 3 × 1.90 gives
            // line total 5.70.
            x.AddProduct_Comfort("10", "line note", "S-1", "3", "H87", "Schraube", "verzinkt", "2.00", "EUR", "1", "H87", false, "0.10", "EUR", "Rabatt", "1.90", "EUR", "1", "H87", "VAT", "S", "19", "", "5.70", "EUR", "4012345000009", "0160");
            // The billing period and the order reference go to the line at index 2, the same line
            // that is edited through z.TradeItems[2] below.
            x.ItemWriteBillingPeriod(2, "20240101", "20240131");
            x.Add_ReferencedDocument(iXML.WhichReferencedDocument.BuyerOrderReferencedDocument, 2, "PO-1", "3", "20240115", "102");
            Assert.True(x.Add_ReferencedFile(iXML.WhichReferencedFile.LineItem_AdditionalReferencedDocument, 2, file, "F-2", "urn:f2", "", "916", "Liste", "", "20240102", "102", "text/csv"));
            x.AddTradeAllowanceCharge(true, "17.50", "EUR", "1.00", "EUR", "VAT", "S", "19", "Fracht");
            x.AddLogisticsServiceCharge("Versand", "4.90", "EUR", "VAT", "S", "19");
            // Two payment means and a card entry give PaymentMeans several elements, so the writer
            // and reader must handle repetition.
            x.AddPaymentMeans(iXML.Payment_Means.SEPA_credit_transfer, "Überweisung", "DE02120300000000202051", "Seller GmbH", "", "BYLADEM1001", "12030000", "DKB");
            x.AddPaymentMeans(iXML.Payment_Means.SEPA_direct_debit, "Lastschrift", "DE02500105170137075030", "Käufer AG", "", "", "", "", true, "DE98ZZZ09999999999", "SEPA");
            x.AddPaymentMeansCard(iXML.Payment_Means.BankCard, "Karte", "4111", "Max");
            x.AddTradePaymentTerms("14 Tage", "20240214", "102", "MANDATE-1");
            x.WriteBillingPeriod("20240101", "20240131");
            x.AddReceivableSpecifiedTradeAccountingAccount("4711", "1");
            x.AddBuyerOrderReferencedDocument("PO-1", "20240115", "102");
            x.AddSellerAssignedID("SO-1", "20240116", "102");
            x.AddContractReferencedDocument("C-1", "20230101", "102");
            x.AddSpecifiedProcuringProject("P-1", "Projekt");
            x.AddDeliveryNote("DN-1", "20240130", "102");
            x.SetDespatchAdviceReferencedDocument("DA-1", "20240129", "102");
            x.SetActualDeliveryDate("20240130");
            x.AddAdditionalReferencedDocument("AR-1", "AAB", "20240101", "102");
            Assert.True(x.Add_AdditionalReferencedFile(file, "F-1", "urn:f1", "916", "Stunden", "", "20240101", "102", "text/csv"));
            x.Add_ReferencedDocument(iXML.WhichReferencedDocument.GLOBAL_UltimateCustomerOrderReferencedDocument, 0, "UC-1", "", "20240110", "102");
            iXML.ZUGFeRD z = x.ZUGFeRDData; // what no data-entry member writes
            z.TradeSettlement.CreditorReferenceID = "CR-1";
            z.Seller.AddressLine3 = "Hof";
            z.Seller.CountrySubDivisionName = "BE";
            z.TradeSettlement.TradeTAX[0].ExemptionReason = "none";
            z.TradeSettlement.TradeTAX[0].TaxPointDate = "20240131";
            z.TradeSettlement.TradeTAX[0].DueDateTypeCode = "5";
            z.TradeSettlement.TradeTAX[0].LineTotalBasisAmount = new iXML.Amount { Value = "17.50", CurrencyID = "EUR" };
            z.TradeSettlement.TradeAllowanceCharge[0].SequenceNumeric = "1";
            z.TradeSettlement.TradeAllowanceCharge[0].ReasonCode = "FC";
            z.TradeSettlement.TradePaymentTerms[0].PartialPaymentAmount = new[] { new iXML.Amount { Value = "10.00", CurrencyID = "EUR" } };
            z.TradeSettlement.TradePaymentTerms[0].ApplicableTradePaymentDiscountTerms = new iXML.ApplicableTradePaymentDiscountTerms { BasisDateTime = new iXML.DocumentDate { Document_Date = "20240131", Document_DateFormat = "102" }, BasisPeriod = "7", UnitCode = "DAY", CalculationPercent = "2", ActualDiscountAmount = "0.40" };
            z.TradeItems[2].TradeDelivery.PackageQuantity = new iXML.Quantity { BasisQuantity = "1", UnitCode = "XPK" };
            z.TradeItems[2].TradeProduct.ApplicableProductCharacteristics = new iXML.TradeProductCharacteristic { TypeCode = "T", Description = "Länge", CharacteristicsValue = "20 mm" };
            z.TradeItems[2].TradeAgreement.QuotationReferencedDocument.IssuerAssignedID = "Q-1";
            z.TradeItems[2].TradeAgreement.ContractReferencedDocument.IssuerAssignedID = "C-1";
            // Assigning z back makes the edits take effect whether or not the getter returns the
            // object x holds.
            x.ZUGFeRDData = z;
            // The enum name prefixes the file names, so the two Theory cases keep separate files.
            string first = Path.Combine(TestCertificates.Folder, Standard + "-first.xml"), second = Path.Combine(TestCertificates.Folder, Standard + "-second.xml");
            // Standard is passed by ref. Last_Error becomes the assertion message when saving
            // fails.
            Assert.True(x.SaveXML(first, "", ref Standard), x.Last_Error);

            XML y = Licence.Licensed(new XML());
            Assert.NotNull(y.LoadXML(first));
            iXML.ZUGFeRDVersion auto = iXML.ZUGFeRDVersion.auto;
            Assert.True(y.SaveXML(second, "", ref auto), y.Last_Error);
            Assert.Equal(Standard, auto);
            // Comparing the full texts means any field the reader drops or changes makes them
            // differ.
            Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
        }

        [Fact]
        public void Licensed_LoadXML_refuses_no_invoice_and_broken_XML_and_get_ZUGFeRDStructure_leaves_the_invoice()
        {
            XML x = Licence.Licensed(new XML());
            // The root element has the right name but a foreign namespace. LoadXML returns null
            // and reports "no ZUGFeRD invoice".
            Assert.Null(x.LoadXML(Write("other.xml", "<rsm:CrossIndustryInvoice xmlns:rsm='urn:other'/>")));
            Assert.Contains("no ZUGFeRD invoice", x.Last_Error);
            x.Last_Error = "";
            // Mismatched tags make the file malformed, so FillZUGFeRD_Structure returns false with
            // some message.
            Assert.False(x.FillZUGFeRD_Structure(Write("broken.xml", "<a><b></a>")));
            Assert.NotEqual("", x.Last_Error);
            x.Last_Error = "";
            Assert.False(x.FillZUGFeRD_Structure(Path.Combine(TestCertificates.Folder, "none.xml")));
            Assert.Contains("not found", x.Last_Error);
            // For a missing file, get_ZUGFeRDStructure still returns a structure, but its
            // TradeItems is null.
            Assert.Null(x.get_ZUGFeRDStructure(Path.Combine(TestCertificates.Folder, "none.xml")).TradeItems);
            Assert.Equal("RE-4711", x.get_ZUGFeRDStructure(Write("literal2b.xml", Invoice2)).HeaderExchangedDocument.Document_ID);
            Assert.Null(x.ZUGFeRDData.HeaderExchangedDocument.Document_ID);
        }

        [Fact]
        public void LoadXML_unlicensed_gives_null_and_Not_Licensed()
        {
            XML x = new XML();
            // A second argument is given, and the call is still refused with exactly "Not
            // Licensed".
            Assert.Null(x.LoadXML(Write("literal2c.xml", Invoice2), "no key"));
            Assert.Equal("Not Licensed", x.Last_Error);
        }
    }
}
