// Engine stand-in: a Behaviour can be enabled or disabled; OnEnable and OnDisable follow.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                EngineHost.EnabledChanged(this, value);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && gameObject != null && gameObject.activeInHierarchy; }
        }
    }
}
