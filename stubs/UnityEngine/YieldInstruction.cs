// Engine stand-in: base of what a coroutine may wait on.
namespace UnityEngine
{
    public class YieldInstruction
    {
        internal virtual bool keepWaiting
        {
            get { return false; }
        }
    }
}
