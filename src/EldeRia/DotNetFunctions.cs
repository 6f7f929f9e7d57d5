/*
 * Declares an empty internal class, DotNetFunctions, that has no members.
 */
namespace EldeRia
{
    internal class DotNetFunctions
    {
    }
}
