// Engine stand-in: a state-machine animator. No animation data exists, so a played state ends at once.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string stateName;

        public void Play(string state)
        {
            stateName = state;
        }
    }
}
