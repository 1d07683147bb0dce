// Stand-in for UnityEngine.Resources: there are no assets, so nothing loads.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => null;

        public static Object Load(string path, Type systemTypeInstance) => null;

        public static T Load<T>(string path) where T : Object => null;

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }
}
