// Stand-in for UnityEngine.TextAsset: a text file loaded from Resources.
namespace UnityEngine
{
    /// <summary>
    /// A text file from the Resources folder (<c>.json</c>, <c>.txt</c>, <c>.csv</c>).
    /// </summary>
    public class TextAsset : Object
    {
        internal TextAsset(string name, string text)
        {
            this.name = name;
            this.text = text;
        }

        /// <summary>
        /// The file's text.
        /// </summary>
        public string text { get; private set; }
    }
}
