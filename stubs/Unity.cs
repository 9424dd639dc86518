// Stand-in for the Unity engine: only the members PlayerSpawn calls.
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Transform { public Vector3 position; }

    public class MonoBehaviour { public Transform transform = new(); }

    public class GameObject { }

    public class WaitForSeconds { public WaitForSeconds(float seconds) { } }

    public class AssetBundleCreateRequest { public bool isDone = true; public AssetBundle assetBundle; }

    public class AssetBundle
    {
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new() { assetBundle = File.Exists(path) ? new AssetBundle() : null };
        /// <summary>
        /// Always returns a new T, whatever the name; Unity returns null when the bundle has no
        /// such asset.
        /// </summary>
        public T LoadAsset<T>(string name) where T : new() => new T();
    }
}

namespace UnityEngine.SceneManagement { class Empty { } }
