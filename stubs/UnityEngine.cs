// Stand-in for Unity's UnityEngine, not Unity: only the members that ModuleFueldump calls.
namespace UnityEngine
{
	public class Component
	{
		public string name;
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true; //Unity runs no Update of a disabled behaviour
	}
}
