/*
 * Holds one loaded AssetBundle and its path, with a reference count and its own LinkedListNode so
 * it can sit in an outside list. Holders call AddReference when they are created and Release when
 * they are disposed. The Release that brings the count to zero or below unloads the bundle, clears
 * both fields and removes the node from whatever list holds it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania
{
    public class AssetBundleData
    {
        //=====================================================================
        // public function :

        public AssetBundleData( string path, AssetBundle asset_bundle )
        {
            path_ = path;
            asset_bundle_ = asset_bundle;

            reference_count_ = 0;

            // The node wraps this object and is made once, so an owning list can unlink it without
            // searching.
            node_ = new LinkedListNode<AssetBundleData>( this );
        }

        public string path
        {
            get
            {
                return path_;
            }
        }

        public AssetBundle asset_bundle
        {
            get
            {
                return asset_bundle_;
            }
        }

        public LinkedListNode<AssetBundleData> node
        {
            get
            {
                return node_;
            }
        }

        public void AddReference()
        {
            ++reference_count_;
        }

        public void Release()
        {
            --reference_count_;

            // Unload(false) frees the bundle's data but leaves objects already loaded from it
            // alive.
            if (reference_count_ <= 0)
            {
                path_ = null;

                asset_bundle_.Unload( false );
                asset_bundle_ = null;

                // The node may not be in any list, so List is checked before removing it.
                if( node_.List != null )
                {
                    node_.List.Remove( node_ );
                }
            }
        }

        //=====================================================================
        // private member :

        private string path_;
        private AssetBundle asset_bundle_ = null;

        private int reference_count_;
        private LinkedListNode<AssetBundleData> node_;
    }
}
