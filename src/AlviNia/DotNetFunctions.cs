/*
 * Declares an empty internal class in the AlviNia namespace; it has no fields, methods or
 * behavior.
 */
using Microsoft.VisualBasic.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security;

namespace AlviNia
{
    internal class DotNetFunctions
    {
    }
}
