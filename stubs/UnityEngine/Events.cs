// Stand-in for Unity's events (the engine is not on these machines).
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) { listeners += call; }

        public void Invoke()
        {
            if (listeners != null)
            {
                listeners();
            }
        }
    }
}
