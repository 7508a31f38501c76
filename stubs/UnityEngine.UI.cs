// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): Text, Image and Button
// with only the members that src/ and the console host use. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fromAlpha = 1f, toAlpha = 1f, duration;
        double startTime;
        bool unscaled;

        /// <summary>
        /// The alpha shown now, on its way from the last CrossFadeAlpha's start to its target.
        /// </summary>
        public float alpha
        {
            get
            {
                double elapsed = (unscaled ? Engine.unscaledTime : Engine.time) - startTime;
                return duration <= 0 || elapsed >= duration ? toAlpha : fromAlpha + (toAlpha - fromAlpha) * (float)(elapsed / duration);
            }
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fromAlpha = this.alpha;
            toAlpha = alpha;
            this.duration = duration;
            unscaled = ignoreTimeScale;
            startTime = ignoreTimeScale ? Engine.unscaledTime : Engine.time;
        }
    }
}
