// Stand-in for the DOTween tweening package's TextMesh Pro module: colour tweens on TextMeshPro.
using TMPro;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensionsTMPro
    {
        public static Tweener DOColor(this TextMeshPro target, Color endValue, float duration)
        {
            return DOTween.Colour(target, () => target.color, c => target.color = c, endValue, duration);
        }
    }
}
