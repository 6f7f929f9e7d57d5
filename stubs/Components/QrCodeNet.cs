// Stands in for the QR code library Gma.QrCodeNet (namespaces Gma.QrCodeNet.Encoding and
// Gma.QrCodeNet.Encoding.Windows.Render), with only the members JalroMexNewLib.GenerateQrCodePng calls; QRCoder does the work.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QRCoder;

namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel { L, M, Q, H }

    /// <summary>The module matrix of a code, without quiet zone.</summary>
    public class BitMatrix
    {
        internal readonly QRCodeData Data;
        internal BitMatrix(QRCodeData data) { Data = data; }
    }

    public class QrCode
    {
        public BitMatrix Matrix { get; internal set; }
    }

    public class QrEncoder
    {
        private readonly ErrorCorrectionLevel level;
        public QrEncoder(ErrorCorrectionLevel level) { this.level = level; }

        public QrCode Encode(string content)
        {
            QRCodeGenerator.ECCLevel ecc = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), level.ToString());
            return new QrCode { Matrix = new BitMatrix(new QRCodeGenerator().CreateQrCode(content, ecc)) };
        }
    }
}

namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public enum QuietZoneModules { Zero = 0, Two = 2, Four = 4 }

    public interface ISizeCalculation { }

    /// <summary>A code of about this pixel width: modules get the largest whole pixel size that fits it.</summary>
    public class FixedCodeSize : ISizeCalculation
    {
        internal readonly int Size;
        internal readonly QuietZoneModules QuietZone;
        public FixedCodeSize(int qrCodeWidth, QuietZoneModules quietZone) { Size = qrCodeWidth; QuietZone = quietZone; }
    }

    public class GraphicsRenderer
    {
        private readonly FixedCodeSize size;
        private readonly Color dark, light;

        public GraphicsRenderer(ISizeCalculation sizeCalculator, Brush darkBrush, Brush lightBrush)
        {
            size = (FixedCodeSize)sizeCalculator;
            dark = ((SolidBrush)darkBrush).Color;
            light = ((SolidBrush)lightBrush).Color;
        }

        public void WriteToStream(BitMatrix matrix, ImageFormat format, Stream stream)
        {
            // QRCoder's matrix carries a quiet zone of 4 modules per side; it draws it or leaves it out.
            bool quiet = size.QuietZone != QuietZoneModules.Zero;
            int modules = matrix.Data.ModuleMatrix.Count - (quiet ? 0 : 8);
            using (Bitmap bitmap = new QRCode(matrix.Data).GetGraphic(Math.Max(1, size.Size / modules), dark, light, quiet))
            {
                bitmap.Save(stream, format);
            }
        }
    }
}
