/// <summary>
/// Stands in for the external card signer that SelravioCrypto reaches (as Crypto, in the global
/// namespace) when a certificate's key is no .NET key object, e.g. a smart-card key: it signs a hash
/// with the key of the certificate whose thumbprint it is given. No card and no such component exist
/// here, so it signs nothing and says so with an empty result.
/// </summary>
public static class Crypto
{
    public static byte[] get_AloahasignHASH_BA(string FingerPrint, byte[] Hash)
    {
        return new byte[0];
    }
}
