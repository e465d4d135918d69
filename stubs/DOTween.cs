// Stand-in for DOTween (DG.Tweening): a tween sets its end value at once; a shake leaves the scale as it was.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tween { }
    public class Tweener : Tween { }
    public class Sequence : Tween
    {
        /// <summary>
        /// Append and Join drop the tween; DOTween places it in the sequence, after or beside the
        /// last one.
        /// </summary>
        public Sequence Append(Tween t) { return this; }
        public Sequence Join(Tween t) { return this; }
    }
    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
    }
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            target.localPosition = new Vector3(target.localPosition.x, endValue, target.localPosition.z);
            return new Tweener();
        }
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            target.color = endValue;
            return new Tweener();
        }
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            return new Tweener();
        }
    }
}
