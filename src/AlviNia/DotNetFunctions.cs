using Microsoft.VisualBasic.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using ASQ.Core.Security.Crypto.Pkcs;

namespace AlviNia
{
    /// <summary>
    /// This class has no members.
    /// </summary>
    internal class DotNetFunctions
    {
    }
}
