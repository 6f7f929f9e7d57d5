using System;
using System.IO;
using System.Xml;
using AlviNia;
using Xunit;

namespace Security.Tests
{
    public class XMLSaveTests
    {
        static readonly string Folder = Directory.CreateDirectory(Path.Combine(TestCertificates.Folder, "xmlsave")).FullName;

        // the invoice filled directly (data-entry members follow)
        static XML Invoice()
        {
            XML x = Licence.Licensed(new XML());
            x.ZUGFeRDData.HeaderExchangedDocument.Document_ID = "R-1";
            x.ZUGFeRDData.HeaderExchangedDocument.Document_Type = iXML.DocumentType.Invoice;
            x.ZUGFeRDData.HeaderExchangedDocument.Document_Date = "20240131";
            x.ZUGFeRDData.TradeSettlement.InvoiceCurrencyCode = "EUR";
            x.ZUGFeRDData.Seller.Name = "Seller GmbH";
            x.ZUGFeRDData.Seller.TAX = new[] { new iXML.TAX { TAXNumber = "DE123", TAXType = "VA" } };
            x.ZUGFeRDData.Buyer.Name = "Buyer AG";
            x.ZUGFeRDData.TradeItems = new iXML.TradeItem[2];
            for (int i = 0; i < 2; i++)
            {
                x.ZUGFeRDData.TradeItems[i].PositionNumber_LineID = (i + 1).ToString();
                x.ZUGFeRDData.TradeItems[i].TradeProduct.Name.Value = "Item " + i;
                x.ZUGFeRDData.TradeItems[i].TradeDelivery.BilledQuantity = new iXML.Quantity { BasisQuantity = "2", UnitCode = "C62" };
                x.ZUGFeRDData.TradeItems[i].TradeAgreement.NetPriceProductTradePrice.ChargeAmount.Value = "5.00";
                x.ZUGFeRDData.TradeItems[i].TradeSettlement.TradeTax = new iXML.Trade_Tax { TypeCode = "VAT", CategoryCode = "S", ApplicablePercent = "19" };
                x.ZUGFeRDData.TradeItems[i].TradeSettlement.Monetary_Summation.LineTotalAmount.Value = "10.00";
            }
            x.ZUGFeRDData.TradeSettlement.TradeTAX = new[] { new iXML.TradeTax { CalculatedAmount = new iXML.Amount { Value = "3.80" }, BasisAmount = new iXML.Amount { Value = "20.00" }, TypeCode = "VAT", CategoryCode = "S", ApplicablePercent = "19" } };
            x.ZUGFeRDData.TradeSettlement.MonetarySummation.LineTotalAmount.Value = "20.00";
            x.ZUGFeRDData.TradeSettlement.MonetarySummation.TaxTotalAmount.Value = "3.80";
            x.ZUGFeRDData.TradeSettlement.MonetarySummation.GrandTotalAmount.Value = "23.80";
            x.ZUGFeRDData.TradeSettlement.MonetarySummation.DuePayableAmount.Value = "23.80";
            return x;
        }

        static XmlNamespaceManager Read(string path, out XmlDocument doc, bool v1)
        {
            doc = new XmlDocument();
            doc.Load(path);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("rsm", v1 ? "urn:ferd:CrossIndustryDocument:invoice:1p0" : "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100");
            ns.AddNamespace("ram", "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:" + (v1 ? "12" : "100"));
            return ns;
        }

        [Fact]
        public void SaveXML_licensed_writes_the_invoice_as_ZUGFeRD_1_0_and_2x()
        {
            foreach (iXML.ZUGFeRDVersion version in new[] { iXML.ZUGFeRDVersion.ZUGFeRD, iXML.ZUGFeRDVersion.xInvoice })
            {
                bool v1 = version == iXML.ZUGFeRDVersion.ZUGFeRD;
                XML x = Invoice();
                x.ZUGFeRDData.SpecifiedExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter = iXML.ZUGFeRDProfile.comfort;
                string path = Path.Combine(Folder, version + ".xml");
                iXML.ZUGFeRDVersion chosen = version;
                Assert.True(x.SaveXML(path, "", ref chosen), x.Last_Error);
                Assert.Equal(version, chosen);
                XmlNamespaceManager ns = Read(path, out XmlDocument doc, v1);
                Assert.Equal(v1 ? "CrossIndustryDocument" : "CrossIndustryInvoice", doc.DocumentElement.LocalName);
                string t = v1 ? "rsm:SpecifiedSupplyChainTradeTransaction/" : "rsm:SupplyChainTradeTransaction/";
                string h = t + (v1 ? "ram:ApplicableSupplyChainTrade" : "ram:ApplicableHeaderTrade");
                Assert.Equal(v1 ? "urn:ferd:CrossIndustryDocument:invoice:1p0:comfort" : "urn:cen.eu:en16931:2017",
                    doc.DocumentElement.SelectSingleNode("*/ram:GuidelineSpecifiedDocumentContextParameter/ram:ID", ns).InnerText);
                Assert.Equal("Seller GmbH", doc.DocumentElement.SelectSingleNode(h + "Agreement/ram:SellerTradeParty/ram:Name", ns).InnerText);
                Assert.Equal("Buyer AG", doc.DocumentElement.SelectSingleNode(h + "Agreement/ram:BuyerTradeParty/ram:Name", ns).InnerText);
                XmlNodeList lines = doc.DocumentElement.SelectNodes(t + "ram:IncludedSupplyChainTradeLineItem/*/" + (v1 ? "ram:SpecifiedTradeSettlementMonetarySummation" : "ram:SpecifiedTradeSettlementLineMonetarySummation") + "/ram:LineTotalAmount", ns);
                Assert.Equal(2, lines.Count);
                Assert.Equal("10.00", lines[1].InnerText);
                Assert.Equal("3.80", doc.DocumentElement.SelectSingleNode(h + "Settlement/ram:ApplicableTradeTax/ram:CalculatedAmount", ns).InnerText);
                XmlElement total = (XmlElement)doc.DocumentElement.SelectSingleNode(h + "Settlement/*/ram:GrandTotalAmount", ns);
                Assert.Equal("23.80", total.InnerText);
                Assert.Equal(v1 ? "EUR" : "", total.GetAttribute("currencyID"));
            }
        }
    }
}
