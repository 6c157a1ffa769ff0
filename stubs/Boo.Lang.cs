// Stand-in for Boo.Lang, the runtime library Unity ships beside its engine: the two
// RuntimeServices operators the scripts call.
namespace Boo.Lang
{
    namespace Runtime
    {
        public static class RuntimeServices
        {
            public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);

            public static string op_Addition(string lhs, object rhs) => lhs + rhs;
        }
    }
}
