// Stand-in for DOTween.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
    }
}
