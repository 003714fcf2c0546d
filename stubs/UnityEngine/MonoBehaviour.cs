// Stand-in for the Unity engine (UnityEngine): Behaviour, MonoBehaviour, ScriptableObject, coroutines and yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        public bool enabled
        {
            get => enabledSelf;
            set
            {
                if (enabledSelf != value)
                {
                    enabledSelf = value;
                    Refresh();
                }
            }
        }

        public bool isActiveAndEnabled => enabledSelf && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledSent;
        internal bool started;
        private bool destroySent;

        internal bool Live => !destroyed && !destroying && !gameObjectValue.destroying && isActiveAndEnabled;

        internal override void Refresh()
        {
            if (destroyed || destroying || gameObjectValue.destroying || gameObjectValue.isAsset)
            {
                return;
            }
            if (!gameObjectValue.ActiveChain)
            {
                Engine.StopCoroutines(this);
            }
            else if (!awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            if (Live && !enabledSent)
            {
                enabledSent = true;
                Engine.Send(this, "OnEnable");
            }
            else if (!Live)
            {
                SendDisable();
            }
        }

        internal override void SendDisable()
        {
            if (enabledSent)
            {
                enabledSent = false;
                Engine.Send(this, "OnDisable");
            }
        }

        internal override void SendDestroy()
        {
            Engine.StopCoroutines(this);
            Engine.invokes.RemoveAll(i => i.owner == this);
            if (awoken && !destroySent)
            {
                destroySent = true;
                Engine.Send(this, "OnDestroy");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public void StopAllCoroutines() => Engine.StopCoroutines(this);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
            => Engine.invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, at = Time.timeD + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.Send(so, "Awake");
            Engine.Send(so, "OnEnable");
            return so;
        }

        internal override void DestroyNow(bool allowAssets)
        {
            if (!destroyed && !destroying && (!isAsset || allowAssets))
            {
                destroying = true;
                Engine.Send(this, "OnDisable");
                Engine.Send(this, "OnDestroy");
            }
            base.DestroyNow(allowAssets);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int yieldFrame;
        internal double resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
