// Stand-in for DOTween (DG.Tweening): DOTween.To of a float, SetUpdate, OnStepComplete; tweens tick on a hidden object.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public static class DOTween
    {
        private static TweenTicker ticker;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            if (ticker == null)
            {
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                Object.DontDestroyOnLoad(go);
                ticker = go.AddComponent<TweenTicker>();
            }
            Tweener tween = new Tweener(getter(), endValue, duration, setter);
            ticker.tweens.Add(tween);
            return tween;
        }
    }

    public class Tweener
    {
        private readonly float startValue;
        private readonly float endValue;
        private readonly float duration;
        private readonly DOSetter<float> setter;
        private float elapsed;
        private bool isIndependentUpdate;
        private TweenCallback onStepComplete;

        public Tweener(float startValue, float endValue, float duration, DOSetter<float> setter)
        {
            this.startValue = startValue;
            this.endValue = endValue;
            this.duration = duration;
            this.setter = setter;
        }

        // true: runs on unscaled time, so it goes on while timeScale is 0.
        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            this.isIndependentUpdate = isIndependentUpdate;
            return this;
        }

        public Tweener OnStepComplete(TweenCallback action)
        {
            onStepComplete = action;
            return this;
        }

        // Advances one frame; true once the duration has elapsed.
        public bool Step()
        {
            elapsed += isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = Mathf.Min(elapsed / duration, 1f);
            // The value moves linearly in this stub, unlike DOTween, whose tweens use its default
            // ease, OutQuad, unless SetEase is called.
            setter(startValue + (endValue - startValue) * t);
            if (t < 1f)
            {
                return false;
            }
            if (onStepComplete != null)
            {
                onStepComplete();
            }
            return true;
        }
    }

    public class TweenTicker : MonoBehaviour
    {
        public readonly List<Tweener> tweens = new List<Tweener>();

        private void Update()
        {
            // A callback may start a new tween, so step a copy.
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.Step())
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}
