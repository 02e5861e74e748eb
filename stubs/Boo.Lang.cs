// Stand-in for Boo.Lang's runtime, which NuGet does not serve: the string joins that MissionGUI calls.
namespace Boo.Lang.Runtime {

public static class RuntimeServices {
	public static string op_Addition (string lhs, string rhs){ return lhs + rhs; }
	public static string op_Addition (string lhs, object rhs){ return lhs + rhs; }
}
}
