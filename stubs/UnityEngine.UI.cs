// Stand-in for Unity's UnityEngine.Events, UnityEngine.UI and UnityEngine.SceneManagement: events with the calls
// that the scene wires (persistent) and those added from code, the UI components the scripts use, and scene loading
// by build index through Engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        List<Delegate> persistent = new List<Delegate>(), calls = new List<Delegate>();

        protected void Add(Delegate call, bool persist)
        {
            (persist ? persistent : calls).Add(call);
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        protected void Call(params object[] args)
        {
            foreach (Delegate call in persistent.Concat(calls).ToList())
            {
                call.DynamicInvoke(args);
            }
        }

        internal UnityEventBase Copy()
        {
            UnityEventBase e = (UnityEventBase)MemberwiseClone();
            e.persistent = new List<Delegate>(persistent);
            e.calls = new List<Delegate>(calls);
            return e;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            Add(call, false);
        }

        public void AddPersistentListener(UnityAction call)
        {
            Add(call, true);
        }

        public void Invoke()
        {
            Call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            Add(call, false);
        }

        public void AddPersistentListener(UnityAction<T0> call)
        {
            Add(call, true);
        }

        public void Invoke(T0 arg0)
        {
            Call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                // Clamps to a fixed 0 to 1, whereas Unity's Slider clamps to its minValue and
                // maxValue, which default to 0 and 1 and can be changed.
                float v = Math.Clamp(value, 0, 1);
                if (v != current)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneToLoad = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }
    }
}
