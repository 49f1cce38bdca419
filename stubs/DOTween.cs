/*
 * Stand-in for DOTween (DG.Tweening), written for this project: a tween ends at once at its end
 * value. The two empty types only give the namespaces that CanvasGame imports.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOColor(this Image target, Color endValue, float duration) => target.color = endValue;
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore { }
}

namespace DG.Tweening.Plugins.Options
{
    public struct ColorOptions { }
}
