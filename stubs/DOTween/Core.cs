// Stand-in for DOTween's inner namespaces (DG.Tweening.Core, .Core.Enums, .Core.Easing,
// .Plugins.Options): the updater object, a tween's state, the ease curves and the value a tween
// drives.
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>DOTween's updater object: advances the tweens once a frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime * DOTween.timeScale);
    }
}

namespace DG.Tweening.Core.Enums
{
    public enum TweenState
    {
        Waiting,
        Playing,
        Complete,
    }
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        /// <summary>The eased fraction for a time fraction t from 0 to 1.</summary>
        public static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.InOutQuad)
                return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            return t * (2 - t);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>Which of a Transform's values a tween drives.</summary>
    public enum VectorOptions
    {
        Position,
        LocalPosition,
        LocalRotation,
    }
}
