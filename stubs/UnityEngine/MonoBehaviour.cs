// Stand-in for Unity's MonoBehaviour: base of the game's scripts. Messages (Awake, Start, Update...) are found
// by reflection and called by the player loop (Player.cs); Invoke* and coroutines run there too.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
    }
}
