/*
 * Gives access to a shared AssetBundleData and keeps it loaded through its reference count. Each
 * holder, including one made by Clone, adds one reference when it is constructed. Dispose releases
 * that reference once and nulls the field, so a second Dispose does nothing. The finalizer only
 * logs when a holder is collected without Dispose; it does not release. The load members forward
 * to the bundle and need a holder that has not been disposed.
 */
using UnityEngine;

namespace ellania
{
    public class AssetBundleHolder : System.IDisposable, AssetBundleInterface
    {
        //=====================================================================
        // public function :

        public AssetBundleHolder( AssetBundleData data )
        {
            data_ = data;

            data_.AddReference();
        }

        /// <summary>
        /// A holder that reaches this without Dispose never released its reference, so the bundle
        /// stays loaded. The log names its path.
        /// </summary>
        ~AssetBundleHolder()
        {
            if( data_ != null )
            {
                Debug.LogError( "~AssetBundleHolder() error:Dispose() has not been called.\nLoad path:" + data_.path );
            }
        }

        public void Dispose()
        {
            if( data_ != null )
            {
                data_.Release();

                data_ = null;
            }
        }

        /// <summary>
        /// The clone shares the same data and adds its own reference, so it must be disposed
        /// separately.
        /// </summary>
        public AssetBundleHolder Clone()
        {
            return new AssetBundleHolder( data_ );
        }

        public Object mainAsset
        {
            get
            {
                return data_.asset_bundle.mainAsset;
            }
        }

        public bool Contains(string name)
        {
            return data_.asset_bundle.Contains(name);
        }
        
        public Object Load(string name, System.Type type)
        {
            return data_.asset_bundle.Load( name, type );
        }
        
        public Object Load(string name)
        {
            return data_.asset_bundle.Load( name );
        }
        
        public Object[] LoadAll()
        {
            return data_.asset_bundle.LoadAll();
        }
        
        public Object[] LoadAll(System.Type type)
        {
            return data_.asset_bundle.LoadAll( type );
        }
        
        public AssetBundleRequest LoadAsync(string name, System.Type type)
        {
            return data_.asset_bundle.LoadAsync( name, type );
        }

        //=====================================================================
        // private member :

        private AssetBundleData data_ = null;
    }
}
