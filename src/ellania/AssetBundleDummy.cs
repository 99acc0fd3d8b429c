/*
 * Stands in as an AssetBundleInterface that loads nothing. Every Load and LoadAll returns null,
 * Contains and both IsValid overloads return false, and constructing one logs an error.
 */
using UnityEngine;

namespace ellania
{
    public class AssetBundleDummy : System.IDisposable, AssetBundleInterface
    {
        //=====================================================================
        // public function :

        public AssetBundleDummy(string path)
        {
            Debug.LogError("Can use AssetBundleDummy in editor.");
        }

        /// <summary>
        /// Nothing is held, so disposing has no effect.
        /// </summary>
        public void Dispose()
        {
        }

        public Object mainAsset
        {
            get
            {
                return null;
            }
        }

        public bool Contains(string name)
        {
            // Defers to Load, which returns null here, so the result is false.
            return Load(name) != null;    
        }
        
        public Object Load(string name, System.Type type)
        {
            return null;
        }
        
        public Object Load(string name)
        {
            return Load(name, typeof(Object));
        }
        
        public Object[] LoadAll()
        {
            return LoadAll(null);
        }
        
        public Object[] LoadAll(System.Type type)
        {
            return null;
        }
        
        public AssetBundleRequest LoadAsync(string name, System.Type type)
        {
            return null;
        }
        
        public bool IsValid()
        {
            return false;
        }
        
        public static bool IsValid(string path)
        {
            return false;
        }
    }
}
