using System.Reflection;

namespace Security.Tests
{
    static class Licence
    {
        // No licence key is valid here: a test enters behind the product licence check by setting the
        // instance's private licensed flag (_Licensed or _licensed), and its name says so.
        public static T Licensed<T>(T o)
        {
            const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;
            (typeof(T).GetField("_Licensed", Flags) ?? typeof(T).GetField("_licensed", Flags)).SetValue(o, true);
            return o;
        }
    }
}
