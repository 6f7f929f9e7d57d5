namespace EldeRia.QuavaVan
{
    /// <summary>
    /// Hash algorithms of a signature or time stamp. The names are also Oid friendly names
    /// (new Oid("SHA256")), so they must stay as they are.
    /// </summary>
    enum HashAlgorithm
    {
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }
}
