// Stand-in of the MobileMovieTexture video player (namespace MMT): a video player, so nothing is
// decoded or shown. No movie file is shipped, so a movie that is played ends on the next frame
// and raises onFinished, as the end of a real one does (TitleVideo then leaves for the map).
using UnityEngine;

namespace MMT
{
    public class MobileMovieTexture : MonoBehaviour
    {
        public delegate void FinishedHandler(MobileMovieTexture sender);

        public event FinishedHandler onFinished;

        bool mPlaying;

        public void Play()
        {
            mPlaying = true;
        }

        void Update()
        {
            if (!mPlaying)
                return;
            mPlaying = false;
            if (onFinished != null)
                onFinished(this);
        }
    }
}
