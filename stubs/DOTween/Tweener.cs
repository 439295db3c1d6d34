// Replaces DOTween's Tweener (DG.Tweening.Tweener): a tween that drives one value.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
    }
}
