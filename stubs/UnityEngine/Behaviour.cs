// Stand-in for Unity's Behaviour: a component that can be enabled or disabled (OnEnable/OnDisable are sent).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                Player.EnabledChanged(this);
            }
        }

        internal void SetEnabledQuiet(bool value) { isEnabled = value; }
    }
}
