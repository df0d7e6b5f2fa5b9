// Stand-in for DOTween's DOTweenAnimation component: a move or rotate set up in the editor (here by
// the scene or Tweener's helpers) that the scripts restart.
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public float duration = 1f;
        public Ease easeType = Ease.OutQuad;
        /// <summary>Number of plays; -1 plays for ever.</summary>
        public int loops = 1;
        public string id = "";
        /// <summary>The local position (Move) or local rotation (Rotate) it ends at.</summary>
        public Vector3 endValueV3;

        Tweener tween;
        bool hasOrigin;
        Vector3 origin;

        VectorOptions Options => animationType == DOTweenAnimationType.Rotate ? VectorOptions.LocalRotation : VectorOptions.LocalPosition;

        /// <summary>Plays it again from where it first started (fromHere: from where it is now).</summary>
        public void DORestart(bool fromHere = false)
        {
            if (tween != null)
                DOTween.Kill(tween);
            tween = new Tweener(transform, Options, endValueV3, duration) { loops = loops }.SetEase(easeType);
            if (!hasOrigin)
            {
                origin = tween.Value;
                hasOrigin = true;
            }
            if (!fromHere)
                tween.Value = origin;
            DOTween.Play(tween);
        }

        /// <summary>Restarts this object's animations that have that id.</summary>
        public void DORestartById(string id)
        {
            foreach (Component c in gameObject.components)
                if (c is DOTweenAnimation a && a.id == id)
                    a.DORestart();
        }
    }
}
