/*
 * Builds DOTween DOTweenAnimation components set up to move or rotate toward a Vector3 target. The
 * Add methods attach a new component to a GameObject, and the Set methods reconfigure one the
 * caller already has; both write the same six fields and return the component for further setup.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core.Enums;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core.Easing;

public class Tweener
{
    /// <summary>
    /// Add the specified animation.
    /// </summary>
    /// <param name="go">Go.</param>
    /// <param name="id">Identifier.</param>
    /// <param name="to">To.</param>
    /// <param name="duration">Duration.</param>
    /// <param name="easeT">Ease t.</param>
    /// <param name="loop">Loop.</param>
    public static DOTweenAnimation AddTweenMove(GameObject go, string id, Vector3 to, float duration = 1f, Ease easeT = Ease.OutQuad, int loop = 1)
    {
        // Adds a component on every call, so calling twice on one GameObject leaves two
        // animations, which their ids can tell apart.
        DOTweenAnimation tween = go.AddComponent<DOTweenAnimation>();
        tween.animationType = DOTweenAnimationType.Move;
        tween.duration = duration;
        tween.easeType = easeT;
        tween.loops = loop;
        tween.id = id;
        tween.endValueV3 = to;
        return tween;
    }
   

    /// <summary>
    /// Overwrites type, timing, ease, loops, id and target on the given component in place and
    /// leaves its other settings as they were.
    /// </summary>
    public static DOTweenAnimation SetMove(DOTweenAnimation tween, string id, Vector3 to, float duration = 1f, Ease easeT = Ease.OutQuad, int loop = 1)
    {
        tween.animationType = DOTweenAnimationType.Move;
        tween.duration = duration;
        tween.easeType = easeT;
        tween.loops = loop;
        tween.id = id;
        tween.endValueV3 = to;
        return tween;
    }

    public static DOTweenAnimation AddTweenRotate(GameObject go, string id, Vector3 to, float duration = 1f, Ease easeT = Ease.OutQuad, int loop = 1)
    {
        DOTweenAnimation tween = go.AddComponent<DOTweenAnimation>();
        tween.animationType = DOTweenAnimationType.Rotate;
        tween.duration = duration;
        tween.easeType = easeT;
        tween.loops = loop;
        tween.id = id;
        tween.endValueV3 = to;
        return tween;
    }

    /// <summary>
    /// Same fields as SetMove; only animationType differs, so endValueV3 here is read as a rotation
    /// target rather than a position.
    /// </summary>
    public static DOTweenAnimation SetRotate(DOTweenAnimation tween, string id, Vector3 to, float duration = 1f, Ease easeT = Ease.OutQuad, int loop = 1)
    {
        tween.animationType = DOTweenAnimationType.Rotate;
        tween.duration = duration;
        tween.easeType = easeT;
        tween.loops = loop;
        tween.id = id;
        tween.endValueV3 = to;
        return tween;
    }

    public static void CreateTween()
    {
        
        
    }
}
