// Engine stand-in: the progress of a scene load; done once the scene is built.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal float progressValue;
        internal bool done;

        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            get { return progressValue; }
        }

        public int priority { get; set; }

        public bool allowSceneActivation { get; set; } = true;

        internal override bool keepWaiting
        {
            get { return !done; }
        }
    }
}
