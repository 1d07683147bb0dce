// Stand-in for UnityEngine AndroidJavaObject, AndroidJavaClass, ScreenCapture and ScriptableObject: no Android and no screen here.
namespace UnityEngine
{
    // Inert: calls do nothing and answer the default value.
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) => default;

        public T GetStatic<T>(string fieldName) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class ScreenCapture
    {
        // Nothing is rendered headless, so no file is written.
        public static void CaptureScreenshot(string filename) { }
    }

    public class ScriptableObject : Object
    {
    }
}
