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
            Assert.NotNull(x.LoadXML(Write("literal2.xml", Invoice2)));
            iXML.ZUGFeRD z = x.ZUGFeRDData;
            Assert.Equal(iXML.ZUGFeRDVersion.xInvoice, (iXML.ZUGFeRDVersion)typeof(XML).GetField("ZUGFeRD_Version", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(x));
            Assert.True(z.VersionProperties.IsXRechnung);
            Assert.Equal(iXML.ZUGFeRDProfile.comfort, z.SpecifiedExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter);
            Assert.Equal("RE-4711", z.HeaderExchangedDocument.Document_ID);
            Assert.Equal(iXML.DocumentType.Invoice, z.HeaderExchangedDocument.Document_Type);
            Assert.Equal("20240131", z.HeaderExchangedDocument.Document_Date);
            Assert.Equal("102", z.HeaderExchangedDocument.Document_DateFormat);
            Assert.Equal(2, z.TradeItems.Length);
            Assert.Equal("2", z.TradeItems[1].PositionNumber_LineID);
            Assert.Equal("Bolt", z.TradeItems[0].TradeProduct.Name.Value);
            Assert.Equal("H87", z.TradeItems[1].TradeDelivery.BilledQuantity.UnitCode);
            Assert.Equal("2.50", z.TradeItems[0].TradeAgreement.NetPriceProductTradePrice.ChargeAmount.Value);
            Assert.Equal("19", z.TradeItems[0].TradeSettlement.TradeTax.RateApplicablePercent);
            Assert.Equal("5.00", z.TradeItems[1].TradeSettlement.Monetary_Summation.LineTotalAmount.Value);
            Assert.Equal("2.85", z.TradeSettlement.TradeTAX[0].CalculatedAmount.Value);
            Assert.Equal("15.00", z.TradeSettlement.TradeTAX[0].BasisAmount.Value);
            Assert.Equal("EUR", z.TradeSettlement.InvoiceCurrencyCode);
            Assert.Equal("EUR", z.TradeSettlement.MonetarySummation.TaxTotalAmount.CurrencyID);
            Assert.Equal("17.85", z.TradeSettlement.MonetarySummation.GrandTotalAmount.Value);
            Assert.Equal("Seller GmbH", z.Seller.Name);
            Assert.Equal("DE123456789", z.Seller.TAX[0].TAXNumber);
            Assert.Equal("VA", z.Seller.TAX[0].TAXType);
            Assert.Equal("Hamburg", z.Buyer.City);
            Assert.Equal("K-17", z.Buyer.ID);
            Assert.Equal("04011000-1234512345-06", z.Buyer.BuyerReference);
        }

        [Fact]
        public void Licensed_LoadXML_refuses_no_invoice_and_broken_XML_and_get_ZUGFeRDStructure_leaves_the_invoice()
        {
            XML x = Licence.Licensed(new XML());
            Assert.Null(x.LoadXML(Write("other.xml", "<rsm:CrossIndustryInvoice xmlns:rsm='urn:other'/>")));
            Assert.Contains("no ZUGFeRD invoice", x.Last_Error);
            x.Last_Error = "";
            Assert.False(x.FillZUGFeRD_Structure(Write("broken.xml", "<a><b></a>")));
            Assert.NotEqual("", x.Last_Error);
            x.Last_Error = "";
            Assert.False(x.FillZUGFeRD_Structure(Path.Combine(TestCertificates.Folder, "none.xml")));
            Assert.Contains("not found", x.Last_Error);
            Assert.Null(x.get_ZUGFeRDStructure(Path.Combine(TestCertificates.Folder, "none.xml")).TradeItems);
            Assert.Equal("RE-4711", x.get_ZUGFeRDStructure(Write("literal2b.xml", Invoice2)).HeaderExchangedDocument.Document_ID);
            Assert.Null(x.ZUGFeRDData.HeaderExchangedDocument.Document_ID);
        }

        [Fact]
        public void LoadXML_unlicensed_gives_null_and_Not_Licensed()
        {
            XML x = new XML();
            Assert.Null(x.LoadXML(Write("literal2c.xml", Invoice2), "no key"));
            Assert.Equal("Not Licensed", x.Last_Error);
        }
    }
}
