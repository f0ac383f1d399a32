// Engine stand-in: an object's animation clips. No clip data exists, so a played clip ends at once.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool playAutomatically = true;
        public string clipName;

        public bool isPlaying
        {
            get { return false; }
        }

        public bool Play()
        {
            return true;
        }

        public bool Play(string animation)
        {
            clipName = animation;
            return true;
        }

        public void Stop()
        {
        }

        public void Rewind()
        {
        }

        public bool IsPlaying(string name)
        {
            return false;
        }
    }
}
