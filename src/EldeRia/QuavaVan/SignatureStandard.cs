namespace EldeRia.QuavaVan
{
    /// <summary>
    /// BasicSignature signs through .NET's SignedCms, AdvancedSignature through BouncyCastle.
    /// </summary>
    enum SignatureStandard
    {
        BasicSignature,
        AdvancedSignature
    }
}
