// Engine stand-in: a coroutine waits this many seconds of game time.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }

        internal override bool keepWaiting
        {
            get
            {
                return Time.time < until;
            }
        }
    }
}
