/*
 * A MonoBehaviour that waits for an asset; proxies for the same path form a doubly linked list
 * whose head is kept in Info.proxy. Insert links a proxy at the head, Complete passes the loaded
 * object down the list, and destroying the component unlinks it so AssetManager can purge an Info
 * that has no proxy.
 */
using UnityEngine;

public class AssetProxy : MonoBehaviour
{
    public enum Type
    {
        None = 0,
        AssetBundle,
        Resource,
    }
    public class Info
    {
        public Object obj;
        public AssetProxy proxy;
        public Type type = Type.None;
    }
    private Info _info;
    private AssetProxy prev;
    private AssetProxy next;

    public Info info
    {
        get
        {
            return _info;
        }
        private set
        {
            _info = value;
        }
    }
    public System.Action<Object, AssetProxy> dlgt { get; set; }

    private void OnDestroy()
    {
        // Unlinking here removes destroyed components from the chain, so Purge can see when none
        // remain.
        Remove();
    }

    public void Complete(Object obj)
    {
        if (obj != null && dlgt != null)
        {
            dlgt(obj, this);
        }

        if (next != null)
        {
            next.Complete(obj);
        }
    }

    public void Insert(Info root)
    {
        // Detaches from any earlier chain first, so a proxy is in at most one chain.
        Remove();

        if (root.proxy != null)
        {
            next = root.proxy;
            if (next != null)
            {
                next.prev = this;
            }
        }
        root.proxy = this;
        info = root;
    }

    /// <summary>
    /// Only the head has no prev, so it passes the head slot in Info on to next.
    /// </summary>
    private void Remove()
    {
        if (prev != null)
        {
            prev.next = next;
        }
        else if (info != null)
        {
            info.proxy = next;
            info = null;
        }

        if (next != null)
        {
            next.prev = prev;
        }
        prev = null;
        next = null;
    }
}
