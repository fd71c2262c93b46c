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

	public static class Time
	{
		/// <summary>
		/// Read-only in Unity; settable here.
		/// </summary>
		public static float deltaTime = 1; //a frame is 1 s unless set
	}
}
