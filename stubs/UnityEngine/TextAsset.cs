// Stand-in for Unity's TextAsset: the bytes of a data file (Resources .bytes/.txt).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(string name, byte[] data)
        {
            this.name = name;
            this.data = data;
        }

        public byte[] bytes { get { return data; } }
    }
}
