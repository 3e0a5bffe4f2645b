// Stand-in for Unity's AssetBundle: here a bundle file is a view (see ViewLoader); mainAsset is its template
// GameObject (outside the scene, instantiate it to use it). Unload does nothing.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Object main;

        internal AssetBundle(Object main) { this.main = main; }

        public Object mainAsset { get { return main; } }

        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
