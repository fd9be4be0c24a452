// Stand-in for StrangeIoC's Signal without arguments.
using System;

namespace strange.extensions.signal.impl
{
    public class Signal
    {
        private Action m_Listeners = delegate { };

        public void AddListener(Action callback)
        {
            // A callback added twice runs twice here; StrangeIoC's Signal adds each callback once.
            m_Listeners += callback;
        }

        public void Dispatch()
        {
            m_Listeners();
        }
    }
}
