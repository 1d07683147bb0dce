// Stand-in for UnityEngine.Space (headless engine for running the game under .NET).
namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }
}
