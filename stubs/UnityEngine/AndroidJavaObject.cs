// Stand-in for the Unity engine (UnityEngine): the bridge to Java classes on an Android device. It
// finds the device-side class of that full name among the loaded assemblies (stubs/Device holds
// the stand-ins) and calls its methods by name.
using System;
using System.Reflection;

namespace UnityEngine {
	public class AndroidJavaObject {
		private readonly object _instance;

		public AndroidJavaObject(string className, params object[] args) {
			Type type = Engine.FindType(className);
			if (type == null) {
				throw new Exception("java.lang.ClassNotFoundException: " + className);
			}
			_instance = Activator.CreateInstance(type, args);
		}

		public void Call(string methodName, params object[] args) {
			Invoke(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args) {
			return (ReturnType)Invoke(methodName, args);
		}

		private object Invoke(string methodName, object[] args) {
			MethodInfo method = _instance.GetType().GetMethod(methodName);
			if (method == null) {
				throw new Exception("java.lang.NoSuchMethodError: " + methodName);
			}
			return method.Invoke(_instance, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
