// Stand-in for UnityEngine's script attributes (AddComponentMenu, RequireComponent, HideInInspector) and the
// LogType enum of log callbacks (Unity engine). The attributes only mark the code; there is no editor here.
using System;

namespace UnityEngine
{
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public sealed class HideInInspector : Attribute
	{
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }
}
