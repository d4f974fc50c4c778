// Stand-in for the texture members of VideoPlayer and WWW: a blank placeholder texture named after what was asked.
namespace UnityEngine.Video
{
    public partial class VideoPlayer
    {
        Texture frame;
        public Texture texture { get { return frame ?? (frame = new Texture2D(2, 2) { name = name + " (Video)" }); } }
    }
}

namespace UnityEngine
{
    public partial class WWW
    {
        Texture2D downloaded;
        /// <summary>
        /// Cached here, so every read gives the same texture; Unity's WWW makes a new one on each
        /// read.
        /// </summary>
        public Texture2D texture { get { return downloaded ?? (downloaded = new Texture2D(2, 2) { name = url }); } }
    }
}
