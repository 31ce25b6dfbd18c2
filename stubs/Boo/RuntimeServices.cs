// Stand-in for the Boo language runtime (Boo.Lang.Runtime), which is not served here: the one
// helper the scripts call.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // True when the two values are equal.
        public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);
    }
}
